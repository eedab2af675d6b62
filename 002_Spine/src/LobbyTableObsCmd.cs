/// <summary>
/// Lobby table notices (LobbyTableSubject notify kinds) of the daily rank page: a game's bundle
/// finished loading, the loading ended, all table panels close, and the current scene goes to a
/// ball game.
/// </summary>
public class LobbyTableObsCmd
{
    public const int LOAD_SUCCESS = 1040;
    public const int LOAD_END = 1041;
    public const int CLOSE_ALL_TABLE_PANEL = 1042;
    public const int CUR_SCENE_GO_TO_BALL_GAME = 1043;
}
