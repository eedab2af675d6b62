/// <summary>
/// Singleton observer of in-game table notifications; its constructor attaches it to
/// InGameTableSubject.Instance, and the nested enum renames two table codes.
/// </summary>
public class InGameTableObs : Observer
{	
    /// <summary>
    /// SEAT_INFO is 1000 and SEAT_LEAVE is 1001, the table join and leave codes; cast to int before
    /// comparing with a received code.
    /// </summary>
    public enum NotifyKind
    {
        SEAT_INFO = InGameTableSubject.NotifyKind_JoinTable,
        SEAT_LEAVE = InGameTableSubject.NotifyKind_LeaveTable,
    }

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public InGameTableObs()
	{
		// このObserverでは InGameTableSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		InGameTableSubject.Instance.attachObserver( this );
	}

	public static InGameTableObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly InGameTableObs instance = new InGameTableObs();
	}
	
	#endregion
}
