// Stand-in of the game server: what an account keeps of the activity windows (part of StandInServer).
using System;
using System.Collections.Generic;

public sealed partial class StandInAccount
{
    /// <summary>The day the account's daily quests count for, each quest's progress by its key, and the quests claimed.</summary>
    public DateTime QuestDay;
    public readonly Dictionary<int, int> QuestProgress = new Dictionary<int, int>();
    public readonly HashSet<int> QuestsClaimed = new HashSet<int>();
    /// <summary>The coins in the account's coin bank.</summary>
    public double CoinBank;
    /// <summary>The day the account's free marbles ball was played.</summary>
    public DateTime MarblesPlayed;
    /// <summary>The day (UTC date) of the account's last login, and of its last login after a day or more away.</summary>
    public DateTime LastLogin, Returned;

    #region lucky box
    /// <summary>The day the lucky box counts for, its points from that day's slot bets and the big wins counted.</summary>
    public DateTime LuckyBoxDay;
    public double LuckyBoxPoints;
    public int LuckyBoxBigWins;
    #endregion

    #region big-win collect
    /// <summary>The week (its first day) the big-win collect counts are of.</summary>
    public DateTime BigWinWeek;
    /// <summary>The big wins of each day of that week from the slot spins.</summary>
    public readonly int[] BigWins = new int[7];
    /// <summary>The goals (1 to 14) whose scratch card has been paid.</summary>
    public readonly bool[] BigWinTaken = new bool[14];
    #endregion
}

// The boss fights: each account's damage of the week, and each boss's fight.
public sealed partial class StandInAccount
{
    /// <summary>The week (its Sunday) of the account's boss fight damage, and the bets it hit bosses with in that week.</summary>
    public DateTime BossWeek;
    public double BossDamage;
}

/// <summary>One weekly fight of a boss of boss_setting.xml: when it began and the bets each account hit it with.</summary>
public sealed class StandInBossFight
{
    public DateTime Start;
    public readonly Dictionary<uint, double> Damage = new Dictionary<uint, double>();
}

public sealed partial class StandInServer
{
    private readonly Dictionary<int, StandInBossFight> _bossFights = new Dictionary<int, StandInBossFight>();

    /// <summary>The fight of this boss (its boss_setting.xml row id) that began at start: a new one each week.</summary>
    public StandInBossFight BossFight(int boss, DateTime start)
    {
        lock (_bossFights)
        {
            StandInBossFight fight;
            if (!_bossFights.TryGetValue(boss, out fight) || fight.Start != start)
                _bossFights[boss] = fight = new StandInBossFight { Start = start };
            return fight;
        }
    }
}
