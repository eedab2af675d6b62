using System.Linq;
using UnityEngine;
using Xunit;
using static GameTestKit;

/// <summary>
/// Jobs of the lobby against the stand-in server from the guest login: reaching the table list's later cards by
/// dragging it, the pools the cards show, the top bar's pool, the news ticker.
/// </summary>
public class LobbyJobTests
{
    static bool Showing(string nameOrPath) => GameHost.Find(nameOrPath) is GameObject go && GameHost.IsShown(go)
        && go.GetComponent<UILabel>() is UILabel l && l.text.Trim('0', ',', ' ').Length > 0;

    [Fact]
    public void DraggingTheTableListReachesTheLaterCardsWithTheirPools()
    {
        GuestLoginToLobby();
        // The classic machine the lobby asks about (NET_MACHINE_JACKPOT_INFO) shows its pool on the first page;
        // Monopoly's card is further on.
        RunUntil(() => Showing("ObjectMainTable(Clone)/JP/LabelJP"), "a machine's pool");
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
        RunUntil(() => Showing("MonopolyJP/LabelC") && Showing("MonopolyJP/LabelD"), "Monopoly's pools");
    }

    [Fact]
    public void TheNewsTickerShowsTheLotterysNextDraw()
    {
        GuestLoginToLobby();
        // The lobby asks for the latest news (CA 22); the server's news is the lottery's next draw (lotteryinfo.xml).
        RunUntil(() => (Label("PanelNews(Clone)/PointStart/ObjectNewsItem(Clone)/Label0") ?? "").Contains("Lottery draw in"), "the news");
    }

    [Fact]
    public void TheTopBarShowsTheSlotPoolAloneInTheLobby()
    {
        GuestLoginToLobby();
        // In the lobby the top bar leaves only the slot pool on; its carousel turns (every 3 s) among the pools left on.
        RunUntil(() => Showing("Carousel/JP/LabelJP"), "the slot pool");
        for (int i = 0; i < 3; i++)
        {
            Run(100);
            Assert.True(Showing("Carousel/JP/LabelJP"));
            Assert.False(Shown("Carousel/LotteryJP") || Shown("Carousel/FishJP"));
        }
    }
}
