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
        Server.ById(me.full_show_info.accID).Money = start; // the run's one guest account keeps its money for the other tests
    }

    [Fact]
    public void DailyQuestListAndProgressReachTheQuestWindowOnlyWhenItAsked()
    {
        using var net = NetCapture.LoginToLobby();
        using var heard = new Heard(DailyQuestObs.Instance);
        // u32 remaining, u8 n, per quest u8 id, u16 count, u8 done, u8 max, u16 points.
        Pkt info = new Pkt(RTSFlag.RTS_FC2C_DAYQUIZINFO).U32(3600).U8(2).U8(1).U16(40).U8(0).U8(1).U16(10).U8(2).U16(5).U8(1).U8(3).U16(20);
        Feed(info);
        Assert.False(heard.Has((int)NotifyCode.DAILY_QUEST_INFO));

        // What the quest window's opening does (DailyQuestEvent.Show): ask for the list as the player.
        cs_main.getInstance.DailyquestRequsetFromUser = true;
        Feed(info);
        Assert.Equal(3600, (int)heard.Of((int)NotifyCode.DAILY_QUEST_COUNT_DOWN)[0]);
        ArrayList all = heard.Of((int)NotifyCode.DAILY_QUEST_INFO);
        Assert.Equal(new[] { 1, 2 }, (int[])all[1]);
        Assert.Equal(new[] { 10, 20 }, (int[])all[5]);

        Feed(new Pkt(RTSFlag.RTS_FC2C_DAYQUIZINFOUPDATE).U8(2).U16(9).U8(2));
        Assert.Equal(new object[] { 2, 9, 2 }, heard.Of((int)NotifyCode.DAILY_QUEST_UPDATE).ToArray());
    }

    [Fact]
    public void DayQuizAnswerSyncsTheBonusBeforeTheResult()
    {
        using var net = NetCapture.LoginToLobby();
        using var quest = new Heard(DailyQuestObs.Instance);
        using var play = new Heard(PlayInfoObs.Instance);
        Feed(Require((int)eValueAType.DAY_QUIZ_CONTENT, 1, 750));
        Assert.Equal(750.0, (double)play.Of(PlayInfoSubject.ACTION.SYNC_BONUS)[0]);
        Assert.Equal(new object[] { 1, 750 }, quest.Of(DailyQuestSubject.ACTION.QUIZ_ANSWER_RESULT).ToArray());
    }

    [Fact]
    public void LuckyBoxButtonShowsWhileTheEventRunsAndTheBoxStateIsRead()
    {
        using var net = NetCapture.LoginToLobby();
        Assert.False(Shown("ButtonLuckyBox"));
        Activities(ActivityDef.ACT_LUCKYBOX);
        using var heard = new Heard(CommonObs.Instance);
        // i32 level, u64 points, u8 boxes left, u32 seconds left.
        Feed(new Pkt(RTSFlag.RTS_FC2C_GETLUCKYBOXINFO).I32(3).I64(1234).U8(2).U32(600));
        Assert.Equal(new object[] { 3, 1234.0, 2, 600u }, heard.Of(CommonSubject.NotifyKind_UpdateLuckyBoxInfo).ToArray());

        net.Clear();
        Click("ButtonLuckyBox");
        StandInPacket click = net.WaitForAction(72);
        Assert.Equal(ActivityDef.ACT_LUCKYBOX, click.I32());
        Assert.Equal(2, click.I32());
    }

    [Fact]
    public void MoneyReboundButtonShowsWhileTheEventRunsAndItsStepStatesAreUnpacked()
    {
        using var net = NetCapture.LoginToLobby();
        Activities(ActivityDef.ACT_PAYACCUMULATE);
        using var heard = new Heard(CommonObs.Instance);
        // u8 shown, i32 id, u32 paid, u32 seconds left, u32 states (two bits per step, lowest first).
        Feed(new Pkt(RTSFlag.RTS_FC2C_MONEYREBOUNDINFO).U8(1).I32(4).U32(300).U32(3600).U32(0b100111));
        ArrayList data = heard.Of(CommonSubject.NotifyKind_MoneyReboundData);
        Assert.Equal(1, (int)data[0]);
        Assert.Equal(new[] { 3, 1, 2 }, (int[])data[4]);

        net.Clear();
        Click("ButtonMoneyRebound");
        Assert.Equal(ActivityDef.ACT_PAYACCUMULATE, net.WaitForAction(72).I32());
    }

    [Fact]
    public void MarblesButtonShowsWhileTheEventRunsAndItsInfoAndBallAreFetched()
    {
        using var net = NetCapture.LoginToLobby();
        Activities(ActivityDef.ACT_MARBLES);
        Assert.True(Shown("ButtonMarbles"));

        // The info fetch the marbles window makes when it opens (MarblesEvent.GetInfo), then the ball.
        var req = new WaitForRequest<MarblesData>();
        net.Clear();
        CoroutineV2.Single(MarblesEvent.GetInfo(req)).Start();
        Assert.Equal(MarblesEvent.GET_INFO, net.WaitForAction((int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO).I32());
        // bool ready, u16 type, u16 paid count, u32 time, u16 pay item, u16 x10 boxes, u16 x5 reward resources.
        var p = new Pkt(RTSFlag.RTS_FC2C_MARBLESEVENT_GETINFO).U8(1).U16((int)MarblesEvent.GameType.Free).U16(0).U32(90).U16(0);
        for (int i = 0; i < 10; i++) p.U16(i % 5);
        for (int i = 0; i < 5; i++) p.U16(1 + i % 2);
        Feed(p);
        net.WaitFor((int)NET_CMD.CS_CLIENT_ACTION, q => q.I16() == (int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO && q.I32() == MarblesEvent.GET_REWARD);
        Feed(Require((int)eValueAType.REQ_TYPE_MARBLES_INFO, (int)MarblesEvent.Reward.Blue, 0));
        RunUntil(() => req.ResultData != null, "the marbles info");
        Assert.True(req.ResultData.IsBallReady);
        Assert.Equal(MarblesEvent.Reward.Blue, req.ResultData.GetReword);
        Assert.Equal(MarblesEvent.Reward.Green, req.ResultData.Boxs[3]);
    }

    [Fact]
    public void BossFightButtonShowsWhileTheEventRunsAndTheBossStateIsKept()
    {
        using var net = NetCapture.LoginToLobby();
        Activities(ActivityDef.ACT_BOSS_WAR);
        Assert.False(Shown("ButtonTournament"));
        using var heard = new Heard(BossFightObs.Instance);
        // u8 bosses, u8 level, u8 fee range, u8 day, u8 n, per boss i32 session, i32 hp, u64 prize, i32 time,
        // u8 state, i32 total prize, i32 top players.
        Feed(new Pkt(RTSFlag.RTS_FC2C_GET_BOSS_SETTING).U8(1).U8(5).U8(9).U8(1).U8(1)
            .I32(1).I32(3).I64(500000).I32(120).U8(2).I32(40).I32(10));
        BossSettingData boss = cs_main.getInstance.getBossFightData.GetCurBossData(1);
        Assert.Equal(3, boss.CurHp);
        Assert.Equal(5, boss.MaxHp);
        Assert.Equal(500000.0, boss.Prize);
        Assert.Equal(new[] { 1 }, (int[])heard.Of(1002)[0]);

        net.Clear();
        Click("ButtonBoss");
        Assert.Equal(ActivityDef.ACT_BOSS_WAR, net.WaitForAction(72).I32());
    }
}
