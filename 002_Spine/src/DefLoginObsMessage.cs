/// <summary>
/// Login notices the logo window handles: the language changed, and the loading progress (args[0]
/// in percent).
/// </summary>
public enum DefLoginObsMessage
{
    LOGIN_CHANGE_LANGUAGE = LoginSubject.NotifyKind_OnLocalize,
    RSP_UPDATE_PROGRESS = LoginSubject.NotifyKind_SetProgress,
}
