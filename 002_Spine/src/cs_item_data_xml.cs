/// <summary>
/// One item row (only the silver and gold coin types are loaded). The loader passes 0 for the
/// columns the file does not carry.
/// </summary>
public class cs_item_data_xml
{
    private int _id;
    private int _icon;
    private int _amount;
    private int _valid_time;
    private string _name;
    private int _type;              // 300 silver coin, 301 gold coin
    private int _sub_type;
    private int _param1;            // string id of the gift text
    private int _param2;            // gift money kind
    private int _param3;
    private int _unlock_level;
    private int _log_level;
    private string _comment;

    public cs_item_data_xml(int id, int icon, int amount, int valid_time, string name, int type, int sub_type,
        int param1, int param2, int param3, int unlock_level, int log_level, string comment)
    {
        _id = id;
        _icon = icon;
        _amount = amount;
        _valid_time = valid_time;
        _name = name;
        _type = type;
        _sub_type = sub_type;
        _param1 = param1;
        _param2 = param2;
        _param3 = param3;
        _unlock_level = unlock_level;
        _log_level = log_level;
        _comment = comment;
    }

    public int getID { get { return _id; } }
    public int getIcon { get { return _icon; } }
    public string getName { get { return _name; } }
    public int getType { get { return _type; } }
    public int getParam1 { get { return _param1; } }
    public int getParam2 { get { return _param2; } }
    public int getUnlockLevel { get { return _unlock_level; } }
}
