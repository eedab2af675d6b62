/// <summary>
/// Message types; big win takes its value from MessageId.TypeBigWin.
/// </summary>
public enum MsgType
{
	BIG_WIN = MessageId.TypeBigWin,
}
