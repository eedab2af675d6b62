/// <summary>
/// 最愛操作類型
/// </summary>
class PLAYER_FAVORITE_ACT
{
    /// <summary>
    /// 查詢
    /// </summary>
    public const int FAVORITE_TYPE_INQUIRY = 1;

    /// <summary>
    /// 勾選
    /// </summary>
    public const int FAVORITE_TYPE_ADD_DATA = 2;

    /// <summary>
    /// 取消勾選
    /// </summary>
    public const int FAVORITE_TYPE_DEL_DATA = 3;
};
