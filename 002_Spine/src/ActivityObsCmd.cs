/// <summary>
/// ActivitySubject codes of the daily rank window.
/// </summary>
public class ActivityObsCmd
{
	public const int DAILY_RANK_OPEN = ActivitySubject.NotifyKind_OpenDailyRank;
	public const int DAILY_RANK_RESULT = ActivitySubject.NotifyKind_UpdateData;
	public const int DAILY_RANK_LIST = ActivitySubject.NotifyKind_UpdateDailyRankRewardList;
}
