using System;
using System.Linq;
using TcpNet;
using Xunit;

/// <summary>
/// Scratch cards, bingo, blackjack and horse betting from the guest login against the stand-in server: each entered
/// the way the lobby enters it, then one play and its result through the game's own screens, control, sender and
/// handlers. Where the game's scene needs its engine scene or its asset bundle's art, the play goes on through the
/// game's sender and handlers.
/// </summary>
public class HallJobTests
{
    static cs_main Main => cs_main.getInstance;
    static cs_player_self_data Me => cs_player_self_data.getInstance;
    static GameTableData Table(int id) => DatasManager.Get<GameTableDatas>().GetData(id);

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
        GameTestKit.RunUntil(() => GameTestKit.Label("PanelTopBar(Clone)/Content/LabelCoin") == "1,000,000", "the money");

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
    public void HorseBettingBoardSellsTicketsOnAHorseAndAPair()
    {
        GameTestKit.GuestLoginToLobby();
        Table(80000).GotoTable();
        GameTestKit.WaitForScene("_InGameHorseBet");
        const string board = "panel_bet(Clone)/group_bet/";
        GameTestKit.RunUntil(() => GameTestKit.Shown(board + "btn_3"), "the board");

        // Nothing the board sends asks for the race: its opening (a new race, 30 s to bet) is handed to cs_main as the
        // server sends it.
        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_STARTHORSERACING).U8(1));
        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_SHOWGAMBLENOWTIME).U8(30).U8(60));
        Game.Gamble.GambleData gamble = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
        double money = Me.full_show_info.money;

        // A ticket on horse 3 and one on the pair 2|5 (CLIENT_ACTION 182): the server takes 100 a ticket and tells them.
        GameTestKit.Click(board + "btn_3");
        GameTestKit.RunUntil(() => gamble.betQuantity == 1, "the ticket on horse 3");
        GameTestKit.Click(board + "btn_2_5");
        GameTestKit.RunUntil(() => gamble.betQuantity == 2, "the ticket on 2|5");
        Assert.Equal("1", GameTestKit.Label(board + "btn_2_5/label_count"));
        GameTestKit.RunUntil(() => Me.full_show_info.money == money - 200, "the price paid");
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
}
