/// <summary>
/// Setting of one fish hunter game: name, icon, level and VIP needed, tournament link, rule page
/// and the bet from which a win counts as big.
/// </summary>
public class cs_fishhunter_data_xml
{
    private int _id;
    private string _name;
    private int _icon_id;
    private int _level;
    private int _vip;
    private int _tournament_switch;     // 1 when the game takes part in tournaments
    private int _tournament_id;
    private int _rule_page;
    private int _big_win;

    public cs_fishhunter_data_xml(int id, string name, int icon_id, int level, int vip, int tournament_switch, int tournament_id, int rule_page, int big_win)
    {
        _id = id;
        _name = name;
        _icon_id = icon_id;
        _level = level;
        _vip = vip;
        _tournament_switch = tournament_switch;
        _tournament_id = tournament_id;
        _rule_page = rule_page;
        _big_win = big_win;
    }

    public int getId { get { return _id; } }
    public int getLevel { get { return _level; } }
    public int getVIP { get { return _vip; } }
    public int getIsTournament { get { return _tournament_switch; } }
    public int getRulePage { get { return _rule_page; } }
    public int getBigWin { get { return _big_win; } }
}
