/// <summary>
/// Pages, states, YES/NO modes, start types and request kinds each count from 0, so a bare value
/// only means something inside its own group. NUMBERS_OF_CARD fixes four cards per round.
/// </summary>
class DefBingo
{
    /// <summary>
    /// 每次遊戲卡片張數
    /// </summary>
    public const int NUMBERS_OF_CARD = 4;

    /// <summary>
    /// 頁數 - 選卡
    /// </summary>
    public const int PAGE_SELECTION = 0;

    /// <summary>
    /// 頁數 - 遊戲
    /// </summary>
    public const int PAGE_MATCH = 1;

    /// <summary>
    /// 頁數 - 結果
    /// </summary>
    public const int PAGE_RESULT = 2;

    /// <summary>
    /// 頁數 - 商店
    /// </summary>
    public const int PAGE_SHOP = 3;

    /// <summary>
    /// 頁數 - 等待開場
    /// </summary>
    public const int PAGE_STANDBY = 4;

    /// <summary>
    /// 狀態 - 未玩
    /// </summary>
    public const int STATE_NOT_OPEN = 0;

    /// <summary>
    /// 狀態 - 等待時間到
    /// </summary>
    public const int STATE_WAIT_FOR_TIME = 1;

    /// <summary>
    /// 狀態 - 等候選卡
    /// </summary>
    public const int STATE_WAIT_FOR_CARD = 2;

    /// <summary>
    /// 狀態 - 開局
    /// </summary>
    public const int STATE_GAME_START = 3;

    /// <summary>
    /// YES/NO 窗口 - 手動
    /// </summary>
    public const int MANUALLY = 0;

    /// <summary>
    /// YES/NO 窗口 - 自動
    /// </summary>
    public const int AUTOPLAY = 1;
    /// <summary>
    /// YES/NO 窗口 - 永遠自動
    /// </summary>
    public const int ALAWYS_AUTO = 2;
    /// <summary>
    /// YES/NO 窗口 - 累積自動到遊戲結束
    /// </summary>
    public const int ROBOT_PLAY = 3;

    /// <summary>
    /// 遊戲開局 - 免費
    /// </summary>
    public const int NO_ITEMGAME = 0;

    /// <summary>
    /// 遊戲開局 - 付費
    /// </summary>
    public const int HAVE_ITEMGAME = 1;

    public const int JP_NUMBERS = 5;

    /// <summary>
    /// Request kinds 0 and 1 overlap the page and state values above; read them only as request
    /// codes.
    /// </summary>
    public const int BINGO_REQ_INFO = 0;
    public const int BINGO_REQ_LOBBY_INFO = 1;

    public const int BINGO_REQ_ITEM_INDEX = 0;

    //連線得到次數 大中小jp
    public const int BINGO_LINE_CONTENTS = 5;

    public const int BINGO_PRIZE_TOTAL = 200;
}
