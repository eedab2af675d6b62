/*
 * Drives an in-app purchase through an Android payment adapter reached with AndroidJavaClass. A
 * purchase ID must first be registered with a price (initPurchaseIDDict or AddPurchaseID).
 * MakeOrder then writes it into the single held tradeOrder and readies the store product,
 * FillUpData adds the app key and trade number parsed from the adapter's data, and Payment hands
 * everything to the adapter's UnityActivity call. Results come back as strings through
 * cbTradeResult, which shows an error message for anything but success and then resets the order.
 * Two trade numbers arrive separately through cbTradeNo and cbWalkCashTradeNo, and SendLog reports
 * them once both are present.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public class WalkCashIAPManager
{
	/// <summary>
	/// NoResult (-1) marks a result string missing from _ResultMessageDict. The other members count
	/// up from 0 in the listed order, and cbTradeResult adds that integer to
	/// ETCConstValue.INDEX_WALKCASH_ERR_BASE: Error_Network is 5 and selects base + 5, while
	/// NoResult selects base - 1.
	/// </summary>
	private enum ResultCode {
		NoResult = -1,

		Status_Success,							// TRX_RESULT_STATUS_SUCCESS
		Status_SystemUnavailable,				// TRX_RESULT_STATUS_SYSTEM_UNAVAILABLE
		Status_UserCancel,						// TRX_RESULT_STATUS_USER_CANCEL
		
		Error_Unknown,							// TRX_RESULT_ERROR_UNKNOWN
		Error_NonSim,							// TRX_RESULT_ERROR_NON_SIM
		Error_Network,							// TRX_RESULT_ERROR_NETWORK
		Error_Emulator,							// TRX_RESULT_ERROR_EMULATOR
		Error_Country,							// TRX_RESULT_ERROR_COUNTRY
		Error_TrxExpried,						// TRX_RESULT_ERROR_TRX_EXPIRED
		Error_ParamInvalid,						// TRX_RESULT_ERROR_PARAM_INVALID
		Error_MsisdnConfirm,					// TRX_RESULT_ERROR_MSISDN_CONFIRM
		Error_PaymentNotSupport,				// TRX_RESULT_ERROR_PAYMENT_NOT_SUPPORT
		Error_OverCredit,						// TRX_RESULT_ERROR_OVER_CREDIT
		Error_OP,								// TRX_RESULT_ERROR_OP
		Error_UserAuthorized,					// TRX_RESULT_ERROR_USER_AUTHORIZED
		ERror_UserAuthenticated,				// TRX_RESULT_ERROR_USER_AUTHENTICATED
		Error_UserAuthenticatedPassword,		// TRX_RESULT_ERROR_USER_AUTHENTICATED_PASSWORD
		Error_AppkeyInvalid,					// TRX_RESULT_ERROR_APPKEY_INVALID
		Error_NonActive,						// TRX_RESULT_ERROR_NONACTIVE

	};
	
	/// <summary>
	/// None after construction and after each ResetOrder, MakeOrder once the store product is
	/// readied, and Payment from the adapter call until cbTradeResult resets it.
	/// </summary>
	private enum TradeStatus {
		None = 0,
		MakeOrder,
		Payment,
	};

	private TradeStatus _tradeStatus;

	/// <summary>
	/// Holds at most one order, and a purchase ID of 0 means the slot is empty. WriteOrder fills an
	/// empty slot, FillUpOrder completes a filled one, and Reset empties it again.
	/// </summary>
	private class tradeOrder {
		private int _purchaseID;
		private string _appKey;
		private string _tradeNo;
		private int _price;
		private int _buyMoney;
		
		public tradeOrder() {
			Reset ();
		}
		
		public int purchaseID {
			get {return _purchaseID;}
		}

		public string appKey {
			get {return _appKey;}
		}

		public string tradeNo {
			get {return _tradeNo;}
		}
		
		public int price {
			get {return _price;}
		}
		
		public int buyMoney {
			get {return _buyMoney;}
		}
	
		public void Reset () {
			_appKey = string.Empty;
			_tradeNo = string.Empty;
			_price = 0;
			_purchaseID = 0;
		}
		
		/// <summary>
		/// Any nonzero purchase ID counts as in use. An order written with purchase ID 0 therefore
		/// looks empty, and FillUpOrder then refuses it.
		/// </summary>
		private bool checkOrderInUse () {
			if(_purchaseID == 0) {
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Refuses, with an error log, while another order is held. MakeOrder calls ResetOrder
		/// first only when the trade status is not None.
		/// </summary>
		public bool WriteOrder (int purchaseID, int price, int buy_money) {
			if(checkOrderInUse ()) {
				Debug.LogError("The order is in Use !");
				return false;
			}
			this._purchaseID = purchaseID;
			this._price = price;
			this._buyMoney = buy_money;
			
			return true;
		}

		public bool FillUpOrder (string appKey, string tradeNo) {
			if(!checkOrderInUse ()) {
				Debug.LogError("Can't find the order!!");
				return false;
			}
			
			this._appKey = appKey;
			this._tradeNo = tradeNo;
			
			return true;
		}
	}

	/// <summary>
	/// Maps purchase ID to price. Payment later multiplies the price by GMethod.COIN_PER_DOLLAR for
	/// the adapter.
	/// </summary>
	private Dictionary<int, int> _enablePurchaseIDDict;
	private tradeOrder _order;		
	private Dictionary<string, ResultCode> _ResultMessageDict;

	/// <summary>
	/// Static, so every instance shares it. Payment replaces it on each call with the adapter's
	/// getInstance result.
	/// </summary>
	private static AndroidJavaObject _measy_jo;

	/// <summary>
	/// The two trade numbers arrive through separate callbacks in either order, and Payment sets
	/// lastPayItemID. SendLog sends all three and clears them.
	/// </summary>
	private string getWalkCashNo;
	private string getUJNo;
	private int lastPayItemID;

	/// <summary>
	/// Payment passes these unchanged to the adapter. FillUpData also requires the parsed appCode
	/// to equal _package_code.
	/// </summary>
	private const string _account = "YOUR_WALKCASH_ACCOUNT";
	private const string _service_code = "YOUR_WALKCASH_SERVICE_CODE";
	private const string _package_code = "com.telveza.LetsVegasSlots.OtherPurchase";
	private const string _strPublic = "true";
	private const string _strUseUI = "true";

	public WalkCashIAPManager()
	{
		this._enablePurchaseIDDict = new Dictionary<int, int>();
		this._order = new tradeOrder ();

		// Dictionary.Add throws on a repeated key, so each result string may appear only once.
		Dictionary<string, ResultCode> test_message = new Dictionary<string, ResultCode> ();
		test_message.Add("TRX_RESULT_STATUS_SUCCESS", ResultCode.Status_Success);
		test_message.Add("TRX_RESULT_STATUS_SYSTEM_UNAVAILABLE", ResultCode.Status_SystemUnavailable);
		test_message.Add("TRX_RESULT_STATUS_USER_CANCEL", ResultCode.Status_UserCancel);
		test_message.Add("TRX_RESULT_ERROR_UNKNOWN", ResultCode.Error_Unknown);
		test_message.Add("TRX_RESULT_ERROR_NON_SIM", ResultCode.Error_NonSim);
		test_message.Add("TRX_RESULT_ERROR_NETWORK", ResultCode.Error_Network);
		test_message.Add("TRX_RESULT_ERROR_EMULATOR", ResultCode.Error_Emulator);
		test_message.Add("TRX_RESULT_ERROR_COUNTRY", ResultCode.Error_Country);
		test_message.Add("TRX_RESULT_ERROR_TRX_EXPIRED", ResultCode.Error_TrxExpried);
		test_message.Add("TRX_RESULT_ERROR_PARAM_INVALID", ResultCode.Error_ParamInvalid);
		test_message.Add("TRX_RESULT_ERROR_MSISDN_CONFIRM", ResultCode.Error_MsisdnConfirm);
		test_message.Add("TRX_RESULT_ERROR_PAYMENT_NOT_SUPPORT", ResultCode.Error_PaymentNotSupport);
		test_message.Add("TRX_RESULT_ERROR_OVER_CREDIT", ResultCode.Error_OverCredit);
		test_message.Add("TRX_RESULT_ERROR_OP", ResultCode.Error_OP);
		test_message.Add("TRX_RESULT_ERROR_USER_AUTHORIZED", ResultCode.Error_UserAuthorized);
		test_message.Add("TRX_RESULT_ERROR_USER_AUTHENTICATED", ResultCode.ERror_UserAuthenticated);
		test_message.Add("TRX_RESULT_ERROR_USER_AUTHENTICATED_PASSWORD", ResultCode.Error_UserAuthenticatedPassword);
		test_message.Add("TRX_RESULT_ERROR_APPKEY_INVALID", ResultCode.Error_AppkeyInvalid);
		test_message.Add("TRX_RESULT_ERROR_NONACTIVE", ResultCode.Error_NonActive);
		this._ResultMessageDict = test_message;

		this.getWalkCashNo = string.Empty;
		this.getUJNo = string.Empty;

		// Leaves the status at None, so the first MakeOrder resets nothing. No purchase IDs exist
		// until initPurchaseIDDict or AddPurchaseID runs.
		this.ResetOrder ();
	}
	
	public void initPurchaseIDDict()
	{
		this.AddPurchaseID(cs_purchase_def.PURCHASE_MONEY1, cs_purchase_def.GetPriceFromItemID(cs_purchase_def.PURCHASE_MONEY1));
		this.AddPurchaseID(cs_purchase_def.PURCHASE_MONEY2, cs_purchase_def.GetPriceFromItemID(cs_purchase_def.PURCHASE_MONEY2));
		this.AddPurchaseID(cs_purchase_def.PURCHASE_MONEY3, cs_purchase_def.GetPriceFromItemID(cs_purchase_def.PURCHASE_MONEY3));
	}
	
	public void AddPurchaseID(int purchaseID, int price)
	{
		// Indexer assignment, so registering an ID again replaces its price instead of throwing.
		this._enablePurchaseIDDict[purchaseID] = price;
	}
	
	public bool CheckPurchaseID(int purchaseID)
	{
		if (this._enablePurchaseIDDict.ContainsKey(purchaseID))
			return true;

		return false;
	}
	
	/// <summary>
	/// Expects "appCode", one character, the code, one character, then "appKey", one character and
	/// the key up to the end of the string. For "appCode=ab&amp;appKey=cd": code_idx is 0 + 8 = 8
	/// and code_num is 11 - 8 - 1 = 2, giving "ab"; key_idx is 11 + 7 = 18 and key_num is 20 - 18 =
	/// 2, giving "cd". Returns false when appCode differs from _package_code or when MakeOrder has
	/// written no order.
	/// </summary>
	public bool FillUpData (string tradeID, string appData)
	{
		int code_idx = appData.IndexOf("appCode") + 8;
		int code_num = appData.IndexOf("appKey") - code_idx - 1;

		if((code_idx + code_num) > appData.Length) {
			return false;
		}

		int key_idx = appData.IndexOf("appKey") + 7;
		int key_num = appData.Length - key_idx;

		if((key_idx + key_num) > appData.Length) {
			return false;
		}

		string appCode = appData.Substring(code_idx,code_num);
		string appKey = appData.Substring(key_idx,key_num);

		if (!appCode.Equals (_package_code)) {
			return false;
		}

		if(this._order.FillUpOrder(appKey, tradeID)) {
			return true;
		} else {
			return false;
		}
	}
	
	public void ResetOrder ()
	{
		this._order.Reset();
		this._tradeStatus = TradeStatus.None;
	}
	
	/// <summary>
	/// Discards any held order whenever the status is not None, including one already sent to
	/// Payment. Returns whether the order was written, even when the store product ID turns out
	/// empty.
	/// </summary>
	public bool MakeOrder (int purchaseID, int buy_money) 
	{
		if(this._tradeStatus != TradeStatus.None) {
			ResetOrder();
		}

		// The indexer throws KeyNotFoundException for an unregistered ID, so CheckPurchaseID
		// should return true first.
		int purchaseID_price = this._enablePurchaseIDDict[purchaseID];

		bool final_result =  this._order.WriteOrder (purchaseID, purchaseID_price, buy_money);
		if (final_result) {
			string stock_purchase_id = cs_main.getInstance.getCsIAP.getPurchaseID(purchaseID);
			// The status moves to MakeOrder only when getCsIAP maps the ID to a non-empty store
			// product ID.
			if (stock_purchase_id.Length > 0) {
				cs_main.getInstance.getCsIAP.readyPurchaseProduct(stock_purchase_id, cs_purchase_def.STORE_WALKCASH, -1);
				this._tradeStatus = TradeStatus.MakeOrder;
			} 
		}

		return final_result;
	}
	
	/// <summary>
	/// Needs an order completed by both MakeOrder and FillUpData, because it sends that order's app
	/// key and trade number. Always returns true; the outcome arrives later through the callbacks.
	/// </summary>
	public bool Payment () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		using (AndroidJavaClass measy_jc = new AndroidJavaClass ("com.walkgame.measy2u.MeasyAdapter")) {
			_measy_jo = measy_jc.CallStatic <AndroidJavaObject> ("getInstance");
		}
		
		string strTradename = string.Format(GMethod.getLocalizeString("734"), this._order.buyMoney);
		// The price is sent as text after scaling by GMethod.COIN_PER_DOLLAR. For example, a price
		// of 3 with a factor of 100 would be sent as "300".
		string strPrice = string.Format ("{0}", this._order.price * GMethod.COIN_PER_DOLLAR);
		this._tradeStatus = TradeStatus.Payment;
		// Besides the order data, the adapter receives a target object name and the names of the
		// three callbacks this class defines.
		_measy_jo.CallStatic("UnityActivity", this._order.appKey, _account, _service_code, this._order.tradeNo, strPrice, strTradename, jo, _strPublic, _strUseUI, "_InAppPurchase_Manager", "cbTradeResult", "cbTradeNo", "cbWalkCashTradeNo");

		// Kept apart from the order so SendLog can still report the item after cbTradeResult has
		// reset the order.
		this.lastPayItemID = this._order.purchaseID;

		return true;
	}
	
	/// <summary>
	/// Any string not in _ResultMessageDict becomes NoResult and is handled as an error. For
	/// example, "TRX_RESULT_STATUS_USER_CANCEL" maps to 2 and posts message index
	/// INDEX_WALKCASH_ERR_BASE + 2.
	/// </summary>
	public void cbTradeResult (string result) {
		ResultCode ret = ResultCode.NoResult;
		
		if(this._ResultMessageDict.ContainsKey(result)) {
			ret = this._ResultMessageDict[result];
		}

		if(ret != ResultCode.Status_Success) {
			ArrayList parm = new ArrayList();
			parm.Add(0);
			parm.Add(ETCConstValue.INDEX_WALKCASH_ERR_BASE + (int)ret);
			parm.Add(false);
			
			cs_main.getInstance.getCsMM.addMessage(ETCConstValue.MSG_ID_WALKCASH_ERROR, parm, MsgUniqueType.NORMAL, null);
		}

		if(this.getWalkCashNo.Length > 0 && this.getUJNo.Length > 0) {
			this.SendLog ();
		}

		// Runs for every result, success or not, so the next MakeOrder starts from status None.
		ResetOrder();
	}

	public void cbTradeNo(string tradeNo) {
		this.getUJNo = tradeNo;

		// Whichever trade-number callback arrives second triggers SendLog.
		if(this.getWalkCashNo.Length > 0 && this.getUJNo.Length > 0) {
			this.SendLog ();
		}
	}

	public void cbWalkCashTradeNo(string tradeNo) {
		this.getWalkCashNo = tradeNo;
		
		if(this.getWalkCashNo.Length > 0 && this.getUJNo.Length > 0) {
			this.SendLog ();
		}
	}

	/// <summary>
	/// Clearing afterwards logs each pair of trade numbers once. The checks in the callbacks then
	/// stay false until a new pair arrives.
	/// </summary>
	public void SendLog() {
		cs_net_sender.getInstance.sendWalkcashLog(this.getWalkCashNo, this.getUJNo, this.lastPayItemID);
		this.getWalkCashNo = string.Empty;
		this.getUJNo = string.Empty;
		this.lastPayItemID = 0;
	}

}
