/// <summary>
/// Names the slot-game command codes on the sending side. They are numbered apart from
/// ProtocolSlotsRecv, so spin is 2 here but 3 there.
/// </summary>
public class ProtocolSlotsSend
{
	public const int GAMECMD_SLOTS_NONE = 0 ;
	public const int GAMECMD_SLOTS_ACTION = 1;
	public const int GAMECMD_SLOTS_SPIN = 2;
	public const int GAMECMD_SLOTS_BONUS_GAME_COLLECT = 3;
	public const int GAMECMD_SLOTS_BONUS_GAME_LEAVE = 4;
	public const int GAMECMD_SLOTS_BONUS_GAME_INFO = 5;
	public const int GAMECMD_NINESQUARE_STOP_COLUMN = 6;
	public const int GAMECMD_SLOTS_SPIN_FAST = 7;
	public const int GAMECMD_SLOTS_SELECT_FREE_SPIN = 9;

} // ProtocolSlotsSend
