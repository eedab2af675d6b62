/// <summary>
/// Client actions of the activity events (55 the daily bank).
/// </summary>
public enum CAction
{
	POP_DAILY_BANKROLL = 55,
	POP_BIGGER_WIN_COLLECT = 186,
	BOSSFIGHT_ACTIVITY_OPEN = 187,
}
