using System.Collections.Generic;

/// <summary>
/// The values a collect symbol can carry, from machine_icon_odds_data.xml: for each collect type
/// the pay_1..pay_10 entries of its row, each "value" or "value:weight" (weight 1 when left out).
/// </summary>
public class cs_luckybuddha_icon_odds_data
{
    private Dictionary<int, List<KeyValuePair<int, int>>> _odds = new Dictionary<int, List<KeyValuePair<int, int>>>();

    public cs_luckybuddha_icon_odds_data(int slot_id)
    {
        List<cs_machine_icon_odds_xml> rows = cs_xml_data.getInstance.getMachineIconOddsData(slot_id);
        if (rows == null)
            return;
        foreach (cs_machine_icon_odds_xml row in rows)
        {
            if (row.SLOTS_ID != slot_id)
                continue;
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            foreach (string pay in new string[] { row.PAY_1, row.PAY_2, row.PAY_3, row.PAY_4, row.PAY_5, row.PAY_6, row.PAY_7, row.PAY_8, row.PAY_9, row.PAY_10 })
            {
                if (string.IsNullOrEmpty(pay))
                    continue;
                string[] parts = pay.Split(':');
                int value, weight = 1;
                if (!int.TryParse(parts[0], out value) || (parts.Length > 1 && !int.TryParse(parts[1], out weight)) || weight <= 0)
                    continue;
                list.Add(new KeyValuePair<int, int>(value, weight));
            }
            _odds[row.TYPE] = list;
        }
    }

    /// <summary>
    /// A value of the collect type drawn by weight; 0 when the type has no entries.
    /// </summary>
    public int randomOddsType(int collect_type)
    {
        List<KeyValuePair<int, int>> list;
        if (!_odds.TryGetValue(collect_type, out list) || list.Count == 0)
            return 0;
        int total = 0;
        foreach (KeyValuePair<int, int> entry in list)
            total += entry.Value;
        int pick = UnityEngine.Random.Range(0, total);
        foreach (KeyValuePair<int, int> entry in list)
        {
            if (pick < entry.Value)
                return entry.Key;
            pick -= entry.Value;
        }
        return list[list.Count - 1].Key;
    }
}
