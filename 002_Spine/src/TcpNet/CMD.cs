namespace TcpNet
{
	/// <summary>
	/// Command ids of the game-control packets: the common game control head (the bare 18 of the
	/// fish hunters) and the xiangqi mahjong control.
	/// </summary>
	public enum CMD : ushort
	{
		CMD_GAME = ProtocolSend.CMD_GAME_CTRL_HEAD,
		CMD_XIANGQIMJ = ProtocolSend.CMD_XIANGQIMJ_CTRL,
	}
}
