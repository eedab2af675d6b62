extern alias server;
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using TcpNet;
using UnityEngine;
using Xunit;
using static GameTestKit;
using StandInAccount = server::StandInAccount;

/// <summary>
/// Jobs of the activity windows, from the guest login against the stand-in server: the side bar or the bottom bar
/// opens a running activity, the window asks the server and shows its answer; purchases end at the billing
/// stand-in's refusal.
/// </summary>
public class ActivityJobTests
{
    const string Quest = "panel_dailyquest(Clone)/obj_quest_list/obj_scroll_view/grid/Quest_0";

    [Fact]
    public void DailyQuestCountsTheDaysSpinsAndItsClaimPaysTheReward()
    {
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // The guest has spun nine of the quest's ten today (dayquizsetting.xml row 2: arg1 10 spins, 10,000 coins; row 1 is the client's birthday quest, with no Goto).
        lock (me.QuestProgress) { me.QuestDay = DateTime.Today; me.QuestProgress[1] = 9; me.QuestsClaimed.Clear(); }
        Click("Activity4");
        RunUntil(() => Shown(Quest), "the day's quest");
        Assert.Equal("Spin 10 times in any slot (9/10).", Label(Quest + "/obj_info/label_type"));
        Assert.Equal("+" + GMethod.conversionCash(10000, 2), Label(Quest + "/obj_info/label_coin"));
        Assert.True(Shown(Quest + "/button_Goto"));
        // The window's timer shows the seconds to midnight the server gave, counting down.
        RunUntil(() => Label("panel_dailyquest(Clone)/Label_time_number") != "", "the time left");
        double left = (DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
        Assert.InRange(TimeSpan.Parse(Label("panel_dailyquest(Clone)/Label_time_number")).TotalSeconds, left - 5, left + 1);
        // Goto closes it to the lobby's slot tab (the main list's tab buttons hidden, the tab's seventh column shown);
        // the top bar's back returns to the main list.
        bool slotTab() => !Shown("panel_dailyquest(Clone)") && !Shown("ButtonSlotGame") && Shown("svi06/PointSmall_1/ObjectMainTable(Clone)/ButtonIn");
        Click(Quest + "/button_Goto");
        RunUntil(slotTab, "the slot tab");
        Click("Content/ButtonBacklobby");
        // Inside the video slot of the big table card the side bar opens it too; Goto leaves (CA 9, 2) for the slot tab.
        EnterBigTableSlot();
        Click("Content/ButtonSetting");
        Click("Activity4");
        Click(Quest + "/button_Goto");
        RunUntil(slotTab, "the slot tab from the slot", 60);
        Click("Content/ButtonBacklobby");

        // The tenth spin, on the same slot (downloaded: one click enters), ends the quest.
        Click("ObjectBigMainTable(Clone)/ButtonIn");
        WaitForScene(GameConfig.SCENE_IN_GAME);
        Click("panel_slot_menu(Clone)/menu_button_3/button_spin", 30);
        RunUntil(() => Shown("panel_slot_menu(Clone)/menu_button_3/button_spin") && me.QuestProgress[1] == 10, "the spin");
        Click("Content/ButtonBacklobby");
        RunUntil(() => cs_lobby_main.IsInstance && Shown("Content/ButtonSetting"), "the lobby", 60);
        Click("Content/ButtonSetting");
        Click("Activity4");
        RunUntil(() => Shown(Quest + "/button_Award"), "the quest to claim");
        Assert.Equal("Spin 10 times in any slot (10/10).", Label(Quest + "/obj_info/label_type"));

        // The claim pays the coins into the top bar's money and the quest is claimed.
        double money = me.Money;
        Click(Quest + "/button_Award");
        RunUntil(() => Shown(Quest + "/obj_Awarded"), "the quest claimed");
        Assert.Equal("+ 10000", Find("PanelTopBar(Clone)").transform.Find("add_gold(Clone)/tween/Label").GetComponent<UILabel>().text);
        Assert.Equal(money + 10000, me.Money);
        RunUntil(() => Label("PanelTopBar(Clone)/Content/LabelCoin") == me.Money.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), "the money shown");
        RunUntil(() => Shown("PanelMessageYes(Clone)"), "the reward message");
    }

