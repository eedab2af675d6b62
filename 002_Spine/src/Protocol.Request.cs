/// <summary>
/// Request codes of the slot menu and the login bonus: the gamble slot action, the bet value the
/// menu reports as a net-return game state (GameStateSubject.NET_RETURN | BET), and the client
/// action that claims a login bonus reward.
/// </summary>
public class Protocol
{
    public const int GAMBLE = 16;
    public const int BET = 17;
    public const uint CS_ACT_REQ_LOGIN_BONUS_GET = 175;
}
