/// <summary>
/// ActivitySubject and BossFightSubject codes of the activity events.
/// </summary>
public enum UpdateResourceMsg
{
	BIGWIN_COLLECT = ActivitySubject.NotifyKind_Open,
	COINBANK_LIMIT = ActivitySubject.NotifyKind_Open,
	COLLECT_BONUS = ActivitySubject.NotifyKind_Collect,
	COLLECT_COMPLETE = ActivitySubject.NotifyKind_CollectComplete,
	COINBANK_LIMIT_COMPLETE = ActivitySubject.NotifyKind_CollectComplete,
	ACTIVITY_LEAVE = ActivitySubject.NotifyKind_leave,
	CLOSE_COINBANK_LIMIT = ActivitySubject.NotifyKind_leave,
	WND_OPEN = BossFightSubject.NotifyKind_LobbyOpenUI,
	WND_CLOSE = BossFightSubject.NotifyKind_LobbyCloseUI,
}
