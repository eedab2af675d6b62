using UnityEngine;
using System.Collections;
using TcpNet;

/// <summary>
/// Client side of mahjong bingo (game 20). Server replies come through GET_MJBINGO_CONTROL (an
/// i16 command, then the fields) with the ids of ProtocolMJBingoRecv and are passed to
/// cs_mjbingo_main; the auto-spin state is counted by the main scene.
/// </summary>
public class cs_mjbingo_control : GameControlBase
{
    public class ProtocolMJBingoRecv
    {
        /// <summary>u8 bet count, count×u32 bets, count×i32 free tickets, u8 symbol count,
        /// count×u8 plate symbols.</summary>
        public const int JOIN = 2;
        public const int LEAVE = 3;
        /// <summary>u32 bet, i32 free tickets, u8 plate size, size×u8 plate data, f64 win, u8
        /// special event, then three optional blocks (lines, mahjong reward, graphic reward),
        /// each a bool and, when set, its data.</summary>
        public const int SPIN = 4;
        public const int SPIN_FINISH = 5;
        /// <summary>u32 bet, i32 free tickets.</summary>
        public const int UPDATE_FREE_TICKET = 6;
        /// <summary>i32 count, count×u16 open game ids.</summary>
        public const int GAME_STATE = 7;
        /// <summary>u16 theme id.</summary>
        public const int NEXT_STATUS = 8;
        /// <summary>u8 symbol count, count×u8 plate symbols.</summary>
        public const int SHUFFLE = 9;
    }

    public cs_mjbingo_control(int type) : base(type) { }

    private int _quickPlayID = -1;
    /// <summary>-1 for a normal game; set when the game is opened from an activity.</summary>
    public int QuickPlayID { get { return _quickPlayID; } set { _quickPlayID = value; } }

    public bool isSpin = false;
    public bool AutoSpinSwitch = false;
    public bool isAutoSpin = false;
    public int AutoSpinTimer = 0;
    /// <summary>Fixed steps between the end of a round and the next automatic spin.</summary>
    public int AutoSpinDelayFrame = 50;

    public override void Initialize()
    {
        isSpin = false;
        AutoSpinSwitch = false;
        isAutoSpin = false;
        AutoSpinTimer = 0;
    }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(ProtocolMJBingoRecv.JOIN, onSvrJoin);
        SetCallbackFunc(ProtocolMJBingoRecv.LEAVE, onSvrLeave);
        SetCallbackFunc(ProtocolMJBingoRecv.SPIN, onSvrSpin);
        SetCallbackFunc(ProtocolMJBingoRecv.SPIN_FINISH, onSvrSpinFinish);
        SetCallbackFunc(ProtocolMJBingoRecv.UPDATE_FREE_TICKET, onSvrUpdateFreeTicket);
        SetCallbackFunc(ProtocolMJBingoRecv.NEXT_STATUS, onSvrNextStatus);
        SetCallbackFunc(ProtocolMJBingoRecv.SHUFFLE, onSvrShuffle);
        SetCallbackFunc(ProtocolMJBingoRecv.GAME_STATE, onSvrGameState);
    }

    /// <summary>The open state: each open game shows the mahjong bingo table in the lobby.</summary>
    private void onSvrGameState(FlashResponseBase prt)
    {
        int count = prt.readC_int();
        for (int i = 0; i < count; i++)
        {
            prt.readC_WORD();
            ArrayList notice = new ArrayList();
            notice.Add(90001);
            LobbyTableSubject.Instance.SubjectNotify(NoticeType.GameState, notice);
        }
    }

    private static int[] readBytes(FlashResponseBase prt)
    {
        int[] values = new int[prt.readUnsignedByte()];
        for (int i = 0; i < values.Length; i++)
            values[i] = prt.readUnsignedByte();
        return values;
    }

    private void onSvrJoin(FlashResponseBase prt)
    {
        int count = prt.readUnsignedByte();
        uint[] bets = new uint[count];
        int[] tickets = new int[count];
        for (int i = 0; i < count; i++)
            bets[i] = prt.readUint();
        for (int i = 0; i < count; i++)
            tickets[i] = prt.readInt();
        int[] plate = readBytes(prt);
        if (cs_mjbingo_main.getInstance != null)
            cs_mjbingo_main.getInstance.SetInitData(bets, plate, tickets);
    }

    private void onSvrLeave(FlashResponseBase prt)
    {
        isSpin = false;
        isAutoSpin = false;
        if (cs_mjbingo_main.getInstance != null)
            cs_mjbingo_main.getInstance.LeaveGame();
    }

    private void onSvrSpin(FlashResponseBase prt)
    {
        uint bet = prt.readUint();
        int tickets = prt.readInt();
        cs_mjbingo_result_data result = new cs_mjbingo_result_data();
        result.plate_Data = readBytes(prt);
        result.plate_Size = result.plate_Data.Length;
        result.win_Money = prt.readDouble();
        result.special_Event = prt.readUnsignedByte();
        result.win_Line = prt.readC_BOOL();
        if (result.win_Line)
        {
            result.win_Line_Size = prt.readUnsignedByte();
            result.win_Line_Data = new mjbingo_line_data[result.win_Line_Size];
            for (int i = 0; i < result.win_Line_Size; i++)
            {
                mjbingo_line_data line = new mjbingo_line_data();
                line.win_Line_ID = prt.readUnsignedByte();
                line.win_Line_Amount = prt.readInt();
                line.win_Line_Index = readBytes(prt);
                result.win_Line_Data[i] = line;
            }
        }
        result.win_MJ = prt.readC_BOOL();
        if (result.win_MJ)
        {
            result.win_MJ_ID = prt.readUnsignedByte();
            result.win_MJ_Amount = prt.readInt();
            result.win_MJ_Index = readBytes(prt);
        }
        result.win_Graphic = prt.readC_BOOL();
        if (result.win_Graphic)
        {
            result.win_Graphic_ID = prt.readUnsignedByte();
            result.win_Graphic_Amount = prt.readInt();
            result.win_Graphic_Index = readBytes(prt);
        }
        isSpin = true;
        cs_mjbingo_main main = cs_mjbingo_main.getInstance;
        if (main == null)
            return;
        main.ReflashFreeTicket(bet, tickets);
        main.DoSpin(result, bet);
    }

    private void onSvrSpinFinish(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("[MJBingo] spin finish");
    }

    private void onSvrUpdateFreeTicket(FlashResponseBase prt)
    {
        uint bet = prt.readUint();
        int tickets = prt.readInt();
        if (cs_mjbingo_main.getInstance != null)
            cs_mjbingo_main.getInstance.ReflashFreeTicket(bet, tickets);
    }

    /// <summary>
    /// The round is over: the table goes back to idle and, with auto spin on, the next spin is
    /// armed.
    /// </summary>
    private void onSvrNextStatus(FlashResponseBase prt)
    {
        int theme_id = prt.readUnsignedShort();
        isSpin = false;
        if (cs_mjbingo_main.getInstance != null)
            cs_mjbingo_main.getInstance.nextState(theme_id);
        if (AutoSpinSwitch)
        {
            isAutoSpin = true;
            AutoSpinTimer = 0;
        }
    }

    private void onSvrShuffle(FlashResponseBase prt)
    {
        int[] plate = readBytes(prt);
        if (cs_mjbingo_main.getInstance != null)
            cs_mjbingo_main.getInstance.DoShuffle(plate);
    }
}