    [Fact]
    public void LuckyBoxFillsWithTheSlotBetsUpToTheNextLevel()
    {
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // No points yet: level 1's page, 0 of the 2,000 points to level 2.
        Click("Activity11");
        RunUntil(() => Shown("panel_activity_luckybox(Clone)/content/button_x"), "the lucky box");
        Assert.Equal("0/2000", Label("panel_activity_luckybox(Clone)/content/info/notMaxPage/label_bar_info"));
        Click("panel_activity_luckybox(Clone)/content/button_x");
        // A spin of 2,500 on the ocean video slot: its bet is the box's points, past level 2 (need_point 2,000).
        EnterBigTableSlot();
        Click("panel_slot_menu(Clone)/menu_button_3/button_spin", 30);
        RunUntil(() => Shown("panel_slot_menu(Clone)/menu_button_3/button_spin") && me.LuckyBoxPoints > 0, "the spin");
        Assert.Equal(2500, me.LuckyBoxPoints);
        me.LuckyBoxBigWins = 2; // level 2's big_win_count
        Click("Content/ButtonBacklobby");
        RunUntil(() => cs_lobby_main.IsInstance && Shown("Content/ButtonSetting"), "the lobby", 60);
        Click("Content/ButtonSetting");
        Click("Activity11");
        RunUntil(() => Shown("panel_activity_luckybox(Clone)/content/button_x"), "the lucky box");
        // Level 2's page: its six prizes, 500 of the 1,000 points to level 3, and GO on with its two big wins.
        var prizes = Find("panel_activity_luckybox(Clone)/content/content/anchor").transform;
        Assert.Equal(new[] { "2,000", "4,000", "6,000", "8,000", "10,000", "12,000" },
            Enumerable.Range(0, prizes.childCount).Select(i => prizes.GetChild(i).Find("label_info").GetComponent<UILabel>().text));
        Assert.Equal("500/1000", Label("panel_activity_luckybox(Clone)/content/info/notMaxPage/label_bar_info"));
        Assert.True(Find("content/button_GO").GetComponent<UIButton>().isEnabled);
        // Level 1's page is passed, level 3's locked: the mask says so in words.
        Click("panel_activity_luckybox(Clone)/content/button_boxLV1");
        Assert.Equal("Level passed", Label("panel_activity_luckybox(Clone)/content/mask/label"));
        Click("panel_activity_luckybox(Clone)/content/button_boxLV3");
        Assert.Equal("Locked\nEarn more points to reach this level", Label("panel_activity_luckybox(Clone)/content/mask/label"));
        // The box level's art bundle is listed in update.xml, so it loads (blank) with no error box 4003.
        Run(120);
        Assert.DoesNotContain("4003", GameTestKit.Screen);
    }

    [Fact]
    public void TimeOfferWindowOpensFromTheSideBarAndCloses()
    {
        GuestLoginToLobby();
        Click("Activity2");
        RunUntil(() => Shown("panel_activity_timedOffer(Clone)/content/button_buy"), "the time offer");
        Click("panel_activity_timedOffer(Clone)/content/button_x");
        Assert.False(Shown("panel_activity_timedOffer(Clone)/content/button_buy"));
    }

    [Fact]
    public void MoneyReboundWindowShowsItsRewardRowsNotYetReached()
    {
        GuestLoginToLobby();
        Click("Activity10");
        const string Row = "panel_activity_moneyRebound(Clone)/content/content/Scroll_panel/anchor/list_moneyRebound(Clone)";
        RunUntil(() => Shown(Row), "the money rebound rows");
        var rows = Find("panel_activity_moneyRebound(Clone)/content/content/Scroll_panel/anchor").transform;
        Assert.Equal(2, rows.childCount); // group 1 of investmentreward.xml
        Assert.All(Enumerable.Range(0, rows.childCount), i => Assert.False(rows.GetChild(i).Find("button_accept").GetComponent<UIButton>().isEnabled));
        Assert.Equal("10,000", rows.GetChild(0).Find("label_reward_coin").GetComponent<UILabel>().text);
        // The goals are kept in hundredths: nothing paid of the first goal, 5 USD.
        Assert.Equal("5 USD", rows.GetChild(0).Find("label_spend_coin").GetComponent<UILabel>().text);
        Assert.Equal("0/5", Label("panel_activity_moneyRebound(Clone)/content/info/label_bar_info"));
    }

