/// <summary>
/// Singleton observer of player info whose constructor attaches it to PlayInfoSubject.Instance; its
/// constants copy the level and money codes.
/// </summary>
public class PlayInfoObs : Observer
{	
    public const int NotifyExpChange = PlayInfoSubject.NotifyKind_SetMainLevel;
    /// <summary>
    /// NotifyGoldChange and NOTI_PLAYER_INFO_FULL are both 1001, NotifyKind_SetMoney, so at runtime
    /// a handler cannot tell them apart.
    /// </summary>
    public const int NotifyGoldChange = PlayInfoSubject.NotifyKind_SetMoney;
    public const int NOTI_PLAYER_INFO_FULL = PlayInfoSubject.NotifyKind_SetMoney;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PlayInfoObs()
	{
		//このObserverではPlayInfoSubjectからの通知を受けとりたいので
		//あらかじめアタッチしておく
		PlayInfoSubject.Instance.attachObserver( this );
	}
	
	public static PlayInfoObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly PlayInfoObs instance = new PlayInfoObs();
	}
	
	#endregion
}
