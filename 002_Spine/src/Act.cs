/// <summary>
/// Card acts of the monopoly card mission: get money, everyone gets a salary.
/// </summary>
public enum Act
{
	MONEY = 1,
	SEMAPHORE = 2,
}
