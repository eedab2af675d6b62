/// <summary>
/// ActivitySubject codes of the daily rank window.
/// </summary>
public class ActivityObsCmd
{
	public const int DAILY_RANK_OPEN = 4502;
	public const int DAILY_RANK_RESULT = 4503;
	public const int DAILY_RANK_LIST = 4504;
}
