using System.Collections.Generic;

/// <summary>
/// Games outside the slot halls, keyed by their bet id (the PATCH_DATA_INDEX_* numbers of GameConfig).
/// The names are the theme names that GameTableDatas.CreateOtherData knows and the prefixes of their plate assets.
/// </summary>
class DefOtherGame
{
    public const int BINGO = GameConfig.PATCH_DATA_INDEX_BINGO;

    // Roulette and blackjack tables a player can be shown (lock levels 0 .. OPEN_TABLE-1).
    public const int OPEN_TABLE = 1;

    public static readonly Dictionary<int, string> OTHER_GAME_NAME = new Dictionary<int, string>()
    {
        { GameConfig.PATCH_DATA_INDEX_ROULETTE, "roulette" },
        { GameConfig.PATCH_DATA_INDEX_BLACKJACK, "blackjack" },
        { GameConfig.PATCH_DATA_INDEX_5PK, "fivepoker" },
        { GameConfig.PATCH_DATA_INDEX_LOTTERY, "lot" },
        { GameConfig.PATCH_DATA_INDEX_BINGO, "bingo" },
        { GameConfig.PATCH_DATA_INDEX_SCRATCH, "scratch" },
        { GameConfig.PATCH_DATA_INDEX_HORSERACING, "realhorseracing" },
        { GameConfig.PATCH_DATA_INDEX_MONOPOLY, "monopoly" },
        { GameConfig.PATCH_DATA_INDEX_MJBINGO, "mjbingo" },
        { GameConfig.PATCH_DATA_INDEX_FISHHUNTER, "fishhunter" },
        { GameConfig.PATCH_DATA_INDEX_XIANGQIMJ, "xiangqimj" },
        { GameConfig.PATCH_DATA_INDEX_FISHHUNTER2, "fishhunter2" },
    };

    public static readonly Dictionary<string, int> NameToId = new Dictionary<string, int>();

    // Other games this client opens, by bet id.
    public static readonly List<int> OPEN_MACHINE = new List<int>(OTHER_GAME_NAME.Keys);

    static DefOtherGame()
    {
        foreach (KeyValuePair<int, string> pair in OTHER_GAME_NAME)
            NameToId[pair.Value] = pair.Key;
    }
}
