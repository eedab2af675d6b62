/// <summary>
/// Client action of the tournament requests.
/// </summary>
public enum GAME_ID
{
	TOURNAMENT = 184,
}
