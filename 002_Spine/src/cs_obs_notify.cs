/// <summary>
/// LoginSubject codes of the login screen and the account web service.
/// </summary>
public class cs_obs_notify
{
	public const int NOTIFY_LOGIN_BLOCK_ALL_INPUT = LoginSubject.NotifyKind_BlockInput;
	public const int NOTIFY_LOGIN_LOGINTYPE_AVAILABILITY = LoginSubject.NotifyKind_UpdateLoginAvailability;
	public const int NOTIFY_LOGIN_REMOTE_CONFIG = LoginSubject.NotifyKind_RemoteConfig;
	public const int NOTIFY_LOGIN_LOGOUT_RESULT = LoginSubject.NotifyKind_LogoutDone;
	/// <summary>
	/// 4423, 4424, 4426 to 4428 and 4430 are literals rather than LoginSubject constants, so they
	/// keep these values whatever LoginSubject defines.
	/// </summary>
	public const int NOTIFY_LOGIN_ACTION_ROTATION = 4423;
	public const int NOTIFY_LOGIN_INIT = 4424;
	/// <summary>
	/// This has the same value as NOTIFY_LOGIN_SHOW_SETTING_OR_PHONE, because both read
	/// NotifyKind_RequestShowUI, so a receiver cannot tell the two apart by code.
	/// </summary>
	public const int NOTIFY_LOGIN_CLICK = LoginSubject.NotifyKind_RequestShowUI;
	public const int NOTIFY_LOGIN_REPLACE_TOKEN = 4426;
	public const int NOTIFY_LOGIN_COUNTRY_QUERY_RESULT = 4427;
	public const int NOTIFY_LOGIN_SCREEN_INFO_TAP = 4428;
	public const int NOTIFY_LOGIN_GET_FOCUS = LoginSubject.NotifyKind_UITweenAlphaEnd;
	public const int NOTIFY_LOGIN_INTRO_GONE = 4430;
	public const int NOTIFY_LOGIN_FORCE_ACTIVEUI_POSITION = LoginSubject.NotifyKind_DoHideUI;
	public const int NOTIFY_LOGIN_SHOW_SETTING_OR_PHONE = LoginSubject.NotifyKind_RequestShowUI;
}
