/// <summary>
/// 點選AD來源
/// </summary>
class ADClick
{
    /// <summary>
    /// 沒有來源
    /// </summary>
    public const int PLACE_NONE         = 0;
    /// <summary>
    /// AD按鍵
    /// </summary>
    public const int PLACE_AD           = 1;
    /// <summary>
    /// 側邊活動按鈕
    /// </summary>
    public const int PLACE_SIDE_BAR     = 2;
    /// <summary>
    /// Ingame AD按鍵
    /// </summary>
    public const int PLACE_INGAME       = 3;
    /// <summary>
    /// 公告訊息(走馬燈/最上排公告/聊天室公告)
    /// </summary>
    public const int PLACE_NOTICE       = 4;
}
