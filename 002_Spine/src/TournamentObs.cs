/// <summary>
/// Listener for TournamentSubject. The attach happens inside the constructor, so there is no
/// separate registration step.
/// </summary>
public class TournamentObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TournamentObs()
	{
		// このObserverでは TournamentSubject からの通知を受けとりたいので あらかじめアタッチしておく
		TournamentSubject.Instance.attachObserver( this );
	}

	/// <summary>
	/// The first read creates the observer and attaches it.
	/// </summary>
	public static TournamentObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly TournamentObs instance = new TournamentObs();
	}
	
	#endregion
}
