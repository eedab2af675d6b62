// Stand-in of the game server: what each account keeps of its purchases (part of StandInServer).
using System;
using System.Collections.Generic;

public sealed partial class StandInAccount
{
    public readonly List<int> OfferedPacks = new List<int>(); // pay item ids of the packs last offered (PAYMENT)
    public int Orders;                                        // purchase orders created (MDPCREATE)
    public readonly Dictionary<int, DateTime> DiscountEnds = new Dictionary<int, DateTime>(); // discount offer -> its end, once triggered
    public readonly Dictionary<int, int> DiscountBuysLeft = new Dictionary<int, int>();
}
