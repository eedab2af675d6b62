/// <summary>
/// Singleton observer for rank notifications; its constructor attaches it to RankSubject.Instance,
/// and the nested Soloist class builds it once.
/// </summary>
public class RankObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public RankObs()
	{
		// このObserverでは RankSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		RankSubject.Instance.attachObserver( this );
	}

	public static RankObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// The single object behind RankObs.Instance, attached while it is created.
		/// </summary>
		internal static readonly RankObs instance = new RankObs();
	}
	
	#endregion
}
