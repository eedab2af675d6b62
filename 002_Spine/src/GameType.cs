/// <summary>
/// Game ids of the table messages and of the nine-square reconnect data.
/// </summary>
public class GameType
{
    public const int Baccarat = 104;
    public const int Bingo = DefGameID.BINGO;

    public enum MachineID
    {
        NINESQUARE = DefGameID.NINESQUARE,
        NINESQUARE_KYLIN = DefGameID.SHERLOCK,
    }
}
