/// <summary>
/// Plates of the panda nine-square machine.
/// </summary>
public enum PlateId
{
	lt = 0,
	rt = 1,
	lb = 2,
	rb = 3,
	dr = 4,
}
