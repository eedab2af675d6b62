/// <summary>
/// 象棋麻將遊戲用變數表
/// </summary>
class DefXiangqiMJ
{
    /// <summary>
    /// 系統限制玩家最低餘額_1為總下注額的20倍
    /// </summary>
    public const int SAFE_MONEY_TOTALBET_RATIO_1 = 20;

    /// <summary>
    /// 系統限制玩家最低餘額數量_1
    /// </summary>
    public const int SAFE_MONEY_1 = 2000000;

    /// <summary>
    /// 系統限制玩家最低餘額_2為總下注額的50倍
    /// </summary>
    public const int SAFE_MONEY_TOTALBET_RATIO_2 = 50;

    /// <summary>
    /// 系統限制玩家最低餘額數量_2
    /// </summary>
    public const int SAFE_MONEY_2 = 10000000;

    /// <summary>
    /// 最低要求建議檔位下標語之轉輪次數
    /// </summary>
    public const int BET_SUGGEST_SPIN_TIMES = 500;
}
