/// <summary>
/// Login kinds dispatched by the login procedure and used as bind slots. The kinds that are login
/// web types have those values (phone and SMS are the same kind, 3); Google+ and LINE come after
/// them. NOTIFY_LOGIN_FINISH is the LoginSubject notice of a finished social login.
/// </summary>
public class LoginType
{
    public const int Facebook = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
    public const int Console = DefLoginType.LOGIN_WEB_TYPE_CONSOLE;
    public const int QuickPlay = DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC;
    public const int PhoneLogin = DefLoginType.LOGIN_WEB_TYPE_PHONE_NUMBER;
    public const int SMS = DefLoginType.LOGIN_WEB_TYPE_PHONE_NUMBER;
    public const int WeChat = DefLoginType.LOGIN_WEB_TYPE_WECHAT;
    public const int QQ = DefLoginType.LOGIN_WEB_TYPE_QQ;
    public const int SIWA = DefLoginType.LOGIN_WEB_TYPE_SIGN_IN_WITH_APPLE;
    public const int GooglePlus = 7;
    public const int LINEPlus = 8;

    public const int NOTIFY_LOGIN_FINISH = 1020;
}
