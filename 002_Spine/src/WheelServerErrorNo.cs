/// <summary>
/// 此檔負責中轉時，伺服器回傳的狀態碼資料
/// </summary>
class WheelServerErrorNo
{
    /// <summary>
    /// 無錯誤
    /// </summary>
    public const int EN_NONE                = 0;
    /// <summary>
    /// 狀態不對(例如，本來要回傳開獎結果，但卻是請求轉出卡/領獎的狀態)
    /// </summary>
    public const int EN_WRONG_STATE         = 1;
    /// <summary>
    /// 沒有找到Item/沒有足夠的數值
    /// </summary>
    public const int EN_NO_FOUND_ITEM_OR_NO_VALUE    = 2;
    /// <summary>
    /// 沒有轉輪時準備(可能是某個條件沒有達成)
    /// </summary>
    public const int EN_NOT_READY           = 3;
};
