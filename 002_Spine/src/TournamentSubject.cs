/// <summary>
/// Subject for tournaments and the lucky-star round: codes 1000–1007 cover info, ranking, rewards
/// and turn awards, and 1008–1012 cover the lucky-star steps, all reported as
/// SubjectKind.TOURNAMENT through one shared Instance. Top-level and ACTION constants add second
/// names plus standalone codes 4386–4390.
/// </summary>
public class TournamentSubject : Subject 
{ 
    /// <summary>
    /// ENTER_LUCKYSTAR is 1009, FINISH_LUCKYSTAR 1011 and UPDATE_LUCKYSTAR_TIME 1012, second names
    /// for the lucky-star kinds.
    /// </summary>
    public const int ENTER_LUCKYSTAR = NotifyKind_LuckyStarStart;
    public const int FINISH_LUCKYSTAR = NotifyKind_LcukyStarEnd;
    public const int UPDATE_LUCKYSTAR_TIME = NotifyKind_LuckyStarFreshTime;
    /// <summary>
    /// 4386 and 4387 have no NotifyKind counterpart.
    /// </summary>
    public const int OVERTIME_LUCKYSTAR = 4386;
    public const int LEAVE_TOURNANET = 4387;
    public class ACTION
    {
        /// <summary>
        /// Also 1011, so STOP_LUCKYSTAR and FINISH_LUCKYSTAR arrive as the same code.
        /// </summary>
        public const int STOP_LUCKYSTAR = NotifyKind_LcukyStarEnd;
        /// <summary>
        /// 4388–4390 are standalone codes that follow 4386–4387 above.
        /// </summary>
        public const int REMAIN_TIME_EXECUTING = 4388;
        public const int PARTAKE_BET = 4389;
        public const int HORSE_SHORT_RANK = 4390;
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc TournamentInfo設定を通知
	public const int NotifyKind_UpdateInfo			= 1000;
	
	// @desc 更新排名通知
	public const int NotifyKind_UpdateRank			= 1001;
	
	// @desc 更新自己資料通知
	public const int NotifyKind_UpdateSelf			= 1002;
	
	// @desc 錦標賽獎勵結算
	public const int NotifyKind_MsgReward			= 1003;
	
	// @desc 更新錦標賽自己資訊
	public const int NotifyKind_UpdateSelfInfo		= 1004;
	
	// @desc 更新錦標賽總覽資訊
	public const int NotifyKind_UpdateOverRall		= 1005;
	
	// @desc 更新錦標賽自己的回合獎勵
	public const int NotifyKind_UpdateTurnAward     = 1006;
	
	// @desc 清除錦標賽自己的回合獎勵
	public const int NotifyKind_CleanTurnAward      = 1007;
    
    // @desc 幸運之星回大廳中
    public const int NotifyKind_LuckyStarGoLobby    = 1008;
    
    // @desc 幸運之星開始
    public const int NotifyKind_LuckyStarStart      = 1009;
    
    // @desc 幸運之星準備中
    public const int NotifyKind_LcukyStarReady      = 1010;

    // @desc 幸運之星結束顯示UI
    public const int NotifyKind_LcukyStarEnd        = 1011;
    
    // @desc 幸運之星補時間
    public const int NotifyKind_LuckyStarFreshTime  = 1012;
    
    
    //======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TournamentSubject() : base( "TournamentSubject"){ }

	public static TournamentSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.TOURNAMENT;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly TournamentSubject instance = new TournamentSubject();
	}

	#endregion
}
