using System.Collections.Generic;

/// <summary>
/// Slot id lists of the select-table pages and the machine kinds.
/// </summary>
class DefSlotID
{
    // Placeholder ids of empty select-table buttons start here; real slot bet ids stay below it
    // and the other games (DefOtherGame, 10000 and up) above it.
    public const int UNKNOWN_NUMBER_PREFIX = 9000;

    // Bet ids from here on belong to the other games and have no slot row.
    public const int PROGRESSIVE_MAX_BET = GameConfig.PATCH_DATA_INDEX_ROULETTE;

    // Machines with a machine jackpot on the normal and the VIP select page.
    public static readonly int[] MACHINE_JP = new int[] { };
    public static readonly int[] VIP_MACHINE_JP = new int[] { };

    // Machines of the Mario select page (isMario2 is slot 72).
    public static readonly int[] MARIO2 = new int[] { 72 };

    public static readonly int[] MATCH4 = new int[] { };

    // Pachislot machines, which also download their movie.
    public static readonly int[] PS_MACHINE = new int[] { DefPachiSlotID.XIYU, DefPachiSlotID.PILI };

    // Machines drawn with change-sprite symbols.
    public static readonly int[] CSPRITE_MACHINE = new int[] { };

    public static readonly List<int> NS_MACHINE = new List<int>()
    {
        DefNineSquareSlotID.NS_FRUIT, DefNineSquareSlotID.NS_MAHJONG, DefNineSquareSlotID.NS_XIYOUJI,
        DefNineSquareSlotID.NS_PILI, DefNineSquareSlotID.NS_LUCKYDINER, DefNineSquareSlotID.SUPEREIGHT,
        DefNineSquareSlotID.NS_SHERLOCK, DefNineSquareSlotID.NS_PANDA, DefNineSquareSlotID.NS_GOLDENPIG,
        DefNineSquareSlotID.NS_MOONRABBIT, DefNineSquareSlotID.NS_CRAZYFARM, DefNineSquareSlotID.NS_CASINOTYCOON,
        DefNineSquareSlotID.NS_THIRTEENBIRDS,
    };

    // Slots whose bonus game is fetched as a separate bundle in the other languages.
    public static readonly List<int> MULTI_LANG_BONUSGAME = new List<int>();

    // Filled from the server's table list (cs_main.NewsRanksTablesTournament.cs).
    public static readonly List<int> SERVER_OPEN_MACHINE = new List<int>();
    public static readonly List<int> SERVER_OPEN_VIP_MACHINE = new List<int>();
}
