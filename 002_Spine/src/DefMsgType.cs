/// <summary>
/// String table ids of the login screen's logout and no-connection messages.
/// </summary>
public class DefMsgType
{
	public const int LOGGED_OUT = 2014;
	public const int NO_CONNECTION = 2015;
}
