/// <summary>
/// Lobby table notice for buying coins; it is a literal code, not a subject alias.
/// </summary>
public class DefLobbyTableNotify
{
	public const int BUY_COIN = 4526;
}
