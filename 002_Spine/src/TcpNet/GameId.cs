namespace TcpNet
{
	/// <summary>
	/// Game ids the game senders start with: the video slot theme and xiangqi mahjong (DefGameID).
	/// </summary>
	public enum GameId
	{
		THEME_2 = DefGameID.SLOT,
		XIANGQIMJ = DefGameID.XIANGQIMJ,
	}
}
