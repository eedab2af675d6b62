/// <summary>
/// Singleton observer for hint notifications that attaches itself to HintSubject.Instance when the
/// nested Soloist class constructs it.
/// </summary>
public class HintObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public HintObs()
	{
		HintSubject.Instance.attachObserver( this );
	}

	public static HintObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// Created once, so there is one attached HintObs behind Instance.
		/// </summary>
		internal static readonly HintObs instance = new HintObs();
	}
	
	#endregion
}
