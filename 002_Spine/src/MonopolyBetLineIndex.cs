/// <summary>
/// Result lines of the monopoly jackpots; the jackpot index is the line minus MJP.
/// </summary>
public enum MonopolyBetLineIndex
{
	MJP = 21,
	DCJP1 = 22,
	DCJP2 = 23,
}
