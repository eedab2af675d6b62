/// <summary>
/// LobbyTableSubject codes under the names of the top bar.
/// </summary>
public enum LobbyTebleSubject
{
	ENTER_SLOT = LobbyTableSubject.NotifyKind_Slot,
	ENTER_BJ = LobbyTableSubject.NotifyKind_GoOtherGame,
	ENTER_KENO = LobbyTableSubject.NotifyKind_BingoLobbyInfo,
	ENTER_FRUIT = LobbyTableSubject.NotifyKind_GoLobbyMnpl,
	ENTER_LOTTERY = LobbyTableSubject.NotifyKind_LotteryInfo,
	ENTER_SCRATCH = LobbyTableSubject.NotifyKind_ScratchInfo,
	ENTER_FISH = LobbyTableSubject.NotifyKind_GoLobbyFH2,
	END_IN_LOBBY = LobbyTableSubject.NotifyKind_BackLobby1,
}
