/// <summary>
/// GameStateSubject codes under the names of the nine-square seats.
/// </summary>
public class GameStateNoty
{
	/// <summary>
	/// These are const aliases, so a switch over them cannot list two names that have the same
	/// GameStateSubject value.
	/// </summary>
	public const int FIRST_SPIN = GameStateSubject.NotifyKind_Spin;
	public const int CONTINUE_SPIN = GameStateSubject.NotifyKind_RabbitSpin;
	public const int SPIN_STOP = GameStateSubject.NotifyKind_SpinFinish;
	/// <summary>
	/// ADD_GOLD is the BigWin code, the same value that GameEvent.SLOT_SHOW_BIGWIN_ANIM carries.
	/// </summary>
	public const int ADD_GOLD = GameStateSubject.NotifyKind_BigWin;
	public const int START_FREE = GameStateSubject.NotifyKind_FreeSpin;
	public const int START_BONUS_GAME = GameStateSubject.NotifyKind_BonusGame;
	public const int START_FULL = GameStateSubject.NotifyKind_Full;
	public const int START_RESULT = GameStateSubject.NotifyKind_Overall;
	public const int JACKPOT_SHOW = GameStateSubject.NotifyKind_Jackpot;
	public const int MEGAWIN_SHOW = GameStateSubject.NotifyKind_MegaWin;
	/// <summary>
	/// The grand, minor, major and mini wins each keep their own GameStateSubject code.
	/// </summary>
	public const int START_GRAND = GameStateSubject.NotifyKind_GrandWin;
	public const int START_MINOR = GameStateSubject.NotifyKind_MinorWin;
	public const int START_MAJOR = GameStateSubject.NotifyKind_MajorWin;
	public const int START_MINI = GameStateSubject.NotifyKind_MiniWin;
}
