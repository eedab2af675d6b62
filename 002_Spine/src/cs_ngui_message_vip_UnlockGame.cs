/*
 * Shows a VIP unlock panel for a slot id with the slot's icon, max bet lines, max win and bonus
 * text, and closes on OK.
 */
using UnityEngine;
using System;


public class cs_ngui_message_vip_UnlockGame : cs_ngui_base
{
    private UnityEngine.GameObject _btn_ok = null;
    private UnityEngine.GameObject _slotIcon = null;
    private UILabel _label_line = null;
    private UILabel _label_max_win = null;
    private UILabel _label_bonus = null;
    private int _slot_id = 0;

    public cs_ngui_message_vip_UnlockGame(int slot_id)
        : base(true, false)
    {
        _prefabName = "message/panel_message_vip_UnlockGame";
        _pixelPerfect = false;
        _slot_id = slot_id;
    }

    protected override void V_Create()
    {
        _btn_ok = bindGameObject("button_ok");

        // slotData supplies the theme name for the icon; the labels below fetch the same slot data
        // again.
        cs_slots_data_xml slotData = cs_xml_data.getInstance.getSlotData(_slot_id);

        _slotIcon = bindGameObject("sprite_icon");
        // The atlas is set before the sprite name, so "icon_" plus the theme name is looked up in
        // the atlas chosen for this slot.
        GMethod.CheckAndSetIconAtlas(_slotIcon.GetComponent<UISprite>(), _slot_id);

        // change to thumb icon_name
        _slotIcon.GetComponent<UISprite>().spriteName = "icon_" + slotData.getThemeName; 

        _label_line = bindLabel("label_line");
        _label_max_win = bindLabel("label_max_win");
        _label_bonus = bindLabel("label_bonus");

        _label_line.text = cs_xml_data.getInstance.getSlotData(_slot_id).getMaxBetLine.ToString();
        _label_max_win.text = cs_xml_data.getInstance.getSlotData(_slot_id).getMaxWinDouble.ToString();
        // The bonus text is the string at 6000 plus the slot id. For example, slot 12 reads string
        // 6012.
        _label_bonus.text = cs_xml_data.getInstance.getStr(6000 + _slot_id);

        // 設置繪圖排序
        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // OK clears the panel; any click returns true, consuming the event.
            if (e.fromGameObj.Equals(_btn_ok))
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
