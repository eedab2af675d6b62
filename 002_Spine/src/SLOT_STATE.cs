/// <summary>
/// States of the rich diva slot's changeState (1-10).
/// </summary>
public enum SLOT_STATE
{
	BIG_WIN = 2,
	JACKPOT = 3,
	OVERALL_PRIZE = 4,
	RICH_DIVA_FULL_BONUS = 6,
	RICH_DIVA_GOLDEN_BONUS = 7,
}
