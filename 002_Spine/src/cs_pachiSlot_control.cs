using UnityEngine;
using System.Collections;
using TcpNet;

/// <summary>
/// Client side of the pachislot table (game 12, five seats). Server replies come through
/// GameCtrlHead with the ids of ProtocolPachiRecv; the join answer lists the seats and the client
/// asks for the first free one.
/// </summary>
public class cs_pachiSlot_control : cs_seat_control_base
{
    public class ProtocolPachiRecv
    {
        /// <summary>5×u32 seat net ids.</summary>
        public const int JOIN = 1;
        /// <summary>u8 seat.</summary>
        public const int SIT_DOWN = 2;
        public const int STAND_UP = 3;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int OTHER_SIT_DOWN = 4;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int OTHER_STAND_UP = 5;
        /// <summary>u8 reward no (DefPachiSlotReward), 3×u8 symbols, f64 win, u8
        /// big win type, u8 billing icon.</summary>
        public const int SPIN = 6;
        /// <summary>u8 seat, u8 reward no, f64 win, u8 big win type.</summary>
        public const int OTHER_SPIN = 7;
        /// <summary>f64 bonus, f64 second bonus, f64 total, u8 billing type.</summary>
        public const int BILLING = 8;
    }

    private cs_slots_machine_config _machine_config = null;
    public cs_slots_machine_config getMachineConfig { get { return _machine_config; } }

    public cs_pachiSlot_control(int type) : base(type, DefPachiSlot.MAX_SEAT_NUM) { }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(ProtocolPachiRecv.JOIN, onSvrJoin);
        SetCallbackFunc(ProtocolPachiRecv.SIT_DOWN, onSvrSitDown);
        SetCallbackFunc(ProtocolPachiRecv.STAND_UP, onSvrStandUp);
        SetCallbackFunc(ProtocolPachiRecv.OTHER_SIT_DOWN, onSvrOtherSitDown);
        SetCallbackFunc(ProtocolPachiRecv.OTHER_STAND_UP, onSvrOtherStandUp);
        SetCallbackFunc(ProtocolPachiRecv.SPIN, onSvrSpin);
        SetCallbackFunc(ProtocolPachiRecv.OTHER_SPIN, onSvrOtherSpin);
        SetCallbackFunc(ProtocolPachiRecv.BILLING, onSvrBilling);
    }

    protected override void sendSitDown(int seat_id)
    {
        cs_net_sender_pachiSlot.getInstance.SendTrySitDown(seat_id);
    }

    /// <summary>
    /// Machine settings of the table's slot row, read before joining.
    /// </summary>
    public void setMachineConfig()
    {
        uint bet_id = cs_player_self_data.getInstance.table_Info.getBetID();
        cs_slots_data_xml xml_data = cs_xml_data.getInstance.getSlotData(cs_xml_data.getInstance.getSlotID((int)bet_id));
        _machine_config = new cs_slots_machine_config();
        if (xml_data == null)
            return;
        _machine_config.str_game_theme = xml_data.getThemeName;
        _machine_config.machine_type = xml_data.getMachineType;
        _machine_config.symbol_type_num = xml_data.getSymbolTypeNum;
        _machine_config.reel_num = xml_data.getReelNum;
        _machine_config.row_num = xml_data.getRowNum;
        _machine_config.max_bet_line = xml_data.getMaxBetLine;
        _machine_config.copper_big_win_mul = xml_data.getCopperBigWinMul;
        _machine_config.silver_big_win_mul = xml_data.getSilverBigWinMul;
        _machine_config.tournamentType = xml_data.getTournamentType;
        _machine_config.isTournament = xml_data.getIsTournament;
    }

    private void onSvrSpin(FlashResponseBase prt)
    {
        int reward_no = prt.readUnsignedByte();
        int[] symbols = new int[3];
        for (int i = 0; i < symbols.Length; i++)
            symbols[i] = prt.readUnsignedByte();
        double win = prt.readDouble();
        int big_win_type = prt.readUnsignedByte();
        int billing_icon = prt.readUnsignedByte();
        cs_pachiSlot_main main = cs_pachiSlot_main.getInstance;
        if (main != null)
            main.onSpinResult(reward_no, symbols, win, big_win_type, billing_icon);
    }

    private void onSvrOtherSpin(FlashResponseBase prt)
    {
        int seat = prt.readUnsignedByte();
        int reward_no = prt.readUnsignedByte();
        double win = prt.readDouble();
        int big_win_type = prt.readUnsignedByte();
        cs_pachiSlot_main main = cs_pachiSlot_main.getInstance;
        if (main != null)
            main.onOtherSpinResult(getUIIdFromSeatID(seat), reward_no, win, big_win_type);
    }

    private void onSvrBilling(FlashResponseBase prt)
    {
        double bonus = prt.readDouble();
        double second_bonus = prt.readDouble();
        double total = prt.readDouble();
        int type = prt.readUnsignedByte();
        cs_pachiSlot_main main = cs_pachiSlot_main.getInstance;
        if (main != null)
            main.onBilling(bonus, second_bonus, total, type);
    }
}
