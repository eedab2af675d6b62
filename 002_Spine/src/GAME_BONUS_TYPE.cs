/// <summary>
/// Bonus types; the first jackpot is 1, so 0 has no name.
/// </summary>
public enum GAME_BONUS_TYPE
{
	JACKPOT_1 = 1,
}
