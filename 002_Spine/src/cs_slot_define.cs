/// <summary>
/// Slot action ids the short slot games send.
/// </summary>
public class cs_slot_define
{
    public enum EVENT_ID
    {
        SHORT_SLOT_GAME_NEXT_STATE = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE,
    }
}
