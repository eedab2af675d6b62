namespace Game.Play.AutoBet
{
	/// <summary>
	/// The player's automatic horse race betting; cs_player_self_data holds it next to its
	/// AutoBetState.
	/// </summary>
	public class PlayerAutoBet
	{
		public AutoBetState State = AutoBetState.None;
	}
}
