extern alias server;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameTestKit;

/// <summary>
/// Jobs of the lobby against the stand-in server from the guest login: reaching the table list's later cards by
/// dragging it, the pools the cards show, the top bar's pool, the news ticker, the tournament's details.
/// </summary>
public class LobbyJobTests
{
    [Fact]
    public void DraggingTheTableListReachesTheLaterCardsWithTheirPools()
    {
        GuestLoginToLobby();
        // Monopoly's card is further on.
        RunUntil(() => Shown("ObjectMainTable(Clone)/ButtonIn"), "the cards");
        Assert.False(Shown("ObjectMainTable(Clone)/MonopolyJP"));

        // NGUI's drag on a card moves the list; Monopoly's card shows the two pools the lobby asked for
        // (CS_JACKPOT_INFO_REQUEST 18, types 1 and 2).
        // A finger drags a card at the view's right edge leftwards, three times.
        Transform list = Find("PanelMainSelectTable(Clone)/ScrollView").transform;
        for (int i = 0; i < 3; i++)
        {
            Transform right = list.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.localPosition.x + list.localPosition.x < 400).OrderBy(t => t.localPosition.x).Last();
            Assert.True(GameHost.Drag(GameHost.PathOf(right.GetComponentInChildren<UIDragScrollView>().gameObject), -700, 0));
            Run(60);
        }
        RunUntil(() => Shown("MonopolyJP/LabelC") && Shown("MonopolyJP/LabelD"), "Monopoly's pools");
    }

    static string Coins(double value) => value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);

    [Fact]
    public void SlotBetsRaiseTheTopBarsJackpotAndTheirMachinesCardPool()
    {
        GuestLoginToLobby();
        // The top bar shows the video slots' pool (CS_JACKPOT_INFO_REQUEST 3): an ocean spin of 2,500 adds its bet.
        double slots = Server.Jackpot(GameConfig.GAME_ID_SLOT, -1), classic = Server.Jackpot(GameConfig.GAME_ID_CLASICMACHINE, 96);
        RunUntil(() => Label("Carousel/JP/LabelJP") == Coins(slots), "the slot jackpot");
        EnterBigTableSlot();
        Click("panel_slot_menu(Clone)/menu_button_3/button_spin", 30);
        RunUntil(() => cs_main.getInstance.getCsGc.getResultData[cs_player_self_data.getInstance.SeatID] != null, "the spin");
        Click("Content/ButtonBacklobby");
        RunUntil(() => cs_lobby_main.IsInstance && Label("Carousel/JP/LabelJP") == Coins(slots + 2500), "the raised slot jackpot", 60);
        // Only the first lobby opens the side bar; the lobby a game returns to shows it closed.
        Assert.False(Shown("PanelSideBar(Clone)/MoveBackArea"));

        // The classic machine 96 (NET_MACHINE_JACKPOT_INFO): a spin of 3 x 200 there raises the pool its card shows.
        GMethod.tryJoinGameArea(12);
        WaitForScene(GameConfig.SCENE_IN_GAME_CLASSIC, 60);
        RunUntil(() => cs_main.getInstance.getCsClassic.isSitDown, "the seat");
        cs_net_sender_slots.getInstance.sendSpin(1, 200, 3, false, false); // the classic menu's buttons need its engine scene
        RunUntil(() => cs_main.getInstance.getCsClassic.getResultData[cs_player_self_data.getInstance.SeatID] != null, "the classic spin");
        Click("Content/ButtonBacklobby");
        RunUntil(() => cs_lobby_main.IsInstance && Label("ObjectMainTable(Clone)/JP/LabelJP") == Coins(classic + 600), "the machine's pool", 60);

        // The next start on this device finds the big table's machine downloaded: its card offers no download.
        GuestLoginToLobby(sameDevice: true);
        RunUntil(() => Shown("ObjectBigMainTable(Clone)/ButtonIn"), "the big table card");
        Assert.False(Shown("ObjectBigMainTable(Clone)/ButtonDownload"));
    }

    [Fact]
    public void TheNewsTickerShowsTheLotterysNextDraw()
    {
        GuestLoginToLobby();
        // The lobby asks for the latest news (CA 22); the server's news is the lottery's next draw (lotteryinfo.xml).
        const string Item = "PanelNews(Clone)/PointStart/ObjectNewsItem(Clone)/Label0";
        RunUntil(() => !string.IsNullOrEmpty(Label(Item)), "the news");
        Assert.Contains("Lottery draw in", Label(Item));
    }

    [Fact]
    public void TheTopBarShowsTheSlotPoolAloneInTheLobby()
    {
        GuestLoginToLobby();
        // In the lobby the top bar leaves only the slot pool on; its carousel turns (every 3 s) among the pools left on.
        RunUntil(() => Shown("Carousel/JP/LabelJP"), "the slot pool");
        for (int i = 0; i < 3; i++)
        {
            Run(100);
            Assert.True(Shown("Carousel/JP/LabelJP"));
            Assert.False(Shown("Carousel/LotteryJP") || Shown("Carousel/FishJP"));
        }
    }

    [Fact]
    public void TheTournamentDetailShowsTheLeadersPrizeAndTheAreasPool()
    {
        // No boss fight or unions battle takes the tournament button's place; the player has bet in tournament 1's round.
        Server.RunningActivities = new System.Collections.Generic.HashSet<int>();
        try
        {
            GuestLoginToLobby();
            int left;
            long round = server::StandInServer.TournamentRound(Server.Tournaments[0], out left);
            Server.ById(cs_player_self_data.getInstance.full_show_info.accID).Tournaments[1] = new server::StandInTournamentPlay { Round = round, Bets = 5000 };
            double pool = Server.Known().Sum(a => a.Tournaments.TryGetValue(1, out var p) && p.Round == round ? p.Bets : 0);
            Click("ButtonTournament");
            RunUntil(() => Label("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/LabelGold") == "$ " + Coins(pool), "the pool");
            Click("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/ButtonInfo");
            RunUntil(() => !string.IsNullOrEmpty(Label("ObjectTournamentDetail(Clone)/group_player/LabelPlayerRank")), "the details");
            // The leader's prize is rank 1's share, half the pool (tournamentprize.xml); the area's label the pool.
            Assert.Equal(GMethod.conversionCash(pool / 2, 1), Label("ObjectTournamentDetail(Clone)/group_leader/LabelLeaderPirze"));
            Assert.Equal(GMethod.conversionCashPoint(pool, 3, ","), Label("ObjectTournamentDetail(Clone)/LabelAreaPrize"));
        }
        finally
        {
            Server.RunningActivities = null;
        }
    }
}
