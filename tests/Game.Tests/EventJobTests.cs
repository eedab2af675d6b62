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
    public void WheelCarnivalPagesAreReadAndItsSpinGoesToTheCarnivalOnly()
    {
        using var net = NetCapture.LoginToLobby();
        using var carnival = new Heard(WheelCarnivalObs.Instance);
        using var daily = new Heard(DailyLoginObs.Instance);
        // Carnival layout after the common head: i32 pages, per page u8 type, u32 end, u32 sum, u8 items,
        // per item u8 n and n x (u8, u32, u32).
        Feed(new Pkt(RTSFlag.RTS_FC2C_LOGIN_DAILY_INFO).U8(1).U32(2).U8(3).U8((int)DailyLoginType.WHEEL_CARNIVAL)
            .I32(1).U8(4).U32(1700003600).U32(900).U8(2).U8(1).U8(1).U32(300).U32(0).U8(2).U8(1).U32(250).U32(0).U8(2).U32(7).U32(1));
        ArrayList info = carnival.Of((int)NotifyCode.UI_ACTIVITY_WHEELCARNIVAL);
        Assert.Equal(1, (int)info[0]);
        Assert.Equal(900u, ((uint[])info[2])[0]);
        Assert.Equal(new[] { 1, 2 }, ((System.Collections.Generic.List<int>)info[4]).ToArray());

        Feed(Require((int)eValueAType.DAY_LOGIN_WHEEL_RESULT, 500 + WheelCarnivalControl.TYPE_WHEEL_3, 7));
        Assert.Equal(new object[] { 503, 7 }, carnival.Of(WheelCarnivalSubject.ACTION.WHEEL_RESULT).ToArray());
        Assert.False(daily.Has(DailyLoginSubject.ACTION.WHEEL_RESULT));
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
        Assert.Null(Find("panel_day_reward(Clone)"));
        Click("PanelLoginBonusBeginner(Clone)/ButtonX");
        Assert.False(cs_main.getInstance.GetLoginBonusManager.IsBeginnerWorking());
    }

    [Fact]
    public void FreeSpinButtonOpensTheDailyWheelWhoseSpinPaysASlotOfTheShippedWheel()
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
    }
}
