using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

/// <summary>
/// Seat part shared by the table games (5 poker, blackjack, roulette, pachislot): the net id in
/// each seat (0 = empty), the other players' data, sitting down in the first free seat, standing
/// up and asking for another room, in the same way as the slot controls.
/// </summary>
public abstract class cs_seat_control_base : GameControlBase
{
    protected uint[] _seat_buf;
    protected Dictionary<uint, cs_player_data> _player_data = new Dictionary<uint, cs_player_data>();
    protected bool _is_sitdown = false;
    private int _try_join_other_counter = 1;

    public cs_seat_control_base(int type, int seat_count) : base(type)
    {
        _seat_buf = new uint[seat_count];
    }

    public uint[] getNetIdFromSeatId { get { return _seat_buf; } }
    public bool isSitDown { get { return _is_sitdown; } }

    /// <summary>
    /// Returns -1 when the net id holds no seat.
    /// </summary>
    public int getSeatIdFromNetId(uint net_id)
    {
        for (int i = 0; i < _seat_buf.Length; i++)
        {
            if (_seat_buf[i] == net_id)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The screen slot of a seat: the local player is always slot 0 and the others follow in
    /// seat order. -1 for -1; before the player sits, seats map to themselves.
    /// </summary>
    public int getUIIdFromSeatID(int seat_id)
    {
        if (seat_id < 0 || seat_id >= _seat_buf.Length)
            return -1;
        int self_seat = cs_player_self_data.getInstance.SeatID;
        if (self_seat < 0)
            return seat_id;
        return (seat_id - self_seat + _seat_buf.Length) % _seat_buf.Length;
    }

    /// <summary>
    /// A duplicate net id replaces the old entry.
    /// </summary>
    public void addPlayerData(uint net_id, cs_player_data player_data)
    {
        if (_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("其他玩家資訊尚未被清除");
            _player_data.Remove(net_id);
        }
        _player_data.Add(net_id, player_data);
    }

    /// <summary>
    /// The local player is answered from cs_player_self_data; an unknown net id gives null.
    /// </summary>
    public cs_player_data getPlayerData(uint net_id)
    {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data.net_id == net_id)
            return self_data;
        cs_player_data data;
        if (!_player_data.TryGetValue(net_id, out data))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning(string.Format("player data unknow key {0}", net_id));
            return null;
        }
        return data;
    }

    public override void Initialize()
    {
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        for (int i = 0; i < _seat_buf.Length; i++)
            _seat_buf[i] = 0;
        _player_data.Clear();
    }

    /// <summary>
    /// Asks the server for the given seat.
    /// </summary>
    protected abstract void sendSitDown(int seat_id);

    /// <summary>
    /// Replaces the seat table from a join or init packet and asks for a seat.
    /// </summary>
    protected void setSeats(uint[] seats)
    {
        for (int i = 0; i < _seat_buf.Length && i < seats.Length; i++)
            _seat_buf[i] = seats[i];
        checkSitDown();
    }

    public void selfSitDown(int seat_id)
    {
        if (GameConfig.DEBUG)
            Debug.Log("自己坐下 : " + seat_id);
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        self_data.ReadySeatID = -1;
        self_data.SeatID = seat_id;
        if (seat_id >= 0 && seat_id < _seat_buf.Length)
            _seat_buf[seat_id] = self_data.net_id;
        _is_sitdown = true;
        _try_join_other_counter = 1;
    }

    /// <summary>
    /// Leaves the seat on this client: the seat id is cleared and other players' data dropped.
    /// </summary>
    public virtual void selfStandUp()
    {
        if (GameConfig.DEBUG)
            Debug.Log("自己離桌");
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        int seat_id = self_data.SeatID;
        if (seat_id >= 0 && seat_id < _seat_buf.Length && _seat_buf[seat_id] == self_data.net_id)
            _seat_buf[seat_id] = 0;
        self_data.SeatID = -1;
        _is_sitdown = false;
        _joinOtherTable = false;
        _player_data.Clear();
    }

