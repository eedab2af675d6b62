/// <summary>
/// Declared uint, so passing it where an int code is expected needs a cast.
/// </summary>
public class LOBBY_TABLE_Notify
{
	public const uint LOBBY_CHANGE_TABLE_TYPE = 4527;
}
