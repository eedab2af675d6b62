/// <summary>
/// Notification subject for daily quests with codes 1000–1005 and the separate code 4362, reporting
/// SubjectKind.DAILYQUEST through one shared Instance. The nested classes give extra names to the
/// same numbers, so one value can arrive under several names.
/// </summary>
public class DailyQuestSubject : Subject 
{ 
    /// <summary>
    /// FIXED_UPDATE equals NotifyKind_FreshTime, 1001; EventType.NOTIFY_UPDATE_TIME holds the same
    /// value.
    /// </summary>
    public const int FIXED_UPDATE = NotifyKind_FreshTime;
    public class ACTION
    {
        public const int QUIZ_ANSWER_RESULT = NotifyKind_GetReward;
    }
    /// <summary>
    /// Each EventType name maps to a NotifyKind below, for example SERVER_INFO is 1000 and
    /// LOAD_MESSAGE is 1005.
    /// </summary>
    public class EventType
    {
        public const int SERVER_INFO = NotifyKind_SetTimer;
        public const int SERVER_PUSH = NotifyKind_FreshInfo;
        public const int LOAD_MESSAGE = NotifyKind_CloseLoading;
        public const int NOTIFY_UPDATE_TIME = NotifyKind_FreshTime;
        public const int SERVER_INFO_NUMBER = NotifyKind_SetInfo;
        /// <summary>
        /// SEND_TO_CHAT and ACTION.QUIZ_ANSWER_RESULT are both 1004, so a handler matching either
        /// one also matches the other.
        /// </summary>
        public const int SEND_TO_CHAT = NotifyKind_GetReward;
    }
    public class InfoType
    {
        /// <summary>
        /// 4362 lies outside the 1000–1005 range, so it never equals one of this subject's
        /// NotifyKind codes.
        /// </summary>
        public const int CLOSE_DAILY_QUEST_BUTTON = 4362;
    }

	//通知種類 (グループ内で重複しないように定義する事)
	// @desc 主にInfo更新通知
	public const int NotifyKind_SetTimer			= 1000;
	
	// @desc 刷新所有日期天數 時間 通知
	public const int NotifyKind_FreshTime			= 1001;
	
	// @desc 主にInfo更新通知
	public const int NotifyKind_SetInfo			    = 1002;
	
	// @desc 刷新Info通知
	public const int NotifyKind_FreshInfo			= 1003;
	
	// @desc 取得獎勵 callback 通知
	public const int NotifyKind_GetReward			= 1004;
	
	// @desc 關閉雲系統的Loading畫面
	public const int NotifyKind_CloseLoading		= 1005;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DailyQuestSubject() : base( "DailyQuestSubject"){ }

	public static DailyQuestSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.DAILYQUEST;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly DailyQuestSubject instance = new DailyQuestSubject();
	}
	
	#endregion
}
