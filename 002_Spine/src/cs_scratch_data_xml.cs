/// <summary>
/// Holds one read-only row of settings for a scratch entry, fixed by the constructor and exposed
/// through get-only properties. The constructor takes eighteen positional values and copies each
/// into its own field with no conversion or checks, so zero, negative or null values pass straight
/// through. The theme name and play parameter stay raw strings, and any parsing is left to callers.
/// The tournament and team-battle flags are plain integers, so callers decide which values count as
/// on.
/// </summary>
public class cs_scratch_data_xml
{
    private int _id;
    private int _action;
    private int _sp_state;
    private int _order;
    private string _str_theme_name;
    private int _name_id;
    private int _play_type;
    private string _str_play_para;
    private int _area_num;
    private int _area_obj_type;
    private int _level;
    private int _vipLevel;  //vip等級
    private int _cumulation_num;
    private int _present_num;
    private int _layout_type;
    private int _is_tournament;             //是否有比賽
    private int _is_unionsbattle;           //是否有比團比賽
    private int _tournament_type;           //比賽類型 1：金幣, 2：vip點數, 3：鑽石

    public cs_scratch_data_xml(
        int id, int action, int sp_state, int order,
        string str_theme_name, int name_id, int play_type, string str_play_para,
        int area_num, int area_obj_type,
        int level,
        int vip_level,
        int cumulation_num, int present_num, int layout_type,
        int is_tournament, int is_unionsbattle, int tournament_type)
    {
        _id = id;
        _action = action;
        _sp_state = sp_state;
        _order = order;

        _str_theme_name = str_theme_name;
        _name_id = name_id;

        _play_type = play_type;
        _str_play_para = str_play_para;

        _area_obj_type = area_obj_type;

        _level = level;
        this._vipLevel = vip_level;

        _area_num = area_num;
        _cumulation_num = cumulation_num;
        _present_num = present_num;
        _layout_type = layout_type;
        _is_tournament = is_tournament;
        _is_unionsbattle = is_unionsbattle;
        _tournament_type = tournament_type;
    }
    public int getId { get { return _id; } }
    public int getAction { get { return _action; } }
    public int getSpState { get { return _sp_state; } }
    public int getOrder { get { return _order; } }
    public string getThemeName { get { return _str_theme_name; } }
    public int getNameId { get { return _name_id; } }
    public int getPlayType { get { return _play_type; } }
    public string getPlayPara { get { return _str_play_para; } }
    public int getAreaNum { get { return _area_num; } }
    public int getAreaObjType { get { return _area_obj_type; } }
    public int getLevel { get { return _level; } }
    public int getVipLevel { get { return this._vipLevel; } }
    public int getCumulationNum { get { return _cumulation_num; } }
    public int getPresentNum { get { return _present_num; } }
    public int getLayoutType { get { return _layout_type; } }
    public int getIsTournament { get { return this._is_tournament; } }
    public int getIsUnionsBattle { get { return this._is_unionsbattle; } }
    public int getTournamentType { get { return this._tournament_type; } }
}
