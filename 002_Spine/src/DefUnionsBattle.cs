/// <summary>
/// Union battle constants: team limits, three separate state sets, union colors, info modes, and
/// rank request types. The overall, day and time-attack state classes each start at 0 for waiting,
/// and their other numbers overlap, so a value only has meaning inside its own class. Colors 1 to 5
/// give one color to each of the TEAM_MAX five teams. The full single-union rank request types 2 to
/// 6 also give one value to each of the five unions.
/// </summary>
class DefUnionsBattleNo
{
    /// <summary>
    /// 最大隊伍數量
    /// </summary>
    public const int TEAM_MAX = 5;

    //看最佳名次有多少隊就到幾
    public const int TEAM_RANK_MAX = 6;
}
/// <summary>
/// Overall states run 0 to 3 in order: waiting, start, progress and end.
/// </summary>
class DefUnionsBattleState
{
    /// <summary>
    /// 等待狀態
    /// </summary>
    public const int UnionsBattleState_Wait = 0;
    
    /// <summary>
    /// 活動開始時
    /// </summary>
    public const int UnionsBattleState_Start = 1;
    
    /// <summary>
    /// 準備動畫表演啟動
    /// </summary>
    public const int UnionsBattleState_Progress = 2;
    
    /// <summary>
    /// 活動結束時
    /// </summary>
    public const int UnionsBattleState_End = 3;
}
/// <summary>
/// Day states run 0 to 4. The same numbers mean other steps in the time-attack set, so values must
/// not be mixed between the two.
/// </summary>
class DefUnionsBattleStateDay
{
    /// <summary>
    /// 等待狀態
    /// </summary>
    public const int UnionsBattleState_Day_Wait = 0;
    /// <summary>
    /// 進入遊戲時確認DailyTime
    /// </summary>
    public const int UnionsBattleState_Day_CheckDailyTime = 1;

    /// <summary>
    /// 不跨區確認
    /// </summary>
    public const int UnionsBattleState_Day_DayStart = 2;
    /// <summary>
    /// 顯示分區
    /// </summary>
    public const int UnionsBattleState_Day_DayProgress = 3;
    /// <summary>
    /// 顯示分區存取
    /// </summary>
    public const int UnionsBattleState_Day_DayEnd = 4;
}
/// <summary>
/// Time-attack states also run 0 to 4 and start at 0 for waiting.
/// </summary>
class DefUnionsBattleStateTimeAttack
{
    /// <summary>
    /// 等待狀態
    /// </summary>
    public const int UnionsBattleState_TimeAttack_Wait = 0;
    /// <summary>
    /// BINGO時間時
    /// </summary>
    public const int UnionsBattleState_TimeAttack_TimeStart = 1;
    /// <summary>
    /// Bingo時間 自動在畫面第三行過輪判定
    /// </summary>
    public const int UnionsBattleState_TimeAttack_TimeScreenCheck = 2;
    /// <summary>
    /// 降到Bingo時間的分數倍數
    /// </summary>
    public const int UnionsBattleState_TimeAttack_TimeProgress = 3;
    /// <summary>
    /// Bingo 結束時
    /// </summary>
    public const int UnionsBattleState_TimeAttack_TimeEnd = 4;
}
class DefUnionsBattleStateColor
{
    /// <summary>
    /// Colors start at 1, so 0 matches no union color.
    /// </summary>
    public const int UNIONS_BATTLE_UNION_COLOR_RED = 1;
    public const int UNIONS_BATTLE_UNION_COLOR_YELLOW = 2;
    public const int UNIONS_BATTLE_UNION_COLOR_BLUE = 3;
    public const int UNIONS_BATTLE_UNION_COLOR_GREEN = 4;
    public const int UNIONS_BATTLE_UNION_COLOR_PURPLE = 5;
}
class DefUnionsBattleMode
{
    /// <summary>
    /// Info modes run 1 to 9 with no gaps, so a new mode would take 10.
    /// </summary>
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_STATE = 1;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_NUMBER = 2;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_COLOR = 3;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_PLAYER_UNION = 4;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_TIME_SESSION=5;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_TIME_DAILY =6;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_RESERVOIR = 7;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_MAX_SPIN = 8;
    public const int UNIONS_BATTLE_INFO_MODE_UNIONS_NEW_UNION = 9;
}
class DefUnionsBattleRankInfoMode
{
    /// <summary>
    /// Rank info modes: 1 reads the time session ranking and 2 the daily one.
    /// </summary>
    public const int UNIONS_BATTLE_GAME_TYPE_TIME = 1;
    public const int UNIONS_BATTLE_GAME_TYPE_DAILY = 2;
}
class DefUnionsBattleRankInfoDataType
{
    /// <summary>
    /// Union n takes n + 1 in its full rank request, so union 3 maps to 4 and union 5 maps to 6.
    /// </summary>
    public const int UNIONS_BATTLE_GET_LOBBY_RANK_BRIEF = 1;
    public const int UNIONS_BATTLE_GET_LOBBY_RANK_FULL_SINGLE_UNION_1 = 2;
    public const int UNIONS_BATTLE_GET_LOBBY_RANK_FULL_SINGLE_UNION_2 = 3;
    public const int UNIONS_BATTLE_GET_LOBBY_RANK_FULL_SINGLE_UNION_3 = 4;
    public const int UNIONS_BATTLE_GET_LOBBY_RANK_FULL_SINGLE_UNION_4 = 5;
    public const int UNIONS_BATTLE_GET_LOBBY_RANK_FULL_SINGLE_UNION_5 = 6;
}
