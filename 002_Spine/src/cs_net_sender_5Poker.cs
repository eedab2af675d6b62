/*
 * Builds five-card poker requests and sends them to the game server through a lazily created
 * singleton. Each request starts in initGamePacket, which opens an MSG_APP_ACTIVE packet and
 * writes the five-card server type byte and a short sub-command. The public method then appends
 * its own fields and hands the packet to cs_net_agent. While IsTest is true, most methods skip the
 * network and call the matching handler on cs_main's poker object, so the screen can be driven
 * without a server. Sub-command numbers 0 to 13 and 15 are what tell the requests apart, so each
 * method's write order is the layout the server receives.
 */
using System.Net.Sockets;
using TcpNet;

public class cs_net_sender_5Poker
{

    /// <summary>
    /// Switches the methods between sending and local simulation; it starts false and nothing in
    /// this class changes it, so every instance sends unless the value is edited here.
    /// </summary>
    bool IsTest = false;
    // 所屬單件
    private static cs_net_sender_5Poker _instance = null;
    // 構造函數
    public cs_net_sender_5Poker()
    {
    }

    /// <summary>
    /// Creates the shared sender on first access and returns that same object on every later
    /// access.
    /// </summary>
    public static cs_net_sender_5Poker getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new cs_net_sender_5Poker();
            }
            return _instance;
        }
    }

    // 初始化封包
    public FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        // 创建新的协议包
        FlashRequestWithStr sendRequest;
        // Layout of every request built here: the message id, then one byte for the server type,
        // then a short sub-command. For example initGamePacket(4) gives MSG_APP_ACTIVE,
        // SERVER_TYPE_FIVE_CARD, 4.
        sendRequest = new FlashRequestWithStr(protocol.MSG_APP_ACTIVE);

        sendRequest.writeByte(protocol.SERVER_TYPE_FIVE_CARD);
        sendRequest.writeShort(protocol_game_type);
        return sendRequest;
    }

    /// <summary>
    /// Sends sub-command 0 with no body and does not check IsTest.
    /// </summary>
    public void testPacket()
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(0);
        cs_net_agent.getInstance.send(sendRequest);
    }

    /// <summary>
    /// Produces the same bytes as SendTrySitDown: sub-command 2 followed by the seat byte.
    /// </summary>
    public void testPacket(int seatID)
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(2);
        sendRequest.writeByte(seatID);
        cs_net_agent.getInstance.send(sendRequest);
    }


    // 6.1 要求進入遊戲
    public void SendReqInitInfo()
    {
        // 初始化封包
        FlashRequestWithStr sendRequest = this.initGamePacket(1);
        // Sub-command 1 has no body. Like the sit and stand requests, it ignores IsTest and always
        // goes to the network.
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 6.2 要求坐下
    public void SendTrySitDown(int cSeat)
    {
        // 初始化封包
        FlashRequestWithStr sendRequest = this.initGamePacket(2);
        // The seat is written as a single byte right after the header.
        sendRequest.writeByte(cSeat);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 6.3 要求站起
    public void SendTryStandUp()
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(3);
        cs_net_agent.getInstance.send(sendRequest);
    }

	// 6.4 要求開始
	public void sendReqBegin(int betLevel, int AIType)
	{
        FlashRequestWithStr sendRequest = this.initGamePacket(4);
        
		// The bet level is cast to uint and sent as a 4-byte dword, so a negative int reaches the
		// server as a large unsigned value; for example -1 becomes 4294967295.
		sendRequest.writeDword((uint)betLevel);
        sendRequest.writeByte(AIType);  // 自動策略種類, 0: 無自動策略, 1 : 低, 2 : 中, 3 : 高       
        if(GameConfig.DEBUG) UnityEngine.Debug.Log("sendReqBegin ---> betLevel: " + betLevel + ", AIType: " + AIType);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }

        // Test mode fakes the begin response by calling onResBegin and then onUpdatePeek with the
        // constant 4. The calls run in that order because no server reply arrives.
        if (IsTest == true)
        {
            cs_main.getInstance.getCs5Poker.onResBegin();
            cs_main.getInstance.getCs5Poker.onUpdatePeek(4);
        }
	}

    // 6.4 要求開始
    public void sendReqBegin(int betLevel, int AIType, int isAuto)
    {
        // Uses the same sub-command 4 and fields as the two-argument overload, with one extra
        // trailing byte for isAuto. The two forms differ on the wire only by that byte.
        FlashRequestWithStr sendRequest = this.initGamePacket(4);

        sendRequest.writeDword((uint)betLevel);
        sendRequest.writeByte(AIType);  // 自動策略種類, 0: 無自動策略, 1 : 低, 2 : 中, 3 : 高
        sendRequest.writeByte(isAuto);  // 是否自動開始 0 : 非自動 , 1 : 自動
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("sendReqBegin ---> betLevel: " + betLevel + ", AIType: " + AIType +  ", isAuto: " + isAuto);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }

        if (IsTest == true)
        {
            cs_main.getInstance.getCs5Poker.onResBegin();
            cs_main.getInstance.getCs5Poker.onUpdatePeek(4);
        }
    }

    // 6.5 要求 Peek
    public void sendReqPeek(int cardIndex)
    {
		FlashRequestWithStr sendRequest = this.initGamePacket(5);
       
		// The card index is sent unchanged as one byte.
		int cardNo = cardIndex;
        sendRequest.writeByte(cardNo);        
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("sendReqPeek ---> cardNo: " + cardNo);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }
        if (IsTest == true)
        {
            // In test mode the same index is echoed straight back to onResPeek as if the server
            // had answered.
            cs_main.getInstance.getCs5Poker.onResPeek(cardIndex);
        }
    }

	// 6.6 要求換牌
	public void sendReqChange(int cardIndex)
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(6);
                              
		int cardNo = cardIndex;
		sendRequest.writeByte(cardNo);
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("sendReqChange ---> cardNo: " + cardNo);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }
        if (IsTest == true)
            {
            // In test mode the card index is passed to onResChange in place of a server reply.
            cs_main.getInstance.getCs5Poker.onResChange(cardIndex);
        }
	}

	// 6.7 要求發牌
	public void sendReqDeal(int[] _cardData)
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(7);

		// Writes one byte per array element with no count in front, so the number of cards is not
		// stated in the packet. For example [3, 7] sends the header with sub-command 7, then 3,
		// then 7. An empty array sends the header only.
		for(int i = 0 ; i < _cardData.Length ; i ++)
        {
            sendRequest.writeByte(_cardData[i]);
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("sendReqDeal ---> i: " + i + " , _cardData: " + _cardData[i]);
        }

        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }

        if (IsTest == true)
        {
            // In test mode onResDeal is called with no card data.
            cs_main.getInstance.getCs5Poker.onResDeal();  
        }

    }
    // 6.8 Client 顯示結束 回報
    public void sendDisplayEnd(int _cType)
    {
        // This display-end report goes out as sub-command 13, followed by the type byte.
        FlashRequestWithStr sendRequest = this.initGamePacket(13);
        sendRequest.writeByte(_cType);
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("sendDisplayEnd ---> _cType: " + _cType);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }
        // onDisplayEnd runs in both modes, after the send, unlike the other methods whose local
        // handler runs only when IsTest is true.
        cs_main.getInstance.getCs5Poker.onDisplayEnd(_cType);
    }

    // 6.8 Client 顯示結束 回報 _cType = 0
    public void sendDisplayEnd()
    {
        // This overload always writes type 0 and never calls onDisplayEnd locally, so in test mode
        // it does nothing.
        FlashRequestWithStr sendRequest = this.initGamePacket(13);
        int _cType = 0;
        sendRequest.writeByte(_cType);
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("sendDisplayEndForBonusgame ---> _cType: " + _cType);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }
    }

    // 6.9 打開 Bonus game
    public void sendBonusOpen()
	{
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("通知 server 開啟 bonus game");
         
        FlashRequestWithStr sendRequest = this.initGamePacket(8);

        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }

        if (IsTest == true)
        {
            cs_main.getInstance.getCs5Poker.onBonusOpen();
        }
	}
	
	// 6.10 bonus 通知 server 獎勵金額並取得 jp 獎勵
	public void sendCollectBonusGame(double win_money)
	{
        // The log prints the constant 9, the sub-command number, not the amount.
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("通知 server 領取 bonus game 獎勵 :" + 9);
        
        FlashRequestWithStr sendRequest = this.initGamePacket(9);
        // The amount goes out as an 8-byte double. In test mode there is no local handler, so
        // nothing happens.
        sendRequest.writeDouble(win_money);																					// 送出獲得的 win money

        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }
    }

	// 6.11 gamble
	public void sendGambleOpen()
	{
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("通知 server 開啟 gamble");

        FlashRequestWithStr sendRequest = this.initGamePacket(10);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }

        if (IsTest == true)
        {
            // Test mode only opens the gamble locally; no selection data is involved.
            cs_main.getInstance.getCs5Poker.onGambleOpen();
        }
    }
	
	// 6.12 select gamble
	public void sendSelectGamble(int _index)
	{

        FlashRequestWithStr sendRequest = this.initGamePacket(11);
        int index = _index;

        if (GameConfig.DEBUG) UnityEngine.Debug.Log("GAMBLE SELECT: " + index);

        // The selection index is written as one byte. In test mode onGambleResult is called
        // without that index.
        sendRequest.writeByte(index);
        if (IsTest == false)
        {
            cs_net_agent.getInstance.send(sendRequest);
        }
        if (IsTest == true)
        {
            cs_main.getInstance.getCs5Poker.onGambleResult();
        }
    }

    // 6.13 Notify Server Gamble Get
    public void sendGambleGet(double fGetMoney)
    {
        // The packet is sub-command 12 with no body after the header.
        FlashRequestWithStr sendRequest = this.initGamePacket(12);
        if(IsTest == false)
        { 
            cs_net_agent.getInstance.send(sendRequest);
        }
    }

    // 指令鑰匙
    public void sendStrCommand(string sStrCommand)
    {
        // Sub-command 15 carries a single string and is sent whatever IsTest holds.
        FlashRequestWithStr sendRequest = this.initGamePacket(15);
        sendRequest.writeString(sStrCommand);
        cs_net_agent.getInstance.send(sendRequest);
    }

    /// <summary>
    /// Sends nothing; it only tells the local poker object that display has begun.
    /// </summary>
    public void sendDisplayBegin()
    {
        cs_main.getInstance.getCs5Poker.onDisplayBegin();
    }
}
