/// <summary>
/// States of a boss fight session.
/// </summary>
public class BossData
{
    public enum State
    {
        NONE = 0,
        START = 1,
        FIGHT = 2,
        END = 3,
    }
}
