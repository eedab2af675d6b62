/*
 * Builds and sends slot-game request packets to the server through the shared TcpNet agent. Every
 * request starts in initGamePacket, which opens a CMD_GAME packet and writes the current game ID
 * byte and a short protocol code. Each send method then appends its own payload fields in a fixed
 * order and passes the packet to cs_net_agent.getInstance.send. The game ID is static, so a value
 * set through setGameID applies to every packet built after it until it is changed again.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public class cs_net_sender_slots
{
    //---------------------
    private static int _gameID = (int)TcpNet.GameId.THEME_2;
    private static cs_net_sender_slots _instance;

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
    /// Creates the single instance on first access and returns that same instance on every later
    /// access.
    /// </summary>
    public static cs_net_sender_slots getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new cs_net_sender_slots();
            }
            return _instance;
        }
    }

    //---------------------

    /// <summary>
    /// 求 server 東西
    /// </summary>
    /// <param name="protocol_game_type">執行類型</param>
    public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type)
    {
        //宣告packet
        TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr((uint)TcpNet.CMD.CMD_GAME);

        // After the command, the header is a byte game ID and then a short protocol code. The
        // caller's payload follows, and the server reads the fields in exactly this sequence.
        request.writeByte(_gameID);//game ID
        request.writeShort(protocol_game_type);//執行類型
        return request;
    }

    /// <summary>
    /// Slot action types named by the machine managers: stopping the auto spin.
    /// </summary>
    public class ACTION_CODE
    {
        public const int STOP_AUTO = 15;
    }

    /// <summary>
    /// 求 server 執行動作
    /// </summary>
    public void sendAction(int type, int valueA = 0, int valueB = 0)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("要求 server 執行動作 :" + type.ToString());
        }
        // The SLOT_ACTION payload is a short action type, for example ACTION_CODE.STOP_AUTO = 15,
        // then two ints that default to 0 when the caller leaves them out.
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_ACTION);
        request.writeShort(type);
        request.writeInt(valueA);
        request.writeInt(valueB);

        TcpNet.cs_net_agent.getInstance.send(request);
    }

    /// <summary>
    /// 求 server 執行 spin
    /// </summary>
    public void sendSpin(int play_line, int play_bet, int bet_mul, bool by_auto_spin)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("求 server 執行 Spin :" + ((int)slot.protocol.SLOT_SPIN).ToString());
        }
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_SPIN);
        // The SLOT_SPIN payload is a byte line count, an unsigned 32-bit bet, a byte multiplier
        // and a byte auto flag. The bet must be non-negative to arrive unchanged after the UInt32
        // cast.
        request.writeByte(play_line);
        request.writeDword((UInt32)play_bet);
        request.writeByte(bet_mul);
        // Convert.ToInt32 turns the bool into 1 for true or 0 for false before it is written as a
        // byte.
        request.writeByte(Convert.ToInt32(by_auto_spin));

        TcpNet.cs_net_agent.getInstance.send(request);
    }

    /// <summary>
    /// 求 server 執行 spin
    /// </summary>
    public void sendSpin(int play_line, int play_bet, int bet_mul, bool by_auto_spin, bool fastspin)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("求 server 執行 Spin :" + ((int)(slot.protocol.SLOT_SPINEX)));
        }
        // Writes the same four fields as the four-argument overload, but under SLOT_SPINEX, and
        // appends one more byte for fast spin (1 or 0) at the end.
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_SPINEX);
        request.writeByte(play_line);
        request.writeDword((UInt32)play_bet);
        request.writeByte(bet_mul);
        request.writeByte(Convert.ToInt32(by_auto_spin));
        request.writeByte(Convert.ToInt32(fastspin));

        TcpNet.cs_net_agent.getInstance.send(request);
    }




    /// <summary>
    /// 通知 server，收集 bonus game 贏得的分數
    /// </summary>
    public void sendCollectBonusGame(double win_money)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("通知 server 領取 bonus game 獎勵 :" + ((int)slot.protocol.SLOT_BONUSGAME_COLLECTCREDITS).ToString());
        }
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_BONUSGAME_COLLECTCREDITS);
        // The only payload is a double holding the bonus win to collect.
        request.writeDouble(win_money);

        TcpNet.cs_net_agent.getInstance.send(request);
    }

    /// <summary>
    /// 通知 server，傳送 bonus game 過程資料
    /// </summary>
    public void sendBonusPlayInfo(int paramA, double paramB, double paramC)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("通知 server 傳送 bonus game 過程資料 :" + ((int)slot.protocol.SLOT_BONUSGAME_PLAYINFO).ToString());
        }
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_BONUSGAME_PLAYINFO);
        // The payload order is one int and then two doubles. The meaning of each value is set by
        // the caller.
        request.writeInt(paramA);
        request.writeDouble(paramB);
        request.writeDouble(paramC);

        TcpNet.cs_net_agent.getInstance.send(request);

    }



    //SLOT_BONUSGAME_QUIT
    /// <summary>
    /// 通知 server，離開 bonus game
    /// </summary>
    public void sendLeaveBonusGame(double win_money)
    {
        if (GameConfig.DEBUG == true)
        {

            Debug.Log("通知 server 離開 bonus game :" + ((int)slot.protocol.SLOT_BONUSGAME_QUIT).ToString());
        }

        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_BONUSGAME_QUIT);
        // The leave request carries the win amount as a single double. This is the same layout as
        // the collect request, but under SLOT_BONUSGAME_QUIT.
        request.writeDouble(win_money);


        TcpNet.cs_net_agent.getInstance.send(request);
    }

    /// <summary>
    /// 通知 server，傳送 免費遊戲結果資料
    /// </summary>
    public void sendFreeSpinGameResult(ScatterGameResult gameResult)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("通知 server 傳送 free spin game 結果資料 :" + ((int)slot.protocol.SLOT_SPINEX_FINISH).ToString());
        }
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_SPINEX_FINISH);
        // The finish payload is two bytes taken from the result: the spin count first, then the
        // multiplier.
        request.writeByte(gameResult.spinTimes);
        request.writeByte(gameResult.multiplier);

        TcpNet.cs_net_agent.getInstance.send(request);
    }

    public void sendChipExchange(double nExchangeValue, int nType, double dfValueA, double dfValueB)
    {
        if (nExchangeValue <= 0) return;

    }
    /// <summary>
    /// 9軸 轉輪
    /// </summary>
    /// <param name="column">該 column 已停止轉輪</param>
    public void sendStopColumn(int column)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("通知 server 9軸 停止單一column :" + ((int)slot.protocol.SLOT_RACING_STOP_COLUMN).ToString());
        }
        TcpNet.FlashRequestWithStr request = initGamePacket((int)slot.protocol.SLOT_RACING_STOP_COLUMN);
        // The stopped column index is sent as a full int, not as a byte.
        request.writeInt(column);

        TcpNet.cs_net_agent.getInstance.send(request);
    }
}
