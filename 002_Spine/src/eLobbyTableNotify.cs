/// <summary>
/// LobbyTableSubject codes of the in-game tournament bar.
/// </summary>
public enum eLobbyTableNotify
{
	NOTIFY_PROGRESS_GAME = LobbyTableSubject.NotifyKind_Progress,
	NOTIFY_LOCK_GAME = LobbyTableSubject.NotifyKind_SetTableVisible,
	NOTIFY_WEB_FINISH = 4513,
	FAST_GAME_UPDATE = 4514,
	NIU_GAME_UPDATE = 4515,
}
