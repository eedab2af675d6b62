/// <summary>
/// Codes cs_main sends to the news, lobby table, daily login, wheel, quest and tournament subjects.
/// </summary>
public enum NotifyCode
{
	NEWS_NEW_NOTIFY = NewsSubject.NotifyKind_NewsNotice,
	RANK_MAIN_PLAYER_INFO = CommonSubject.NotifyKind_OnReturnRankInfo,
	LOBBY_TABLE_REFRSH_ONE = LobbyTableSubject.NotifyKind_SetTableVisible,
	LOBBY_TABLE_VIP_SET_VIP = 4412,
	DAILY_LOGIN_COUNT_DOWN = DailyLoginSubject.NotifyKind_SetTimer,
	DAILY_LOGIN_INFO = DailyLoginSubject.NotifyKind_SetInfo,
	UI_ACTIVITY_WHEELCARNIVAL_COUNT = WheelCarnivalObs.NotifyKind_UPDATE_COUNTDOWN_SEC,
	UI_ACTIVITY_WHEELCARNIVAL = WheelCarnivalSubject.NotifyKind_SetInfo,
	LOBBY_ACTIVITY_DAILYQUEST_COLLECT = 4413,
	DAILY_QUEST_COUNT_DOWN = DailyQuestSubject.NotifyKind_SetTimer,
	DAILY_QUEST_INFO = DailyQuestSubject.NotifyKind_SetInfo,
	DAILY_QUEST_UPDATE = DailyQuestSubject.NotifyKind_FreshInfo,
	PROTOCOL_SHARE_CONFIRM = CommonSubject.NotifyKind_ShareCoin,
	UPDATE_MAIN = TournamentSubject.NotifyKind_UpdateInfo,
	UPDATE_SELF = TournamentSubject.NotifyKind_UpdateSelf,
}
