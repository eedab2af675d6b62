/// <summary>
/// ActivitySubject and BossFightSubject codes of the activity events. The big-win collect's scratch card (its
/// goal and values) starts the scratch game (Go); its paid prize shows the reward page (Collect).
/// </summary>
public enum UpdateResourceMsg
{
	BIGWIN_COLLECT = ActivitySubject.NotifyKind_Open,
	COINBANK_LIMIT = ActivitySubject.NotifyKind_Open,
	COLLECT_BONUS = ActivitySubject.NotifyKind_Go,
	COLLECT_COMPLETE = ActivitySubject.NotifyKind_Collect,
	COINBANK_LIMIT_COMPLETE = ActivitySubject.NotifyKind_CollectComplete,
	ACTIVITY_LEAVE = ActivitySubject.NotifyKind_leave,
	CLOSE_COINBANK_LIMIT = ActivitySubject.NotifyKind_leave,
	WND_OPEN = BossFightSubject.NotifyKind_LobbyOpenUI,
	WND_CLOSE = BossFightSubject.NotifyKind_LobbyCloseUI,
}
