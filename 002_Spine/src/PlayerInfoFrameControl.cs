/// <summary>
/// Where a player info request came from; the first item of PLAYER_INFO_CALLBACK.
/// </summary>
public class PlayerInfoFrameControl
{
    public enum Type
    {
        FromLobby,
    }
}
