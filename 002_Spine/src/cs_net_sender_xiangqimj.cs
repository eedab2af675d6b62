/*
 * Builds and sends request packets for the XIANGQIMJ game through the shared TcpNet agent, using a
 * singleton that is created on first access. Packets here use the CMD_XIANGQIMJ command and start
 * with a short protocol code, with no game ID byte. InitGamePacket writes that header for most
 * requests, while SendJoin and SendExit write the same header inline. Each send method appends its
 * payload, if it has one, and sends the packet immediately.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using TcpNet;

/// <summary>
/// 象棋麻將 : 與server交換封包
/// 本類別只負責: 傳送封包
/// </summary>
public class cs_net_sender_xiangqimj
{
    //---------------------
    private static int _gameID = (int)TcpNet.GameId.XIANGQIMJ;
    private static cs_net_sender_xiangqimj _instance;


    //---------------------
    public int setGameID
    {
        set
        {
            _gameID = value;
        }
        get
        {
            return _gameID;
        }
    }

    /// <summary>
    /// Creates the instance on first access and returns the same one afterwards.
    /// </summary>
    public static cs_net_sender_xiangqimj getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new cs_net_sender_xiangqimj();
            }
            return _instance;
        }
    }

    //---------------------

    public short ThemeID= (short)((int)theme_id.Theme1);

    public void SendIsOpen()
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("[XiangqiMJ] 求 server 詢問是否開啟 !");
        }
        // The GET_STATE request has no payload beyond the protocol code.
        FlashRequestWithStr _InitGamePacket = InitGamePacket((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_GET_STATE);
        TcpNet.cs_net_agent.getInstance.send(_InitGamePacket);
    }

    /// <summary>
    /// 求 server 東西
    /// </summary>
    /// <param name="protocol_game_type">執行類型</param>
    public TcpNet.FlashRequestWithStr InitGamePacket(int protocol_game_type)
    {
        //宣告packet
        TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr((uint)TcpNet.CMD.CMD_XIANGQIMJ);
        // Only the short protocol code is written. Unlike the slot sender, no game ID byte comes
        // before it.
        request.writeShort(protocol_game_type);//執行類型
        return request;
    }

    public void SendJoin()
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("要求 server 執行 Join :");
        }
        TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr((uint)TcpNet.CMD.CMD_XIANGQIMJ);
        request.writeShort((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_JOIN);
        // The join payload is the short protocol code followed by the Theme1 theme id, also as a
        // short.
        request.writeShort((int)theme_id.Theme1);
        TcpNet.cs_net_agent.getInstance.send(request);
    }

    public void SendExit()
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("要求 server 執行 GAMECMD_XIANGQIMJ_LEAVE :");
        }
        TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr((uint)TcpNet.CMD.CMD_XIANGQIMJ);
        // The leave request carries only the protocol code.
        request.writeShort((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_LEAVE);
        TcpNet.cs_net_agent.getInstance.send(request);
    }

    public void SendSpin(uint PlayBet, bool AutoSpin)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("求 server 執行 Spin :" + ((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_SPIN).ToString());
        }
        TcpNet.FlashRequestWithStr request = InitGamePacket((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_SPIN);
        // The SPIN payload is an unsigned 32-bit bet and then a byte auto flag, 1 for true and 0
        // for false.
        request.writeDword((UInt32)PlayBet);
        request.writeByte(Convert.ToInt32(AutoSpin));

        TcpNet.cs_net_agent.getInstance.send(request);
    }

    public void SendFinishSpin()
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("求 server 執行 SpinFinish :" + ((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_SPIN_FINISH).ToString());
        }
        // The spin-finish and bonus-next requests are header only and carry no payload.
        TcpNet.FlashRequestWithStr request = InitGamePacket((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_SPIN_FINISH);
        TcpNet.cs_net_agent.getInstance.send(request);
    }

    public void SendNextState()
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("求 server 執行 SpinFinish :" + ((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_BONUS_NEXT).ToString());
        }
        TcpNet.FlashRequestWithStr request = InitGamePacket((int)XQMJ_PROTOCOL.GAMECMD_XIANGQIMJ_BONUS_NEXT);
        TcpNet.cs_net_agent.getInstance.send(request);
    }
}
