/// <summary>
/// Tournament betting limits: the smallest bet that counts as a recharge bet, and the money/bet multiple below which betting is not safe.
/// </summary>
public enum tournamentNumber
{
	MIN_rechargeBet = 50000,
	MIN_moneyMultiplier = 20,
}
