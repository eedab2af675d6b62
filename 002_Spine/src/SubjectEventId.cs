/// <summary>
/// GameStateSubject codes of the crazy farm machine.
/// </summary>
public class SubjectEventId
{
	/// <summary>
	/// FortuneBoardUpdate and ShowGiftBag are plain numbers, 4484 and 4485, not GameStateSubject
	/// kinds.
	/// </summary>
	public const int FortuneBoardUpdate = 4484;
	public const int spinEndComplete = GameStateSubject.NotifyKind_SpinFinish;
	public const int OverallAnimationEnd = GameStateSubject.NotifyKind_Slot_Overall_FullAnimEnd;
	public const int ShowGiftBag = 4485;
	/// <summary>
	/// The four MJP codes are the grand, major, minor and mini win background animation kinds.
	/// </summary>
	public const int MJP_GRAN = GameStateSubject.NotifyKind_ShowGrandWinBgAni;
	public const int MJP_MAJOR = GameStateSubject.NotifyKind_ShowMajorWinBgAni;
	public const int MJP_MINOR = GameStateSubject.NotifyKind_ShowMinorWinBgAni;
	public const int MJP_MINI = GameStateSubject.NotifyKind_ShowMiniWinBgAni;
}
