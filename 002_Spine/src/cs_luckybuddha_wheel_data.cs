/*
 * Loads the reel strips of one machine from its wheel XML rows and keeps one set of nine strips
 * for each strip type, to be looked up later by type. The constructor asks the XML store for the
 * machine's rows and skips rows that belong to another machine. It turns each reel string into an
 * int array and files the set under the row's TYPE, so a later row with the same TYPE replaces an
 * earlier one. getTypeReelData never returns null: a type that was not loaded yields nine empty
 * arrays.
 */
using System.Collections.Generic;

/// <summary>
/// The reel strips of a machine from slot_wheel_data.xml (reel_1..reel_9), one set per strip
/// type: each reel is the list of symbols written "1,2,3,...".
/// </summary>
public class cs_luckybuddha_wheel_data
{
    public class wheel
    {
        public int[] reelOne;
        public int[] reelTwo;
        public int[] reelThree;
        public int[] reelFour;
        public int[] reelFive;
        public int[] reelSix;
        public int[] reelSeven;
        public int[] reelNight;
        public int[] reelNine;
    }

    private Dictionary<int, wheel> _wheels = new Dictionary<int, wheel>();

    public cs_luckybuddha_wheel_data(int slot_id)
    {
        List<cs_slot_wheel_data_xml> rows = cs_xml_data.getInstance.getWheelData(slot_id);
        // With no rows the dictionary stays empty, and every later lookup gets the empty fallback
        // strips.
        if (rows == null)
            return;
        foreach (cs_slot_wheel_data_xml row in rows)
        {
            if (row.SLOTS_ID != slot_id)
                continue;
            wheel w = new wheel();
            w.reelOne = parse(row.REEL_1);
            w.reelTwo = parse(row.REEL_2);
            w.reelThree = parse(row.REEL_3);
            w.reelFour = parse(row.REEL_4);
            w.reelFive = parse(row.REEL_5);
            w.reelSix = parse(row.REEL_6);
            w.reelSeven = parse(row.REEL_7);
            w.reelNight = parse(row.REEL_8);
            w.reelNine = parse(row.REEL_9);
            _wheels[row.TYPE] = w;
        }
    }

    private static int[] parse(string reel)
    {
        List<int> symbols = new List<int>();
        if (!string.IsNullOrEmpty(reel))
        {
            // Entries that do not parse as an int are dropped without error, so "1, 2,x,3" gives
            // {1,2,3}. A null or empty string gives an empty array.
            foreach (string part in reel.Split(','))
            {
                int symbol;
                if (int.TryParse(part.Trim(), out symbol))
                    symbols.Add(symbol);
            }
        }
        return symbols.ToArray();
    }

    /// <summary>The strips of the type; empty strips when the machine has none of that type.</summary>
    public wheel getTypeReelData(int type)
    {
        wheel w;
        if (!_wheels.TryGetValue(type, out w))
        {
            // The fallback set is built fresh on each call and is not stored, so asking for an
            // unknown type never adds it to _wheels.
            w = new wheel();
            w.reelOne = w.reelTwo = w.reelThree = w.reelFour = w.reelFive = w.reelSix = w.reelSeven = w.reelNight = w.reelNine = new int[0];
        }
        return w;
    }
}
