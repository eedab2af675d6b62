/// <summary>
/// Listener for GiftSubject. Constructing it attaches it, so the first read of Instance is the
/// point where subscription happens.
/// </summary>
public class GiftObs : Observer
{	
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

	/// <summary>
	/// The first access builds and registers the observer.
	/// </summary>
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
