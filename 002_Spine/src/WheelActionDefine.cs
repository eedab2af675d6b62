/// <summary>
/// 轉輪 行動定義
/// </summary>
class WheelActionDefine
{
    /// <summary>
    /// 無
    /// </summary>
    public const int WA_NONE                = -1;
    /// <summary>
    /// 請求轉輪資料
    /// </summary>
    public const int WA_GET_INFO            = 0;
    /// <summary>
    /// 請求轉輪結果
    /// </summary>
    public const int WA_REQUEST_WHEEL_RESULT = 1;
    /// <summary>
    /// 請求領取獎勵
    /// </summary>
    public const int WA_GET_REWARD          = 2;
    /// <summary>
    /// 確認轉輪是否可用
    /// </summary>
    public const int WA_CHECK_ENABLE        = 3;
    /// <summary>
    /// 取得付錢轉盤的圖示名稱
    /// </summary>
    public const int WA_GET_PAY_ITEM        = 4;
    /// <summary>
    /// 轉輪升級（狂歡轉輪）
    /// </summary>
    public const int WA_UPGRADE             = 5;
};
