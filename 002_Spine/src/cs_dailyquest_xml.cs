/// <summary>
/// One daily quest: its block (kind of quest), the game it belongs to, list texts and icon, the
/// reward type and value, and four parameters (arg1, arg2, arg3 and arg6 of the row).
/// </summary>
public class cs_dailyquest_xml
{
    private int _id;
    private int _block;
    private string _game_id;            // game name, e.g. "FishHunter"
    private int _list_title_id;
    private int _list_content_id;
    private int _icon_id;
    private int _reward_type;           // 5 is an item card, whose id is the value
    private int _value;
    private int _fix_theme_id;
    private long[] _param = new long[4];

    public cs_dailyquest_xml(int id, int block, string game_id, int list_title_id, int list_content_id, int icon_id,
        int reward_type, int value, int fix_theme_id)
    {
        _id = id;
        _block = block;
        _game_id = game_id;
        _list_title_id = list_title_id;
        _list_content_id = list_content_id;
        _icon_id = icon_id;
        _reward_type = reward_type;
        _value = value;
        _fix_theme_id = fix_theme_id;
    }

    public void initParam(long param0, long param1, long param2, long param3)
    {
        _param = new long[] { param0, param1, param2, param3 };
    }

    /// <summary>
    /// Parameter 0 to 3, in the order initParam received them.
    /// </summary>
    public long getParam(int index)
    {
        return _param[index];
    }

    public int getID { get { return _id; } }
    public int getBlock { get { return _block; } }
    public string GetGame_ID { get { return _game_id; } }
    public int getList_Title_ID { get { return _list_title_id; } }
    public int getList_Content_ID { get { return _list_content_id; } }
    public int getIcon_ID { get { return _icon_id; } }
    public int getReward_Type { get { return _reward_type; } }
    public int getValue { get { return _value; } }
}
