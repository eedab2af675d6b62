/*
 * Builds gift requests under MSG_DAILY_GIFT and sends them through cs_net_agent from a lazily
 * created singleton. initGiftPacket writes the gift sub-command as a short right after the message
 * id. Each public method then appends its fields. The single-send and batch-handle requests return
 * without sending anything when their list is empty.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using TcpNet;


public class cs_net_sender_gift
{
	static private cs_net_sender_gift _instance = null;
	public cs_net_sender_gift(){}
	public static cs_net_sender_gift getInstance
	{
		get
		{
			if(_instance == null)
				_instance = new cs_net_sender_gift();
			return _instance;
		}
	}


    // 初始化封包
    public FlashRequestWithStr initGiftPacket(int protocol_gift_type)
    {
        // 创建新的协议包
        FlashRequestWithStr sendRequest;
        sendRequest = new FlashRequestWithStr(protocol.MSG_DAILY_GIFT);
        sendRequest.writeShort(protocol_gift_type);
        return sendRequest;
    }

    public void sendCmdQueryGift()
    {
        FlashRequestWithStr sendRequest = this.initGiftPacket(fish_code.protocol_gift.MSG_FG_GIFT_QUERY);
        cs_net_agent.getInstance.send(sendRequest);
    }

    /// <summary>
    /// A recipient count of zero or less returns before building the packet.
    /// </summary>
    public void sendCmdGiftSend(cs_gift_data giftData, List<cs_web_UID_info> vRecipients)
    {
        int recipientsCount = vRecipients.Count;
        if (recipientsCount <= 0) return;

        FlashRequestWithStr sendRequest = this.initGiftPacket(fish_code.protocol_gift.MSG_FG_GIFT_SEND);

        // gift data
        sendRequest.writeShort((int)giftData.reasonParam);
        // Gift fields go out as four shorts in this order: reason, shop id, proto, count. Each is
        // cast to int before writing.
        sendRequest.writeShort((int)giftData.shopID);
        sendRequest.writeShort((int)giftData.proto);
        sendRequest.writeShort((int)giftData.count);
        // Zero-filled placeholder fields keep the fixed layout in place: a double, a short, 400
        // bytes, two shorts and a long, then the avatar id.
        sendRequest.writeDouble(0);                 //  0, (原 "double player_score,")
        sendRequest.writeShort(0);                  //  0, (原 "short player_seat,")
        for (int i = 0; i < 400; i++)               //400, (原 "byte ip[400]")
            sendRequest.writeByte(0);
        sendRequest.writeShort(0);                  //  0, (原 "short payment_type,")
        sendRequest.writeShort(0);                  //  0, (原 "short pay_state,")
        sendRequest.writeLong(0);                   //  0, (原 "long  geoip,") 
        FlashResponseBase._TestWriteAvaterID(sendRequest);

        // recipient data
        sendRequest.writeShort(recipientsCount);
        // Each recipient is a short web type, then the UID string, plus an acc_id dword only when
        // INDEPENDENT_FRIENDS is set. Client and server need the same setting or the fields that
        // follow misalign.
        for (int i = 0; i < recipientsCount; i++)
        {
            sendRequest.writeShort(vRecipients[i].login_web_type);

            sendRequest.writeString(vRecipients[i].login_web_UID);
            if (GameConfig.INDEPENDENT_FRIENDS)
                sendRequest.writeDword(vRecipients[i].acc_id);
        }

        cs_net_agent.getInstance.send(sendRequest);
    }

	public void sendCmdGiftHandle(double nGiftID, int wHandleType, int wReason)
	{
		// Single-gift handling body: an 8-byte double gift id, then short handle type and short
		// reason.
		FlashRequestWithStr sendRequest = this.initGiftPacket(fish_code.protocol_gift.MSG_FG_GIFT_HANDLE);
        sendRequest.writeDouble(nGiftID);
		sendRequest.writeShort(wHandleType);
		sendRequest.writeShort(wReason);
		cs_net_agent.getInstance.send(sendRequest);
	}

	public void sendCmdGiftsHandle(List<cs_gift_system.NeedHandleGiftData> needHandleGiftDatas)
	{
		int needrecvcount = needHandleGiftDatas.Count;
		if(needrecvcount <= 0) return;

        FlashRequestWithStr sendRequest = this.initGiftPacket(fish_code.protocol_gift.MSG_FG_GIFT_HANDLE_BATCH);
        // The batch is a short count, then for each gift a double id, a short handle and a short
        // reason. That is 12 bytes per entry; for example 3 gifts give 2 + 36 bytes.
        sendRequest.writeShort(needrecvcount);
		for (int i = 0 ; i < needrecvcount ; i++)
		{
            sendRequest.writeDouble(needHandleGiftDatas[i].GiftID);
            sendRequest.writeShort(needHandleGiftDatas[i].GiftHandle);
            sendRequest.writeShort(needHandleGiftDatas[i].GiftReason);
		}
		cs_net_agent.getInstance.send(sendRequest);
	}

	public void sendCmdGiftAcceptAll()
	{
		// Accept-all carries no body beyond the sub-command.
		FlashRequestWithStr sendRequest = this.initGiftPacket(fish_code.protocol_gift.MSG_FG_GIFT_ACCEPT_ALL);
		cs_net_agent.getInstance.send(sendRequest);
	}

}
