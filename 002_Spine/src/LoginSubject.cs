/*
 * Holds the login notification codes and one lazily built shared LoginSubject. The NotifyKind_
 * codes 1000 to 1019 have no gaps, and a second block from 2000 to 2010 follows, with the
 * constructor declared between the two blocks.
 */
using UnityEngine;

public class LoginSubject : Subject
{
    /// <summary>
    /// EventType uses 4371 and 4372 from the 43xx range; as enum members they need an (int) cast
    /// before comparing with the int constants.
    /// </summary>
    public enum EventType
    {
        LOGIN_FACEBOOK = 4371,
        VERFY_PHONE_NUMBER = 4372,
    }
    /// <summary>
    /// ClickSwitchAccount aliases NotifyKind_RequestShowUI (1003), so the alias and the constant
    /// stand for the same notification.
    /// </summary>
    public enum NotifyAction
    {
        ClickSwitchAccount = NotifyKind_RequestShowUI,
    }

	public const int NotifyKind_SMSCodeResult 		= 1000;
	public const int NotifyKind_LoginError			= 1001;
	public const int NotifyKind_CloseByMovingFarAway= 1002;
	public const int NotifyKind_RequestShowUI		= 1003;
	public const int NotifyKind_DoShowUI			= 1004;
	public const int NotifyKind_BlockInput			= 1005;
	public const int NotifyKind_UpdateLoginAvailability   = 1006;
	public const int NotifyKind_GetQuickPlayKeyDone       = 1007;
	public const int NotifyKind_DoHideUI                  = 1008;
	public const int NotifyKind_PELMEVOTokenInvalid           = 1009;   // LoginVerifyCenter的自動重登出問題
	public const int NotifyKind_InTaiwan				  = 1010;     // 連線來源是台灣
	public const int NotifyKind_ReceivedBindToken		  = 1011;   // 收到綁定的Token
	public const int NotifyKind_LogoutDone                = 1012;
	public const int NotifyKind_OnLocalize				  = 1013;	// 語系改變
	public const int NotifyKind_SetProgress				  = 1014;	// 進度條改變
	public const int NotifyKind_TryResetSMS				  = 1015;	// 要重新發送簡訊
	public const int NotifyKind_StartAgeConfirm			  = 1016;	// 開始年齡
	public const int NotifyKind_AgeConfirmed			  = 1017;	// 年齡確認
	public const int NotifyKind_RemoteConfig			  = 1018;	// 取得config內容
	public const int NotifyKind_CanChinaLogin			  = 1019;
	public LoginSubject () : base ("LoginSubject")
	{
	}
	//UILogin的動畫專用包下
	public const int NotifyKind_Start							= 2000;
	public const int NotifyKind_PoneNumberInput					= 2001;
	public const int NotifyKind_UITweenAlphaEnd					= 2002;	// UILogin的tweenAlpha播完
	public const int Notifykind_SMSCodeTweenAlphaEnd			= 2003;	// UILogin的SMSCode輸入
	public const int Notifykind_LoginPanelTweenAlphaEnd			= 2004;	// UILogin的輸入驗證碼的那個Panel

	public const int NotifyKind_End								= 2010;

	public static LoginSubject Instance
	{
		get
		{
			return Soloist.instance;
		}
	}

	private class Soloist
	{
		static Soloist ()
		{
		}
		public Soloist ()
		{
		}

		internal static readonly LoginSubject instance = new LoginSubject ();
	}

	public override SubjectKind getSubjectKind ()
	{
		return SubjectKind.LOGIN;
	}
}
