/// <summary>
/// Overall kinds of the panda nine-square machine.
/// </summary>
public enum OverallType
{
	one = 1,
	Bird = 2,
	max = 3,
}
