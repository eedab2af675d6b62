/*
 * Keeps the client's copy of received gifts and friend-request gifts, and the server-reported
 * lists of who was already sent to or asked today. It decodes gift packets from the server and
 * sends gift commands. initNetGiftCallbackFunctions registers one handler per packet sub-type, and
 * onSvrGiftResponse routes each packet to its handler. Each handler reads its fields in the fixed
 * wire order, updates the two gift maps or the daily maps, and tells the UI through GiftSubject
 * notifications. Outgoing sends, asks and accept/reject requests go through cs_net_sender_gift,
 * capped by quotas worked out from the daily maps. The handlers must be registered once before any
 * packet arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;

/// <summary>
/// Holds the shared gift state that the packet handlers and the public send/handle methods both
/// read and change; it keeps no lock, so all calls are expected on one thread.
/// </summary>
public class cs_gift_system
{
	/// <summary>
	/// Received gifts keyed by giftID, excluding friend requests; a gift ID is in at most one of
	/// the two maps because the query handlers file each gift into exactly one list.
	/// </summary>
	private Dictionary<double, cs_gift_recv_data> _mapRecvGiftData;
	/// <summary>
	/// Received gifts with reason 7 or 8, keyed by giftID; the send-back, reject and count logic
	/// handle this map apart from the main one.
	/// </summary>
	private Dictionary<double, cs_gift_recv_data> _mapRecvFriendRequestGiftData;
	/// <summary>
	/// Incremented by every full query result and every incremental update, so a reader can compare
	/// a saved value to tell whether the gift maps changed.
	/// </summary>
	public int RecvGiftDataVersion;

	/// <summary>
	/// Maps a gift packet sub-type to its handler; it is filled by initNetGiftCallbackFunctions and
	/// is not cleared by init.
	/// </summary>
	private Dictionary<int, ResponseFun> _gift_response_func = new Dictionary<int, ResponseFun>();

	public Dictionary<double, cs_gift_recv_data> getMapRecvGiftData {
		get {
			return _mapRecvGiftData;
		}
	}

	public Dictionary<double, cs_gift_recv_data> getMapRecvFriendRequestGiftData {
		get {
			return _mapRecvFriendRequestGiftData;
		}
	}

	/// <summary>
	/// Recipients picked by the last createActiveGift call; getUIDFromActiveList indexes into it
	/// with the same index used as the fake giftID.
	/// </summary>
	private List<cs_web_UID_info> _activeGiftUID;

	/// <summary>
	/// Login web type to the UIDs the server reports as already sent a gift; both the quota in
	/// calMaxRecipients and the per-friend checks read it.
	/// </summary>
	private Dictionary<int, List<string> > _mapDailySend = new Dictionary<int, List<string> >();
	/// <summary>
	/// Same layout as _mapDailySend, but for ask requests; reason 4 checks and quotas use it.
	/// </summary>
	private Dictionary<int, List<string> > _mapDailyAsk = new Dictionary<int, List<string> >();
	/// <summary>
	/// Set to true by init and to false once a full query result has been processed.
	/// </summary>
	private bool _bFirstRecvGift;

	// 最大處理量 
	private const int _handleGiftMaxCount = 150;
	// 一次SendGift可發送次數 
	private const int _handleSendOrAskMaxCount = 200;

	/// <summary>
	/// One entry of a batched handle request; in this file GiftHandle 1 accepts and 2 rejects, and
	/// GiftReason copies the stored gift's reason.
	/// </summary>
	public struct NeedHandleGiftData
	{
		public double GiftID; 
		public int GiftHandle;
		public int GiftReason;
	}

	/// <summary>
	/// One reward line of an accept-all result, decoded by onSvrPrt_AcceptAllGifi and passed on to
	/// the message manager as a list.
	/// </summary>
	public struct TakeAllGifitData
	{
		public uint giftType;
		public uint giftSPID;
		public long count;
	}

	/// <summary>
	/// Backing field for OneClickAllStatus; the one-click lists below are created only when first
	/// read through their properties.
	/// </summary>
	private bool _oneClickAllStatus;
	private List<double> _oneClickAcceptList;
	private List<double> _oneClickSendBackList;
	/// <summary>
	/// Every assignment notifies observers, even when the value does not change.
	/// </summary>
	public bool OneClickAllStatus { 
		get {
			return _oneClickAllStatus;
		}
		set {  
			_oneClickAllStatus = value;
            ((Subject)GiftSubject.Instance).SubjectNotify((int)GiftSubject.NotifyType.OneClickAllStatus,null);
		}
	}

	/// <summary>
	/// Lazily created list of gift IDs awaiting accept acks; onSvrPrt_HandleGiftAck sets the field
	/// back to null when it drains, so the next read of this property starts a fresh list.
	/// </summary>
	public List<double> OneClickAcceptList {
		get {
			if (_oneClickAcceptList == null) {
				_oneClickAcceptList = new List<double>();
			}
			return _oneClickAcceptList;
		}
	}
	/// <summary>
	/// Gift IDs accepted through sendYesToAllAskGifts; while an ID is here sendHandleGifts does not
	/// drop it locally, and each ack removes it.
	/// </summary>
	public List<double> OneClickSendBackList {
		get {
			if (_oneClickSendBackList == null) {
				_oneClickSendBackList = new List<double>();
			}
			return _oneClickSendBackList;
		}
	}

	/// <summary>
	/// These three lists track a batch of recommendation sends. The pending list shrinks by one per
	/// send ack, and the ACK and reason lists record which result codes and reasons already showed
	/// a hint.
	/// </summary>
	private List<int> _oneClickRecommandAcceptACKList;
	private List<uint> _oneClickRecommandAcceptReasonList;
	private List<uint> _oneClickRecommandAcceptList;
	/// <summary>
	/// onSvrPrt_SendGiftAck reads the ACK and reason fields directly, so a caller that fills
	/// OneClickRecommandAcceptList must also create these two through their properties.
	/// </summary>
	public List<int> OneClickRecommandAcceptACKList {
		get {
			if (_oneClickRecommandAcceptACKList == null) {
				_oneClickRecommandAcceptACKList = new List<int>();
			}
			return _oneClickRecommandAcceptACKList;
		}
	}
	public List<uint> OneClickRecommandAcceptReasonList {
		get {
			if (_oneClickRecommandAcceptReasonList == null) {
				_oneClickRecommandAcceptReasonList = new List<uint>();
			}
			return _oneClickRecommandAcceptReasonList;
		}
	}
	public List<uint> OneClickRecommandAcceptList {
		get {
			if (_oneClickRecommandAcceptList == null) {
				_oneClickRecommandAcceptList = new List<uint>();
			}
			return _oneClickRecommandAcceptList;
		}
	}
	/// <summary>
	/// Set by the daily send/ask update packets when their low-nibble flag is full;
	/// getSendGiftFriendList returns null until both are true.
	/// </summary>
	private bool _bInitDailySend;
	private bool _bInitDailyAsk;

	/// <summary>
	/// Only the two gift maps are created here; the daily maps and handler table come from field
	/// initializers.
	/// </summary>
	public cs_gift_system()
	{
		_mapRecvGiftData = new Dictionary<double, cs_gift_recv_data>();
		_mapRecvFriendRequestGiftData = new Dictionary<double, cs_gift_recv_data>();
	}

	/// <summary>
	/// Resets per-session state. It does not touch the handler table, so
	/// initNetGiftCallbackFunctions stays a separate, one-time call.
	/// </summary>
	public void init()
	{
		resetDailySend();
		resetDailyAsk();
		_bInitDailySend = false;
		_bInitDailyAsk = false;
		_bFirstRecvGift = true;
		_mapRecvGiftData.Clear();
		_mapRecvFriendRequestGiftData.Clear();
	}

	/// <summary>
	/// Entry point for every gift packet; an unregistered sub-type is logged as an error and its
	/// payload is left unread.
	/// </summary>
	public void onSvrGiftResponse(int gift_prtType, FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
			Debug.Log("onSvrGiftResponse-> type: " + gift_prtType);

		if (_gift_response_func.ContainsKey(gift_prtType))
		{
			_gift_response_func[gift_prtType](prt);
		}
		else
		{
			Debug.LogError(String.Format(
				"onSvrGiftResponse 尚未註冊[{0}]",
				gift_prtType));
		}
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each sub-type can be registered only once.
	/// </summary>
	public void setNetGiftCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{		
		_gift_response_func.Add(recv_type, new ResponseFun(pCallbackFunc));
	}

	/// <summary>
	/// Calling this twice on one instance throws, because setNetGiftCallbackFunc adds each sub-type
	/// again.
	/// </summary>
	public void initNetGiftCallbackFunctions()
	{
		setNetGiftCallbackFunc(1, onSvrPrt_QueryGiftResult);
		setNetGiftCallbackFunc(2, onSvrPrt_HandleGiftAck);

		setNetGiftCallbackFunc(3, onSvrPrt_AcceptGiftInfo);

		setNetGiftCallbackFunc(4, onSvrPrt_SendGiftAck);

		setNetGiftCallbackFunc(5, onSvrPrt_DailySendUpdate);
		setNetGiftCallbackFunc(6, onSvrPrt_DailyAskUpdate);

		setNetGiftCallbackFunc(7, onSvrPrt_AcceptAllGifi);

		setNetGiftCallbackFunc(8, onSvrPrt_QueryGiftUpdate);
    }

	/// <summary>
	/// Incremental update: the payload holds nDel deletion IDs followed by nDataCount gift records,
	/// and both counts are read before either list.
	/// </summary>
	private void onSvrPrt_QueryGiftUpdate(FlashResponseBase prt)
	{
		int nDel = prt.readUnsignedShort();
		int nDataCount = prt.readUnsignedShort();	

		// Deletion IDs are checked against both maps because the packet does not say which map a
		// gift lives in.
		RecvGiftDataVersion++;

		for (int i = 0; i < nDel; ++i )
		{
			double dfDelGiftID = prt.readDouble();

			if (_mapRecvGiftData.ContainsKey(dfDelGiftID))
				_mapRecvGiftData.Remove(dfDelGiftID);


			if (_mapRecvFriendRequestGiftData.ContainsKey(dfDelGiftID))
				_mapRecvFriendRequestGiftData.Remove(dfDelGiftID);
		}

		
		// New records go through the same filter as onSvrPrt_QueryGiftResult; addGifts uses
		// Dictionary.Add, so an ID already present makes it throw.
		cs_game_social csGS = cs_main.getInstance.getCsGs;
		cs_game_social_user_data pSenderData = null;

		cs_gift_recv_data giftData = null;
		
		List<cs_gift_recv_data> vFriendRequestGifts = new List<cs_gift_recv_data>();
		List<cs_gift_recv_data> vRewardGifts = new List<cs_gift_recv_data>();
		
		for (int i = 0; i < nDataCount; ++i )
		{
			giftData = new cs_gift_recv_data();
			
			if (readPrtGiftRecvData(giftData, prt))
			{
				// A proto below 1, or one with no item XML entry, is dropped without being stored.
				if (giftData.proto < 1)
					continue;
				
				cs_item_data_xml pXmlData = cs_xml_data.getInstance.getItemData((int)giftData.proto);
				
				if (pXmlData == null)
					continue;
				
				// For reason 7 or 8, a sender already found in the social data gets an immediate
				// reject (handle type 2) and the gift is never stored. Any later ack for it is
				// ignored because the ID is in neither map.
				if (giftData.reason == 7 || giftData.reason == 8)
				{
					pSenderData = csGS.getGameSocialUserDataByAccID(giftData.senderAccID);
					if (pSenderData != null) // 自動拒絕：「你的交友邀請」 (寄件者已經是朋友) (reason 7式8)
					{
						Debug.LogError("邀請信，寄件者已經是朋友，寄件者名稱：" + pSenderData.getName());
						cs_net_sender_gift.getInstance.sendCmdGiftHandle(giftData.giftID, 2, (int)giftData.reason);
					}
					else
					{
						vFriendRequestGifts.Add(giftData);
					}
				}
				else if (giftData.reason == 6)
				{
					vRewardGifts.Add(giftData);
				}
				else if (pXmlData.getType == 300)
				{                    
					// Type 300 items are kept only when proto is at least 4 and outside 547 to 552
					// and 571 to 582; for example proto 550 is skipped and 553 is kept. Gifts
					// matching no branch are dropped.
					if (giftData.proto < 4)
						continue;

                    if ((giftData.proto > 546 && giftData.proto < 553) || (giftData.proto > 570 && giftData.proto < 583))
                        continue;
                    
					vRewardGifts.Add(giftData);
				}
			}
		}
		
		// 禮物
		addGifts(vRewardGifts);

		// 請求成為好友
		addFriendRequestGifts(vFriendRequestGifts);
		
		// Counts are pushed after both maps are filled, so observers see the final totals once.
		updateAvailableGiftNumber(handleAvailableGiftNumber());
		updateFriendRequestGiftNumber(_mapRecvFriendRequestGiftData.Count);
	}

	/// <summary>
	/// Full query result: a non-zero first byte clears both maps (and tells the UI) before the
	/// nDataCount records are read.
	/// </summary>
	private void onSvrPrt_QueryGiftResult(FlashResponseBase prt)
	{
		bool bClearGift = prt.readByte() == 0 ? false : true;
		int nDataCount = prt.readUnsignedShort();

		if (bClearGift)
			clearGift();

		// The record loop below matches onSvrPrt_QueryGiftUpdate branch for branch; a change to
		// the filter has to be made in both.
		RecvGiftDataVersion++;

		cs_game_social csGS = cs_main.getInstance.getCsGs;
		cs_game_social_user_data pSenderData = null;

		cs_gift_recv_data giftData = null;

		List<cs_gift_recv_data> vFriendRequestGifts = new List<cs_gift_recv_data>();
		List<cs_gift_recv_data> vRewardGifts = new List<cs_gift_recv_data>();

		int i = 0;

		for (i = 0; i < nDataCount; ++i)
		{
			giftData = new cs_gift_recv_data();

			if (readPrtGiftRecvData(giftData, prt))
			{
				if (giftData.proto < 1)
					continue;

				cs_item_data_xml pXmlData = cs_xml_data.getInstance.getItemData((int)giftData.proto);

				if (pXmlData == null)
					continue;

                if (giftData.reason == 7 || giftData.reason == 8)
                {
                    pSenderData = csGS.getGameSocialUserDataByAccID(giftData.senderAccID);
                    if (pSenderData != null) // 自動拒絕：「你的交友邀請」 (寄件者已經是朋友) (reason 7式8)
                    {
                        Debug.LogError("邀請信，寄件者已經是朋友，寄件者名稱：" + pSenderData.getName());
                        cs_net_sender_gift.getInstance.sendCmdGiftHandle(giftData.giftID, 2, (int)giftData.reason);
                    }
                    else
                    {
                        vFriendRequestGifts.Add(giftData);
                    }
                }
                else if (giftData.reason == 6)
                {
                    vRewardGifts.Add(giftData);
                }
                else if (pXmlData.getType == 300)
                {
                    if (giftData.proto < 4)
                        continue;

                    if ((giftData.proto > 546 && giftData.proto < 553) || (giftData.proto > 570 && giftData.proto < 583))
                        continue;

                    vRewardGifts.Add(giftData);
				}
			}
		}

		// 禮物
		addGifts(vRewardGifts);

		// 請求成為好友
		addFriendRequestGifts(vFriendRequestGifts);

		updateAvailableGiftNumber(handleAvailableGiftNumber());
		updateFriendRequestGiftNumber(_mapRecvFriendRequestGiftData.Count);
		_bFirstRecvGift = false;
	}

	/// <summary>
	/// Comparison for List.Sort: a higher sortLevel comes first, then reason 6 before others, then
	/// a lower giftID. For example, levels 3 and 3 with reasons 6 and 1 put the reason-6 gift
	/// first.
	/// </summary>
	private int giftSortRule(cs_gift_recv_data x, cs_gift_recv_data y)
	{
		int result = - x.sortLevel.CompareTo(y.sortLevel);

		if (result == 0)
		{
			if (x.reason == 6 && y.reason != 6)
				result = -1;
			else if (x.reason != 6 && y.reason == 6)
				result = 1;
			else
				result = x.giftID.CompareTo(y.giftID);
		}

		return result;
	}

	/// <summary>
	/// Handle ack layout: result, handle type and giftID, then a full gift record only when the
	/// result is 1. Unknown IDs return before the record is read.
	/// </summary>
	private void onSvrPrt_HandleGiftAck(FlashResponseBase prt)
	{
		int nAckResult = prt.readUnsignedShort();
		int nHandelType = prt.readUnsignedShort();
		double dfGiftID = prt.readDouble();

		if (!_mapRecvGiftData.ContainsKey(dfGiftID) && !_mapRecvFriendRequestGiftData.ContainsKey(dfGiftID))
			return;

		// The field is checked rather than the property so that no list is created here. Each
		// one-click list that drains sends its own finish notification and is reset to null.
		if (_oneClickAcceptList != null){
			if(_oneClickAcceptList.Contains(dfGiftID)){
				_oneClickAcceptList.Remove(dfGiftID);
			}else{
				if (GameConfig.DEBUG)
					Debug.LogError("one click accept received a unexpected gift id.");
			}
			
			if(_oneClickAcceptList.Count == 0){
				GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_ONE_CLICK_HANDLE_FINISH, null);
				_oneClickAcceptList = null;
			}
		}
		
		if (_oneClickSendBackList != null){
			if(_oneClickSendBackList.Contains(dfGiftID)){
				_oneClickSendBackList.Remove(dfGiftID);
			}else{
				if (GameConfig.DEBUG)
					Debug.LogError("one click send back received a unexpected gift id.");
			}
			
			if(_oneClickSendBackList.Count == 0){
				GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_ONE_CLICK_HANDLE_FINISH, null);
				_oneClickSendBackList = null;
			}
		}

		// On success the freshly read record, not the stored entry, decides the reason branch in
		// doHandleGiftAckOk.
		if (nAckResult == 1)
        {
			cs_gift_recv_data game_gift_data = new cs_gift_recv_data();

			readPrtGiftRecvDataWithoutPaddingString(game_gift_data, prt);

			doHandleGiftAckOk(nHandelType, game_gift_data);
        }
        else
        {
			doHandleGiftAckFailed(nAckResult, nHandelType, dfGiftID);
        }
	}

	/// <summary>
	/// Shows the reward popup only for gifts still in the main map; the item count arrives as a
	/// 64-bit value read into a double.
	/// </summary>
	private void onSvrPrt_AcceptGiftInfo(FlashResponseBase prt)
	{
		double dfGiftID = prt.readDouble();
		int nItemProto = prt.readInt();
		double nItemCount = prt.readC_DWORDLONG();
		bool bGood = prt.readByte() == 0 ? false : true;
		if (!_mapRecvGiftData.ContainsKey(dfGiftID))
			return;

		diaplayAcceptGiftInfo(
			dfGiftID,
			nItemProto,
			nItemCount,
			bGood);
	}

	/// <summary>
	/// Send ack layout: result code, then reason parameter, shop ID, proto and count of the sent
	/// gift.
	/// </summary>
	private void onSvrPrt_SendGiftAck(FlashResponseBase prt)
	{
		int nAckResult = prt.readUnsignedShort();

		cs_gift_data game_gift_data = new cs_gift_data();
		game_gift_data.reasonParam = prt.readUnsignedShort();
		game_gift_data.shopID = prt.readUnsignedShort();
		game_gift_data.proto = prt.readUnsignedShort();
		game_gift_data.count = prt.readUnsignedShort();

		// In a recommendation batch each ack pops one pending entry. A hint is shown only the
		// first time a success reason or failure code appears, so a batch of identical results
		// shows a single hint.
		if (_oneClickRecommandAcceptList != null){
			bool bRefreshHint = false;
			if(_oneClickRecommandAcceptList.Count > 0){
				_oneClickRecommandAcceptList.RemoveAt(_oneClickRecommandAcceptList.Count - 1);
			}
			
			if(nAckResult == 1){
				if(!_oneClickRecommandAcceptReasonList.Contains(game_gift_data.getReason())){
					bRefreshHint = true;
					_oneClickRecommandAcceptReasonList.Add(game_gift_data.getReason());
				}
			}else{
				if(!_oneClickRecommandAcceptACKList.Contains(nAckResult)){
					bRefreshHint = true;
					_oneClickRecommandAcceptACKList.Add(nAckResult);
				}
			}
			
			// When the batch ends, the pending list goes back to null and the seen-code lists are
			// emptied for the next batch.
			if(_oneClickRecommandAcceptList.Count == 0){
				_oneClickRecommandAcceptList = null;
				_oneClickRecommandAcceptACKList.Clear();
				_oneClickRecommandAcceptReasonList.Clear();
			}
			
			if(!bRefreshHint){
				return;
			}
		}
		
		// Hint parameters are built as message kind 1, a string ID, and a flag; the flag is false
		// except in the default branch, which passes true with the ack code as a format argument.
		ArrayList hintParam = new ArrayList();
		hintParam.Add(1);
		if (nAckResult == 1){
			if (game_gift_data.getReason() == 4){
				hintParam.Add(34);
			}else if (game_gift_data.getReason() == 7 || game_gift_data.getReason() == 8){
				hintParam.Add(7017);
			}
			else{
				hintParam.Add(24);
			}
		}else{
			// Codes 10 and 2 end silently, and unlisted codes post their message inside the
			// default branch and return early.
			switch (nAckResult)
			{
			case 10:
				{
					return;
				}
            case 2:
                {
                    return;
                }
            case 12:
				{
					hintParam.Add(62);
				}
				break;
			case 7:
				{
					hintParam.Add(1417);
				}
				break;
			case 19:
				{
					hintParam.Add(7026);
				}
				break;
			case 20:
				{
					hintParam.Add(7027);
				}
				break;
			default:
				{
					hintParam.Add(25);
					hintParam.Add(true);
					hintParam.Add(new object[] { nAckResult });

					cs_main.getInstance.getCsMM.addMessage(1,
						hintParam,
						MsgUniqueType.NORMAL);
					return;
				}
			}

		}
		hintParam.Add(false);
		cs_main.getInstance.getCsMM.addMessage(1,
			hintParam,
			MsgUniqueType.NORMAL);
	}

	/// <summary>
	/// The high nibble of the op byte, when all set (240), clears the send list first; the low
	/// nibble, when all set (15), marks it initialized. For example 255 does both, and 15 only
	/// marks.
	/// </summary>
	private void onSvrPrt_DailySendUpdate(FlashResponseBase prt)
	{
		int nOptype = prt.readByte();
		if ( (nOptype & 240) == 240)
		{
			resetDailySend();
		}

		if ( (nOptype & 15) == 15)
		{
            _bInitDailySend = true;
		}		

		int nDataCount = prt.readUnsignedShort();
		// All type/length pairs come before all UID strings in the payload, so two passes are
		// needed: the first pass collects the lengths the second pass reads.
		cs_web_UID_info[] vWebUIDInfo = new cs_web_UID_info[nDataCount];		
		for (int i = 0; i < nDataCount; ++i)
		{
			vWebUIDInfo[i] = new cs_web_UID_info();
			vWebUIDInfo[i].login_web_type = prt.readUnsignedShort();
			vWebUIDInfo[i].strLenForRead_LoginWebUID = prt.readUnsignedShort();
        }
		
		for (int i = 0; i < nDataCount; ++i) {
			vWebUIDInfo[i].login_web_UID = prt.readUTFBytes(vWebUIDInfo[i].strLenForRead_LoginWebUID);
			addDailySend(vWebUIDInfo[i]);
		}

		if (GameConfig.DEBUG)
            Debug.Log("Send 已送數量 " + getDailySendNum());
	}

	/// <summary>
	/// Same layout and flag rules as onSvrPrt_DailySendUpdate, applied to the ask list and
	/// _bInitDailyAsk.
	/// </summary>
	private void onSvrPrt_DailyAskUpdate(FlashResponseBase prt)
	{
		int nOptype = prt.readByte();
		if ( (nOptype & 240) == 240) {
			resetDailyAsk();
		}

		if ( (nOptype & 15) == 15) {
            _bInitDailyAsk = true;
		}
			
		int nDataCount = prt.readUnsignedShort();
		cs_web_UID_info[] vWebUIDInfo = new cs_web_UID_info[nDataCount];
		for (int i = 0; i < nDataCount; ++i)
		{
			vWebUIDInfo[i] = new cs_web_UID_info();
			vWebUIDInfo[i].login_web_type = prt.readUnsignedShort();
			vWebUIDInfo[i].strLenForRead_LoginWebUID = prt.readUnsignedShort();
        }
		
		for (int i = 0; i < nDataCount; ++i) {
			vWebUIDInfo[i].login_web_UID = prt.readUTFBytes(vWebUIDInfo[i].strLenForRead_LoginWebUID);
			addDailyAsk(vWebUIDInfo[i]);
		}

		if (GameConfig.DEBUG)
            Debug.Log("Ask 已送數量 " + getDailyAskNum());
	}

	/// <summary>
	/// Accept-all result: a 32-bit entry count, then type, SPID and 64-bit count per entry; the
	/// list goes to message 113, and the working-event notification follows.
	/// </summary>
	private void onSvrPrt_AcceptAllGifi(FlashResponseBase prt)
	{
		ArrayList list = new ArrayList();
		int count = prt.readInt();
		for (int i = 0; i < count; i++)
		{
			TakeAllGifitData data;
			data = new TakeAllGifitData();
			data.giftType = (uint)prt.readC_DWORD();
			data.giftSPID = (uint)prt.readC_DWORD();
			data.count = prt.readC_DWORDLONG();
			list.Add(data);
		}
		cs_main.getInstance.getCsMM.addMessage(113, list,MsgUniqueType.NORMAL);
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_SHOW_OR_HIDE_WORKING_EVENT, null);
	}

	/// <summary>
	/// Returns false only for a null target, which callers treat as a skipped record; the sender,
	/// level and sort fields are read only when INDEPENDENT_FRIENDS is set, and the message string
	/// is always last.
	/// </summary>
	private bool readPrtGiftRecvData(cs_gift_recv_data data, FlashResponseBase prt)
    {
		if (data == null)
		{
			return false;
		}

		data.giftID = prt.readDouble();
		data.senderAccID = (uint)prt.readUint();
		data.reasonParam = prt.readUnsignedShort();
		data.shopID = prt.readUnsignedShort();
		data.proto = prt.readUnsignedShort();
		data.count = prt.readUnsignedShort();
		data.addMoney = prt.readC_DWORDLONG();
		data.remainTime = prt.readC_DWORDLONG();

		if (GameConfig.INDEPENDENT_FRIENDS)
		{
			data.senderName = prt.readUTFBytesCheckZero((int)FriendInfoDef.NAME_MAX_BYTES);
			data.loginWebType = (int)prt.readC_WORD();
			data.loginWebUID = prt.readUTFBytesCheckZero((int)GameSocialDef.USER_WEB_UID_BYTES_MAX);
			data.senderLevel = prt.readC_WORD();
			data.senderMoney = prt.readC_DWORDLONG();
			data.sortLevel = prt.readC_WORD();
            data.mailTypeFlag = prt.readUnsignedShort();
			data.AvaterFrameId = prt._TestReadAvaterID();
		}

		data.message = prt.readUTF8();
		
		return true;
    }

	/// <summary>
	/// Layout used by the handle ack: the extended sender fields are always present, and a trailing
	/// response word follows only when reason is 7 or 8.
	/// </summary>
	private bool readPrtGiftRecvDataWithoutPaddingString(cs_gift_recv_data data, FlashResponseBase prt)
    {
        if (data == null)
        {
            return false;
        }

        data.giftID = prt.readDouble();
        data.senderAccID = (uint)prt.readUint();
        data.reasonParam = prt.readUnsignedShort();
        data.shopID = prt.readUnsignedShort();
        data.proto = prt.readUnsignedShort();
        data.count = prt.readUnsignedShort();
        data.addMoney = prt.readC_DWORDLONG();
        data.remainTime = prt.readC_DWORDLONG();
		data.senderName = prt.readUTFBytesCheckZero((int)FriendInfoDef.NAME_MAX_BYTES);
        data.loginWebType = (int)prt.readC_WORD();
		data.loginWebUID = prt.readUTFBytesCheckZero((int)GameSocialDef.USER_WEB_UID_BYTES_MAX);
        data.senderLevel = prt.readC_WORD();
        data.senderMoney = prt.readC_DWORDLONG();
        data.sortLevel = prt.readC_WORD();
		data.mailTypeFlag = prt.readUnsignedShort();
		data.AvaterFrameId = prt._TestReadAvaterID();
		if (data.reason == 7 || data.reason == 8)
		{
			data.response = prt.readC_WORD();
		}

        return true;
    }

	/// <summary>
	/// Ignores null and repeated UIDs; only a newly added UID triggers ON_GIFT_SEND_REFRESH, so a
	/// packet of known UIDs refreshes nothing.
	/// </summary>
	private void addDailySend(cs_web_UID_info webUIDInfo)
	{
		if (webUIDInfo == null)
			return;

		int nLoginWebType = webUIDInfo.login_web_type;
		if (!_mapDailySend.ContainsKey(nLoginWebType))
		{
			List<string> vLoginWebUID = new List<string>();
			vLoginWebUID.Add(webUIDInfo.login_web_UID);
			_mapDailySend.Add(nLoginWebType, vLoginWebUID);
		}
		else if (!_mapDailySend[nLoginWebType].Contains(webUIDInfo.login_web_UID))
		{
			_mapDailySend[nLoginWebType].Add(webUIDInfo.login_web_UID);
		}
		else
		{
			return;
		}
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_GIFT_SEND_REFRESH,null);
		
	}

	/// <summary>
	/// Ask-list twin of addDailySend, with the same duplicate and notification rules.
	/// </summary>
	private void addDailyAsk(cs_web_UID_info webUIDInfo)
	{
		if (webUIDInfo == null)
			return;

		int nLoginWebType = webUIDInfo.login_web_type;
		if (!_mapDailyAsk.ContainsKey(nLoginWebType))
		{
			List<string> vLoginWebUID = new List<string>();
			vLoginWebUID.Add(webUIDInfo.login_web_UID);
			_mapDailyAsk.Add(nLoginWebType, vLoginWebUID);
		}
		else if (!_mapDailyAsk[nLoginWebType].Contains(webUIDInfo.login_web_UID))
		{
			_mapDailyAsk[nLoginWebType].Add(webUIDInfo.login_web_UID);
		}
		else
		{
			return;
		}
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_GIFT_SEND_REFRESH,null);
	}

	/// <summary>
	/// Handle type 1 comes from accept and 2 from reject, as sendHandleGift sets them; any unknown
	/// type just removes the gift.
	/// </summary>
	private void doHandleGiftAckOk(int wHandleType, cs_gift_recv_data giftData)
	{
		if (giftData == null)
			return;

		switch (wHandleType)
		{
		case 1:
			{
				doAcceptGiftSuccess(giftData);
			}
			break;
		case 2:
			{
				doRejectGiftSuccess(giftData);
			}
			break;
		case 3:
			{
				doSendBackGiftSuccess(giftData);
			}
			break;
		default:
			{
				removeGiftAndDestory(giftData.giftID);
			}
			break;
		}
	}

	/// <summary>
	/// Response 0 and unknown values show nothing; 1, 3, 4 and 5 each post one hint. The request is
	/// removed from the friend-request map in every case.
	/// </summary>
	private void doHandleFriendRequestResponse(cs_gift_recv_data giftData)
	{
		ArrayList hintParam = new ArrayList();
		switch (giftData.response)
		{
		case 0:
			break;
		case 1:
			{   
				hintParam.Add(1);
				hintParam.Add(7023);
				hintParam.Add(false);
				cs_main.getInstance.getCsMM.addMessage(1,
					hintParam,
					MsgUniqueType.NORMAL);
			}
			break;
		case 3:
			{
				hintParam.Add(1);
				hintParam.Add(7024);
				hintParam.Add(false);
				cs_main.getInstance.getCsMM.addMessage(1,
					hintParam,
					MsgUniqueType.NORMAL);
			}
			break;
		case 4:
			{
				hintParam.Add(1);
				hintParam.Add(7025);
				hintParam.Add(false);
				cs_main.getInstance.getCsMM.addMessage(1,
					hintParam,
					MsgUniqueType.NORMAL);
			}
			break;
		case 5:
			{
				hintParam.Add(1);
				hintParam.Add(7027);
				hintParam.Add(false);
				cs_main.getInstance.getCsMM.addMessage(1,
					hintParam,
					MsgUniqueType.NORMAL);
			}
			break;
		default:
			break;
		}

		removeFriendRequestGiftAndDestory(giftData.giftID);
	}

	/// <summary>
	/// Reasons 1 and 9 send the affirm-receive notification instead of the destroy one. Reason 3
	/// leaves the entry in the map, and reasons 7 and 8 go through the friend-request response.
	/// </summary>
	private void doAcceptGiftSuccess(cs_gift_recv_data giftData)
	{
		switch (giftData.reason)
		{
        case 1:
		case 9:
			{
				removeGiftAndReadyDestory(giftData.giftID);
			}
			break;
		case 2:
			{
				removeGiftAndDestory(giftData.giftID);
			}
			break;
		case 3:
			{
				// 索求行為不可被接受
			}
			break;
		case 4:
			{
				removeGiftAndDestory(giftData.giftID);
			}
			break;
		case 7:
		case 8:
			{
				doHandleFriendRequestResponse(giftData);
			}
			break;

		default:
			{
				removeGiftAndDestory(giftData.giftID);
			}
			break;
		}
	}

	/// <summary>
	/// Reasons 7 and 8 live in the friend-request map, so they need the matching remove; all others
	/// leave the main map.
	/// </summary>
	private void doRejectGiftSuccess(cs_gift_recv_data giftData)
	{
		switch (giftData.reason)
		{
		case 7:
		case 8:
			{
				removeFriendRequestGiftAndDestory(giftData.giftID);
			}
			break;
		default:
			{
				removeGiftAndDestory(giftData.giftID);
			}
			break;
		}
	}

	private void doSendBackGiftSuccess(cs_gift_recv_data giftData)
	{
		removeGiftAndDestory(giftData.giftID);
	}

	/// <summary>
	/// Chooses the failure handler by which map still holds the ID; an ID in neither map is
	/// ignored.
	/// </summary>
	private void doHandleGiftAckFailed(int wAck, int wHandleType, double dfGiftID)
	{
		if (_mapRecvGiftData.ContainsKey(dfGiftID))
		{
			giftAckFailed(wAck, wHandleType, dfGiftID);
		}
		else if (_mapRecvFriendRequestGiftData.ContainsKey(dfGiftID))
		{
			friendRequestGiftFailed(wAck, wHandleType, dfGiftID);
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// For accept (1), ack 2 shows string 1415 and removes the gift, ack 15 only shows a hint and
	/// keeps it, and other acks do nothing. Reject always removes; send-back (3) removes only on
	/// ack 11.
	/// </summary>
	private void giftAckFailed(int wAck, int wHandleType, double dfGiftID)
	{
		string sHint = String.Empty;
        ArrayList Params = null;
        switch (wHandleType) {
            case 1: 
                switch(wAck) {
                    case 2: 
                        {
                            sHint = cs_xml_data.getInstance.getStr(1415);
                            Params = new ArrayList();

                            Params.Add(dfGiftID);
                            Params.Add(sHint);

                            GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_GIFT_ACCEPT_ACK, Params);

                            removeGiftAndDestory(dfGiftID);
                        }
                        break;
					case 15:
						{
							ArrayList hintParam = new ArrayList();
							hintParam.Add(1);
							hintParam.Add(9541);
							hintParam.Add(false);
							cs_main.getInstance.getCsMM.addMessage(1,
								hintParam,
								MsgUniqueType.NORMAL);
							
						}
						break;
				}
				break;
            case 2:
                removeGiftAndDestory(dfGiftID);
                break;
            case 3:
                switch (wAck) {
                case 11:
                    removeGiftAndDestory(dfGiftID);
                    break;
                }
                break;
            default:
                removeGiftAndDestory(dfGiftID);
                break;
        }
    }

	/// <summary>
	/// Mirrors giftAckFailed for friend requests, except that every handle type other than accept
	/// removes the request whatever the ack code.
	/// </summary>
	private void friendRequestGiftFailed(int wAck, int wHandleType, double dfGiftID)
	{
		string sHint = String.Empty;
		ArrayList Params = null;
		switch (wHandleType) {
		case 1: 
			switch(wAck) {
			case 2: 
				{
					sHint = cs_xml_data.getInstance.getStr(1415);
					Params = new ArrayList();

					Params.Add(dfGiftID);
					Params.Add(sHint);

					GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_FRIEND_REQUEST_ACCEPT_ACK, Params);

					removeFriendRequestGiftAndDestory(dfGiftID);
				}
				break;
			}
			break;
		case 2:
			removeFriendRequestGiftAndDestory(dfGiftID);
			break;
		default:
			removeFriendRequestGiftAndDestory(dfGiftID);
			break;
		}
	}

	/// <summary>
	/// The gift ID travels with the text so the UI can tie the popup to the gift it belongs to.
	/// </summary>
	private void diaplayAcceptGiftInfo(double nGiftID, int nItemProto, double nItemCount, bool bGood)
	{
		string szText = makeAcceptGiftText(nItemProto, nItemCount, bGood);

		ArrayList vPopupGiftParam = new ArrayList();
		vPopupGiftParam.Add(nGiftID);
		vPopupGiftParam.Add(szText);

		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_GIFT_ACCEPT_ACK, vPopupGiftParam);
	}

	/// <summary>
	/// Display count is itemCount times (GiftScale + 100) / 100; GiftScale 20 and count 5 give
	/// factor 1.2 and "name X 1.2 = 6 (VIP)". The two branches differ only in the template string,
	/// whose %gift placeholder gets this text.
	/// </summary>
	private string makeAcceptGiftText(int nItemProto, double nItemCount, bool bGood)
    {
		string szGiftName = cs_xml_data.getInstance.getGiftNameString(nItemProto, nItemCount);
        string szPreHint = string.Empty;
        string szText = string.Empty;
		double dfVIPFactor = 0d;
        double nDisplayCount = 0.0;

        if (bGood)
        {
            szText = szGiftName;
            cs_vip_factor_data_xml pVIPData =
					cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);

            dfVIPFactor = ((double)pVIPData.GiftScale + 100.0) / 100.0;
            nDisplayCount = nItemCount * dfVIPFactor;
            szText = szText + " X " + dfVIPFactor + " = " + nDisplayCount + " (VIP)";
            szPreHint = cs_xml_data.getInstance.getStr(1416);
        }
        else
        {
            szText = szGiftName;
			cs_vip_factor_data_xml pVIPData =
				cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
			dfVIPFactor = ((double)pVIPData.GiftScale + 100.0) / 100.0;
			nDisplayCount = nItemCount * dfVIPFactor;
			szText = szText + " X " + dfVIPFactor + " = " + nDisplayCount + " (VIP)";
			szPreHint = cs_xml_data.getInstance.getStr(1413);
        }

        // 抓物品的xml
        cs_item_data_xml itemData = cs_xml_data.getInstance.getItemData(nItemProto);
        if (itemData != null) {
            // Type 301 items switch to string 5284 and show the raw count with no VIP factor.
            if (itemData.getType == 301) {
                szPreHint = cs_xml_data.getInstance.getStr(5284);
                szText = nItemCount.ToString();
            }
        }

        szPreHint = szPreHint.Replace("%gift", szText);

        return szPreHint;
    }

	//
	// 傳遞禮物的規則相關函數
	//
	public bool checkCanSendOrAskGiftFriend(int reason)
	{
		cs_game_social gs = cs_main.getInstance.getCsGs;
		
		List<uint> roster = gs.getFriendRoster();

        cs_game_social_user_data data = null;

        for (int idx = 0; idx < roster.Count; ++idx)
        {
			data = gs.getGameSocialUserDataByAccID(roster[idx]);

			if (data != null && isCanSendOrAskGiftToFriend(reason, data.getLoginWebType(), data.getUid(), data.getAccID()))
            {
                return true;
            }
        }

		return false;
	}
	/// <summary>
	/// Returns 0 when the send-back quota (reason 2) is used up or the gift is unknown, 1 when its
	/// sender is not yet in today's send list, and -1 otherwise.
	/// </summary>
	public int isCanSendBackThisGift(double giftID)
	{
		int ret = 0;
		int maxRecipients = calMaxRecipients(2);

		if (maxRecipients > 0 && _mapRecvGiftData.ContainsKey(giftID))
		{
            cs_gift_recv_data recvGiftData = _mapRecvGiftData[giftID];
			bool canSend = isCanSendGiftToFriend(recvGiftData.loginWebType, recvGiftData.loginWebUID, recvGiftData.senderAccID);
			if (canSend)
			{
                ret = 1;
			}
			else
			{
                ret = -1;
			}
        }        
		return ret;
	}

    /// <summary>
    /// Reasons 1 and 9 check the send list, 4 checks the ask list, and any other reason is always
    /// allowed.
    /// </summary>
    public bool isCanSendOrAskGiftToFriend(int reason, int wLoginWebType, string sLoginWebUID, uint dwAccID = 0)
    {
        switch (reason) {
            case 1:
            case 9:
                return this.isCanSendGiftToFriend(wLoginWebType, sLoginWebUID, dwAccID);
            case 4:
                return this.isCanAskGiftToFriend(wLoginWebType, sLoginWebUID, dwAccID);
            default:
                return true;
        }
    }

	private bool isCanSendGiftToFriend(int wLoginWebType, string sLoginWebUID, uint dwAccID=0)
	{
		bool ret = checkGiftContainerToFriend(_mapDailySend, wLoginWebType, sLoginWebUID, dwAccID);
		return ret;
	}
	
	private bool isCanAskGiftToFriend(int wLoginWebType, string sLoginWebUID, uint dwAccID=0)
	{
		bool ret = checkGiftContainerToFriend(_mapDailyAsk, wLoginWebType, sLoginWebUID, dwAccID);
		return ret;
	}

	/// <summary>
	/// A login type missing from the map means no one of that type was recorded yet. For type 2 the
	/// account ID as text replaces the UID, so account 1234 is looked up as "1234".
	/// </summary>
	private bool checkGiftContainerToFriend(Dictionary<int, List<string> > tempContainer, int wLoginWebType, string sLoginWebUID, uint dwAccID=0)
	{
		if (!tempContainer.ContainsKey(wLoginWebType))
		{
			return true;
		}

        if (wLoginWebType == 2)
        {
            sLoginWebUID = dwAccID.ToString();
        }

        if (tempContainer[wLoginWebType].Contains(sLoginWebUID))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns null until both daily lists are initialized or when the quota is 0. Type 1 adds
	/// eligible non-app friends as FB entries with account ID 0. A non-negative random picks that
	/// many distinct entries.
	/// </summary>
	public List<cs_web_UID_info> getSendGiftFriendList(cs_gift_data gift, int type, int random = -1) // type = 0 all friends, type = 1 all friends and nonapp friends
	{
		if (!_bInitDailySend || !_bInitDailyAsk)
			return null;

		cs_game_social gs = cs_main.getInstance.getCsGs;
		
		int canSendFriendNum = calMaxRecipients(gift);
		if (canSendFriendNum <= 0)
			return null;
		
		List<cs_web_UID_info> tempVec = new List<cs_web_UID_info>();
		
		List<uint> roster = gs.getFriendRoster();
		
		int size = roster.Count;

		uint tempAccId;
        cs_game_social_user_data data = null;
        cs_web_UID_info gift_friend = null;

        for (int i = 0; i < size; ++i)
        {
            tempAccId = roster[i];
            data = gs.getGameSocialUserDataByAccID(tempAccId);

            if (data == null)
            {
                Debug.LogError("getSendGiftFriendList exception.");
                continue;
            }

            if (isCanSendOrAskGiftToFriend((int)gift.getReason(), data.getLoginWebType(), data.getUid(), data.getAccID()))
            {
                gift_friend = new cs_web_UID_info();
                gift_friend.acc_id = tempAccId;
                gift_friend.login_web_type = data.getLoginWebType();
                gift_friend.login_web_UID = data.getUid();
                tempVec.Add(gift_friend);
            }
        }

		switch (type) {
			// type = 0 all frineds list (no reset)
			case 0:
				break;
            // type = 1 also nonapp friends list    
            case 1:
			{
				List<string> friendsUidList = gs.getNonAppFriendUidList();
				int fRemainderSize = friendsUidList.Count;
				string fUid;

				for (int i = 0; i < fRemainderSize; ++i) {
					fUid = friendsUidList[i];
					if (isCanSendOrAskGiftToFriend((int)gift.getReason(), (int)eLoginWebType.FB_TYPE, fUid))
					{
						gift_friend = new cs_web_UID_info();
						// null acc id for nonapp
						gift_friend.acc_id = 0;
						// nonapp uses FB login for queryFriends
						gift_friend.login_web_type = (int)eLoginWebType.FB_TYPE;
						gift_friend.login_web_UID = fUid;
						tempVec.Add(gift_friend);
					}
				}
			}
			break;

		}
		
		
		// When random is -1 or at least the candidate count, the whole list is returned unchanged.
		if (random == -1 || tempVec.Count <= random)
			return tempVec;

		List<cs_web_UID_info> result = new List<cs_web_UID_info>();
        int rn;

        // Picks are drawn without replacement by removing each chosen entry; with 8 candidates and
        // random 5, five distinct entries are returned.
        for (int i = 0; i < random; ++i )
        {
            rn = Mathf.CeilToInt(UnityEngine.Random.Range(0, tempVec.Count));
            result.Add(tempVec[rn]);
            tempVec.RemoveAt(rn);
            if (tempVec.Count <= 0)
                break;
        }

		return result;
    }

	private int calMaxRecipients(cs_gift_data gift)
	{
		if (gift == null)
			return 0;

		int ret = calMaxRecipients((int)gift.getReason());
		return ret;
	}

	/// <summary>
	/// Remaining quota is the configured maximum for the reason minus entries already recorded,
	/// never below 0. A maximum of 50 with 48 sends leaves 2; reason 0 always gives 0.
	/// </summary>
	public int calMaxRecipients(int reason)
	{
		if (reason == 0)
			return 0;
		int nSendOrAskType = reason;
		int canSendNum = cs_gift_def.getGiftRequestMaxRecipients(nSendOrAskType);
		int imeCount = 0;
		
		switch (nSendOrAskType)
		{
		case 1:
		case 9:
			{
				 imeCount = canSendNum - getDailySendNum();
			}
			break;
		case 4:
			{
				 imeCount = canSendNum - getDailyAskNum();
			}
			break;
		// Send-back (reason 2) shares the send list with reasons 1 and 9, so sending back uses up
		// the same daily quota.
		case 2:
			{
				 imeCount = canSendNum - getDailySendNum();
			}
			break;
		default:
			{
				 imeCount = canSendNum;
			}
			break;
		}

		if (imeCount < 0)
		{
			imeCount = 0;
		}
		return imeCount;
	}

	// 功能
	public List<cs_gift_recv_data> createActiveGift(int recv_count)
	{
		if (_activeGiftUID != null)
		{
			_activeGiftUID.Clear();
			_activeGiftUID = null;
		}

		cs_gift_data pGift = getMaxSelectableGift();

		_activeGiftUID = getSendGiftFriendList(pGift, 1, 5);

		List<cs_gift_recv_data> vActiveGift = new List<cs_gift_recv_data>();
		
		// getSendGiftFriendList can return null, for example before the daily lists arrive, and
		// then no active gifts are made.
		if (_activeGiftUID == null)
			return vActiveGift;
		int nGiftCount = _activeGiftUID.Count;
		// 超出收到的禮物數量的 1/4 就不接受
		if (nGiftCount > recv_count / 4)
            nGiftCount = recv_count / 4;

        for (int i = 0; i < nGiftCount; ++i)
        {
			cs_gift_recv_data rec_gift = new cs_gift_recv_data();
			rec_gift.giftData(pGift);
			rec_gift.senderAccID = _activeGiftUID[i].acc_id;
			rec_gift.giftID = i;
			vActiveGift.Add(rec_gift);
		}
		return vActiveGift;
	}

	/// <summary>
	/// Starts from the gift page's first entry and moves to any entry whose unlock level is below
	/// the player level and above the current pick. With player level 10 and unlock levels 1, 5,
	/// 12, 8, it picks 8.
	/// </summary>
	public cs_gift_data getMaxSelectableGift()
	{
		uint playerLevel = cs_player_self_data.getInstance.full_show_info.main_level;
		
        cs_shop_item_container cs_sic = cs_main.getInstance.getSIC;

        cs_shop_page_container pageContainer = cs_sic.getShopPageContainer((int)eTabTypes.GIFT);
        cs_item_data_xml item_data = pageContainer.getItemData(0, 0);
        cs_shop_item_info item_info = pageContainer.getShopItemInfo(0, 0);
        int size = pageContainer.getPageItemNum(0);

        // Only the first entry is checked for null here; the page's first entry is the fallback
        // whatever its own unlock level.
        if (item_data == null || item_info == null)
        {
            return null;
        }

        for (int idx = 0; idx < size; ++idx)
        {
            cs_item_data_xml pItemData = pageContainer.getItemData(0, idx);
            cs_shop_item_info pItemInfo = pageContainer.getShopItemInfo(0, idx);

            if (pItemData == null || pItemInfo == null)
            {
                continue;
            }

            if (playerLevel > (int)pItemData.getUnlockLevel && (int)pItemData.getUnlockLevel > (int)item_data.getUnlockLevel)
            {
                item_data = pItemData;
                item_info = pItemInfo;
            }
        }

		cs_gift_data gift = new cs_gift_data();
		gift.reasonParam = 0;
		gift.shopID = (uint)item_info.getID;
		gift.proto = (uint)item_info.getItemProto;
		gift.count = 1;

		return gift;
	}
	
	/// <summary>
	/// Same selection as getMaxSelectableGift; the only difference is that the chosen gift carries
	/// sendReason as its reason parameter.
	/// </summary>
	public cs_gift_data setBestGift(int sendReason)
	{
		uint playerLevel = cs_player_self_data.getInstance.full_show_info.main_level;
		
        cs_shop_item_container cs_sic = cs_main.getInstance.getSIC;
		
		cs_shop_page_container pageContainer = cs_sic.getShopPageContainer((int)eTabTypes.GIFT);
        cs_item_data_xml item_data = pageContainer.getItemData(0, 0);
        cs_shop_item_info item_info = pageContainer.getShopItemInfo(0, 0);
        int size = pageContainer.getPageItemNum(0);

        if (item_data == null || item_info == null)
        {
            return null;
        }
        
        for (int idx = 0; idx < size; ++idx)
        {
            cs_item_data_xml pItemData = pageContainer.getItemData(0, idx);
            cs_shop_item_info pItemInfo = pageContainer.getShopItemInfo(0, idx);

			if (pItemData == null || pItemInfo == null)
			{
				continue;
			}

			if (playerLevel > (int)pItemData.getUnlockLevel && (int)pItemData.getUnlockLevel > (int)item_data.getUnlockLevel)
			{
				item_data = pItemData;
				item_info = pItemInfo;
			}
		}
		
		cs_gift_data gift = new cs_gift_data();
		gift.reasonParam = (uint)sendReason;
		gift.shopID = (uint)item_info.getID;
		gift.proto = (uint)item_info.getItemProto;
		gift.count = 1;
		
		return gift;
	}

	/// <summary>
	/// Expects createActiveGift to have filled _activeGiftUID; an index past the end returns null.
	/// </summary>
	public cs_web_UID_info getUIDFromActiveList(int nIndex)
	{
		if (nIndex >= _activeGiftUID.Count)
			return null;

		return _activeGiftUID[nIndex];
	}

	/// <summary>
	/// Sums the UIDs over login types 0 up to eLoginWebType.MAX minus one; keys outside that range
	/// are not counted.
	/// </summary>
	public int getDailySendNum()
	{
		int num = 0;
		for (int i = 0; i < (int)eLoginWebType.MAX; ++i)
		{
			if (_mapDailySend.ContainsKey(i))
				num += _mapDailySend[i].Count;
		}
		return num;
	}

	public int getDailyAskNum()
	{
		int num = 0;
		for (int i = 0; i < (int)eLoginWebType.MAX; ++i)
		{
			if (_mapDailyAsk.ContainsKey(i))
				num += _mapDailyAsk[i].Count;
		}
		return num;
	}
	
	/// <summary>
	/// If the recipients exceed the remaining quota, hint 62 is shown and nothing is sent; a
	/// partial send never happens here.
	/// </summary>
	public void sendGift(cs_gift_data gift, List<cs_web_UID_info> vRecipients)
	{
		int canSendNum = calMaxRecipients(gift);
		
		if (canSendNum < vRecipients.Count)
		{
			ArrayList hintParam = new ArrayList();
			hintParam.Add(1);
			hintParam.Add(62);
			hintParam.Add(false);
			cs_main.getInstance.getCsMM.addMessage(1,
			                                       hintParam,
			                                       MsgUniqueType.NORMAL);
			
			return;
		}
		
		cs_net_sender_gift.getInstance.sendCmdGiftSend(gift, vRecipients);
		sendSnRequestOfSendGift(gift, vRecipients);
	}

	/// <summary>
	/// The recipient count is capped by the quota and by 200 per call. With 250 IDs and a quota of
	/// 30, at most 30 friends are chosen, and ineligible friends are skipped without using up the
	/// cap.
	/// </summary>
	public void sendOrAskGifts(List<uint> accIDContainer, int sendReason)
	{	
		int maxRecipients = calMaxRecipients(sendReason);
		
		if (maxRecipients == 0)
		{
			ArrayList hintParam = new ArrayList();
			hintParam.Add(1);
			hintParam.Add(62);
			hintParam.Add(false);
			cs_main.getInstance.getCsMM.addMessage(1,
			                                       hintParam,
			                                       MsgUniqueType.NORMAL);
			return;
		}
		
		cs_game_social_user_data pSenderData = null;
		List<cs_web_UID_info> vRecipients = new List<cs_web_UID_info>();
		
		int max_handle_count;
        if (accIDContainer.Count > _handleSendOrAskMaxCount)
        {
            max_handle_count = Math.Min(maxRecipients, _handleSendOrAskMaxCount);
        }
        else
        {
            max_handle_count = Math.Min(maxRecipients, accIDContainer.Count);
        }

		for (int j = 0; j < accIDContainer.Count; ++j)
		{
			// Every account ID has to resolve to social data, because the result is read without a
			// null check.
			pSenderData = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(accIDContainer[j]);
			
			uint acc_id = pSenderData.getAccID();
			int loginWebType = pSenderData.getLoginWebType();
			string uid = pSenderData.getUid();
			
			if (isCanSendOrAskGiftToFriend(sendReason, loginWebType, uid, acc_id))
			{
				if (max_handle_count > 0)
				{
					cs_web_UID_info gift_friend = new cs_web_UID_info();
					gift_friend.acc_id=acc_id;
					gift_friend.login_web_type=loginWebType;
					gift_friend.login_web_UID=uid;
					vRecipients.Add(gift_friend);
					--max_handle_count;					
				}
                else
                {
                    break;
                }
            }
		}
		
		// The gift comes from setBestGift, so its reason parameter is sendReason; nothing is sent
		// when no friend qualified.
		if (vRecipients.Count > 0)
        {
			cs_gift_data pBesetGift = setBestGift(sendReason);

			cs_net_sender_gift.getInstance.sendCmdGiftSend(pBesetGift, vRecipients);
			sendSnRequestOfSendGift(pBesetGift, vRecipients);
		}
	}
	
	/// <summary>
	/// Gifts not in the main map are ignored.
	/// </summary>
	public void sendHandleAskGift(double giftID, bool isAccept)
	{
		if (_mapRecvGiftData.ContainsKey(giftID))
		{
			sendHandleGift(giftID, isAccept);
		}
	}

	public void sendHandleAskGifts(List<double> giftIDs,bool isYes)
	{
		if (isYes == true) {
			sendYesToAllAskGifts(giftIDs);
		} else {
			sendNoToAllAskGifts(giftIDs);
		}
	}

	/// <summary>
	/// Accepting an ask means sending back, so the cap is the minimum of 150, the ID count and the
	/// reason-9 quota. A sender is chosen at most once, and only if not yet sent today.
	/// </summary>
	private void sendYesToAllAskGifts(List<double> giftIDs)
    {
		int nCanGetCount = calMaxRecipients(9);

		int[] vTempArray = new int[]{ _handleGiftMaxCount, giftIDs.Count, nCanGetCount };

		int max_handle_count = Mathf.Min(vTempArray);

		List<uint> vSenderAccID = new List<uint>();
		List<NeedHandleGiftData> needhandleGiftDatas = new List<NeedHandleGiftData>();

		// 接受可sendBack被禮物
		for (int i = 0; i < giftIDs.Count; ++i )
        {
			// The loop stops at the first known gift met after the cap is reached. Chosen IDs go
			// into OneClickSendBackList so that sendHandleGifts keeps them until their acks
			// arrive.
			if (_mapRecvGiftData.ContainsKey(giftIDs[i])) {
                
				if (max_handle_count > 0)
				{
					cs_gift_recv_data recvGiftData = _mapRecvGiftData[giftIDs[i]];
					bool canSend = isCanSendGiftToFriend(recvGiftData.loginWebType, recvGiftData.loginWebUID, recvGiftData.senderAccID);
					
					if (canSend && !vSenderAccID.Contains(recvGiftData.senderAccID))
					{
						NeedHandleGiftData needhandleGiftData = new NeedHandleGiftData();
						needhandleGiftData.GiftID = giftIDs[i];
						needhandleGiftData.GiftReason = (int)_mapRecvGiftData[giftIDs[i]].reason;
						needhandleGiftData.GiftHandle = 1;
						needhandleGiftDatas.Add(needhandleGiftData);
						vSenderAccID.Add(recvGiftData.senderAccID);
						OneClickSendBackList.Add (needhandleGiftData.GiftID);
						--max_handle_count;
						continue;
					}
				}
				else
                {
					break;
				}
			}
        }

        sendHandleGifts(needhandleGiftDatas);
	}

	/// <summary>
	/// Only the first min(150, count) IDs are examined; unknown IDs are skipped but still take a
	/// slot in that window.
	/// </summary>
	private void sendNoToAllAskGifts(List<double> giftIDs)
    {
		int max_handle_count = Mathf.Min(_handleGiftMaxCount, giftIDs.Count);	

		List<NeedHandleGiftData> needhandleGiftDatas = new List<NeedHandleGiftData>();
		for (int i = 0; i < max_handle_count; ++i)
        {
			if (_mapRecvGiftData.ContainsKey(giftIDs[i])) {
				NeedHandleGiftData needhandleGiftData = new NeedHandleGiftData();
				needhandleGiftData.GiftID = giftIDs[i];
				needhandleGiftData.GiftReason = (int)_mapRecvGiftData[giftIDs[i]].reason;
				needhandleGiftData.GiftHandle = 2;
				needhandleGiftDatas.Add(needhandleGiftData);
			}
        }
		
		sendHandleGifts(needhandleGiftDatas);
	}

	/// <summary>
	/// Accept is 1 and reject is 2. A rejected gift leaves the map at once, while an accepted one
	/// stays until its ack comes.
	/// </summary>
	public void sendHandleGift(double giftID, bool isAccept)
	{
		if (_mapRecvGiftData.ContainsKey(giftID))
		{
			int nOperatorType = 0;
			if(isAccept==true){
				nOperatorType = 1;
			}else{
				nOperatorType = 2;
			}
			cs_net_sender_gift.getInstance.sendCmdGiftHandle(giftID, nOperatorType, (int)_mapRecvGiftData[giftID].reason);
			
			if (isAccept==false)
			{
				removeGiftAndDestory(giftID);
			}
		}
	}

	/// <summary>
	/// Only entries whose GiftReason is 2 and that are not tracked in the one-click send-back list
	/// are removed right away. The rest wait for their acks.
	/// </summary>
	public void sendHandleGifts(List<NeedHandleGiftData> needhandleGiftDatas)
	{
		// The batch command is sent before any local removal, and only the IDs picked below leave
		// the map at once.
		cs_net_sender_gift.getInstance.sendCmdGiftsHandle(needhandleGiftDatas);

        List<double> vDiscardedGiftIDs = new List<double>();
        for (int i = 0; i < needhandleGiftDatas.Count; ++i)
        {
            if (needhandleGiftDatas[i].GiftReason == 2 && (_oneClickSendBackList == null || !_oneClickSendBackList.Contains(needhandleGiftDatas[i].GiftID))) {
                vDiscardedGiftIDs.Add(needhandleGiftDatas[i].GiftID);
            }
        }

        if (vDiscardedGiftIDs.Count > 0) {
            removeGiftsAndDestorys(vDiscardedGiftIDs);
        }
	}

	/// <summary>
	/// Unlike sendHandleGift, no local removal happens here; the entry leaves when its ack is
	/// processed.
	/// </summary>
	public void sendHandleFriendRequestGift(double giftID, bool isAccept)
	{
		if (_mapRecvFriendRequestGiftData.ContainsKey(giftID))
		{
			int nOperatorType = 0;
			if(isAccept==true){
				nOperatorType = 1;
			}else{
				nOperatorType = 2;
			}
			cs_net_sender_gift.getInstance.sendCmdGiftHandle(giftID, nOperatorType, (int)_mapRecvFriendRequestGiftData[giftID].reason);
		}
	}

	/// <summary>
	/// On reject the whole friend-request map is cleared, including requests that were not in
	/// giftIDs.
	/// </summary>
	public void sendHandleFriendRequestGifts(List<double> giftIDs, bool isAccept)
	{
		List<NeedHandleGiftData> needhandleGiftDatas = new List<NeedHandleGiftData>();
		for (int i = 0; i < giftIDs.Count; ++i)
        {
			if (_mapRecvFriendRequestGiftData.ContainsKey(giftIDs[i])) {
				NeedHandleGiftData needhandleGiftData = new NeedHandleGiftData();
				needhandleGiftData.GiftID = giftIDs[i];
				needhandleGiftData.GiftReason = (int)_mapRecvFriendRequestGiftData[giftIDs[i]].reason;
				if (isAccept)
				{	
					needhandleGiftData.GiftHandle = 1;
				}
				else
				{
					needhandleGiftData.GiftHandle = 2;
				}
				needhandleGiftDatas.Add(needhandleGiftData);
			}
        }

		cs_net_sender_gift.getInstance.sendCmdGiftsHandle(needhandleGiftDatas);
		if (!isAccept)
		{
			removeAllFriendRequestGiftAndDestory();
		}
	}

	/// <summary>
	/// Sends to one recipient without the quota check that sendGift performs.
	/// </summary>
	public void sendActiveGift(cs_gift_data gift, cs_web_UID_info web_UID_info)
	{
		List<cs_web_UID_info> vRecipients = new List<cs_web_UID_info>();
		vRecipients.Add(web_UID_info);
		cs_net_sender_gift.getInstance.sendCmdGiftSend(gift, vRecipients);
	}

	public void sendQueryGift()
	{
		cs_net_sender_gift.getInstance.sendCmdQueryGift();
	}

	public void sendAcceptAllGift()
	{
		cs_net_sender_gift.getInstance.sendCmdGiftAcceptAll();
	}
	
	public void sendSnRequestOfSendGift(cs_gift_data gift, List<cs_web_UID_info> vRecipients)
	{
	}

	//
	// DailySend Data
	//
	public void resetDailySend()
	{
		_mapDailySend.Clear();
		_mapDailySend = null;
		_mapDailySend = new Dictionary<int, List<string> >();
	}

	public void resetDailyAsk()
	{
		_mapDailyAsk.Clear();
		_mapDailyAsk = null;
		_mapDailyAsk = new Dictionary<int, List<string> >();
	}

	//
	// 收到禮物數
	// 
	public void updateAvailableGiftNumber()
	{
		updateAvailableGiftNumber(handleAvailableGiftNumber());
	}
	/// <summary>
	/// The count is wrapped in a one-element list, which is the payload shape the
	/// has-received-number observers get.
	/// </summary>
	private void updateAvailableGiftNumber(int num)
	{
		ArrayList vPopupGiftParam;

		ArrayList tempParam = new ArrayList();
		tempParam.Add(num);
		vPopupGiftParam = tempParam;

		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_UPDATE_GIFT_HASRECV_NUMBER, vPopupGiftParam);
	}
	/// <summary>
	/// Counts gifts in the main map that can still be received; for example 10 stored gifts of
	/// which 3 report CanNotClickReceive give 7.
	/// </summary>
	private int handleAvailableGiftNumber()
	{
		int number = 0;
		
		foreach (KeyValuePair< double, cs_gift_recv_data > pair in _mapRecvGiftData) {
            
			if (pair.Value.CanNotClickReceive())
			{
				++number;
			}
		}

		int count = _mapRecvGiftData.Count - number;

		if (count < 0)
			count = 0;

		return count;
	}

	
	/// <summary>
	/// Dictionary.Add throws when the giftID is already present.
	/// </summary>
	private void addGift(cs_gift_recv_data gift)
	{
		_mapRecvGiftData.Add(gift.giftID, gift);
	}
	
	private void addGifts(List<cs_gift_recv_data> gifts)
	{
		for (int i = 0; i < gifts.Count; ++i)
		{
			_mapRecvGiftData.Add(gifts[i].giftID, gifts[i]);
		}
	}
	
	/// <summary>
	/// The available count is pushed even when the ID was not in the map.
	/// </summary>
	private void removeGift(double dfGiftID)
	{
		if (_mapRecvGiftData.ContainsKey(dfGiftID))
		{
			_mapRecvGiftData.Remove(dfGiftID);
		}

		updateAvailableGiftNumber(handleAvailableGiftNumber());
	}
	
	/// <summary>
	/// Observers get a list holding just this ID, the same payload shape removeGiftsAndDestorys
	/// sends for a batch.
	/// </summary>
	public void removeGiftAndDestory(double dfGiftID)
	{
		removeGift(dfGiftID);

        List<double> vDiscardedGiftIDs = new List<double>();
        vDiscardedGiftIDs.Add(dfGiftID);
		
		ArrayList reqParam = new ArrayList();
		reqParam.Add(vDiscardedGiftIDs);
					
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_ITEM_DESTORY, reqParam);
	}

	/// <summary>
	/// Each removal pushes its own count update, followed by a single destroy notification that
	/// carries the whole ID list.
	/// </summary>
	public void removeGiftsAndDestorys(List<double> giftIDs)
	{
		for (int i = 0; i < giftIDs.Count; ++i)
		{
			removeGift(giftIDs[i]);
		}
		
		ArrayList reqParam = new ArrayList();
		reqParam.Add(giftIDs);
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_ITEM_DESTORY, reqParam);
	}

	/// <summary>
	/// Sends the affirm-receive notification with the bare ID instead of the destroy one.
	/// </summary>
	public void removeGiftAndReadyDestory(double dfGiftID)
	{
		removeGift(dfGiftID);

		ArrayList reqParam = new ArrayList();
		reqParam.Add(dfGiftID);

		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_UPDATE_ITEM_AFFIRM_RECEIVE, reqParam);
	}

	/// <summary>
	/// Removes reason-5 gifts. The keys are copied first because removing from a Dictionary while
	/// enumerating it throws.
	/// </summary>
	public void clearActiveGift()
	{
		List<double> key = new List<double> (_mapRecvGiftData.Keys);

		foreach (double item in key) {
			if(_mapRecvGiftData[item].reason == 5){
				_mapRecvGiftData.Remove(item);
			}
		}
		updateAvailableGiftNumber(handleAvailableGiftNumber());
	}

	//
	// 請求為好友
	//
	public void updateFriendRequestGiftNumber()
	{
		updateFriendRequestGiftNumber(_mapRecvFriendRequestGiftData.Count);
	}

	/// <summary>
	/// Badge text is "0" for zero or less, the number itself up to 99, and "99+" above that; 120
	/// gives "99+" while the raw 120 is still passed as the second item.
	/// </summary>
	private void updateFriendRequestGiftNumber(int num)
	{
		string szNum = "0";
		if(num > 99){
			szNum = "99+";
		}else if(num > 0){
			szNum = string.Empty + num;
		}
		
		ArrayList aParams = new ArrayList();
		aParams.Add(szNum);
		aParams.Add(num);
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_UPDATE_FRIEND_REQUEST_GIFT_HASRECV_NUMBER, aParams);
		SNSInfoSubject.Instance.SubjectNotify((int)SNSInfoSubject.NotifyType.FRIEND_REQUEST_GIFT_COUNT, aParams);
	}
	
	private void addFriendRequestGift(cs_gift_recv_data gift)
	{
		_mapRecvFriendRequestGiftData.Add(gift.giftID, gift);
	}
	
	/// <summary>
	/// Dictionary.Add throws when a giftID is already stored.
	/// </summary>
	private void addFriendRequestGifts(List<cs_gift_recv_data> gifts)
	{
		for (int i = 0; i < gifts.Count; ++i)
		{
			_mapRecvFriendRequestGiftData.Add(gifts[i].giftID, gifts[i]);
		}
	}
	
	private void removeFriendRequestGift(double dfGiftID)
	{
		if (_mapRecvFriendRequestGiftData.ContainsKey(dfGiftID))
		{
			_mapRecvFriendRequestGiftData.Remove(dfGiftID);
		}
		
		updateFriendRequestGiftNumber(_mapRecvFriendRequestGiftData.Count);
	}
	
	/// <summary>
	/// Friend-request twin of removeGiftAndDestory; the payload here is the bare ID, not a list.
	/// </summary>
	public void removeFriendRequestGiftAndDestory(double dfGiftID)
	{
		removeFriendRequestGift(dfGiftID);
		
		ArrayList aParams = new ArrayList();
		aParams.Add(dfGiftID);
		
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_FRIEND_REQUEST_DESTORY, aParams);
	}
	
	public void removeFriendRequestGiftAndReadyDestory(double dfGiftID)
	{
		removeFriendRequestGift(dfGiftID);
		
		ArrayList aParams = new ArrayList();
		aParams.Add(dfGiftID);
		
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_FRIEND_REQUEST_AFFIRM_RECEIVE, aParams);
	}
	
	public void removeAllFriendRequestGiftAndDestory()
	{
		_mapRecvFriendRequestGiftData.Clear();
		
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_ALL_FRIEND_REQUEST_AFFIRM_RECEIVE, null);
	}

	/// <summary>
	/// Only the maps are cleared and the UI told; onSvrPrt_QueryGiftResult pushes the new counts
	/// afterwards.
	/// </summary>
	private void clearGift()
	{
		_mapRecvGiftData.Clear();
		_mapRecvFriendRequestGiftData.Clear();
		
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_CLEAR_ITEM, null);
		GiftSubject.Instance.SubjectNotify((int)GiftSubject.NotifyType.ON_FRIEND_REQUEST_CLEAR, null);
	}
	
	/// <summary>
	/// Sends a single-recipient invitation gift with proto 598, reason parameter 7 and shop 0,
	/// using the caller's account and web identity.
	/// </summary>
	public void sendInvite(uint accID, int loginWebType, string loginWebUID)
	{
		cs_gift_data gift = new cs_gift_data();
		gift.count = 1;
		gift.proto = 598;
		gift.reasonParam = 7;
		gift.shopID = 0;

		cs_web_UID_info _vWebUID = new cs_web_UID_info();
		_vWebUID.acc_id = accID;
		_vWebUID.login_web_type = loginWebType;
		_vWebUID.login_web_UID = loginWebUID;
		List<cs_web_UID_info> vRecipients = new List<cs_web_UID_info>();
		vRecipients.Add(_vWebUID);
		
		Send(gift, vRecipients, false);
	}
		
	/// <summary>
	/// The social request call runs only when bSocialAsk is true; sendInvite passes false.
	/// </summary>
	private void Send(cs_gift_data gift, List<cs_web_UID_info> vRevRecipients, bool bSocialAsk)
	{
		cs_net_sender_gift.getInstance.sendCmdGiftSend(gift, vRevRecipients);

		if (bSocialAsk) {
			sendSnRequestOfSendGift(gift, vRevRecipients);
		}
	}
}
