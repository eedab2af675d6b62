/*
 * Fixed values for the boss fight activity. They cover a slot id that only refreshes config,
 * limits on hearts, news and rank rows, keys for general state entries, and in-game display
 * states. All are compile-time constants, so any assembly using them must be rebuilt after a
 * change.
 */
using UnityEngine;

/// <summary>
/// BOSS血戰
/// </summary>
class DefBossFight
{
    #region 常態固定用ID
    /// <summary>
    /// BOSS血戰下載 Slot(不是真的遊戲XML，只是用來刷新Config檔。)
    /// </summary>
    public const int BOSS_ACTIVITY_XML_SLOT_ID = -1;
    #endregion

    #region 常態參數

    /// <summary>
    /// 心心數量
    /// </summary>
    public const int MAX_HP_HEART_NUM       = 8;
    
    /// <summary>
    /// 獎勵新聞顯示則數
    /// </summary>
    public const int MAX_REWARD_NEWS_NUM    = 3;

    /// <summary>
    /// 團隊新聞顯示則數
    /// </summary>
    public const int MAX_TEAM_NEWS_NUM      = 3;

	/// <summary>
	/// In-game news keeps up to 15 entries, apart from the three-entry reward and team news limits
	/// above.
	/// </summary>
	public const int MAX_INGAME_NEWS_NUM    = 15;

    /// <summary>
    /// 排行前三名
    /// </summary>
    public const int MAX_RANKS_NUM = 3;
    

    #endregion

    #region GeneralState鍵值
    /// <summary>
    /// General state keys run 0 to 7 with no gaps, so a new key would take 8 to stay unique.
    /// </summary>
    public const int BOSS_STATE				= 0;
    public const int BOSS_PLAYER_ATTACK     = 1;
    public const int BOSS_HEART				= 2;
    public const int BOSS_TEAM_NEWS			= 3;
    public const int BOSS_TEAM_REWARD_NEWS	= 4;
    public const int BOSS_REWARD            = 5;
    public const int BOSS_PLAYER_RANK       = 6;
    public const int BOSS_SETTING           = 7;
    #endregion

    #region 遊戲中顯示狀態
    /// <summary>
    /// Display states start at 1, so 0 matches none of them.
    /// </summary>
    public const int BOSS_STATE_NOTICE      = 1;
    public const int BOSS_STATE_ALIVE       = 2;
    public const int BOSS_STATE_DIED        = 3;
    public const int BOSS_STATE_LEAVE       = 4;
    #endregion
}
