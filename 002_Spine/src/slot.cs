/// <summary>
/// Slot machine sub-commands written after the game id in the game control packet; the values are
/// ProtocolSlotsSend's for the same requests.
/// </summary>
public class slot
{
    public enum protocol
    {
        SLOT_ACTION = ProtocolSlotsSend.GAMECMD_SLOTS_ACTION,
        SLOT_SPIN = ProtocolSlotsSend.GAMECMD_SLOTS_SPIN,
        SLOT_BONUSGAME_COLLECTCREDITS = ProtocolSlotsSend.GAMECMD_SLOTS_BONUS_GAME_COLLECT,
        SLOT_BONUSGAME_QUIT = ProtocolSlotsSend.GAMECMD_SLOTS_BONUS_GAME_LEAVE,
        SLOT_BONUSGAME_PLAYINFO = ProtocolSlotsSend.GAMECMD_SLOTS_BONUS_GAME_INFO,
        SLOT_RACING_STOP_COLUMN = ProtocolSlotsSend.GAMECMD_NINESQUARE_STOP_COLUMN,
        SLOT_SPINEX = ProtocolSlotsSend.GAMECMD_SLOTS_SPIN_FAST,
        SLOT_SPINEX_FINISH = ProtocolSlotsSend.GAMECMD_SLOTS_SELECT_FREE_SPIN,
    }
}
