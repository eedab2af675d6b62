/*
 * Holds one slot machine's settings plus display data parsed from its paytable and amount strings.
 * The constructor fixes the plain integer and name fields. The four init methods fill the array
 * fields and the maximum win multiplier only when they are called. Until then, the string getters
 * answer "Null", the int-array getters return null and getMaxWinDouble returns 0. Parsing splits
 * on ':' and ',' and throws on non-numeric text wherever numbers are expected.
 */
using System;
using UnityEngine;

public class cs_slots_data_xml  {
	private int _id;                //id
	private string _str_theme_name; //主題顯示名字
    private string _str_theme_name_tw; //主題顯示名字(台版)
    private int _machine_type;      //類型 0：一般版型， 1：多倍元素版型…
	private int _sp_state;          //特殊狀態 1=new
	private int _bet;               //賭注
	private int _level;             //關卡
	private int _symbol_type_num;   //slot機器圖標數量
	private int _reel_num;          //列數
    private int _row_num;           //總行數
	private int _max_bet_line;      //頂注數
    private int _copper_big_win_mul; //銅牌大赢倍數
    private int _silver_big_win_mul; //銀牌大赢倍數
    private string[] _pay_duble;    //賠付倍率
    private string[] _pay_combo_num;//賠付數量
    /// <summary>
    /// Not taken by the constructor. Only initPaytableInfo sets it, from the first number after the
    /// colon in the first paytable entry.
    /// </summary>
    private int _max_win_double;    //贏得最大的倍數
    private int _tournament_type;           //比賽類型 1：金幣, 2：vip點數, 3：鑽石
    private int _is_tournament;             //是否有比賽
    private int _is_vip;                    //是否為vip機台
    private int _vipLevel;                  // vip等級
    private int _order;                     //排序
    public int getScatterRule { get; private set; }    //散点触发规则（是否触发，随机免费数等）
    public int getBonusRule { get; private set; }      //bonus触发规则（是否触发，特殊规则等）
    private int _bonus_game_type;   //bonus游戏类型（与客户端所写类型对应）
    private string[] _amount_count; //一筆一筆資料（第X筆）
    private string[] _amount_pay;   //一筆一筆資料的內容（總金額的前3筆）
    private int _amount_pay1_show_num; //一筆一筆資料第一筆要顯示的內容（要顯示前面幾筆的內容）
    private int[] _early_play_symbol;//需要先演Symbol的列表（ex:1,2,3）
    private int[] _symbol_list;      //要附加播放的Symbol列表（ex:1,2,3）
    private int _delay_playpayout_time;  //延遲所有贏分跑分時間
    private int _is_unionsbattle_ui;
	
	/// <summary>
	/// Arguments are positional and many neighbouring ones are ints, so their order must match the
	/// call sites. is_big is reduced to a bool, and the other values are stored unchanged.
	/// </summary>
	public cs_slots_data_xml(
        int id, string str_theme_name, string str_theme_name_tw,
        int machine_type,
		int sp_state, int bet,int order, int level, int symbol_type_num,
        int reel_num, int row_num, int max_bet_line,
        int copper_big_win_mul, int silver_big_win_mul,
        int tournament_type, int is_tournament,
        int is_vip, int vipLevel,
        int bonus_game_type,
        int scatterRule, int bonusRule,
        int amount_pay1_show_num,
        int delay_playpayout_time, int is_unionsbattle_ui,int is_big) {
		this._id = id;
        this._level = level;

        this._machine_type = machine_type;
        this._sp_state = sp_state;
        this._order = order;
        this._bet = bet;
		this._str_theme_name = str_theme_name;
        this._str_theme_name_tw = str_theme_name_tw;

        this._symbol_type_num = symbol_type_num;
        this._reel_num = reel_num;
        this._row_num = row_num;
        this._max_bet_line = max_bet_line;
        this._copper_big_win_mul = copper_big_win_mul;
        this._silver_big_win_mul = silver_big_win_mul;

        this._tournament_type = tournament_type;
        this._is_tournament = is_tournament;
        this._is_vip = is_vip;
        this._vipLevel = vipLevel;

        this._bonus_game_type = bonus_game_type;
        this.getScatterRule = scatterRule;
        this.getBonusRule = bonusRule;

        this._amount_pay1_show_num = amount_pay1_show_num;

        this._delay_playpayout_time = delay_playpayout_time;
        this._is_unionsbattle_ui = is_unionsbattle_ui;
        // Any value above zero counts as big; zero and negative values do not.
        IsBig = is_big > 0;
	}
	public int getID { get { return _id; } }
	public string getThemeName { get { return _str_theme_name; } }
    public string getThemeNameTW { get { return _str_theme_name_tw; } }
    public int getMachineType { get { return this._machine_type; } }
	public int getSpState { get { return this._sp_state; } }
	public int getBet { get { return this._bet; } }
	public int getLevel { get { return this._level; } }
	public int getSymbolTypeNum { get { return this._symbol_type_num; } }
	public int getReelNum { get { return this._reel_num; } }
    public int getRowNum { get { return this._row_num; } }
	public int getMaxBetLine { get { return this._max_bet_line; } }
    public int getCopperBigWinMul { get { return this._copper_big_win_mul; } }
    public int getSilverBigWinMul { get { return this._silver_big_win_mul; } }
    public int getMaxWinDouble { get { return this._max_win_double; } }
    public int getTournamentType { get { return this._tournament_type; } }
    public int getIsTournament { get { return this._is_tournament; } }
    public int getIsVip { get { return this._is_vip; } }
    public int getVipLevel { get { return this._vipLevel; } }
    public int getOrder { get { return this._order; } }

