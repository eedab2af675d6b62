// Stand-in of the game server: what an account keeps of the activity windows (part of StandInServer).
using System;

public sealed partial class StandInAccount
{
    /// <summary>The coins in the account's coin bank.</summary>
    public double CoinBank;
    /// <summary>The day the account's free marbles ball was played.</summary>
    public DateTime MarblesPlayed;

    #region big-win collect
    /// <summary>The week (its first day) the big-win collect counts are of.</summary>
    public DateTime BigWinWeek;
    /// <summary>The big wins of each day of that week from the slot spins.</summary>
    public readonly int[] BigWins = new int[7];
    /// <summary>The goals (1 to 14) whose scratch card has been paid.</summary>
    public readonly bool[] BigWinTaken = new bool[14];
    #endregion
}
