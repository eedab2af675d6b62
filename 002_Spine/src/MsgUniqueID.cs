/// <summary>
/// Unique message id, a literal 4438 rather than a MessageId value.
/// </summary>
public enum MsgUniqueID
{
	MSG_BETTING_IS_NOT_SAFE = 4438,
}
