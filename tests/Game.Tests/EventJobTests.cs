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
    public void CollectBonusIsTakenWhenTheCountdownEndsAndRestartsIt()
    {
        using var net = NetCapture.LoginToLobby();
        cs_main main = cs_main.getInstance;
        Feed(new Pkt(RTSFlag.RTS_FC2C_TIME_REWARD_REMAIN_TIME).I32(0));
        Run(2);
        Assert.True(Find("ButtonCollect").GetComponent<Collider>().enabled);
        Assert.True(Find("ButtonCollect/Notify").activeSelf);

        using var heard = new Heard(CollectBonusObs.Instance);
        net.Clear();
        Click("ButtonCollect");
        net.WaitForAction(13);

        Feed(new Pkt(RTSFlag.RTS_FC2C_GET_TIME_REWARD).U32(300).U32(200).U32(5));
        Run(2);
        Assert.True(heard.Has(CollectBonusSubject.NotifyKind_CoinEffect), "the coins fly from the collect button");
        Assert.InRange(main.CBRemainSec, 60, GameConfig.TIME_REWARD_INTERVAL_SEC);
        Assert.False(Find("ButtonCollect").GetComponent<Collider>().enabled);
        string shown = Label("ButtonCollect/Time/LabelTime");
        Assert.True(shown.Contains(GMethod.getTimeFromSec(main.CBRemainSec)) || shown.Contains(GMethod.getTimeFromSec(main.CBRemainSec + 1)), shown);
    }

    [Fact]
    public void DailyRewardIsClaimedOnceInTheLobbyAndItsResultReachesTheDayRewardWindow()
    {
        using var net = NetCapture.LoginToLobby();
        using var heard = new Heard(CommonObs.Instance);
        RunUntil(() => net.Received.Any(p => p.Cmd == (int)NET_CMD.CS_CLIENT_ACTION && p.I16() == 12), "the day reward claim");
        Assert.False(cs_player_self_data.getInstance.canGetDayReward);

        // u8 days, friends, active friends, club level, u32 reputation, u8 x4 multipliers, u32 x3 bases, u32 club and
        // reputation rewards, u32 total, u8 fan bonus, u32 total with fan bonus, i32 n, i32 x n extra multipliers.
        Feed(new Pkt(RTSFlag.RTS_FC2C_DAYREWARD_RESULT).U8(3).U8(2).U8(1).U8(0).U32(0).U8(2).U8(1).U8(1).U8(0)
            .U32(1000).U32(200).U32(100).U32(0).U32(0).U32(2500).U8(1).U32(3000).I32(2).I32(2).I32(3));
        var data = (cs_day_reward_data)heard.Of(CommonSubject.NotifyKind_ShowDayReward)[0];
        Assert.Equal(3, data.running_days);
        Assert.True(data.fan_bonus);
        Assert.Equal(new[] { 2, 3 }, data.extra_multiplications.OrderBy(m => m));

        // The window: four boxes are picked, then the summary shows the day's coins; closing it collects.
        for (int i = 0; i < 4; i++) Click("panel_day_reward(Clone)/level_1/button_item_" + i);
        Assert.Equal("0", Label("level_1/label_life"));
        RunUntil(() => Shown("panel_day_reward(Clone)/level_2/button_x"), "the reward summary");
        Assert.Equal("$ 2,500", Label("level_2/Label_today_num"));
        net.Clear();
        Click("level_2/button_x");
        net.WaitForAction(12);
        Run(2);
        Assert.Null(Find("panel_day_reward(Clone)"));

        // The reward was given: the gift box and the beginner login bonus are asked for next.
        net.Clear();
        Feed(new Pkt(RTSFlag.RTS_FC2C_GETDAY_REWARD));
        net.WaitForAction(82);
    }

    [Fact]
    public void DailyLoginWheelInfoIsAskedOnEntryAndItsSpinResultIsHanded()
    {
        using var net = NetCapture.LoginToLobby();
        Assert.Equal(3, net.Received.Count(p => p.Cmd == (int)NET_CMD.CS_CLIENT_ACTION && p.I16() == 50));
        using var heard = new Heard(DailyLoginObs.Instance);

        // u8 size, u32 day now, u8 days max, u8 type (by day), i32 version, u8 pages, u32 end, u32 server time,
        // u8 rows, per row u8 n then n x (u8 type, u32 bonus, u32 data).
        var p = new Pkt(RTSFlag.RTS_FC2C_LOGIN_DAILY_INFO).U8(1).U32(4).U8(7).U8((int)DailyLoginType.BY_DAY)
            .I32(1).U8(1).U32(0).U32(1700000000).U8(3);
        for (int row = 0; row < 3; row++) p.U8(1).U8(0).U32((uint)(100 * (row + 1))).U32(0);
        Feed(p);
        Assert.Equal(4, (int)heard.Of((int)NotifyCode.DAILY_LOGIN_COUNT_DOWN)[0]);
        ArrayList info = heard.Of((int)NotifyCode.DAILY_LOGIN_INFO);
        Assert.Equal(7, (int)info[0]);
        Assert.Equal(300, ((int[,])info[8])[2, 0]);

        // The wheel stops: the type is valueA % 100, the slot valueB / 100.
        Feed(Require((int)eValueAType.DAY_LOGIN_WHEEL_RESULT, 1200 + DailyLoginControl.TYPE_WHEEL_1, 512));
        Assert.Equal(5, (int)heard.Of(DailyLoginSubject.ACTION.WHEEL_RESULT)[0]);
    }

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
        Click("panel_wheel_carnival(Clone)/Panel_Reward/button_close", 30);

        // A paid spin of the mega wheel buys its pack (the wheel's packs, PAYMENT): the store refuses (popup 2502), no
        // coins, and the wheels' buttons come back.
        double prized = me.full_show_info.money;
        Click(Wheels + "panel_mega_circle/button_spin_pay");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("2502", Label("panel_message_0(Clone)/label"));
        RunUntil(() => Find(Wheels + "panel_mega_circle/button_spin_pay").GetComponent<BoxCollider>().enabled, "the wheels back");
        Assert.Equal(prized, me.full_show_info.money);
        Server.ById(me.full_show_info.accID).Money = start; // the run's one guest account keeps its money for the other tests
    }

    [Fact]
    public void ReturningPlayersWheelPaysThePrizeItsPopupShows()
    {
        GuestLoginToLobby();
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        // The returning player's wheel draws its slots from row 2 (dailywheel.xml wheel 2); its popup shows the day's
        // reward and the slot the wheel stopped on: those are what is paid.
        Click("Activity15");
        RunUntil(() => !string.IsNullOrEmpty(Label("panel_dailylogin(Clone)/label_time")), "the returning player's wheel");
        Click("panel_dailylogin(Clone)/panel_circle/button_spin", 30);
        RunUntil(() => me.full_show_info.money > start, "the wheel's prize", 30);
        const string Popup = "panel_dailylogin(Clone)/Panel_Message/Reward/";
        RunUntil(() => Shown(Popup + "label2-1"), "the prize popup", 30);
        int day = Server.Setting("server/dailywheel.xml").Where(r => StandInServer.Int(r, "wheel") == 2 && StandInServer.Int(r, "row") == 0)
            .Select(r => StandInServer.Int(r, "value")).First();
        string coins = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getWheelReward(1).name);
        Assert.Equal(coins + GMethod.conversionCash(day, 2), Label(Popup + "label1-1"));
        Assert.Equal(coins + GMethod.conversionCash(me.full_show_info.money - start - day, 2), Label(Popup + "label2-1"));
        Server.ById(me.full_show_info.accID).Money = start; // the run's one guest account keeps its money for the other tests
    }

    [Fact]
    public void NewPlayersCollectBonusDayRewardAndBeginnerLoginBonusArePaid()
    {
        GuestLoginToLobby();
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        // The collect bonus is ready at first: level 1's time_reward (level.xml), then four hours to wait.
        Click("ButtonCollect");
        RunUntil(() => me.full_show_info.money == start + 1000, "the collect bonus");
        Assert.InRange(cs_main.getInstance.CBRemainSec, 14390, 14400);
        for (int i = 0; i < 4; i++) Click("panel_day_reward(Clone)/level_1/button_item_" + i);
        Click("level_2/button_x", 30);
        // Taken, the day reward chains the beginner login bonus, which takes its first day: level 1's day reward
        // (its time_reward in level.xml, VIP 1 adds none) and day 1 of loginbonus.xml.
        RunUntil(() => me.full_show_info.money == start + 1000 + 1000 + 5000, "the day reward and the login bonus", 30);
        Assert.True(Find("PanelLoginBonusBeginner(Clone)/Content/RewardItem0/SpriteGotRewardIcon").activeSelf, "day 1 shows taken");
        Click("PanelLoginBonusBeginner(Clone)/ButtonX");
        Assert.False(cs_main.getInstance.GetLoginBonusManager.IsBeginnerWorking());
        Server.ById(me.full_show_info.accID).Money = start; // the run's one guest account keeps its money for the other tests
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
        Assert.Equal("2502", Label("panel_message_0(Clone)/label"));
        Assert.Equal(prized, me.full_show_info.money);
        Assert.True(Shown("panel_dailylogin(Clone)/panel_circle/button_spin_pay"));
        Server.ById(me.full_show_info.accID).Money = start; // the run's one guest account keeps its money for the other tests
    }
}
