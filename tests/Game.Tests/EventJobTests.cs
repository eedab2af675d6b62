using System;
using System.Collections;
using System.Linq;
using TcpNet;
using UnityEngine;
using Xunit;
using static GameTestKit;

/// <summary>
/// Jobs of bonuses, events and wheels: a new player's bonuses and the daily wheel from the guest login against the
/// stand-in server; the lobby's buttons and the requests they send, cs_main's handlers fed with the server's replies
/// in the layout their readers read.
/// </summary>
public class EventJobTests
{

    static Pkt Require(int type, int a, int b) => new Pkt(RTSFlag.RTS_FC2C_REQUIRE).U16(type).I32(a).I32(b);

    [Fact]
    public void WheelCarnivalsFreeSpinPaysItsSlotAndItsPaidSpinEndsAtTheStoresRefusal()
    {
        GuestLoginToLobby();
        using var daily = new Heard(DailyLoginObs.Instance);
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        const string Wheels = "panel_wheel_carnival(Clone)/tween/";
        // The day's free spin of the normal wheel pays one of its free slots (dailywheel.xml wheel 3, row 0); the
        // spin's result goes to the carnival, not the daily login wheel.
        Click("Activity16");
        Click(Wheels + "panel_circle/button_spin", 30);
        RunUntil(() => me.full_show_info.money > start, "the free spin's prize", 30);
        var free = Server.Setting("server/dailywheel.xml").Where(r => StandInServer.Int(r, "wheel") == 3 && StandInServer.Int(r, "row") == 0);
        Assert.Contains(me.full_show_info.money - start, free.Select(r => (double)StandInServer.Int(r, "value")));
        Assert.False(daily.Has(DailyLoginSubject.ACTION.WHEEL_RESULT));
        // The slot the wheel stopped on and the reward box show the free prize paid (string 9113), not the paid list's.
        RunUntil(() => Shown("panel_wheel_carnival(Clone)/Panel_Reward/button_close"), "the reward box", 30);
        double paid = me.full_show_info.money - start;
        Assert.Equal(cs_xml_data.getInstance.getStr(9113).Replace("%S1", GMethod.conversionCashPoint(paid)), Label("panel_wheel_carnival(Clone)/Panel_Reward/reward_desc/content"));
        int stop = (int)Math.Round(Find(Wheels + "panel_circle/turn_circle_obj").transform.eulerAngles.z % 360 / 36); // ten slots
        Assert.Equal(GMethod.conversionCash(paid, 1), Label(Wheels + "panel_circle/turn_circle_obj/Free_Wheel_" + (stop + 1).ToString("00") + "/Number"));
        Click("panel_wheel_carnival(Clone)/Panel_Reward/button_close", 30);
        RunUntil(() => Shown(Wheels + "panel_circle/button_spin_pay") && !Shown(Wheels + "panel_circle/button_spin"), "the normal wheel's paid list");

        // A paid spin of the mega wheel buys its pack (the wheel's packs, PAYMENT): the store refuses (popup 2502), no
        // coins, and the wheels' buttons come back.
        double prized = me.full_show_info.money;
        Click(Wheels + "panel_mega_circle/button_spin_pay");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        RunUntil(() => Find(Wheels + "panel_mega_circle/button_spin_pay").GetComponent<BoxCollider>().enabled, "the wheels back");
        Assert.Equal(prized, me.full_show_info.money);
    }

