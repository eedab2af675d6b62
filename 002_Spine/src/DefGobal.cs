/// <summary>
/// Lobby pages the player returns to.
/// </summary>
public class DefGobal
{
    public enum TOTAL_LOBBY_INDEX
    {
        HORSE_RACING_UN_LOGIN = 1,
    }
}
