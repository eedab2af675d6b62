using System.Collections.Generic;

/// <summary>
/// 目前UJ, UJ_ID 皆可進入GameList, Fcts從OtherGame過來的
/// UJ, UJ_GLOBAL目前有標記的遊戲都並非是留下同一個遊戲, 只是換了名字, 要看STQA確認有無正確
/// </summary>
class DefPlatform
{
    /// <summary>
    /// Platform IDs. GAME_ID maps UJ game IDs to UJ_GLOBAL game IDs, e.g. UJ game 0 is game 54 on
    /// UJ_GLOBAL. An ID with no entry has no mapping.
    /// </summary>
    public const int UJ = 0;
    public const int UJ_ID = 1;
    public const int UJ_GLOBAL = 2;

    //以UJ當key, UJ_GLOBAL當value
    public static readonly Dictionary<int, int> GAME_ID = new Dictionary<int, int>
    {
        {0, 54}, //漁場捕魚2 漁場捕魚
        {1, 13}, //lucky ball連連看 3随机水果
        {2, 137}, //開心水果山 开心水果机(連線)
    };
}
