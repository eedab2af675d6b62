/// <summary>
/// 獎勵類型清單
/// </summary>
class REWARD_TYPE
{

    /// <summary>
    /// 無獎勵明細
    /// </summary>
    public const int NONE = 0;
    /// <summary>
    /// 現金獎勵
    /// </summary>
    public const int COIN = 1;
    /// <summary>
    /// EXP
    /// </summary>
    public const int EXP_ONLY = 2;
    /// <summary>
    /// 3倍籌碼
    /// </summary>
    public const int TIMES = 3;
    /// <summary>
    /// 雙倍EXP
    /// </summary>
    public const int EXP_DOUBLE = 4;
    /// <summary>
    /// 道具卡
    /// </summary>
    public const int ITEMCARD = 5;
    /// <summary>
    /// 掃雷卡
    /// </summary>
    public const int OVERALLCARD = 6;
    /// <summary>
    /// 刮刮奬
    /// </summary>
    public const int SCRATCH = 7;
    /// <summary>
    /// 釋放財神神廟卡
    /// </summary>
    public const int RESERVOIRCARD = 8;
    /// <summary>
    /// 大額獎勵(原本的現金額度 x10000)
    /// </summary>
    public const int BIG_COIN = 9;
    /// <summary>
    /// 轉輪升級
    /// </summary>
    public const int UPGRADE = 10;

    /// <summary>
    /// 大額獎勵，乘上10000
    /// </summary>
    public const int BIG_COIN_MUL       = 10000;
    /// <summary>
    /// 大額獎勵，限制換算後不得超過的值，超過要捨去
    /// ps 限制為20000000000，亦即最大整數值20000000000000倍
    /// </summary>
    public const ulong BIG_COIN_MAX     = 20000000000;
};
