/// <summary>
/// CommonSubject code of a cash change.
/// </summary>
public enum CommonNotifyKind
{
	CASH_CHANGE = 4494,
}
