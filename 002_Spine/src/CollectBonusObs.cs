/// <summary>
/// Singleton observer for the collect-bonus notifications, created by the nested Soloist class and
/// attached to CollectBonusSubject.Instance in its constructor.
/// </summary>
public class CollectBonusObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CollectBonusObs()
	{
		// このObserverでは CollectBonusSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		CollectBonusSubject.Instance.attachObserver( this );
	}

	public static CollectBonusObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// The CLR runs this initializer once, so every read of Instance returns this one attached
		/// observer.
		/// </summary>
		internal static readonly CollectBonusObs instance = new CollectBonusObs();
	}
	
	#endregion
}