    [Fact]
    public void MarblesWindowShowsTheDaysFreeBallAndItsRewards()
    {
        GuestLoginToLobby();
        Click("ButtonMarbles");
        RunUntil(() => Shown("PanelMarbles(Clone)/ButtonCancel"), "the marbles window");
        // The server's boxes and rewards (com_res_object.xml row 1 pays 10,000 coins) and its ball, ready to shoot.
        Assert.Equal("10,000", Label("PanelMarbles(Clone)/Rewards/LabelReward0"));
        Assert.Equal("Bet Card x1", Label("PanelMarbles(Clone)/Rewards/LabelReward1")); // row 2: one item card 1
        Assert.Equal("icon_ball_silver", Find("PanelMarbles(Clone)/SpriteBall").GetComponent<UISprite>().spriteName);
        Assert.True(Shown("PanelMarbles(Clone)/ObjectFinger"));
        Click("PanelMarbles(Clone)/ButtonInfo"); // the rules popup, closed by its cancel
        RunUntil(() => Shown("PanelMarblesInfo(Clone)/ButtonCancel"), "the marbles rules");
        Click("PanelMarblesInfo(Clone)/ButtonCancel");
        RunUntil(() => !Shown("PanelMarblesInfo(Clone)/ButtonCancel"), "the rules closed");
    }

    [Fact]
    public void BossFightLobbyOpensFromTheBottomBarWithTheServersClock()
    {
        GuestLoginToLobby();
        Click("ButtonBoss");
        RunUntil(() => Shown("BossFightLobby(Clone)/Close"), "the boss fight lobby");
        // GET_BOSS_SETTING brings the server's week day and hour, from which the lobby lists the coming bosses.
        cs_bossfight_data boss = cs_main.getInstance.getBossFightData;
        RunUntil(() => boss.WeekDay == (int)DateTime.Now.DayOfWeek && Math.Abs(boss.Hour - DateTime.Now.Hour) <= 1, "the server's clock");
        // The leader board asks for the week's ranking (CA 73): nobody is ranked, the player is unranked.
        Click("BossFightLobby(Clone)/LeaderBoard");
        RunUntil(() => Label("LeaderBoard(Clone)/Content/MyRank") == "NO. 999+", "the week's ranking");
        Assert.Equal("The week's top 3 hitters.", Label("LeaderBoard(Clone)/Content/Note")); // bossoverallprize.xml's rows
        Click("LeaderBoard(Clone)/Close");
        Click("BossFightLobby(Clone)/Close");
        Assert.False(Shown("BossFightLobby(Clone)/Close"));
    }

