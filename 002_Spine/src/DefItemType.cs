class DefItemType
{
    /// <summary>
    /// 提供道具卡／好友  
    /// </summary>
    public const int ItemTypeMoney = 1;
    /// <summary>
    /// Item types start at 1; ItemTypeExp is the next value after money.
    /// </summary>
    public const int ItemTypeExp = 2;
}
