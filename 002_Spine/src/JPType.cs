/// <summary>
/// Monopoly jackpots shown on the select table.
/// </summary>
public enum JPType
{
	Grand = 1,
	Poseidon = 2,
}
