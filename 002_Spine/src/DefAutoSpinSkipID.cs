/// <summary>
/// Reasons an auto spin stops or is skipped, running 1 to 19 with no gaps; no value is 0.
/// TYPE_FREE_SPIN_END_AUTO is for free spins that end on their own, while TYPE_FREE_SPIN_END is for
/// free spins that are skipped.
/// </summary>
class DefAutoSpinSkipID
{
    /// <summary>
    /// 大三元
    /// </summary>
    public const int TYPE_BIG_WIN = 1;

    /// <summary>
    /// 大四喜
    /// </summary>
    public const int TYPE_MEGA_WIN = 2;

    /// <summary>
    /// Jackpot
    /// </summary>
    public const int TYPE_JACKPOT = 3;

    /// <summary>
    /// 免費旋轉結束
    /// </summary>
    public const int TYPE_FREE_SPIN_END = 4;

    /// <summary>
    /// Fever旋轉結束
    /// </summary>
    public const int TYPE_FEVER_SPIN_END = 5;

    /// <summary>
    /// Bouns等待點擊
    /// </summary>
    public const int TYPE_BOUNSGAME_WAIT_PLAY = 6;

    /// <summary>
    /// Bouns等待結束
    /// </summary>
    public const int TYPE_BOUNSGAME_WAIT_END = 7;

    /// <summary>
    /// 遊戲中的在線奬勵
    /// </summary>
    public const int TYPE_SKIP_MENU_IN_GAME = 8;

    /// <summary>
    /// 玩家升級
    /// </summary>
    public const int TYPE_LEVEL_UP = 9;

    /// <summary>
    /// 五間賓果遊戲中的在線奬勵
    /// </summary>
    public const int TYPE_SKIP_MENU_IN_GAME_5PK = 10;

    /// <summary>
    /// 刮刮奬表演
    /// </summary>
    public const int TYPE_SCRATCH_PRIZE = 11;

    /// <summary>
    /// 彩池
    /// </summary>
    public const int TYPE_WAGER = 12;

    /// <summary>
    /// 跳過彩池結果(目前動畫停在彩池結果)
    /// </summary>
    public const int TYPE_SKIP_WAGER_MENU = 13;

    /// <summary>
    /// 大豐收獎勵(自動展示完碼表)
    /// </summary>
    public const int TYPE_GRAND_WIN = 14;

    /// <summary>
    /// 小豐收獎勵(自動展示完碼表)
    /// </summary>
    public const int TYPE_MINOR_WIN = 15;

    /// <summary>
    /// 麻將賓果獎徽
    /// </summary>
    public const int TYPE_MJBINGO_PRIZE = 16;

    /// <summary>
    /// 中豐收獎勵(自動展示完碼表)
    /// </summary>
    public const int TYPE_MAJOR_WIN = 17;

    /// <summary>
    /// 象棋麻將遊戲中的在線奬勵
    /// </summary>
    public const int TYPE_XIANGQIMJ_WIN = 18;

    /// <summary>
    /// 超夯Video free完全自動結束不是skip
    /// </summary> 
    public const int TYPE_FREE_SPIN_END_AUTO = 19;
}
