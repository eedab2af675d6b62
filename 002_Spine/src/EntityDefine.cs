/// <summary>
/// Codes of the Mario table.
/// </summary>
public class EntityDefine
{
	/// <summary>
	/// Opening and closing the double-up game map to GameStateSubject's gamble and collect gamble
	/// codes.
	/// </summary>
	public const int NOTIFY_SUBJECT_OPEN_DOUBLE = GameStateSubject.NotifyKind_Gamble;
	public const int NOTIFY_SUBJECT_CLOSE_DOUBLE = GameStateSubject.NotifyKind_CollectGamble;
	public const int NOTIFY_SUBJECT_EARN_MONEY = GameStateSubject.NotifyKind_SpinFinish;
	public const int NOTIFY_SUBJECT_SET_SPIN = GameStateSubject.NotifyKind_Idle;
	public const int NOTIFY_SUBJECT_SCATTER_WIN = GameStateSubject.NotifyKind_MarioScater;
	public const int NOTIFY_SUBJECT_TRAIN_WIN = GameStateSubject.NotifyKind_MarioTrain;
	/// <summary>
	/// The jackpot code comes from PlayInfoSubject and has the same value as
	/// GameInfoEvent.UpdateJPValue.
	/// </summary>
	public const int NOTIFY_SUBJECT_JP = PlayInfoSubject.NotifyKind_SetJackpot;
	/// <summary>
	/// The last three codes are the literals 4488 to 4490, not subject aliases.
	/// </summary>
	public const int NOTIFY_SUBJECT_SET_SPIN_WITH_INCOME = 4488;
	public const int NOTIFY_SUBJECT_SLOT_WIN = 4489;
	public const int NOTIFY_SUBJECT_WIN_INCOME = 4490;
}
