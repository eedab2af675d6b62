/// <summary>
/// Singleton observer for daily-quest notifications; constructing it, which the nested Soloist
/// class does once, attaches it to DailyQuestSubject.Instance.
/// </summary>
public class DailyQuestObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DailyQuestObs()
	{
		// このObserverでは DailyQuestSubject からの通知を受けとりたいので
		// あらかじめアタッチしておく
		DailyQuestSubject.Instance.attachObserver( this );
	}

	public static DailyQuestObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// Because the constructor attaches, creating this field is the step that puts the observer
		/// on DailyQuestSubject.
		/// </summary>
		internal static readonly DailyQuestObs instance = new DailyQuestObs();
	}
	
	#endregion
}
