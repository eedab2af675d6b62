
/// <summary>
/// 刮刮樂遊戲刮開方式
/// </summary>
class DefScratchType
{
    /// <summary>
    /// 比大小，中獎可得輪次對應符號上的中獎金額
    /// </summary>
    public const int MATCH_AND_WIN = 1;

    /// <summary>
    /// 幸運符號，刮中指定名稱機會累加中獎金額
    /// </summary>
    public const int LUCKY_SYMBOL = 2;

    /// <summary>
    /// 兩兩結對，可得輪次對應符號上的中獎金額
    /// </summary>
    public const int PAIRING = 3;

    /// <summary>
    /// 井字遊戲，連成線即可獲得中獎金額
    /// </summary>
    public const int TIC_TAC_TOE = 4;

    /// <summary>
    /// 賞大獎，中獎可得該欄符號上的中獎金額
    /// </summary>
    public const int LARGER_NUMBER_WINS = 5;

    /// <summary>
    /// 亂數倍率，決定乘數
    /// </summary>
    public const int MULTIPLIER = 6;

    /// <summary>
    /// Values 7 to 10 have no description here; the numbers are exchanged with the server.
    /// </summary>
    public const int COMOLEX = 7;

    public const int MULTIPLIER_AND_MATCH = 8;

    public const int POKER = 9;

    public const int SPORTS_GALA = 10;
};

/// <summary>
/// 刮刮樂遊戲版面類型
/// </summary>
class DefScratchLayoutType
{
    /// <summary>
    /// 單行，垂直列出所有輪
    /// </summary>
    public const int NORMAL = 0;

    /// <summary>
    /// 單行，橫向晉級列出所有輪
    /// </summary>
    public const int TOURNAMENT = 1;

    /// <summary>
    /// 多行，矩陣排列所有輪
    /// </summary>
    public const int FULL = 2;
};

/// <summary>
/// define investment type
/// </summary>
class DefInvestmentType
{
    /// <summary>
    /// Values 1 and 2 are not defined in this class.
    /// </summary>
    public const int MONEY_REBOUND_WEEK = 3;
    public const int MONEY_REBOUND_DAILY = 4;
};
