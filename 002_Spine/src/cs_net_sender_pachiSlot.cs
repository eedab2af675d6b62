/*
 * Sends pachislot requests in MSG_APP_ACTIVE packets tagged with the pachislot server type. Most
 * requests use the PACHISLOT_CS_ACTION sub-command, with a short action type and two 4-byte ints.
 * Standing up and spinning have their own sub-commands. All packets go through cs_net_agent from a
 * lazily created singleton.
 */
using System.Net.Sockets;

using TcpNet;

using System;

public class cs_net_sender_pachiSlot
{
    private static cs_net_sender_pachiSlot _instance = null;

    // 構造函數
    public cs_net_sender_pachiSlot() { }

    /// <summary>
    /// Returns the shared sender, creating it the first time it is read.
    /// </summary>
    public static cs_net_sender_pachiSlot getInstance
    {
        get
        {
            if (_instance == null)
                _instance = new cs_net_sender_pachiSlot();
            return _instance;
        }
    }

    // 初始化封包
    public FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        // 创建新的协议包
        FlashRequestWithStr sendRequest;
        sendRequest = new FlashRequestWithStr(protocol.MSG_APP_ACTIVE);

        sendRequest.writeByte(protocol.SERVER_TYPE_PACHISLOT);
        sendRequest.writeShort(protocol_game_type);
        return sendRequest;
    }
    // 要求坐下
    public void SendTrySitDown(int cSeat)
    {
        // 初始化封包
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_ACTION);
        // Produces the same bytes as sendAction(PA_ACTION_SITDOWN, cSeat, 0), except that no debug
        // log is written. The seat goes out as a 4-byte int here, not a byte.
        int type = protocol_pachi.pachi_action_protocol.PA_ACTION_SITDOWN;
        sendRequest.writeShort(type);
        sendRequest.writeInt(cSeat);
        sendRequest.writeInt(0);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 要求站起
    public void SendTryStandUp()
    {
        // The stand-up request has no body after the sub-command.
        FlashRequestWithStr sendRequest = this.initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_STANDUP);
        cs_net_agent.getInstance.send(sendRequest);
    }

    public void sendAction(int type, int valueA, int valueB)
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("要求 server 執行動作 :" + type);

        FlashRequestWithStr sendRequest = initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_ACTION);
        // Action body: short type, then value A and value B as 4-byte ints, 10 bytes in all.
        sendRequest.writeShort(type);																// 送出 type
        sendRequest.writeInt(valueA);																// 送出 ValueA
        sendRequest.writeInt(valueB);																// 送出 ValueB
        cs_net_agent.getInstance.send(sendRequest);
    }

    /// <summary>
    /// RTP用 SPIN
    /// </summary>
    /// <param name="play_bet"></param>
    /// <param name="by_auto_spin"></param>
    /// <param name="bet_mul"></param>
    public void sendSpin(int play_bet, bool by_auto_spin , int bet_mul = 3)
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("要求 server 執行 Spin :" + fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_SPIN);

        FlashRequestWithStr sendRequest = initGamePacket(fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_SPIN);

        // The spin body is the bet as a 4-byte dword followed by a 1 or 0 auto-spin byte from
        // Convert.ToInt32.
        sendRequest.writeDword((uint)play_bet);
        sendRequest.writeByte(Convert.ToInt32(by_auto_spin)); ;

        cs_net_agent.getInstance.send(sendRequest);
    }
}
