/*
 * Bonus win data: a level, locations, and location lists keyed by int.
 */
using System.Collections.Generic;
public class SlotsWinBonusData
{
    public int level;
    public int[] loc;
    public Dictionary<int, List<int>> multiLoc;
}
