/// <summary>
/// Platforms of the login type window; the values are the login web types.
/// </summary>
public enum LoginPlatform
{
    Facebook = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK,
    ExternalAccount = DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC,
    WeChat = DefLoginType.LOGIN_WEB_TYPE_WECHAT,
    QQ = DefLoginType.LOGIN_WEB_TYPE_QQ,
    SignInWithApple = DefLoginType.LOGIN_WEB_TYPE_SIGN_IN_WITH_APPLE,
}
