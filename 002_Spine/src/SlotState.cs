/// <summary>
/// States of the slot managers' changeState: 2 big win, 3 jackpot, 5 mega win.
/// </summary>
public enum SlotState
{
	BIG_WIN = 2,
	JP = 3,
	JACKPOT_WIN = 3,
	MEGA_WIN = 5,
	SUPER_WIN = 5,
}
