/// <summary>
/// Singleton observer for the wheel carnival; its constructor attaches it to
/// WheelCarnivalSubject.Instance, and its constants copy six of that subject's codes under other
/// names.
/// </summary>
public class WheelCarnivalObs : Observer
{	
    public const int NotifyKind_COUNTDOWN = WheelCarnivalSubject.NotifyKind_FreshTime;
    public const int NotifyKind_UPDATE_WHEEL_INFO = WheelCarnivalSubject.NotifyKind_SetInfo;
    /// <summary>
    /// RECEIVED_ROTATE_WHEEL takes the reward-info code 1003, while NotifyKind_RECEIVED_REWARD on
    /// the next line is 1004.
    /// </summary>
    public const int NotifyKind_RECEIVED_ROTATE_WHEEL = WheelCarnivalSubject.NotifyKind_RECEIVED_REWARD_INFO;
    public const int NotifyKind_RECEIVED_REWARD = WheelCarnivalSubject.NotifyKind_RECEIVED_REWARD;
    /// <summary>
    /// 1005, the server time sync code.
    /// </summary>
    public const int NotifyKind_UPDATE_COUNTDOWN_SEC = WheelCarnivalSubject.NotifyKind_SyncTime;
    public const int NotifyKind_PayMoney = WheelCarnivalSubject.NotifyKind_PayMoney;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public WheelCarnivalObs()
	{
		// このObserverでは WheelCarnivalSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		WheelCarnivalSubject.Instance.attachObserver( this );
	}

	public static WheelCarnivalObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly WheelCarnivalObs instance = new WheelCarnivalObs();
	}
	
	#endregion
}
