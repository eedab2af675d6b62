/*
 * Sends requests for the mjbingo game, all under message id MSG_MJBINGO. initGamePacket writes the
 * sub-command as a short right after the id, with no server-type byte, unlike the MSG_APP_ACTIVE
 * senders. The spin, finish, shuffle and next-state requests go through initGamePacket. sendJoin,
 * sendExit and sendMJBingoIsOpen build the packet themselves but still start with the same type
 * short, and every method sends at once through cs_net_agent.
 */
using System.Net.Sockets;
using System;
using TcpNet;


public class cs_net_sender_mjbingo
{
    public short ThemeID = 1;

    // 所屬單件
    private static cs_net_sender_mjbingo _instance = null;

    // 暫時使用 gameID
    private static int _gameID = 20;

    /// <summary>
    /// Reads and writes the static _gameID, so the value is shared by every instance rather than
    /// held per object. It starts at 20.
    /// </summary>
    public int setGameID
    {
        get
        {
            return _gameID;
        }
        set
        {
            _gameID = value;
        }
    }


    // 構造函數
    public cs_net_sender_mjbingo()
    {

    }

    /// <summary>
    /// Returns the shared sender, creating it the first time it is read.
    /// </summary>
    public static cs_net_sender_mjbingo getInstance
    {
        get
        {
            if (_instance == null)
                _instance = new cs_net_sender_mjbingo();
            return _instance;
        }
    }

    // 初始化封包
    public FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        // 创建新的协议包
        FlashRequestWithStr sendRequest;
        sendRequest = new FlashRequestWithStr(protocol.MSG_MJBINGO);

        sendRequest.writeShort(protocol_game_type);
        return sendRequest;
    }

    // 發送 Join 的 Sende
    public void sendJoin(int type)
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("要求 server 執行 Join :" + type);

        // Join layout: short type, the constant short 1, then the tempo byte from
        // cs_player_self_data. The type comes from the caller rather than a fish_code constant.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_MJBINGO);

        sendRequest.writeShort(type);                                                            // 送出 type
        sendRequest.writeShort(1);                                                              // 要加入的玩家 UID
        sendRequest.writeByte(cs_player_self_data.getInstance.GetLocaleTempo());				// 送出目前使用腳步值
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 發送 join 的 Sende
    public void sendExit(int type)
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("要求 server 執行 Join :" + type);

        // The exit request carries only the caller's type short.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_MJBINGO);

        sendRequest.writeShort(type);                                                       // 送出 type
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 赤柱專用 Spin
    public void sendSpin(int PlayBet, bool AutoSpin)
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("求 server 執行 Spin :" + fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MJB_SPIN);

        FlashRequestWithStr sendRequest = initGamePacket(fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MJB_SPIN);

        // Bet as a 4-byte dword, then Convert.ToInt32 turns the auto-spin bool into a byte of 1 or
        // 0.
        sendRequest.writeDword((uint)PlayBet);
        sendRequest.writeByte(Convert.ToInt32(AutoSpin));

        cs_net_agent.getInstance.send(sendRequest);
    }

    // 赤柱專用 FinishSpin
    public void sendFinishSpin()
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("求 server 執行 SpinFinish :" + fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MJB_CS_SPIN_END);

        // 初始化封包
        FlashRequestWithStr sendRequest = initGamePacket(fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MJB_CS_SPIN_END);
        cs_net_agent.getInstance.send(sendRequest);
    }


    // 赤柱專用 洗牌
    public void sendShuffle()
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("求 server 執行 洗牌 :" + fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MSG_DEV_SRH);

        // The shuffle request has no body after the sub-command.
        FlashRequestWithStr sendRequest = initGamePacket(fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MSG_DEV_SRH);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 赤柱專用 要求進入下一狀態
    public void sendNextState()
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("求 server 執行 SpinFinish :" + fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MSG_MJBINGO_NEXT);
        
        // The next-state request likewise has no body.
        FlashRequestWithStr sendRequest = initGamePacket(fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MSG_MJBINGO_NEXT);
        cs_net_agent.getInstance.send(sendRequest);
    }

    #region 赤柱詢問

    // 要求遊戲是否被開啟
    public void sendMJBingoIsOpen()
    {
        // The log prints the constant 4, not the sub-command value sent below.
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("求 server 詢問是否開啟 :" + 4);

        // Produces the same bytes initGamePacket(MSG_MJBINGO_OPEN) would, with no body after the
        // short.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_MJBINGO);
        sendRequest.writeShort(fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MSG_MJBINGO_OPEN);
        cs_net_agent.getInstance.send(sendRequest);
    }

    #endregion
}
