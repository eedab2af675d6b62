/// <summary>
/// Kinds of the daily login activity packet: rewards by day (with or without the wheel) or the wheel carnival.
/// </summary>
public enum DailyLoginType
{
	BY_DAY = 1,
	BY_DAY_DIRECT = 2,
	WHEEL_CARNIVAL = 3,
}