    public int getBonusGameType { get { return this._bonus_game_type; } }

    /// <summary>
    /// Returns the literal text "Null" when the paytable was never parsed or the index is past the
    /// end. A negative index throws, and an entry skipped during parsing comes back as null, not
    /// "Null".
    /// </summary>
    public string getPayDouble(int index)
    {
        if (this._pay_duble == null)
        {
            return "Null";
        }
        if (index >= this._pay_duble.Length)
        {
            return "Null";
        }
        return this._pay_duble[index];
    }
    public string getPayComboNum(int index)
    {
        if (this._pay_combo_num == null)
        {
            return "Null";
        }
        if (index >= this._pay_combo_num.Length)
        {
            return "Null";
        }
        return this._pay_combo_num[index];
    }
    public string getAmountCount(int index)
    {
        if (this._amount_count == null)
        {
            return "Null";
        }
        if (index >= this._amount_count.Length)
        {
            return "Null";
        }
        return this._amount_count[index];
    }
    public string getAmountPay(int index)
    {
        if (this._amount_pay == null)
        {
            return "Null";
        }
        if (index >= this._amount_pay.Length)
        {
            return "Null";
        }
        return this._amount_pay[index];
    }

    public int getAmountPay1ShowNum { get { return this._amount_pay1_show_num; } }

    /// <summary>
    /// Returns the stored array itself, so a caller that writes to it changes what later callers
    /// see. Null means initEarlyPlaySymbolData has not yet received a non-empty string.
    /// </summary>
    public int[] getEarlyPlaySymbol()
    {
        if (this._early_play_symbol == null)
        {
            return null;
        }
        return this._early_play_symbol;
    }
    public int[] getSymbolList()
    {
        if (this._symbol_list == null)
        {
            return null;
        }
        return this._symbol_list;
    }

    public int getDelayPlayPayoutTime { get { return this._delay_playpayout_time; } }
    public int getIsUnionsBattleUI { get { return this._is_unionsbattle_ui; } }
    public bool IsBig { get; private set; }

    /// <summary>
    /// Builds two arrays the same length as info, one slot per entry of the form counts:pays.
    /// Example: a first entry of "3,4,5:10,20,50" gives combo text "3\n4\n5", pay text
    /// "-10\n-20\n-50" and a maximum win multiplier of 10.
    /// </summary>
    public void initPaytableInfo(string[] info)
    {
        this._pay_duble = new string[info.Length];
        this._pay_combo_num = new string[info.Length];
        for (int i = 0; i < info.Length; i++)
        {
            // Empty or null entries are skipped and leave their slot null in both arrays.
            if (string.IsNullOrEmpty(info[i]))
            {
                continue;
            }
            string[] _str_payArray = info[i].Split(':');
            // An entry without exactly one colon stops parsing here. That entry and every later
            // slot stay null, while earlier slots stay filled.
            if (_str_payArray.Length != 2)
            {
                return;
            }
            // Only the first entry sets the maximum win multiplier, so if that entry is empty the
            // value stays 0. A non-numeric first pay makes int.Parse throw.
            if (i == 0)
            {
                string[] tempStr = _str_payArray[1].Split(',');
                _max_win_double = int.Parse(tempStr[0]);
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("最大贏錢倍率 " + _max_win_double);
                }
            }
            // Commas become line breaks so each count or pay shows on its own line, and each pay
            // also gets a leading '-' character.
            this._pay_combo_num[i] = _str_payArray[0].Replace(",", "\n");
            this._pay_duble[i] = "-" + _str_payArray[1].Replace(",", "\n-");
        }
    }
    /// <summary>
    /// Splits "counts:pays" into two string arrays; for example, "1,2,3:100,200,300" gives counts
    /// {"1","2","3"} and pays {"100","200","300"}. Empty input, or input without exactly one colon,
    /// leaves both arrays unchanged, and the two lists need not be the same length.
    /// </summary>
    public void initAmountPayData(string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        string[] temp_amount = info.Split(':');
        if (temp_amount.Length != 2)
        {
            return;
        }

        string[] temp_str_count = temp_amount[0].Split(',');
        this._amount_count = new string[temp_str_count.Length];
        this._amount_count = temp_str_count;

        string[] temp_str_amount = temp_amount[1].Split(',');
        this._amount_pay = new string[temp_str_amount.Length];
        this._amount_pay = temp_str_amount;
    }

    /// <summary>
    /// Turns a comma list such as "1,2,3" into {1,2,3}. Any piece that is not a whole number,
    /// including the empty piece left by a trailing comma, makes Convert.ToInt32 throw
    /// FormatException. Empty or null input leaves the array as it was.
    /// </summary>
    public void initEarlyPlaySymbolData(string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        int[] temp_early_play_symbol = Array.ConvertAll<string, int>(info.Split(','), Convert.ToInt32);
        this._early_play_symbol = new int[temp_early_play_symbol.Length];
        this._early_play_symbol = temp_early_play_symbol;	
    }
    /// <summary>
    /// Parses the same way as initEarlyPlaySymbolData and fills the list returned by getSymbolList.
    /// </summary>
    public void initSymbolListData(string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        int[] temp_symbol_list = Array.ConvertAll<string, int>(info.Split(','), Convert.ToInt32);
        this._symbol_list = new int[temp_symbol_list.Length];
        this._symbol_list = temp_symbol_list;
    }
}
