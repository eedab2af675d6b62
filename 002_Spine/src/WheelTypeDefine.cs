/// <summary>
/// 轉輪種類定義
/// </summary>
class WheelTypeDefine
{
    /// <summary>
    /// 無活動
    /// </summary>
    public const int WT_NONE         = 0;

    /// <summary>
    /// 每日登入
    /// </summary>
    public const int WT_DAY_LOGIN    = 1;

    /// <summary>
    /// 好友回歸
    /// </summary>
    public const int WT_VETERAN      = 2;

    /// <summary>
    /// 狂歡轉輪
    /// </summary>
    public const int WT_CARNIVAL     = 3;

    /// <summary>
    /// One past the last wheel type, so it counts four types including WT_NONE.
    /// </summary>
    public const int WT_MAX          = 4;
};
