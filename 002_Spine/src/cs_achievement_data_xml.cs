/// <summary>
/// Holds one achievement definition: identity, grouping and sort keys, names, a rule type with ten
/// integer rule parameters, rewards, flags and a description, all behind read-only getters. The
/// constructor fills everything except the rule parameters, which come from a separate
/// initRuleParam call that has to happen before getRuleParam is used. Two integer flags become
/// booleans on the way in, while the close flag stays an integer.
/// </summary>
public class cs_achievement_data_xml
{
    private int _id;
    private int _icon;

    private int _main_type;
    private string _subtype;
    private int _ach_level;

    private int _sort_id;
    private int _sort_id_tutorial;
    private string _full_name;
    private string _name;

    private int _rule_type;
    /// <summary>
    /// Filled only by initRuleParam, not by the constructor, and null until that call.
    /// </summary>
    private int[] _rule_param;

    private string _reward_crown;
    private int _reward_money;
    private int _reward_exp;
    private int _reward_item_id;
    private int _reward_item_count;
    private int _ach_points;

    private bool _is_special;
    private bool _is_hide;
    private int _is_close;

    private string _description;
    private int _ach_ctrl_type;
    /// <summary>
    /// Starts as the empty string, and the constructor does not set it.
    /// </summary>
    private string _hint_text = string.Empty;

    public cs_achievement_data_xml(int id,
        int icon,
        int main_type,
        string subtype,
        int ach_level,
        int sort_id,
        int sort_id_tutorial,
        string full_name,
        string name,
        int rule_type,
        string reward_crown,
        int reward_money,
        int reward_exp,
        int reward_item_id,
        int reward_item_count,
        int ach_points,
        int is_special,
        int is_hide,
        int is_close,
        string description,
        int ach_ctrl_type)
    {
        _id = id;
        _icon = icon;

        _main_type = main_type;
        _subtype = subtype;
        _ach_level = ach_level;
        _sort_id = sort_id;
        _sort_id_tutorial = sort_id_tutorial;
        _full_name = full_name;
        _name = name;

        _rule_type = rule_type;
        _reward_crown = reward_crown;
        _reward_money = reward_money;
        _reward_exp = reward_exp;
        _reward_item_id = reward_item_id;
        _reward_item_count = reward_item_count;
        _ach_points = ach_points;

        // Only the value 1 counts as true, so 0, 2 and -1 all give false. The close flag below
        // keeps its raw integer.
        _is_special = is_special == 1;
        _is_hide = is_hide == 1;
        _is_close = is_close;

        _description = description;
        _ach_ctrl_type = ach_ctrl_type;
    }

    public int getID { get { return _id; } }
    public int getIcon { get { return _icon; } }

    public int getMainType { get { return _main_type; } }
    public string getSubType { get { return _subtype; } }
    public int getAchLevel { get { return _ach_level; } }

    public int getSortID { get { return _sort_id; } }
    public int getSortIDTutorial { get { return _sort_id_tutorial; } }
    public string getFullName { get { return _full_name; } }
    public string getName { get { return _name; } }
    public string getHintText { get { return _hint_text; } }

    public int getRuleType { get { return _rule_type; } }
    /// <summary>
    /// An index below the array length returns the stored value, and anything from 10 up returns 0.
    /// Example: after initRuleParam, getRuleParam(0) gives p1 and getRuleParam(10) gives 0.
    /// </summary>
    public int getRuleParam(int index) { if (index < _rule_param.Length) { return _rule_param[index]; } return 0; }

    public string getRewardCrown { get { return _reward_crown; } }

    public int getRewardMoney { get { return _reward_money; } }
    public int getRewardExp { get { return _reward_exp; } }
    public int getRewardItemID { get { return _reward_item_id; } }
    public int getRewardItemCount { get { return _reward_item_count; } }
    public int getAchPoints { get { return _ach_points; } }

    public bool getIsSpecial { get { return _is_special; } }
    public bool getIsHide { get { return _is_hide; } }
    public int getIsClose { get { return _is_close; } }

    public string getDescription { get { return _description; } }
    public int getAchCtrlType { get { return _ach_ctrl_type; } }

    /// <summary>
    /// Each call replaces the whole array with a fresh ten-slot array; p1 lands at index 0 and p10
    /// at index 9.
    /// </summary>
    public void initRuleParam(int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
    {
        _rule_param = new int[10];
        _rule_param[0] = p1;
        _rule_param[1] = p2;
        _rule_param[2] = p3;
        _rule_param[3] = p4;
        _rule_param[4] = p5;
        _rule_param[5] = p6;
        _rule_param[6] = p7;
        _rule_param[7] = p8;
        _rule_param[8] = p9;
        _rule_param[9] = p10;
    }
}
