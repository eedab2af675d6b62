/// <summary>
/// Singleton observer for news; the nested Soloist class builds it once, and its constructor
/// attaches it to NewsSubject.Instance.
/// </summary>
public class NewsObs : Observer
{	
    /// <summary>
    /// BROAD_CAST is 1000, the one news code NewsSubject defines.
    /// </summary>
    public const int BROAD_CAST = NewsSubject.NotifyKind_NewsNotice;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NewsObs()
	{
		//このObserverではNewsSubjectからの通知を受けとりたいので
		//あらかじめアタッチしておく
		NewsSubject.Instance.attachObserver( this );
	}
	
	public static NewsObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly NewsObs instance = new NewsObs();
	}
	
	#endregion
}
