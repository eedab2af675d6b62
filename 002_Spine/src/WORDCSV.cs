/// <summary>
/// String table ids of the login and network messages.
/// </summary>
public enum WORDCSV
{
    MAIN_RELOGIN_GO = 2007,                     // retry connecting, with the retry count
    LOBBY_CLIENT_ERRORMSG_NETWORKERROR = 2008,  // network error, with the error text
}
