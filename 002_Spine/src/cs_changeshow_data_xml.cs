/// <summary>
/// One disguise ("change show") row of a VIP slot: which theme it belongs to, how the reels are
/// disguised, and the fake and true symbols. Values are kept as the loader hands them over.
/// </summary>
public class cs_changeshow_data_xml
{
    private int _id;
    private int _theme_id;
    private int _show_type;
    private string _symbol_fake_1;      // type 1 and 3: comma-separated symbol list
    private int _symbol_true_1;
    private string _symbol_fake_2;
    private int _symbol_true_2;
    private string _symbol_fake_3;
    private int _symbol_true_3;
    private int _sp_symbol_row;         // the reel that spins with the special symbol
    private int _show_trigger_rate;     // gb_show_trigger_1: percent chance of the pre-spin show
    private string[] _show_param;       // m_param_1 .. m_param_5

    public cs_changeshow_data_xml(int id, int theme_id, int show_type,
        string symbol_fake_1, int symbol_true_1,
        string symbol_fake_2, int symbol_true_2,
        string symbol_fake_3, int symbol_true_3,
        int sp_symbol_row, int show_trigger_rate,
        string m_param_1, string m_param_2, string m_param_3, string m_param_4, string m_param_5)
    {
        _id = id;
        _theme_id = theme_id;
        _show_type = show_type;
        _symbol_fake_1 = symbol_fake_1;
        _symbol_true_1 = symbol_true_1;
        _symbol_fake_2 = symbol_fake_2;
        _symbol_true_2 = symbol_true_2;
        _symbol_fake_3 = symbol_fake_3;
        _symbol_true_3 = symbol_true_3;
        _sp_symbol_row = sp_symbol_row;
        _show_trigger_rate = show_trigger_rate;
        _show_param = new string[] { m_param_1, m_param_2, m_param_3, m_param_4, m_param_5 };
    }

    public int getId { get { return _id; } }
    public int getThemeID { get { return _theme_id; } }
    public int getShowType { get { return _show_type; } }
    public string getSymbolFake1 { get { return _symbol_fake_1; } }
    public string getSymbolFake2 { get { return _symbol_fake_2; } }
    public string getSymbolFake3 { get { return _symbol_fake_3; } }
    public int getSymbolTrue1 { get { return _symbol_true_1; } }
    public int getSymbolTrue2 { get { return _symbol_true_2; } }
    public int getSpSymbolRow { get { return _sp_symbol_row; } }
    public int getSubShowRate { get { return _show_trigger_rate; } }
    public string getShowParam1 { get { return _show_param[0]; } }
    public string getShowParam2 { get { return _show_param[1]; } }
    public string getShowParam3 { get { return _show_param[2]; } }
    public string getShowParam4 { get { return _show_param[3]; } }
    public string getShowParam5 { get { return _show_param[4]; } }
}
