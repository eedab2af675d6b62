/// <summary>
/// 每日登入的獎勵類型清單
/// </summary>
class LoginBonusRewardType
{
    /// <summary>
    /// Login reward kinds start at 1. They are not REWARD_TYPE values: there 2 means EXP, while
    /// here 2 means an item card.
    /// </summary>
    public const int Money      = 1;    //現金
    public const int ItemCard   = 2;    //道具卡
    public const int Monopoly   = 3;    //大富翁刷地圖
    public const int Scratch    = 4;    //刮刮樂
    public const int MJBingo    = 5;    //麻將賓果卡
    public const int XiangqiMJ  = 6;    //象棋麻將

	//ComResObject可以是ItemCard或UIObject
    public const int ComResObject = 7;    //道具卡或是UI物件

    public const int AvaterFrame = 8;    //頭貼框
}
