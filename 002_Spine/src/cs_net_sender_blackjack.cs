/*
 * Sends blackjack requests inside MSG_APP_ACTIVE packets tagged with the blackjack server type.
 * Each sub-command is a code taken from fish_code's client-to-server table. A lazily created
 * singleton provides the shared instance, and every method sends immediately through cs_net_agent.
 */
using System.Net.Sockets;

using TcpNet;


public class cs_net_sender_blackjack
{
    static private cs_net_sender_blackjack _instance = null;
    public cs_net_sender_blackjack() { }

    public static cs_net_sender_blackjack getInstance
    {
		get
		{
			if(_instance == null)
				_instance = new cs_net_sender_blackjack();
			return _instance;
		}
    }

    // 初始化封包
    public FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        // 创建新的协议包
        FlashRequestWithStr sendRequest;
        sendRequest = new FlashRequestWithStr(protocol.MSG_APP_ACTIVE);

        sendRequest.writeByte(protocol.SERVER_TYPE_BLACKJACK);

        sendRequest.writeShort(protocol_game_type);
        return sendRequest;
    }

    //----------blackjack----------
    public void sendActive(int nType, int nValueA, int nValueB)
    {
        // Generic action body: a short type followed by two 4-byte ints.
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.BJ_CS_ACTION);

        sendRequest.writeShort(nType); ;
        sendRequest.writeInt(nValueA);
        sendRequest.writeInt(nValueB);

        cs_net_agent.getInstance.send(sendRequest);
    }

    //----------rebbet----------
    // double bet, player bet, player anyPair
    public void sendRebet(double dfExchangeValue, int userSeatNum, double[] rebetBet, double[] rebetAnyPair, int bWithDeal)
    {
        // A negative exchange value returns before any packet is built; zero is still sent.
        if (dfExchangeValue < 0) return;

        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.BJ_CS_REBET);
        sendRequest.writeDouble(dfExchangeValue);                                                                                // double bet
        // Writes userSeatNum doubles from each array, all bets first and then all any-pair values,
        // followed by the deal flag byte. For example userSeatNum 2 gives 8 + 16 + 16 + 1 = 41
        // body bytes. Arrays shorter than userSeatNum throw before anything is sent.
        for (int i = 0; i < userSeatNum; i++) sendRequest.writeDouble(rebetBet[i]);                                           // player bet
        for (int i = 0; i < userSeatNum; i++) sendRequest.writeDouble(rebetAnyPair[i]);                                      // player anyPair
        sendRequest.writeByte(bWithDeal);

        cs_net_agent.getInstance.send(sendRequest);
    }

    public void sendGmActive(int[,] cardData)
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.BJ_CS_GM);

        UnityEngine.Debug.Log("=======cmd_GMBjValue=====");
        // Writes a fixed 6 by 19 grid row by row as shorts, 114 values in all, so cardData must be
        // at least that size in both dimensions.
        for (int j = 0; j < 6; j++)
        {
            for (int i = 0; i < 19; i++)
            {
                sendRequest.writeShort(cardData[j, i]); ;
            }
        }
        cs_net_agent.getInstance.send(sendRequest);
    }

}
