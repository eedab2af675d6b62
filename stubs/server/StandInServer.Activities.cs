// Stand-in of the game server: what an account keeps of the activity windows (part of StandInServer).
using System;

public sealed partial class StandInAccount
{
    /// <summary>The coins in the account's coin bank.</summary>
    public double CoinBank;
    /// <summary>The day the account's free marbles ball was played.</summary>
    public DateTime MarblesPlayed;
}
