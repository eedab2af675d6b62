/*
 * Runs in-app purchases on Google Play billing through Prime31, with the game server supplying
 * item data and judging receipts. A request method sends a client action. onPayment parses the
 * reply into _pay_item_data and queues item ids, readyGetProductDataFromPlatform asks the store
 * for prices, and queryInventorySucceededEvent fills _store_product_data before showPurchase
 * notifies the UI chosen by _current_purchase_type. A purchase runs through BuyingPurchase: server
 * order (onMdpCreate), store purchase, receipt sent with sendMdpFinish, then the server verdict
 * (onMdpFinish). Receipts are saved to PlayerPrefs before verification, so checkUnfinishedPurchase
 * can resend them, and initIAP must run before any of this.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_InAppPurchase_manager : MonoBehaviour {
    
	/// <summary>
	/// Purchase type codes. onPayment compares them with the resource value read from the server
	/// and stores the match in _current_purchase_type, which then picks the id group, the UI and
	/// the failure handling. Codes 11 and 12 have no constant, so GetItemIDGroup logs an error for
	/// them.
	/// </summary>
	public const int TYPE_NONE = 0;
    public const int TYPE_GENERAL = 1;
    public const int TYPE_LUCKY = 2;
    public const int TYPE_FIRST = 3;
    public const int TYPE_COINBANK = 4;
    public const int TYPE_DAILYBANK = 5;
    public const int TYPE_LEVELBANK = 6;
    public const int TYPE_DAILYWHEEL = 7;
    public const int TYPE_MONTHLYCARD = 8;
    public const int TYPE_WHEEL_CARNIVAL = 9;
    public const int TYPE_DAILY_PURCHASE = 10;
    public const int TYPE_DISCOUNT_PURCHASE = 13;
    public const int TYPE_MARBLES = 14;

    #region property
    // MDP支援狀態
    bool _isMDP = false;
    
    //[gm]付費事件
    public bool bPayEventByGM = false;

    // 暫存的付費商品的data
    Dictionary<int, cs_purchase_data> _pay_item_data = null;
    // 存放儲值商品的data
    Dictionary<int, cs_store_product> _store_product_data = null;
    // 正在進行中的購買項目
    cs_buying_purchase_data _buying_purchase = null;

    // 是否正在向平台取得商品資料
    bool _isTryingGetProduct = false;
    // 是否有付費流程已經完成
    int _payway_request_bit;

    // 是否直接開啟幸運付費頁面
    bool _isOpenLuckyPayUI = false;

    // 是否由Client請求付費
    bool _isClientRequest = false;

    // 是否只要檢查收據的項目
    bool _isCheckInventoryOnly = false;
	
    // 開啟哪些類型的付費介面
    int _current_purchase_type = -1;

    // 群組商品ID List
    int [] _itemID_list = new int[]{ 200, 100, 50, 25, 10, 5, 2 };
    /// <summary>
    /// First-buy item ids. showFirstPayInfo derives each price as id minus 1000, so 1003, 1020 and
    /// 1090 give 3, 20 and 90, and it reads FIRST_ID and FIRST_TOTAL_COINS at the same index.
    /// </summary>
    int[] _itemFirstID_list = new int[] { 1003, 1020, 1090 };
    /// <summary>
    /// Holds a single slot that ItemLuckyIDNow overwrites with the latest lucky key, so
    /// GetItemIDGroup(TYPE_LUCKY) returns the key last built from a server reply rather than this
    /// initial value.
    /// </summary>
    int [] _itemLuckyID_list = new int[]{ 10005 };
    /// <summary>
    /// Used instead of the general group only when onPayment receives payway group 200000003,
    /// through AddPaymentListByGroupID; GetItemIDGroup has no case that returns it.
    /// </summary>
    int[] _itemWalkCashID_List = new int[] { 11005, 11010, 11015 };
    int [] _itemCoinBankID_list = new int[]{ 12007, 12010 };
    int [] _itemDailyBankID_list = new int[]{ 13070 };
    int [] _itemLevelBankID_list = new int[]{ 14033 };
    int [] _itemDailyWheelID_list = new int[]{ 15025, 15050, 15100 };
    int [] _itemMonthlyCardID_list = new int[]{ 16025, 16100 };
    int[] _itemWheelCarnivalID_list = new int[] { 17010, 17040, 17100 };
    /// <summary>
    /// Fixed daily-purchase keys. AddPaymentListByDailyPurchaseType adds empty placeholder rows
    /// under these keys so checkItemCorrect passes, while the server rows are stored under keys
    /// that also carry nID * 1000.
    /// </summary>
    int [] _itemDailyPurchaseID_List = new int[]{ 18000001, 18000005, 18000010, 18000025, 18000033, 18000050, 18000100 };
    /// <summary>
    /// Same placeholder role as the daily list, filled by AddPaymentListByDiscountPurchaseType.
    /// </summary>
    int [] _itemDiscountPurchaseID_List = new int[]{19000001, 19000002, 19000005, 19000010, 19000025, 19000033, 19000050, 19000100, 19000200, 19000300};
    int [] _itemMarblesID_list = new int[]{ 20025 };

    // 背景跟判斷新客特別顯示背景有關
    string _pay_ment_bg = string.Empty;
    // 用來存放儲值群組的陣列
    List<int> request_payment_list = new List<int>();

    //由幸運轉盤開啟
    bool _isLuckyPayProcess = true;

    // 存放購買失敗時的錯誤訊息
    string _purchaseFailedError = string.Empty;
    // 購買的商品ID
    string _purchaseIDToAppsFlyer = string.Empty;
    #endregion

    #region Function delegate
    /// <summary>
    /// Platform hook that asks the store for product details of the given item ids. initIAP points
    /// it at the Android version, and readyGetProductDataFromPlatform calls it only when the
    /// virtual list is off.
    /// </summary>
    public delegate void delegate_getProductDataFromPlatform(int[] payment_list);
    delegate_getProductDataFromPlatform getProductDataFromPlatform = null;
    /// <summary>
    /// Public entry for starting a purchase with a store product id. purchaseKind must stay -1 for
    /// the non-WebGL handler to continue, and PayItemDataID is the _pay_item_data key used for
    /// daily and discount types.
    /// </summary>
    public delegate void delegate_readyPurchaseProduct(string purchaseID, int purchaseKind = -1, int PayItemDataID = -1);
    public delegate_readyPurchaseProduct readyPurchaseProduct = null;
    #endregion
    /// <summary>
    /// Reads and writes element 0 of _itemLuckyID_list in place. onPayment assigns each new lucky
    /// key here, so the later group lookup, the store check and openPayUI_TYPE_LUCKY all use it.
    /// </summary>
    public int ItemLuckyIDNow   
    {
       get { return _itemLuckyID_list[0]; }
       set {  _itemLuckyID_list[0] = value; }
    }

    /// <summary>
    /// Maps a purchase type code to its id array, returning the array itself rather than a copy, so
    /// writes through ItemLuckyIDNow show up here. TYPE_NONE and unknown codes log an error and
    /// return null.
    /// </summary>
    private int [] GetItemIDGroup(int PurchaseType)
    {
        switch (PurchaseType)
        {
            case TYPE_GENERAL:
                return _itemID_list;
            case TYPE_FIRST:
                return _itemFirstID_list;
            case TYPE_LUCKY:
                return _itemLuckyID_list;            
            case TYPE_COINBANK:
                return _itemCoinBankID_list;
            case TYPE_DAILYBANK:
                return _itemDailyBankID_list;
            case TYPE_LEVELBANK:
                return _itemLevelBankID_list;
            case TYPE_DAILYWHEEL:
                return _itemDailyWheelID_list;
            case TYPE_MONTHLYCARD:
                return _itemMonthlyCardID_list;
            case TYPE_WHEEL_CARNIVAL:
                return _itemWheelCarnivalID_list;
            case TYPE_DAILY_PURCHASE:
                return _itemDailyPurchaseID_List;
            case TYPE_DISCOUNT_PURCHASE:
                return _itemDiscountPurchaseID_List;
            case TYPE_MARBLES:
                return _itemMarblesID_list;
            default:
                Debug.LogError("[Purchase] Get group of itemID by unknow type!!! Unknow purchase type = " + PurchaseType.ToString());                
                break;
        }
        return null;
    }

    public string PaymentBackgroundName
    {
        get
        {
            return _pay_ment_bg;
        }
    }

    #region property
    /// <summary>
    /// The setter drives the loading overlay: a non-null purchase shows it with localized text 2110
    /// and null hides it. The failure and finish paths clear the purchase through this property, so
    /// they also remove the overlay.
    /// </summary>
    public cs_buying_purchase_data BuyingPurchase
    {
        get
        {
            return _buying_purchase;
        }
        set
        {
            _buying_purchase = value;
            if (value == null)
            {
                cs_main.getInstance.getNguiLoadPage.hideLoadPage();
            }
            else
            {
                cs_main.getInstance.getNguiLoadPage.showLoadPage(GMethod.getLocalizeString("2110"));
            }
        }
    }

    public bool IsOpenLuckyPayUI
    {
        get
        {
            return _isOpenLuckyPayUI;
        }
    }

    public bool IsLuckyPayProcess 
    {
        get
        {
            return _isLuckyPayProcess;
        }
    }
    #endregion

    #region public method
    void Awake()
    {
        // 設為跨越場景的物件
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets the manager before first use: it creates an empty _pay_item_data, drops cached store
    /// prices, and clears the flags and the active purchase. It writes the backing field directly,
    /// so the loading overlay is left as it is. Until this runs, _pay_item_data and both delegates
    /// are null.
    /// </summary>
    public void initIAP()
    {
        _pay_item_data = new Dictionary<int, cs_purchase_data>();
        _store_product_data = null;
        _isOpenLuckyPayUI = false;
        _isLuckyPayProcess = false;
        _isTryingGetProduct = false;
        _isClientRequest = false;
        _buying_purchase = null;


        // Both delegates are bound to the Android and non-WebGL handlers here without checking the
        // running platform.
        getProductDataFromPlatform = getProductDataFromPlatform_ANDRIOD;
        readyPurchaseProduct = readyPurchaseProduct_NonWEBGL;
    }

    /// <summary>
    /// Looks up the store product id for an item id in cs_purchase_def.PURCHASE_ID_MAP. An unknown
    /// id logs an error and returns an empty string, which callers pass on unchanged.
    /// </summary>
    public string getPurchaseID(int item_id)
    {
        if (!cs_purchase_def.PURCHASE_ID_MAP.ContainsKey(item_id))
        {
            Debug.LogError(string.Format("getPurchaseID unknow key {0}", item_id));
            return string.Empty;
        }
        return cs_purchase_def.PURCHASE_ID_MAP[item_id];
    }

    /// <summary>
    /// Reverse lookup from store product id to item id. ContainsValue and the loop each scan the
    /// whole map, and if several keys share the product id, the first one met in enumeration order
    /// wins. An unknown product id gives -1, which queryInventorySucceededEvent uses to skip that
    /// SKU.
    /// </summary>
    public int getItemID(string purchase_id)
    {
        if (!cs_purchase_def.PURCHASE_ID_MAP.ContainsValue(purchase_id))
        {
            Debug.LogError(string.Format("getItemID unknow Value {0}", purchase_id));
            return -1;
        }

        foreach (KeyValuePair<int, string> pair in cs_purchase_def.PURCHASE_ID_MAP)
        {
            if (pair.Value == purchase_id)
            {
                return pair.Key;
            }
        }

        return -1;
    }

    // 商品資料是否已經取得
    public bool isItemDataReady()
    {
        // Counts as ready only when _pay_item_data exists and holds at least one entry; right
        // after initIAP it is empty and so not ready.
        if (null == _pay_item_data)
            return false;

        if (_pay_item_data.Count > 0)
            return true;

        return false;
    }

    // 取得商品資料
    public cs_purchase_data getItemData(int item_id)
    {
        // Returns the server row stored under item_id, or null with an error log when the table is
        // missing or the key is absent. The openPayUI methods rely on this null to skip items.
        if (null == _pay_item_data)
        {
            Debug.LogError("_pay_item_data is Null");
            return null;
        }

        if (!_pay_item_data.ContainsKey(item_id))
        {
            Debug.LogError(string.Format("getItemData unknow key {0}", item_id));
            return null;
        }
        return _pay_item_data[item_id];
    }

    /// <summary>
    /// Linear search for the first row whose dwSPCheckCode equals spcode. It returns that row's nID
    /// rather than its dictionary key, and 0 means not found or no table.
    /// </summary>
    private int getPayItemIDFromSpcode(int spcode)
    {
        if (null == _pay_item_data)
        {
            Debug.LogError("getItemidFromSpcode Failed : _pay_item_data is null ");
            return 0;
        }

        var it = _pay_item_data.GetEnumerator();
        cs_purchase_data data = null;

        while (it.MoveNext())
        {
            data = it.Current.Value;
            if (data.dwSPCheckCode == spcode)
            {
                return data.nID;
            }
        }

        Debug.LogError(string.Format("_pay_item_data couldn't find payitemID from spCode = {0} ! ", spcode));

        return 0;
    }

    /// <summary>
    /// Returns a row's SP check code cast to int. 0 signals a missing table or key, the same value
    /// a stored code of 0 would give.
    /// </summary>
    public int getSpcodeFromPayItemID(int itemID)
    {
        if (null == _pay_item_data)
        {
            Debug.LogError("getSpcodeFromPayItemID Failed : _pay_item_data is null ");
            return 0;
        }

        if (!_pay_item_data.ContainsKey(itemID))
        {
            Debug.LogError("getSpcodeFromPayItemID Failed : Unknow itemID = " + itemID.ToString());
            return 0;
        }
        return (int)(_pay_item_data[itemID].dwSPCheckCode);
    }

    // 取得在平台註冊好的商品資料
    public cs_store_product getPurchaseData(int item_id)
    {
        // Returns the store price record for an item id from the last loaded price table. It gives
        // null before any prices were loaded, or when the id was not among the returned products.
        if (null == _store_product_data)
        {
            Debug.LogError("_store_product_data is Null");
            return null;
        }

        if (!_store_product_data.ContainsKey(item_id))
        {
            Debug.LogError(string.Format("getPurchaseData unknow key {0}", item_id));
            return null;
        }
        return _store_product_data[item_id];
    }

    /// <summary>
    /// 檢查此平台是否支援付費功能
    /// </summary>
    /// <returns>如果可付費回傳true，否則回傳false</returns>
    public bool checkPaymentSupport(bool isShowMsg = true)
    {
        // The virtual item list bypasses the billing check entirely. Otherwise support depends on
        // _isMDP, which only the billing supported and not supported events change, so before
        // billing init reports success this returns false and, if isShowMsg is set, pops notice
        // 2500.
        if (GameConfig.VIRTUAL_IAP_LIST)
        {
            return true;
        }

        if (this._isMDP)
        {
            return true;
        }
        else
        {
            if (isShowMsg)
                onSupportFailed();

            return false;
        }
    }

    /// <summary>
    /// 向server請求付費
    /// </summary>
    public void requestPayment()
    {
        // Asks the server for the general item list; the reply arrives in onPayment.
        // _payway_request_bit is set to the request type, 0, and that value lets onPayment go on
        // to query the store.
        if (!checkPaymentSupport())
        {
            return;
        }

        int requestType = 0;
        cs_net_sender.getInstance.sendClientAction(37u, (int)ETypeDef.QUERY_PAYITEM_DATA, requestType);
        _payway_request_bit = requestType;
    }

    /// <summary>
    /// Asks the server for lucky items with action 23 and type code TYPE_DAILY_PURCHASE. isShowMsg
    /// only controls the unsupported popup. isShowLuckyPaymentUI is stored before sending, so the
    /// resource 2 branch of onPayment can decide whether to open the lucky UI.
    /// </summary>
    public void requestLuckyPayment(bool isShowMsg = true, bool isShowLuckyPaymentUI = true)
    {
        if (!checkPaymentSupport(isShowMsg))
        {
            return;
        }

        _isOpenLuckyPayUI = isShowLuckyPaymentUI;

        cs_net_sender.getInstance.sendClientAction(23u, TYPE_DAILY_PURCHASE, 0);
    }

    public void NotOpenLuckyPayUI()
    {
        _isOpenLuckyPayUI = false;
    }

    // 向Server請求首購付費
    public void requestFirstPayment()
    {
    }

    /// <summary>
    /// 向Server請求每日限購付費
    /// </summary>
    public bool requestDailyPurchasePayment()
    {
        // Refused while a store product query is still running, since onPayment drops replies
        // during that time anyway. The return value tells whether the query was sent.
        if (!checkPaymentSupport() || _isTryingGetProduct)
        {
            Debug.LogWarning("[DailyPurchase] requestDailyPurchasePayment failed!");
            return false;
        }

        cs_net_sender_dailypurchase.GetInstance.SendQueryPayitemData();
        return true;
    }

    /// <summary>
    /// 向server請求小豬儲值
    /// </summary>
    public void requestCoinBankPayment(bool isAlert = true)
    {
        if (!checkPaymentSupport(isAlert))
        {
            return;
        }

        // Marks the coming reply as client-initiated. onPayment handles resource codes 4, 5, 6 and
        // 8 only when this flag is set and then clears it, so unrequested bank replies are
        // dropped.
        _isClientRequest = true;

        if (GameConfig.DEBUG)
        {
            Debug.Log("請求server 小豬儲值.....");
        }

        cs_net_sender.getInstance.sendClientAction(45u, 0, 0);
    }

    /// <summary>
    /// 向server請求每日銀行儲值
    /// </summary>
    public void requestDailyBankPayment(bool isMsg = true)
    {
        if (!checkPaymentSupport(isMsg))
        {
            return;
        }

        _isClientRequest = true;

        if (GameConfig.DEBUG)
        {
            Debug.Log("請求server 7日銀行儲值.....");
        }

        // Daily bank and level bank both use action 55 and differ only in the EDailyBankTypeDef
        // value sent as the first argument.
        cs_net_sender.getInstance.sendClientAction(55u, (int)EDailyBankTypeDef.EDAILYBANK_OPEN_BANK_UI, 0);
    }

    /// <summary>
    /// 向server請求基金儲值
    /// </summary>
    public void requestLevelBankPayment(bool isMsg = true)
    {
        if (!checkPaymentSupport(isMsg))
        {
            return;
        }

        _isClientRequest = true;

        if (GameConfig.DEBUG)
        {
            Debug.Log("請求server 基金儲值.....");
        }

        cs_net_sender.getInstance.sendClientAction(55u, (int)EDailyBankTypeDef.EDAILYBANK_OPEN_FUND_UI, 0);
    }

    /// <summary>
    /// 向server請求月卡儲值(每日珍寶)
    /// </summary>
    public void requestMonthlyCardPayment(bool isMsg = true)
    {
        if (!checkPaymentSupport(isMsg))
        {
            return;
        }

        _isClientRequest = true;

        if (GameConfig.DEBUG)
        {
            Debug.Log("請求server 月卡儲值.....");
        }

        cs_net_sender.getInstance.sendClientAction(74u, 0, 0);
        
    }

    /// <summary>
    /// server在回覆MDAP
    /// </summary>
    /// <param name="prt"></param>
    public void onMDAP(TcpNet.FlashResponseBase prt)
    {
        // Runs only while billing is not yet reported supported. It reads a short length, then
        // that many bytes as a UTF string, and passes the string to GoogleIAB.init, whose outcome
        // comes back through billingSupportedEvent or billingNotSupportedEvent. A null packet is
        // ignored.
        if (!_isMDP)
        {
            if (null != prt)
            {
                int mdaplen = prt.readShort();
                if (GameConfig.DEBUG)
                {
                    Debug.Log("GET MDP Len:" + mdaplen);
                }

                string mdapres = prt.readUTFBytes(mdaplen);
                if (GameConfig.DEBUG)
                {
                    Debug.Log("GET MDP:" + mdapres);
                }

                    Prime31.GoogleIAB.init(mdapres);            
            }
        }
    }

    /// <summary>
    /// 收到伺服器的付費項目清單，並且開啟付費web介面
    /// </summary>
    public void onPayment(TcpNet.FlashResponseBase prt)
    {
        // Item lists are ignored while a store query is pending or a purchase is active. Returning
        // here leaves the rest of the packet unread.
        if (_isTryingGetProduct)
        {
            return;
        }
        if (null != BuyingPurchase)
        {
            return;
        }

		
        // Packet header: resource (the purchase type), playway (the payway group), remaining
        // seconds, and a short stored in items. That short is later used as the byte length of the
        // trailing background name, not as an item count.
        int resource = prt.readInt();

        // 是否開啟付費頁面參數
        int playway = prt.readInt();

        // 伺服器取得剩餘時間
        uint remainsec = prt.readUint();
        // 取得items數
        uint items = prt.readUnsignedShort();

        // 取得此付費類型的item id offset
        int offset = cs_purchase_def.GetPayitemIDOffset(playway);

        // Each branch either queues the item ids to price or returns early without reading
        // further. Only branches that break go on to parse the item rows and set
        // _current_purchase_type.
        switch (resource)
        {
            // General items: setPaywayComplete clears the request bit for group 200000003,
            // listeners get CLIENT_OPEN_BUY, and the general or walk-cash id list is queued.
            case 1:
                setPaywayComplete(playway);
                CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_OPEN_BUY, null);
                AddPaymentListByGroupID(playway);
                break;
            case 2:  //lucky purchase
                // GM-triggered lucky event: it reads one item row and opens the lucky popup
                // straight from the packet, skipping the store price query. The price shown is
                // therefore the server's nPrice as text, not a store price.
                if (bPayEventByGM)
                {
                    bPayEventByGM = false;

                    int length = prt.readUnsignedShort();
                    cs_purchase_data temp = new cs_purchase_data();

                    temp.nID = prt.readInt();
                    temp.nPayEventID = prt.readInt();
                    temp.nBuyType = prt.readInt();
                    temp.nBuyCount = prt.readInt();
                    temp.nBuyBonus = prt.readInt();
                    temp.nTotalBuyCount = prt.readInt();
                    temp.nPrice = prt.readInt();
                    temp.bIsOnSale = prt.readByte() == 0 ? false : true;
                    temp.dwSPCheckCode = prt.readUint();
                    temp.dwRemainSec = remainsec;
                    temp.nParam = playway;

                    // In this branch the items short is the byte length of the string read here.
                    // The string fills the same popup slot that openPayUI_TYPE_LUCKY fills with
                    // _pay_ment_bg.
                    string s = prt.readUTFBytes((int)items);

                    // The key is price plus the offset for this payway: price 5 with offset O
                    // gives O + 5. The same key becomes the current lucky id.
                    int item_id = temp.nPrice + offset;

                    // Dictionary.Add throws on an existing key, so the old row is removed first,
                    // which turns the Add into a replace.
                    if (_pay_item_data.ContainsKey(item_id))
                    {
                        _pay_item_data.Remove(item_id);
                    }

                    _pay_item_data.Add(item_id,temp);

                    ItemLuckyIDNow = item_id;

                    ArrayList datalist = new ArrayList();
                    datalist.Add(Convert.ToDouble(temp.nBuyCount));
                    datalist.Add(temp.nPrice.ToString());
                    datalist.Add(Convert.ToInt32(remainsec));
                    datalist.Add(temp.nParam);
                    datalist.Add(s);
                    datalist.Add(temp.nBuyBonus);
                    datalist.Add(cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level).PayScale);

                    cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_LUCKY_COIN_BIG, datalist, MsgUniqueType.NORMAL, null);
                    return;
                }

                // Normal lucky reply: listeners get the remaining seconds, but the UI path
                // continues only if requestLuckyPayment asked for it. The flag is then cleared so
                // one request opens the UI once, and _isLuckyPayProcess records that the lucky
                // flow is running.
                ArrayList datalist2 = new ArrayList();
                datalist2.Add((int)remainsec);
                CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_OPEN_BUY_LUCKY, datalist2);

                if (!_isOpenLuckyPayUI)
                {
                    return;
                }

                _isOpenLuckyPayUI = false;

                _isLuckyPayProcess = true;

                cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);

                // Lucky keys use the offset of TYPE_LUCKY rather than the payway offset computed
                // above.
                offset = cs_purchase_def.GetPayitemIDOffsetByPurchaseType(TYPE_LUCKY);                
				
                break;
            case 4: //BANK_NORMAL
            case 5: //BANK_DAILY
            case 6: //BANK_LEVEL
            case 8:
                // Bank and monthly-card replies count only if a request method set
                // _isClientRequest; otherwise the packet is dropped. The id group for the resource
                // is queued before the rows are parsed.
                if (!_isClientRequest)
                {
                    return;
                }
                _isClientRequest = false;
                cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                AddPaymentList(resource);
                break;
            // Codes 7 and 9, daily wheel and wheel carnival, are processed without the
            // client-request check.
            case 7:
            case 9:
                cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                AddPaymentList(resource);
                break;
            // Daily purchase queues its fixed ids and adds placeholder rows for any that are
            // missing.
            case 10:
                cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                AddPaymentListByDailyPurchaseType();
                break;
            // Discount purchase queues its ids without showing the loading overlay; code 14 below
            // does the same.
            case 13:
                AddPaymentListByDiscountPurchaseType();
                break;
            case 14:
                AddPaymentList(resource);
                break;
            // Unknown codes, including 3, 11 and 12, return without parsing the rows.
            default:
                return;
        }
        // Set only after a branch accepted the reply, so ignored packets leave the previous type
        // in place for showPurchase and the failure handlers.
        _current_purchase_type = resource;

        // The real row count comes from this short. Each row is nine fields in a fixed order, and
        // the remaining seconds and playway from the header are copied into every row.
        int length_ = prt.readUnsignedShort();

        cs_coinbank_manager cs = cs_main.getInstance.getCsCBManager;

        for (int i = 0; i < length_; ++i)
        {
            cs_purchase_data temp = new cs_purchase_data();

            //商品的payItemID
            temp.nID = prt.readInt();
            temp.nPayEventID = prt.readInt();
            temp.nBuyType = prt.readInt();
            temp.nBuyCount = prt.readInt();
            temp.nBuyBonus = prt.readInt();
            temp.nTotalBuyCount = prt.readInt();
            temp.nPrice = prt.readInt();
            temp.bIsOnSale = prt.readByte() == 0 ? false : true;
            temp.dwSPCheckCode = prt.readUint();
            temp.dwRemainSec = remainsec;
            temp.nParam = playway;

            // Copies each row's price into the coin-bank list by position, but only while i is
            // below Count - 1, so the last coin-bank entry is not updated here.
            if (null != cs.getCoinBankData && i < cs.getCoinBankData.Count - 1)
            {
                cs.getCoinBankData[i].PayMoney = string.Empty + temp.nPrice;
            }

            // The default key is price plus offset, so two rows with the same price in one group
            // share a key and the later row replaces the earlier one.
            int item_id = temp.nPrice + offset;

            switch (resource)
            {
                case TYPE_DAILY_PURCHASE: //每日限購 
                case TYPE_DISCOUNT_PURCHASE: //超值優惠
                    // Daily and discount rows can share prices, so nID * 1000 separates them:
                    // price 5 and nID 3 give offset + 3005. GetDailyPurchaseDataFromPayitemID and
                    // its discount twin recover the row by dropping the last three digits.
                    item_id = temp.nPrice + temp.nID * 1000 + offset;
                    break;
                case TYPE_WHEEL_CARNIVAL:
                case TYPE_COINBANK:
                case TYPE_DAILYBANK:
                case TYPE_LEVELBANK:
                case TYPE_MONTHLYCARD:
                    break;
                default:
                    break;
            }
            // 檢查是否此ID已經被加入此次的購買
            if (_pay_item_data.ContainsKey(item_id))
            {
                _pay_item_data.Remove(item_id);
            }

            if (GameConfig.DEBUG)
            {
                Debug.Log("[onPayment] item_id : " + item_id + " : " + temp);
            }
            // Rows are not cleared between replies, so rows from earlier purchase types stay in
            // the table.
            _pay_item_data.Add(item_id, temp);

            //幸運轉盤付費的ID
            if (resource == TYPE_LUCKY)
            {
                // Only lucky rows are queued here; the other types queued their fixed id groups
                // before the loop.
                request_payment_list.Add(item_id);

                ItemLuckyIDNow = item_id;
            }

        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("[onPayment] total pay_item_data count : " + _pay_item_data.Count);
        }



        // 讀取付費背景名稱
        string stage_name = prt.readUTFBytes((int)items);

        // Group 200000003 keeps the previous background name; every other payway overwrites it.
        if(playway != 200000003)
            _pay_ment_bg = stage_name;
        if (GameConfig.DEBUG)
        {
            Debug.Log("[onPayment] 讀取背景名稱 :" + _pay_ment_bg);
        }
        // When the bit is 0, the queued ids go to the store query and the queue is cleared.
        // Otherwise they stay queued and the next reply adds to them.
        if (_payway_request_bit == 0)
        {
            readyGetProductDataFromPlatform(request_payment_list.ToArray());
            request_payment_list.Clear();
        }
    }

    /// <summary>
    /// 處理首購步驟
    /// </summary>
    /// <param name="nStep">首購流程</param>
    /// <param name="nRemainSec">首購剩餘秒數</param>
    public void updateFirstPayState(int nEventType, int nStep, int nRemainSec)
    {
        // Event type 1 step 1 announces the first-buy offer with its remaining seconds and builds
        // its items. Step 3 announces the end and then reports 0 seconds. Step 2 and event type 2
        // do nothing.
        switch (nEventType)
        {
            case 1:
                if (nStep == 1)
                {
                    //開啟通知
                    ArrayList param = new ArrayList();
                    param.Add(nRemainSec);
                    CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_FIRST_PAY_BUY_OPEN, param);

                    showFirstPayInfo(nRemainSec);
                }
                else if (nStep == 2)
                {
                    //時間到通知
                }
                else if (nStep == 3)
                {
                    //結束通知
                    PayMentSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_FIRST_PAY_BUY_END, null);

                    ArrayList param = new ArrayList();
                    param.Add(0);
                    CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_FIRST_PAY_BUY_OPEN, param);
                }
                break;
            case 2:
                if (nStep == 1)
                {

                }
                else if (nStep == 2)
                {
                }
                break;
            default:
                break;
        }
    }

    public void showFirstPayInfo(int nRemainSec)
    {
        // Builds first-buy rows locally instead of from a server packet and sets the type to
        // TYPE_FIRST, so showPurchase and checkProductCorrect use the first-buy group, and then
        // queries the store. FIRST_ID and FIRST_TOTAL_COINS must have at least as many entries as
        // the id list.
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        _current_purchase_type = TYPE_FIRST;

        int[] itemIDList = GetItemIDGroup(TYPE_FIRST);

        for (int i = 0; i < itemIDList.Length; ++i)
        {
            cs_purchase_data temp = new cs_purchase_data();
            temp.nID = cs_purchase_def.FIRST_ID[i];
            temp.nPrice = itemIDList[i] - 1000;
            temp.nTotalBuyCount = cs_purchase_def.FIRST_TOTAL_COINS[i];
            temp.dwRemainSec = (uint)nRemainSec;

            int item_id = itemIDList[i];
            if (GameConfig.DEBUG)
            {
                Debug.Log("item_id : " + item_id);
            }
            if (_pay_item_data.ContainsKey(item_id))
            {
                _pay_item_data.Remove(item_id);
            }
            _pay_item_data.Add(item_id, temp);
        }
        readyGetProductDataFromPlatform(itemIDList);
    }

    /// <summary>
    /// 取得伺服器的付費項目總表中關於付費order id的回應
    /// </summary>
    /// <param name="prt"></param>
    public void onMdpCreate(TcpNet.FlashResponseBase prt)
    {
        // Handles the server's order-creation reply for the active purchase. With no purchase it
        // reports failure 2505 with -2 and reads nothing.
        if (null == BuyingPurchase)
        {
            onPurchaseFailed(2505, new object[] { -2 });
            return;
        }

        if (null != prt)
        {
            // ack 0 means the order exists: a short length follows, then the trade id string. The
            // trade id is stored before onMdpCreate so the store purchase can carry it.
            int ack = prt.readByte();
            if (0 == ack)
            {
                int ujIDlen = prt.readShort();
                string ujID = prt.readUTFBytes(ujIDlen);
                BuyingPurchase.UJTradeID = ujID;
                // 啟動"內購下訂"，"建立訂單"時使用的方法
                BuyingPurchase.onMdpCreate();
            }
            else
            {
                // On failure the finish callback runs first, while BuyingPurchase is still set,
                // because onPurchaseFailed then clears it.
                BuyingPurchase.onMdpFinish();
                onPurchaseFailed(2504, new object[] { ack });
                Debug.LogError("[In Purchase] onMdpCreate failed! ack != 0");
            }
        }
        else
        {
            BuyingPurchase.onMdpFinish();
            onPurchaseFailed(2504, new object[] { -3 });
            Debug.LogError("[In Purchase] onMdpCreate failed! prt == null");
        }
    }

    public void onMdpCreateWithAppData(TcpNet.FlashResponseBase prt)
    {
        if (null == BuyingPurchase)
        {
            onPurchaseFailed(2505, new object[] { -2 });
            return;
        }

        if (null != prt)
        {
            int ack = prt.readByte();
            if (0 == ack)
            {
                // Both lengths come before both strings on the wire: trade id length, app data
                // length, trade id, app data.
                int ujIDlen = prt.readShort();
                int ujAppDatalen = prt.readShort();
                string ujID = prt.readUTFBytes(ujIDlen);
                string ujAppData = prt.readUTFBytes(ujAppDatalen);
                BuyingPurchase.UJTradeID = ujID;
                BuyingPurchase.UJAppData = ujAppData;
                // 啟動"內購下訂"，"建立訂單"時使用的方法
                BuyingPurchase.onMdpCreate();
            }
            else
            {
                BuyingPurchase.onMdpFinish();
                onPurchaseFailed(2504, new object[] { ack });
                Debug.LogError("[In Purchase] onMdpCreateWithAppData failed! ack != 0");
            }
        }
        else
        {
            BuyingPurchase.onMdpFinish();
            onPurchaseFailed(2504, new object[] { -3 });
            Debug.LogError("[In Purchase] onMdpCreateWithAppData failed! prt == null");
        }
    }

    /// <summary>
    /// Server處理結束後的回應
    /// </summary>
    /// <param name="prt"></param>
    public void onMdpFinish(TcpNet.FlashResponseBase prt)
    {
        // Handles the server's receipt verdict. For ack 0 the product is consumed and the saved
        // receipt deleted. BuyingPurchase is cleared last because the consume callback reads its
        // product id.
        if (null == BuyingPurchase)
        {
            onPurchaseFailed(2505, new object[] { -2 });
            return;
        }

        if (null != prt)
        {
            int ack = prt.readByte();
            if (0 == ack)
            {
                BuyingPurchase.onMdpFinish();
                clearPurchase();
                BuyingPurchase = null;
            }
            else if ((191 == ack) || (192 == ack))
            {
                // Codes 191 and 192 only report failure: the product is not consumed and the
                // PlayerPrefs receipt is kept, so checkUnfinishedPurchase resends it on the next
                // purchase attempt.
                onPurchaseFailed(2505, new object[] { ack });
            }
            else if ((152 == ack) || (182 == ack))
            {
                // Codes 152 and 182 consume and clear like a success, but they show notice 2506 or
                // 2507 instead.
                BuyingPurchase.onMdpFinish();
                clearPurchase();
                if (152 == ack)
                {
                    onPurchaseFailed(2506, new object[] { ack });
                    
                }
                else
                {
                    onPurchaseFailed(2507, new object[] { ack });
                }
            }
            else
            {
                // Any other code consumes, clears and reports 2505 with the ack. A null packet
                // reports -3 and keeps both the product and the saved receipt.
                BuyingPurchase.onMdpFinish();
                clearPurchase();
                onPurchaseFailed(2505, new object[] { ack });
            }
        }
        else
        {
            onPurchaseFailed(2505, new object[] { -3 });
        }
    }
    #endregion

    #region delegate function
    /// <summary>
    /// True only if every listed id has a row in _pay_item_data; an empty list passes. The daily
    /// and discount placeholders exist to satisfy this check.
    /// </summary>
    private bool checkItemCorrect(int [] check_list)
    {
        for (int i = 0; i < check_list.Length; ++i)
        {
            if (!_pay_item_data.ContainsKey(check_list[i]))
            {
                return false;
            }
        }
        return true;
    }

    private bool checkProductCorrect()
    {
        // Checks the store results against the id group of _current_purchase_type rather than
        // against the queried list. Any missing product, or a type with no group, fails and leads
        // to onItemCheckFailed.
        int[] check_list = GetItemIDGroup(_current_purchase_type);
        if (check_list == null)
        {
            return false;
        }
        for (int i = 0; i < check_list.Length; ++i)
        {
            if (!_store_product_data.ContainsKey(check_list[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 向平台取得商品資料
    /// </summary>
    /// <param name="payment_list"></param>
    public void readyGetProductDataFromPlatform(int [] payment_list)
    {

		// Entry point for price queries. If any requested id lacks server data, it shows the
		// failure notice instead. _isTryingGetProduct is set before querying and cleared by the
		// inventory success handler or the WebGL path; while set, it blocks onPayment.
		if (checkItemCorrect(payment_list))
        {
            _isTryingGetProduct = true;

            if (GameConfig.VIRTUAL_IAP_LIST)
            {
                // The virtual list builds fake SKUs and calls the success handler synchronously,
                // so _isTryingGetProduct is already cleared when this returns.
                createVirtualProductsOnAnroid(payment_list);
            }
            else
            {
                getProductDataFromPlatform(payment_list);
            }
        }
        else
        {
            onItemCheckFailed();
        }
    }

    public void getProductDataFromPlatform_unknowPlatform(int[] payment_list)
    {
        Debug.LogError("[InAppPurchase] Get product data from unknow platform");
    }

    /// <summary>
    /// 向WebGL取得商品資料
    /// </summary>
    /// <param name="payment_list"></param>
    public void getProductDataFromPlatform_WebGL(int[] payment_list)
    {
        // The WebGL variant takes prices from cs_purchase_def.ProductID2PriceMap instead of a
        // store, replacing any earlier table, and opens the UI at once. The map indexer throws for
        // a missing product id, and in that case _isTryingGetProduct stays set.
        _store_product_data = new Dictionary<int, cs_store_product>();
        for (int i = 0; i < payment_list.Length; i++)
        {
            string productId = getPurchaseID(payment_list[i]);
            string price = cs_purchase_def.ProductID2PriceMap[productId];
            

            cs_store_product st_data = new cs_store_product();
            st_data.price = price;
            st_data.productId = productId;

            _store_product_data.Add(payment_list[i], st_data);

            Debug.LogWarning(string.Format("{0}:{1}", st_data.productId, st_data.price));
        }
        showPurchase();

        _isTryingGetProduct = false;
    }

    public void getProductDataFromPlatform_AMAZON_APP(int[] payment_list)
    {
    }

    public void getProductDataFromPlatform_IOS(int[] payment_list)
    {
    }

    public void getProductDataFromPlatform_ANDRIOD(int[] payment_list)
    {
        // Converts item ids to product ids and starts an asynchronous inventory query. Results
        // arrive in queryInventorySucceededEvent or queryInventoryFailedEvent.
        string[] ids = getProductIndentifiers(payment_list);
        Prime31.GoogleIAB.queryInventory(ids);
    }

    private string[] getProductIndentifiers(int[] payment_list)
    {
        // Keeps the input order; unknown item ids become empty strings in the array.
        string[] productIdentifiers = new string[payment_list.Length];
        for (int i = 0; i < payment_list.Length; ++i)
        {
            productIdentifiers[i] = getPurchaseID(payment_list[i]);
        }
        return productIdentifiers;
    }

    /// <summary>
    /// 準備向平台註冊，購買商品
    /// </summary>
    /// <param name="PurchaseID"></param>
    public void readyPurchaseProduct_WEBGL(string purchaseID, int purchaseKind = -1, int PayItemDataID = -1)
    {
    }

    /// <summary>
    /// 準備向平台註冊，購買商品
    /// </summary>
    /// <param name="purchaseID"></param>
    public void readyPurchaseProduct_NonWEBGL(string purchaseID, int purchaseKind = -1, int PayItemDataID = -1)
    {
        // A saved unfinished receipt is resent first. Doing so sets BuyingPurchase, so the check
        // below stops the new purchase until the old one resolves.
        checkUnfinishedPurchase();

        if (null != BuyingPurchase) return;
        BuyingPurchase = new cs_buying_purchase_data();
        BuyingPurchase.purchaseID = purchaseID;

        BuyingPurchase.PayItemDataID = PayItemDataID;

        // Only purchaseKind -1 continues to the callback setup.
        if (purchaseKind != -1)
        {
            Debug.LogError("未知的商品清單: " + purchaseKind);
            return;
        }

        // onStart sends the order to the server, onMdpCreate starts the store purchase, and
        // onMdpFinish consumes the product.
        BuyingPurchase.onStart = onStartMainProduct;
        BuyingPurchase.onMdpCreate = onMdpCreateMainProduct;
        BuyingPurchase.onMdpFinish = onMdpFinishMainProduct;
        
        // WebType 2 changes only the overlay handling: daily wheel products 15025, 15050 and 15100
        // hide the loading overlay first, and others call EscapeManager.ContinueHandle when the
        // overlay is visible. Every branch then calls onStart.
        if (cs_player_self_data.getInstance.WebType != 2)
        {
            BuyingPurchase.onStart();
        }
        else if(purchaseID == cs_main.getInstance.getCsIAP.getPurchaseID(15025) || purchaseID == cs_main.getInstance.getCsIAP.getPurchaseID(15050) || purchaseID == cs_main.getInstance.getCsIAP.getPurchaseID(15100))//判斷是否為幸運轉盤
        {
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
            BuyingPurchase.onStart();
        }
        else
        {
            if(cs_main.getInstance.getNguiLoadPage.visible)
            {
                EscapeManager.Instance.ContinueHandle();
            }
            cs_main.getInstance.getCsIAP.BuyingPurchase.onStart();
        }
    }

    public void cancelPurchaseProduct()
    {
        // Clearing through the property also hides the loading overlay. The receipt saved in
        // PlayerPrefs is not touched.
        BuyingPurchase = null;
    }

    #endregion

    #region other function
    /// <summary>
    /// 查詢此SPCheckCode是否會有vip利息加成
    /// </summary>
    /// <param name="SPCheckCode"></param>
    /// <returns>true=有利息  false=沒有利息</returns>
    bool doesVIPBonusApply(uint SPCheckCode)
    {
        // True for the five listed constants, for any code from 600 to 849 inclusive, and for the
        // inclusive assist-money 1000 range; every other code gets false.
        switch (SPCheckCode)
        {
            case cs_iap_def.SPCIndex_WALKCASH://pk走錢
            case cs_iap_def.SPCIndex_WALKCASH2:
            case cs_iap_def.SPCIndex_NEWCUST:
            case cs_iap_def.SPCIndex_AssistMoney_500:
            case cs_iap_def.SPCIndex_AssistMoney_599:
                return true;
            default:
                if ((SPCheckCode >= 600) &&
                    (SPCheckCode <= 849))
                {
                    return true;
                }
                else if ((SPCheckCode >= cs_iap_def.SPCIndex_AssistMoney_1000_START) &&
                    (SPCheckCode <= cs_iap_def.SPCIndex_AssistMoney_1000_END))
                {
                    return true;
                }
                return false;
        }
    }

    string getPayTitle(uint SPCheckCode, double nBuyCount, bool bPlusVipTitle = false)
    {
        // Builds a display title. Coin bank, daily bank, daily wheel, assist range and level bank
        // codes get fixed strings; otherwise the title is the formatted count followed by string
        // 5009 or 1264. The daily wheel range excludes its end while the assist range includes it.
        string num = GMethod.conversionCashPoint(nBuyCount, 3, ",");
        string title = string.Empty;

        if (cs_iap_def.SPCIndex_BANKMONEY == SPCheckCode) //小豬存錢
        {
            return cs_xml_data.getInstance.getStr(7255);
        }
        else if (cs_iap_def.SPCIndex_BANKMONEY_DAILY == SPCheckCode) //7日銀行
        {
            return cs_xml_data.getInstance.getStr(7269);
        }
        else if ((cs_iap_def.SPCIndex_DAILYWHEEL_START <= SPCheckCode) && //每日轉盤
            (cs_iap_def.SPCIndex_DAILYWHEEL_END > SPCheckCode))
        {
            // Inside the daily wheel range, codes 410, 411 and 412 get their own strings, and
            // every other code gets 9099.
            if (410 == SPCheckCode)
            {
                return cs_xml_data.getInstance.getStr(9118);
            }
            else if (411 == SPCheckCode)
            {
                return cs_xml_data.getInstance.getStr(9119);
            }
            else if (412 == SPCheckCode)
            {
                return cs_xml_data.getInstance.getStr(9120);
            }
            return cs_xml_data.getInstance.getStr(9099); //每日登入轉盤包()
        }
        else if ((cs_iap_def.SPCIndex_AssistMoney_1000_START <= SPCheckCode) &&
            (cs_iap_def.SPCIndex_AssistMoney_1000_END >= SPCheckCode))
        {
            return cs_xml_data.getInstance.getStr(12000);
        }
        else if (cs_iap_def.SPCIndex_LEVELBANK_MONEY == SPCheckCode)
        {
            return cs_xml_data.getInstance.getStr(15020);
        }
        
        if (bPlusVipTitle)
        {
            title = cs_xml_data.getInstance.getStr(5009);
        }
        else
        {
            title = cs_xml_data.getInstance.getStr(1264);
        }

        num = num + title;
        return num;
    }

    public void onStartMainProduct()
    {
        // Sends the order request for the active purchase and returns quietly if it was already
        // cleared.
        if (null == BuyingPurchase)
        {
            return;
        }
        int PayItemDataID = 0;

        // Daily and discount types use the composite row key stored on the purchase. getItemID
        // would return the price-only key used to find the product id, and that key's row may be
        // an empty placeholder. Other types map the product id back to its item id.
        switch (_current_purchase_type)
        {
            case TYPE_DAILY_PURCHASE: //每日限購
            case TYPE_DISCOUNT_PURCHASE: //超值優惠
                PayItemDataID = BuyingPurchase.PayItemDataID;
                break;
                       
            default:
                PayItemDataID = getItemID(BuyingPurchase.purchaseID);
                break;
        }
        cs_purchase_data paymentData = getItemData(PayItemDataID);
        Debug.LogWarning("購買 : " + BuyingPurchase.purchaseID + " / " + paymentData.nID + " / " + paymentData.nPrice + " / " + paymentData.nTotalBuyCount);
        // The server gets the row's nID, its price as uint and its total buy count. Its reply
        // arrives in onMdpCreate.
        cs_net_sender.getInstance.sendMdpCreate(BuyingPurchase.purchaseID, paymentData.nID, (uint)paymentData.nPrice, paymentData.nTotalBuyCount);


    }

    public void onMdpCreateMainProduct()
    {
        // The server's trade id goes in as the second argument of purchaseProduct, and
        // dealWithPurchaseFormInventory later reads it back from developerPayload.
        Prime31.GoogleIAB.purchaseProduct(BuyingPurchase.purchaseID, BuyingPurchase.UJTradeID);
    }

    public void onMdpFinishMainProduct()
    {
        // Consumes the product so the store allows buying it again; the consume events only log
        // the result.
        Prime31.GoogleIAB.consumeProduct(BuyingPurchase.purchaseID);//消耗性
    }

    void OnEnable()
    {
        // Each subscription is paired with a removal in OnDisable. Because Awake keeps the object
        // across scene loads, the handlers otherwise stay attached for the whole session.
        Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        Prime31.GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        Prime31.GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        Prime31.GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        Prime31.GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        Prime31.GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        Prime31.GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        Prime31.GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        Prime31.GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void billingSupportedEvent()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("billingSupportedEvent");
        }
        // The only place billing support becomes true; checkPaymentSupport reads this flag.
        this._isMDP = true;
    }

    void billingNotSupportedEvent(string error)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("billingNotSupportedEvent: " + error);
        }
        this._isMDP = false;


        // GM builds also show the billing error text in a popup.
        if (GameConfig.GM)
        {
            ArrayList list = null;
            list = new ArrayList();
            list.Add(2);
            list.Add("billingNotSupportedEvent: " + "\n" + error);
            cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_OPEN_CLIENT_POPUP_WINDOW, list, MsgUniqueType.NORMAL, null);
        }
    }

    void queryInventoryFailedEvent(string error)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);
        }
        

        // The store price query failed; the notice shown depends on _current_purchase_type.
        onReqItemFailed(error);
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        }
    }

    void purchaseSucceededEvent(Prime31.GooglePurchase purchase)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase);
        }
        // mdp finish
        if (null != BuyingPurchase)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("驗證收據: " + BuyingPurchase.UJTradeID + " / " + purchase.orderId + " / " + purchase.originalJson + " / " + purchase.signature);
            }
            // Sends the receipt to the server for the final verdict and saves it to PlayerPrefs in
            // the same step, so it can be resent if no answer arrives.
            cs_net_sender.getInstance.sendMdpFinish(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature);

            recordPurchase(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature, purchase.productId);
        }
        else
        {
            // A store success with no active purchase is reported as failure 2505 with -2, and no
            // receipt is sent.
            onPurchaseFailed(2505, new object[] { -2 });
        }


    }

    void purchaseFailedEvent(string error, int errorNum)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("purchaseFailedEvent: " + error + "\n" + errorNum);
        }

        // 詢問是否有未完成的購買
        if (null != BuyingPurchase)
        {
            // The product id is kept for the inventory check and the AppsFlyer event before
            // BuyingPurchase is cleared, which also hides the overlay.
            string[] ids = { BuyingPurchase.purchaseID };
            _purchaseIDToAppsFlyer = BuyingPurchase.purchaseID;
            BuyingPurchase = null;


            // 取消付款
            if ( errorNum == -1005 )
            {
                // Error -1005 gets localized text 2508; other errors keep the raw message and
                // number. Either text is shown only if the inventory check then finds nothing.
                _purchaseFailedError = GMethod.getLocalizeString("2508");
            }
            else
            {
                _purchaseFailedError = error + "\n" + errorNum.ToString();
            }

            // Re-queries only this product. If the store still holds a paid purchase it is
            // redelivered; otherwise queryInventorySucceededEvent reports failure 2502 with the
            // saved message.
            _isCheckInventoryOnly = true;
            _isTryingGetProduct = true;
            Prime31.GoogleIAB.queryInventory(ids);
        }
        
        // Listeners hear of the failure right away, before the inventory check has answered.
        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PURCHASE_FAILED, null);
    }

    void consumePurchaseSucceededEvent(Prime31.GooglePurchase purchase)
    {
        if (GameConfig.DEBUG)
        {

            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        }
    }

    void consumePurchaseFailedEvent(string error)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("consumePurchaseFailedEvent: " + error);
        }


    }

    void queryInventorySucceededEvent(List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus)
    {
        bool isProductIdMatch = false;
        // Cleared first so onPayment accepts replies again even when this pass ends early.
        _isTryingGetProduct = false;

        if (GameConfig.DEBUG)
        {

            Debug.Log("queryInventorySucceededEvent");
        }

        // 找是否有未完成的購買紀錄
        if (null != purchases)
        {
            // Only the first pending purchase is taken over per query; the loop stops there, and
            // any others wait for a later query.
            for (int i = 0; i < purchases.Count; ++i)
            {
                if (GameConfig.DEBUG)
                {
                    Prime31.Utils.logObject(purchases[i]);
                }
                // 若發現未交貨的商品，處理商品訊息
                if (dealWithPurchaseFormInventory(purchases[i]))
                {
                    isProductIdMatch = true;
                    break;
                }
            }
        }
        // 因為有交易失敗這個步驟，這次只需要處理交貨流程即可
        if (_isCheckInventoryOnly)
        {
            // 沒有找到未交貨的商品時，才做失敗紀錄
            if (!isProductIdMatch)
            {
                onPurchaseFailed(2502, new object[] { _purchaseFailedError });
            }


            // The check-only flag lasts for one query, and price data is not rebuilt on this pass.
            _isCheckInventoryOnly = false;
            return;
        }

        if (null != skus)
        {
            // Each query replaces the price table, so prices from earlier types are lost and
            // checkProductCorrect tests only the latest results.
            _store_product_data = new Dictionary<int, cs_store_product>();
            for (int i = 0; i < skus.Count; i++)
            {
                if (GameConfig.DEBUG)
                {
                    Prime31.Utils.logObject(skus[i]);
                }

                cs_store_product st_data = new cs_store_product();
                string originalPrice = skus[i].price;

                // 取代"￥"，因為Unity不支援此字型
                originalPrice = originalPrice.Replace("￥", "¥");

                st_data.price = originalPrice;
                st_data.productId = skus[i].productId;
                if (GameConfig.DEBUG)
                {
                    Debug.LogWarning(st_data.productId);
                }
                // SKUs whose product id is not in PURCHASE_ID_MAP are skipped.
                int key = getItemID(st_data.productId);

                if (key != -1)
                {
                    _store_product_data.Add(key, st_data);

                }

            }

            // Opens the UI only when every id of the current group got a price.
            if (checkProductCorrect())
            {
                showPurchase();
            }
            else
            {
                onItemCheckFailed();
            }

        }
        
    }

    private void onPurchaseFailed(int error_code, object[] error)
    {
		// The AppsFlyer checkout event runs before BuyingPurchase is cleared, so it can still read
		// the product id. The popup gets the code, a flag and the detail array.
		sendAFInitiatedCheckoutEvent(false);

        System.Collections.ArrayList messages = new System.Collections.ArrayList();
        messages.Add(MSG_TYPE.MSG_TYPE_POP_NOTICE);
        messages.Add(error_code);
        messages.Add(true);
        messages.Add(error);

        cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_OPEN_CLIENT_POPUP_WINDOW, messages, MsgUniqueType.NORMAL, null);
        BuyingPurchase = null;

        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PURCHASE_FAILED, null);
    }

    private void onSupportFailed()
    {
        System.Collections.ArrayList messages = new System.Collections.ArrayList();
        messages.Add(MSG_TYPE.MSG_TYPE_POP_NOTICE);
        messages.Add(2500);
        messages.Add(false);

        cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_OPEN_CLIENT_POPUP_WINDOW, messages, MsgUniqueType.NORMAL, null);
    }

    private void onItemCheckFailed()
    {
		// 在付費時彈出的提示有拔網路
        if(_current_purchase_type == TYPE_GENERAL)
        {
            // General purchases reopen the first-confirm view, and other types hide the overlay.
            // Only type 0 (TYPE_NONE) returns without a popup; the initial value -1 still shows
            // it.
            CommonSubject.Instance.SubjectNotify(cs_IAP_subject.OPEN_BUY_FIRST_CONFIRM, null);
        }
        else if(_current_purchase_type != TYPE_NONE)
        {
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        }
        else
        {
            return;
        }

        System.Collections.ArrayList messages = new System.Collections.ArrayList();
        messages.Add(MSG_TYPE.MSG_TYPE_POP_NOTICE);
        messages.Add(2503);
        messages.Add(false);

        
        cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_OPEN_CLIENT_POPUP_WINDOW, messages, MsgUniqueType.NORMAL,null);
    }

    private void onReqItemFailed(string error)
    {
        // Same routing as onItemCheckFailed, but notice 2501 carries the store error text.
        if (_current_purchase_type == TYPE_GENERAL)
        {
            CommonSubject.Instance.SubjectNotify(cs_IAP_subject.OPEN_BUY_FIRST_CONFIRM, null);
        }
        else if(_current_purchase_type != TYPE_NONE)
        {
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        }
        else
        {
            return;
        }

        System.Collections.ArrayList messages = new System.Collections.ArrayList();
        messages.Add(MSG_TYPE.MSG_TYPE_POP_NOTICE);
        messages.Add(2501);
        messages.Add(true);
        messages.Add(new object[]{error});

        cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_OPEN_CLIENT_POPUP_WINDOW, messages, MsgUniqueType.NORMAL, null);
    }
    	
    private void setPaywayComplete(int groupID)
    {
		// Only payway group 200000003 resets the bit that gates the store query in onPayment.
		if(groupID == 200000003)
		{
			_payway_request_bit = 0;
		}        
    }

    /// <summary>
    /// 加入要付費的清單
    /// </summary>
    /// <param name="purchaseType"></param>
    private void AddPaymentListByGroupID(int groupID)
    {
        // Group 200000003 queues the walk-cash ids; every other group queues the general ids.
        int[] itemID_list = new int[0];;
		if(groupID == 200000003)
		{        
			itemID_list = _itemWalkCashID_List;
		}
		else
		{
			itemID_list = GetItemIDGroup(TYPE_GENERAL);
		}
        for (int i = 0; i < itemID_list.Length; i++)
        {
            request_payment_list.Add(itemID_list[i]);
        }
    }

    /// <summary>
    /// 加入要付費的清單
    /// </summary>
    /// <param name="purchaseType"></param>
    private void AddPaymentList(int purchaseType)
    {
        // Appends the type's fixed ids to the shared queue without removing duplicates.
        int[] itemID_list = GetItemIDGroup(purchaseType);
        for (int i = 0; i < itemID_list.Length; i++)
        {
            request_payment_list.Add(itemID_list[i]);
        }
    }

    /// <summary>
    /// 檢查是否有未完成作業
    /// </summary>
    public void checkUnfinishedPurchase()
    {
        //若儲存了未完成的訂單，重新驗證
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("IAP_UJTradeID", string.Empty)))
        {
            // A saved trade id means an earlier receipt never got a final answer. BuyingPurchase
            // is rebuilt from PlayerPrefs and the stored receipt is resent; only the finish
            // callback is set, because the order and store steps are already done.
            Debug.LogError("重新驗證收據");

            BuyingPurchase = new cs_buying_purchase_data();
            BuyingPurchase.UJTradeID = PlayerPrefs.GetString("IAP_UJTradeID", string.Empty);
            BuyingPurchase.purchaseID = PlayerPrefs.GetString("IAP_ProductID", string.Empty);
            BuyingPurchase.onMdpFinish = onMdpFinishMainProduct;
            cs_net_sender.getInstance.sendMdpFinish(BuyingPurchase.UJTradeID, PlayerPrefs.GetString("IAP_TPOrderNO", string.Empty), PlayerPrefs.GetString("IAP_TPVerifyJson", string.Empty), PlayerPrefs.GetString("IAP_TPSignature", string.Empty));
        }
    }

    /// <summary>
    /// 記錄此次購買用於重新驗證收據
    /// </summary>
    /// <param name="strUJTradeID"></param>
    /// <param name="strTPOrderNO"></param>
    /// <param name="strTPVerifyJson"></param>
    /// <param name="strTPSignature"></param>
    private void recordPurchase(string strUJTradeID, string strTPOrderNO, string strTPVerifyJson, string strTPSignature, string strProcductID = "")
    {
        // Writes the receipt before the server answers and calls Save so it lasts past a crash;
        // clearPurchase removes it. A null order number is stored as empty.
        if (strTPOrderNO == null)
        {
            strTPOrderNO = string.Empty;
        }
        // 為確保收據完成
        PlayerPrefs.SetString("IAP_UJTradeID", strUJTradeID);
        PlayerPrefs.SetString("IAP_TPOrderNO", strTPOrderNO);
        PlayerPrefs.SetString("IAP_TPVerifyJson", strTPVerifyJson);
        PlayerPrefs.SetString("IAP_TPSignature", strTPSignature);
        PlayerPrefs.SetString("IAP_ProductID", strProcductID);
        PlayerPrefs.Save();

        // AppsFlyer
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
			// On iOS and Android, a purchase event is tracked with revenue parsed from
			// ProductID2PriceMap, whose indexer throws if the product id is missing.
			// BuyingPurchase must be set here, and both callers set or check it first.
			var eventValues = new Dictionary<string, string>();
            eventValues.Add(AFInAppEvents.CONTENT_ID, BuyingPurchase.purchaseID);
            eventValues.Add(AFInAppEvents.QUANTITY, "1");
            eventValues.Add(AFInAppEvents.CURRENCY, "USD");
            eventValues.Add(AFInAppEvents.REVENUE, Convert.ToDouble(cs_purchase_def.ProductID2PriceMap[BuyingPurchase.purchaseID]).ToString());

            AppsFlyer.trackRichEvent(AFInAppEvents.PURCHASE, eventValues);

            sendAFInitiatedCheckoutEvent(true);
        }
    }
	
	/// <summary>
	/// 檢查是否取消付款，傳送"發起結帳"事件
	/// </summary>
	private void sendAFInitiatedCheckoutEvent(bool isSuccess)
	{
		// Tracks af_initiated_checkout with the type name and whether payment went through. The
		// product id comes from the active purchase when there is one, else from the id cached by
		// purchaseFailedEvent. An empty id is still sent after an error log.
		string purchaseTypeIDStr = cs_purchase_def.GetPurchaseTypeNameStr(_current_purchase_type);
		
		Dictionary<string,string> eventValues = new Dictionary<string, string>();
		eventValues.Add(AFInAppEvents.CONTENT_TYPE, purchaseTypeIDStr);
		
        if (null != BuyingPurchase)
        {
            _purchaseIDToAppsFlyer = BuyingPurchase.purchaseID;
        }

        if ( string.IsNullOrEmpty(_purchaseIDToAppsFlyer) )
        {
            Debug.LogError("BuyingPurchase.purchaseID Tracking Error");
        }

		eventValues.Add(AFInAppEvents.CONTENT_ID, _purchaseIDToAppsFlyer);
		eventValues.Add(AFInAppEvents.QUANTITY, "1");
        eventValues.Add(AFInAppEvents.CURRENCY, "USD");
		eventValues.Add(AFInAppEvents.PAYMENT_INFO_AVAILABLE, (isSuccess) ? "1" : "0" );

		AppsFlyer.trackRichEvent("af_initiated_checkout", eventValues);
	}

    private void clearPurchase()
    {
        // Removes the five keys written by recordPurchase, which stops checkUnfinishedPurchase
        // from resending the receipt.
        PlayerPrefs.DeleteKey("IAP_UJTradeID");
        PlayerPrefs.DeleteKey("IAP_TPOrderNO");
        PlayerPrefs.DeleteKey("IAP_TPVerifyJson");
        PlayerPrefs.DeleteKey("IAP_TPSignature");
        PlayerPrefs.DeleteKey("IAP_ProductID");
    }

    bool dealWithPurchaseFormInventory(Prime31.GooglePurchase purchase)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("dealWithPurchaseFormInventory: " + purchase);
        }

        // 若purchaseState 不為已購買，則消耗掉此紀錄
        if (purchase.purchaseState != Prime31.GooglePurchase.GooglePurchaseState.Purchased)
        {
            // Records that are not in the purchased state are consumed and skipped.
            Prime31.GoogleIAB.consumeProduct(purchase.productId);
            return false;
        }

        // An active purchase is left alone, and this record is not taken over.
        if (null != BuyingPurchase)
        {
            return false;
        }

        BuyingPurchase = new cs_buying_purchase_data();
        // developerPayload carries the trade id given to purchaseProduct; without it, the literal
        // UnknownID is sent.
        if (null != purchase.developerPayload)
        {
            BuyingPurchase.UJTradeID = purchase.developerPayload;
        }
        else
        {
            BuyingPurchase.UJTradeID = "UnknownID";
        }
        

        BuyingPurchase.purchaseID = purchase.productId;
        BuyingPurchase.UJAppData = string.Empty;

        BuyingPurchase.onMdpFinish = onMdpFinishMainProduct;

        if (GameConfig.DEBUG)
        {
            Debug.Log("重新驗證收據: " + BuyingPurchase.UJTradeID + " / " + purchase.orderId + " / " + purchase.originalJson + " / " + purchase.signature);
        }

        // Same receipt path as a live purchase: resend and save. The server's answer arrives in
        // onMdpFinish.
        cs_net_sender.getInstance.sendMdpFinish(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature);
        recordPurchase(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature, purchase.productId);

        return true;
    }

    void createVirtualProductsOnAnroid(int[] payment_list)
    {
        // Builds one fake SKU per item id with fixed placeholder fields and the real product id,
        // so the normal success handler prices the list. The map indexer throws for an id missing
        // from PURCHASE_ID_MAP.
        List<Prime31.GoogleSkuInfo> skus = new List<Prime31.GoogleSkuInfo>();
        for (int i = 0; i < payment_list.Length; i++)
        {
            Dictionary<string, object> map = new Dictionary<string, object>();
            map.Add("title", "HAPPY");
            map.Add("price", "G$300");
            map.Add("type", "");
            map.Add("description", "");
            map.Add("productId", cs_purchase_def.PURCHASE_ID_MAP[payment_list[i]]);

            Prime31.GoogleSkuInfo info = new Prime31.GoogleSkuInfo(map);

            skus.Add(info);
        }

        // Passing null purchases skips the unfinished-purchase scan.
        queryInventorySucceededEvent(null, skus);
    }


    /// <summary>
    /// 開啟付費視窗
    /// </summary>
    void showPurchase()
    {
        // Picks the UI by _current_purchase_type. Both wheel types share one method, and unknown
        // types open nothing.
        switch (_current_purchase_type)
        {
            case TYPE_GENERAL:
                openPayUI_GENERAL();
                break;
            case TYPE_FIRST:
                openPayUI_TYPE_FIRST();
                break; 
            case TYPE_LUCKY:
                openPayUI_TYPE_LUCKY();
                break;
            case TYPE_COINBANK:
                openPayUI_TYPE_COINBANK();
                break;
            case TYPE_DAILYBANK:
                openPayUI_TYPE_DAILYBANK();
                break;
            case TYPE_LEVELBANK:
                openPayUI_TYPE_LEVELBANK();
                break;
            case TYPE_DAILYWHEEL:
            case TYPE_WHEEL_CARNIVAL:
                openPayUI_TYPE_WHEEL();
                break;
            case TYPE_MONTHLYCARD:
                openPayUI_TYPE_MONTHLYCARD();
                break;
            case TYPE_DAILY_PURCHASE:
                openPayUI_TYPE_DAILY_PURCHASE();
                break;
            case TYPE_DISCOUNT_PURCHASE:
                openPayUI_TYPE_DISCOUNT_PURCHASE();
                break;
            case TYPE_MARBLES:
                openPayUI_TYPE_MARBLES();
                break;
            default:
                break;
        }
    }

    private void openPayUI_TYPE_FIRST()
    {
    }

    /// <summary>
    /// 開啟幸運付款介面
    /// </summary>
    private void openPayUI_TYPE_LUCKY()
    {
        // Posts one lucky popup for each lucky id that has both a server row and a store price.
        // With the single-slot list that is at most one popup, priced from the store.
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        int[] itemIDList = GetItemIDGroup(TYPE_LUCKY);


        for (int i = 0; i < itemIDList.Length; ++i)
        {
            cs_purchase_data data = getItemData(itemIDList[i]);
            if (null == data)
            {
                continue;
            }

            cs_store_product store_item = getPurchaseData(itemIDList[i]);
            if (null == store_item)
            {
                continue;
            }

            ArrayList datalist = new ArrayList();      
            datalist.Add(Convert.ToDouble(data.nBuyCount));
            datalist.Add(store_item.price);       
            datalist.Add((int)data.dwRemainSec);
            datalist.Add(data.nParam);
            datalist.Add(_pay_ment_bg);
            datalist.Add( data.nBuyBonus);
            datalist.Add(cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level).PayScale);

            //打開付錢的視窗
            cs_main.getInstance.getCsMM.addMessage(cs_msg_def.MSG_LUCKY_COIN_BIG, datalist, MsgUniqueType.NORMAL, null);

        }
    }

    /// <summary>
    /// 開啟一般付款
    /// </summary>
    private void openPayUI_GENERAL()
    {
        // Sends every priced product key, largest first, together with the background name; the
        // keys are not filtered by group.
        ArrayList data = new ArrayList();
        var buyingList = new List<int>(_store_product_data.Keys);
        // Negating CompareTo sorts in descending order: keys 5, 200 and 25 become 200, 25, 5.
        buyingList.Sort((int x, int y) => { return -x.CompareTo(y); } );

        data.Add(buyingList.ToArray());
        data.Add(_pay_ment_bg);

        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PAY_BUY_BUCKET, data);
    }

    /// <summary>
    /// 開啟小豬儲值
    /// </summary>
    private void openPayUI_TYPE_COINBANK()
    {
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        ArrayList messages = new ArrayList();

        for (int i = 0; i < _itemCoinBankID_list.Length; ++i)
        {
            cs_purchase_data data = getItemData(_itemCoinBankID_list[i]);
            if (null == data)
            {
                continue;
            }

            cs_store_product store_item = getPurchaseData(_itemCoinBankID_list[i]);
            if (null == store_item)
            {
                continue;
            }

            ArrayList tempMsg = new ArrayList();
            // Each entry pairs the list index with the store price, so a skipped item leaves a gap
            // in the indices instead of shifting later ones.
            tempMsg.Add(i);
            tempMsg.Add(store_item.price);

            messages.Add(tempMsg);
        }
        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PAY_COINBANK_RECIEVE_PRICE, messages);
    }

    /// <summary>
    /// 開啟每日銀行
    /// </summary>
    private void openPayUI_TYPE_DAILYBANK()
    {
        // Hides the overlay and sends the daily bank prices in group order.
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        ArrayList messages = GetStoreProductPrice(TYPE_DAILYBANK);
        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PAY_DAILYBANK_RECIEVE_PRICE, messages);
    }

    /// <summary>
    /// 開啟基金
    /// </summary>
    private void openPayUI_TYPE_LEVELBANK()
    {
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        ArrayList messages = GetStoreProductPrice(TYPE_LEVELBANK);
        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PAY_LEVELBANK_RECIEVE_PRICE, messages);
    }

    private void openPayUI_TYPE_WHEEL()
    {
        // Prices are read for the current wheel type and sent to the subject of that wheel.
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        ArrayList messages = GetStoreProductPrice(_current_purchase_type);
        if (_current_purchase_type == TYPE_WHEEL_CARNIVAL)
        {
            WheelCarnivalSubject.Instance.SubjectNotify(WheelCarnivalSubject.CLIENT_PAY_WHEEL_RECIEVE_PRICE, messages);
        }else if(_current_purchase_type == TYPE_DAILYWHEEL)
        {
            DailyLoginSubject.Instance.SubjectNotify(DailyLoginSubject.CLIENT_PAY_WHEEL_RECIEVE_PRICE, messages);
        }
    }

    /// <summary>
    /// 開啟月卡頁面
    /// </summary>
    private void openPayUI_TYPE_MONTHLYCARD()
    {
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        ArrayList messages = GetStoreProductPrice(TYPE_MONTHLYCARD);

        CommonSubject.Instance.SubjectNotify(cs_IAP_subject.CLIENT_PAY_MONTHLYCARD_RECIEVE_PRICE, messages);
    }

    /// <summary>
    /// 開啟限購頁面
    /// </summary>
    private void openPayUI_TYPE_DAILY_PURCHASE()
    {

        // With the virtual list an empty price list is sent. Otherwise listeners hear only if at
        // least one item had both a row and a price.
        if (GameConfig.VIRTUAL_IAP_LIST)
        {
            DailyPurchaseLimitSubject.Instance.SubjectNotify(DailyPurchaseLimitSubject.CLIENT_PAY_RECIEVE_DAILY_PURCHASE , new ArrayList());
            return;
        }

        ArrayList messages = new ArrayList();
        bool isSuccess = false;

        for (int i = 0; i < _itemDailyPurchaseID_List.Length; ++i)
        {
            cs_purchase_data data = getItemData(_itemDailyPurchaseID_List[i]);
            if (null == data)
            {
                continue;
            }

            cs_store_product store_item = getPurchaseData(_itemDailyPurchaseID_List[i]);
            if (null == store_item)
            {
                continue;
            }

            messages.Add(store_item.price);

            if (GameConfig.DEBUG)
            {
                Debug.Log("[DailyPurchase] Get prize from platform! ItemID = " + _itemDailyPurchaseID_List[i].ToString() + " , prize = " + store_item.price);
            }

            isSuccess = true;
        }

        if (isSuccess)
        {
            DailyPurchaseLimitSubject.Instance.SubjectNotify(DailyPurchaseLimitSubject.CLIENT_PAY_RECIEVE_DAILY_PURCHASE, messages);
        }
    }

    /// <summary>
    /// 開啟優惠頁面
    /// </summary>
    private void openPayUI_TYPE_DISCOUNT_PURCHASE()
    {
        // Unlike the daily page, the discount page is always called and told whether any price was
        // found.
        if (GameConfig.VIRTUAL_IAP_LIST)
        {
            DiscountPurchaseDatas.OnRecvPayItem(true);
            return;
        }

        ArrayList messages = new ArrayList();
        bool isSuccess = false;

        for (int i = 0; i < _itemDiscountPurchaseID_List.Length; ++i)
        {
            cs_purchase_data data = getItemData(_itemDiscountPurchaseID_List[i]);
            if (null == data)
            {
                continue;
            }

            cs_store_product store_item = getPurchaseData(_itemDiscountPurchaseID_List[i]);
            if (null == store_item)
            {
                continue;
            }

            messages.Add(store_item.price);

            if (GameConfig.DEBUG)
            {
                Debug.Log("[DiscountPurchase] Get prize from platform! ItemID = " + _itemDiscountPurchaseID_List[i].ToString() + " , prize = " + store_item.price);
            }

            isSuccess = true;
        }

        DiscountPurchaseDatas.OnRecvPayItem(isSuccess);
    }

    /// <summary>
    /// 開啟彈珠機
    /// </summary>
    private void openPayUI_TYPE_MARBLES()
    {
        // Success means at least one marbles price was found; the virtual list reports success at
        // once.
        if (GameConfig.VIRTUAL_IAP_LIST)
        {
            MarblesEvent.OnRecvPayItem(true);
            return;
        }

        ArrayList messages = GetStoreProductPrice(_current_purchase_type);

        MarblesEvent.OnRecvPayItem(messages.Count > 0 ? true : false);
    }

    /// <summary>
    /// 取得Store商品的價格
    /// </summary>
    /// <param name="_purchaseType"></param>
    /// <returns></returns>
    ArrayList GetStoreProductPrice(int _purchaseType)
    {
        // Collects prices in group order for ids that have both a server row and a store price.
        // Missing ones are skipped, so positions shift and the caller cannot tell which item is
        // absent.
        ArrayList messages = new ArrayList();

        int[] itemIDList = GetItemIDGroup(_purchaseType);
        for (int i = 0; i < itemIDList.Length; ++i)
        {
            cs_purchase_data data = getItemData(itemIDList[i]);
            if (null == data)
            {
                continue;
            }

            cs_store_product store_item = getPurchaseData(itemIDList[i]);
            if (null == store_item)
            {
                continue;
            }

            messages.Add(store_item.price);
        }

        return messages;
    }
    #endregion

    public void Purchase(int PayItemDataID, int ServerPayItemID = -1)
    {
        // Maps an item id to its product id and starts the purchase with the default kind and row
        // key, so onStartMainProduct falls back to getItemID to find the row.
        readyPurchaseProduct(getPurchaseID(PayItemDataID));
    }

    /// <summary>
    /// 取得每日限購商品資料
    /// payItemID:所選商品的 PayItemDataID
    /// </summary>
    public cs_purchase_data GetDailyPurchaseDataFromPayitemID(int payItemID)
    {
        // Finds the daily row whose key, with its last three digits dropped, equals offset +
        // payItemID * 1000. The first such row in enumeration order is returned.
        if (null == _pay_item_data)
        {
            Debug.LogError("GetDailyPurchaseDataFromPayitemID() getItemidFromSpcode Failed : _pay_item_data is null ");
            return null;
        }
        int item_id = cs_purchase_def.GetPayitemIDOffset(200000010) + payItemID * 1000;

        if (GameConfig.DEBUG)
        {
            Debug.Log("[DailyPurchase] GetDailyPurchaseDataFromPayitemID() itemID = " + item_id);
        }
        foreach (var kvp in _pay_item_data)
        {
            // With an offset of 1000000, key 1003005 times 0.001 floors to 1003, and times 1000
            // gives 1003000, which matches payItemID 3. A match requires the offset to be a
            // multiple of 1000.
            if (Math.Floor(kvp.Key * 0.001) * 1000 == item_id)
            {
                return kvp.Value;
            }
        }
        Debug.LogError(string.Format("[DailyPurchase] _pay_item_data couldn't find payitemID from payItemID = {0} ! ", (object)payItemID));
        return null;
    }


    /// <summary>
    /// 取得每日限購儲值項目的價格
    /// </summary>
    public string GetDailyPurchaseStorePrize(int prize)
    {
        // Looks up the price of the daily product keyed offset + prize. It returns null if no
        // prices are loaded yet and an empty string if the key is missing.
        if (null == _store_product_data)
        {
            Debug.LogError("GetDailyPurchaseStorePrize Failed : _store_product_data is null by prize = " + prize);
            return null;
        }

        int productKey = cs_purchase_def.GetPayitemIDOffset(200000010) + prize;

        if (GameConfig.DEBUG)
        {
            Debug.Log("[DailyPurchase] GetDailyPurchaseStorePrize : productKey = " + productKey);
        }

        if (_store_product_data.ContainsKey(productKey))
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("[DailyPurchase] GetDailyPurchaseStorePrize : _store_product_data.ContainsKey = " + productKey);
            }
            return _store_product_data[productKey].price;
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("[DailyPurchase] GetDailyPurchaseStorePrize : _store_product_data doesn't have productKey = " + productKey);
            }
        }

        return string.Empty;
    }

    public void ReadyBuyDailyPurchase(int PayItemID)
    {
        // Finds the first daily row for PayItemID, then strips the nID part to get offset + price,
        // the key whose product id is bought. With offset 1000000, PayItemID 3 and row key 1003005
        // give key 1000005. With no matching row, tempitemID stays 0 and the key becomes
        // -PayItemID * 1000, which getPurchaseID answers with an empty id.
        int productKey = cs_purchase_def.GetPayitemIDOffset(200000010) + PayItemID * 1000;
        int tempitemID = 0;
        foreach (var kvp in _pay_item_data)
        {
            if (Math.Floor(kvp.Key * 0.001) * 1000 == productKey)
            {
                tempitemID = kvp.Key;
                break;
            }
        }
        int key = cs_purchase_def.GetPayitemIDOffset(200000010) + (tempitemID - productKey);
        Debug.LogWarning("Key_PURCHASE_ID_MAP = " + key + "! getPurchaseID(Key_PURCHASE_ID_MAP) = " + getPurchaseID(key) + " ! PayItemID = " + PayItemID + " ! PayItemDataID = " + tempitemID);
        // The full row key travels as PayItemDataID, so onStartMainProduct reads the real server
        // row.
        readyPurchaseProduct(getPurchaseID(key), -1, tempitemID);
    }

    /// <summary>
    /// 加入每日付費的清單
    /// </summary>
    /// <param name="purchaseType"></param>
    private void AddPaymentListByDailyPurchaseType()
    {
        // Queues the fixed daily ids and adds an empty row for each one missing. Real rows use
        // price + nID * 1000 + offset, so for a nonzero nID they land on other keys.
        int[] itemID_list = _itemDailyPurchaseID_List;
        for (int i = 0; i < itemID_list.Length; i++)
        {
            request_payment_list.Add(itemID_list[i]);
            if (!_pay_item_data.ContainsKey(_itemDailyPurchaseID_List[i]))
            {
                _pay_item_data.Add(_itemDailyPurchaseID_List[i], new cs_purchase_data());
            }
        }
    }

    /// <summary>
    /// 取得超值優惠商品資料
    /// </summary>
    public cs_purchase_data GetDiscountPurchaseDataFromPayitemID(int payItemID)
    {
        // Same search as the daily version, but with the discount payway offset.
        if (null == _pay_item_data)
        {
            Debug.LogError("[DiscountPurchase] GetDiscountPurchaseDataFromPayitemID() Failed : _pay_item_data is null ");
            return null;
        }

        int item_id = cs_purchase_def.GetPayitemIDOffset(200000013) + payItemID * 1000;

        if (GameConfig.DEBUG)
        {
            Debug.Log("[DiscountPurchase] GetDiscountPurchaseDataFromPayitemID() itemID = " + item_id);
        }

        foreach (var kvp in _pay_item_data)
        {
            if (Math.Floor(kvp.Key * 0.001) * 1000 == item_id)
            {
                return kvp.Value;
            }
        }

        Debug.LogError(string.Format("[DiscountPurchase] _pay_item_data couldn't find payitemID from payItemID = {0} ! ", (object)payItemID));
        return null;
    }


    /// <summary>
    /// 取得優惠儲值項目的價格
    /// </summary>
    public string GetDiscountPurchaseStorePrize(int prize)
    {
        if (null == _store_product_data)
        {
            Debug.LogError("[DiscountPurchase] GetDiscountPurchaseStorePrize Failed : _store_product_data is null by prize = " + prize);
            return string.Empty;
        }

        // Discount price lookup. Unlike the daily version, it returns an empty string when no
        // prices are loaded.
        int productKey = cs_purchase_def.GetPayitemIDOffset(200000013) + prize;

        if (GameConfig.DEBUG)
        {
            Debug.Log("[DiscountPurchase] GetDiscountPurchaseStorePrize : productKey = " + productKey);
        }

        if (_store_product_data.ContainsKey(productKey))
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("[DiscountPurchase] GetDiscountPurchaseStorePrize : _store_product_data.ContainsKey = " + productKey);
            }
            return _store_product_data[productKey].price;
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("[DiscountPurchase] GetDiscountPurchaseStorePrize : _store_product_data doesn't have productKey = " + productKey);
            }
        }

        return string.Empty;
    }

    public void ReadyBuyDiscountPurchase(int PayItemID)
    {
        // Same key arithmetic as ReadyBuyDailyPurchase, with the discount offset.
        int productKey = cs_purchase_def.GetPayitemIDOffset(200000013) + PayItemID * 1000;
        int tempitemID = 0;
        foreach (var kvp in _pay_item_data)
        {
            if (Math.Floor(kvp.Key * 0.001) * 1000 == productKey)
            {
                tempitemID = kvp.Key;
                break;
            }
        }
        int key = cs_purchase_def.GetPayitemIDOffset(200000013) + (tempitemID - productKey);
        Debug.LogWarning("Key_PURCHASE_ID_MAP = " + key + "! getPurchaseID(Key_PURCHASE_ID_MAP) = " + getPurchaseID(key) + " ! PayItemID = " + PayItemID + " ! PayItemDataID = " + tempitemID);
        readyPurchaseProduct(getPurchaseID(key), -1, tempitemID);
    }

    /// <summary>
    /// 加入超值優惠儲值的清單
    /// </summary>
    /// <param name="purchaseType"></param>
    private void AddPaymentListByDiscountPurchaseType()
    {
        // Discount counterpart of AddPaymentListByDailyPurchaseType: it queues the fixed ids and
        // adds placeholder rows for any that are missing.
        int[] itemID_list = _itemDiscountPurchaseID_List;

        for (int i = 0; i < itemID_list.Length; i++)
        {
            request_payment_list.Add(itemID_list[i]);
            if (!_pay_item_data.ContainsKey(_itemDiscountPurchaseID_List[i]))
            {
                _pay_item_data.Add(_itemDiscountPurchaseID_List[i], new cs_purchase_data());
            }
        }
    }
}
