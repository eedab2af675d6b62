/// <summary>
/// Buff kinds of the player buff packet.
/// </summary>
public enum BufferType
{
	Exp = 1,
}
