/// <summary>
/// 輪盤狀態定義
/// </summary>
class WheelStateDefine
{
    /// <summary>
    /// 免費轉輪
    /// </summary>
    public const int FREE_READY_TO_SPIN     = 0;
    /// <summary>
    /// 免費領獎
    /// </summary>
    public const int FREE_READY_TO_GET_REWARD = 1;
    /// <summary>
    /// 付錢---發卡
    /// </summary>
    public const int PAY_READY_TO_SPIN      = 2;
    /// <summary>
    /// 付錢---領獎
    /// </summary>
    public const int PAY_READY_TO_GET_REWARD   = 3;
    /// <summary>
    /// (只給狂歡轉輪使用的)付錢---轉輪已完成，但尚未領取回饋
    /// </summary>
    public const int PAY_FINISH_SPIN_REWARD = 4;
};
