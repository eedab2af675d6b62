/// <summary>
/// UI language text id for the GM logout command.
/// </summary>
public class DefUILanText
{
	public const int GM_CMD_LOGOUT = 2016;
}
