/// <summary>
/// Listener paired with CommonSubject. It attaches itself at construction, so reading Instance once
/// is enough to subscribe.
/// </summary>
public class CommonObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CommonObs()
	{
		// このObserverでは CommonSubject からの通知を受けとりたいので あらかじめアタッチしておく
		CommonSubject.Instance.attachObserver( this );
	}

	/// <summary>
	/// The first read of Instance runs the constructor and therefore the attach; before that,
	/// nothing of this kind is listening.
	/// </summary>
	public static CommonObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly CommonObs instance = new CommonObs();
	}
	
	#endregion
}
