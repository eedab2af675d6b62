/// <summary>
/// Special symbols of the panda nine-square machine.
/// </summary>
public enum SymbolType
{
	Bird = 8,
	Cannon = 9,
	Rabbit = 10,
}
