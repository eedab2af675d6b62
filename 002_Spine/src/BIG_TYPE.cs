/// <summary>
/// Big or small choice of a nine-square wager.
/// </summary>
public enum BIG_TYPE
{
	BIG_TYPE_SMALL = 0,
	BIG_TYPE_BIG = 1,
	BIG_TYPE_BIG_SMALL = 2,
}
