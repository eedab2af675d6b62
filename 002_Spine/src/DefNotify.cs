/// <summary>
/// LoginSubject codes the login screen sends to its parts.
/// </summary>
public class DefNotify
{
	public const int LOGIN_FORCE_ACTIVEUI_POSITION = cs_obs_notify.NOTIFY_LOGIN_FORCE_ACTIVEUI_POSITION;
	public const int LOGIN_LANGUAGE_CHANGE = LoginSubject.NotifyKind_OnLocalize;
	public const int LOGIN_SHOW_ACTIVEUI = LoginSubject.NotifyKind_DoShowUI;
	public const int LOGIN_SMS_RESUME_AVAILABILITY = 4434;
}
