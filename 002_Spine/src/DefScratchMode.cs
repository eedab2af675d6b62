/// <summary>
/// Scratch card actions of the scratch XML (getAction).
/// </summary>
public enum DefScratchMode
{
	SERIAL_FREE = 2,
}
