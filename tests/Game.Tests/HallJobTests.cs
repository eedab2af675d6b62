using System;
using System.Linq;
using TcpNet;
using Xunit;

/// <summary>
/// Scratch cards, bingo, blackjack and horse betting from the guest login against the stand-in server: each entered
/// the way the lobby enters it, then one play and its result through the game's own screens, control, sender and
/// handlers. Where the game's scene needs its engine scene or its asset bundle's art, the play goes on through the
/// game's sender and handlers. Then the rules they rest on (blackjack's buy-in, bingo's covered lines, horse odds and
/// tickets), with the test as the game server.
/// </summary>
public class HallJobTests
{
    static cs_main Main => cs_main.getInstance;
    static cs_player_self_data Me => cs_player_self_data.getInstance;
    static GameTableData Table(int id) => DatasManager.Get<GameTableDatas>().GetData(id);
    const string Coin = "PanelTopBar(Clone)/Content/LabelCoin";

    [Fact]
    public void ScratchHallSellsTheCardAndItsPrizeIsPaidOnTheClaim()
    {
        GameTestKit.GuestLoginToLobby();
        // The scratch table opens the hall; its card shows the price and the top prize the server lists.
        Table(70000).GotoTable();
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_SCRATCH);
        const string card = "Point_0/ObjectScratchTable(Clone)";
        GameTestKit.RunUntil(() => GameTestKit.Label(card + "/LabelPrice") == "$ 100", "the card's price");
        Assert.Equal("$ 5M", GameTestKit.Label(card + "/LabelMaxPrize"));

        // The first click downloads the card, the second joins it: its bets and prize table.
        GameTestKit.Click(card + "/ButtonIn");
        GameTestKit.RunUntil(() => Table(70001).State == GameTableData.TableState.DownloadComplete, "the download");
        GameTestKit.Click(card + "/ButtonIn");
        scratchInGameData joined = null;
        GameTestKit.RunUntil(() => (joined = Main.getCsScratch.getScratchInGameData).scratchID == 1, "the card");
        Assert.Equal(new uint[] { 100, 500, 1000, 5000 }, joined.betBuffer);
        Assert.Equal(100000, joined.getPrize(100, 2));

