/// <summary>
/// Slot game states and game state notices (int values, used with casts as enum members would be).
/// The states from GAME_START to REFRESH_AUTO are sent added to GameStateSubject.CHANGE_GAMESTATE,
/// giving the numbers the candy planet menu handles as literals (1000 a new game, the idle machine,
/// 1001 .. 1005, 1007 .. 1009, 1093, 1094, 1113); the others are GameStateSubject notify kinds of
/// their own. A seat's new score (seat id, win) is
/// the spin-finish notice 999 that cs_slot_manager sends at the same point.
/// </summary>
public class GameState
{
    public const int GAME_START = 1;
    public const int CHANGE_LINE = 2;
    public const int GAME_BETTING = 3;
    public const int FREESPIN_ENTERING = 4;
    public const int FREESPIN_LEAVE = 5;
    public const int FREESPIN_START = 6;
    public const int FREESPIN_ADD = 114;
    public const int GAME_FREESPIN_LIMIT = 8;
    public const int GAME_BETTING_LIMIT = 9;
    public const int MACHINE_ERROR = 10;
    public const int FREESPIN_TOTAL_WIN = 94;
    public const int REFRESH_AUTO = 95;

    public const int UPDATE_STATE_SCORE = GameStateSubject.NotifyKind_SpinFinish;
    public const int GameStatePolarisSeatUpdateChips = GameStateSubject.NotifyKind_SpinFinish;
    /// <summary>All reels of a seat have stopped.</summary>
    public const int SLOT_END_ALL_STATE = 3000;
    public const int GameStateStopslotPlane = SLOT_END_ALL_STATE;
    /// <summary>(seat id, slot id, true) when another seat's VIP show starts, false when it ends.</summary>
    public const int PLAY_VIP_SUB_ACTION = 3001;

    /// <summary>
    /// Mahjong bingo notices the menu listens to; the first four are the numbers
    /// cs_mjbingo_manager sends (1117 the win, 1118 a reward, 1119 the round ended, 1120 a spin
    /// started).
    /// </summary>
    public enum NOTIFY_KIND
    {
        GAME_DOTWEEN_COMPLETE = 1117,
        GAME_GETREWARD = 1118,
        GAME_IDLE = 1119,
        GAME_PLAYER_CTRL_GETREWARD = 1120,
        GAME_JACKPOT_COMPETE = 1121,
        AUTO_GAMBLE = 1122,
        AUTO_GAMBLE_NUMBER = 1123,
        AUTO_SELECT_CARD = 1124,
        GAME_FREEGAME_RESULT = 1125,
    }
}
