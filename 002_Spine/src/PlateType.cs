/// <summary>
/// Plate layouts of the panda nine-square machine.
/// </summary>
public enum PlateType
{
	normal = 0,
	freeSpin = 1,
	bonus = 2,
}
