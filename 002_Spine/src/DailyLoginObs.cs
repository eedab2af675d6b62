/// <summary>
/// Singleton observer for daily-login notifications, created once through the nested Soloist class
/// and attached to DailyLoginSubject.Instance by its constructor.
/// </summary>
public class DailyLoginObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DailyLoginObs()
	{
		// このObserverでは DailyloginSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		DailyLoginSubject.Instance.attachObserver( this );
	}

	public static DailyLoginObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// Built once by the CLR, so the first read of Instance also registers this observer with
		/// DailyLoginSubject.
		/// </summary>
		internal static readonly DailyLoginObs instance = new DailyLoginObs();
	}
	
	#endregion
}
