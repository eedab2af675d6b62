/// <summary>
/// Login web types as the gift lists key them; MAX is the number of web types.
/// </summary>
public enum eLoginWebType
{
    FB_TYPE = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK,
    MAX = DefLoginType.LOGIN_WEB_TYPE_NUM,
}
