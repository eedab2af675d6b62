/// <summary>
/// Slot actions of the panda machine (DefSlot.SLOTS_ACT_TYPE_*).
/// </summary>
public class ActionID
{
	public const int GAME_COMPLETE = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE;
	public const int FORCE_TO_COMPLETE = DefSlot.SLOTS_ACT_TYPE_STOP_SPIN;
}
