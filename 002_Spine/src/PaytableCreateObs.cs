/// <summary>
/// Singleton observer for paytable notifications that attaches itself to
/// PaytableCreateSubject.Instance when the nested Soloist class constructs it.
/// </summary>
public class PaytableCreateObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PaytableCreateObs()
	{
		// このObserverでは PaytableCreateSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		 PaytableCreateSubject.Instance.attachObserver( this );
	}

	public static PaytableCreateObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// Built once by the CLR, so reading Instance yields the same attached observer each time.
		/// </summary>
		internal static readonly PaytableCreateObs instance = new PaytableCreateObs();
	}
	
	#endregion
}
