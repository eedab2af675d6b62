/// <summary>
/// Singleton observer of GiftSubject: its constructor attaches it to GiftSubject.Instance, and
/// Instance returns the one object the nested class creates. Its NOTI_ constants are either copies
/// of GiftSubject codes in the range 1003–1017 or standalone codes from 4393 to 4403.
/// </summary>
public class GiftObs : Observer
{	
    // GiftSubject codes under the names of the gift and friend window.
    public const int NOTI_FULL_RECV_GIFT = GiftSubject.NotifyKind_ShowReceiveGift;
    /// <summary>
    /// NOTI_INIT_GIFT_BOX is 1004, which GiftSubject also names NotifyType.ON_CLEAR_ITEM.
    /// </summary>
    public const int NOTI_INIT_GIFT_BOX = GiftSubject.NotifyKind_InitReceiveGift;
    public const int NOTI_REMOVE_GIFT_FROM_GIFT_BOX = GiftSubject.NotifyKind_RemoveReceiveGift;
    public const int NOTI_SET_GIFT_COUNT = GiftSubject.NotifyKind_UpdateReceiveGiftNum;
    public const int NOTI_HANDLE_GIFT_RESULT = GiftSubject.NotifyKind_DisplayHandleGiftResultText;
    public const int NOTI_RECEIVE_GIFT_FINISH = GiftSubject.NotifyKind_ReceiveGiftFinish;
    public const int NOTI_FRIEND_SEND_GIFT_TYPE_CHANGE = GiftSubject.NotifyKind_UpdateFriendSendGiftType;
    /// <summary>
    /// These four friend-request names map, in order, to GiftSubject's Firned codes 1010, 1013,
    /// 1012 and 1017.
    /// </summary>
    public const int NOTI_INIT_FRIEND_REQUEST = GiftSubject.NotifyKind_InitReceiveFirnedRequestGift;
    public const int NOTI_SET_FRIEND_REQUEST_COUNT = GiftSubject.NotifyKind_UpdateReceiveFirnedRequestGiftNum;
    public const int NOTI_REMOVE_FRIEND_REQUEST_FROM_FRIEND_REQUEST_CONTENT = GiftSubject.NotifyKind_RemoveReceiveFirnedRequestGift;
    public const int NOTI_REMOVE_ALL_FRIEND_REQUEST_FROM_FRIEND_REQUEST_CONTENT = GiftSubject.NotifyKind_RemoveAllReceiveFirnedRequestGift;
    /// <summary>
    /// From here on the values are numbers of their own, 4393–4403, beyond GiftSubject's 1000–1021,
    /// so none of them equals a GiftSubject NotifyKind.
    /// </summary>
    public const int NOTI_Q_GIFT = 4393;
    public const int NOTI_SEND_GIFT = 4394;
    public const int NOTI_SEND_ASK_GIFT = 4395;
    public const int NOTI_STATUS_RECV_GIFT = 4396;
    public const int NOTI_GIVE_FRIEND_REQUEST_BUT_LIST_FULL = 4397;
    public const int NOTI_GIVE_RECOMMAND_FRIEND_REQUEST_BUT_LIST_FULL = 4398;
    public const int NOTI_GIVE_FRIEND_REQUEST_BUT_HAS_GOT = 4399;
    public const int NOTI_REQ_ERR = 4400;
    public const int NOTI_BUG = 4401;
    public const int NOTI_RT_ERR = 4402;
    /// <summary>
    /// 4403 is reused by GiftSubject.NotifyType.OneClickAllStatus, so changing it changes that enum
    /// member as well.
    /// </summary>
    public const int NOTI_ONECLICKALL = 4403;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GiftObs()
	{
		// このObserverでは GiftSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		GiftSubject.Instance.attachObserver( this );
	}

	public static GiftObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly GiftObs instance = new GiftObs();
	}
	
	#endregion
}
