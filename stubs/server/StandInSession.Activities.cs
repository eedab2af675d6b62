// Stand-in of the game server: the activity windows: daily quest and quiz, lucky box, money rebound, marbles, big-win collect, time offer, boss fight, coin bank, daily and level bank, monthly card (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool ActivityRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool ActivityAction(StandInPacket p, int type, int a, int b)
    {
        if (type == (int)cs_net_protocol.TYPE_REQUEST.QUEST_FETCHUIDATA && a == (int)DAILY_QUEST_OPERATION_TYPE.QUEST_UI_INFO_REQ)
            Send(DayQuizInfo());
        else if (type == ActionQuestAward && a == QuestAwardRequest)
            QuestAward(b);
        else if (type == ActionLuckyBoxInfo)
            Send(LuckyBoxInfo());
        else if (type == (int)cs_net_protocol.TYPE_REQUEST.ACCUMULATE_PAYMENT)
            Send(MoneyReboundInfo());
        else if (type == (int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO && a == MarblesGetInfo)
            Send(MarblesInfo());
        else if (type == (int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO && a == MarblesGetReward)
            MarblesBall();
        else if (type == (int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO && a == MarblesPlayEnd)
            MarblesPay();
        else if (type == (int)cs_net_protocol.TYPE_REQUEST.MARBLES_BUY && a == MarblesGetPayItem)
            Send(Payment(PayMarbles, PayGroupMarbles, new[] { MarblesPack }, 0));
        else if (type == (int)CAction.BOSSFIGHT_ACTIVITY_OPEN || type == ActionBossRefresh)
            Send(BossSetting());
        else if (type == ActionBossRanking)
            Send(BossRanking(a));
        else if (type == ActionBossGame)
            BossGame();
        else if (type == ActionCoinBankPayment)
            Send(Payment(PayCoinBank, PayGroupCoinBank, CoinBankItems, _account.CoinBank));
        else if (type == (int)CAction.POP_DAILY_BANKROLL && a == DailyBankState)
            Send(DailyBankInfo(DailyBankOpenBank, SecondsToMidnight(), DailyBankGroup));
        else if (type == (int)cs_net_protocol.TYPE_REQUEST.ReqLevelBankAllInfo)
            Send(DailyBankInfo(DailyBankOpenFund, (uint)_account.Level, LevelFundGroup));
        else if (type == (int)CAction.POP_DAILY_BANKROLL && a == DailyBankOpenBank)
            Send(Payment(PayDailyBank, PayGroupDailyBank, DailyBankItems, 0));
        else if (type == (int)CAction.POP_DAILY_BANKROLL && a == DailyBankOpenFund)
            Send(Payment(PayLevelBank, PayGroupLevelBank, LevelBankItems, 0));
        else if (type == ActionMonthlyCardPayment)
            Send(Payment(PayMonthlyCard, PayGroupMonthlyCard, MonthlyCardItems, 0));
        else if (type == ActionMonthlyCardCanBuy)
            Send(new StandInReply(RTSFlag.RTS_FC2C_SETACTIVITY).U8(1).U8(ActivityMonthlyCardCanBuy).U8(a).U16(0));
        else if (!BigWinCollectAction(type, a, b))
            return false;
        return true;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void ActivityLogin()
    {
        Send(CoinBankInfo());
        Send(MonthlyCards());
        Send(BigWinCollectInfo(false));
    }

    // The lucky box window asks for its state (OpenLuckyBox, valueA 0 on opening, 1 after a big win).
    private const int ActionLuckyBoxInfo = 67;
    // Money rebound reward states (two bits a row): 1 not reached yet, 2 to collect, 3 collected.
    private const int RewardNotReached = 1, RewardToCollect = 2;

    // The marbles window's steps (MarblesEvent: 0 its info, 1 the ball's box, 2 shot, 3 landed, 4 its packs), its game types
    // (MarblesEvent.GameType: 0 none, 1 the day's free ball) and pack (cs_purchase_def.ITEM_MARBLES_US25); it has
    // ten boxes, each of one of the five reward colours (MarblesEvent.Reward).
    private const int MarblesGetInfo = 0, MarblesGetReward = 1, MarblesPlayEnd = 3, MarblesGetPayItem = 4, MarblesNone = 0, MarblesFree = 1, MarblesPack = 20025;
    private const int MarblesBoxes = 10, MarblesColours = 5;
    // A common resource that pays coins (ResourceItemType.Money).
    private const int ResourceMoney = 1;
    private int _marblesBall = -1;

    // The boss fight lobby asks again every three seconds while it is open.
    private const int ActionBossRefresh = 71;
    // The boss fight lobby's leader board asks for the week's ranking (valueA the version it holds).
    private const int ActionBossRanking = 73;
    // The boss fight over a slot asks for its boss on opening, every three seconds while the boss fights and when it dies.
    private const int ActionBossGame = 77;
    // A boss's states (DefBossFight.BOSS_STATE_*): 2 fighting, 3 died, 4 gone.
    private const int BossAlive = 2, BossDied = 3, BossLeave = 4;
    // GET_BOSS_GAME kinds (cs_main.OnGetBossGame): 0 the state, 1 the player's hit, 2 the hearts left, 4 a reward's news,
    // 5 the player's reward, 6 the fight's top places, 7 the whole boss; a plain hit (HIT_TYPE_NORMAL), a reward of coins.
    private const int BossGameState = 0, BossGameHit = 1, BossGameHeart = 2, BossGameRewardNews = 4, BossGameReward = 5, BossGameRank = 6, BossGameBoss = 7;
    private const int BossHitNormal = 0, BossRewardCoins = 0;
    // The fight's top places, who share its prize (the overlay's board has three rows, DefBossFight.MAX_RANKS_NUM).
    private const int BossPlaces = 3;
    // The boss whose fight this player's overlay was last told of (0 none).
    private int _bossShown;

    // SETACTIVITY kinds (cs_main.OnSetActivity): 1 the account's monthly cards, 3 whether a card may be bought (u8 type,
    // u16 ack: 0 yes; none is bought here, so each may be); the two card types (cs_ngui_activity_monthlycard).
    private const int ActivityMonthlyCards = 1, ActivityMonthlyCardCanBuy = 3, MonthlyCardTypes = 2;

    // The bank and card windows ask for their packs: the coin bank (CA 45), the daily bank and level fund (CA 55 with
    // EDailyBankTypeDef 1 the bank, 2 the fund) and the monthly card (CA 74).
    private const int ActionCoinBankPayment = 45, ActionMonthlyCardPayment = 74, DailyBankOpenBank = 1, DailyBankOpenFund = 2;
    // The daily bank window asks for its state with CA 55 valueA 0 (DailyBankEvent), the level fund with CA 156; their
    // reward groups in investmentreward.xml (the bank's seven days, the fund's seven levels) and a reward's state
    // (cs_ngui_dailybank: 1 collected, 2 to collect, 3 locked: nothing is bought here, so each is locked).
    private const int DailyBankState = 0, DailyBankGroup = 3, LevelFundGroup = 4, BankRewardLocked = 3, BankRewards = 7;
    // The monthly card window asks whether a card (valueA its type) may be bought before buying it.
    private const int ActionMonthlyCardCanBuy = 76;
    // PAYMENT resources (cs_InAppPurchase_manager.TYPE_*) and pay item groups (cs_purchase_def.PAYITEM_GROUPID_*).
    private const int PayCoinBank = 4, PayDailyBank = 5, PayLevelBank = 6, PayMonthlyCard = 8, PayMarbles = 14;
    private const int PayGroupCoinBank = 200000004, PayGroupDailyBank = 200000005, PayGroupLevelBank = 200000006, PayGroupMonthlyCard = 200000008, PayGroupMarbles = 200000014;
    // The game's pack ids of each group (cs_InAppPurchase_manager._item*ID_list): the group's id offset (a multiple
    // of 1000, cs_purchase_def.GetPayitemIDOffset) plus the price in dollars.
    private static readonly int[] CoinBankItems = { 12007, 12010 }, DailyBankItems = { 13070 }, LevelBankItems = { 14033 }, MonthlyCardItems = { 16025, 16100 };
    // The coin banks this server runs (cs_coinbank_view: bank 0 the normal coin bank, paid with pack 12007; the window
    // asks the store for both packs of the group).
    private static readonly int[] CoinBanks = { 0 };

    /// <summary>Seconds until the day's quests and offers renew (local midnight).</summary>
    private static uint SecondsToMidnight()
    {
        return (uint)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
    }

    // The quest window's claim (CA 51, valueA refu.CasinoActivityGameAwardFun.SUB_GAME_ACTIVITY_REQ, valueB the quest's
    // key); a quest's states (cs_ngui_dailyquest.quest_info.UpdateInfo): 0 under way, 1 to claim, 2 claimed; reward
    // type 1 pays the row's value in coins.
    private const int ActionQuestAward = 51, QuestAwardRequest = 1;
    private const int QuestUnderWay = 0, QuestToClaim = 1, QuestClaimed = 2, QuestRewardCoins = 1;

    /// <summary>
    /// The day's quests (cs_main.GetDayQuizInfo, as the quest window reads them): u32 seconds left, u8 count, then per
    /// quest u8 key, u16 dayquizsetting id, u8 state, u8 theme (the row's fixed theme), u16 progress.
    /// Each row of dayquizsetting.xml is a quest, keyed from 1.
    /// </summary>
    private StandInReply DayQuizInfo()
    {
        List<XElement> quests = _server.Setting("dayquizsetting.xml");
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_DAYQUIZINFO).U32(SecondsToMidnight()).U8(quests.Count);
        lock (_account.QuestProgress)
        {
            NewQuestDay();
            for (int i = 0; i < quests.Count; i++)
                r.U8(i + 1).U16(StandInServer.Int(quests[i], "id")).U8(QuestState(quests[i], i + 1))
                    .U8(Math.Max(0, StandInServer.Int(quests[i], "fix_theme_id"))).U16(_account.QuestProgress.GetValueOrDefault(i + 1));
        }
        return r;
    }

    /// <summary>A new day clears the account's quests (under the lock of its progress).</summary>
    private void NewQuestDay()
    {
        if (_account.QuestDay == DateTime.Today) return;
        _account.QuestDay = DateTime.Today;
        _account.QuestProgress.Clear();
        _account.QuestsClaimed.Clear();
    }

    /// <summary>A quest is claimed, to claim once its progress reaches its target (arg1), or under way.</summary>
    private int QuestState(XElement quest, int key)
    {
        if (_account.QuestsClaimed.Contains(key)) return QuestClaimed;
        return _account.QuestProgress.GetValueOrDefault(key) >= StandInServer.Int(quest, "arg1") ? QuestToClaim : QuestUnderWay;
    }

    /// <summary>
    /// A slot spin was taken: each of the day's quests under way counts it (the shipped quest is any slot's spins), and
    /// the window hears its progress (DAYQUIZINFOUPDATE: u8 key, u16 progress, u8 state).
    /// </summary>
    private void QuestSpin()
    {
        List<XElement> quests = _server.Setting("dayquizsetting.xml");
        var updates = new List<StandInReply>();
        lock (_account.QuestProgress)
        {
            NewQuestDay();
            for (int key = 1; key <= quests.Count; key++)
            {
                if (QuestState(quests[key - 1], key) != QuestUnderWay) continue;
                _account.QuestProgress[key] = _account.QuestProgress.GetValueOrDefault(key) + 1;
                updates.Add(new StandInReply(RTSFlag.RTS_FC2C_DAYQUIZINFOUPDATE).U8(key).U16(_account.QuestProgress[key]).U8(QuestState(quests[key - 1], key)));
            }
        }
        foreach (StandInReply update in updates) Send(update);
    }

    /// <summary>
    /// The claim of a quest to claim (its key): its coins are paid (the money, then REQUIRE DAY_QUIZ_CONTENT: a = key,
    /// b = coins, which the top bar shows added) and it is claimed (DAYQUIZINFOUPDATE with state 2).
    /// </summary>
    private void QuestAward(int key)
    {
        List<XElement> quests = _server.Setting("dayquizsetting.xml");
        int progress;
        lock (_account.QuestProgress)
        {
            NewQuestDay();
            if (key < 1 || key > quests.Count || QuestState(quests[key - 1], key) != QuestToClaim)
            {
                Log("quest " + key + " is not to claim");
                return;
            }
            _account.QuestsClaimed.Add(key);
            progress = _account.QuestProgress[key];
        }
        XElement quest = quests[key - 1];
        int coins = StandInServer.Int(quest, "reward_type") == QuestRewardCoins ? StandInServer.Int(quest, "value") : 0;
        _account.Money += coins;
        Send(MoneyUpdate());
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16((int)eValueAType.DAY_QUIZ_CONTENT).I32(key).I32(coins));
        Send(new StandInReply(RTSFlag.RTS_FC2C_DAYQUIZINFOUPDATE).U8(key).U16(progress).U8(QuestClaimed));
    }

    #region lucky box
    /// <summary>
    /// The lucky box (cs_main.OnGetLuckyBoxInfo): i32 box level, u64 points, u8 big wins counted, u32 seconds left.
    /// The level is the highest row of luckybox.xml whose need_point the day's points reach (the lowest at first).
    /// </summary>
    private StandInReply LuckyBoxInfo()
    {
        XElement row = LuckyBoxLevel();
        return new StandInReply(RTSFlag.RTS_FC2C_GETLUCKYBOXINFO).I32(row == null ? 1 : StandInServer.Int(row, "level"))
            .U64((ulong)_account.LuckyBoxPoints).U8(Math.Min(_account.LuckyBoxBigWins, byte.MaxValue)).U32(SecondsToMidnight());
    }

    /// <summary>The row of the account's box level today; the box starts again each day.</summary>
    private XElement LuckyBoxLevel()
    {
        if (_account.LuckyBoxDay != DateTime.Today)
        {
            _account.LuckyBoxDay = DateTime.Today;
            _account.LuckyBoxPoints = 0;
            _account.LuckyBoxBigWins = 0;
        }
        List<XElement> levels = _server.Setting("luckybox.xml").OrderBy(l => StandInServer.Int(l, "level")).ToList();
        return levels.LastOrDefault(l => _account.LuckyBoxPoints >= StandInServer.Int(l, "need_point")) ?? levels.FirstOrDefault();
    }

    /// <summary>
    /// A slot spin: its total bet, up to the box level's total_bet_limit, adds to the points, and a big win (BigWin) to
    /// the big wins.
    /// </summary>
    private void LuckyBoxSpin(double total, bool bigWin)
    {
        XElement row = LuckyBoxLevel();
        _account.LuckyBoxPoints += row == null ? total : Math.Min(total, StandInServer.Int(row, "total_bet_limit"));
        if (bigWin) _account.LuckyBoxBigWins++;
    }
    #endregion

    /// <summary>
    /// The money rebound (cs_main.OnMoneyReboundInfo): u8 shown, i32 reward group, u32 paid, u32 seconds left, u32
    /// reward states (two bits a row, first row lowest). The group is the first of investmentreward.xml; a row is to
    /// collect once the paid amount reaches its goal (kept in hundredths, as the window reads it). Nothing is paid here (the store sells nothing).
    /// </summary>
    private StandInReply MoneyReboundInfo()
    {
        List<XElement> rows = _server.Setting("investmentreward.xml");
        int group = rows.Count == 0 ? 0 : StandInServer.Int(rows[0], "group");
        uint paid = 0, states = 0;
        List<XElement> mine = rows.Where(r => StandInServer.Int(r, "group") == group).ToList();
        for (int i = 0; i < mine.Count; i++)
            states |= (uint)(paid >= StandInServer.Int(mine[i], "goal") / 100 ? RewardToCollect : RewardNotReached) << (2 * i);
        return new StandInReply(RTSFlag.RTS_FC2C_MONEYREBOUNDINFO).U8(1).I32(group).U32(paid).U32(SecondsToMidnight()).U32(states);
    }

    /// <summary>
    /// The daily bank's or the level fund's state (cs_main.OnDailyBankInfo): u8 type (EDailyBankTypeDef), u32 the bank's
    /// seconds left or the fund's level, u8 bought (never here), i32 reward group, u16 x 7 reward states, i32 VIP level.
    /// </summary>
    private StandInReply DailyBankInfo(int type, uint value, int group)
    {
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_DAILYBANKINFO).U8(type).U32(value).U8(0).I32(group);
        for (int i = 0; i < BankRewards; i++) r.U16(BankRewardLocked);
        return r.I32(PlayerVip);
    }

    /// <summary>
    /// The coin banks (cs_main.onCoinBankInfo): u8 count, per bank u8 id, u64 coins in it, u64 most it holds, i32 pack,
    /// i32 seconds left (0: no end), i32 steal interval, i32 steal need. What the account's bank holds, up to its VIP
    /// row's saving_max (vipfactor.xml, the most the VIP window says the bank holds).
    /// </summary>
    private StandInReply CoinBankInfo()
    {
        XElement vip = _server.SettingRow("vipfactor.xml", PlayerVip);
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_COINBANKINFO).U8(CoinBanks.Length);
        for (int i = 0; i < CoinBanks.Length; i++)
            r.U8(CoinBanks[i]).U64((ulong)_account.CoinBank).U64((ulong)(vip == null ? 0 : StandInServer.Int(vip, "saving_max"))).I32(CoinBankItems[i]).I32(0).I32(0).I32(0);
        return r;
    }

    /// <summary>
    /// A paid spin's share of its bet for the coin bank: the VIP row's saving (vipfactor.xml, a fraction: 0.01 is 1%)
    /// goes into the account's bank, up to the row's saving_max; the client gets what the bank now holds
    /// (cs_main.onCoinBankWater: u8 count, per bank u8 id, u64 coins in it).
    /// </summary>
    private void CoinBankSave(double bet)
    {
        XElement vip = _server.SettingRow("vipfactor.xml", PlayerVip);
        if (vip == null) return;
        _account.CoinBank = Math.Min(_account.CoinBank + bet * ((double?)vip.Attribute("saving") ?? 0), StandInServer.Int(vip, "saving_max"));
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_COINBANKWATER).U8(CoinBanks.Length);
        foreach (int bank in CoinBanks) r.U8(bank).U64((ulong)_account.CoinBank);
        Send(r);
    }

    /// <summary>
    /// Packs of a group (cs_InAppPurchase_manager.onPayment): i32 resource, i32 group, u32 seconds left, u16 name length,
    /// u16 count, per pack i32 id, i32 pay event, i32 buy type, i32 coins, i32 bonus, i32 total coins, i32 price, u8 on
    /// sale, u32 check code; then the background name. A pack's price is its id above the group's offset; a bank pack
    /// gives what the bank holds. The packs are the ones this player may order (CS_MDP_CREATE).
    /// </summary>
    private StandInReply Payment(int resource, int group, IEnumerable<int> items, double coins)
    {
        List<int> packs = items.ToList();
        lock (_account.OfferedPacks)
        {
            _account.OfferedPacks.Clear();
            _account.OfferedPacks.AddRange(packs);
        }
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_PAYMENT).I32(resource).I32(group).U32(SecondsToMidnight()).U16(0).U16(packs.Count);
        foreach (int id in packs)
            r.I32(id).I32(0).I32(0).I32((int)coins).I32(0).I32((int)coins).I32(id % 1000).U8(0).U32(0);
        return r;
    }

    /// <summary>
    /// The boss fights (cs_main.OnGetBossSetting, kept by cs_bossfight_data.SetBossSetting): u8 week day, u8 hour, u8
    /// minute, u8 second of the server's clock (the lobby lists the bosses starting in the next twelve hours from it),
    /// u8 count, then per boss fighting now i32 session, i32 hearts, u64 prize, i32 seconds left, u8 state, i32 total
    /// prize, i32 guaranteed places (BossLeft, BossHearts).
    /// </summary>
    private StandInReply BossSetting()
    {
        DateTime now = DateTime.Now, start;
        var live = new List<XElement>();
        var left = new List<int>();
        var hearts = new List<int>();
        foreach (XElement row in _server.Setting("boss_setting.xml"))
        {
            int l = BossLeft(row, now, out start);
            if (l == 0) continue;
            live.Add(row);
            left.Add(l);
            hearts.Add(BossHearts(row, _server.BossFight(StandInServer.Int(row, "id"), start)));
        }
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GET_BOSS_SETTING).U8((int)now.DayOfWeek).U8(now.Hour).U8(now.Minute).U8(now.Second).U8(live.Count);
        for (int i = 0; i < live.Count; i++)
            r.I32(StandInServer.Int(live[i], "id")).I32(hearts[i]).U64((ulong)StandInServer.Int(live[i], "prize"))
                .I32(left[i]).U8(hearts[i] > 0 ? BossAlive : BossDied).I32(StandInServer.Int(live[i], "total_prize")).I32(BossPlaces);
        return r;
    }

    /// <summary>
    /// The marbles game (MarblesData): u8 ready, u16 game type, u16 paid balls, u32 seconds left, u16 pack, u16 x 10 box
    /// colours, u16 x 5 the com_res_object.xml reward of each colour. The boxes take the colours in turn, each colour
    /// the reward rows in turn; an account has one free ball a day.
    /// </summary>
    private StandInReply MarblesInfo()
    {
        List<XElement> rewards = _server.Setting("com_res_object.xml");
        bool free = _account.MarblesPlayed != DateTime.Today;
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_MARBLESEVENT_GETINFO).U8(1).U16(free ? MarblesFree : MarblesNone).U16(0)
            .U32(SecondsToMidnight()).U16(MarblesPack);
        for (int i = 0; i < MarblesBoxes; i++) r.U16(i % MarblesColours);
        for (int i = 0; i < MarblesColours; i++) r.U16(rewards.Count == 0 ? 0 : StandInServer.Int(rewards[i % rewards.Count], "id"));
        return r;
    }

    /// <summary>The box the day's free ball falls in, drawn among the ten (REQUIRE REQ_TYPE_MARBLES_INFO: valueA its colour, -1 none).</summary>
    private void MarblesBall()
    {
        _marblesBall = _account.MarblesPlayed != DateTime.Today ? _random.Next(MarblesBoxes) % MarblesColours : -1;
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16((int)eValueAType.REQ_TYPE_MARBLES_INFO).I32(_marblesBall).I32(0));
    }

    /// <summary>The ball has landed: its colour's reward is paid (coins into the money) and the day's ball is used.</summary>
    private void MarblesPay()
    {
        List<XElement> rewards = _server.Setting("com_res_object.xml");
        if (_marblesBall < 0 || rewards.Count == 0) return;
        XElement reward = rewards[_marblesBall % rewards.Count];
        _marblesBall = -1;
        _account.MarblesPlayed = DateTime.Today;
        if (StandInServer.Int(reward, "item") != ResourceMoney) return;
        _account.Money += StandInServer.Int(reward, "item_var1");
        Send(MoneyUpdate());
    }

    /// <summary>
    /// The week's boss fight ranking (cs_main.OnGetBossOverallRank): i32 the player's rank (0 none), i32 seconds to the
    /// week's end, i32 count, i32 version, then per ranked player u64 score, i32 rank and the player (as a tournament's).
    /// The players who hit a boss this week rank by their hits' bets, as many as bossoverallprize.xml pays; the version
    /// is the one after the lobby's.
    /// </summary>
    private StandInReply BossRanking(int version)
    {
        DateTime now = DateTime.Now, week = BossWeek();
        int left = 7 * 86400 - ((int)now.DayOfWeek * 86400 + (int)now.TimeOfDay.TotalSeconds);
        List<StandInAccount> standing = _server.Known().Where(a => a.BossWeek == week && a.BossDamage > 0).OrderByDescending(a => a.BossDamage).ThenBy(a => a.Id).ToList();
        List<StandInAccount> top = standing.Take(_server.Setting("bossoverallprize.xml").Count).ToList();
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GET_BOSS_OVERALL_RANK).I32(standing.IndexOf(_account) + 1).I32(left).I32(top.Count).I32(Math.Max(version, 0) + 1);
        for (int i = 0; i < top.Count; i++)
            TournamentPerson(r.U64((ulong)top[i].BossDamage).I32(i + 1), top[i]);
        return r;
    }

    /// <summary>The boss fight week's start (Sunday, by the server's clock).</summary>
    private static DateTime BossWeek()
    {
        return DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
    }

    /// <summary>
    /// The seconds this boss fights on from now (0: it does not fight now), and when its fight began: each row of
    /// boss_setting.xml fights from its start for time_alive_min minutes a week.
    /// </summary>
    private static int BossLeft(XElement row, DateTime now, out DateTime start)
    {
        int week = 7 * 86400, sec = (int)now.DayOfWeek * 86400 + (int)now.TimeOfDay.TotalSeconds;
        int begin = StandInServer.Int(row, "start_week_day") % 7 * 86400 + StandInServer.Int(row, "start_time_hour") * 3600 + StandInServer.Int(row, "start_time_min") * 60;
        int gone = ((sec - begin) % week + week) % week, alive = StandInServer.Int(row, "time_alive_min") * 60;
        start = now.Date.AddDays(-(int)now.DayOfWeek).AddSeconds(sec - gone);
        return gone < alive ? alive - gone : 0;
    }

    /// <summary>The hearts a boss has left in its fight: each heart takes its share of the prize in hits' bets.</summary>
    private static int BossHearts(XElement row, StandInBossFight fight)
    {
        int hearts = StandInServer.Int(row, "total_heart");
        lock (fight) return Math.Max(0, hearts - (int)(fight.Damage.Values.Sum() * hearts / StandInServer.Int(row, "prize")));
    }

    /// <summary>The fight's top places: the accounts that hit it most, with their hits' bets.</summary>
    private List<KeyValuePair<uint, double>> BossTop(StandInBossFight fight)
    {
        lock (fight) return fight.Damage.OrderByDescending(d => d.Value).ThenBy(d => d.Key).Take(BossPlaces).ToList();
    }

    /// <summary>The boss fighting now on this slot machine (boss_setting.xml slots_id) and its fight, or null.</summary>
    private XElement BossOn(XElement machine, out StandInBossFight fight, out int left)
    {
        DateTime start;
        foreach (XElement row in _server.Setting("boss_setting.xml"))
            if (machine != null && StandInServer.Int(row, "slots_id") == StandInServer.Int(machine, "id") && (left = BossLeft(row, DateTime.Now, out start)) > 0)
            {
                fight = _server.BossFight(StandInServer.Int(row, "id"), start);
                return row;
            }
        fight = null;
        left = 0;
        return null;
    }

    private static StandInReply BossGameHead(int kind, int boss)
    {
        return new StandInReply(RTSFlag.RTS_FC2C_GET_BOSS_GAME).U8(kind).I32(boss);
    }

    /// <summary>
    /// The boss over the player's slot (GET_BOSS_GAME, u8 kind, i32 session): the whole boss (7: i32 hearts, u64 prize,
    /// i32 seconds left, u8 state, i32 total prize, i32 places), then the fight's top places (6: u8 n, per place u64 its
    /// hits' bets, the name). Once that fight is over, the overlay is told the boss is gone (0: u8 state, i32 seconds).
    /// </summary>
    private void BossGame()
    {
        XElement machine = MachineOf(_gameId);
        StandInBossFight fight;
        int left;
        XElement row = BossOn(machine, out fight, out left);
        if (row == null)
        {
            if (_bossShown != 0) Send(BossGameHead(BossGameState, _bossShown).U8(BossLeave).I32(0));
            _bossShown = 0;
            return;
        }
        _bossShown = StandInServer.Int(row, "id");
        int hearts = BossHearts(row, fight);
        Send(BossGameHead(BossGameBoss, _bossShown).I32(hearts).U64((ulong)StandInServer.Int(row, "prize")).I32(left)
            .U8(hearts > 0 ? BossAlive : BossDied).I32(StandInServer.Int(row, "total_prize")).I32(BossPlaces));
        List<KeyValuePair<uint, double>> top = BossTop(fight);
        StandInReply r = BossGameHead(BossGameRank, _bossShown).U8(top.Count);
        foreach (KeyValuePair<uint, double> t in top) Text(r.U64((ulong)t.Value), _server.ById(t.Key).Name);
        Send(r);
    }

    /// <summary>
    /// A spin on a machine whose boss fights hits the boss with its bet (1: u8 hit type, u64 damage; then 2: u8 hearts
    /// left), counted in the fight and in the player's week. The hit that takes the last heart defeats the boss: its
    /// prize goes to the fight's top places by their share of the hits (the money, 5: u8 reward type, u64 coins, i32
    /// gambles; and to each of them the news of each share, 4: u8 type, u64 coins, u32 account, the name).
    /// </summary>
    private void BossHit(XElement machine, double bet)
    {
        StandInBossFight fight;
        int left, hearts;
        XElement row = BossOn(machine, out fight, out left);
        if (row == null) return;
        int boss = StandInServer.Int(row, "id");
        lock (fight)
        {
            if (BossHearts(row, fight) == 0) return;
            double dealt;
            fight.Damage.TryGetValue(_account.Id, out dealt);
            fight.Damage[_account.Id] = dealt + bet;
            hearts = BossHearts(row, fight);
        }
        if (_account.BossWeek != BossWeek()) { _account.BossWeek = BossWeek(); _account.BossDamage = 0; }
        _account.BossDamage += bet;
        Send(BossGameHead(BossGameHit, boss).U8(BossHitNormal).U64((ulong)bet));
        Send(BossGameHead(BossGameHeart, boss).U8(hearts));
        if (hearts > 0) return;
        List<KeyValuePair<uint, double>> top = BossTop(fight);
        var news = new List<StandInReply>();
        foreach (KeyValuePair<uint, double> t in top)
        {
            StandInAccount a = _server.ById(t.Key);
            double share = Math.Floor(StandInServer.Int(row, "prize") * t.Value / top.Sum(d => d.Value));
            a.Money += share;
            SendTo(a.Id, s => s.MoneyUpdate());
            SendTo(a.Id, s => BossGameHead(BossGameReward, boss).U8(BossRewardCoins).U64((ulong)share).I32(0));
            news.Add(Text(BossGameHead(BossGameRewardNews, boss).U8(BossRewardCoins).U64((ulong)share).U32(a.Id), a.Name));
        }
        foreach (KeyValuePair<uint, double> t in top)
            foreach (StandInReply n in news) SendTo(t.Key, s => n);
    }

    /// <summary>
    /// The account's monthly cards (SETACTIVITY kind 1): u8 count, u8 kind, per card u16 ack, u8 type, u8 rewards taken,
    /// u8 rewards left, u16 slot level unlocked, u16 spins. None is bought (the store sells nothing).
    /// </summary>
    private StandInReply MonthlyCards()
    {
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_SETACTIVITY).U8(MonthlyCardTypes).U8(ActivityMonthlyCards);
        for (int type = 0; type < MonthlyCardTypes; type++) r.U16(0).U8(type).U8(0).U8(0).U16(0).U16(0);
        return r;
    }

    #region big-win collect
    // The big-win collect window (BigWinCollectEvent, cs_ngui_activity's scratch) asks for the goals with CA 186
    // (valueB ActivityMessageLevel: 0 INFO on opening, 1 Query); a reached goal is scratched with CA 183
    // (ACR_KIND.ACR_ScratchCollect: valueA GMethod.MessageHandleType 0 CHECK for the card, 1 UPDATE once it is
    // scratched; valueB the goal).
    private const int ActionScratchCollect = 183, BigWinInfoLevel = 0, ScratchCheck = 0, ScratchUpdate = 1;
    // Its row of activity.xml (param_1 the game, param_2 the slot, param_3 and param_4 the hour and minute the days
    // begin, at UTC+8 as the window dates its tabs); seven days of two goals each: goals 1 to 7 (the right button
    // of each day's tab) take one big win of that day, goals 8 to 14 (the left) two.
    private const int ActivityBigWinCollect = 1, BigWinDays = 7, BigWinCardCells = 16, BigWinCardValues = 8;
    private static readonly int[] BigWinGoalNeeds = { 1, 2 };
    // The card being scratched: its goal and prize.
    private int _bigWinCard = -1;
    private double _bigWinPrize;

    private bool BigWinCollectAction(int type, int a, int b)
    {
        if (type == (int)CAction.POP_BIGGER_WIN_COLLECT)
            Send(BigWinCollectInfo(b == BigWinInfoLevel));
        else if (type == ActionScratchCollect && a == ScratchCheck)
            BigWinCard(b);
        else if (type == ActionScratchCollect && a == ScratchUpdate)
            BigWinPay(b);
        else
            return false;
        return true;
    }

    /// <summary>The week's day (0 to 6) of the collect's clock and the seconds to the week's end.</summary>
    private int BigWinDay(out int secondsLeft)
    {
        XElement row = _server.SettingRow("activity.xml", ActivityBigWinCollect);
        DateTime now = DateTime.UtcNow.AddHours(8 - (row == null ? 0 : StandInServer.Int(row, "param_3"))).AddMinutes(-(row == null ? 0 : StandInServer.Int(row, "param_4")));
        int day = (int)now.DayOfWeek;
        secondsLeft = (int)(now.Date.AddDays(BigWinDays - day) - now).TotalSeconds;
        if (_account.BigWinWeek != now.Date.AddDays(-day))
        {
            _account.BigWinWeek = now.Date.AddDays(-day);
            Array.Clear(_account.BigWins, 0, _account.BigWins.Length);
            Array.Clear(_account.BigWinTaken, 0, _account.BigWinTaken.Length);
        }
        return day;
    }

    /// <summary>
    /// The goals (cs_main.onPromoEventAccuInfo): u8 open the window, u32 seconds left, u8 count, per goal u8 id, u16
    /// big wins counted (up to its need), u16 its need, u8 taken.
    /// </summary>
    private StandInReply BigWinCollectInfo(bool open)
    {
        int left;
        BigWinDay(out left);
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_PROMO_EVENT_ACCUINFO).U8(open ? 1 : 0).U32((uint)left).U8(BigWinDays * BigWinGoalNeeds.Length);
        for (int goal = 0; goal < BigWinDays * BigWinGoalNeeds.Length; goal++)
        {
            int need = BigWinGoalNeeds[goal / BigWinDays];
            r.U8(goal + 1).U16(Math.Min(_account.BigWins[goal % BigWinDays], need)).U16(need).U8(_account.BigWinTaken[goal] ? 1 : 0);
        }
        return r;
    }

    /// <summary>
    /// A slot spin's big win (BigWin) counts for the day, and the window's goals are sent again.
    /// </summary>
    private void BigWinCollectSpin()
    {
        int day = BigWinDay(out _);
        _account.BigWins[day]++;
        Log("big-win collect: big win " + _account.BigWins[day] + " of the day");
        Send(BigWinCollectInfo(false));
    }

    /// <summary>A big win as the client shows one: the win at least bigwin_mul_copper times the total bet.</summary>
    private static bool BigWin(XElement machine, double total, double win)
    {
        return total > 0 && win / total >= StandInServer.Int(machine, "bigwin_mul_copper");
    }

    /// <summary>
    /// The scratch card of a reached goal of this week up to today, not yet taken (LOTTERY_TICKET_INFO: u8 the goal,
    /// u8 cells, f64 each cell's value in the order they are scratched). Its eight values are one to eight times a big
    /// win at the activity's slot at its lowest bet (bigwin_mul_copper x lines x bet); the prize, drawn among them, is
    /// on three cells, the last among them (the window puts its chests on the cells of the last value), each other
    /// value on two cells or one.
    /// </summary>
    private void BigWinCard(int goal)
    {
        int left, today = BigWinDay(out left), day = (goal - 1) % BigWinDays;
        if (goal < 1 || goal > BigWinDays * BigWinGoalNeeds.Length || day > today || _account.BigWinTaken[goal - 1]
            || _account.BigWins[day] < BigWinGoalNeeds[(goal - 1) / BigWinDays])
        {
            Log("big-win collect: goal " + goal + " not reached");
            return;
        }
        XElement row = _server.SettingRow("activity.xml", ActivityBigWinCollect);
        XElement slot = _server.Slots.FirstOrDefault(s => row != null && StandInServer.Int(s, "id") == StandInServer.Int(row, "param_2"));
        double unit = slot == null ? 0 : (double)StandInServer.Int(slot, "bigwin_mul_copper") * StandInServer.Int(slot, "line") * BetsOf(StandInServer.Int(row, "param_1")).Min();
        int prize = 1 + _random.Next(BigWinCardValues);
        var cells = new List<int> { prize, prize };
        foreach (int v in Enumerable.Range(1, BigWinCardValues).Where(v => v != prize)) cells.AddRange(new[] { v, v });
        cells.RemoveAt(2 + _random.Next(cells.Count - 2)); // one other value on a single cell
        cells = cells.OrderBy(c => _random.Next()).Concat(new[] { prize }).ToList();
        _bigWinCard = goal;
        _bigWinPrize = prize * unit;
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_LOTTERY_TICKET_INFO).U8(goal).U8(BigWinCardCells);
        foreach (int c in cells) r.F64(c * unit);
        Send(r);
    }

    /// <summary>
    /// The card is scratched: its prize is paid into the money and the goal is taken (REQUIRE PROMO_EVENT_ACCU_REWARD:
    /// a the goal, b the prize), then the goals are sent again.
    /// </summary>
    private void BigWinPay(int goal)
    {
        if (goal != _bigWinCard)
        {
            Log("big-win collect: no card of goal " + goal);
            return;
        }
        _bigWinCard = -1;
        _account.BigWinTaken[goal - 1] = true;
        _account.Money += _bigWinPrize;
        Send(MoneyUpdate());
        Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16((int)eValueAType.PROMO_EVENT_ACCU_REWARD).I32(goal).I32((int)_bigWinPrize));
        Send(BigWinCollectInfo(false));
    }
    #endregion
}
