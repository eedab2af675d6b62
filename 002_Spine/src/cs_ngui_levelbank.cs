/*
 * Runs a purchasable reward panel with seven level targets. An ACTIVITY_BANK_STATE notification
 * from CommonObs carries the level, buy state, reward group id, seven reward states and VIP level.
 * initData then fills the labels from the XML reward group and sets each button's look. For an
 * unbought state (0) it calls requestLevelBankPayment instead of opening, and the panel opens when
 * ACTIVITY_BANK_BUY brings the price text. The buy button starts an IAP purchase. A reward button
 * sends a BANK_ACTION with type 1 and its index, and keeps that index so the next bought-state
 * refresh plays that button's coin effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Collections;
using Holoville.HOTween;

public class cs_ngui_levelbank : cs_ngui_base 
                                    ,IClosePurchaseFunc //顯示game庫功能
{
    uint dwlevel; // 現在等級
    /// <summary>
    /// Value 0 blocks reward clicks and makes initData request payment instead of opening the
    /// panel. Value 1 greys out the buy button and plays the coin effect.
    /// </summary>
    int cBuyState; // 是否已購買 -1 不顯示 0沒買 1已買
    int nShowID; // 活動組別
    /// <summary>
    /// setLanguage reads indexes 0 to 6. The array from the notification replaces this one, so it
    /// must hold at least seven entries.
    /// </summary>
    int[] wState = new int[7]; // 獎勵狀態
    int nPlayerVipLevel; // VIP
    /// <summary>
    /// Index of the last reward button clicked, which the next bought-state refresh uses for
    /// playCoinEffect. It starts at 0, so a refresh before any click plays target 0's effect.
    /// </summary>
    int pushBtnKey;

    #region prefab
    private GameObject _go_buy;
    private GameObject _btn_x;

    private UILabel _lbl_buyNow;
    private UILabel _lbl_arrive;
    private UILabel _lbl_title;
    private UILabel _lbl_levelTitle;
    private UILabel _lbl_level;
    private UILabel _lbl_buy_money;

    private UILabel[] _lbl_leveCoin = new UILabel[7];
    private UILabel[] _lbl_common_text = new UILabel[3];
    private UILabel[] _lbl_level_tmp = new UILabel[6];
    private UILabel[] _lbl_get = new UILabel[7];

    private GameObject[] _go_get = new GameObject[7];
    private GameObject[] _coin_effect = new GameObject[7];
    #endregion

    public cs_ngui_levelbank() : base(msg: false, bundle: false)
    {
        _prefabName = "activity/levelbank/panel_activity_levelbank";
        _pixelPerfect = false;

        // Subscribes to CommonObs so that V_OnNguiBridge receives the ACTIVITY_BANK_STATE and
        // ACTIVITY_BANK_BUY notifications.
        attachObesrvCb(CommonObs.Instance);
    }

    protected override void V_Create()
    {
        _btn_x = bindGameObject("button_x");

        _lbl_level = bindLabel("level_text");

        // Each of the seven targets has a money label, a button, a button label and a particle
        // effect under the button. The effects start inactive, and only playCoinEffect turns one
        // on.
        for (int i = 0; i < _lbl_leveCoin.Length; ++i)
        {
            _lbl_leveCoin[i] = bindLabel("content/target_" + i + "/money");
            _lbl_get[i] = bindLabel("content/target_" + i + "/button/label");
            _go_get[i] = bindGameObject("content/target_" + i + "/button");
            _coin_effect[i] = _go_get[i].transform.Find("Effect_particle").gameObject;
            GMethod.ParticleAdjustRenderQueue(_coin_effect[i], 1000);
            _coin_effect[i].SetActive(false);

        }

        _lbl_buyNow = bindLabel("button_buy/label");
        // Target 0's title holds the fixed arrival text, while targets 1 to 6 get level numbers
        // through _lbl_level_tmp. That is why that array has six entries and uses target index i +
        // 1.
        _lbl_arrive = bindLabel("content/target_0/title");
        _lbl_title = bindLabel("obj_title/label_title");
        _lbl_levelTitle = bindLabel("level_title");
        _go_buy = bindGameObject("button_buy");

        for (int i = 0; i < _lbl_level_tmp.Length; ++i)
        {
            _lbl_level_tmp[i] = bindLabel("content/target_" + (i + 1) + "/title");
        }

        for (int i = 0; i < _lbl_common_text.Length; ++i)
        {
            _lbl_common_text[i] = bindLabel("info_line_" + i);
        }

        _lbl_buy_money = bindLabel("button_buy/label_money");

        // Puts close into cs_main.closePurchases under this panel's key. V_Destroy removes the
        // entry again, so the dictionary keeps no delegate for a destroyed panel.
        AddClosePurchaseFunc();
        setOrder(DefNguiOrder.ACTIVITY);
        // The panel stays hidden until initData or ACTIVITY_BANK_BUY opens it.
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                close();
            }
            
            else if (e.fromGameObj.Equals(_go_buy))
            {
                // If payment is not supported, the click is consumed and no purchase starts.
                bool bSupport = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
                if (!bSupport) return true;
                
                cs_main.getInstance.getCsIAP.Purchase(PurchaseProductsMgr.ItemID.LEVEL_BANK, PurchaseProductsMgr.P_SpecialOffer.NONE);
            }

            for (int i = 0; i < _go_get.Length; ++i)
            {

                if (e.fromGameObj.Equals(_go_get[i]))
                {
                    // Reward clicks do nothing while unbought. Otherwise the clicked index is kept
                    // for the coin effect and sent to the server as the action's last argument.
                    if (cBuyState == 0) return true;; // 當尚未購買時就無法點擊任何按鈕

                    pushBtnKey = i;

                    int type = 1; // 財神寶典
                    cs_net_sender.getInstance.sendClientAction(CS.Protocol.CMD_P2C.BANK_ACTION, type, i);

                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                // The casts assume this argument order. Unboxing is exact, so an int passed where
                // the level's uint is expected throws InvalidCastException.
                case (int)DefCommonObsMessage.ACTIVITY_BANK_STATE:
                    dwlevel = (uint)args[0];
                    cBuyState = (int)args[1];
                    nShowID = (int)args[2];
                    wState = (int[])args[3];
                    nPlayerVipLevel = (int)args[4];

                    initData();

                    break;

                case (int)DefCommonObsMessage.ACTIVITY_BANK_BUY:
                    UnityEngine.Debug.Log("[purchase] show level bank!!!");
                    // args[0] is the price text shown under the buy label. For an unbought state
                    // this is the point where the panel becomes visible.
                    _lbl_buy_money.text = (string)args[0];

                    open();
                    break;

            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {

        _panelGameObj.SetActive(isVisible);

    }

    protected override void V_Destroy()
    {
        RemoveClosePurchaseFunc();
    }

    /// <ul>
    /// <li> 搜尋財神寶典資料
    /// <li> 設定text
    /// <ul>
    private void initData()
    {

        seachInvestmentReward(nShowID);

        setLanguage();

        // State 1 greys out and disables the buy button and plays the effect on pushBtnKey, while
        // any other value keeps it clickable. Only state 0 then waits on requestLevelBankPayment.
        // For example, state -1 opens at once with an active buy button.
        if (cBuyState == 1)
        {

            // This overwrites the 9501 text that setLanguage has just put on the buy label, so
            // setLanguage must run first.
            _lbl_buyNow.text = cs_xml_data.getInstance.getStr(9525);

            setBtnEnableForBuy(false, cBuyState);
            playCoinEffect(pushBtnKey);

        }
        else
        {
            setBtnEnableForBuy(true, cBuyState);
        }

        if (cBuyState == 0)
        {
            cs_main.getInstance.getCsIAP.requestLevelBankPayment(true);
        }
        else
        {
            open();
        }


    }

    /// <ul>
    /// <li> 設定固定的text 
    /// <ul>
    private void setLanguage()
    {
        string str = cs_xml_data.getInstance.getStr(9501); // 购买
        _lbl_buyNow.text = str;

        str = cs_xml_data.getInstance.getStr(9502); // 莊園等級達到
        _lbl_arrive.text = str;

        str = cs_xml_data.getInstance.getStr(9516); // 莊園特殊資助
        _lbl_title.text = str;

        str = cs_xml_data.getInstance.getStr(9517); // 莊園等級達到
        _lbl_levelTitle.text = str;


        str = cs_xml_data.getInstance.getStr(9518); // 解鎖
        _lbl_common_text[0].text = str;

        str = cs_xml_data.getInstance.getStr(9519); // 即可在領取特殊資助
        _lbl_common_text[1].text = str;


        str = cs_xml_data.getInstance.getStr(9520); // 額外獎勵
        _lbl_common_text[2].text = str;


        // State 1 sets text 9514, a red outline, no collider and an empty sprite. State 2 sets
        // 9524, a red outline, a collider and an orange sprite. Any other value sets 9515 with a
        // grey outline and no collider.
        for (int i = 0; i < 7; ++i)
        {
            int _change = wState[i];
            if (_change == 1)
            {
                str = cs_xml_data.getInstance.getStr(9514);
                setBtnLabelColor(i, true);

                setBtnEnableForGet(i, false, _change);

            }
            else if (_change == 2)
            {
                str = cs_xml_data.getInstance.getStr(9524);
                setBtnLabelColor(i, true);

                setBtnEnableForGet(i, true, _change);
            }
            else
            {
                str = cs_xml_data.getInstance.getStr(9515);
                setBtnLabelColor(i, false);
                setBtnEnableForGet(i, false, _change);
            }
            _lbl_get[i].text = str;
        }
    }

    /// <ul>
    /// <li> 設定領獎按鈕能按或否
    /// <ul>
    private void setBtnEnableForGet(int _index,bool _enable, int _change)
    {
        _go_get[_index].GetComponent<BoxCollider>().enabled = _enable;
        UISlicedSprite spri = _go_get[_index].transform.Find("background").GetComponent<UISlicedSprite>();
        // Only values 1, 2 and 3 change the sprite; other values leave it as it was.
        switch (_change)
        {
            case 1: // 已領取
                spri.spriteName = string.Empty;
                break;
            case 2: // 能領
                spri.spriteName = "btn_bg_orange_Square";
                break;
            case 3:
                spri.spriteName = "btn_bg_gray_Square";
                break;
        }
    }
    /// <ul>
    /// <li> 設定購買按鈕能按與否
    /// <ul>
    private void setBtnEnableForBuy(bool _enable, int _change)
    {
        _go_buy.GetComponent<BoxCollider>().enabled = _enable;
        UISlicedSprite spri = _go_buy.transform.Find("background").GetComponent<UISlicedSprite>();

        // When enabled, the buy label moves up 20 units and the price label shows beneath it. When
        // disabled, the label is centred and the price is hidden.
        if (_enable)
        {
            _lbl_buyNow.transform.localPosition = new Vector3(0, 20f, 0);
            _lbl_buyNow.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
            _lbl_buy_money.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
            _lbl_buy_money.gameObject.SetActive(true);
        }
        else
        {
            _lbl_buyNow.transform.localPosition = Vector3.zero;
            _lbl_buyNow.effectColor = ColorEx.GetColorFromRGB(50, 50, 50);
            _lbl_buy_money.gameObject.SetActive(false);
        }

        // Only buy states 0 and 1 change the sprite; other states keep the current one.
        switch (_change)
        {
            case 0: 
                spri.spriteName = "btn_bg_orange_Square";
                break;
            case 1:
                spri.spriteName = "btn_bg_gray_Square";
                break;
        }
    }

    /// <ul>
    /// <li> 設定不能領獎時 按鈕字的顔色
    /// <ul>
    private void setBtnLabelColor(int _index, bool _enable) 
    {
        UILabel lbl = _go_get[_index].transform.Find("label").GetComponent<UILabel>();
        if (_enable)
        {
            lbl.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
        }
        else
        {
            lbl.effectColor = ColorEx.GetColorFromRGB(50, 50, 50);
        }
    }

    /// <ul>
    /// <li> 搜尋金幣顯示
    /// <ul>
    private void seachInvestmentReward(int _group)
    {
        List<cs_investment_reward_xml> _data_group = cs_xml_data.getInstance.getInvestmentGroupRewardData(_group);
        // An empty group leaves every label untouched, including the level label.
        if (_data_group.Count == 0) return;
        _lbl_level.text = dwlevel.ToString();

        // This loop can fill at most seven coin labels, and the next loop reads entries 1 to 6, so
        // the group must hold exactly seven entries.
        for (int i = 0; i < _data_group.Count; ++i)
        {
            string _coin = _data_group[i].REWARDNUMBER;
           _lbl_leveCoin[i].text = GMethod.conversionCashPoint(_coin, 3);
        }

        // Example: if entry 1 has GOAL 10, target_1's title becomes "10 " followed by string 9521.
        for (int i = 0; i < _lbl_level_tmp.Length; ++i)
        {
            int level = _data_group[i + 1].GOAL;
            string str = cs_xml_data.getInstance.getStr(9521);
            _lbl_level_tmp[i].text = level + " " + str;
        }

    }

    private void playCoinEffect(int _index)
    {
        // 因為一開始是false
        _coin_effect[_index].SetActive(true);
        _coin_effect[_index].GetComponent<ParticleSystem>().Play();
    }

    /// <ul>
    /// <li> 開啟/關閉panel
    /// <ul>
    private void open()
    {
        _panelGameObj.SetActive(true);
    }
    public void close()
    {
        _panelGameObj.SetActive(false);
    }

    #region 做後處理
    public void AddClosePurchaseFunc()
    {

        Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> closeFunc = cs_main.getInstance.closePurchases;
        // Replacing an existing entry, rather than always adding, keeps a second call from
        // throwing on the duplicate key.
        if (closeFunc.ContainsKey(this))
            closeFunc[this] = this.close;

        else
            closeFunc.Add(this, this.close);
    }
    public void RemoveClosePurchaseFunc()
    {
        Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> closeFunc = cs_main.getInstance.closePurchases;

        // An absent key is skipped, so a second call changes nothing.
        if (closeFunc.ContainsKey(this))
            closeFunc.Remove(this);
    }
    #endregion

   
}
