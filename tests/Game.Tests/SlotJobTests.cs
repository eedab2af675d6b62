using System;
using System.Linq;
using TcpNet;
using Xunit;

/// <summary>
/// The slot-family games, each entered from the lobby as the game does it (GMethod.tryJoinGameArea of the table's bet
/// id -> CLIENT_ACTION 15 -> MOVETABLE -> the loading screen's join and sit-down -> the game's scene), then the first
/// step of play: the spin request the game's sender writes and the server's result read by the game's control.
/// The test is the game server (NetCapture); tables come from the shipped slots.xml (bet id -> slot -> machine type).
/// </summary>
public class SlotJobTests
{
    const int SlotAction = (int)slot.protocol.SLOT_ACTION;

    static cs_main Main => cs_main.getInstance;
    static cs_player_self_data Me => cs_player_self_data.getInstance;

    /// <summary>CMD_GAME (u8 game, i16 sub) of this game and sub-command, positioned after the sub.</summary>
    static StandInPacket WaitForGameCmd(NetCapture cap, int game, int sub, Func<StandInPacket, bool> more = null)
    {
        StandInPacket p = cap.WaitFor((int)CMD.CMD_GAME, q => q.U8() == game && q.I16() == sub && (more == null || more(q)));
        p.U8(); p.I16();
        return p;
    }

    /// <summary>
    /// The slot join answer (cs_game_control / cs_classic_control / cs_nineSquare_control.onSvr_joinGameResponse):
    /// u8 reels, u8 bet count, 5 x u32 seat net ids, the bets, one machine with its start layout, then the start win
    /// types (or, for nine-square, the fever star and bell counts).
    /// </summary>
    static Pkt SlotJoin(int game, uint[] bets, int[] layout, bool nineSquare = false)
    {
        Pkt p = GameTestKit.Ctrl(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_JOIN_GAME_RESPONSE).U8(5).U8(bets.Length).U32(0).U32(555).U32(0).U32(0).U32(0);
        foreach (uint b in bets) p.U32(b);
        p.U8(1).U8(layout.Length);
        foreach (int s in layout) p.U8(s);
        return nineSquare ? p.U8(3).U8(1) : p.U8(1).U8(0);
    }

    /// <summary>
    /// The table's join and sit-down as the loading screen runs them: the join (SLOT_ACTION JOIN) under the game id
    /// the scene picks, the answer, the sit-down in the first free seat (seat 1 is taken) and the server's seat.
    /// </summary>
    static void JoinAndSit(NetCapture cap, int game, int sitDownType, uint[] bets, int[] layout, bool nineSquare = false)
    {
        WaitForGameCmd(cap, game, SlotAction, q => q.I16() == DefProtocol.MgID_SlotsFunc.JOIN);
        cap.Send(SlotJoin(game, bets, layout, nineSquare));
        StandInPacket sit = WaitForGameCmd(cap, game, SlotAction, q => q.I16() != DefProtocol.MgID_SlotsFunc.JOIN);
        Assert.Equal((int)ActType.ACT_SLOTS_JOIN, sit.I16());
        Assert.Equal(0, sit.I32()); // the first free seat
        cap.Send(GameTestKit.Ctrl(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_REQUIRE).U16(sitDownType).I32((int)Me.net_id).I32(0));
    }

    /// <summary>
    /// A spin result (readPacket_spinResult): u8 seat, u32 bet per line, u8 lines, u8 multiplier, the symbols, f64 win,
    /// u8 special event, u8 bonus, u8 scatter, the win lines (u8 line, u8 symbol, u8 count, cells), u32 VIP animation,
    /// u8 amount-pay count, u8 win-type count; zeros after it for the fields some machines add.
    /// </summary>
    static Pkt Spin(int game, int ctrl, uint bet, int lines, int[] symbols, double win, int[] winCells, Action<Pkt> vip = null)
    {
        Pkt p = GameTestKit.Ctrl(game, ctrl).U8(0).U32(bet).U8(lines).U8(1).U8(symbols.Length);
        foreach (int s in symbols) p.U8(s);
        p.F64(win).U8(0).U8(0).U8(0).U8(1).U8(1).U8(symbols[winCells[0]]).U8(winCells.Length);
        foreach (int c in winCells) p.U8(c);
        if (vip == null) p.U32(0); else vip(p);
        return p.U8(0).U8(0).Zero(32);
    }

