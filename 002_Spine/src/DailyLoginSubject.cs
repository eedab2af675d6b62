/// <summary>
/// Daily login channel. 1005 is unused in the numbering, and SetTimer and SetInfo both carry the
/// same description.
/// </summary>
public class DailyLoginSubject : Subject 
{ 
    public const int FIXED_UPDATE = NotifyKind_FreshTime;
    public const int CLIENT_PAY_WHEEL_RECIEVE_PRICE = NotifyKind_PayMoney;
    public class ACTION
    {
        public const int WHEEL_RESULT = NotifyKind_Reward_id;
        public const int REWARD = NotifyKind_GetReward;
    }

	//通知種類 (グループ内で重複しないように定義する事)
	// @desc 主にInfo更新通知
	public const int NotifyKind_SetTimer			= 1000;
	
	// @desc 刷新所有日期天數 時間 通知
	public const int NotifyKind_FreshTime			= 1001;
	
	// @desc 主にInfo更新通知
	public const int NotifyKind_SetInfo			    = 1002;
	
	// @desc 取得獎勵通知
	public const int NotifyKind_Reward_id			= 1003;
	
	// @desc 取得獎勵 callback 通知
	public const int NotifyKind_GetReward			= 1004;

	// @desc 主分享購買 每日登入獎勵 刷新通知
	public const int NotifyKind_PayMoney			= 1006;

	// @desc 是否為訪客登入通知
	public const int NotifyKind_IsGuest			= 1007;

	// @desc 是否為開啟每日登入 通知
	public const int NotifyKind_IsOpen			= 1008;

	// @desc fb分享 獎勵通知
	public const int NotifyKind_FaceBookCallBack= 1009;
    
    //======================================================
    //以下実装
    //======================================================
    
    //======================================================
    #region 実装

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DailyLoginSubject() : base( "DailyLoginSubject"){ }

	/// <summary>
	/// A single shared instance, created on first access.
	/// </summary>
	public static DailyLoginSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		// DAILYLOGIN keeps these kinds apart from the identical numbers used in DailyQuestSubject.
		return SubjectKind.DAILYLOGIN;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly DailyLoginSubject instance = new DailyLoginSubject();
	}
	
	#endregion
}
