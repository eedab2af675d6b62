/// <summary>
/// Lobby page notices that the table entries send through LobbyTableSubject; the values are the
/// LobbyTableSubject kinds the lobby page handles.
/// </summary>
public class LobbyTableScript
{
    public enum PageNoticeCode
    {
        MainMenu_EnterTable = LobbyTableSubject.NotifyKind_GoLobby2,
        MainMenu_EnterBingo = LobbyTableSubject.NotifyKind_BingoInfo,
        MainMenu_EnterSlots = LobbyTableSubject.NotifyKind_Slot,
        MainMenu_EnterFH2 = LobbyTableSubject.NotifyKind_GoLobbyFH2,
    }
}
