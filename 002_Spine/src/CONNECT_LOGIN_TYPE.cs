/// <summary>
/// Why the Facebook sign-in ran: to log in, or to bind the account.
/// </summary>
public enum CONNECT_LOGIN_TYPE
{
    FB_LOGIN = 0,
    FB_BIND = 1,
}