    static readonly int[] Layout15 = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 1, 2, 3, 4, 5, 6 };
    static readonly int[] Result15 = { 7, 7, 7, 1, 2, 3, 4, 5, 6, 8, 9, 1, 2, 3, 4 };

    [Fact]
    public void VideoSlotSpinResultIsAppliedToTheSeat()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 1 is slot 2, machine type 1: a video slot (game 3) in the normal arena.
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(1));
        Assert.Equal(GameConfig.GAME_ID_SLOT, area >> 16);
        Assert.Equal(1, area & 0xFF);
        Assert.Equal(GameConfig.AREA_IN_COMMON, (area >> 12) & 0xF);
        Assert.Equal(GameConfig.GAME_ID_SLOT, Me.table_Info.game_id);
        Assert.Equal(7u, Me.table_Info.game_table_id);

        JoinAndSit(cap, GameConfig.GAME_ID_SLOT, 1, new uint[] { 100, 500 }, Layout15);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<cs_slot_main>());
        cs_game_control gc = Main.getCsGc;
        Assert.True(gc.isSitDown);
        Assert.Equal(0, Me.SeatID);
        Assert.Equal(new uint[] { 100, 500 }, gc.getMachineConfig.bet_buffer);
        Assert.Equal(25, gc.getMachineConfig.max_bet_line); // slots.xml line="25"
        Assert.Equal(Layout15, gc.getStartResultData[0].source_symbol_types);

        // Spin 25 lines at 500 (cs_slot_main's spin call), then the server's result for this seat.
        cs_net_sender_slots.getInstance.sendSpin(25, 500, 1, false, false);
        StandInPacket spin = WaitForGameCmd(cap, GameConfig.GAME_ID_SLOT, (int)slot.protocol.SLOT_SPINEX);
        Assert.Equal(new[] { 25, 500, 1, 0, 0 }, new[] { spin.U8(), spin.I32(), spin.U8(), spin.U8(), spin.U8() });
        cap.Send(Spin(GameConfig.GAME_ID_SLOT, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN, 500, 25, Result15, 2500, new[] { 0, 1, 2 }));
        GameTestKit.RunUntil(() => gc.getResultData[0] != null, "the spin result");
        cs_slots_result_data r = gc.getResultData[0];
        Assert.Equal(Result15, r.source_symbol_types);
        Assert.Equal(2500, r.win_line_value);
        Assert.Equal(500u, r.play_bet);
        Assert.Equal(new[] { 0, 1, 2 }, r.win_line_datas[0].win_locIDs);
        Assert.Equal(7, r.win_line_datas[0].win_symbol);
    }

    [Fact]
    public void Match3ComboSpinIsAppliedAsACombo()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 4 is slot 71, machine type 5: match3 (game 10), which the scene joins as game 10.
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(4));
        Assert.Equal(GameConfig.GAME_ID_MATCH3, area >> 16);
        JoinAndSit(cap, GameConfig.GAME_ID_MATCH3, 1, new uint[] { 100 }, Layout15);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_MATCH3);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<cs_slot_main>());
        Assert.True(Main.getCsGc.isSitDown);

        cap.Send(Spin(GameConfig.GAME_ID_MATCH3, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COMBO_SPIN, 100, 25, Result15, 300, new[] { 0, 1, 2 }));
        GameTestKit.RunUntil(() => Main.getCsGc.getResultData[0] != null, "the combo spin");
        Assert.Equal(Result15, Main.getCsGc.getResultData[0].source_symbol_types);
        Assert.Equal(300, Main.getCsGc.getResultData[0].win_line_value);
    }

    [Fact]
    public void PaylineMagSpinReadsTheMultiplierWalk()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 7 is slot 82, machine type 7: payline mag (game 13).
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(7));
        Assert.Equal(GameConfig.GAME_ID_PAYLINEMAG, area >> 16);
        JoinAndSit(cap, GameConfig.GAME_ID_PAYLINEMAG, 1, new uint[] { 100 }, Layout15);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_PAYLINEMAG);

        // Game 13's spin ends with the packed multipliers (a 4-bit rate per step), the start cell, the steps and the
        // win before the multiplier.
        Pkt p = GameTestKit.Ctrl(GameConfig.GAME_ID_PAYLINEMAG, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN).U8(0).U32(100).U8(50).U8(1).U8(15);
        foreach (int sym in Result15) p.U8(sym);
        p.F64(900).U8(0).U8(0).U8(0).U8(0).U32(0).U8(0).U8(0)
         .I64(0x321).I32(4).I32(3).F64(300);
        cap.Send(p);
        GameTestKit.RunUntil(() => Main.getCsGc.getResultData[0] != null, "the spin");
        cs_slots_result_data r = Main.getCsGc.getResultData[0];
        Assert.Equal(900, r.win_line_value);
        Assert.Equal(4, r.start_pos);
        Assert.Equal(3, r.step_num);
        Assert.Equal(300, r.ori_win);
        Assert.Equal(new[] { 1, 2, 3 }, r.symbol_rate.Take(3));
    }

    [Fact]
    public void CandyPlanetComboSpinReadsTheClusterPayouts()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 9 is slot 115, machine type 31: Candy Planet (game 24, the cluster scene).
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(9));
        Assert.Equal(GameConfig.GAME_ID_CLUSTER, area >> 16);
        JoinAndSit(cap, GameConfig.GAME_ID_CLUSTER, 1, new uint[] { 100 }, new int[30]);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_CLUSTER);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<cs_candyplanet_main>());
        cs_candyplanet_control cc = Main.getCsCandyplanet;
        Assert.True(cc.isSitDown);

        // The cluster result: no VIP or amount-pay fields; each win line carries its own u32 payout and the spin
        // the combo total.
        int[] board = new int[30];
        board[0] = board[1] = board[6] = board[7] = board[12] = 4;
        Pkt p = GameTestKit.Ctrl(GameConfig.GAME_ID_CLUSTER, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COMBO_SPIN).U8(0).U32(100).U8(1).U8(1).U8(30);
        foreach (int sym in board) p.U8(sym);
        p.F64(250).F64(750).U8(0).U8(0).U8(0).U8(1).U8(0).U8(4).U32(250).U8(5).U8(0).U8(1).U8(6).U8(7).U8(12).U8(0);
        cap.Send(p);
        GameTestKit.RunUntil(() => cc.getResultData[0] != null, "the cluster spin");
        cs_slots_result_data r = cc.getResultData[0];
        Assert.Equal(board, r.source_symbol_types);
        Assert.Equal(750, r.comboTotalWinMoney);
        Assert.Equal(250u, r.win_line_datas[0].win_payout);
        Assert.Equal(new[] { 0, 1, 6, 7, 12 }, r.win_line_datas[0].win_locIDs);
    }

    [Fact]
    public void VipSlotSpinReadsTheReelChange()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 10 is slot 79, a VIP machine (vip level 1; the player is VIP 1) of machine type 8: a video slot.
        Assert.True(cs_xml_data.getInstance.isVipSlot(79) > 0);
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(10));
        Assert.Equal(GameConfig.GAME_ID_SLOT, area >> 16);
        Assert.Equal(10, area & 0xFF);
        JoinAndSit(cap, GameConfig.GAME_ID_SLOT, 1, new uint[] { 1000 }, Layout15);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME);

        // A VIP spin: the animation id, then a reel change (multiplier, reels) before the amount-pay count.
        cap.Send(Spin(GameConfig.GAME_ID_SLOT, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN, 1000, 25, Result15, 5000, new[] { 0, 1, 2 },
            v => v.U32(3).U8((int)VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE).U8(2).U8(0x0A)));
        GameTestKit.RunUntil(() => Main.getCsGc.getResultData[0] != null, "the VIP spin");
        cs_slots_result_data r = Main.getCsGc.getResultData[0];
        Assert.Equal(3, r.vipAnim);
        Assert.Equal(VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE, r.vipPacketType);
        Assert.Equal(2, r.reelChangeInfo.multiplier);
        Assert.Equal(0x0A, r.reelChangeInfo.reels);
        Assert.Equal(0, r.AmounPayCount);
    }

    [Fact]
    public void ClassicSlotSpinResultIsApplied()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 6 is slot 83, machine type 11: a classic slot (game 14).
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(6));
        Assert.Equal(GameConfig.GAME_ID_CLASICMACHINE, area >> 16);
        JoinAndSit(cap, GameConfig.GAME_ID_CLASICMACHINE, cs_define_server.FUNC_REQUIRE_TYPE_SITDOWN, new uint[] { 100, 200 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_CLASSIC);
        Assert.Same(cs_classic_main.getInstance, Main.getPM.objProcNow);
        cs_classic_control cc = Main.getCsClassic;
        Assert.True(cc.isSitDown);
        Assert.Equal(new uint[] { 100, 200 }, cc.getMachineConfig.bet_buffer);

        cs_net_sender_slots.getInstance.sendSpin(1, 200, 3, false, false);
        StandInPacket spin = WaitForGameCmd(cap, GameConfig.GAME_ID_CLASICMACHINE, (int)slot.protocol.SLOT_SPINEX);
        Assert.Equal(new[] { 1, 200, 3 }, new[] { spin.U8(), spin.I32(), spin.U8() });
        int[] reels = { 7, 7, 7, 1, 2, 3, 4, 5, 6 };
        cap.Send(Spin(GameConfig.GAME_ID_CLASICMACHINE, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN, 200, 1, reels, 6000, new[] { 0, 1, 2 }));
        GameTestKit.RunUntil(() => cc.getResultData[0] != null, "the classic spin");
        Assert.Equal(reels, cc.getResultData[0].source_symbol_types);
        Assert.Equal(6000, cc.getResultData[0].win_line_value);
    }

    [Fact]
    public void MarioInitSeatsThePlayerAndTheSpinIsRead()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 202 is slot 72, machine type 3: little Mario (game 7), joined as bet 2; the table keeps 202.
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(202));
        Assert.Equal(GameConfig.GAME_ID_MARIO, area >> 16);
        Assert.Equal(2, area & 0xFF);
        Assert.Equal(202u, Me.table_Info.getBetID());

        // The loading screen asks for the table (MARIO_CS_INIT); the answer: bet levels, bars, seats, lights,
        // the 24-cell board, 11 odds, the lowest spin and the bet bases.
        var mario = fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_INIT;
        WaitForGameCmd(cap, GameConfig.GAME_ID_MARIO, mario);
        Pkt init = GameTestKit.Ctrl(GameConfig.GAME_ID_MARIO, 1).U8(2).U8(1).U32(777).U32(0).U32(0).U32(0).U32(0).Zero(3 * 5);
        for (int i = 0; i < 24; i++) init.U8(i % 12);
        for (int i = 0; i < 11; i++) init.U16((i + 1) * 5);
        cap.Send(init.U32(10).U32(100).U32(1000));
        StandInPacket sit = WaitForGameCmd(cap, GameConfig.GAME_ID_MARIO, fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SIT_DOWN);
        Assert.Equal(1, sit.U8()); // seat 0 is taken
        cap.Send(GameTestKit.Ctrl(GameConfig.GAME_ID_MARIO, 4).U8(1));
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_MARIO);
        cs_mario_control mc = Main.getCsMc;
        Assert.True(mc.isSitDown);
        Assert.Equal(1, Me.SeatID);
        Assert.Equal(55, mc.OddsDate.Odds[10]);

        cs_net_sender_mario.getInstance.SendSpin(mc.BetData, false);
        StandInPacket spin = WaitForGameCmd(cap, GameConfig.GAME_ID_MARIO, fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SPIN);
        Assert.Equal((int)mc.BetData.BetNow, spin.I32());
        // The light lands on cell 5 (odds type 3, spin cost 40) with the three slot icons.
        cap.Send(GameTestKit.Ctrl(GameConfig.GAME_ID_MARIO, 6).U8(5).U8(3).U16(40).U8(2).U8(2).U8(9));
        GameTestKit.RunUntil(() => mc.ResultData != null && mc.ResultData.ShowType == 2, "the Mario spin");
        Assert.Equal(40, mc.ResultData.ShowSeed);
        Assert.Equal(3, mc.ResultData.OddsType);
        Assert.Equal(5, mc.ResultData.GetIcon);
        Assert.Equal(new byte[] { 2, 2, 9 }, mc.ResultData.GetSlotIcons);
    }

    [Fact]
    public void NineSquareSpinResultIsApplied()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 3 is slot 33, machine type 4: nine-square (game 8).
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(3));
        Assert.Equal(GameConfig.GAME_ID_9XBAR, area >> 16);
        JoinAndSit(cap, GameConfig.GAME_ID_9XBAR, (int)RequestCode.sitDownFinish, new uint[] { 100 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, nineSquare: true);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_MAIN);
        cs_nineSquare_control ns = Main.getCsNSc;
        Assert.True(ns.isSitDown);

        int[] board = { 3, 3, 3, 1, 2, 4, 5, 6, 7 };
        cap.Send(Spin(GameConfig.GAME_ID_9XBAR, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN, 100, 8, board, 800, new[] { 0, 1, 2 }));
        GameTestKit.RunUntil(() => ns.getResultData[0] != null, "the nine-square spin");
        Assert.Equal(board, ns.getResultData[0].source_symbol_types);
        Assert.Equal(800, ns.getResultData[0].win_line_value);
    }

    [Fact]
    public void SuperEightTableTakesItsOwnSceneAndOpensTheWager()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 8 is slot 86 (machine type 13, a nine-square game 8) which has the Super Eight scene.
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(8));
        Assert.Equal(GameConfig.GAME_ID_9XBAR, area >> 16);
        Assert.Equal(GameConfig.SCENE_IN_GAME_SUPEREIGHT, Main.getPM.scene_name);
        Assert.Equal(GameConfig.LOAD_SUPEREIGHT_ASSETBUNDLE, Main.getPM.action_type);
        JoinAndSit(cap, GameConfig.GAME_ID_9XBAR, (int)RequestCode.sitDownFinish, new uint[] { 100 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, nineSquare: true);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_SUPEREIGHT);
        cs_superEight_main super8 = UnityEngine.Object.FindObjectOfType<cs_superEight_main>();
        Assert.NotNull(super8);
        Assert.True(Main.getCsNSc.isSitDown);

        // The server opens the wager (double-up) for this seat with its income: the scene may then send the wager.
        cap.Clear();
        cap.Send(GameTestKit.Ctrl(GameConfig.GAME_ID_9XBAR, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_ENTER_WAGER).U8(0).F64(1200));
        GameTestKit.RunUntil(() => super8.EnableActWager && super8.EnableWagerBank, "the wager opening");
        super8.SedSeverActWager();
        StandInPacket act = WaitForGameCmd(cap, GameConfig.GAME_ID_9XBAR, SlotAction);
        Assert.Equal((int)DefGame.SLOT_74_ACT_KEY_ENTER_WAGER, act.I16());
        Assert.False(super8.EnableActWager); // one request per opening
    }

    [Fact]
    public void PachislotJoinSeatsThePlayerAndTheSpinIsSent()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Bet id 5 is slot 64, machine type 6: pachislot (game 12).
        var (area, _) = GameTestKit.EnterTable(cap, () => GMethod.tryJoinGameArea(5));
        Assert.Equal(GameConfig.GAME_ID_PACHI, area >> 16);
        Assert.Equal(GameConfig.LOAD_PACHISLOT_ASSETBUNDLE, Main.getPM.action_type);
        int action = fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_ACTION;
        WaitForGameCmd(cap, GameConfig.GAME_ID_PACHI, action, q => q.I16() == DefProtocol.MgID_PACHI_Action.JOIN);
        cap.Send(GameTestKit.Ctrl(GameConfig.GAME_ID_PACHI, cs_pachiSlot_control.ProtocolPachiRecv.JOIN).U32(555).U32(0).U32(0).U32(0).U32(0));
        StandInPacket sit = WaitForGameCmd(cap, GameConfig.GAME_ID_PACHI, action, q => q.I16() == protocol_pachi.pachi_action_protocol.PA_ACTION_SITDOWN);
        sit.I16();
        Assert.Equal(1, sit.I32());
        cap.Send(GameTestKit.Ctrl(GameConfig.GAME_ID_PACHI, cs_pachiSlot_control.ProtocolPachiRecv.SIT_DOWN).U8(1));
        GameTestKit.RunUntil(() => Main.getCsPachiSlot.isSitDown, "the seat");
        Assert.Equal(1, Me.SeatID);
        // (The scene itself waits for the machine's movies, which the patch data does not hold.)

        cs_net_sender_pachiSlot.getInstance.sendSpin(300, false);
        StandInPacket spin = WaitForGameCmd(cap, GameConfig.GAME_ID_PACHI, fish_code.protocol_game.fish_game_type_client_to_gs.PACHISLOT_CS_SPIN);
        Assert.Equal(300, spin.I32());
    }
}
