/// <summary>
/// Names the VIP animation kind None as zero.
/// </summary>
public enum VIPAnimType
{
	None = 0,
}
