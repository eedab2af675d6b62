using System;
using System.Linq;
using TcpNet;
using Xunit;

/// <summary>
/// The table, card and other games, each entered the way the lobby enters it (the table data's or panel's join call,
/// or the game's own loader), then the first step of play through the game's senders and reply handlers: against the
/// stand-in server where it answers, with the test as the game server (NetCapture) or feeding the server's packet
/// where it does not.
/// </summary>
public class TableGameJobTests
{
    static cs_main Main => cs_main.getInstance;
    static cs_player_self_data Me => cs_player_self_data.getInstance;

    [Fact]
    public void FivePokerInitSeatsThePlayerAndTheFinalDealIsRanked()
    {
        GameTestKit.GuestLoginToLobby();
        // FivePokerTableData joins table 1 of game 9; the loading screen asks for the table and the stand-in seats the
        // player.
        Table(30000).GotoTable();
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_5POKER);
        cs_5Poker_control pk = Main.getCs5Poker;
        GameTestKit.RunUntil(() => pk.isSitDown, "the seat");
        Assert.Equal(GameConfig.GAME_ID_5POKER, Me.table_Info.game_id);

        // The server's final deal (the stand-in deals none): four kings and a two, 2,500 won.
        int[] hand = { 13, 26, 39, 52, 2 };
        Pkt deal = GameTestKit.Ctrl(GameConfig.GAME_ID_5POKER, cs_5Poker_control.Protocol5PokerRecv.DEAL).U8(1);
        foreach (int c in hand) deal.U8(c);
        GameTestKit.Feed(deal.F64(2500).U8(0).U8(0));
        Assert.Equal(hand, pk.get5PokerCardData[0]);
        Assert.Equal(6, pk.get5pokerRewardType[0]); // DefFivePokerReward.Four_Of_A_Kind
    }

    [Fact]
    public void FishHunterJoinSeatsThePlayer()
    {
        GameTestKit.GuestLoginToLobby();
        // FishHunterTableData joins table 1 of game 21; the loading screen joins, asks for the first free of the four
        // seats the answer lists, and the stand-in seats the player there.
        Table(100001).GotoTable();
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_FISHHUNTER);
        Assert.Equal(GameConfig.GAME_ID_FISH_HUNTER, Me.table_Info.game_id);
        GameTestKit.RunUntil(() => Main.getCsFishHunter.isSitDown, "the seat");
        Assert.InRange(Me.SeatID, 0, 3);
    }

    [Fact]
    public void FishHunterTakesTheTideAndTheHitsBeforeItsSceneRuns()
    {
        GameTestKit.GuestLoginToLobby();
        Table(100001).GotoTable();
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_FISHHUNTER);
        GameTestKit.RunUntil(() => Main.getCsFishHunter.isSitDown, "the seat");
        // The seated player's control takes the server's fish tide and a hit's reward while no scene script runs
        // (here its engine scene is absent, as before the scene has loaded).
        Assert.Null(cs_fishhunter_main.getInstance);
        GameTestKit.Errors.Clear();
        GameTestKit.Feed(GameTestKit.Ctrl(GameConfig.GAME_ID_FISH_HUNTER, cs_fishhunter_control.ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_STATE)
            .I32((int)TimeState.FishTide).I32(1));
        GameTestKit.Feed(GameTestKit.Ctrl(GameConfig.GAME_ID_FISH_HUNTER, cs_fishhunter_control.ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_HITREWARD)
            .I32(Me.SeatID).I32(7).I64(500));
        Assert.DoesNotContain(GameTestKit.Errors, e => e.Contains("cs_fishhunter_control"));
    }

    [Fact]
    public void RouletteRoomsUnlockByLevelAndTheStandInDrawsAndPays()
    {
        GameTestKit.GuestLoginToLobby();
        // The roulette table opens the room list: room 1 is open at level 1, rooms 2-4 unlock at the levels level.xml
        // gives roulette (3, 6, 9).
        Table(10000).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Shown("Button_LobbyRoom1"), "the room list");
        Assert.Equal(new[] { true, false, false, false },
            Enumerable.Range(1, 4).Select(i => GameTestKit.Find("Button_LobbyRoom" + i).GetComponent<UIButton>().isEnabled).ToArray());
        // Each room shows its lowest and highest bet from the server's table list, once it has come.
        GameTestKit.RunUntil(() => GameTestKit.Label("Button_LobbyRoom1/NumMin") != "0", "the table list");
        Assert.Equal(new[] { "100", "10K", "500", "50K", "1K", "100K", "5K", "500K" },
            Enumerable.Range(1, 4).SelectMany(i => new[] { GameTestKit.Label("Button_LobbyRoom" + i + "/NumMin"), GameTestKit.Label("Button_LobbyRoom" + i + "/NumMax") }));
        GameTestKit.Click("Button_LobbyRoom1");
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_ROULETTE);
        Assert.True(Main.getCsRc.isSitDown);

        // Two chips on 7 and one on 20 (straight-up areas: number + 2) at the room's lowest bet (100); the spin sends
        // the bets and closes them, the stand-in draws the number and pays 36 times a winning stake.
        cs_roulette_main roulette = UnityEngine.Object.FindObjectOfType<cs_roulette_main>();
        double before = Me.full_show_info.money;
        roulette.goMinStake();
        roulette.setStakeNum(7 + 2, 2);
        roulette.upStakeNum(20 + 2);
        roulette.onSpin(false);
        GameTestKit.RunUntil(() => Main.getCsRc.WinNumber >= 0, "the winning number"); // none (-1) before the first spin
        int number = Main.getCsRc.WinNumber;
        double win = number == 7 ? 200 * 36 : number == 20 ? 100 * 36 : 0;
        GameTestKit.RunUntil(() => Me.full_show_info.money == before - 300 + win, "the money after " + number);
    }

    [Fact]
    public void OtherGameCardsOpenOnTheServersNotices()
    {
        GameTestKit.GuestLoginToLobby();
        // Mahjong bingo's open state, the horse racing hall's tables and the lottery round open their lobby tables.
        GameTestKit.RunUntil(() => !Table(90001).IsClose && !Table(80000).IsClose && !Table(40000).IsClose, "the open tables");
        Assert.True(Main.getCsLo._nLastTime > 0);
    }

    [Fact]
    public void FishHunter2RoomsSeatThePlayerAndTheGameStarts()
    {
        GameTestKit.GuestLoginToLobby();
        // The table asks for the rooms (fish2_bullet_bet.xml's bets in each); room 1 joins, the stand-in seats the
        // player as the loading screen waits, and the scene's game-ready gets the game start with the server's clock.
        long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Table(120001).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Label("bet_options/lobby_opt1/betLabel") == "10~100", "the rooms");
        GameTestKit.Click("bet_options/lobby_opt1");
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_FISHHUNTER2);
        Assert.True(Main.getFH2Services.isSitDown);
        Assert.InRange(FH2Data.GetSeatID(), 0, FH2Data.totalSeat - 1);
        GameTestKit.RunUntil(() => FH2Data.serverTimeStamp >= before, "the game start");
    }

    [Fact]
    public void MonopolyRoomsLetThePlayerJoin()
    {
        GameTestKit.GuestLoginToLobby();
        // The table asks for the rooms (CLIENT_ACTION 69); the lobby's table list opened rooms 1-4 (betsetting.xml's bets).
        Table(80001).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Shown("bet_options/_mnpl_lobby_opt (0)"), "the rooms");
        // A room says its buy-in and its rules in words; the top bar's back shows the other games in the lobby's place.
        Assert.Equal(new[] { "Buy-in 10K", "Buy-in 50K", "Buy-in 100K", "Buy-in 500K" },
            Enumerable.Range(0, 4).Select(i => GameTestKit.Label("bet_options/_mnpl_lobby_opt (" + i + ")/button/title_text")));
        Assert.Equal("Buy in: Off   Card snatch: Off", GameTestKit.Label("bet_options/_mnpl_lobby_opt (0)/rules/text"));
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonBacklobby");
        GameTestKit.RunUntil(() => !GameTestKit.Shown("bet_options/_mnpl_lobby_opt (0)"), "the other games");
        Table(80001).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Shown("bet_options/_mnpl_lobby_opt (0)"), "the rooms again");
        Assert.All(Enumerable.Range(1, 3), i => Assert.True(GameTestKit.Find("bet_options/_mnpl_lobby_opt (" + i + ")").GetComponent<UnityEngine.BoxCollider>().enabled));
        // The rules open on page 1 of 7 (blank pictures), page on and close.
        GameTestKit.Click("main_desc/question");
        GameTestKit.Click("panel_paytable(Clone)/button_next");
        Assert.Equal(UnityEngine.Vector3.zero, GameTestKit.Find("panel_paytable(Clone)/panel_page_1").transform.localPosition);
        GameTestKit.Click("panel_paytable(Clone)/button_close");
        Assert.False(GameTestKit.Shown("panel_paytable(Clone)"));
        GameTestKit.Click("bet_options/_mnpl_lobby_opt (0)");
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_MONOPOLY);
        Assert.Equal(GameConfig.GAME_ID_MONOPOLY_COMMANDER, Me.table_Info.game_id);
        // The top bar's back asks before leaving the table.
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonBacklobby");
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelMessageYesNo(Clone)/ButtonYes"), "the leave question");
        Assert.Equal("Leave the game and go back to the lobby?", GameTestKit.Label("PanelMessageYesNo(Clone)/Content"));
    }

    static GameTableData Table(int id) => DatasManager.Get<GameTableDatas>().GetData(id);

    [Fact]
    public void MahjongBingoJoinsAndTakesTheSpin()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        Table(90001).GotoTable();
        GameTestKit.WaitForScene("_InGameMJBingo");
        Assert.Equal(20, Me.table_Info.game_id);
        // The join (MSG_MJBINGO: i16 join, i16 1, u8 the locale's tempo).
        StandInPacket join = cap.WaitFor(ProtocolSend.CMD_MJBINGO_CTRL, q => q.I16() == cs_mjbingo_control.ProtocolMJBingoRecv.JOIN);
        join.I16();
        Assert.Equal(1, join.I16());
        Assert.Equal(Me.GetLocaleTempo(), join.U8());

        cs_net_sender_mjbingo.getInstance.sendSpin(300, false);
        StandInPacket spin = cap.WaitFor(ProtocolSend.CMD_MJBINGO_CTRL, q => q.I16() == fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MJB_SPIN);
        spin.I16();
        Assert.Equal(300, spin.I32());
        // The result (GET_MJBINGO_CONTROL, SPIN): bet, free tickets, the plate, the win and no bonus blocks; the round
        // is then closed by NEXT_STATUS.
        Pkt r = new Pkt(RTSFlag.RTS_FC2C_GET_MJBINGO_CONTROL).U16(cs_mjbingo_control.ProtocolMJBingoRecv.SPIN).U32(300).I32(0).U8(4).U8(1).U8(2).U8(3).U8(4)
            .F64(600).U8(0).U8(0).U8(0).U8(0);
        cap.Send(r);
        GameTestKit.RunUntil(() => Main.getCsMJBingo.isSpin, "the spin");
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_GET_MJBINGO_CONTROL).U16(cs_mjbingo_control.ProtocolMJBingoRecv.NEXT_STATUS).U16(1));
        GameTestKit.RunUntil(() => !Main.getCsMJBingo.isSpin, "the next round");
    }

    [Fact]
    public void XiangqiMahjongJoinsAndTakesTheWinnerList()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        Table(110001).GotoTable();
        GameTestKit.WaitForScene("_InGameXiangqiMJ");
        StandInPacket join = cap.WaitFor(ProtocolSend.CMD_XIANGQIMJ_CTRL, q => q.I16() == ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_JOIN);

        // The join answer: the game, then the last winners (net id, win).
        using var heard = new Heard(GameStateObs.Instance);
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_GET_XIANGQIMJ_CONTROL).U16(2).U16(22).I32(2).U32(71).I32(5000).U32(72).I32(800));
        GameTestKit.RunUntil(() => heard.Has(NoticeType.GetWinnerLst), "the winner list");
        var args = heard.Of(NoticeType.GetWinnerLst);
        Assert.Equal(2, args[0]);
        Assert.Equal(new uint[] { 71, 72 }, (uint[])args[1]);
        Assert.Equal(new[] { 5000, 800 }, (int[])args[2]);

        cs_net_sender_xiangqimj.getInstance.SendSpin(200, false);
        StandInPacket spin = cap.WaitFor(ProtocolSend.CMD_XIANGQIMJ_CTRL, q => q.I16() == ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_SPIN);
        spin.I16();
        Assert.Equal(200, spin.I32());
    }

    [Fact]
    public void LotteryTicketIsSentAndTheRoundInfoKept()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        Table(40000).GotoTable();
        GameTestKit.WaitForScene("_InGameLottery");
        Assert.Equal(63, Me.table_Info.game_id);

        // The round: betting open (2), 300 s left, the jackpot and its limit.
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_LOTTERYINFO).U8(2).I32(300).I64(123456).I64(999999));
        GameTestKit.RunUntil(() => Main.getCsLo._nType == 2, "the round info");
        Assert.Equal(300, Main.getCsLo._nLastTime);
        Assert.Equal(123456, Main.getCsLo._nRewardJP);

        // A ticket of six numbers (command 50: u32 time stamp, u8 count, the numbers).
        cs_lottery_main lottery = UnityEngine.Object.FindObjectOfType<cs_lottery_main>();
        lottery.SendNumber(77, 6, new[] { 3, 9, 14, 22, 35, 41 });
        StandInPacket ticket = cap.WaitFor(50);
        Assert.Equal(77, ticket.I32());
        Assert.Equal(6, ticket.U8());
        Assert.Equal(new[] { 3, 9, 14, 22, 35, 41 }, Enumerable.Range(0, 6).Select(_ => ticket.U8()).ToArray());
    }
}