    /// <summary>
    /// Another player sat down. If it took the seat this client asked for, the room is full for
    /// us and another room is looked for.
    /// </summary>
    protected void onOtherSitDown(uint net_id, int seat_id)
    {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data.net_id != net_id && self_data.ReadySeatID == seat_id)
        {
            checkSitDown(true);
            return;
        }
        if (seat_id < 0 || seat_id >= _seat_buf.Length)
            return;
        _seat_buf[seat_id] = net_id;
        InGameTableSubject.Instance.SubjectNotify(InGameTableSubject.NotifyKind_JoinTable, new ArrayList { net_id, seat_id });
    }

    protected virtual void onOtherStandUp(uint net_id, int seat_id)
    {
        if (seat_id < 0 || seat_id >= _seat_buf.Length)
            return;
        _seat_buf[seat_id] = 0;
        _player_data.Remove(net_id);
        InGameTableSubject.Instance.SubjectNotify(InGameTableSubject.NotifyKind_LeaveTable, new ArrayList { seat_id });
    }

    /// <summary>Join answer: a u32 net id for each seat.</summary>
    protected void onSvrJoin(FlashResponseBase prt)
    {
        uint[] seats = new uint[_seat_buf.Length];
        for (int i = 0; i < seats.Length; i++)
            seats[i] = prt.readUint();
        setSeats(seats);
    }

    /// <summary>u8 seat.</summary>
    protected void onSvrSitDown(FlashResponseBase prt) { selfSitDown(prt.readUnsignedByte()); }
    protected void onSvrStandUp(FlashResponseBase prt) { selfStandUp(); }

    /// <summary>u32 net id, u8 seat.</summary>
    protected void onSvrOtherSitDown(FlashResponseBase prt)
    {
        uint net_id = prt.readUint();
        onOtherSitDown(net_id, prt.readUnsignedByte());
    }

    /// <summary>u32 net id, u8 seat.</summary>
    protected void onSvrOtherStandUp(FlashResponseBase prt)
    {
        uint net_id = prt.readUint();
        onOtherStandUp(net_id, prt.readUnsignedByte());
    }

    /// <summary>
    /// On reconnect the last seat is tried first, then the lowest free seat. With no free seat,
    /// or when another player took the requested one, the room is marked for a change.
    /// </summary>
    protected void checkSitDown(bool check_room = false)
    {
        if (!check_room)
        {
            cs_reconnect_data reconnect = cs_main.getInstance.getReConnectData;
            if (reconnect != null && reconnect.isEnableReConnect)
            {
                int last = reconnect.lastSeatID;
                if (last >= 0 && last < _seat_buf.Length && _seat_buf[last] == 0)
                {
                    cs_player_self_data.getInstance.ReadySeatID = last;
                    sendSitDown(last);
                    return;
                }
            }
            for (int i = 0; i < _seat_buf.Length; i++)
            {
                if (_seat_buf[i] == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("跟server請求坐下 seat id : " + i);
                    cs_player_self_data.getInstance.ReadySeatID = i;
                    sendSitDown(i);
                    return;
                }
            }
        }
        if (GameConfig.DEBUG)
            Debug.LogWarning("沒空位了 ,換桌");
        _change_room = true;
        if (_joinOtherTable)
        {
            ArrayList message = new ArrayList();
            message.Add(0);
            message.Add(2040);
            message.Add(false);
            cs_main.getInstance.getCsMM.addMessage((int)MessageStatus.TB_OTHER, message, MsgUniqueType.NORMAL, null);
        }
    }

    /// <summary>
    /// Each retry widens the value sent by 50, up to 10001; sitting down resets it to 1.
    /// </summary>
    public void tryJoinOtherRoom()
    {
        if (_try_join_other_counter < 10000)
            _try_join_other_counter += 50;
        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }
}
