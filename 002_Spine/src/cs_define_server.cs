/// <summary>
/// Server definitions of the classic machines: seat count, the game control response ids (those
/// of ProtocolSlotsRecv), the require event types (0 to FUNC_REQUIRE_TYPE_NUM - 1) and the action
/// types the client sends.
/// </summary>
public class cs_define_server
{
    public const int GAME_MAX_PLAYER_COUNT = 5;
    public const int SEAT_NOT_EXISTENT = -1;

    public const int FUNC_JOINGAMERESPONSE = ProtocolSlotsRecv.GAMEPRT_SLOTS_JOIN_GAME_RESPONSE;
    public const int FUNC_REQUIRE = ProtocolSlotsRecv.GAMEPRT_SLOTS_REQUIRE;
    public const int FUNC_DO_MACHINE_SPIN = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN;
    public const int FUNC_DO_MACHINE_FREE_SPIN = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN;
    public const int FUNC_DO_MACHINE_BONUSGAME = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_BONUS_GAME;
    public const int FUNC_DO_MACHINE_IDLE = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE;
    public const int FUNC_DO_MACHINE_GAMBLEDECISION = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE_DECISION;
    public const int FUNC_DO_MACHINE_ENTER_GAMBLE = ProtocolSlotsRecv.GMAEPRT_SLOTS_MACHINE_ENTER_GAMBLE;
    public const int FUNC_DO_MACHINE_GAMBLE = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE;
    public const int FUNC_DO_MACHINE_COLLECT_GAMBLEBANK = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COLLECT_GAMBLE_BANK;
    public const int FUNC_DO_MACHINE_FREE_SPIN_END = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN_END;
    public const int FUNC_UPDATE_JACKPOT_COINS = ProtocolSlotsRecv.GAMEPRT_SLOTS_UPDATE_JACKPOT_COINS;
    public const int FUNC_DO_MACHINE_FASTSPIN = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN_FAST;
    public const int FUNC_DO_MACHINE_FREE_FASTSPIN = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN_FAST;
    public const int FUNC_DO_SHOW_MACHINEJPINFO = ProtocolSlotsRecv.GAMEPRT_SLOTS_UPDATE_MACHINEJP_COINS;

    public const int FUNC_REQUIRE_TYPE_SITDOWN = 0;
    public const int FUNC_REQUIRE_TYPE_STANDUP = 1;
    public const int FUNC_REQUIRE_TYPE_BONUSGAME_END = 2;
    public const int FUNC_REQUIRE_TYPE_BUYPLAYBET_RESPONSE = 3;
    public const int FUNC_REQUIRE_TYPE_BUYPLAYMUL_UPDATE = 4;
    public const int FUNC_REQUIRE_TYPE_NUM = 5;

    /// <summary>
    /// Slot action types; sitting down is 2 as in the nine-square RequestCode.
    /// </summary>
    public const int REQUEST_TYPE_SITDOWN = 2;
    public const int REQUEST_TYPE_GO_HALL = 9;
}
