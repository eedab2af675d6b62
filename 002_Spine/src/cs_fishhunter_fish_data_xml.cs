/// <summary>
/// One fish kind of the fish hunter: speed, draw order, where it is born, whether it turns with
/// its path, size, boss life and its bet and win range.
/// </summary>
public class cs_fishhunter_fish_data_xml
{
    private int _id;
    private int _name_id;
    private int _speed;
    private int _order;
    private string _born_direction;     // "0" means any side
    private int _rotate;
    private int _fish_size;
    private int _boss_min_life;         // above 0 for a boss fish
    private int _bet;
    private int _min_win;
    private int _max_win;

    public cs_fishhunter_fish_data_xml(int id, int name_id, int speed, int order, string born_direction, int rotate,
        int fish_size, int boss_min_life, int bet, int min_win, int max_win)
    {
        _id = id;
        _name_id = name_id;
        _speed = speed;
        _order = order;
        _born_direction = born_direction;
        _rotate = rotate;
        _fish_size = fish_size;
        _boss_min_life = boss_min_life;
        _bet = bet;
        _min_win = min_win;
        _max_win = max_win;
    }

    public int getId { get { return _id; } }
    public int getSpeed { get { return _speed; } }
    public int getOrder { get { return _order; } }
    public string getBornDirection { get { return _born_direction; } }
    /// <summary>
    /// True when the fish turns along its path (any positive rotate value).
    /// </summary>
    public bool getRotate { get { return _rotate > 0; } }
    public int getFishSize { get { return _fish_size; } }
    public int getBossMinLife { get { return _boss_min_life; } }
    public int getBet { get { return _bet; } }
    public int getMaxWin { get { return _max_win; } }
}
