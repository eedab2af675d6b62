/// <summary>
/// LobbyTableSubject codes of the slot and Mario select tables.
/// </summary>
public enum SELECT_TABLE_OBS_TYPE
{
	/// <summary>
	/// Members take the values of LobbyTableSubject notify kinds or LobbyTableObs codes, so a
	/// switch on either type sees the same numbers.
	/// </summary>
	ON_LOADING = LobbyTableSubject.NotifyKind_Progress,
	ON_FORCE_UPDATE_FINISH = LobbyTableSubject.NotifyKind_DownloadFailed,
	UNLOCK_GAME_SLOT_BY_LEVEL = LobbyTableSubject.NotifyKind_SetLuck,
	ON_SHOW_TABLE = LobbyTableSubject.NotifyKind_SetTableVisible,
	ON_HIDE_TABLE = LobbyTableSubject.NotifyKind_SetTableComingSoon,
	/// <summary>
	/// The four area and top-bar members reuse LobbyTableObs codes rather than subject notify
	/// kinds.
	/// </summary>
	SHOW_AREA = LobbyTableObs.HIDE_GAMEAREA_INTRODUCE,
	SHOW_FAVORITE = LobbyTableObs.SHOW_GAMEAREA_INTRODUCE,
	HIDE_AREA = LobbyTableObs.HIDE_DEPOSIT,
	HIDE_TOP_AREA_BY_CARDS = LobbyTableObs.SHOW_SPECIAL_CARD,
	HIDE_TOP_AREA_BY_POKER_HELP = LobbyTableObs.HideTopBar,
	GET_FAVORITE_INFO = LobbyTableSubject.NotifyKind_SetFavorite,
	ON_JP = LobbyTableSubject.NotifyKind_MachineJP,
}
