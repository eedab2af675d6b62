/*
 * Shows a monthly-card purchase panel with two cards, keyed 0 and 1, and a VIP progress bar.
 * ACTIVITY notification 1030 fills a card's rewards, and COMMON 1065 supplies both price strings,
 * binds fixed item IDs and opens the panel. A buy click only asks the server through CheckCanBuy;
 * the server's 1031 reply is what starts the in-app purchase. Remaining days from the player's
 * card data switch each card between its buy button and a days label. The panel registers its
 * Close in cs_main.closePurchases on creation and removes it in V_Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_activity_monthlycard : cs_ngui_base, IClosePurchaseFunc
{
    public cs_ngui_activity_monthlycard() : base(false, false, null)
    {
        _prefabName = "activity/monthlyCard/panel_activity_monthlyCard";
        _pixelPerfect = false;
        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(ActivityObs.Instance);
    }

    /// <summary>
    /// Stays -1 until SetMaxVipLv runs; UpdateVipInfo clamps to it, so the maximum must be read
    /// first.
    /// </summary>
    private int _MaxVipLv = -1;
    private GameObject _top_bar = null;
    private UISprite _now_vip = null;
    private UISprite _next_vip = null;
    private GameObject _now_vip_lable = null;
    private GameObject _next_vip_lable = null;
    private UISprite _top_arrow = null;
    private UILabel _label_up_lv_info = null;

    /// <summary>
    /// _is_vip_level_max remembers which bar variant exists; CheckVipLevel sets _is_change_ui only
    /// when the level crosses that boundary, telling RefreshTopBar to rebuild.
    /// </summary>
    private bool _is_vip_level_max;
    private bool _is_change_ui;

    private int _palyer_vip_level;
    private double _palyer_total_pay;

    private GameObject _btnVipPage;
    private GameObject _btnClose;
    private GameObject _btnInfo;
    private GameObject _remove;

    /// <summary>
    /// Keyed by card type 0 and 1 and filled in V_Create; the 1065 handler indexes 0 and 1 directly
    /// and relies on both entries.
    /// </summary>
    private Dictionary<int, MCard> _cardDic = new Dictionary<int, MCard>();

    /// <summary>
    /// One card's widgets and state: reward texts, the unlock level used by the info popup, the
    /// item ID to buy and the card type sent when checking a purchase.
    /// </summary>
    public class MCard
    {
        private GameObject _go;
        private GameObject _btnBuy;
        public GameObject BtnBuy
        {
            get { return this._btnBuy; }
        }
        private GameObject _btnInfo;
        public GameObject BtnInfo
        {
            get { return this._btnInfo; }
        }
        private int _unLuckLv;
        public int UnLuckLv
        {
            get { return this._unLuckLv; }
        }
        private GameObject _remainDay;
        private UILabel _labUnlockLv;
        private UILabel _labSpinCount;
        private UILabel _labBuyMoney;
        private UILabel _labBuyMoneyRaw;
        private UILabel _labDayRewardMoney;
        private UILabel _labDayRewardMoneyRaw;
        private UILabel _labRemainDay;
        private UILabel _labMaxDays;
        private int _itemId;
        private int _cardType;

        /// <summary>
        /// Binds children by fixed paths; the UnlockLv object also serves as the card's info
        /// button.
        /// </summary>
        public void Init(int cardType, GameObject go)
        {
            this._cardType = cardType;
            this._go = go;
            this._btnInfo = this._go.transform.Find("UnlockLv").gameObject;
            this._labDayRewardMoney = go.transform.Find("DayReward/Money").GetComponent<UILabel>();
            this._labDayRewardMoneyRaw = go.transform.Find("DayReward/RawMoney").GetComponent<UILabel>();
            this._labMaxDays = go.transform.Find("DayReward/MaxDay").GetComponent<UILabel>();
            this._labBuyMoney = go.transform.Find("NowReward/Money").GetComponent<UILabel>();
            this._labBuyMoneyRaw = go.transform.Find("NowReward/RawMoney").GetComponent<UILabel>();
            this._labUnlockLv = go.transform.Find("UnlockLv/Label").GetComponent<UILabel>();
            this._btnBuy = go.transform.Find("Buy").gameObject;
            this._remainDay = go.transform.Find("RemainDay").gameObject;
            this._labRemainDay = this._remainDay.transform.Find("Label").gameObject.GetComponent<UILabel>();
        }
        //- 日點數：[銀幣/鑽數] [銀幣/鑽數對照原數值]
        //- 一般木幣/ 特殊鑽幣。
        //- vip加成：[vipRate]%
        //- 所需解銷等級：[lv]
        //- spin可贈送[Spin次數]次
        //- 有效天數： [days]
        public void SetCardInfo(double dayCoin, double dayConinRaw, int cardRate, double nowCoin, double nowCoinRwa, int vipRate, int unlockLv, int spinTimes, int maxDays)
        {
            this._labDayRewardMoney.text = GMethod.conversionCashPoint(dayCoin, 3, ",");
            // Raw-amount lines appear only with a nonzero rate: a rate of 20 shows the raw amount
            // followed by "  +  20%", and a rate of 0 leaves the label empty.
            string raw0 = string.Empty;
            string raw1 = GMethod.conversionCashPoint(dayConinRaw,3,",") + "  +  " + (cardRate).ToString() + "%";
            this._labDayRewardMoneyRaw.text = cardRate == 0 ? raw0 : raw1;

            this._labBuyMoney.text = GMethod.conversionCashPoint(nowCoin, 3, ",");
            string raw2 = string.Empty;
            string raw3 = GMethod.conversionCashPoint(nowCoinRwa,3,",") + "  +  " + (vipRate).ToString() + "%";
            this._labBuyMoneyRaw.text = vipRate == 0 ? raw2 : raw3;

            this._labUnlockLv.text = "LV " + unlockLv.ToString();
            // Kept for the info click, which inserts it into string 10605.
            this._unLuckLv = unlockLv;
            // The %s1 in the template string is replaced with the day count.
            this._labMaxDays.text = cs_xml_data.getInstance.getStr(10601).Replace("%s1", maxDays.ToString());
        }

        /// <summary>
        /// The item ID stored here is what Buy later purchases; it stays 0 until 1065 arrives.
        /// </summary>
        public void SetBuyCoin(string price, int itemID)
        {
            this._itemId = itemID;
            this._btnBuy.transform.Find("Label").GetComponent<UILabel>().text = price;
        }

        /// <summary>
        /// Sends only the card type to the server; the purchase starts when notification 1031 comes
        /// back with this card.
        /// </summary>
        public void CheckCanBuy()
        {
            Debug.Log("確認是否可以購買");
            cs_net_sender.getInstance.sendClientAction(76, this._cardType);
        }

        /// <summary>
        /// Returns without buying when checkPaymentSupport(true) reports payments unavailable.
        /// </summary>
        public void Buy()
        {
            Debug.Log("月卡購買, _itemId = " + this._itemId);
            bool isTransactionOpen = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
            if (!isTransactionOpen)
            {
                return;
            }
            cs_main.getInstance.getCsIAP.Purchase(this._itemId, -1);
        }

        /// <summary>
        /// A count of 0 or less shows the buy button; a positive count hides it and shows the
        /// remaining days instead.
        /// </summary>
        public void SetCardRemainDay(int day)
        {
            if (day <= 0)
            {
                this._btnBuy.SetActive(true);
                this._remainDay.SetActive(false);
            }
            else
            {
                this._btnBuy.SetActive(false);
                this._remainDay.SetActive(true);
                this._labRemainDay.text = cs_xml_data.getInstance.getStr(10602).Replace("%s1", day.ToString());//剩餘 [day] 日
            }
        }
    }
    /// <summary>
    /// SetMaxVipLv must come before UpdateVipInfo so the clamp uses the real maximum; the VIP bar
    /// is built here before the buttons are bound.
    /// </summary>
    protected override void V_Create()
    {
        this._remove = this.bindGameObject("Remove");
        this._remove.SetActive(true);
        createBunnyGirlInCircle(_remove, 30);
        this.SetMaxVipLv();
        this.UpdateVipInfo();
        this.RefreshTopBar();
        this._btnClose = this.bindGameObject("Content/Close");
        this._btnVipPage = this.bindGameObject("Content/VipInfo");
        this._btnInfo = this.bindGameObject("Content/Info");
        // Builds cards 0 and 1 from Card0 and Card1 and sets their remaining days from player
        // data.
        for (int i = 0; i < 2; i++)
        {
            int cardType = i;
            MCard cardObj = new MCard();
            cardObj.Init(cardType, this.bindGameObject("Content/CardGroup/Card" + i.ToString()));
            this._cardDic.Add(cardType, cardObj);
            this.UpdateRemainDay(cardType);
        }

        // Registers Close with cs_main; V_Destroy removes it.
        this.AddClosePurchaseFunc();

        this.setOrder(DefNguiOrder.MONTHLY_CARD);
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(this._btnClose))
            {
                this.Close();
                return true;
            }
            else if (e.fromGameObj.Equals(_btnVipPage))
            {
                PanelVipControl.ShowUI();
                return true;
            }
            else if (e.fromGameObj.Equals(_btnInfo))
            {
                this.ShowInfo(10604);
                return true;
            }
            // A buy click only checks purchase rights; an info click shows string 10605 with the
            // card's unlock level.
            foreach(var key in this._cardDic)
            {
                MCard card = this._cardDic[key.Key];
                if (e.fromGameObj.Equals(card.BtnBuy))
                {
                    card.CheckCanBuy();
                    Debug.LogWarning("touch key = " + key.Key);
                    return true;
                }
                else if (e.fromGameObj.Equals(card.BtnInfo))
                {
                    this.ShowInfo(10605, card.UnLuckLv.ToString());
                    return true;
                }
            }
        }
        // Every click is reported handled.
        return true;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.ACTIVITY)
        {
            switch (notify_kind)
            {
                case 1030://專屬商城商品資訊通知 月卡ID(純文本給運營商使用) 月卡ID 首次獲得獎勵 日獎勵獎勵 非VIP每日現金加成 VIP每日現金加成 
                    {
                        // Card data sits at args[1]; a card type not in the dictionary is ignored.
                        cs_monthly_card_ui_info info = (cs_monthly_card_ui_info)args[1];
                        if (this._cardDic.ContainsKey(info.CardType))
                        {
                            MCard card = this._cardDic[info.CardType];
                            card.SetCardInfo(info.DayLoginReward, info.DayLoginRawReward, info.VipRateForReward,
                                info.BuyMoney, info.RawMoney, info.VipRateForMoney, info.SlotLevelLimitOff, info.SlotSpinCount, info.MaxDays);
                        }

                    }
                    break;

                case 1031:
                    {
                        // This is the server's approval for a card ID; Buy then starts the store
                        // purchase for that card's item ID.
                        int cardID = (int)args[1];
                        if (this._cardDic.ContainsKey(cardID))
                        {
                            MCard card = this._cardDic[cardID];
                            card.Buy();
                        }
                    }
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1065:
                    {
                        // args[0] and args[1] are the price strings for cards 0 and 1, each card
                        // gets a fixed item ID, and the panel is shown only after both are set.
                        for (int i = 0; i < 2; i++)
                        {
                            MCard card = this._cardDic[i];
                            int itemID = 0;
                            switch (i)
                            {
                                case 0:
                                    itemID = 16025;
                                    break;
                                case 1:
                                    itemID = 16100;
                                    break;
                            }
                            card.SetBuyCoin((string)args[i], itemID);
                            if (GameConfig.DEBUG)
                            {
                                Debug.LogWarning("設定價格 cardType = " + i + ", 價格 = " + (string)args[i]);
                            }
                        }
                        this.Show();
                    }
                    break;
                case 1066:
                    // Rereads remaining days for both cards from player data.
                    for (int i = 0; i < 2; i++)
                    {
                        this.UpdateRemainDay(i);
                    }
                    break;
                case 1006:
                    {
                        // Rereads the VIP level and total pay, then refreshes the bar.
                        this.UpdateVipInfo();
                        this.RefreshTopBar();
                    }
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        GameObject go = this._panelGameObj;
        go.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[MonthCard] V_Destroy");
        }
        this.RemoveClosePurchaseFunc();
    }

    #region 月卡本體 method，邏輯上確定不會跟其他 UI 有相關
    /// <summary>
    /// Becomes visible only once but replays the show tween on every call; the tween's completion
    /// refreshes the VIP bar.
    /// </summary>
    private void Show()
    {
        if (!visible)
        {
            visible = true;
            _remove.SetActive(true);
        }

        GMethod.showMsg(_panelGameObj, delegate (HOTweenAnimEvent e)
         {
             this.UpdateVipInfo();
             this.RefreshTopBar();
         });
    }

    /// <summary>
    /// Hides through the tween only from the shown position y 0; at any other position only the
    /// remove object is deactivated.
    /// </summary>
    private void Close()
    {
        _remove.SetActive(false);
        if (this.bindGameObject("Content").gameObject.transform.localPosition.y == 0)
            GMethod.hideMsg(_panelGameObj, delegate (HOTweenAnimEvent e2)
            {
                this.visible = false;
            });
    }

    /// <summary>
    /// Replaces %s1 in the chosen string with parm (empty by default), then passes 1 and a list
    /// holding 2 and the text to addMessage.
    /// </summary>
    private void ShowInfo(int strID, string parm = "")
    {
        string words = cs_xml_data.getInstance.getStr(strID).Replace("%s1", parm);
        ArrayList msg = new ArrayList();
        msg.Add((int)2);
        msg.Add((object)words);
        cs_main.getInstance.getCsMM.addMessage(1, msg);
    }

    private void SetMaxVipLv()
    {
        this._MaxVipLv = cs_main.getInstance.getVipMaxLv;
    }

    /// <summary>
    /// Clamps the player's level to the maximum so icons and thresholds never go past it.
    /// </summary>
    private void UpdateVipInfo()
    {
        this._palyer_vip_level = cs_player_self_data.getInstance.vip_level;
        if (this._palyer_vip_level > this._MaxVipLv)
            this._palyer_vip_level = this._MaxVipLv;
        this._palyer_total_pay = cs_player_self_data.getInstance.total_pay;
        this.CheckVipLevel();
    }

    /// <summary>
    /// 檢查玩家 vip 等級，給 refreshBar 那判斷顯示
    /// </summary>
    private void CheckVipLevel()
    {
        // Flags a rebuild only on a crossing: reaching the maximum sets both flags, dropping below
        // a remembered maximum clears it, and staying on the same side clears _is_change_ui.
        if (this._palyer_vip_level == this._MaxVipLv && !this._is_vip_level_max)
        {
            this._is_vip_level_max = true;
            this._is_change_ui = true;
        }
        else if (this._is_vip_level_max && this._palyer_vip_level < this._MaxVipLv)
        {
            this._is_vip_level_max = false;
            this._is_change_ui = true;
        }
        else
        {
            this._is_change_ui = false;
        }
    }
    /// <summary>
    /// 刷新 vip 計量條
    /// </summary>
    private void RefreshTopBar()
    {
        // The existing bar is destroyed only when its variant must change; otherwise it is kept
        // and only its sprites and texts are refreshed below.
        if (this._top_bar != null && this._is_change_ui)
        {
            GameObject.Destroy(this._top_bar);
            this._top_bar = null;
        }

        if (this._top_bar == null)
        {
            GameObject go2;
            // Below the maximum, the bar variant has a next level, an arrow and text; at the
            // maximum it shows only the current level.
            if (this._palyer_vip_level < this._MaxVipLv)
            {
                go2 = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_not_to_max", typeof(GameObject)) as GameObject;
            }
            else
            {
                go2 = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_max", typeof(GameObject)) as GameObject;
            }
            this._top_bar = GameObject.Instantiate(go2);
            this._top_bar.transform.parent = this.bindGameObject("Content/VipLvAnchor").transform;
            this._top_bar.transform.localPosition = Vector3.zero;
            this._top_bar.transform.localScale = Vector3.one;

            this._now_vip = this._top_bar.transform.Find("now_lv").GetComponent<UISprite>();
            this._now_vip_lable = this._top_bar.transform.Find("now_lv_lable").gameObject;

            // Next-level widgets exist only in the below-maximum variant, so they are looked up
            // only then.
            if (this._palyer_vip_level < this._MaxVipLv)
            {
                this._next_vip = this._top_bar.transform.Find("next_lv").GetComponent<UISprite>();
                this._next_vip_lable = this._top_bar.transform.Find("next_lv_lable").gameObject;
                this._top_arrow = this._top_bar.transform.Find("top_arrow").GetComponent<UISprite>();
                this._label_up_lv_info = this._top_bar.transform.Find("label_up_lv_info").GetComponent<UILabel>();
            }

        }
        this._now_vip.spriteName = DefVIP.IconName(this._palyer_vip_level);
        // The sprite suffix adds 10 up to level 10 and 12 above it: level 5 uses vip_word_15 and
        // level 11 uses vip_word_23.
        int word_unit = this._palyer_vip_level <= 10 ? 10 : 12;
        this._now_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", this._palyer_vip_level + word_unit);
        if (this._palyer_vip_level < this._MaxVipLv)
        {
            this._next_vip.spriteName = DefVIP.IconName(this._palyer_vip_level + 1);
            word_unit = this._palyer_vip_level + 1 <= 10 ? 10 : 12;
            this._next_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", this._palyer_vip_level + 1 + word_unit);
            int lastRechargeValue = cs_xml_data.getInstance.getVipData(this._palyer_vip_level).Threshold;
            int nextRechargeValue = cs_xml_data.getInstance.getVipData(this._palyer_vip_level + 1).Threshold;
            // Fill is the share of the current step already paid: thresholds 1000 and 5000 with
            // 2000 paid give 1 - 3000/4000 = 0.25.
            this._top_arrow.fillAmount = (1.0f - (float)(nextRechargeValue - this._palyer_total_pay) / (float)(nextRechargeValue - lastRechargeValue));
            // The remaining amount is shown in hundredths, so 3000 left formats as 30.
            this._label_up_lv_info.text = string.Format(GMethod.getLocalizeString("9021"), (nextRechargeValue - this._palyer_total_pay) / 100);
        }
    }

    /// <summary>
    /// Sets the card's buy or remaining-days state from MCardInfoDic; a card type missing there
    /// only logs an error.
    /// </summary>
    private void UpdateRemainDay(int cardType)
    {
        if (this._cardDic.ContainsKey(cardType))
        {
            MCard card = this._cardDic[cardType];

            Dictionary<int, cs_monthly_card_info> cardInfoDic = cs_player_self_data.getInstance.MCardInfoDic;
            if (cardInfoDic.ContainsKey(cardType))
            {
                card.SetCardRemainDay(cardInfoDic[cardType].RemainRewardCount);
            }
            else
            {
                Debug.LogError("monthly card dictionary doesn't have the key: " + cardType);
            }
        }
    }

    #endregion

    #region 月卡關閉時回到特定頁面 method

    /// <summary>
    /// Keeps one Close delegate per panel instance, overwriting any earlier entry, so cs_main can
    /// close this panel.
    /// </summary>
    public void AddClosePurchaseFunc()
    {
        var funcs = cs_main.getInstance.closePurchases;
        if (funcs.ContainsKey(this))
        {
            funcs[this] = new cs_main.DelegateClosePurchase(Close);
        }
        else
        {
            funcs.Add(this, new cs_main.DelegateClosePurchase(Close));
        }
    }

    public void RemoveClosePurchaseFunc()
    {
        var funcs = cs_main.getInstance.closePurchases;
        if (funcs.ContainsKey(this))
        {
            funcs.Remove(this);
        }
    }

    #endregion

}
