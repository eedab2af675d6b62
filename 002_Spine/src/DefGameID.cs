/// <summary>
/// Game ID of various Mini-Games
/// </summary>
class DefGameID
{
    // Other names of the game ids below, as cs_main.GetGameControl and the join code use them.
    public const int SLOT_LIANGSHAN = SLOT;
    public const int SLOT_SANGOKU = MATCH3;
    public const int SLOT_WIZARD = PAYLINEMAG;
    public const int SLOT_MYSTERY = MATCH4;
    public const int SLOT_FRUITY = GAMEID_PROB_SLOT;
    public const int SLOT_MARIO = SMALLMARIO;
    public const int SLOT_ANIMAL = NINESQUARE;
    public const int BLACK_JACK = BLACKJACK;
    public const int F5_POKER = FIVEPOKER;
    public const int SLOT_PACHISLOT = PACHISLOT;
    public const int SLOT_CLASSIC = CLASSIC;
    public const int SLOT_HORSE = MONOPOLY;
    public const int MJ_BINGO = MJBINGO;
    public const int SLOT_CANDYPLANET = CLUSTER;

    /// <summary>
    /// Lobby Game ID.
    /// </summary>
    public const int LOBBY = 0;

    /// <summary>
    /// Slot Game ID.
    /// </summary>
    public const int SLOT = 3;

    /// <summary>
    /// BlackJack Game ID.
    /// </summary>
    public const int BLACKJACK = 4;

    /// <summary>
    /// Roulette Game ID.
    /// </summary>
    public const int ROULETTE = 5;

    /// <summary>
    /// 小瑪莉
    /// </summary>
    public const int SMALLMARIO = 7;

    /// <summary>
    /// Values 1, 2 and 6 are left unassigned here; the numbers are shared with the server, so a new
    /// game should take an unused value instead of renumbering.
    /// </summary>
    public const int NINESQUARE = 8;

    public const int FIVEPOKER = 9;

    public const int MATCH3 = 10;

    public const int BINGO = 11;

    public const int PACHISLOT = 12;

    public const int PAYLINEMAG = 13;

    public const int CLASSIC = 14;

    public const int SCRATCH = 15;

    public const int HORSERACING = 16;

    public const int MATCH4 = 17;

    public const int MONOPOLY = 18;

    public const int SHERLOCK = 19;

    public const int MJBINGO = 20;

    public const int FISHHUNTER = 21;

    //玩家台服遊戲的部分
    public const int XIANGQIMJ = 22;

    //FISHHUNTER2 
    public const int FISHHUNTER2 = 23;

    /// <summary>
    /// CLUSTER and GAMEID_PROB_SLOT continue the run after FISHHUNTER2; after 25 the next assigned
    /// value is LOTTERY at 63.
    /// </summary>
    public const int CLUSTER = 24;
    public const int GAMEID_PROB_SLOT = 25;

    //彩卷
    public const int LOTTERY = 63;
};

/// <summary>
/// Slot配置檔到多台slot的id
/// </summary>
class DefSlotXmlMachineType
{
    /// <summary>
    /// Value for Video slots.
    /// 輪軸配置檔
    /// </summary>
    public const int VIDEO = 1;

    /// <summary>
    /// Value for Classic slots.
    /// </summary>
    public const int CLASS = 2;

    /// <summary>
    /// Value for Super Mario slots.
    /// </summary>
    public const int MARIO = 3;

    /// <summary>
    /// Value for NineSquare slot.
    /// </summary>
    public const int NINESQUARE = 4;

    /// <summary>
    /// Value for Match3 slot.
    /// </summary>
    public const int MATCH3 = 5;

    /// <summary>
    /// Value for Pachi-slot.
    /// </summary>
    public const int PACHISLOT = 6;

    /// <summary>
    /// Value for Pay-line mag slots.
    /// </summary>
    public const int PAYLINEMAG = 7;

    /// <summary>
    /// Value for Medusa slots.
    /// </summary>
    public const int MEDUSA = 8;

    /// <summary>
    /// Value for Match4 slot.
    /// </summary>
    public const int MATCH4 = 9;

    /// <summary>
    /// Numbering skips 10, 12, 14, 17, 20 to 22, 25, 27 and 28; a new machine type should not reuse
    /// a value that the config files might already hold.
    /// </summary>
    public const int DIAMONDCLASS = 11;

    public const int SUPEREIGHT = 13;

    public const int SHERLOCK = 15;

    public const int PANDA = 16;

    public const int HUGA = 18;

    public const int WYVERNEYES = 19;

    public const int CUPIDCLASSIC = 23;

    public const int GOLDENPIG = 24;

    public const int CABARETGIRL = 26;

    public const int CRAZYFARM = 29;

    public const int GOLDCLASSIC = 30;

    public const int CANDYPLANET = 31;

    public const int MOTORCLASSIC = 32;

    public const int ANGELHEART = 33;

	/// <summary>
	/// PROBLINE and PROBWAY are the newest values; a new entry belongs after 35.
	/// </summary>
	public const int PROBLINE = 34;

	public const int PROBWAY = 35;
};

/// <summary>
/// 大廳程序handle的值
/// </summary>
class DefProcID
{
    /// <summary>
    /// Lobby function handler.
    /// </summary>
    public const uint PROC_MAIN_LOBBY = 5;

    /// <summary>
    /// Lobby for Slots handler.
    /// </summary>
    public const uint PROC_LOBBY_SLOTS = 10;

    /// <summary>
    /// Game function handler of slots.
    /// </summary>
    public const uint PROC_GAME_SLOTS = 15;
    /// <summary>
    /// The handler values are not contiguous, so code should compare against these constants rather
    /// than test ranges.
    /// </summary>
    public const uint PROC_TEACH_SLOTS = 23;

    public const uint PROC_SIMPLE_NEWCHAR = 31;
};
