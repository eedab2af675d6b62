/// <summary>
/// Play types of the scratch cards (scratch XML playType).
/// </summary>
public enum E_ScratchPlayType
{
	MatchAndWin = 1,
	LuckySymbol,
	LargeNumberWins,
	Pairing,
	Multiplier,
	Comolex,
	Baseball,
	PokerKing,
	SportsGala,
}
