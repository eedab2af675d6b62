/// <summary>
/// Activity numbers of the activity events.
/// </summary>
public class DefActivityID
{
	public const int ACTIVITY_TIMED_OFFER = 2;
	public const int ACTIVITY_COINBANK_LIMIT = 3;
	public const int ACTIVITY_TURNTABLE = 5;
	public const int ACTIVITY_SCRATCH = 4528;
	public const int ACTIVITY_WEEKLY_ICON = 4529;
}
