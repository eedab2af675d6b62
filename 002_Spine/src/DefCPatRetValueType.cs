/// <summary>
/// Holds the return value that means going back to the lobby.
/// </summary>
public class DefCPatRetValueType
{
	public const int BACK_TO_LOBBY = 1;
}
