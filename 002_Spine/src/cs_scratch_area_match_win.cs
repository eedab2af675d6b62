using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scratch play "match and win": an area pays its prize when target_num of its cells show the
/// same amount. A winning area holds its prize target_num times; every other amount (from the
/// card's prize list, or $0) shows fewer times than that, so it cannot match.
/// </summary>
public class cs_scratch_area_match_win : cs_scratch_area_base
{
	protected override void setAreaResult(ScratchAreaInfo area)
	{
		int target = Mathf.Max(1, area.target_num);
		Dictionary<double, int> counts = new Dictionary<double, int>();
		if (area.win_money > 0)
		{
			for (int i = 0; i < target && area.resultList.Count < area.obj_num; i++)
				area.resultList.Add(area.win_money);
			counts[area.win_money] = target;
		}
		List<double> pool = new List<double>();
		if (_contents != null)
		{
			foreach (double value in _contents)
			{
				if (value > 0 && value != area.win_money && !pool.Contains(value))
					pool.Add(value);
			}
		}
		while (area.resultList.Count < area.obj_num)
		{
			double value = 0;
			if (pool.Count > 0)
				value = pool[Random.Range(0, pool.Count)];
			int used;
			counts.TryGetValue(value, out used);
			if (used + 1 >= target && target > 1)
			{
				pool.Remove(value);
				if (pool.Count > 0)
					continue;
				value = 0;
				counts.TryGetValue(value, out used);
			}
			counts[value] = used + 1;
			area.resultList.Add(value);
		}
		_strLog += string.Join(",", area.resultList) + ";";
	}

	protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result)
	{
		return area.win_money > 0 && result == area.win_money;
	}
}
