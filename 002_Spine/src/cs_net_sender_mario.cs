/*
 * Builds requests for the mario slot game and sends them through cs_net_agent. initGamePacket
 * opens an MSG_APP_ACTIVE packet with the mario server type and a fish_code sub-command short, and
 * each method appends its own fields. Spin-type requests carry the current bet as a dword followed
 * by per-slot bet bytes capped at 9. The classic spin writes nine slots in order 0 to 8. The
 * Mario3 spin and train requests write eight slots from 7 down to 0. Gamble open, select, get and
 * end, big-win end and item purchase are each their own sub-command.
 */
using System.Net.Sockets;

using TcpNet;


public class cs_net_sender_mario
{
	static private cs_net_sender_mario _instance = null;
	public cs_net_sender_mario(){}
	/// <summary>
	/// Returns the shared sender, creating it on first access.
	/// </summary>
	public static cs_net_sender_mario getInstance
	{
		get
		{
			if(_instance == null)
				_instance = new cs_net_sender_mario();
			return _instance;
		}
	}

    // 初始化封包
    public FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        // 创建新的协议包
        FlashRequestWithStr sendRequest;
        sendRequest = new FlashRequestWithStr(protocol.MSG_APP_ACTIVE);

        sendRequest.writeByte (protocol.SERVER_TYPE_MARIO);
		sendRequest.writeShort (protocol_game_type);
        return sendRequest;
    }

    public void SendReqInitInfo()
    {
        // 初始化封包
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_INIT);
        // The init request has no body after the sub-command.
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 要求坐下
    public void SendTrySitDown(int cSeat)
    {
        // 初始化封包
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SIT_DOWN);
        // Seat number goes out as a single byte.
        sendRequest.writeByte(cSeat);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 要求站起
    public void SendTryStandUp()
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_STANDUP);
        cs_net_agent.getInstance.send(sendRequest);
    }

	// 要求轉動
	public void SendSpin( cs_mario_bet_data sBetData , bool bIsAutoSpin )
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SPIN);
		//-------------------------------------------------------------------------
		sendRequest.writeDword( (uint)sBetData.BetNow );
		// Nine bet slots are written in index order 0 to 8, each capped at 9; for example a slot
		// value of 12 is sent as 9. Values below 0 are not adjusted.
		for( int i = 0; i < 9; i++ )
		{
			int iBetValue = sBetData.GetBetValue(i);
			if( iBetValue > 9 )
				iBetValue = 9;
			sendRequest.writeByte(iBetValue);
		}
		// The auto-spin flag is one byte, 1 or 0, making the body 4 + 9 + 1 = 14 bytes.
		if( bIsAutoSpin )
			sendRequest.writeByte (1);
		else
			sendRequest.writeByte (0);
		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

    // 馬力歐3 * 要求轉動
    public void SendSpinMario3(cs_mario_bet_data sBetData, bool bIsAutoSpin)
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SPIN_MARIO3);
        sendRequest.writeDword((uint)sBetData.BetNow);

        // Only eight slots are sent, highest index first, so the byte after the bet dword is
        // GetBetValue(7). The same cap of 9 applies.
        for (int i = 7; i >= 0; i--)
        {
            int iBetValue = sBetData.GetBetValue(i);
            if (iBetValue > 9)
                iBetValue = 9;
            sendRequest.writeByte(iBetValue);
        }
        if (bIsAutoSpin)
            sendRequest.writeByte(1);
        else
            sendRequest.writeByte(0);
        cs_net_agent.getInstance.send(sendRequest);
    }

    public void SendMario3Gamble(bool bEnd)
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_MARIO3_GAMBLE);
        // The gamble end flag is one byte, 1 when bEnd is true, otherwise 0.
        if (bEnd)       sendRequest.writeByte(1);
        else            sendRequest.writeByte(0);
        cs_net_agent.getInstance.send(sendRequest);
    }

    public void SendMario3FreeLightEnd()
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_MARIO3_FREE_LIGHT_END);
       
        cs_net_agent.getInstance.send(sendRequest);
    }

    public void SendMario3GetTrainNext(cs_mario_bet_data sBetData)
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_MARIO3_GET_TRAIN_AWARD_NEXT);
        // Same bet dword and reversed eight-slot layout as SendSpinMario3, but with no auto-spin
        // byte at the end.
        sendRequest.writeDword((uint)sBetData.BetNow);

        for (int i = 7; i >= 0; i--)
        {
            int iBetValue = sBetData.GetBetValue(i);
            if (iBetValue > 9)
                iBetValue = 9;
            sendRequest.writeByte(iBetValue);
        }
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 馬力歐3 * 開始
    public void SendMario3SpinStart()
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_MARIO3_SPIN_START);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 馬力歐3 * 確認 Lottery 是否有得獎
    public void SendMario3OnCheckWin()
    {
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_MARIO3_CHECK_WIN);
        cs_net_agent.getInstance.send(sendRequest);
    }

	// 要求轉動結束
	public void SendSpinEnd( int nStopIndex , int nOddsL , int nOddsR )
    {
		// Three bytes in order: stop index, left odds, right odds.
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SPIN_END);
		//-------------------------------------------------------------------------
		sendRequest.writeByte (nStopIndex);
		sendRequest.writeByte (nOddsL);
		sendRequest.writeByte (nOddsR);
		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

	// 通知進入 Gskmable
	public void SendGambleOpen()
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_GAMBLE_OPEN);
		//-------------------------------------------------------------------------

		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

	// 要求猜猜看
	public void SendGambleSelect( int cSelectItem , double fGetMoney )
	{

		// The selection is one byte, followed by the amount as an 8-byte double.
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_GAMBLE_SELECT);
		//-------------------------------------------------------------------------
		sendRequest.writeByte (cSelectItem);
		sendRequest.writeDouble(fGetMoney);
		cs_net_agent.getInstance.send(sendRequest);
	}

	// 領回獎金
	public void SendGambleGet(double fGetMoney)
	{
		// The amount to collect is the only field, an 8-byte double.
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_GAMBLE_GET);
		//-------------------------------------------------------------------------
		sendRequest.writeDouble(fGetMoney);
		cs_net_agent.getInstance.send(sendRequest);
	}

	// 結束 gamble
	public void SendGambleEnd()
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_GAMBLE_END);
		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

	// 大獎的顯示結束
	public void SendBigWinEnd()
	{
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_BIG_WIN_END);
		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

    // 要求購買特色投注
    public void SendBuyBet(int nItemID)
	{
		// The item id is written as a 4-byte int, wider than the byte fields used elsewhere in
		// this class.
		FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_BUY_BET);
		//-------------------------------------------------------------------------
		sendRequest.writeInt(nItemID);
		//-------------------------------------------------------------------------
		cs_net_agent.getInstance.send(sendRequest);
	}

}
