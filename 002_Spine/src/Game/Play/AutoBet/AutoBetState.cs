/*
 * Auto bet mode: None at 0, online at 1 or offline at 2.
 */
namespace Game.Play.AutoBet
{
	public enum AutoBetState
	{
		None,
		OnlineAutoBet,
		OfflineAutoBet
	}
}
