/*
 * Shows a VIP level-up panel for the player's current VIP level: an icon and the level's title. It
 * also shows either how much more payment the next level needs or a max-level message, and closes
 * on OK.
 */
using UnityEngine;
using System;

/**
 * @brief Vip提昇的訊息面板
 * 
 * @note 訊息面板腳本
 */

public class cs_ngui_message_vip_level_up : cs_ngui_base
{
    private UnityEngine.GameObject _btn_OK = null;
    private UILabel _label_level_name = null;
    private UILabel _label_vip_up_level_info = null;
    private UILabel _label_level_up = null;
    private UISprite _vip_icon = null;
    private int _vip_icon_start = 15;
    /// <summary>
    /// Icon numbering offsets: icons start 15 above the VIP level, with a further 5 added once the
    /// level passes 10.
    /// </summary>
    private int _vip_icon_betweenNext = 5;


    /*
     * @post 設置內部變數
     */
    public cs_ngui_message_vip_level_up() : base(true, false)
    {
        _prefabName = "message/panel_message_vip_levelup";
        _pixelPerfect = false;

       
    }

    /*
     * @post 面板創建後
	 * 
     * 抓取相關物件
     */
    protected override void V_Create()
    {
        _btn_OK = bindGameObject("button_ok");
        int vip_level = cs_player_self_data.getInstance.vip_level;
        double total_pay = cs_player_self_data.getInstance.total_pay;

        // For example, VIP 3 uses start 15 and sprite "vip_icon_18", while VIP 11 uses start 20
        // and sprite "vip_icon_31".
        int iconStartPoint = vip_level <= 10 ? _vip_icon_start : _vip_icon_start + _vip_icon_betweenNext;
        _vip_icon = bindSprite("sprite_vipIcon");
        _vip_icon.spriteName = "vip_icon_" + (vip_level + iconStartPoint).ToString();

        // Data for the next level. It is only read when the player is below getVipMaxLv, so at max
        // level its value is not used.
        cs_vip_factor_data_xml vip_factor_data = cs_xml_data.getInstance.getVipData(vip_level + 1);

        
        _label_level_up = bindLabel("label_levelup");
        _label_level_up.text = cs_xml_data.getInstance.getStr(5132);
        _label_level_name = bindLabel("obj_title/label_title");
        _label_level_name.text = cs_xml_data.getInstance.getStr(5140 + vip_level);
        _label_vip_up_level_info = bindLabel("label_vip_levelup_info");

        if (vip_level < cs_main.getInstance.getVipMaxLv)
        {
            int vipThreshold = vip_factor_data.Threshold;
            // The remaining amount is the next threshold minus total_pay, divided by 100 in double
            // arithmetic. For example, threshold 5000 and total_pay 3750 give 12.5.
            _label_vip_up_level_info.text = string.Format(GMethod.getLocalizeString("9021"), (vipThreshold - total_pay) / 100);
        }
        else
        {
            _label_vip_up_level_info.text = GMethod.getLocalizeString("9030");
        }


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
            // OK clears the panel; any click returns true.
            if (e.fromGameObj.Equals(_btn_OK))
            {            
                cs_main.getInstance.getCsMM.clearMessage();
               
            }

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
