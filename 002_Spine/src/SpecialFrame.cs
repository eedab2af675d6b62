/// <summary>
/// ShowDataA values of the panda machine's special frames.
/// </summary>
public enum SpecialFrame
{
	FreeSpinSpecial = 1,
	DealerSpecial = 2,
}
