/// <summary>
/// ActivitySubject codes of the activity events.
/// </summary>
public class DefActivityNotify
{
	/// <summary>
	/// The first five codes are ActivitySubject aliases and change with its values when the code is
	/// rebuilt.
	/// </summary>
	public const int ACTIVITY_OPEN_UI = ActivitySubject.NotifyKind_Open;
	public const int CLOSE_ACTIVITY = ActivitySubject.NotifyKind_leave;
	public const int COLLECT_EVENT_REWARD = ActivitySubject.NotifyKind_Collect;
	public const int COLLECT_COMPLETE_ACTIVITY_RESULT = ActivitySubject.NotifyKind_CollectComplete;
	public const int COLLECT_COMPLETE_ACTIVITY_SPIN = ActivitySubject.NotifyKind_Go_Turntable;
	/// <summary>
	/// From here on the codes are plain literals from 4530 to 4532, and nothing ties them to
	/// ActivitySubject's numbering.
	/// </summary>
	public const int COLLECT_EVENT_REWARD_FOR_FAKE = 4530;
	public const int ACTIVITY_SHOW_PRIZE_AVAILABLE = 4531;
	public const int ACTIVITY_SHOW_PRIZE_UNAVAILABLE = 4532;
}
