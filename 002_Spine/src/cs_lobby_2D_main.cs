/// <summary>
/// Lobby sections a game returns to, stored as the player's LastGameIndex (the lobby index of
/// roulette and of the horse bet hall).
/// </summary>
public class cs_lobby_2D_main
{
    public static class EnteyType
    {
        public const int Lobby2DMain = 10000;
        public const int HorseBetMain = 80000;
    }
}
