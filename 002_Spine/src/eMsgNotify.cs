/// <summary>
/// Holds a single message notification code, the literal 4516 rather than a subject constant.
/// </summary>
public enum eMsgNotify
{
	tournament = 4516,
}
