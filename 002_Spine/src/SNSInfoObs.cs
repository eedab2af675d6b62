/// <summary>
/// Listener for SNSInfoSubject. It attaches in its constructor, so it only starts receiving once
/// Instance has been read.
/// </summary>
public class SNSInfoObs : Observer 
{	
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
	
	/// <summary>
	/// The first read constructs the observer and subscribes it.
	/// </summary>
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
