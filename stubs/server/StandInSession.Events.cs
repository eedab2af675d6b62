// Stand-in of the game server: the running activities and the login-time bonuses: collect bonus, daily reward, login bonus, wheels, free spins (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    // CLIENT_ACTION types: the day reward (cs_net_sender.sendCollectDayReward: asked at lobby entry, taken when its
    // window closes) and the collect bonus (the bottom bar's Collect).
    private const int ActionDayReward = 12, ActionCollectBonus = 13;
    // The login bonus (LoginBonusManager: valueA the type, 1 beginner or 2 activity) and its claim
    // (Protocol.CS_ACT_REQ_LOGIN_BONUS_GET: valueA the type, valueB the track, 0 free or 1 paid).
    private const int ActionLoginBonusInfo = 82, ActionLoginBonusGet = 175;
    // Login bonus reward type coins (DefLoginBonusReward.RWTP: one value only), the free track and the payment state
    // of the paid track (1 not paid: the purchase button shows).
    private const int LoginBonusCoins = 1, LoginBonusTrackFree = 0, LoginBonusNotPaid = 1;
    // The daily login wheels (cs_ngui_dailylogin: valueA the wheel, 1 daily login or 2 returning player; valueB 0 or 3
    // asks for the wheel, 1 spins, 2 tells that the wheel stopped, 4 asks for the paid spin's packs) and the REQUIRE
    // types of the spin's slot and its reward (eValueAType.DAY_LOGIN_WHEEL_RESULT, REQ_TYPE_DAY_LOGIN_REWARD).
    private const int ActionDailyLogin = 50, DailyLoginAsk = 0, DailyLoginSpin = 1, DailyLoginStopped = 2, DailyLoginAskAtEntry = 3, DailyLoginPacks = 4;
    private const int RequireWheelResult = 29, RequireWheelReward = 33;
    // Their activities in activity.xml (the client opens both in one window): 5 daily login, 15 returning player.
    private const int ActivityDailyWheel = 5, ActivityReturningWheel = 15;
    // The wheels' states (cs_ngui_dailylogin.SetDailyLoginStatus): daily login 0 to spin, 2 spun; returning player 4, 6.
    private static readonly Dictionary<int, int[]> WheelStates = new Dictionary<int, int[]> { { 1, new[] { 0, 2 } }, { 2, new[] { 4, 6 } } };
    // The row of dailywheel.xml each wheel's window shows and spins in those states (cs_ngui_dailylogin.SetWheelInfo:
    // the daily login wheel row 1, the returning player's row 2).
    private static readonly Dictionary<int, int> WheelSpinRows = new Dictionary<int, int> { { 1, 1 }, { 2, 2 } };
    // The daily login wheel's paid spin, once its day's free spin is taken: its packs (PAYMENT resource
    // cs_InAppPurchase_manager.TYPE_DAILYWHEEL, group PAYITEM_GROUPID_DAILYWHEEL) and the one its window buys, as the
    // window reads it from LOGIN_DAILY_INFO (lGameCode: 400, 401, 402 the packs 15025, 15050, 15100).
    private const int DailyLoginWheel = 1, PayDailyWheel = 7, PayGroupDailyWheel = 200000007, DailyWheelGameCode = 400;
    private static readonly int[] DailyWheelItems = { 15025, 15050, 15100 };
    // The wheel carnival (valueA the wheel x 100 + 3): its three wheels (normal, mega, epic) and their states
    // (cs_ngui_wheelCarnival.SetWheelInfo: 0 a free spin, 2 a paid spin); the normal wheel's free slots are row 0 of
    // wheel 3 in dailywheel.xml, its paid ones row 1, the mega and epic wheels' rows 2 and 3.
    private const int Carnival = 3, CarnivalWheels = 3, CarnivalFree = 0, CarnivalPaid = 2;
    private static readonly int[][] CarnivalRows = { new[] { 0, 1 }, new[] { 2 }, new[] { 3 } };
    // The carnival's paid spins: their packs (PAYMENT resource TYPE_WHEEL_CARNIVAL, group PAYITEM_GROUPID_CARNIVALWHEEL),
    // the normal, mega and epic wheel's.
    private const int PayWheelCarnival = 9, PayGroupWheelCarnival = 200000009;
    private static readonly int[] CarnivalItems = { 17010, 17040, 17100 };
    private const int WheelDays = 7, WheelRowDays = 0, WheelRows = 3, WheelCoins = 1; // wheelreward.xml type 1: coins
    // The VIP level Self() gives every player, whose row of vipfactor.xml rules the bonuses with the player's level's row of level.xml.
    private const int PlayerVip = 1;
    // The day reward counts at most this many days in a row (its window shows "days / 6"); its nine boxes show
    // multipliers 1 to 9.
    private const int DayRewardMaxDays = 6, DayRewardBoxes = 9;
    // cs_main.onGetTimeReward: without a VIP time the collect bonus comes back after four hours.
    private const int CollectIntervalSec = 4 * 60 * 60;

    private int _wheelSlot = -1;  // the slot the last spin stopped on, paid when the client tells the wheel stopped
    private uint _dayRewardCoins; // the day reward shown in this session and not yet taken (0: none shown)

    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool EventRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool EventAction(StandInPacket p, int type, int a, int b)
    {
        if (type == ActionCollectBonus)
            CollectBonus();
        else if (type == ActionDayReward)
            DayReward();
        else if (type == ActionDailyLogin && a == Carnival && (b == DailyLoginAsk || b == DailyLoginAskAtEntry))
            Send(CarnivalInfo());
        else if (type == ActionDailyLogin && a == Carnival && b == DailyLoginPacks)
            Send(Payment(PayWheelCarnival, PayGroupWheelCarnival, CarnivalItems, 0));
        else if (type == ActionDailyLogin && a == Carnival + 100 * (a / 100) && a / 100 < CarnivalWheels && b == DailyLoginSpin)
            CarnivalSpin(a / 100);
        else if (type == ActionDailyLogin && a == Carnival + 100 * (a / 100) && b == DailyLoginStopped && _wheelSlot >= 0)
            CarnivalReward(a / 100);
        else if (type == ActionDailyLogin && WheelStates.ContainsKey(a) && (b == DailyLoginAsk || b == DailyLoginAskAtEntry))
            Send(DailyWheelInfo(a));
        else if (type == ActionDailyLogin && a == DailyLoginWheel && b == DailyLoginPacks)
            Send(Payment(PayDailyWheel, PayGroupDailyWheel, DailyWheelItems, 0));
        else if (type == ActionDailyLogin && WheelStates.ContainsKey(a) && b == DailyLoginSpin)
            DailyWheelSpin(a);
        else if (type == ActionDailyLogin && WheelStates.ContainsKey(a) && b == DailyLoginStopped && _wheelSlot >= 0)
            DailyWheelReward(a);
        else if (type == ActionLoginBonusInfo && LoginBonusRows(a, LoginBonusTrackFree).Count > 0)
            LoginBonusInfo(a);
        else if (type == ActionLoginBonusGet && LoginBonusRows(a, LoginBonusTrackFree).Count > 0)
            LoginBonusGet(a, b);
        else
            return false;
        return true;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void EventLogin()
    {
        Send(ActivityInfo());
        // The seconds until the collect bonus is ready (cs_main.onTimeRewardRemainTime).
        Send(new StandInReply(RTSFlag.RTS_FC2C_TIME_REWARD_REMAIN_TIME).I32(CollectRemainSec()));
    }

    /// <summary>
    /// The running activities (cs_main.OnGetActivityInfo): i32 count, then per activity i32 id, u8 shown,
    /// u8 kind (not read by the client: the side-bar category type), i32 red dots: the server's running activities,
    /// of the two daily wheels the returning player's for a week (WheelDays) from a login after a day or more away,
    /// else the daily login wheel.
    /// </summary>
    private StandInReply ActivityInfo()
    {
        DateTime today = DateTime.UtcNow.Date;
        if (_account.LastLogin != default(DateTime) && _account.LastLogin < today.AddDays(-1)) _account.Returned = today;
        _account.LastLogin = today;
        int notRunning = (today - _account.Returned).TotalDays < WheelDays ? ActivityDailyWheel : ActivityReturningWheel;
        List<XElement> activities = _server.Activities.Where(row => StandInServer.Int(row, "id") != notRunning).ToList();
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GETACTIVITYINFO).I32(activities.Count);
        foreach (XElement row in activities)
            r.I32(StandInServer.Int(row, "id")).U8(1).U8(StandInServer.Int(row, "side_category_type")).I32(0);
        return r;
    }

    private int CollectRemainSec()
    {
        return Math.Max(0, (int)Math.Ceiling((_account.NextCollect - DateTime.UtcNow).TotalSeconds));
    }

    /// <summary>
    /// The collect bonus, once ready: the level's time_reward (level.xml) and the VIP's free_chips_scale percent of
    /// it (vipfactor.xml) are paid, and it is ready again after the VIP's time_reward_time minutes (else four hours).
    /// GET_TIME_REWARD: u32 coins, u32 VIP coins, u32 seconds until the next; then the money.
    /// </summary>
    private void CollectBonus()
    {
        if (CollectRemainSec() > 0)
        {
            Log("collect bonus not ready for " + CollectRemainSec() + " s");
            return;
        }
        XElement level = _server.SettingRow("level.xml", _account.Level), vip = _server.SettingRow("vipfactor.xml", PlayerVip);
        uint coins = level == null ? 0 : (uint)Math.Max(0, StandInServer.Int(level, "time_reward"));
        uint vipCoins = vip == null ? 0 : coins * (uint)Math.Max(0, StandInServer.Int(vip, "free_chips_scale")) / 100;
        int vipMinutes = vip == null ? 0 : StandInServer.Int(vip, "time_reward_time");
        int next = vipMinutes > 0 ? vipMinutes * 60 : CollectIntervalSec;
        _account.NextCollect = DateTime.UtcNow.AddSeconds(next);
        _account.Money += coins + vipCoins;
        Send(new StandInReply(RTSFlag.RTS_FC2C_GET_TIME_REWARD).U32(coins).U32(vipCoins).U32((uint)next));
        Send(MoneyUpdate());
        Log(string.Format("collect bonus {0} + {1}, next in {2} s", coins, vipCoins, next));
    }

    /// <summary>
    /// The day reward, once a day (UTC): the first ask of a session shows it (DAYREWARD_RESULT), the next takes it
    /// (GETDAY_REWARD and the money). Days in a row count up to six and multiply the day's base, the level's
    /// time_reward (level.xml); no friends, club or reputation add to it, and no fan bonus. The window adds the
    /// VIP's daily_reward_scale percent (vipfactor.xml) to the total, and so is it paid.
    /// </summary>
    private void DayReward()
    {
        DateTime today = DateTime.UtcNow.Date;
        if (_account.LastDayReward == today)
        {
            Log("day reward already taken today");
            return;
        }
        int days = _account.LastDayReward == today.AddDays(-1) ? Math.Min(_account.DayRewardDays + 1, DayRewardMaxDays) : 1;
        XElement vip = _server.SettingRow("vipfactor.xml", PlayerVip);
        if (_dayRewardCoins > 0)
        {
            double paid = _dayRewardCoins * (100 + (vip == null ? 0 : Math.Max(0, StandInServer.Int(vip, "daily_reward_scale")))) / 100.0;
            _account.Money += paid;
            _account.LastDayReward = today;
            _account.DayRewardDays = days;
            _dayRewardCoins = 0;
            Send(new StandInReply(RTSFlag.RTS_FC2C_GETDAY_REWARD));
            Send(MoneyUpdate());
            Log(string.Format("day reward taken: day {0}, {1}", days, paid));
            return;
        }
        XElement level = _server.SettingRow("level.xml", _account.Level);
        uint dayBase = level == null ? 0 : (uint)Math.Max(0, StandInServer.Int(level, "time_reward"));
        int friendMultiply = 1, activeFriendMultiply = 1, clubMultiply = 1;
        _dayRewardCoins = dayBase * (uint)(days * friendMultiply * activeFriendMultiply * clubMultiply);
        // u8 days, friends, active friends, club level, u32 reputation, u8 x4 multipliers, u32 x3 bases, u32 club and
        // reputation rewards, u32 total, u8 fan bonus, u32 total with fan bonus, i32 n, i32 x n other multipliers.
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_DAYREWARD_RESULT).U8(days).U8(0).U8(0).U8(0).U32(0)
            .U8(days).U8(friendMultiply).U8(activeFriendMultiply).U8(clubMultiply).U32(dayBase).U32(0).U32(0).U32(0).U32(0)
            .U32(_dayRewardCoins).U8(0).U32(_dayRewardCoins).I32(DayRewardBoxes);
        for (int m = 1; m <= DayRewardBoxes; m++) r.I32(m);
        Send(r);
    }

    /// <summary>The days of a login bonus type and track in loginbonus.xml, in day order, each day its rows.</summary>
    private List<List<XElement>> LoginBonusRows(int type, int track)
    {
        return _server.Setting("server/loginbonus.xml").Where(r => StandInServer.Int(r, "type") == type && StandInServer.Int(r, "track") == track)
            .GroupBy(r => StandInServer.Int(r, "day")).OrderBy(g => g.Key).Select(g => g.ToList()).ToList();
    }

    /// <summary>The account's login and received days of a type; a new day of login counts one more, up to the last day.</summary>
    private int[] LoginBonusDays(int type)
    {
        int[] days;
        if (!_account.LoginBonusDays.TryGetValue(type, out days)) _account.LoginBonusDays[type] = days = new int[2];
        DateTime last, today = DateTime.UtcNow.Date;
        if ((!_account.LoginBonusLastDay.TryGetValue(type, out last) || last != today) && days[0] < LoginBonusRows(type, LoginBonusTrackFree).Count)
        {
            days[0]++;
            _account.LoginBonusLastDay[type] = today;
        }
        return days;
    }

    /// <summary>
    /// LOGINBONUSINFO (LoginBonusManager.OnLoginBonusInfo): u8 type, i32 days logged in, i32 days received, u8 payment
    /// state, u32 pay item, u32 check code, u32 last (the days received), u32 seconds to the next day, then the free
    /// days and the paid days: i32 n, per day u8 items, per item u8 type, u64 value (coins carry no more).
    /// </summary>
    private void LoginBonusInfo(int type)
    {
        int[] days = LoginBonusDays(type);
        List<List<XElement>> paid = LoginBonusRows(type, 1 - LoginBonusTrackFree);
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_LOGINBONUSINFO).U8(type).I32(days[0]).I32(days[1])
            .U8(paid.Count > 0 ? LoginBonusNotPaid : 0).U32(0).U32(0).U32((uint)days[1])
            .U32((uint)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds);
        foreach (List<List<XElement>> track in new[] { LoginBonusRows(type, LoginBonusTrackFree), paid })
        {
            r.I32(track.Count);
            foreach (List<XElement> day in track)
            {
                r.U8(day.Count);
                foreach (XElement item in day)
                    r.U8(StandInServer.Int(item, "reward_type")).U64((ulong)Math.Max(0, StandInServer.Int(item, "value")));
            }
        }
        Send(r);
    }

    /// <summary>
    /// A login bonus claim: the free track pays the coins of each day logged in and not yet received; the paid track
    /// is never paid here. LOGINBONUSREWARD: u8 type, u8 success, u8 the track claimed, i32 days received; then the money.
    /// </summary>
    private void LoginBonusGet(int type, int track)
    {
        int[] days = LoginBonusDays(type);
        if (track != LoginBonusTrackFree || days[1] >= days[0])
        {
            Send(new StandInReply(RTSFlag.RTS_FC2C_LOGINBONUSREWARD).U8(type).U8(0));
            return;
        }
        List<List<XElement>> free = LoginBonusRows(type, LoginBonusTrackFree);
        double coins = free.Skip(days[1]).Take(days[0] - days[1]).SelectMany(d => d)
            .Where(i => StandInServer.Int(i, "reward_type") == LoginBonusCoins).Sum(i => (double)Math.Max(0, StandInServer.Int(i, "value")));
        days[1] = days[0];
        _account.Money += coins;
        Send(new StandInReply(RTSFlag.RTS_FC2C_LOGINBONUSREWARD).U8(type).U8(1).U8(track).I32(days[1]));
        Send(MoneyUpdate());
        Log(string.Format("login bonus {0}: day {1} received, {2}", type, days[1], coins));
    }

    /// <summary>The slots of a daily login wheel's row in dailywheel.xml, in slot order.</summary>
    private List<XElement> WheelRow(int wheel, int row)
    {
        return _server.Setting("server/dailywheel.xml").Where(r => StandInServer.Int(r, "wheel") == wheel && StandInServer.Int(r, "row") == row)
            .OrderBy(r => StandInServer.Int(r, "slot")).ToList();
    }

    private bool WheelSpunToday(int wheel)
    {
        DateTime last;
        return _account.WheelLastSpin.TryGetValue(wheel, out last) && last == DateTime.UtcNow.Date;
    }

    /// <summary>Today's index in the wheel's week: the day after the last spin's if that was yesterday (the week starts again after its seventh day), else 0.</summary>
    private int WheelToday(int wheel)
    {
        DateTime last;
        int day;
        if (!_account.WheelLastSpin.TryGetValue(wheel, out last) || !_account.WheelDay.TryGetValue(wheel, out day)) return 0;
        if (last == DateTime.UtcNow.Date) return day;
        return last == DateTime.UtcNow.Date.AddDays(-1) ? (day + 1) % WheelDays : 0;
    }

    /// <summary>
    /// LOGIN_DAILY_INFO of a daily login wheel (cs_main.GetDailyLoginInfo, as cs_ngui_dailylogin reads it): u8 size,
    /// u32 seconds left today, u8 today's index, u8 wheel, i32 version, u8 state, u32 end of today, u32 the paid spin's
    /// game code (the reader names it the server time; only the window reads it), u8 rows (the days, the free wheel,
    /// the paid wheel), per row u8 n, n x (u8 type, u32 value, u32 0).
    /// </summary>
    private StandInReply DailyWheelInfo(int wheel)
    {
        DateTime now = DateTime.UtcNow;
        uint end = (uint)new DateTimeOffset(now.Date.AddDays(1)).ToUnixTimeSeconds();
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_LOGIN_DAILY_INFO).U8(WheelRows)
            .U32((uint)(now.Date.AddDays(1) - now).TotalSeconds).U8(WheelToday(wheel)).U8(wheel)
            .I32(0).U8(WheelStates[wheel][WheelSpunToday(wheel) ? 1 : 0]).U32(end).U32(DailyWheelGameCode).U8(WheelRows);
        for (int row = 0; row < WheelRows; row++)
        {
            List<XElement> slots = WheelRow(wheel, row);
            r.U8(slots.Count);
            foreach (XElement slot in slots) r.U8(StandInServer.Int(slot, "reward_type")).U32((uint)Math.Max(0, StandInServer.Int(slot, "value"))).U32(0);
        }
        return r;
    }

    /// <summary>
    /// The day's free spin: the slot is drawn among the wheel's slots (REQUIRE valueA the wheel, valueB the slot x 100).
    /// Once it is taken, the daily login wheel's spin is paid: its packs go to the store (never paid here).
    /// </summary>
    private void DailyWheelSpin(int wheel)
    {
        List<XElement> slots = WheelRow(wheel, WheelSpinRows[wheel]);
        if (WheelSpunToday(wheel) && wheel == DailyLoginWheel)
        {
            Send(Payment(PayDailyWheel, PayGroupDailyWheel, DailyWheelItems, 0));
            return;
        }
        if (WheelSpunToday(wheel) || slots.Count == 0)
        {
            Log("daily wheel " + wheel + " already spun today");
            return;
        }
        _wheelSlot = _random.Next(slots.Count);
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(RequireWheelResult).I32(wheel).I32(_wheelSlot * 100));
    }

    /// <summary>The wheel stopped: the slot's coins and today's day reward are paid (REQUIRE valueA the wheel, valueB 0), then the money.</summary>
    private void DailyWheelReward(int wheel)
    {
        int today = WheelToday(wheel);
        List<XElement> paid = new List<XElement> { WheelRow(wheel, WheelSpinRows[wheel])[_wheelSlot] };
        paid.AddRange(WheelRow(wheel, WheelRowDays).Skip(today).Take(1));
        double coins = paid.Where(s => StandInServer.Int(s, "reward_type") == WheelCoins).Sum(s => (double)Math.Max(0, StandInServer.Int(s, "value")));
        _account.WheelLastSpin[wheel] = DateTime.UtcNow.Date;
        _account.WheelDay[wheel] = today;
        _account.Money += coins;
        _wheelSlot = -1;
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(RequireWheelReward).I32(wheel).I32(0));
        Send(MoneyUpdate());
        Log(string.Format("daily wheel {0}: day {1}, {2}", wheel, today + 1, coins));
    }

    /// <summary>A carnival wheel's state: the normal wheel's free spin once a day, else a paid spin (never paid here).</summary>
    private int CarnivalState(int wheel)
    {
        return wheel == 0 && !WheelSpunToday(Carnival) ? CarnivalFree : CarnivalPaid;
    }

    /// <summary>
    /// LOGIN_DAILY_INFO of the wheel carnival (cs_main.GetDailyLoginInfo, as cs_ngui_wheelCarnival reads it): u8 size,
    /// u32 seconds left today, u8 0, u8 3 (the carnival), i32 wheels, per wheel u8 state, u32 pay item, u32 check code,
    /// u8 slot lists, per list u8 n, n x (u8 type, u32 value, u32 0).
    /// </summary>
    private StandInReply CarnivalInfo()
    {
        DateTime now = DateTime.UtcNow;
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_LOGIN_DAILY_INFO).U8(CarnivalWheels)
            .U32((uint)(now.Date.AddDays(1) - now).TotalSeconds).U8(0).U8(Carnival).I32(CarnivalWheels);
        for (int wheel = 0; wheel < CarnivalWheels; wheel++)
        {
            r.U8(CarnivalState(wheel)).U32(0).U32(0).U8(CarnivalRows[wheel].Length);
            foreach (int row in CarnivalRows[wheel])
            {
                List<XElement> slots = WheelRow(Carnival, row);
                r.U8(slots.Count);
                foreach (XElement slot in slots) r.U8(StandInServer.Int(slot, "reward_type")).U32((uint)Math.Max(0, StandInServer.Int(slot, "value"))).U32(0);
            }
        }
        return r;
    }

    /// <summary>
    /// The normal wheel's free spin: the slot is drawn among its free slots (REQUIRE valueA the wheel x 100 + 3, valueB
    /// the wheel x 10000 + the slot x 100 + the spun wheel's state, free: the client shows the free slot and text, and
    /// after the reward asks for the info, whose paid state it then turns to). A paid spin's packs go to the store
    /// (never paid here).
    /// </summary>
    private void CarnivalSpin(int wheel)
    {
        List<XElement> slots = WheelRow(Carnival, CarnivalRows[wheel][0]);
        if (CarnivalState(wheel) == CarnivalPaid)
        {
            Send(Payment(PayWheelCarnival, PayGroupWheelCarnival, CarnivalItems, 0));
            return;
        }
        if (CarnivalState(wheel) != CarnivalFree || slots.Count == 0)
        {
            Log("wheel carnival " + wheel + ": no free spin");
            return;
        }
        _wheelSlot = _random.Next(slots.Count);
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(RequireWheelResult).I32(wheel * 100 + Carnival).I32(wheel * 10000 + _wheelSlot * 100 + CarnivalFree));
    }

    /// <summary>The wheel stopped: the slot's coins are paid (REQUIRE valueA the wheel x 100 + 3, valueB 0), then the money.</summary>
    private void CarnivalReward(int wheel)
    {
        XElement slot = WheelRow(Carnival, CarnivalRows[wheel][0])[_wheelSlot];
        double coins = StandInServer.Int(slot, "reward_type") == WheelCoins ? Math.Max(0, StandInServer.Int(slot, "value")) : 0;
        _account.WheelLastSpin[Carnival] = DateTime.UtcNow.Date;
        _account.Money += coins;
        _wheelSlot = -1;
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(RequireWheelReward).I32(wheel * 100 + Carnival).I32(0));
        Send(MoneyUpdate());
        Log(string.Format("wheel carnival {0}: {1}", wheel, coins));
    }
}
