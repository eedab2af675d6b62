/// <summary>
/// Subject for gift-pack notifications: codes 2000–2001 serve the beginner pack and 3000–3003 the
/// timed pack, reported as SubjectKind.LOGIN_BONUS through one shared Instance.
/// </summary>
public class LoginBonusSubject : Subject 
{
    /// <summary>
    /// Second name for NotifyKind_Activity_ShowUI, 3002.
    /// </summary>
    public const int ACTIVITY_GET_SERVER_DATA_TO_SHOW_UI = NotifyKind_Activity_ShowUI;

	/// <summary>
	/// These codes start at 2000 and 3000 rather than 1000, one block for each pack.
	/// </summary>
	public const int NotifyKind_Beginner_ReceiveMsg   = 2000;		// 礼包内資訊	
	public const int NotifyKind_Beginner_ShowUI		  = 2001;		// 初心者禮包UI
	public const int NotifyKind_Activity_ReceiveMsg   = 3000;		// 限時禮包插撥更新資訊
	public const int NotifyKind_Activity_RefreshUI    = 3001;		// 更新 限時禮包UI
	public const int NotifyKind_Activity_ShowUI       = 3002;		// 限時禮包 做插撥 獨立插撥
	public const int NotifyKind_Activity_PaySuccess   = 3003;

	// (組別) 禮包包含 初心者禮包 限時禮包

	//======================================================
	//以下実装
	//======================================================

    //======================================================
    #region 実装

    //コンストラクタ
    public LoginBonusSubject() : base( "LoginBonusSubject"){ }

	public static LoginBonusSubject Instance
	{
		get{ return Soloist.instance; }
	}
	

	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.LOGIN_BONUS;
	}
	
	private class Soloist
	{
		internal static readonly LoginBonusSubject instance = new LoginBonusSubject();
	}

	#endregion
}
