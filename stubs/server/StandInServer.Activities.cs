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
}
