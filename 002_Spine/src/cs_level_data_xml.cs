/// <summary>
/// One player level: experience (in units of 100), the time reward of the level, and up to four
/// games with the bet limit each one opens at this level.
/// </summary>
public class cs_level_data_xml
{
    private int _level;
    private double _exp;
    private int _time_reward;
    private int _point;

    /// <summary>
    /// Game ids opened at this level, game1 to game4; 0 means none.
    /// </summary>
    public readonly int[] game;

    /// <summary>
    /// The limit that goes with the game at the same index.
    /// </summary>
    public readonly int[] limit;

    public cs_level_data_xml(int level, double exp, int time_reward, int point,
        int game1, int limit1, int game2, int limit2, int game3, int limit3, int game4, int limit4)
    {
        _level = level;
        _exp = exp;
        _time_reward = time_reward;
        _point = point;
        game = new int[] { game1, game2, game3, game4 };
        limit = new int[] { limit1, limit2, limit3, limit4 };
    }

    public int getLevel { get { return _level; } }
    public double getExp { get { return _exp; } }
    /// <summary>
    /// The coins of the timed reward at this level; 0 means the level adds none.
    /// </summary>
    public int getReward { get { return _time_reward; } }
}
