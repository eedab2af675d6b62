/// <summary>
/// Holds the single LEAVE code, 1, under the SCRATCH_LEAVE name.
/// </summary>
public class SCRATCH_LEAVE
{
	public const int LEAVE = 1;
}
