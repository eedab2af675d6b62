/// <summary>
/// 捕魚機遊戲通用變數表
/// </summary>
class DefFishHunter
{
    /// <summary>
    /// 子踞+RESEED流水號上限
    /// </summary>
    public const int MAX_SERIAL_NUMBER = 100000;

    /// <summary>
    /// 最大座位數量
    /// </summary>
    public const int MAX_SEAT_NUM = 4;

    /// <summary>
    /// 系統限制玩家最低餘額為總下注額的200倍
    /// </summary>
    public const int SAFE_MONEY_TOTALBET_RATIO = 200;

    /// <summary>
    /// 贏注顯示時間
    /// </summary>
    public const float WIN_SHOW_TIME = 1.7f;

    /// <summary>
    /// BOSS的FISHID
    /// </summary>
    public const int FISHID_GOLD_DRAGON = 17;
    /// <summary>
    /// The remaining boss fish ids skip 22, so the range 17 to 24 cannot be walked by count.
    /// </summary>
    public const int FISHID_WTR_WHEEL_CRAB = 18;
    public const int FISHID_WTR_CHEST_CRAB = 19;
    public const int FISHID_JACKPOT_TURTLE = 20;
    public const int FISHID_CORSAIR = 21;
    public const int FISHID_RP_WHEEL_CRAB = 23;
    public const int FISHID_RP_CHEST_CRAB = 24;

    /// <summary>
    /// 標題ID
    /// </summary>
    public const int TITLE_ID_FISHKING = 1;
    /// <summary>
    /// Title ids run 1 to 5 with no gaps, continuing from TITLE_ID_FISHKING.
    /// </summary>
    public const int TITLE_ID_LUCKYFISH = 2;
    public const int TITLE_ID_BIGWIN = 3;
    public const int TITLE_ID_MEGAWIN = 4;
    public const int TITLE_ID_JP = 5;
    

    /// <summary>
    /// 技能
    /// </summary>
    public const int SKILL_LOCK = 1;
    /// <summary>
    /// Skill ids share names with effect ids but not numbers: SKILL_LOCK is 1 while EFFECT_LOCK is
    /// 3, so one cannot stand in for the other.
    /// </summary>
    public const int SKILL_FROZEN = 2;
    public const int SKILL_BERSERK = 3;

    /// <summary>
    /// Effect ids run 1 to 8 in a numbering of their own.
    /// </summary>
    public const int EFFECT_SHOOT = 1;
    public const int EFFECT_CATCH = 2;
    public const int EFFECT_LOCK = 3;
    public const int EFFECT_FROZEN = 4;
    public const int EFFECT_BERSERK = 5;  
    public const int EFFECT_FISHTIDE = 6;
    public const int EFFECT_BOSSTRAIL = 7;
    public const int EFFECT_CHEER= 8;
}
