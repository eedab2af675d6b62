/// <summary>
/// Bingo table pages and music, and the Super Eight wager actions (DefSlot.SLOTS_ACT_TYPE_*).
/// </summary>
public class DefGame
{
    public const int SLOT_74_ACT_KEY_ENTER_WAGER = DefSlot.SLOTS_ACT_TYPE_ENTER_WAGER;
    public const int SLOT_74_ACT_KEY_SELECT_WAGER = DefSlot.SLOTS_ACT_TYPE_SELECT_WAGER;
    public const int SLOT_74_ACT_KEY_COLLECT_WAGER_BANK = DefSlot.SLOTS_ACT_TYPE_COLLECT_WAGER_BANK;

    // cWinType of a wager result after SUPER8_WAGER_RESULT_LOSE, _WIN and _DRAW: the bank is full.
    public const int WAGER_FULLNESS = 3;

    public const int SLOT_TYPE_JACKPOT = DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT;
    public const int SLOT_TYPE_MEGA_WIN = DefSlot.SLOTS_SPECIAL_EVENT_MEGA_WIN;

    public enum BingoStatus
    {
        MENU = 0,
        MATCHING = 1,
        SHOW_RESULT = 2,
    }

    public enum GameSubType
    {
        BINGO = DefGameID.BINGO,
    }

    public enum MusicIndex
    {
        BINGO_TABLE_BGM = 3,
    }
}