        // A card at 100 (the scene's getCard) takes the price; the claim pays the prize the server drew.
        double money = Me.full_show_info.money;
        cs_net_sender.getInstance.sendAskScratchResult(1, 100, false);
        GameTestKit.RunUntil(() => Main.getCsScratch.getScratchResultData != null, "the result");
        scratchResultData result = Main.getCsScratch.getScratchResultData;
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 100, "the price paid");
        double prize = result.prizeType.Sum(t => joined.getPrize(100, t));
        cs_net_sender.getInstance.sendAskScratchClaim(1, 100, prize);
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 100 + prize, "the prize paid");
    }

    [Fact]
    public void BlackjackSeatIsTakenAndLeftFromTheTableMenu()
    {
        GameTestKit.GuestLoginToLobby();
        // The live-dealer room list joins blackjack room 1.
        Main.tryJoinGameArea(GameConfig.GAME_ID_BLACKJACK, 1, 0);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_BLACKJACK);
        GameTestKit.RunUntil(() => GameTestKit.Label(Coin) == "1,000,000", "the money");

        // The table tells its free seats; a free seat's button sits the player there, the same button stands up.
        const string seat = "panel_Bj_menu(Clone)/button_2";
        GameTestKit.RunUntil(() => !Main.getCsBjc.needInitial, "the table");
        Assert.Equal(" ", GameTestKit.Label(seat + "/Label"));
        GameTestKit.Click(seat);
        GameTestKit.RunUntil(() => Main.getCsBjc.isSitDown, "the seat");
        Assert.Equal(2, Me.SeatID);
        Assert.Equal("2", GameTestKit.Label(seat + "/Label"));
        GameTestKit.Click(seat);
        GameTestKit.RunUntil(() => !Main.getCsBjc.isSitDown, "standing up");
        Assert.Equal(" ", GameTestKit.Label(seat + "/Label"));
    }

    [Fact]
    public void HorseBettingBoardTakesTicketsRunsTheRaceAndPaysTheWinners()
    {
        GameTestKit.GuestLoginToLobby();
        Table(80000).GotoTable();
        GameTestKit.WaitForScene("_InGameHorseBet");
        const string board = "panel_bet(Clone)/group_bet/";

        // The board takes the player's seat at the races; the server opens a round: six horses of horse_data.xml and
        // the odds of each horse and pair, from the races it runs with their ratings.
        Game.Gamble.GambleData gamble = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
        GameTestKit.RunUntil(() => gamble.odds.Count == 21 && Me.playerState == 1, "the round");
        GameTestKit.RunUntil(() => GameTestKit.Label(Coin) == "1,000,000", "the money");
        Assert.Equal(6, gamble.horseNumber.Count);
        Assert.Equal(gamble.odds["3"].ToString("0.0"), GameTestKit.Label(board + "btn_3/label_odds"));
        double money = Me.full_show_info.money, odds3 = gamble.odds["3"], odds25 = gamble.odds["2|5"];

        // A ticket on horse 3 and one on the pair 2|5 (CLIENT_ACTION 182): the server takes 100 a ticket and tells them.
        GameTestKit.Click(board + "btn_3");
        GameTestKit.RunUntil(() => gamble.betQuantity == 1, "the ticket on horse 3");
        GameTestKit.Click(board + "btn_2_5");
        GameTestKit.RunUntil(() => gamble.betQuantity == 2, "the ticket on 2|5");
        Assert.Equal("1", GameTestKit.Label(board + "btn_2_5/label_count"));
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 200, "the price paid");

        // When the betting closes the race is run: the finishing order, then the winning tickets paid by their odds.
        GameTestKit.RunUntil(() => gamble.inGameRank.Count == 6, "the race", 30);
        int first = gamble.inGameRank[0], second = gamble.inGameRank[1];
        double win = (first == 3 ? Math.Round(100 * odds3) : 0) + (Math.Min(first, second) == 2 && Math.Max(first, second) == 5 ? Math.Round(100 * odds25) : 0);
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 200 + win, "the win paid");
        GameTestKit.RunUntil(() => GameTestKit.Label(Coin) == (money - 200 + win).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), "the money shown");
        Assert.Equal((long)win, gamble.willWinMoney);
        // The board's history tab leads with this race: the winner and the second (then their odds, which the
        // client's unpacking of the 17 digits rounds).
        GameTestKit.Click("panel_bet(Clone)/group_info/tab_1");
        Assert.StartsWith(first + "  " + second + "  ", GameTestKit.Label("panel_bet(Clone)/group_info/page_1/label_history_1"));
    }

    [Fact]
    public void BingoRoomDealsTheCardsCallsTheNumbersAndPaysTheLines()
    {
        GameTestKit.GuestLoginToLobby();
        // The hall shows the rooms the server told after the login (BINGO_LOBBYINFO): bingo_info.xml's room 1, open.
        Table(60000).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_bingo_lobby(Clone)/group_0/button_enter"), "the hall");
        Assert.Equal("1", GameTestKit.Label("panel_bingo_lobby(Clone)/group_0/label_state"));
        Assert.Equal("00:00:10", GameTestKit.Label("panel_bingo_lobby(Clone)/group_0/label_time"));
        GameTestKit.Click("panel_bingo_lobby(Clone)/group_0/button_enter");
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_BINGO);

        // The scene asks for the room every second (BINGO_INFO); two cards are bought at the room's bet, 1,000 each.
        cs_bingo_control bingo = Main.getCsBingo;
        GameTestKit.RunUntil(() => GameTestKit.Label("panel_bingo_menu(Clone)/label_time") == "00:00:10", "the room");
        double money = Me.full_show_info.money;
        GameTestKit.Click("panel_bingo_menu(Clone)/group_card/button_card_2");
        GameTestKit.Click("panel_bingo_menu(Clone)/button_buy");
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 2000, "the cards paid");

        // After the room's wait the cards come; the scene's match page (it stops at its engine scene's bingo_main_game)
        // would turn the page, so the calls are taken here as there.
        GameTestKit.RunUntil(() => bingo.PlayCards.Count == 2, "the cards", 30);
        bingo.CurPage = (int)DefGame.BingoStatus.MATCHING;
        Assert.All(bingo.PlayCards.Values, card => Assert.Equal(0, card.bingoCard[12].number));
        Assert.All(bingo.PlayCards.Values, card => Assert.InRange(card.bingoCard[4].number, 61, 75));

        // Thirty numbers are called; the result pays the bet for each line (row, column, diagonal) they make.
        GameTestKit.RunUntil(() => bingo.DrawNumbers.Length == 30, "the calls", 40);
        double prize = 1000.0 * (bingo.GetLineCount(0) + bingo.GetLineCount(1));
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 2000 + prize, "the prize paid");
        Assert.Equal(prize, bingo.MyTotalPrize);
    }

    // ---- the rules these games rest on, with the test as the game server (NetCapture) ----

    /// <summary>A game-control request (u8 game, i16 sub-command) of this game, positioned after the sub-command.</summary>
    static StandInPacket WaitForGameCmd(NetCapture cap, int game, int sub, Func<StandInPacket, bool> more = null)
    {
        StandInPacket p = cap.WaitFor(ProtocolSend.CMD_GAME_CTRL_HEAD, q => q.U8() == game && q.I16() == sub && (more == null || more(q)));
        p.U8(); p.I16();
        return p;
    }

    [Fact]
    public void BlackjackAsksForTheTableAndSeatsOnlyWithTheBuyIn()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // The live-dealer room list joins blackjack room 1 (cs_ngui_select_table2); blackjack always asks for the
        // intermediate room, whatever the locale's tempo.
        var (area, _) = GameTestKit.EnterTable(cap, () => Main.tryJoinGameArea(GameConfig.GAME_ID_BLACKJACK, 1, 0));
        Assert.Equal((GameConfig.GAME_ID_BLACKJACK << 16) | (1 << 12) | (1 << 8) | 1, area);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_BLACKJACK);
        Assert.Same(cs_blackjack_main.getInstance, Main.getPM.objProcNow);

        // The table scene asks for the table (BJ_CS_ACTION, action 6 = info); the answer: tempo, limits, seats.
        const int action = 1, info = 6, sitDown = 1;
        StandInPacket ask = WaitForGameCmd(cap, GameConfig.GAME_ID_BLACKJACK, action, q => q.I16() == info);
        Func<double, Pkt> table = buyIn => GameTestKit.Ctrl(GameConfig.GAME_ID_BLACKJACK, cs_blackjack_control.ProtocolBlackjackRecv.INFO)
            .U8(1).U8(15).F64(100).F64(10000).F64(buyIn).F64(buyIn * 10).U32(0).U32(0).U32(444).U32(0).U32(0);
        cs_blackjack_main bj = cs_blackjack_main.getInstance;

        // Above the player's money (1,000,000) the seat is not asked for; at 50,000 it is.
        cap.Send(table(2000000));
        GameTestKit.RunUntil(() => Main.getCsBjc.GameInfo.minBuyin == 2000000, "the table info");
        cap.Clear();
        bj.sendActivePacketToServer(sitDown, 3, 0);
        cap.Send(table(50000));
        GameTestKit.RunUntil(() => Main.getCsBjc.GameInfo.minBuyin == 50000, "the second table info");
        Assert.DoesNotContain(cap.Received, p => p.Cmd == ProtocolSend.CMD_GAME_CTRL_HEAD);
        bj.sendActivePacketToServer(sitDown, 3, 0);
        StandInPacket sit = WaitForGameCmd(cap, GameConfig.GAME_ID_BLACKJACK, action, q => q.I16() == sitDown);
        sit.I16();
        Assert.Equal(3, sit.I32());
        Assert.Equal(444u, Main.getCsBjc.getNetIdFromSeatId[2]);

        cap.Send(GameTestKit.Ctrl(GameConfig.GAME_ID_BLACKJACK, cs_blackjack_control.ProtocolBlackjackRecv.SIT_DOWN).U32(Me.net_id).U8(3));
        GameTestKit.RunUntil(() => Main.getCsBjc.isSitDown, "the seat");
        Assert.Equal(3, Me.SeatID);
    }

    [Fact]
    public void BingoHallEntersTheRoomAndTheCardsAreCovered()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // The bingo table opens the bingo hall; its room button sets the bet group and loads the bingo scene.
        Table(60000).GotoTable();
        GameTestKit.Run(2);
        cap.Clear();
        GameTestKit.Click("panel_bingo_lobby(Clone)/group_0/button_enter", 5);
        StandInPacket set = cap.WaitFor(ProtocolSend.CMD_GET_BINGO_INFO);
        Assert.Equal(new[] { 0, 1 }, new[] { set.U8(), set.U8() }); // SET_BET_ID, bingo room 1
        Assert.Equal(1, Main.getCsBingo.BetSelection);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_BINGO);

        // One card (rows 1-5, 6-10, ..., the centre free) arrives with 3, 8, 18 and 23 already drawn: with the free
        // centre, column 3 (3, 8, 13=free, 18, 23) is a line.
        Pkt card = new Pkt(RTSFlag.RTS_FC2C_BINGO_GET_CARD).I32(1).I64(0).I32(5).U8(1).U8(1).U8(4).I64(0).I64(9001);
        for (int cell = 0; cell < 25; cell++) card.U8(cell == 12 ? 0 : cell + 1).U8(0);
        card.U8(3).U8(8).U8(18).U8(23);
        cap.Send(card);
        GameTestKit.RunUntil(() => Main.getCsBingo.PlayCards.Count == 1, "the card");
        Assert.Equal(0, Main.getCsBingo.GetBingoCardIndexByCardID(9001));
        Assert.Equal(1, Main.getCsBingo.GetLineCount(0));
        Assert.True(Main.getCsBingo.IsCovered(0, 17));
        Assert.False(Main.getCsBingo.IsCovered(0, 0));
    }

    [Fact]
    public void HorseBettingShowsTheServersOddsAndTakesTheBets()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        Table(80000).GotoTable();
        GameTestKit.WaitForScene("_InGameHorseBet");
        Assert.Equal(GameConfig.GAME_ID_HORSE_RACING, Me.table_Info.game_id);

        // A new race opens (STARTHORSERACING 1); the odds of the six horses and the 15 pairs come in hundredths.
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_STARTHORSERACING).U8(1));
        Pkt odds = new Pkt(RTSFlag.RTS_FC2C_GAMBLEODDS);
        for (int i = 0; i < 21; i++) odds.U16(150 + i * 100);
        cap.Send(odds);
        Game.Gamble.GambleData gamble = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
        GameTestKit.RunUntil(() => gamble.odds.ContainsKey("5|6") && gamble.odds["5|6"] == 21.5, "the odds");
        Assert.Equal(1.5, gamble.odds["1"]);
        Assert.Equal(7.5, gamble.odds["1|2"]);

        // The player's tickets as the server keeps them: two on horse 3, one on the pair 2|5.
        int before = gamble.betQuantity;
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_BETDATA).U8(1).U8(2).U8(3).U8(25).U8(2).U8(1));
        GameTestKit.RunUntil(() => gamble.betQuantity == before + 3, "the bets");
    }
}
