/*
 * Sends monopoly board-game commands. Every public method funnels into the private SendAction,
 * which puts a command code from fish_code's monopoly table under the MONO_ACTION sub-command of
 * an MSG_APP_ACTIVE packet tagged with the monopoly server type. Every packet therefore has the
 * same 10-byte body: a short command and two 4-byte ints, with any value a command does not use
 * left at 0.
 */
using System.Net.Sockets;

using TcpNet;


public class cs_net_sender_monopoly
{
    static private cs_net_sender_monopoly _instance = null;
	public cs_net_sender_monopoly(){}
	/// <summary>
	/// Returns the shared sender, creating it on first access.
	/// </summary>
	public static cs_net_sender_monopoly getInstance
	{
		get
		{
			if(_instance == null)
				_instance = new cs_net_sender_monopoly();
			return _instance;
		}
	}
    public FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        FlashRequestWithStr sendRequest;

        sendRequest = new FlashRequestWithStr(protocol.MSG_APP_ACTIVE);
        sendRequest.writeByte(protocol.SERVER_TYPE_MONOPOLY);
        sendRequest.writeShort(protocol_game_type);

        return sendRequest;
    }

    /// <summary>
    /// Both values default to 0, so a caller that passes only the command gets the same packet as
    /// the explicit calls below.
    /// </summary>
    private void SendAction(int nType, int nValueA = 0, int nValueB = 0)
    {
        // 初始化封包
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MONO_ACTION);
        sendRequest.writeShort(nType);
        sendRequest.writeInt(nValueA);
        sendRequest.writeInt(nValueB);
        cs_net_agent.getInstance.send(sendRequest);
    }

	public void SendRollDice()
	{
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_ROLLDICE, 0, 0);
    }

    public void SendBuild(int level)
    {
        // The build level travels in value A.
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_BUILD, level, 0);
    }
    
    public void SendSell(bool confirm)
    {
        // The confirm flag is sent as value A, 1 for true and 0 for false.
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_SELL, (confirm) ? 1 : 0, 0);
    }

    public void SendSelMap( int mapID)
    {
        // The map id travels in value A; value B stays 0.
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_SELMAP, mapID, 0);
    }


    public void SendAutoPlay(int autoType)
    {
        // The auto-play type travels in value A.
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_AUTOPLAY, autoType, 0);
    }

    public void SendOpenChest()
    {
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_OPEN_CHEST, 0, 0);
    }

    public void SendGetOrder()
    {
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_GET_ORDER, 0, 0);
    }

    public void SendUseCard()
    {
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_USE_CARD, 0, 0);
    }

    public void SendReplay()
    {
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_REPLAY, 0, 0);
    }

    public void SendBuyProperty(bool buy)
    {
        // Buying uses the CMD_CLIENT_OPENEND command code, with the buy decision as 1 or 0 in
        // value A.
        SendAction(fish_code.cmd_monopoly_client_to_gs.CMD_CLIENT_OPENEND, (buy) ? 1 : 0, 0);
    }
}
