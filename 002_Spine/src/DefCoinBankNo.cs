/// <summary>
/// 存錢筒編號
/// </summary>
class DefCoinBankNo
{
    /// <summary>
    /// 正常的
    /// </summary>
    public const int NORMAL             = 0;

    /// <summary>
    /// 發財樹
    /// </summary>
    public const int FORTUNRTREE        = 1;

    /// <summary>
    /// 限量的
    /// </summary>
    public const int LIMITED            = 2;
};
