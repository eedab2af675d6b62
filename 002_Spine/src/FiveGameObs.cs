/// <summary>
/// GameStateSubject codes of the five-card poker seats.
/// </summary>
public class FiveGameObs
{
	/// <summary>
	/// The four GameStateSubject aliases come first; the pay-count and reward codes are the
	/// literals 4475 to 4477.
	/// </summary>
	public const int NotifyBonusGame = GameStateSubject.NotifyKind_BonusGame;
	public const int NotifyBigWin = GameStateSubject.NotifyKind_BigWin;
	public const int NotifyJackpot = GameStateSubject.NotifyKind_Jackpot;
	/// <summary>
	/// The mega-win grand award uses the plain MegaWin code.
	/// </summary>
	public const int NotifyMegaWinGrandAward = GameStateSubject.NotifyKind_MegaWin;
	public const int NotifyPayCountEffectStop = 4475;
	public const int NotifyPayCountAddGold = 4476;
	public const int NotifyRewardStop = 4477;
}
