/// <summary>
/// Notifications of the table select screens: the monopoly game id, its rules popup
/// (PaytableCreateSubject) and the lobby table notices that open or close the screen.
/// </summary>
public class cs_ngui_obs_subject
{
    public const int MNPL_TABLE = DefGameID.MONOPOLY;
    public const int POP_TABLE_RULE = PaytableCreateSubject.NotifyKind_PCMonopoly;
    public const int SELECT_TABLE_LOBBY = LobbyTableSubject.NotifyKind_GoLobbyMnpl;
    public const int TABLE_BACK_LOBBY = LobbyTableSubject.NotifyKind_BackLobby1;
    public const int POP_TABLE_RULE_BACK = LobbyTableSubject.NotifyKind_GoOtherGame;
    public const int POP_TABLE_RULE_MENU = 1051;
}
