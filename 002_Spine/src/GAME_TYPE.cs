/// <summary>
/// Game types of the tournament tables.
/// </summary>
public enum GAME_TYPE
{
	GT_FISH_HUNTER_II = DefGameID.FISHHUNTER2,
}
