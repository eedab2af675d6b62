/// <summary>
/// One lucky box level: the points and big wins needed, the bet limit, and six bonus prizes
/// (item type, amount and icon), indexed 0 to 5.
/// </summary>
public class cs_luckybox_data_xml
{
    private int _id;
    private int _name_id;
    private int _box_lv;
    private long _need_point;
    private int _big_win_count;
    private long _total_bet_limit;

    private int[] _bonus_type = new int[6];
    private long[] _bonus_count = new long[6];
    private string[] _bonus_icon = new string[6];

    public cs_luckybox_data_xml(int id, int name_id, int box_lv, long need_point, int big_win_count, long total_bet_limit)
    {
        _id = id;
        _name_id = name_id;
        _box_lv = box_lv;
        _need_point = need_point;
        _big_win_count = big_win_count;
        _total_bet_limit = total_bet_limit;
    }

    /// <summary>
    /// Sets the six bonus prizes in order, from item1/count1/icon1 to item6/count6/icon6.
    /// </summary>
    public void initParm(int type1, long count1, string icon1,
                         int type2, long count2, string icon2,
                         int type3, long count3, string icon3,
                         int type4, long count4, string icon4,
                         int type5, long count5, string icon5,
                         int type6, long count6, string icon6)
    {
        _bonus_type = new int[] { type1, type2, type3, type4, type5, type6 };
        _bonus_count = new long[] { count1, count2, count3, count4, count5, count6 };
        _bonus_icon = new string[] { icon1, icon2, icon3, icon4, icon5, icon6 };
    }

    public int getBoxLv { get { return _box_lv; } }
    public long getNeedPoint { get { return _need_point; } }
    public int getBigWinCount { get { return _big_win_count; } }
    public long getTotalBetLimit { get { return _total_bet_limit; } }

    public long getCount(int index)
    {
        return _bonus_count[index];
    }

    public string getIcon(int index)
    {
        return _bonus_icon[index];
    }
}