    [Fact]
    public void BossOverTheOceanSlotTakesEachSpinsHitDiesAndRanksItsHitter()
    {
        GuestLoginToLobby();
        var acc = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // The boss of boss_setting.xml fights on slot 2 (the ocean video slot, bet id 1) on Sundays at 20:00; here it
        // fights from now on for a prize of 10,000, so each of its five hearts takes 2,000 of the hits' bets.
        XElement row = Server.Setting("boss_setting.xml")[0], shipped = new XElement(row);
        DateTime now = DateTime.Now;
        row.SetAttributeValue("start_week_day", (int)now.DayOfWeek);
        row.SetAttributeValue("start_time_hour", now.Hour);
        row.SetAttributeValue("start_time_min", now.Minute);
        row.SetAttributeValue("prize", 10000);
        const string SpinButton = "panel_slot_menu(Clone)/menu_button_3/button_spin", Overlay = "BossFightInGame(Clone)/anim2d_main/";
        bool spinReady() => Shown(SpinButton) && Find(SpinButton).GetComponent<UIButtonColor>().isEnabled;
        void spin()
        {
            RunUntil(spinReady, "the spin button", 30);
            Click(SpinButton);
            RunUntil(() => !spinReady(), "the spin", 30);
            RunUntil(spinReady, "the spin's end", 30);
        }
        try
        {
            GMethod.tryJoinGameArea(1);
            WaitForScene(GameConfig.SCENE_IN_GAME, 60);
            // The overlay asks for its boss (CA 77): fighting, with all its hearts.
            InGameBossData boss = cs_main.getInstance.getBossFightData.InGameBossData;
            RunUntil(() => boss.State == 2 && boss.CurHeart == 5 && Shown(Overlay + "Hp/Heart_5"), "the boss fighting");
            // A spin of 2,500 hits it: the hit shows, a heart goes and the player heads the fight's board.
            RunUntil(spinReady, "the spin button", 30);
            Click(SpinButton);
            RunUntil(() => Label(Overlay + "Hit") == "-2500", "the spin's hit");
            RunUntil(spinReady, "the spin's end", 30);
            Assert.Equal(4, boss.CurHeart);
            Assert.False(Shown(Overlay + "Hp/Heart_5"));
            RunUntil(() => Label(Overlay + "NguiLayer/RankBoard/Anchor/Rank1/Score") == "2.5K", "the fight's board");
            Assert.Equal(acc.Name, Label(Overlay + "NguiLayer/RankBoard/Anchor/Rank1/Name"));
            // The fourth hit takes the last hearts: the boss dies and its prize goes to its only hitter.
            spin();
            spin();
            double before = acc.Money;
            spin();
            Assert.Equal(before - 2500 + cs_main.getInstance.getCsGc.getResultData[cs_player_self_data.getInstance.SeatID].win_line_value + 10000, acc.Money);
            RunUntil(() => boss.State == 3 && Shown(Overlay + "BossDied"), "the boss's death");
            RunUntil(() => Label(Overlay + "NguiLayer/Message/ScrollContent/Anchor/Msg1") == acc.Name + " won 10,000 coins from the boss.", "the prize's news");
            // The week's ranking (CA 73) ranks the player first by the bets of its hits.
            Click("Content/ButtonBacklobby");
            RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 60);
            Click("ButtonBoss");
            Click("BossFightLobby(Clone)/LeaderBoard");
            RunUntil(() => Label("LeaderBoard(Clone)/Content/MyRank") == "NO. 1", "the week's ranking");
            Assert.Equal("10K", Label("LeaderBoard(Clone)/Content/ScrollContent/UIGrid/list_LeaderBoard(Clone)/Score"));
        }
        finally
        {
            row.ReplaceAttributes(shipped.Attributes());
            acc.BossDamage = 0; // unranked again for the other tests
        }
    }

    [Fact]
    public void MonthlyCardsAreKeptFromTheLoginAndTheCardWindowsPacksEndAtTheStoresRefusal()
    {
        GuestLoginToLobby();
        var cards = cs_player_self_data.getInstance.MCardInfoDic;
        RunUntil(() => cards.Count == 2, "the account's monthly cards");
        Assert.All(cards.Values, c => Assert.Equal(0, c.RemainRewardCount));
        double money = cs_player_self_data.getInstance.full_show_info.money;
        // The cards' packs (CA 74 -> PAYMENT), listed by the store, open the window; a card's buy asks the server
        // (CA 76), which lets it be bought: the order goes to the store, which refuses it (popup 2502), no coins.
        Click("Activity13");
        RunUntil(() => Shown("panel_activity_monthlyCard(Clone)/Content/CardGroup/Card0/Buy"), "the monthly card window");
        Click("panel_activity_monthlyCard(Clone)/Content/Info");
        RunUntil(() => Label("PanelMessageYes(Clone)/Content") == "Log in each day while the card lasts to collect its daily coins.", "the card info");
        Click("PanelMessageYes(Clone)/ButtonYes");
        Click("panel_activity_monthlyCard(Clone)/Content/CardGroup/Card0/UnlockLv"); // no card info names its level
        RunUntil(() => Label("PanelMessageYes(Clone)/Content") == "While the card lasts, slots up to Lv.0 are unlocked.", "the unlock info");
        Click("PanelMessageYes(Clone)/ButtonYes");
        Click("panel_activity_monthlyCard(Clone)/Content/CardGroup/Card0/Buy");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
    }

    [Fact]
    public void CoinBankButtonShowsAfterTheLoginAndItsPacksEndAtTheStoresRefusal()
    {
        GuestLoginToLobby();
        RunUntil(() => Shown("ButtonLuckybank"), "the coin bank button");
        Assert.Equal(0.0, cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin);
        // A paid ocean spin of 2,500 saves VIP 1's saving (vipfactor.xml: 0.01) of it in the bank (COINBANKWATER).
        GMethod.tryJoinGameArea(1);
        WaitForScene(GameConfig.SCENE_IN_GAME, 60);
        const string Spin = "panel_slot_menu(Clone)/menu_button_3/button_spin";
        Click(Spin, 30);
        RunUntil(() => cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin == 25 && Shown(Spin) && Find(Spin).GetComponent<UIButtonColor>().isEnabled, "the spin", 30);
        Click("Content/ButtonBacklobby");
        RunUntil(() => cs_lobby_main.IsInstance && Shown("ButtonLuckybank"), "the lobby", 60);
        double money = cs_player_self_data.getInstance.full_show_info.money;
        // The server's packs of the bank (CA 45 -> PAYMENT), listed by the store, open the bank; breaking it is a
        // purchase the store refuses (popup 2502), no coins.
        Click("ButtonLuckybank");
        const string Enter = "panel_coinbank_view(Clone)/obj_scroll_view/svi00/coinbank/ScaleTarget/button_enter";
        RunUntil(() => Shown(Enter), "the coin bank window");
        Assert.Equal("Buy the bank to collect the coins in it.", Label("panel_coinbank_view(Clone)/obj_scroll_view/svi00/coinbank/ScaleTarget/SpriteInfoBg/Label"));
        Assert.Equal("100,000", Label("panel_coinbank_view(Clone)/obj_scroll_view/svi00/coinbank/ScaleTarget/SpriteInfoBg/MaxNumLabel")); // VIP 1's saving_max
        Click(Enter);
        Assert.Equal("Buy the bank and collect its 25 coins?", Label("PanelMessageYesNo(Clone)/Content"));
        Click("PanelMessageYesNo(Clone)/ButtonYes");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
    }

    [Fact]
    public void CoinBankBrokenUnderTheContactPageBreaksWhenThePageCloses()
    {
        // The bank open, the side bar's contact page (Setting2) opens the web view; a break that went through
        // (RTS_FC2C_COINBANKRESULT: u8 bank, u8 ok, u64 coins left) waits under it and plays once it closes.
        GuestLoginToLobby();
        Click("ButtonLuckybank");
        const string Enter = "panel_coinbank_view(Clone)/obj_scroll_view/svi00/coinbank/ScaleTarget/button_enter";
        RunUntil(() => Shown(Enter), "the coin bank window");
        Click("Content/ButtonSetting");
        Click("SettingSelect");
        Click("Setting2");
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKRESULT).U8(0).U8(1).I64(0));
        Run(3);
        Assert.True(Shown(Enter));
        Click("panel_webview(Clone)/button_close");
        RunUntil(() => !Shown(Enter), "the break");
    }

    [Fact]
    public void DailyBankOpensWithItsSevenDaysAndItsPurchaseEndsAtTheStoresRefusal()
    {
        GuestLoginToLobby();
        double money = cs_player_self_data.getInstance.full_show_info.money;
        // The side bar's daily bank asks for its state (CA 55): the days of its group (investmentreward.xml), all locked
        // while the bank is not bought, and the day's time left; then for its pack, whose listing opens it.
        Click("Activity6");
        const string Bank = "panel_activity_dailybank(Clone)/";
        RunUntil(() => Shown(Bank + "button_buy"), "the daily bank window");
        Assert.Equal(new[] { "10,000", "15,000", "20,000", "25,000", "30,000", "40,000", "60,000" },
            Enumerable.Range(0, 7).Select(i => Label(Bank + "content/target_" + i + "/money")));
        Assert.All(Enumerable.Range(0, 7), i => Assert.False(Find(Bank + "content/target_" + i + "/button").GetComponent<BoxCollider>().enabled));
        double left = (DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
        Assert.InRange(TimeSpan.Parse(Label(Bank + "time_text")).TotalSeconds, left - 5, left + 1);
        // Buying it is an order the store refuses (popup 2502), no coins.
        Click(Bank + "button_buy");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
    }

    [Fact]
    public void LevelFundOpensWithThePlayersLevelAndItsGoalsAndItsPurchaseEndsAtTheStoresRefusal()
    {
        GuestLoginToLobby();
        double money = cs_player_self_data.getInstance.full_show_info.money;
        // The side bar's level fund asks for its state (CA 156): the player's level and its group's seven rewards; then
        // for its pack (CA 55, fund), whose listing opens it.
        Click("Activity7");
        const string Fund = "panel_activity_levelbank(Clone)/";
        RunUntil(() => Shown(Fund + "button_buy"), "the level fund window");
        Assert.Equal("1", Label(Fund + "level_text"));
        Assert.Equal(new[] { "50,000", "100,000", "150,000", "200,000", "300,000", "400,000", "500,000" },
            Enumerable.Range(0, 7).Select(i => Label(Fund + "content/target_" + i + "/money")));
        Assert.StartsWith("40 ", Label(Fund + "content/target_6/title"));
        Click(Fund + "button_buy");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
    }

    [Fact]
    public void BigWinCollectShowsTheDaysBigWinsAndItsScratchCardPaysThePrizeShown()
    {
        GuestLoginToLobby();
        const string Goals = "panel_activity(Clone)/content_panel/page_1/", Card = "panel_activity(Clone)/content_panel/page_2/award_obj/";
        Click("Activity1");
        RunUntil(() => Shown(Goals + "label_right"), "the day's goals");
        Assert.Equal("0/1", Label(Goals + "label_right"));
        Assert.Equal("0/2", Label(Goals + "label_left"));
        Assert.False(Shown(Goals + "obj_dl_atlas/button_right"));

        // A big win of the day, as a slot spin counts it on the account (a spin wins big about once in 300). The window
        // asks for the goals each time it opens (CA 186) and shows what it last heard: the next opening shows it.
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        Array.Fill(me.BigWins, 1);
        Click("panel_activity(Clone)/content_panel/button_cancal");
        Click("Activity1");
        RunUntil(() => ActivityData.wAccuCount[0] == 1, "the goals again");
        Click("panel_activity(Clone)/content_panel/button_cancal");
        Click("Activity1");
        RunUntil(() => Label(Goals + "label_right") == "1/1", "the reached goal");

        // The reached goal's card: sixteen cells scratched one by one; the last value is the prize, paid and shown.
        double money = me.Money;
        Click(Goals + "obj_dl_atlas/button_right");
        for (int i = 0; i < 16; i++) Click(Card + "button_collect_" + i);
        string prize = Label(Card + "button_collect_15/award");
        RunUntil(() => Shown("panel_activity(Clone)/content_panel/page_3/button_share"), "the reward page");
        Assert.Equal(GMethod.conversionCash(me.Money - money, 0), prize);
        Assert.Equal(GMethod.conversionCashPoint((int)(me.Money - money), 3, ","), Label("panel_activity(Clone)/content_panel/page_3/award"));
        Click("panel_activity(Clone)/content_panel/page_3/button_share");
        RunUntil(() => !Shown("panel_activity(Clone)/content_panel"), "the window to close");
    }
}
