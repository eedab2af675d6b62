/// <summary>
/// Notification subject for the gift box and friend requests: codes 1000–1021 name the steps of
/// loading, showing, adding, removing, counting and finishing gifts and friend-request gifts, plus
/// one-click collection. It reports SubjectKind.GIFT, and its shared object is read through
/// Instance. The Msg class and NotifyType enum give second names to these numbers; NotifyType also
/// borrows 4403 from GiftObs and defines 4404 and 4405.
/// </summary>
public class GiftSubject : Subject 
{
    /// <summary>
    /// showGiftPalyer is 1001, changeGiftNotify 1007 and changeFriendRequestNotify 1013.
    /// </summary>
    public class Msg
    {
        public const int showGiftPalyer = NotifyKind_ShowGiftInfo;
        public const int changeGiftNotify = NotifyKind_UpdateReceiveGiftNum;
        public const int changeFriendRequestNotify = NotifyKind_UpdateReceiveFirnedRequestGiftNum;
    }
    /// <summary>
    /// Enum members carry int constants, so a raw code matches them only after a cast, for example
    /// (int)NotifyType.ON_CLEAR_ITEM == 1004.
    /// </summary>
    public enum NotifyType
    {
        /// <summary>
        /// Takes GiftObs.NOTI_ONECLICKALL, 4403, not this class's NotifyKind_OneClickAllStatus,
        /// which is 1021.
        /// </summary>
        OneClickAllStatus = GiftObs.NOTI_ONECLICKALL,
        /// <summary>
        /// 4404 and 4405 appear only in this enum and in no NotifyKind constant.
        /// </summary>
        ON_ONE_CLICK_HANDLE_FINISH = 4404,
        ON_SHOW_OR_HIDE_WORKING_EVENT = 4405,
        /// <summary>
        /// 1016; each ON_ member below mirrors one NotifyKind, for example ON_ITEM_DESTORY is 1006
        /// and ON_FRIEND_REQUEST_CLEAR is 1010.
        /// </summary>
        ON_GIFT_SEND_REFRESH = NotifyKind_UpdateFriendSendGiftType,
        ON_GIFT_ACCEPT_ACK = NotifyKind_DisplayHandleGiftResultText,
        ON_FRIEND_REQUEST_ACCEPT_ACK = NotifyKind_DisplayHandleFirnedRequestGiftResultText,
        ON_UPDATE_GIFT_HASRECV_NUMBER = NotifyKind_UpdateReceiveGiftNum,
        ON_ITEM_DESTORY = NotifyKind_RemoveReceiveGift,
        ON_UPDATE_ITEM_AFFIRM_RECEIVE = NotifyKind_ReceiveGiftFinish,
        ON_UPDATE_FRIEND_REQUEST_GIFT_HASRECV_NUMBER = NotifyKind_UpdateReceiveFirnedRequestGiftNum,
        ON_FRIEND_REQUEST_DESTORY = NotifyKind_RemoveReceiveFirnedRequestGift,
        ON_FRIEND_REQUEST_AFFIRM_RECEIVE = NotifyKind_ReceiveFirnedRequestGiftFinish,
        ON_ALL_FRIEND_REQUEST_AFFIRM_RECEIVE = NotifyKind_RemoveAllReceiveFirnedRequestGift,
        ON_CLEAR_ITEM = NotifyKind_InitReceiveGift,
        ON_FRIEND_REQUEST_CLEAR = NotifyKind_InitReceiveFirnedRequestGift,
    }

	//通知種類 (グループ内で重複しないように定義する事)
	// @desc ロード完了を通知
	public const int NotifyKind_LoadComplete						= 1000;

	// @desc 受け取ったプレゼント情報を表示する事を通知
	public const int NotifyKind_ShowGiftInfo						= 1001;

	// @desc 受け取ったプレゼント情報を非表示にする事を通知
	public const int NotifyKind_HideGiftInfo						= 1002;

	// @desc 受け取り済みプレゼント情報を表示する事を通知
	public const int NotifyKind_ShowReceiveGift						= 1003;

	// @desc 受け取り済みプレゼント情報画面初期化を通知
	public const int NotifyKind_InitReceiveGift						= 1004;

	// @desc 受け取り済みプレゼント情報に アイテムを追加する事を通知
	public const int NotifyKind_AddReceiveGift						= 1005;

	// @desc 受け取り済みプレゼント情報から アイテムを削除する事を通知
	public const int NotifyKind_RemoveReceiveGift					= 1006;

	// @desc 受け取り済みプレゼント情報の数を通知
	public const int NotifyKind_UpdateReceiveGiftNum				= 1007;

	// @desc プレゼント情報リストにテキスト出力する事を通知
	public const int NotifyKind_DisplayHandleGiftResultText			= 1008;

	//@desc 該当するプレゼント受け取り終わったことを通知
	public const int NotifyKind_ReceiveGiftFinish					= 1009;
	
	// @desc 受け取り済みフレンド申請送信を表示する事を通知
	public const int NotifyKind_InitReceiveFirnedRequestGift		= 1010;

	// @desc 受け取り済みフレンド申請送信に アイテムを追加する事を通知
	public const int NotifyKind_AddReceiveFirnedRequestGift		    = 1011;

	// @desc 受け取り済みフレンド申請送信から アイテムを削除する事を通知
	public const int NotifyKind_RemoveReceiveFirnedRequestGift	    = 1012;
	
	// @desc 受け取り済みフレンド申請送信の数を通知
	public const int NotifyKind_UpdateReceiveFirnedRequestGiftNum	= 1013;

	// @desc フレンド申請送信リストにテキスト出力する事を通知
	public const int NotifyKind_DisplayHandleFirnedRequestGiftResultText			= 1014;

	//@desc 該当するフレンド申請送信受け取り終わったことを通知
	public const int NotifyKind_ReceiveFirnedRequestGiftFinish					    = 1015;

	//@desc フレンド申請送信受け取り終わったことを通知
	public const int NotifyKind_UpdateFriendSendGiftType= 1016;

	// @desc NotifyKind_RemoveAllReceiveFirnedRequestGift 送受け取りフレンド一括受け取り処理 
	public const int NotifyKind_RemoveAllReceiveFirnedRequestGift = 1017;

	// @desc 送受け取りフレンド承認 送受け取りフレンド申請を OneStepでゼロにする 処理
	public const int NotifyKind_ReceiveTakeAllGifts = 1018;


	// @desc 受け取り済みプレゼント情報 アイテムを追加する 一気に全部あつまて
	public const int NotifyKind_ReceiveAllFriendGiftResults = 1019;

	// @desc 送り済みプレゼント アイテムを削除する 一気に全部あつめて
	public const int NotifyKind_ReceiveAllSendBackResults = 1020;

	// @desc 一鍵載通知
	public const int NotifyKind_OneClickAllStatus = 1021;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GiftSubject() : base( "GiftSubject"){ }

	/// <summary>
	/// Returns the object the nested Soloist class creates; the CLR builds it once, so all callers
	/// share one subject.
	/// </summary>
	public static GiftSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		// Identifies this subject's group, since numbers such as 1000 and 1001 also serve as codes
		// in other subjects.
		return SubjectKind.GIFT;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly GiftSubject instance = new GiftSubject();
	}
	
	#endregion
}
