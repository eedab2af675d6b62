/// <summary>
/// Singleton observer of SNSInfoSubject whose constructor attaches it to SNSInfoSubject.Instance;
/// its constants copy two friend codes and add four standalone ones.
/// </summary>
public class SNSInfoObs : Observer 
{	
    /// <summary>
    /// NOTI_FIRST_GET_FRIEND_DATA is 1002 and NOTI_UPDATE_FRIEND_LIST is 1005.
    /// </summary>
    public const int NOTI_FIRST_GET_FRIEND_DATA = SNSInfoSubject.NotifyKind_ShowFriendsMenu;
    public const int NOTI_UPDATE_FRIEND_LIST = SNSInfoSubject.NotifyKind_UpdateSNSInfo;
    /// <summary>
    /// 4379 also appears as SNSInfoSubject.NotifyType.FRIEND_REQUEST_GIFT_COUNT, written there as
    /// its own literal, so the two must change together.
    /// </summary>
    public const int NOTI_UPDATE_FRIEND_COUNT = 4379;
    public const int NOTI_FRIEND_ITEM_CHANGE = 4380;
    public const int NOTI_WAIT_FRIEND_UPDATE = 4381;
    public const int NOTI_BE_REMOVED_FRIEND = 4382;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SNSInfoObs()
	{
		//このObserverではSNSInfoSubjectからの通知を受けとりたいので
		//あらかじめアタッチしておく
		SNSInfoSubject.Instance.attachObserver( this );
	}
	
	public static SNSInfoObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly SNSInfoObs instance = new SNSInfoObs();
	}
	
	#endregion
}
