/// <summary>
/// Singleton observer for gift-pack notifications: its constructor attaches it to
/// LoginBonusSubject.Instance, and its constants repeat four of that subject's codes.
/// </summary>
public class LoginBonusObs : Observer
{	
    public const int NotifyKind_Beginner_ShowUI = LoginBonusSubject.NotifyKind_Beginner_ShowUI;
    public const int NotifyKind_Activity_RefreshUI = LoginBonusSubject.NotifyKind_Activity_RefreshUI;
    public const int NotifyKind_Activity_ShowUI = LoginBonusSubject.NotifyKind_Activity_ShowUI;
    /// <summary>
    /// Named PayToReceive here but holds NotifyKind_Activity_PaySuccess, 3003.
    /// </summary>
    public const int NotifyKind_Activity_PayToReceive = LoginBonusSubject.NotifyKind_Activity_PaySuccess;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	//コンストラクタ
	public LoginBonusObs()
	{
		LoginBonusSubject.Instance.attachObserver( this );
	}

	public static LoginBonusObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	private class Soloist
	{
		internal static readonly LoginBonusObs instance = new LoginBonusObs();
	}

	#endregion
}
