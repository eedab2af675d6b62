using UnityEngine;
using System.Collections;
using TcpNet;

/// <summary>
/// Client side of the roulette table (game 5, six seats). Server replies come through
/// GameCtrlHead with the ids of ProtocolRouletteRecv: the join answer lists the seats and the
/// client asks for the first free one, as at the slot tables.
/// </summary>
public class cs_roulette_control : cs_seat_control_base
{
    public class ProtocolRouletteRecv
    {
        /// <summary>6×u32 seat net ids.</summary>
        public const int JOIN = 1;
        /// <summary>u8 seat.</summary>
        public const int SIT_DOWN = 2;
        public const int STAND_UP = 3;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int OTHER_SIT_DOWN = 4;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int OTHER_STAND_UP = 5;
        /// <summary>u8 winning number (37 = 00), f64 income, u8 big win type.</summary>
        public const int RESULT = 6;
        /// <summary>u8 seat, f64 income, u8 big win type.</summary>
        public const int OTHER_RESULT = 7;
    }

    /// <summary>Limits of each bet room, filled from the lobby table info (index = bet id - 1).</summary>
    public cs_roulette_game_info[] _roulette_game_info = new cs_roulette_game_info[4];
    private cs_roulette_income _income = new cs_roulette_income();
    /// <summary>Chips staked on each bet area (DefRouletteArea ids) for the next spin.</summary>
    public int[] Stakes = new int[DefRouletteArea.RT_AREAID_NUM];
    /// <summary>The value of one chip.</summary>
    public int BetNow = 0;
    /// <summary>The last winning number (37 = 00); RT_RESULT_NONE before the first spin.</summary>
    public int WinNumber = DefRoulette.RT_RESULT_NONE;

    /// <summary>The limits of the room the player sits in.</summary>
    public cs_roulette_game_info RoomInfo { get { return _roulette_game_info[cs_player_self_data.getInstance.table_Info.getBetID() - 1]; } }

    public cs_roulette_control(int type) : base(type, DefRoulette.RT_MAX_SEAT_NUM)
    {
        for (int i = 0; i < _roulette_game_info.Length; i++)
            _roulette_game_info[i] = new cs_roulette_game_info();
    }

    public void addRoulettePlayerData(uint net_id, cs_player_data player_data) { addPlayerData(net_id, player_data); }
    public cs_player_data getRoulettePlayerData(uint net_id) { return getPlayerData(net_id); }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(ProtocolRouletteRecv.JOIN, onSvrJoin);
        SetCallbackFunc(ProtocolRouletteRecv.SIT_DOWN, onSvrSitDown);
        SetCallbackFunc(ProtocolRouletteRecv.STAND_UP, onSvrStandUp);
        SetCallbackFunc(ProtocolRouletteRecv.OTHER_SIT_DOWN, onSvrOtherSitDown);
        SetCallbackFunc(ProtocolRouletteRecv.OTHER_STAND_UP, onSvrOtherStandUp);
        SetCallbackFunc(ProtocolRouletteRecv.RESULT, onSvrResult);
        SetCallbackFunc(ProtocolRouletteRecv.OTHER_RESULT, onSvrOtherResult);
    }

    protected override void sendSitDown(int seat_id)
    {
        cs_net_sender_roulette.getInstance.SendAction(DefRoulette.RT_ACT_TYPE_SIT_DOWN, seat_id, 0);
    }

    protected override void onOtherStandUp(uint net_id, int seat)
    {
        base.onOtherStandUp(net_id, seat);
        if (cs_roulette_main.getInstance != null && seat < DefRoulette.RT_MAX_SEAT_NUM)
            cs_roulette_main.getInstance.initDisplayInfo(seat);
    }

    private void onSvrResult(FlashResponseBase prt)
    {
        WinNumber = prt.readUnsignedByte();
        double income = prt.readDouble();
        int big_win_type = prt.readUnsignedByte();
        _income.reset();
        _income.bOnRound = true;
        _income.nIncome = income;
        cs_roulette_main main = cs_roulette_main.getInstance;
        if (main == null)
            return;
        main.setSpinInfo(-1, _income, (long)income);
        main.OnGetMoney(income, big_win_type);
    }

    private void onSvrOtherResult(FlashResponseBase prt)
    {
        int seat = prt.readUnsignedByte();
        double income = prt.readDouble();
        int big_win_type = prt.readUnsignedByte();
        if (cs_roulette_main.getInstance != null)
            cs_roulette_main.getInstance.OnOtherGetMoney(income, big_win_type, seat);
    }
}
