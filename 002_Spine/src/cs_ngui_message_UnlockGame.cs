/*
 * Shows a panel describing a slot game by id, filling three labels from localized format strings
 * and that slot's data; either button closes it.
 */
using UnityEngine;
using System;


public sealed class cs_ngui_message_UnlockGame : cs_ngui_base
{
	// 錯誤訊息
    private UnityEngine.GameObject _btn_lobby = null;
    private UnityEngine.GameObject _btn_back_to_game = null;
    private UILabel _label_line = null;
    private UILabel _label_max_win = null;
    private UILabel _label_bonus = null;
    private int _slot_id = 0;

    public cs_ngui_message_UnlockGame(int slot_id)
        : base(true, false)
    {
        _prefabName = "message/panel_message_UnlockGame";
        _pixelPerfect = false;
        _slot_id = slot_id;
    }

    protected override void V_Create()
    {
        _btn_lobby = bindGameObject("button_lobby");
        _btn_back_to_game = bindGameObject("button_back_to_game");
        _label_line = bindLabel("label_line");
        _label_max_win = bindLabel("label_max_win");
        _label_bonus = bindLabel("label_bonus");

        // When the current scene is named "_Lobby", the lobby button is hidden and the
        // back-to-game button is moved to x = 0, y = -255.
        if (cs_main.getInstance.getPM.scene_name.Equals("_Lobby"))
        {
            _btn_lobby.SetActive(false);
            _btn_back_to_game.transform.localPosition = new Vector3(0.0f, -255.0f, 0.0f);
        }

        _label_line.text = string.Format(GMethod.getLocalizeString("751"), cs_xml_data.getInstance.getSlotData(_slot_id).getMaxBetLine);
        _label_max_win.text = string.Format(GMethod.getLocalizeString("752"), cs_xml_data.getInstance.getSlotData(_slot_id).getMaxWinDouble);
        // The bonus text is itself looked up by a key built from the slot id and then inserted
        // into format "753". For example, slot 12 gives key "5012".
        _label_bonus.text = string.Format(GMethod.getLocalizeString("753"), GMethod.getLocalizeString("" + (5000 + _slot_id)));

        // 設置繪圖排序
        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Both buttons only clear the message panel; any click returns true, consuming the
            // event.
            if (e.fromGameObj.Equals(_btn_lobby))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }
            else if (e.fromGameObj.Equals(_btn_back_to_game))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }

            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
        {
        }
    }

    protected override void V_Destroy()
    {
        
    }
}
