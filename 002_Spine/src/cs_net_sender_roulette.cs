/*
 * Sends roulette requests wrapped in MSG_APP_ACTIVE packets that carry the roulette server type
 * and a sub-command short. The sub-commands are the FISH_CS_* codes from fish_code, and each
 * method sends at once through cs_net_agent from a lazily created singleton.
 */
using System.Net.Sockets;

using TcpNet;

using System;

public class cs_net_sender_roulette
{
	static private cs_net_sender_roulette _instance = null;
	public cs_net_sender_roulette(){}
	/// <summary>
	/// Returns the shared sender, creating it on first access.
	/// </summary>
	public static cs_net_sender_roulette getInstance
	{
		get
		{
			if(_instance == null)
				_instance = new cs_net_sender_roulette();
			return _instance;
		}
	}

    public FlashRequestWithStr initGamePacket(int protocol_game_type){
		FlashRequestWithStr sendRequest;
		sendRequest = new FlashRequestWithStr (protocol.MSG_APP_ACTIVE);

		sendRequest.writeByte (protocol.SERVER_TYPE_ROULETTE);
		sendRequest.writeShort (protocol_game_type);
		return sendRequest;
	}

	public void SendTest(){
        // Sends fixed sample values of mixed types under FISH_CS_TRY_DEAL in this order: short,
        // string, byte, string.
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.FISH_CS_TRY_DEAL);
		sendRequest.writeShort (12345);
        sendRequest.writeString("Test String A");
		sendRequest.writeByte (123);
        sendRequest.writeString("Test String B");
        cs_net_agent.getInstance.send(sendRequest);
	}

    // 發出一般動作
    public void SendAction(int nType, int nValueA, int nValueB)
    {
        // Action body: short type, then two 4-byte ints.
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.FISH_CS_ACTION);
        sendRequest.writeShort(nType);
        sendRequest.writeInt(nValueA);
        sendRequest.writeInt(nValueB);
        cs_net_agent.getInstance.send(sendRequest);
    }

	// 要求下注
	public void SendBet( uint dwAreaID , uint nValue )
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.FISH_CS_BET);
		//-------------------------------------------------------------------------
		sendRequest.writeByte((int)dwAreaID);
		sendRequest.writeDword ( nValue );
		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

	// 將貨幣兌換成遊戲幣
	public void SendChipExchange(double nExchangeValue, int nType, double dfValueA, double dfValueB)
	{
        // Zero or negative amounts return before a packet is built. This differs from the
        // blackjack rebet sender, which still sends zero.
        if (nExchangeValue <= 0)
            return;

        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.FISH_CS_EXCHANGE);
        // Body layout: double amount, 4-byte int type, then two doubles, 28 bytes in all.
        sendRequest.writeDouble(nExchangeValue);
        sendRequest.writeInt(nType);
        sendRequest.writeDouble(dfValueA);
        sendRequest.writeDouble(dfValueB);
        cs_net_agent.getInstance.send(sendRequest);
    }
}
