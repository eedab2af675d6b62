/// <summary>
/// Game state notices of the classic machines, sent through GameStateSubject and numbered after
/// GameStateSubject's own kinds.
/// </summary>
public class GSID
{
    public const int START_SETTLE = 1500;
    public const int UNLOCK = 1501;
    public const int AUTO_SPIN_START = 1502;
    public const int UNLOCK_TO_IDLE = 1503;
    public const int FREE_GAME_START = 1504;
    public const int FREE_GAME_END = 1505;
    public const int WheelBonus_Start = 1506;
    public const int WheelBonus_Normal_End = 1507;
    public const int WheelBonus_Super_End = 1508;
    public const int JP_RANDOM = 1509;
}
