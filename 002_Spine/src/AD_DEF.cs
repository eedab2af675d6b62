/// <summary>
/// AD用Type定義
/// </summary>
class AD_DEF
{
    /// <summary>
    /// 沒有連結
    /// </summary>
    public const int AD_TYPE_NONE               = 0;

    /// <summary>
    /// 新遊戲
    /// </summary>
    public const int AD_TYPE_NEW_SLOT           = 1;

    /// <summary>
    /// 新活動
    /// </summary>
    public const int AD_TYPE_NEW_ACTIVITY       = 2;

    /// <summary>
    /// 錦標賽
    /// </summary>
    public const int AD_TYPE_TO_TOURNAMENT      = 3;

    /// <summary>
    /// 儲值畫面
    /// </summary>
    public const int AD_TYPE_TO_IN_APP_PURCHASE = 4;

    /// <summary>
    /// 開啟特定網頁
    /// </summary>
    public const int AD_TYPE_TO_URL             = 5;
};
