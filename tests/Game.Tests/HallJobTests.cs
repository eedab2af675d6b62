extern alias server;
using System;
using System.Linq;
using TcpNet;
using Xunit;

/// <summary>
/// Scratch cards, bingo, blackjack and horse betting from the guest login against the stand-in server: each entered
/// the way the lobby enters it, then one play and its result through the game's own screens, control, sender and
/// handlers. Where the game's scene needs its engine scene or its asset bundle's art, the play goes on through the
/// game's sender and handlers. Then a rule they rest on (blackjack's buy-in), with the test as the game server.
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
    public void BlackjackRoomsShowTheirLimitsAndTheSeatIsTakenOnceAndLeft()
    {
        GameTestKit.GuestLoginToLobby();
        // The blackjack table opens the room list: each room shows its lowest and highest bet from the server's
        // table list; room 1 joins.
        Table(20000).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Shown("Button_LobbyRoom1") && GameTestKit.Label("Button_LobbyRoom1/NumMin") != "0", "the room list");
        Assert.Equal(new[] { "100", "10K", "500", "50K", "1K", "100K", "5K", "500K" },
            Enumerable.Range(1, 4).SelectMany(i => new[] { GameTestKit.Label("Button_LobbyRoom" + i + "/NumMin"), GameTestKit.Label("Button_LobbyRoom" + i + "/NumMax") }));
        GameTestKit.Click("Button_LobbyRoom1");
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_BLACKJACK);
        GameTestKit.RunUntil(() => GameTestKit.Label(Coin) == "1,000,000", "the money");

        // The table tells its free seats; a free seat's button sits the player there. Asked for two more seats, the
        // server keeps the player in the one seat; its button stands up.
        const string seat = "panel_Bj_menu(Clone)/button_";
        GameTestKit.RunUntil(() => !Main.getCsBjc.needInitial, "the table");
        cs_blackjack_gameInfo limits = Main.getCsBjc.GameInfo; // the room's limits, as its room list shows them
        Assert.Equal(new[] { 100.0, 10000, 1000, 100000 }, new[] { limits.minBet, limits.maxBet, limits.minBuyin, limits.maxBuyin });
        Assert.Equal(" ", GameTestKit.Label(seat + "2/Label"));
        GameTestKit.Click(seat + "2");
        GameTestKit.RunUntil(() => Main.getCsBjc.isSitDown, "the seat");
        Assert.Equal(2, Me.SeatID);
        Assert.Equal("2", GameTestKit.Label(seat + "2/Label"));
        foreach (int other in new[] { 4, 0 })
        {
            GameTestKit.Click(seat + other);
            GameTestKit.Run(30);
        }
        Assert.Equal(new[] { " ", " ", "2", " ", " " }, Enumerable.Range(0, 5).Select(i => GameTestKit.Label(seat + i + "/Label")));
        // Another player (a console login on a second connection) joins the room's table: the seat taken and left
        // shows on this player's table.
        using (var other = new System.Net.Sockets.TcpClient("127.0.0.1", GameTestKit.Server.TcpPort))
        {
            // Each packet: u16 length, u16 command, u8 strings, the fields, the strings (u16 length, bytes with a 0).
            var w = new System.IO.BinaryWriter(other.GetStream());
            w.Write((ushort)39); w.Write((ushort)NET_CMD.CS_LOGIN_REQUEST); w.Write((byte)1); w.Write((short)1); w.Write(new byte[28]); w.Write((ushort)4); w.Write(System.Text.Encoding.UTF8.GetBytes("bj3\0"));
            w.Write((ushort)13); w.Write((ushort)NET_CMD.CS_CLIENT_ACTION); w.Write((byte)0); w.Write((short)15); w.Write((GameConfig.GAME_ID_BLACKJACK << 16) | 0x1101); w.Write(0);
            foreach (short act in new short[] { 1, 2, 1 }) // sit down at seat 3, stand up, sit down again
            {
                w.Write((ushort)16); w.Write((ushort)ProtocolSend.CMD_GAME_CTRL_HEAD); w.Write((byte)0); w.Write((byte)GameConfig.GAME_ID_BLACKJACK); w.Write((short)1); w.Write(act); w.Write(3); w.Write(0);
                GameTestKit.RunUntil(() => GameTestKit.Label(seat + "3/Label") == (act == 1 ? "3" : " "), "the other player's seat " + act);
            }
        }
        // The other player's leaving (the connection closed) frees the seat on this player's table.
        GameTestKit.RunUntil(() => GameTestKit.Label(seat + "3/Label") == " ", "the other player gone");
        GameTestKit.Click(seat + "2");
        GameTestKit.RunUntil(() => !Main.getCsBjc.isSitDown, "standing up");
        Assert.Equal(" ", GameTestKit.Label(seat + "2/Label"));
        // The top bar's settings open the table's side bar, whose daily quest opens.
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonSetting");
        GameTestKit.Click("PanelSideBar(Clone)/MenuContent/Scroll_menu/content/Activity4");
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_dailyquest(Clone)"), "the daily quest");
        GameTestKit.OpenTheDailyQuestAgainInTheLobby();
    }

    [Fact]
    public void HorseBettingBoardTakesTicketsRunsTheRaceAndPaysTheWinners()
    {
        GameTestKit.GuestLoginToLobby();
        Table(80000).GotoTable();
        GameTestKit.WaitForScene("_InGameHorseBet");
        const string board = "panel_bet(Clone)/group_bet/";

        // The board takes the player's seat at the races; the server opens a round: six horses of horse_data.xml and
        // the odds of each horse and pair, from their ratings.
        Game.Gamble.GambleData gamble = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
        GameTestKit.RunUntil(() => gamble.odds.Count == 21 && Me.playerState == 1, "the round");
        GameTestKit.RunUntil(() => GameTestKit.Label(Coin) == "1,000,000", "the money");
        Assert.Equal(6, gamble.horseNumber.Count);
        // The horses tab names the round's horses (horse_data.xml's name_en).
        Assert.Equal(GameTestKit.Server.Horses.First(h => StandInServer.Int(h, "id") == gamble.horseNumber[0]).Attribute("name_en").Value,
            GameTestKit.Label("panel_bet(Clone)/group_info/page_0/label_horse_1"));
        Assert.Equal(gamble.odds["3"].ToString("0.0"), GameTestKit.Label(board + "btn_3/label_odds"));
        Assert.Equal("100", GameTestKit.Label("panel_bet(Clone)/group_top/label_stake")); // a ticket's price
        double money = Me.full_show_info.money, odds3 = gamble.odds["3"], odds25 = gamble.odds["2|5"];
        var odds = new System.Collections.Generic.Dictionary<string, double>(gamble.odds);

        // Auto bet: btn_plus held over a second steps the rounds, sent on release; btn_auto (CLIENT_ACTION 59) with no
        // ticket in the round to buy again is answered off (REQUIRE 37), the rounds kept.
        const string bottom = "panel_bet(Clone)/group_bottom/";
        Assert.True(GameHost.Hold(bottom + "btn_plus", 2.5f));
        int rounds = int.Parse(GameTestKit.Label(bottom + "label_auto"));
        Assert.True(rounds > 7);
        GameTestKit.Click(bottom + "btn_auto");

        // A ticket on horse 3 and one on the pair 2|5 (CLIENT_ACTION 182): the server takes 100 a ticket and tells them.
        GameTestKit.Click(board + "btn_3");
        GameTestKit.RunUntil(() => gamble.betQuantity == 1, "the ticket on horse 3");
        GameTestKit.Click(board + "btn_2_5");
        GameTestKit.RunUntil(() => gamble.betQuantity == 2, "the ticket on 2|5");
        Assert.Equal("1", GameTestKit.Label(board + "btn_2_5/label_count"));
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 200, "the price paid");
        Assert.False(GameTestKit.Shown(bottom + "btn_auto/select"));
        Assert.Equal(rounds.ToString(), GameTestKit.Label(bottom + "label_auto"));
        // With tickets, btn_auto turns the auto bet on.
        GameTestKit.Click(bottom + "btn_auto");
        GameTestKit.RunUntil(() => GameTestKit.Shown(bottom + "btn_auto/select"), "the auto bet on");

        // When the betting closes the race is run: the finishing order, then the winning tickets paid by their odds.
        GameTestKit.RunUntil(() => gamble.inGameRank.Count == 6, "the race", 30);
        int first = gamble.inGameRank[0], second = gamble.inGameRank[1];
        double win = (first == 3 ? Math.Round(100 * odds3) : 0) + (Math.Min(first, second) == 2 && Math.Max(first, second) == 5 ? Math.Round(100 * odds25) : 0);
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 200 + win, "the win paid");
        GameTestKit.RunUntil(() => GameTestKit.Label(Coin) == (money - 200 + win).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), "the money shown");
        Assert.Equal((long)win, gamble.willWinMoney);

        // The board's history tab leads with the last race: the winner, the second, the winner's and the pair's odds,
        // packed in 17 and more digits, beyond a double's exact integers. Races go on until one whose packing a double
        // would round has been shown (about one race in two).
        GameTestKit.Click("panel_bet(Clone)/group_info/tab_1");
        const string history = "panel_bet(Clone)/group_info/page_1/label_history_";
        Func<int> raced = () => Enumerable.Range(1, 7).Count(i => GameTestKit.Label(history + i) is string l && l.Length > 0 && !l.StartsWith("0  "));
        int race = 1;
        for (; ; race++)
        {
            string pair = Math.Min(first, second) + "|" + Math.Max(first, second);
            Assert.Equal(string.Format("{0}  {1}  {2:0.00}  {3:0.00}", first, second, odds[first.ToString()], odds[pair]),
                GameTestKit.Label(history + 1));
            ulong packed = (ulong)first * 10000000000000000UL + (ulong)second * 10000000000UL
                + (ulong)Math.Round(odds[first.ToString()] * 100) * 100000UL + (ulong)Math.Round(odds[pair] * 100);
            if ((ulong)(double)packed != packed || race == 6) break;
            // The next round's number, then its odds; its race adds a line to the history.
            string round = GameTestKit.Label("panel_bet(Clone)/group_top/label_session");
            GameTestKit.RunUntil(() => GameTestKit.Label("panel_bet(Clone)/group_top/label_session") != round, "the next round", 30);
            odds = new System.Collections.Generic.Dictionary<string, double>(gamble.odds);
            GameTestKit.RunUntil(() => raced() == race + 1, "the next race", 30);
            (first, second) = (gamble.inGameRank[0], gamble.inGameRank[1]);
        }

        // Each new round buys the tickets of the round before again at their price and counts a round off; the races
        // so far were the bought round and race - 1 auto bet rounds.
        money = Me.full_show_info.money;
        GameTestKit.RunUntil(() => GameTestKit.Label(bottom + "label_auto") == (rounds - race).ToString(), "the auto bet round", 30);
        Assert.Equal(money - 200, Me.full_show_info.money);
        Assert.Equal(new[] { "1", "1" }, new[] { GameTestKit.Label(board + "btn_3/label_count"), GameTestKit.Label(board + "btn_2_5/label_count") });
        Assert.True(GameTestKit.Shown(bottom + "btn_auto/select"));

        // Back at the races after leaving them, the history tab lists the races run, before the new round's number.
        string last = GameTestKit.Label(history + 1), session = "panel_bet(Clone)/group_top/label_session", before = GameTestKit.Label(session);
        // The profile opened at the races opens again, filled, in the lobby.
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonPlayer");
        GameTestKit.Click("PanelPlayerInfo(Clone)/ButtonBack");
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonBacklobby");
        GameTestKit.WaitForScene("_Lobby");
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonPlayer");
        GameTestKit.RunUntil(() => GameTestKit.Label("ObjectProfile(Clone)/LabelId") == GameTestKit.Server.ById(Me.full_show_info.accID).Gid, "the profile");
        GameTestKit.Click("PanelPlayerInfo(Clone)/ButtonBack");
        Table(80000).GotoTable();
        GameTestKit.WaitForScene("_InGameHorseBet");
        GameTestKit.RunUntil(() => GameTestKit.Label(session) is string s && s.Length > 0 && s != before, "the new round");
        GameTestKit.Click("panel_bet(Clone)/group_info/tab_1");
        Assert.Equal(last, GameTestKit.Label(history + 1));
    }

    [Fact]
    public void BingoRoomDealsTheCardsCallsTheNumbersAndPaysTheLines()
    {
        // The room's tournament (bingo_info.xml tournament_id 2) runs its round now (no cool-down).
        System.Xml.Linq.XElement tournament = GameTestKit.Server.Tournaments.First(t => StandInServer.Int(t, "tournament_id") == 2);
        string coolDown = (string)tournament.Attribute("cool_down_sec");
        tournament.SetAttributeValue("cool_down_sec", 0);
        GameTestKit.GuestLoginToLobby();
        // The hall shows the rooms the server told after the login (BINGO_LOBBYINFO): bingo_info.xml's room 1, open.
        Table(60000).GotoTable();
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_bingo_lobby(Clone)/group_0/button_enter"), "the hall");
        Assert.Equal("1", GameTestKit.Label("panel_bingo_lobby(Clone)/group_0/label_state"));
        Assert.Equal("00:00:10", GameTestKit.Label("panel_bingo_lobby(Clone)/group_0/label_time"));
        // The top bar's back shows the other games in the hall's place; the table opens the hall again.
        GameTestKit.Click("PanelTopBar(Clone)/Content/ButtonBacklobby");
        Assert.False(GameTestKit.Shown("panel_bingo_lobby(Clone)/group_0/button_enter"));
        Table(60000).GotoTable();
        GameTestKit.Click("panel_bingo_lobby(Clone)/group_0/button_enter");
        Assert.Equal(1, Main.getCsBingo.BetSelection);
        GameTestKit.WaitForScene(GameConfig.SCENE_IN_GAME_BINGO);

        // The scene asks for the room every second (BINGO_INFO); two cards are bought at the room's bet, 1,000 each.
        cs_bingo_control bingo = Main.getCsBingo;
        GameTestKit.RunUntil(() => GameTestKit.Label("panel_bingo_menu(Clone)/label_time") == "00:00:10", "the room");
        double money = Me.full_show_info.money;
        GameTestKit.Click("panel_bingo_menu(Clone)/group_card/button_card_2");
        GameTestKit.Click("panel_bingo_menu(Clone)/button_buy");
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 2000, "the cards paid");

        // After the room's wait the cards come. The menu turns to the match page through cs_bingo_main.getInstance,
        // which the scene leaves unset where its engine scene's bingo_main_game is missing: the scene's own page turn
        // is called here, and the match page takes the calls.
        GameTestKit.RunUntil(() => bingo.PlayCards.Count == 2, "the cards", 30);
        UnityEngine.Object.FindObjectOfType<cs_bingo_main>().GotoMatchPage();
        Assert.Equal((int)DefGame.BingoStatus.MATCHING, bingo.CurPage);
        Assert.All(bingo.PlayCards.Values, card => Assert.Equal(0, card.bingoCard[12].number));
        Assert.All(bingo.PlayCards.Values, card => Assert.InRange(card.bingoCard[4].number, 61, 75));

        // Thirty numbers are called; the result pays the bet for each line (row, column, diagonal) they make.
        GameTestKit.RunUntil(() => bingo.DrawNumbers.Length == 30, "the calls", 40);
        double prize = 1000.0 * (bingo.GetLineCount(0) + bingo.GetLineCount(1));
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 2000 + prize, "the prize paid");
        Assert.Equal(prize, bingo.MyTotalPrize);
        // The game counts in the tournament: the cards' price in its pool, the prize as the player's score.
        server::StandInTournamentPlay play = null;
        GameTestKit.RunUntil(() => GameTestKit.Server.ById(Me.full_show_info.accID).Tournaments.TryGetValue(2, out play), "the game counted");
        tournament.SetAttributeValue("cool_down_sec", coolDown);
        Assert.Equal(new[] { 2000, prize }, new[] { play.Bets, play.Score });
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
}
