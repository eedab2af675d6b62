/*
 * Shows a panel with the player's GID, formatted by conversionCashPoint, and a profile picture;
 * clicking OK closes it.
 */
using UnityEngine;
using System;



public sealed class cs_ngui_message_id : cs_ngui_base
{
	private UnityEngine.GameObject _btn_ok = null;
    private UnityEngine.GameObject _face = null;
    private string _id;

    /*
     * @post 設置內部變數
     */
    public cs_ngui_message_id()
        : base(true, false)
    {
        _prefabName = "message/panel_message_id";
        _pixelPerfect = false;
    }

    /*
     * @post 面板創建後
	 * 
     * 抓取相關物件
     */
    protected override void V_Create()
    {
        _btn_ok		= bindGameObject("button_ok");
        _face       = bindGameObject("sprite_face");
        // The face sprite starts inactive and is then handed to one of the profile-image helpers
        // below, chosen by WebType and user name.
        _face.SetActive(false);
        bindLabel("label").text = GMethod.conversionCashPoint(cs_player_self_data.getInstance.GID, 3, "-");

        // WebType 0 renames the face object to the player's UID before calling showProfileImage.
        // Other types use a local image: the stored profileImage, or image 98 when the user is
        // named "Guest".
        if (cs_player_self_data.getInstance.WebType == 0)
        {
            _face.name = cs_player_self_data.getInstance.UID;
            cs_main.getInstance.getCsWS.showProfileImage(_face, 1);
        }
        else
        {
            // Trim('\0') strips null characters at both ends, so a padded "Guest" name still
            // matches.
            if (cs_player_self_data.getInstance.UserName.Trim('\0').CompareTo("Guest")!=0)
            {
                GMethod.showLocalProfileImage(_face, cs_player_self_data.getInstance.full_show_info.profileImage, 1);
            }
            else
            {
                GMethod.showLocalProfileImage(_face, 98, 1);
            }
        }

        int rr = UnityEngine.Random.Range(0, 8);

        // 設置繪圖排序
        setOrder(DefNguiOrder.MESSAGE);
    }

    /*
     * @post nggui的事件觸發.
	 * 
     * 各種事件處理
     */
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_ok))
            {
                // 清掉訊息面板
                cs_main.getInstance.getCsMM.clearMessage();
            }

            // Any click returns true, consuming the event even when it misses the button.
            return true;
        }

        return false;
    }

    /*
     * @post 面板顯示時的變動
     */
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
        {
           
        }
    }

    /*
     * @post 面板關閉後
     */
    protected override void V_Destroy()
    {
       
    }
}
