/// <summary>
/// Singleton observer of TournamentSubject; constructing it attaches it to
/// TournamentSubject.Instance. The nested event_type class and Notify_kind enum copy tournament
/// codes under the names the tournament screens use and add two standalone codes.
/// </summary>
public class TournamentObs : Observer
{	
    /// <summary>
    /// UPDATE_TOURNAMENT is 1000, UPDATE_RANKING 1001, RANK_REWARD 1003 and LUCKYSTAR_INIT 1010,
    /// copied from TournamentSubject; 4384 and 4385 are standalone.
    /// </summary>
    public class event_type
    {
        public const int UPDATE_TOURNAMENT = TournamentSubject.NotifyKind_UpdateInfo;
        public const int UPDATE_RANKING = TournamentSubject.NotifyKind_UpdateRank;
        public const int RANK_REWARD = TournamentSubject.NotifyKind_MsgReward;
        public const int LUCKYSTAR_INIT = TournamentSubject.NotifyKind_LcukyStarReady;
        public const int UPDATE_TIMEOVER = 4384;
        public const int CLOSING_TIMEOVER = 4385;
    }
    /// <summary>
    /// Enum forms of 1000, 1004 and 1005; TOURNAMENT_INFO has the same value as
    /// event_type.UPDATE_TOURNAMENT.
    /// </summary>
    public enum Notify_kind
    {
        TOURNAMENT_INFO = TournamentSubject.NotifyKind_UpdateInfo,
        TOURNAMENT_USERINFO = TournamentSubject.NotifyKind_UpdateSelfInfo,
        TOURNAMENT_RANKINFO = TournamentSubject.NotifyKind_UpdateOverRall,
    }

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
