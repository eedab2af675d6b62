/*
 * Runs the coin shop panel: it lists purchasable coin packs and an optional rewarded-video row,
 * shows the player's VIP progress, and passes clicks to the in-app purchase or ad manager. An
 * OpenIap notice clears old rows and shows the panel. FillIap then builds the rows and animates
 * the panel in, either at once or after downloading the banner. CloseIap or EscapeHandle clears
 * everything again. Rows are tracked in _purchase_info and _advertising_purchase_info, which
 * V_OnNguiWndEvent scans to find the clicked button. EscapeHandle stays registered in
 * cs_main.closePurchases from creation until V_Destroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// @breif : 內里購買儲值 介面
/// </summary>
public sealed class cs_ngui_InAppPurchase : cs_ngui_base , IClosePurchaseFunc
{
    /// <summary>
    /// Binds one coin-pack row. It finds the row's named children and, when both data objects are
    /// given, fills the price, amounts, bonus and VIP percentages and on-sale markers, and stores
    /// the product id used when the row is clicked.
    /// </summary>
    public class PurchaseInfo
    {
		public GameObject root;
		public GameObject btn;
		
		public GameObject onSale;
		public GameObject onSaleEffect;
		public UILabel btn_lab;
		public UILabel detailed;
		public UILabel label_detailed_bonus;
		public UILabel label_detailed_vip;
		public UILabel total;
		public string product_id;

		public PurchaseInfo( GameObject obj, cs_purchase_data item_data, cs_store_product purchase_data )
		{
			root = obj;
			btn = root.transform.FindChild("button").gameObject;
			onSale = root.transform.FindChild("sprite_is_on_sale").gameObject;
			onSaleEffect = root.transform.FindChild ("btn_effect").gameObject;
			btn_lab = root.transform.FindChild ("button/label").GetComponent<UILabel>();
			detailed = root.transform.FindChild("label_detailed").GetComponent<UILabel>();
			total = root.transform.FindChild("label_total").GetComponent<UILabel>();
			label_detailed_bonus = root.transform.FindChild("label_detailed_bonus").GetComponent<UILabel>();
			label_detailed_vip = root.transform.FindChild ("label_detailed_vip").GetComponent<UILabel> ();
            // If either data object is missing, the child references are still bound, but the
            // labels keep their prefab text and product_id stays null.
            if (null == item_data || null == purchase_data) return ;

            // The PayScale of the player's current VIP level is both shown on the VIP label and
            // applied to the total.
            int persen = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level).PayScale;
            detailed.text = GMethod.conversionCashPoint( (double)item_data.nBuyCount, 3, "," );
            label_detailed_bonus.text = string.Format("[b]+ {0}%[/b]", item_data.nBuyBonus );
            label_detailed_vip.text = string.Format("[b]+ VIP {0}%[/b]", persen );

            // Total = round(nTotalBuyCount × (100 + PayScale) / 100), so 1,000,000 at 10 % gives
            // 1,100,000. Math.Round sends halves to the even neighbour, so 250 at 1 % gives 252.5
            // and shows 252.
            double count = (double)item_data.nTotalBuyCount;
            count = count * (100 + persen) / 100d;
            count = Math.Round(count);
            total.text = GMethod.conversionCashPoint (count, 3, ",");
            // The on-sale badge and the button effect both follow bIsOnSale.
            onSale.SetActive(item_data.bIsOnSale);
			onSaleEffect.SetActive(item_data.bIsOnSale);
			// The button shows the store's price string unchanged.
			btn_lab.text = purchase_data.price;
            product_id = purchase_data.productId;
        }
    }
    /// <summary>
    /// Binds one advertising row. It picks the language labels once and shows the remaining
    /// rewarded-video count on a red point.
    /// </summary>
    public class AdvertisingPurchaseInfo
    {
        private GameObject _root;
        private GameObject _btn;
        /// <summary>
        /// Decides what a click does; V_OnNguiWndEvent acts only when it equals
        /// DefAdPromotion.RewardedVideo.
        /// </summary>
        private int _advertisers;

        private GameObject _labelEN;
        private GameObject _labelCH;
        private GameObject _labelDetailedEN;
        private GameObject _labelDetailedCH;

        private GameObject _labelRedpoint;
        private GameObject _spriteRedPoint;
        public AdvertisingPurchaseInfo(GameObject obj, int advertisers)
        {
            _root = obj;
            _btn = _root.transform.FindChild("button").gameObject;
            _advertisers = advertisers;

            _labelEN = _root.transform.FindChild("label_EN").gameObject;
            _labelCH = _root.transform.FindChild("label_CH").gameObject;
            _labelDetailedEN = _root.transform.FindChild("label_detailed_EN").gameObject;
            _labelDetailedCH = _root.transform.FindChild("label_detailed_CH").gameObject;

            _labelRedpoint = _root.transform.FindChild("label_redpoint").gameObject;
            _spriteRedPoint = _root.transform.FindChild("sprite_red_point").gameObject;

            SetLanguageLabel();
            SetRemainingRewardedVideoNum();
        }

        public GameObject Root
        {
            get
            {
			    return _root;
            }
        }

        public GameObject Btn
        {
            get
            {
                return _btn;
            }
        }

        public int Advertisers
        {
            get
            {
                return _advertisers;
            }
        }

        private void SetLanguageLabel()
        {
            HideAllLanguageLabel();
            // All four labels are hidden first, so exactly one language pair ends up active.
            // 'Chinese' and 'Simplified' get the Chinese pair; every other language gets the
            // English pair.
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                ShowChineseLabel();
            }
            else
            {
                ShowEnglishLabel();
            }
        }
        private void ShowChineseLabel()
        {
            _labelCH.SetActive(true);
            _labelDetailedCH.SetActive(true);
        }

        private void ShowEnglishLabel()
        {
            _labelEN.SetActive(true);
            _labelDetailedEN.SetActive(true);
        }

        private void HideAllLanguageLabel()
        {
            _labelCH.SetActive(false);
            _labelDetailedCH.SetActive(false);
            _labelEN.SetActive(false);
            _labelDetailedEN.SetActive(false);
        }

        public void SetRemainingRewardedVideoNum()
        {
            _labelRedpoint.SetActive(false);
            _spriteRedPoint.SetActive(false);
            // Both red-point objects start hidden and are shown only for a positive count. For
            // example, 3 remaining videos shows '3', while 0 leaves them hidden.
            int num = cs_main.getInstance.getCsADM.RewardedVideoNum;
            if (num > 0)
            {

                _labelRedpoint.SetActive(true);
                _spriteRedPoint.SetActive(true);
                _labelRedpoint.GetComponent<UILabel>().text = num.ToString();
                
            }
           
        }


    }

    /// <summary>按鈕 : 关闭</summary>
    private GameObject _btn_x;

    /// <summary>
    /// These set the list layout: row n sits at y = _initPos - n × _heightGap, which gives -80,
    /// -242 and -404 for rows 0 to 2. The content height is rows × _heightGap.
    /// </summary>
    private int _heightGap = 162;
	private int _initPos = -80;
    /// <summary>存放購買項目要使用的godata</summary>
	private List<PurchaseInfo> _purchase_info;
    /// <summary>
    /// Ad rows. The list is null when no ad row was built, and V_OnNguiWndEvent checks for that.
    /// </summary>
    private List<AdvertisingPurchaseInfo> _advertising_purchase_info;
    /// <summary>紀錄背景圖片名稱</summary>
    private string _bannerName;
    /// <summary>Banner物件</summary>
    private GameObject _ObjBanner;
    /// <summary>預設Banner物件</summary>
    private GameObject _ObjBannerDefault;
    /// <summary>
    /// VIP等級相關物件
    /// </summary>
    private GameObject VIPInfoObj;
    private UILabel VIPLevelPercent;
    private UISprite VIPLevelPercentBar;
    private UILabel VIPUpgradeTips;
    private UISprite VIPNow;
    private UISprite VIPNext;
    private GameObject ObjClickVIPCollider;
   
    private UIScrollView _scrollview_iap_list;
    private GameObject _remove;
    private static HOTweenCallbackFun avp;
    /// <summary>keeper</summary>
	public cs_ngui_InAppPurchase()
        : base ( false, false )
	{
		_prefabName = "share/panel_InAppPurchase";
        _pixelPerfect = false;

        // attach callback
        attachObesrvCb(CommonObs.Instance);
    }

    /// <summary>
    /// @breif 初始化 ngui 物件
    /// </summary>
    protected override void V_Create()
    {
        _btn_x = bindGameObject("content/button_x");
        _ObjBanner = bindGameObject("content/banner");
        // Starting without a texture makes BannerIsCorrect false, so the first FillIap always
        // downloads the banner.
        _ObjBanner.GetComponent<UITexture>().mainTexture = null;
        _ObjBannerDefault = bindGameObject("content/banner_default");

        ObjClickVIPCollider= bindGameObject("content/vip_collider_area");

        _scrollview_iap_list = bindGameObject("content/iap_content/Scroll_InAppPurchase").GetComponent<UIScrollView>();

        _remove = bindGameObject("remove");

        _remove.SetActive(true);
        // _remove starts active, holding what createBunnyGirlInCircle builds in it, and is hidden
        // only when the panel is finally shown.
        createBunnyGirlInCircle(_remove, 30);
        
        // callback
        setOrder(DefNguiOrder.IN_APP_PURCHASE);

        // The panel stays hidden until an OpenIap notification arrives.
        visible = false;

        AddClosePurchaseFunc();
    }

    public void AddClosePurchaseFunc()
    {
        // An existing entry for this instance is replaced rather than added again, because
        // Dictionary.Add would throw on a duplicate key.
        Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> purchases = cs_main.getInstance.closePurchases;
        if (purchases.ContainsKey(this))
        {
            purchases[this] = EscapeHandle;
        }
        else
        {
            purchases.Add(this, EscapeHandle);
        }
    }

    public void RemoveClosePurchaseFunc()
    {
        // Called from V_Destroy so that cs_main drops this panel's callback.
        Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> purchases = cs_main.getInstance.closePurchases;
        if (purchases.ContainsKey(this))
        {
            purchases.Remove(this);
        }
    }

    /// <summary>
    /// @breif gui 產生 與 訊息 溝通通道
    /// </summary>
    /// <param name="e"></param>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Any click returns true, even one that matched no button; non-click events return false.
        if (e.evnetType == NguiEventType.onClick)
        {
			if (e.fromGameObj.Equals(_btn_x))
			{
				// Sends the close-button log through cs_net_sender, then runs the normal close
				// path.
				cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BuyCoinsClose);
				this.EscapeHandle();
                return true;
			}
            else if(e.fromGameObj.Equals(ObjClickVIPCollider))
            {
                // Opens the VIP panel and closes this one.
                PanelVipControl.ShowUI();
                this.EscapeHandle();
                return true;
            }

			// Purchase rows are matched by their button object; the first match starts the
			// purchase with its product id.
			if (_purchase_info != null)
			{
				for (int i = 0 ; i < _purchase_info.Count ; ++i)
				{
					if (e.fromGameObj.Equals(_purchase_info[i].btn))
					{
                        cs_main.getInstance.getCsIAP.readyPurchaseProduct(_purchase_info[i].product_id);
                        return true;
                    }
				}
			}

            if (_advertising_purchase_info != null)
            {
                for (int i = 0; i < _advertising_purchase_info.Count; ++i)
                {
                    if (e.fromGameObj.Equals(_advertising_purchase_info[i].Btn))
                    {
                        // Without an ad manager the scan stops and nothing happens.
                        if (cs_main.getInstance.getCsADM == null)
                        {
                            break;
                        }

                        int advertises = _advertising_purchase_info[i].Advertisers;
                        switch(advertises)
                        {
                            case DefAdPromotion.RewardedVideo:
                                cs_main.getInstance.getCsADM.ShowRewardedVideo();
                                // The panel is hidden and cleared only when the manager reports
                                // that the video is being shown; otherwise it stays open.
                                if(cs_main.getInstance.getCsADM.IsShowRewardVido == true)
                                {
                                    GMethod.hideMsg(_panelGameObj, new HOTweenCallbackFun((HOTweenAnimEvent e2) =>
                                    {
                                        clearIapMenu();
                                    }), null);
                                }

                                break;
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// @biref bridge for suject say something.
    /// </summary>
    /// <param name="suject">傳誰</param>
    /// <param name="notify_kind">訊息種類</param>
    /// <param name="args">變數們</param>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case CommonObs.OpenIap: // 開啟內購介面
                    // Rows from a previous opening are destroyed before the panel becomes visible
                    // and is registered with the escape manager.
                    initInAppPurchase();
                    visible = true;
                    EscapeManager.Instance.Register(this);
                    UpdateVIPInfo();
                    break;
                case CommonObs.CloseIap: // 關閉內購介面
                    clearIapMenu();
                    break;
                case CommonObs.FillIap: // 填充內購內容
                    // args { product ids, activity name }; the ids decide which coin packs are
                    // listed.
                    createInAppPurchase((int[])args[0], (string)args[1]);

                    // If the banner already matches, createInAppPurchase has already shown the
                    // panel. Otherwise any running coroutine of this panel is stopped and a fresh
                    // download starts, and the panel is shown when that download finishes.
                    if(!BannerIsCorrect())
                    {
                        CoroutineV2.StopCoroutinesBy(this, true);
                        CoroutineV2.Single(DownloadBannerTexture()).Start(this);
                    }

                    break;
                case CommonObs.UpdateVIP: //更新VIP資訊
                    UpdateVIPInfo();
                    break;
            }
        }
    }

    /// <summary>
    /// @breif 顯示狀態 改變時 處理
    /// </summary>
    /// <param name="isVisible">true : 顯示</param>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// @breif 當物件被刪除時 做的事情
    /// </summary>
    protected override void V_Destroy()
    {
        RemoveClosePurchaseFunc();
    }

    // 關閉儲值介面
    public override void EscapeHandle()
    {
        // The panel unregisters from the escape manager first and then animates out; rows are
        // destroyed only in the hide callback, after the animation.
        EscapeManager.Instance.Unregister(this);
        GMethod.hideMsg(_panelGameObj, new HOTweenCallbackFun((HOTweenAnimEvent e2) =>
        {
            clearIapMenu();
        }), null);
        // DiscountPurchaseDatas is triggered with Trigger_2 every time the panel closes this way.
        DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_2);
    }

    /// <summary>
    /// @breif 產生 內購 內容列表
    /// </summary>
    private void createInAppPurchase( int[] id, string activities_name )
    {
		// Relies on initInAppPurchase having removed the rows of an earlier fill, since this
		// method only replaces the lists.
		GameObject _content = bindGameObject("content/iap_content/Scroll_InAppPurchase/content");

        cs_player_self_data _pData = cs_player_self_data.getInstance;

        if (null == _pData) { return; }
        // index counts the rows placed so far and drives both row positions and content height.
        int index = 0;
        _purchase_info = new List<PurchaseInfo>();


        // IsADTopPosition puts the single ad row either before or after the coin packs. The two ad
        // branches exclude each other, so at most one ad row is built.
        if (cs_main.getInstance.getCsADM.IsRunAD == true && cs_main.getInstance.getCsADM.IsADTopPosition == true)
        {
            _advertising_purchase_info = new List<AdvertisingPurchaseInfo>();
            createAdvertisingPurchaseList(_content, index, -1, "_prefab/ngui/list_InAppPurchase_AD");
            index++;


        }
        // Coin packs are listed only when GameConfig.OPEN_TARGET is 0.
        if (GameConfig.OPEN_TARGET == 0)
        {
            createPurchaseList(id, _content, index);
            index += id.Length;
        }

        if (cs_main.getInstance.getCsADM.IsRunAD == true && cs_main.getInstance.getCsADM.IsADTopPosition == false)
        {
            _advertising_purchase_info = new List<AdvertisingPurchaseInfo>();
            createAdvertisingPurchaseList(_content, index, -1, "_prefab/ngui/list_InAppPurchase_AD");
            index++;


        }


        UIWidget _content_widget = _content.GetComponent<UIWidget>();
        // For example, one ad row and six packs give 7 × 162 = 1134; ResizeCollider then adjusts
        // the collider to that size.
        _content_widget.height = index * _heightGap;
        _content_widget.ResizeCollider();


        // This shows the panel in the case where FillIap starts no banner download.
        if (true == BannerIsCorrect())
        {
            if (_remove != null)
            {
                _remove.SetActive(false);
            }

            GMethod.showMsg(_panelGameObj, new HOTweenCallbackFun((HOTweenAnimEvent e) =>
            {
                return;
            }), null);
        }
    }
    /// <summary>
    /// @breif 建立廣告項目
    /// </summary>
    /// <param name="parent">父物件</param>
    /// <param name="index">列表位置</param>
    private void createAdvertisingPurchaseList(GameObject parent, float index, int advertisers, string prefab_path, string label_text = "", string btn_text = "")
    {
        Debug.Log("createAdvertisingPurchaseList : " + index);
        GameObject _prefab = GMethod.loadPrefab(prefab_path);

        if (_prefab != null)
        {
            GameObject _item_obj_pre = (GameObject)GameObject.Instantiate(_prefab);
            _item_obj_pre.transform.parent = parent.transform;
            _item_obj_pre.transform.localScale = Vector3.one;
            // The row uses the shared layout, so index 0 gives y = -80.
            _item_obj_pre.transform.localPosition = new Vector3(0,  _initPos - (index * _heightGap), 0);

            // Even indices hide sprite_bg, which alternates the backgrounds of ad rows.
            if (index % 2 == 0)
            {
                _item_obj_pre.transform.Find("sprite_bg").gameObject.SetActive(false);
            }

            AdvertisingPurchaseInfo purchase_info = new AdvertisingPurchaseInfo(_item_obj_pre, advertisers);

            _advertising_purchase_info.Add(purchase_info);

        }
        // Preloading runs even when the prefab failed to load.
        cs_main.getInstance.getCsADM.PreloadingRewardedVideo();
    }

    private void createPurchaseList( int[] id, GameObject parent, int index = 0 )
	{
        GameObject _prefab = GMethod.loadPrefab("_prefab/ngui/list_InAppPurchase");

        if (_prefab != null)
        {
            for (int i = 0, max = (int)id.Length; i < max; ++i)
            {
                #region 建立物件
                GameObject _item_obj_pre = (GameObject)GameObject.Instantiate(_prefab);
                _item_obj_pre.transform.parent = parent.transform;
                _item_obj_pre.transform.localScale = _prefab.transform.localScale;
                // Each pack is offset by the rows already placed. With one ad row first (index 1),
                // pack i sits at y = -80 - 162 - 162 × i.
                _item_obj_pre.transform.localPosition = new Vector3(0, (float)(_initPos - (index * _heightGap) - (_heightGap * i)), 0);
                _item_obj_pre.transform.localRotation = _prefab.transform.localRotation;
                // Item and purchase data come from the IAP manager by product id; if either is
                // null, PurchaseInfo leaves the labels unfilled.
                PurchaseInfo purchase_item = new PurchaseInfo(_item_obj_pre, cs_main.getInstance.getCsIAP.getItemData(id[i]), cs_main.getInstance.getCsIAP.getPurchaseData(id[i]));
                #endregion
                // Chooses the coin-stack sprite by product: 200k uses stack 1, 500k and 1m use
                // stack 3, 2.5m and 5m use stack 5, and 10m, 20m or any other id use stack 8.
                switch (id[i])
                {
                    case DefIap.Coins_200k:
                        _item_obj_pre.transform.Find("sprite_coin_stack_1").gameObject.SetActive(true);
                        break;
                    case DefIap.Coins_500k:
                        _item_obj_pre.transform.Find("sprite_coin_stack_3").gameObject.SetActive(true);
                        break;
                    case DefIap.Coins_1m:
                        _item_obj_pre.transform.Find("sprite_coin_stack_3").gameObject.SetActive(true);
                        break;
                    case DefIap.Coins_2_5m:
                        _item_obj_pre.transform.Find("sprite_coin_stack_5").gameObject.SetActive(true);
                        break;
                    case DefIap.Coins_5m:
                        _item_obj_pre.transform.Find("sprite_coin_stack_5").gameObject.SetActive(true);
                        break;
                    case DefIap.Coins_10m:
                        _item_obj_pre.transform.Find("sprite_coin_stack_8").gameObject.SetActive(true);
                        break;
                    case DefIap.Coins_20m:
                        _item_obj_pre.transform.Find("sprite_coin_stack_8").gameObject.SetActive(true);
                        break;
                    default:
                        _item_obj_pre.transform.Find("sprite_coin_stack_8").gameObject.SetActive(true);
                        break;
                }

                _purchase_info.Add(purchase_item);
            }
        }
    }

    /// <summary>
    /// @breif 初始化 內購可能 需
    /// </summary>
    private void initInAppPurchase()
    {
        // Destroys each row's root object and sets both lists to null, so click handling sees no
        // rows until the next fill.
        if (_purchase_info != null)
        {
            for (int i = 0; i < _purchase_info.Count; ++i)
            {
                GameObject.Destroy(_purchase_info[i].root);
            }
            _purchase_info.Clear();
            _purchase_info = null;
        }

        if (_advertising_purchase_info != null)
        { 
            for (int i = 0; i < _advertising_purchase_info.Count; ++i)
            {
                GameObject.Destroy(_advertising_purchase_info[i].Root);
            }
            _advertising_purchase_info.Clear();
            _advertising_purchase_info = null;
        }

        // _remove is shown again and stays up until the next fill shows the panel.
        _remove.SetActive(true);
    }

    private void clearIapMenu()
    {
        initInAppPurchase();
        // The list scrolls back to its start so the next opening begins at the top.
        _scrollview_iap_list.ResetPosition();
        visible = false;
    }


    #region 設定背景圖。
    private bool BannerIsCorrect()
    {
        // The banner counts as correct only when a texture is loaded and was downloaded for the
        // name the IAP manager now reports. A failed download leaves the texture null, so the next
        // FillIap tries again.
        if (_ObjBanner.GetComponent<UITexture>().mainTexture != null
            && _bannerName == cs_main.getInstance.getCsIAP.PaymentBackgroundName)
        {
            return true;
        }
        return false;
    }

    private IEnumerator DownloadBannerTexture()
    {
        // Clearing the texture and recording the name first keeps BannerIsCorrect false for the
        // whole download.
        _ObjBanner.GetComponent<UITexture>().mainTexture = null;
        _bannerName = cs_main.getInstance.getCsIAP.PaymentBackgroundName;

        var request = new PurchaseBannerRequest(_bannerName);
        // Waits for the web-service load of the banner request before checking the result.
        yield return CoroutineV2.Single(cs_main.getInstance.getCsWS.Load(request, true)).Start(null);

        // On success the downloaded banner replaces the default one; on failure the default banner
        // is shown instead.
        if (request.IsSuccess == true)
        {
            if (_ObjBanner.activeSelf == false)
            {
                _ObjBanner.SetActive(true);
            }
            if (_ObjBannerDefault.activeSelf == true)
            {
                _ObjBannerDefault.SetActive(false);
            }

            _ObjBanner.GetComponent<UITexture>().mainTexture = request.ResultTexture;
        }
        else
        {
            if (_ObjBanner.activeSelf == true)
            {
                _ObjBanner.SetActive(false);
            }
            if (_ObjBannerDefault.activeSelf == false)
            {
                _ObjBannerDefault.SetActive(true);
            }
        }

        // Whether the download succeeded or failed, _remove is hidden and the panel animates in.
        if (_remove != null)
        {
            _remove.SetActive(false);
        }

        GMethod.showMsg(_panelGameObj, new HOTweenCallbackFun((HOTweenAnimEvent e) =>
        {
            return;
        }), null);
    }
    #endregion

    private void UpdateVIPInfo()
    {
        int _currLevel = cs_player_self_data.getInstance.vip_level;
        double _currTotalPay = cs_player_self_data.getInstance.total_pay;
        // Below the top level, the progress block is filled and the max block hidden. At the top
        // level only the highest-level icon is set and the progress block is hidden.
        if (_currLevel < cs_main.getInstance.getVipMaxLv)
        {
            VIPInfoObj = bindGameObject("content/vip_not_max");
            VIPLevelPercent = VIPInfoObj.transform.Find("vip_levelbar_percent").GetComponent<UILabel>();
            VIPLevelPercentBar = VIPInfoObj.transform.Find("vip_levelbar_innner").GetComponent<UISprite>();
            VIPUpgradeTips = VIPInfoObj.transform.Find("vip_levelbar_txt").GetComponent<UILabel>();
            VIPNow = VIPInfoObj.transform.Find("vip_now").GetComponent<UISprite>();
            VIPNext = VIPInfoObj.transform.Find("vip_next").GetComponent<UISprite>();

            VIPNow.spriteName = DefVIP.IconName(_currLevel);

            if (_currLevel < cs_main.getInstance.getVipMaxLv)
            {
                VIPNext.spriteName = DefVIP.IconName(_currLevel + 1);
                int _currNeedThreshold = cs_xml_data.getInstance.getVipData(_currLevel).Threshold;
                int _nextNeedThreshold = cs_xml_data.getInstance.getVipData(_currLevel + 1).Threshold;
                // Progress within the current level: with thresholds 1000 and 5000 and total pay
                // 2000, pct = 1 - 3000 / 4000 = 0.25, shown as '25 %'.
                float pct = 1 - (float)(_nextNeedThreshold - _currTotalPay) / (_nextNeedThreshold - _currNeedThreshold);
                VIPLevelPercentBar.fillAmount = pct;
                VIPLevelPercent.text = Mathf.Floor(pct * 100).ToString() + " %";
                string _vipUpDetailMsg = cs_xml_data.getInstance.getStr(11203);//還差%s1幣，vip可提升一級
                // NUL characters are trimmed from the text before '%s1' is replaced by the
                // remaining amount divided by 100, so 3000 gives '30'.
                _vipUpDetailMsg = _vipUpDetailMsg.Trim((char)0x00);
                //顯示"還差%s1幣，vip可提升一級"
                _vipUpDetailMsg = _vipUpDetailMsg.Replace("%s1", ((_nextNeedThreshold - _currTotalPay) / 100.0).ToString());
                VIPUpgradeTips.text = _vipUpDetailMsg;
            }
            bindGameObject("content/vip_max").SetActive(false);
        }
        else
        {
            VIPInfoObj = bindGameObject("content/vip_max");
            VIPInfoObj.transform.Find("vip_highest").GetComponent<UISprite>().spriteName = DefVIP.IconName(cs_main.getInstance.getVipMaxLv);
            bindGameObject("content/vip_not_max").SetActive(false);
        }

        //打開VIP相關物件。
        if (VIPInfoObj.activeSelf == false)
        {
            // Whichever block was bound above is switched on here.
            VIPInfoObj.SetActive(true);
        }
    }
    
}
