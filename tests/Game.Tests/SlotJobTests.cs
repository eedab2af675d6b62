extern alias server;
using System;
using System.Linq;
using TcpNet;
using Xunit;
using StandInAccount = server::StandInAccount;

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

    // ---- against the stand-in server, from the guest login ----

    /// <summary>A new guest in the lobby and its account on the stand-in server.</summary>
    static StandInAccount Guest()
    {
        GameTestKit.GuestLoginToLobby();
        return GameTestKit.Server.ById(Me.full_show_info.accID);
    }

    /// <summary>Clicks spin and runs until its result has hidden the buttons and the machine has shown them again.</summary>
    static void SpinAndWait()
    {
        GameTestKit.RunUntil(SpinShown, "the spin button", 30);
        GameTestKit.Click("panel_slot_menu(Clone)/menu_button_3/button_spin");
        GameTestKit.RunUntil(() => !SpinShown(), "the spin's result", 30);
        // A big win holds the next state until its window is closed.
        GameTestKit.RunUntil(() => SpinShown() || GameTestKit.Shown("panel_message_big_win(Clone)/button_x"), "the spin's end", 30);
        if (SpinShown()) return;
        GameTestKit.Click("panel_message_big_win(Clone)/button_x");
        GameTestKit.RunUntil(SpinShown, "the spin's end", 30);
    }

    /// <summary>Enters the table of this bet id as the lobby card does and waits for the game's scene and the seat.</summary>
    static void Enter(int betId, string scene, Func<bool> seated)
    {
        GMethod.tryJoinGameArea(betId);
        GameTestKit.WaitForScene(scene, 60);
        GameTestKit.RunUntil(seated, "the seat", 30);
    }

    static bool SpinShown() => GameTestKit.Shown("panel_slot_menu(Clone)/menu_button_3/button_spin") && GameTestKit.Find("panel_slot_menu(Clone)/menu_button_3/button_spin").GetComponent<UIButtonColor>().isEnabled;

    /// <summary>Plays with the stand-in's slots.xml row of this machine changed as given, then gives it back its shipped values.</summary>
    static void WithMachine(int id, Action play, params (string Name, object Value)[] changes)
    {
        System.Xml.Linq.XElement row = GameTestKit.Server.Slots.First(s => StandInServer.Int(s, "id") == id), shipped = new System.Xml.Linq.XElement(row);
        foreach (var (name, value) in changes) row.SetAttributeValue(name, value);
        try { play(); }
        finally { row.ReplaceAttributes(shipped.Attributes()); }
    }

    /// <summary>Spins (each spin after <paramref name="before"/>) until a spin shows the scatter, and gives its result.</summary>
    static cs_slots_result_data SpinUntilScatter(Action before = null)
    {
        cs_slots_result_data r;
        do
        {
            before?.Invoke();
            GameTestKit.Click("panel_slot_menu(Clone)/menu_button_3/button_spin", 30);
            GameTestKit.RunUntil(() => !SpinShown(), "the spin's result", 30);
            GameTestKit.RunUntil(() => SpinShown() || Main.getCsGc.getResultData[Me.SeatID].scatter, "the spin's end", 30);
            r = Main.getCsGc.getResultData[Me.SeatID];
        } while (!r.scatter);
        return r;
    }

    /// <summary>
    /// Runs the free spins to their end window: what the menu's counter (its digits' sprites) showed on each free spin,
    /// by the spins it had left; <paramref name="spun"/> sees each free spin's result.
    /// </summary>
    static System.Collections.Generic.Dictionary<int, string> FreeSpinCounters(Action<cs_slots_result_data> spun = null)
    {
        UnityEngine.Transform info = GameTestKit.Find("panel_slot_menu(Clone)").transform.Find("free_spin_info");
        var shown = new System.Collections.Generic.Dictionary<int, string>();
        GameTestKit.RunUntil(() =>
        {
            cs_slots_result_data f = Main.getCsGc.getResultData[Me.SeatID];
            if (f.remain > 0 && info.gameObject.activeSelf && !shown.ContainsKey(f.remain) && info.childCount > 0)
            {
                UnityEngine.Transform counter = info.GetChild(info.childCount - 1);
                shown[f.remain] = string.Concat(Enumerable.Range(0, counter.childCount).Reverse().Select(i => counter.GetChild(i).GetComponent<UISprite>().spriteName.Substring("freespin_".Length)));
                spun?.Invoke(f);
            }
            return GameTestKit.Shown("panel_message_FreeSpinEnd(Clone)/button_enter");
        }, "the free spins' end", 120);
        return shown;
    }

    /// <summary>Clicks the bet button once for each bet and checks the menu's bet after each click.</summary>
    static void WalkBets(params string[] bets)
    {
        GameTestKit.RunUntil(SpinShown, "the menu", 30);
        foreach (string bet in bets)
        {
            GameTestKit.Click("panel_slot_menu(Clone)/menu_button_1/button_bet");
            Assert.Equal(bet, GameTestKit.Label("panel_slot_menu(Clone)/menu_info/label_bet_num"));
        }
    }

    [Fact]
    public void VideoSlotSpinsGrantExperienceUntilTheLevelTablesUnlockAndShowTheWin()
    {
        StandInAccount acc = Guest();
        GameTestKit.Click("ObjectBigMainTable(Clone)/ButtonIn");
        GameTestKit.Run(60);
        GameTestKit.Click("ObjectBigMainTable(Clone)/ButtonIn");
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME, 60);
        Assert.Equal(1u, Me.full_show_info.main_level);
        // The bet button walks the bets the level opens (betsetting.xml) and wraps: at level 1, 100 and 500.
        WalkBets("500", "100");
        // 25 lines at 100 take 2,500 and grant 250 experience a spin: level 2 at 1,000 (level.xml exp 10), 3 at 3,000.
        bool won = false;
        for (int spin = 1; spin <= 12 || !won; spin++)
        {
            double before = acc.Money;
            SpinAndWait();
            double win = Main.getCsGc.getResultData[Me.SeatID].win_line_value;
            Assert.Equal(before - 2500 + win, acc.Money);
            if (win > 0 && !won)
            {
                won = true;
                GameTestKit.RunUntil(() => GameTestKit.Label("panel_slot_menu(Clone)/menu_info/label_win_num") == GMethod.conversionCashPoint(win, 3, ","), "the win read-out");
            }
            Assert.Equal(250.0 * spin, Me.full_show_info.main_exp);
            GameTestKit.RunUntil(() => Me.full_show_info.main_level == (uint)acc.Level, "the level");
            if (spin == 3 || spin == 4 || spin == 11 || spin == 12) Assert.Equal(spin < 4 ? 1 : spin < 12 ? 2 : 3, acc.Level);
            if (spin == 12) WalkBets("500", "1,000", "100"); // level 3 opens 1,000; 5,000 waits for level 5
            Assert.True(spin < 400, "no win in 400 spins");
        }
        Assert.True(acc.Level >= 3);
    }

    [Fact]
    public void TheSlotsTopBarShowsThePoolOnEntryAndAsItsSpinGrowsIt()
    {
        Guest();
        GameTestKit.Server.AddToJackpot(GameConfig.GAME_ID_SLOT, 1, 1000); // others' bets before the player comes
        Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
        // The video slots' pool, as the lobby's top bar shows it, then the spin's bet of 2,500 added.
        Func<double, string> coins = v => v.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
        double pool = GameTestKit.Server.Jackpot(GameConfig.GAME_ID_SLOT, -1);
        GameTestKit.RunUntil(() => GameTestKit.Label("PanelTopBar(Clone)/Content/Carousel/JP/LabelJP") == coins(pool), "the pool on entry");
        SpinAndWait();
        GameTestKit.RunUntil(() => GameTestKit.Label("PanelTopBar(Clone)/Content/Carousel/JP/LabelJP") == coins(pool + 2500), "the grown pool");
    }

    [Fact]
    public void GambleIsOfferedAfterAWinAndItsPickIsPaidOrTaken()
    {
        StandInAccount acc = Guest();
        Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
        cs_slots_result_data r;
        do
        {
            SpinAndWait();
            r = Main.getCsGc.getResultData[Me.SeatID];
        } while (r.win_line_value == 0);
        // The win is paid and the gamble offered (GAMBLE_DECISION): the gamble button opens the double-up with it.
        Assert.True(GameTestKit.Find("panel_slot_menu(Clone)/menu_button_1/button_gamble").GetComponent<UIButtonColor>().isEnabled);
        double paid = acc.Money;
        GameTestKit.Click("panel_slot_menu(Clone)/menu_button_1/button_gamble");
        GameTestKit.RunUntil(() => GameTestKit.Label("panel_gamble(Clone)/label_bank") == GMethod.conversionCashPoint(r.win_line_value), "the gamble's bank");
        GameTestKit.RunUntil(() => GameTestKit.Find("panel_gamble(Clone)/button_red").GetComponent<UIButton>().isEnabled, "the colour buttons");
        GameTestKit.Click("panel_gamble(Clone)/button_red");
        GameTestKit.RunUntil(() => acc.Money != paid, "the gamble's outcome");
        Assert.Contains(acc.Money, new[] { paid + r.win_line_value, paid - r.win_line_value });
    }

    [Fact]
    public void SpinWithoutTheMoneyIsRefusedWithTheMoneyNoticeAndAutoSpinStops()
    {
        StandInAccount acc = Guest();
        Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
        acc.Money = 3000; // one spin of 2,500
        // Auto spin takes the one spin and the next is refused: the money notice, auto spin off and the menu back.
        GameTestKit.Click("panel_slot_menu(Clone)/menu_button_2/button_auto");
        GameTestKit.RunUntil(() => !Main.getCsGc.AutoSpinSwitch && SpinShown(), "the refused auto spin", 60);
        Assert.InRange(acc.Money, 0, 2499); // 500 and any win of the spins taken: short of the next spin
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelMessageYesNo(Clone)/ButtonYes"), "the money notice");
        Assert.True(GameTestKit.Find("panel_slot_menu(Clone)/menu_button_1/button_bet").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AutoSpinStartedWithTooLittleMoneyStopsAtItsFirstSpin()
    {
        StandInAccount acc = Guest();
        Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
        acc.Money = 500;
        // The big win's auto-skip tick (extra flag 4, client action 42) is kept by the server: the next login ticks it.
        GameTestKit.Click("panel_slot_menu(Clone)/menu_button_2/object_auto_skip/button_skip_big_win");
        GameTestKit.Click("panel_slot_menu(Clone)/menu_button_2/button_auto");
        Assert.True(Main.getCsGc.AutoSpinSwitch);
        GameTestKit.RunUntil(() => !Main.getCsGc.AutoSpinSwitch && SpinShown(), "the refused auto spin", 30);
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelMessageYesNo(Clone)/ButtonYes"), "the money notice");
        Assert.Equal(500, acc.Money);
        GameTestKit.GuestLoginToLobby(UnityEngine.SystemInfo.deviceUniqueIdentifier);
        Assert.True(Main.getCsGc.isAutoSpinSkip[1]);
    }

    [Fact]
    public void SuperEightTableTakesItsOwnSceneAndOpensTheWager()
    {
        Guest();
        // Bet id 8 is slot 86 (machine type 13, a nine-square game 8) which has the Super Eight scene.
        Enter(8, GameConfig.SCENE_IN_GAME_SUPEREIGHT, () => Main.getCsNSc.isSitDown);
        Assert.Equal(GameConfig.GAME_ID_9XBAR, Me.table_Info.game_id);
        Assert.Equal(GameConfig.LOAD_SUPEREIGHT_ASSETBUNDLE, Main.getPM.action_type);
        cs_superEight_main super8 = UnityEngine.Object.FindObjectOfType<cs_superEight_main>();
        Assert.NotNull(super8);

        // The wager (double-up) opening for this seat with its income, which this server never sends (it plays no
        // bonus): the scene may then send the wager, once. (The handler goes on to move the scene's news panel, which
        // the scene's blank bundle content never lets it build: the frame loop would log that error.)
        Record.Exception(() => GameTestKit.Feed(GameTestKit.Ctrl(GameConfig.GAME_ID_9XBAR, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_ENTER_WAGER).U8(Me.SeatID).F64(1200)));
        GameTestKit.RunUntil(() => super8.EnableActWager && super8.EnableWagerBank, "the wager opening");
        var asked = new System.Collections.Generic.List<string>();
        Action<string> log = GameTestKit.Server.Log;
        GameTestKit.Server.Log = line => { lock (asked) asked.Add(line); log(line); };
        try
        {
            super8.SedSeverActWager();
            super8.SedSeverActWager();
            string wager = string.Format("action {0} ", DefGame.SLOT_74_ACT_KEY_ENTER_WAGER);
            GameTestKit.RunUntil(() => { lock (asked) return asked.Any(l => l.Contains(wager)); }, "the wager request");
            GameTestKit.Run(30);
            lock (asked) Assert.Single(asked, l => l.Contains(wager));
        }
        finally { GameTestKit.Server.Log = log; }
    }

    [Fact]
    public void Match3SpinIsAnsweredAsAComboWithTheBetTaken()
    {
        StandInAccount acc = Guest();
        // Reached from the video slot: the spin to level 2 (ocean with only symbol 4, three lines of 10 x 100) shows
        // the machines it unlocks, match3 first, whose icon, while the reels turn, leaves for the lobby (change slot),
        // which joins it; the spin's win is kept.
        acc.Exp = 750;
        WithMachine(2, () =>
        {
            Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
            GameTestKit.Click("panel_slot_menu(Clone)/menu_button_3/button_spin");
            GameTestKit.Click("GridUnlockSlot/ObjectLevelUpIcon(Clone)/ButtonIn", 30);
            GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_MATCH3, 60);
        }, ("scatter", 0), ("symbol", 4), ("paytable1", "5,4,3:10,10,10"));
        GameTestKit.RunUntil(() => Main.getCsGc.isSitDown, "the seat", 30);
        double money = StandInServer.StartingMoney - 2500 + 3000;
        Assert.Equal(money, acc.Money);
        cs_slots_result_data ocean = Main.getCsGc.getResultData[Me.SeatID];
        cs_net_sender_slots.getInstance.sendSpin(25, 100, 1, false, false);
        GameTestKit.RunUntil(() => Main.getCsGc.getResultData[Me.SeatID] != ocean, "the combo spin");
        cs_slots_result_data r = Main.getCsGc.getResultData[Me.SeatID];
        Assert.Equal(15, r.source_symbol_types.Length);
        Assert.Equal(money - 2500, acc.Money);
        Assert.All(r.win_line_datas, w => Assert.All(w.win_locIDs, c => Assert.Equal(w.win_symbol, r.source_symbol_types[c])));
    }

    [Fact]
    public void PaylineMagSpinCarriesAPlainMultiplierWalk()
    {
        StandInAccount acc = Guest();
        Enter(7, GameConfig.SCENE_IN_GAME_PAYLINEMAG, () => Main.getCsGc.isSitDown);
        cs_net_sender_slots.getInstance.sendSpin(50, 100, 1, false, false);
        GameTestKit.RunUntil(() => Main.getCsGc.getResultData[Me.SeatID] != null, "the spin");
        cs_slots_result_data r = Main.getCsGc.getResultData[Me.SeatID];
        Assert.Equal(r.win_line_value, r.ori_win);
        Assert.Equal(0, r.step_num);
        Assert.Equal(1, r.symbol_rate[0]);
        Assert.Equal(StandInServer.StartingMoney - 5000, acc.Money);
    }

    [Fact]
    public void CandyPlanetSpinPaysItsClusters()
    {
        StandInAccount acc = Guest();
        Enter(9, GameConfig.SCENE_IN_GAME_CLUSTER, () => Main.getCsCandyplanet.isSitDown);
        cs_candyplanet_control cc = Main.getCsCandyplanet;
        cs_net_sender_slots.getInstance.sendSpin(1, 1000, 1, false, false);
        GameTestKit.RunUntil(() => cc.getResultData[Me.SeatID] != null, "the cluster spin");
        cs_slots_result_data r = cc.getResultData[Me.SeatID];
        Assert.Equal(30, r.source_symbol_types.Length);
        Assert.Equal(r.win_line_value, r.comboTotalWinMoney);
        Assert.Equal(r.win_line_value, r.win_line_datas.Sum(w => (double)w.win_payout));
        Assert.All(r.win_line_datas, w => Assert.True(w.win_locIDs.Length >= 5));
        Assert.Equal(StandInServer.StartingMoney - 1000, acc.Money);
    }

    [Fact]
    public void ClassicSpinIsAnsweredInTheClassicLayout()
    {
        StandInAccount acc = Guest();
        Enter(6, GameConfig.SCENE_IN_GAME_CLASSIC, () => Main.getCsClassic.isSitDown);
        // The top bar shows the player's level and money.
        GameTestKit.RunUntil(() => GameTestKit.Label("PanelTopBar(Clone)/Content/LabelLevel") == "[b]1[/b]"
            && GameTestKit.Label("PanelTopBar(Clone)/Content/LabelCoin") == "1,000,000", "the level and money shown");
        cs_classic_control cc = Main.getCsClassic;
        cs_net_sender_slots.getInstance.sendSpin(1, 200, 3, false, false);
        GameTestKit.RunUntil(() => cc.getResultData[Me.SeatID] != null, "the classic spin");
        Assert.Equal(9, cc.getResultData[Me.SeatID].source_symbol_types.Length);
        Assert.Equal(1, cc.getResultData[Me.SeatID].WildWinScale);
        Assert.Equal(StandInServer.StartingMoney - 600, acc.Money);
        // The top bar's settings open the machine's side bar, whose daily quest opens.
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonSetting");
        GameTestKit.Click("PanelSideBar(Clone)/MenuContent/Scroll_menu/content/Activity4");
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_dailyquest(Clone)"), "the daily quest");
        GameTestKit.OpenTheDailyQuestAgainInTheLobby();
    }

    [Fact]
    public void NineSquareSpinIsAnsweredInTheNineSquareLayout()
    {
        StandInAccount acc = Guest();
        Enter(3, GameConfig.SCENE_IN_GAME_MAIN, () => Main.getCsNSc.isSitDown);
        cs_nineSquare_control ns = Main.getCsNSc;
        cs_net_sender_slots.getInstance.sendSpin(8, 100, 1, false);
        GameTestKit.RunUntil(() => ns.getResultData[Me.SeatID] != null, "the nine-square spin");
        Assert.Equal(9, ns.getResultData[Me.SeatID].source_symbol_types.Length);
        Assert.Equal(StandInServer.StartingMoney - 800, acc.Money);
    }

    [Fact]
    public void MarioSpinLandsTheLightOnABoardIconAndPaysWhenItStops()
    {
        StandInAccount acc = Guest();
        Enter(202, GameConfig.SCENE_IN_GAME_MARIO, () => Main.getCsMc.isSitDown);
        cs_mario_control mc = Main.getCsMc;
        cs_net_sender_mario.getInstance.SendSpin(mc.BetData, false);
        GameTestKit.RunUntil(() => mc.ResultData != null && mc.ResultData.GetIcon > 0, "the Mario spin");
        Assert.Equal(StandInServer.StartingMoney - mc.BetData.BetNow * mc.BetData.AllBetValue, acc.Money);
        cs_net_sender_mario.getInstance.SendSpinEnd(0, 0, 0);
        GameTestKit.RunUntil(() => !mc.isSpin, "the spin's end");
    }

    [Fact]
    public void PachislotLoadsItsBlankMoviesJoinsAndSpins()
    {
        StandInAccount acc = Guest();
        Enter(5, GameConfig.SCENE_IN_GAME_PACHISLOT, () => Main.getCsPachiSlot.isSitDown);
        Assert.True(System.IO.File.Exists(UnityEngine.Application.persistentDataPath + "/64MovieFileVersion.txt"));
        double before = acc.Money;
        cs_net_sender_pachiSlot.getInstance.sendSpin(300, false);
        GameTestKit.RunUntil(() => acc.Money != before, "the pachislot spin");
        Assert.Contains(acc.Money - before, new[] { -300.0, 3000 - 300, 6000 - 300, 9000 - 300 });
    }

    [Fact]
    public void ASpinReachesTheTopLevelTenWithoutAskingPastTheTable()
    {
        StandInAccount acc = Guest();
        acc.Exp = 100 * 447.5; // one spin short of level 10 (level.xml exp 450)
        Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
        SpinAndWait();
        GameTestKit.RunUntil(() => Me.full_show_info.main_exp == 45000, "the experience");
        // The last row (exp 550) is the top's threshold: level 10 is reached, and no row past the table is looked up.
        GameTestKit.RunUntil(() => GameTestKit.Label("PanelTopBar(Clone)/Content/LabelLevel") == "[b]10[/b]", "the level shown");
        Assert.Equal(10, acc.Level);
        lock (GameTestKit.Errors) Assert.DoesNotContain(GameTestKit.Errors, e => e.StartsWith("_xmlLevelDataDic"));
    }

    [Fact]
    public void TheSlotsTournamentBoardShowsThePlayersOwnScoreAndSpinsInTheirRow()
    {
        // Tournament 1's round runs now (no cool-down), and no boss fight puts its own board in the slot.
        System.Xml.Linq.XElement tournament = GameTestKit.Server.Tournaments.First(t => StandInServer.Int(t, "tournament_id") == 1);
        string coolDown = (string)tournament.Attribute("cool_down_sec");
        tournament.SetAttributeValue("cool_down_sec", 0);
        GameTestKit.Server.RunningActivities = new System.Collections.Generic.HashSet<int>();
        try
        {
            Guest();
            // The big table's video slot, slot 2, is a machine of tournament 1 (slots.xml tournament_machine).
            GameTestKit.EnterBigTableSlot();
            SpinAndWait();
            double win = Main.getCsGc.getResultData[Me.SeatID].win_line_value;
            // The player's row is the one the board's frame marks: this spin's win as its score, one spin of one.
            UnityEngine.Transform list = GameTestKit.Find("panel_tournament_inFishHunterGame(Clone)/TopicType_0/panel_rank/list_anchor").transform;
            Func<string, string> mine = label => Enumerable.Range(0, list.childCount).Select(list.GetChild)
                .Where(r => r.name == "info_tournament_rank(Clone)" && r.localPosition.y + 2 == list.Find("Sprite_frame").localPosition.y)
                .Select(r => r.Find(label).GetComponent<UILabel>().text).FirstOrDefault();
            GameTestKit.RunUntil(() => mine("label_spin") == cs_xml_data.getInstance.getStr(475) + ":1 / 1", "the player's row");
            Assert.Equal(string.Format(GMethod.getLocalizeString("406"), win > 0 ? GMethod.conversionCash(win, 1) : "-------"), mine("label_score"));
        }
        finally
        {
            tournament.SetAttributeValue("cool_down_sec", coolDown);
            GameTestKit.Server.RunningActivities = null;
        }
    }

    [Fact]
    public void ThreeScattersPlayTheFreeSpinsThenTheirEndWindowAndTheIdle()
    {
        // The ocean slot with its shipped scatter rule, only the symbols up to those its pay table pays (wild, scatter,
        // bonus, 4 and 5), so the scatter comes within a few spins and the free spins win, and small pays, so no win is
        // big.
        WithMachine(2, () =>
        {
            StandInAccount acc = Guest();
            Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
            double before = 0;
            cs_slots_result_data r = SpinUntilScatter(() => before = acc.Money);
            // The scatter marks its cells; 3, 4 or 5 give the pay table's 10, 20 or 40 free spins on 25 lines.
            Assert.All(r.win_scatter_data.loc, c => Assert.Equal((int)cs_game_data.symbol_Status.FREE_SPIN, r.source_symbol_types[c]));
            int spins = new[] { 10, 20, 40 }[Math.Min(5, r.win_scatter_data.loc.Length) - 3];
            // Each free spin shows the spins left on the menu's counter and pays its win.
            double wins = r.win_line_value;
            var shown = FreeSpinCounters(f => wins += f.win_line_value);
            Assert.Equal(Enumerable.Range(1, spins).Reverse(), shown.Keys);
            Assert.All(shown, s => Assert.Equal(s.Key.ToString(), s.Value));
            // The end window shows the free spins and their win; the money has the spin's bet only, and every win.
            Assert.Equal(spins.ToString(), GameTestKit.Label("panel_message_FreeSpinEnd(Clone)/label_num"));
            Assert.Equal(GMethod.conversionCashPoint(wins - r.win_line_value, 3, ","), GameTestKit.Label("panel_message_FreeSpinEnd(Clone)/label_win"));
            Assert.Equal(before - 2500 + wins, acc.Money);
            // The free-spin end (OB_FREE_SPIN_END_Who_OVER) has put the counter away; OK gives the machine back.
            Assert.False(GameTestKit.Find("panel_slot_menu(Clone)").transform.Find("free_spin_info").gameObject.activeSelf);
            GameTestKit.Run(30); // the window's slide-in (0.75 s) ends before it takes a click
            GameTestKit.Click("panel_message_FreeSpinEnd(Clone)/button_enter");
            GameTestKit.RunUntil(SpinShown, "the idle machine", 30);
        }, ("scatter", 1), ("symbol", 5), ("paytable1", "5,4,3:10,10,10"), ("paytable2", "5,4,3:10,10,10"));
    }

    [Fact]
    public void MedusaFreeSpinsCountThePackedSpinsPlayedThroughToTheIdle()
    {
        // Medusa (slot 79, bet id 10) gets its free-spin count packed (spins played << 16 | left): its menu's counter
        // shows the spins played, and its own reel manager (slot_main_game/slot_game_0's child) marks the last one.
        // As on ocean: the scatter within a few spins, no big win.
        WithMachine(79, () =>
        {
            Guest();
            Enter(10, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
            cs_slots_result_data r = SpinUntilScatter();
            int spins = new[] { 10, 20, 40 }[Math.Min(5, r.win_scatter_data.loc.Length) - 3];
            Assert.Equal(Enumerable.Range(1, spins).Select(n => n.ToString()), FreeSpinCounters().Values);
            Assert.Equal(spins.ToString(), GameTestKit.Label("panel_message_FreeSpinEnd(Clone)/label_num"));
            GameTestKit.Run(30);
            GameTestKit.Click("panel_message_FreeSpinEnd(Clone)/button_enter");
            GameTestKit.RunUntil(SpinShown, "the idle machine", 30);
        }, ("scatter", 1), ("symbol", 5), ("paytable1", "5,4,3:10,10,10"), ("paytable2", "5,4,3:10,10,10"));
    }

    [Fact]
    public void ABigWinShowsItsWindowWhichClosesToTheIdle()
    {
        // The ocean slot with only symbol 4 (paytable1 "5,4,3:500,..."): every spin is five of it on the three row
        // lines, 1,500 times the line bet, 60 times the 25 lines' bet, past slots.xml bigwin_mul_silver (50).
        WithMachine(2, () =>
        {
            StandInAccount acc = Guest();
            Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
            double before = acc.Money;
            GameTestKit.Click("panel_slot_menu(Clone)/menu_button_3/button_spin");
            // The window counts the win up; its close button shows once the count has ended (hideCoin). The machine
            // waits for its close: no menu (and, on auto spin, no next spin) before.
            GameTestKit.RunUntil(() => !SpinShown() && GameTestKit.Shown("panel_message_big_win(Clone)/button_x"), "the count's end", 30);
            Assert.Equal("150,000", GameTestKit.Label("panel_message_big_win(Clone)/label_coin"));
            GameTestKit.Click("panel_message_big_win(Clone)/button_x");
            Assert.Equal(before + 1500 * 100 - 2500, acc.Money);
            // Its close gives the machine back with the gamble's offer.
            GameTestKit.RunUntil(SpinShown, "the idle machine", 30);
            Assert.True(GameTestKit.Find("panel_slot_menu(Clone)/menu_button_1/button_gamble").GetComponent<UIButtonColor>().isEnabled);
            Assert.Null(GameTestKit.Find("panel_message_big_win(Clone)"));
            // On auto spin (after the first big win's rate-us question) the next big win's window counts up too, over
            // the one spin, and its close starts the next.
            GameTestKit.Click("PanelMessageYesNo(Clone)/ButtonNo");
            before = acc.Money;
            GameTestKit.Click("panel_slot_menu(Clone)/menu_button_2/button_auto");
            GameTestKit.RunUntil(() => GameTestKit.Shown("panel_message_big_win(Clone)/button_x"), "the auto spin's count", 30);
            Assert.Equal(before + 1500 * 100 - 2500, acc.Money);
            GameTestKit.Click("panel_message_big_win(Clone)/button_x");
            GameTestKit.RunUntil(() => acc.Money < before + 1500 * 100 - 2500, "the next auto spin", 30);
            // Left for the lobby while its reels turn, that spin keeps its win.
            GameTestKit.Click("Content/ButtonBacklobby");
            GameTestKit.WaitForScene("_Lobby");
            Assert.Equal(before + 2 * (1500 * 100 - 2500), acc.Money);
        }, ("symbol", 4));
    }

    [Fact]
    public void AFreeSpinsBigWinClosesToTheNextFreeSpin()
    {
        // Ocean with its scatter rule and symbol 4 alone besides the specials: the paid spin shows the scatter (half the
        // cells) and wins free spins, whose reels hold no scatter, so each free spin is five 4s a row, a big win.
        WithMachine(2, () =>
        {
            Guest();
            Enter(1, GameConfig.SCENE_IN_GAME, () => Main.getCsGc.isSitDown && SpinShown());
            GameTestKit.Click("panel_slot_menu(Clone)/menu_button_3/button_spin");
            GameTestKit.RunUntil(() => GameTestKit.Shown("panel_message_big_win(Clone)/button_x"), "a free spin's big win", 60);
            Assert.True(Main.getCsGc.getResultData[Me.SeatID].scatter || Main.getCsGc.getResultData[Me.SeatID].remain > 0);
            // Its window's close asks for the next state: the next free spin, again a big win (after the first big win's
            // rate-us question).
            GameTestKit.Click("panel_message_big_win(Clone)/button_x");
            GameTestKit.RunUntil(() => GameTestKit.Shown("PanelMessageYesNo(Clone)/ButtonNo"), "the rate-us question", 30);
            Assert.Equal("Enjoying the game? Would you like to rate us?", GameTestKit.Label("PanelMessageYesNo(Clone)/Content"));
            GameTestKit.Click("PanelMessageYesNo(Clone)/ButtonNo");
            GameTestKit.RunUntil(() => GameTestKit.Shown("panel_message_big_win(Clone)/button_x"), "the next free spin's big win", 60);
        }, ("scatter", 1), ("symbol", 4));
    }
}
