/// <summary>
/// Share types take only the odd values 1, 3 and 5; -1 is the default.
/// </summary>
class DefShareType
{
    /// <summary>
    /// 預設值
    /// </summary>
    public const int SHARE_TYPE_DEFAULT                = -1;

    /// <summary>
    /// 大三元
    /// </summary>
    public const int SHARE_TYPE_BIGWIN                 = 1;

    /// <summary>
    /// 大四喜
    /// </summary>
    public const int SHARE_TYPE_MEGAWIN                = 3;

    /// <summary>
    /// JACKPOT
    /// </summary>
    public const int SHARE_TYPE_JACKPOT                = 5;
}
