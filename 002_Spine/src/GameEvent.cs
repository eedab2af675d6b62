/// <summary>
/// GameStateSubject codes cs_slot_manager sends.
/// </summary>
public class GameEvent
{
	/// <summary>
	/// Every code except the last aliases GameStateSubject.
	/// </summary>
	public const int SLOT_SHOW_OVERALL_ANIM = GameStateSubject.NotifyKind_Overall;
	/// <summary>
	/// The big win, mega win and jackpot codes are the same values that NotifyKind and
	/// GameStateNoty use.
	/// </summary>
	public const int SLOT_SHOW_BIGWIN_ANIM = GameStateSubject.NotifyKind_BigWin;
	public const int SLOT_SHOW_MEGAWIN_ANIM = GameStateSubject.NotifyKind_MegaWin;
	public const int SLOT_SHOW_JP_ANIM = GameStateSubject.NotifyKind_Jackpot;
	public const int SLOT_SHOW_MINORWIN_ANIM = GameStateSubject.NotifyKind_MinorWin;
	public const int SLOT_SHOW_MAJORWIN_ANIM = GameStateSubject.NotifyKind_MajorWin;
	public const int SLOT_SHOW_MINIWIN_ANIM = GameStateSubject.NotifyKind_MiniWin;
	public const int SLOT_SHOW_MJP5WIN_ANIM = GameStateSubject.NotifyKind_Mjp5;
	public const int SHOW_MACHINE_JP = GameStateSubject.SHOW_MACHINE_JP;
	public const int NOTIFY_SLOT_STOP = GameStateSubject.NotifyKind_SpinStop;
	public const int VIP_ANIM = GameStateSubject.NotifyKind_VipAnimation;
	/// <summary>
	/// CUSTOM_CUTOM_ANIM is the only code not taken from GameStateSubject; it is the literal 4437.
	/// </summary>
	public const int CUSTOM_CUTOM_ANIM = 4437;
}
