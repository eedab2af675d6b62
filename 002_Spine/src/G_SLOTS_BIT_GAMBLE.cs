/// <summary>
/// Super Eight extra flags: 7 the first auto-skip hint was seen, 11 the auto wager count.
/// </summary>
public enum G_SLOTS_BIT_GAMBLE
{
	SWITCH = 7,
	COUNT = 11,
}
