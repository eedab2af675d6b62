/// <summary>
/// Subject for the wheel carnival: codes 1001–1007 cover countdown, info, reward results, server
/// time sync, purchase and share rewards, reported as SubjectKind.WHEEL_CARNIVAL through one shared
/// Instance. The top-level constants and the ACTION class give other names to these numbers.
/// </summary>
public class WheelCarnivalSubject : Subject 
{ 
    /// <summary>
    /// Numbering here starts at 1001; no code in this subject is 1000.
    /// </summary>
    public const int WHEEL_CARNIVAL_FIXED_UPDATE = NotifyKind_FreshTime;
    public const int CLIENT_PAY_WHEEL_RECIEVE_PRICE = NotifyKind_PayMoney;
    /// <summary>
    /// WHEEL_RESULT is 1003 and REWARD 1004, the same pair WheelCarnivalObs exposes as
    /// RECEIVED_ROTATE_WHEEL and RECEIVED_REWARD.
    /// </summary>
    public class ACTION
    {
        public const int WHEEL_RESULT = NotifyKind_RECEIVED_REWARD_INFO;
        public const int REWARD = NotifyKind_RECEIVED_REWARD;
    }

	//通知種類 (グループ内で重複しないように定義する事)

	// 刷新所有日期天數 時間 通知
	public const int NotifyKind_FreshTime			= 1001;
	
	// 主にInfo更新通知
	public const int NotifyKind_SetInfo			    = 1002;
	
	// 已領取的獎勵詳細資訊
	public const int NotifyKind_RECEIVED_REWARD_INFO		= 1003;
	
	// 取得獎勵 callback 通知
	public const int NotifyKind_RECEIVED_REWARD			    = 1004;

    // 同步伺服器時間
    public const int NotifyKind_SyncTime= 1005;

    // 主分享購買 每日登入獎勵 刷新通知
    public const int NotifyKind_PayMoney			= 1006;

	// fb分享 獎勵通知
	public const int NotifyKind_FaceBookCallBack= 1007;
    
    //======================================================
    //以下実装
    //======================================================
    
    //======================================================
    #region 実装

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public WheelCarnivalSubject() : base( "WheelCarnivalSubject"){ }

	public static WheelCarnivalSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.WHEEL_CARNIVAL;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly WheelCarnivalSubject instance = new WheelCarnivalSubject();
	}
	
	#endregion
}
