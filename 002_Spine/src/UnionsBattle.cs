/// <summary>
/// Union battle numbers: the two modes of a season and the team colours (1 red .. 5 purple, the
/// values the rank panel draws).
/// </summary>
public class UnionsBattle
{
    public const int Battle_Mode = 1;
    public const int League_Mode = 2;

    public enum Colo
    {
        COLO_RED = 1,
        COLO_YELLOW = 2,
        COLO_BLUE = 3,
        COLO_GREEN = 4,
        COLO_PURPLE = 5,
    }
}