    [Fact]
    public void ReturningPlayersWheelPaysThePrizeItsPopupShows()
    {
        // A new player has the daily login wheel, not the returning player's; back after a day or more away, the
        // returning player's, not the daily one.
        GuestLoginToLobby();
        RunUntil(() => Shown("Activity5"), "the daily login wheel");
        Assert.Null(Find("Activity15"));
        Server.ById(cs_player_self_data.getInstance.full_show_info.accID).LastLogin = DateTime.UtcNow.Date.AddDays(-2);
        GuestLoginToLobby(SystemInfo.deviceUniqueIdentifier);
        RunUntil(() => Shown("Activity15"), "the returning player's wheel");
        Assert.Null(Find("Activity5"));
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        // The returning player's wheel draws its slots from row 2 (dailywheel.xml wheel 2); its popup shows the day's
        // reward and the slot the wheel stopped on: those are what is paid.
        Click("Activity15");
        RunUntil(() => !string.IsNullOrEmpty(Label("panel_dailylogin(Clone)/label_time")), "the returning player's wheel");
        Assert.False(Shown("panel_dailylogin(Clone)/panel_circle/button_spin_pay"), "the daily wheel's pay button");
        Click("panel_dailylogin(Clone)/panel_circle/button_spin", 30);
        RunUntil(() => me.full_show_info.money > start, "the wheel's prize", 30);
        const string Popup = "panel_dailylogin(Clone)/Panel_Message/Reward/";
        RunUntil(() => Shown(Popup + "label2-1"), "the prize popup", 30);
        int day = Server.Setting("server/dailywheel.xml").Where(r => StandInServer.Int(r, "wheel") == 2 && StandInServer.Int(r, "row") == 0)
            .Select(r => StandInServer.Int(r, "value")).First();
        string coins = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getWheelReward(1).name);
        Assert.Equal(coins + GMethod.conversionCash(day, 2), Label(Popup + "label1-1"));
        Assert.Equal(coins + GMethod.conversionCash(me.full_show_info.money - start - day, 2), Label(Popup + "label2-1"));
    }

    [Fact]
    public void NewPlayersCollectBonusDayRewardAndBeginnerLoginBonusArePaid()
    {
        GuestLoginToLobby();
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        // The collect bonus is ready at first: level 1's time_reward (level.xml), then four hours to wait, which the
        // button counts down, no longer taking a click.
        RunUntil(() => Shown("ButtonCollect/Notify"), "the collect bonus ready");
        Click("ButtonCollect");
        RunUntil(() => me.full_show_info.money == start + 1000, "the collect bonus");
        Assert.InRange(cs_main.getInstance.CBRemainSec, 14390, 14400);
        Assert.False(Find("ButtonCollect").GetComponent<Collider>().enabled);
        string shown = Label("ButtonCollect/Time/LabelTime");
        Assert.True(shown.Contains(GMethod.getTimeFromSec(cs_main.getInstance.CBRemainSec)) || shown.Contains(GMethod.getTimeFromSec(cs_main.getInstance.CBRemainSec + 1)), shown);
        // The day reward window: four boxes picked, the summary shows the day's coins; closing it takes them.
        for (int i = 0; i < 4; i++) Click("panel_day_reward(Clone)/level_1/button_item_" + i);
        Assert.Equal("0", Label("level_1/label_life"));
        RunUntil(() => Shown("panel_day_reward(Clone)/level_2/button_x"), "the reward summary");
        Assert.Equal("$ 1,000", Label("level_2/Label_today_num"));
        Click("level_2/button_x", 30);
        // Taken, the day reward chains the beginner login bonus, which takes its first day: level 1's day reward
        // (its time_reward in level.xml, VIP 1 adds none) and day 1 of loginbonus.xml.
        RunUntil(() => me.full_show_info.money == start + 1000 + 1000 + 5000, "the day reward and the login bonus", 30);
        Assert.True(Find("PanelLoginBonusBeginner(Clone)/Content/RewardItem0/SpriteGotRewardIcon").activeSelf, "day 1 shows taken");
        // Its total, drawn in digits: the seven days' coins of loginbonus.xml's beginner track.
        Func<string, string> total = panel => string.Concat(Enumerable.Range(0, 6).Select(i =>
            Find(panel + "/AutoNumber/Number_" + i).GetComponent<UISprite>().spriteName.Replace("loginbonus_number_", "")));
        Assert.Equal("128000", total("PanelLoginBonusBeginner(Clone)"));
        Assert.Null(Find("panel_day_reward(Clone)"));
        Click("PanelLoginBonusBeginner(Clone)/ButtonX");
        Assert.False(cs_main.getInstance.GetLoginBonusManager.IsBeginnerWorking());
        // The side bar's activity login bonus draws its free track's total likewise (loginbonus.xml type 2).
        Click("Activity19");
        RunUntil(() => Shown("PanelLoginBonusActivity(Clone)/AutoNumber/Number_0") && total("PanelLoginBonusActivity(Clone)") == "160000", "the activity login bonus's total");
    }

    [Fact]
    public void FreeSpinButtonOpensTheDailyWheelWhoseSpinPaysASlotOfTheShippedWheelAndWhosePaidSpinEndsAtTheStoresRefusal()
    {
        GuestLoginToLobby();
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        Click("ButtonFreespin");
        Click("panel_dailylogin(Clone)/panel_circle/button_spin", 30);
        RunUntil(() => me.full_show_info.money > start, "the wheel's prize", 30);
        // A slot of the daily login wheel's free row and the first day's reward (dailywheel.xml).
        var rows = Server.Setting("server/dailywheel.xml").Where(r => StandInServer.Int(r, "wheel") == 1).ToList();
        int day = rows.Where(r => StandInServer.Int(r, "row") == 0).Select(r => StandInServer.Int(r, "value")).First();
        Assert.Contains(me.full_show_info.money - start, rows.Where(r => StandInServer.Int(r, "row") == 1).Select(r => (double)StandInServer.Int(r, "value") + day));

        // The day's spin taken, the wheel's paid spin buys its pack (the wheel's packs, PAYMENT): the store refuses
        // (popup 2502), no coins, and the paid spin stays.
        double prized = me.full_show_info.money;
        Click("panel_dailylogin(Clone)/panel_circle/button_spin_pay", 30);
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        Assert.Equal(prized, me.full_show_info.money);
        Assert.True(Shown("panel_dailylogin(Clone)/panel_circle/button_spin_pay"));
    }
}
