/// <summary>
/// Login web type codes, running from -1 (the default, with no provider) through 6 (Sign in with
/// Apple).
/// </summary>
internal class DefLoginType
{
  public const int LOGIN_WEB_TYPE_DEFAULT = -1;
  public const int LOGIN_WEB_TYPE_FACEBOOK = 0;
  public const int LOGIN_WEB_TYPE_CONSOLE = 1;
  public const int LOGIN_WEB_TYPE_EXTERNAL_ACC = 2;
  public const int LOGIN_WEB_TYPE_PHONE_NUMBER = 3;
  public const int LOGIN_WEB_TYPE_WECHAT = 4;
  public const int LOGIN_WEB_TYPE_QQ = 5;
  public const int LOGIN_WEB_TYPE_SIGN_IN_WITH_APPLE = 6;
  /// <summary>
  /// Count of the web types 0 to 6; the default -1 is not included in the count.
  /// </summary>
  public const int LOGIN_WEB_TYPE_NUM = 7;

  // Login kinds of the login screen's LoginEvent, one per web type.
  public const int FACEBOOK = LOGIN_WEB_TYPE_FACEBOOK;
  public const int CONSOLE = LOGIN_WEB_TYPE_CONSOLE;
  public const int EXTERNAL = LOGIN_WEB_TYPE_EXTERNAL_ACC;
  public const int WECHAT = LOGIN_WEB_TYPE_WECHAT;
  public const int SIWA = LOGIN_WEB_TYPE_SIGN_IN_WITH_APPLE;
}
