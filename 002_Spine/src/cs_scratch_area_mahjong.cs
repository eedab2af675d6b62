using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scratch play "pairing" (mahjong tiles): nine tiles, and every pair of equal tiles pays. Each
/// prize of the card is a pair of the tile numbered as its prize type; the other tiles are single
/// tiles of the numbers above FIRST_SINGLE_TILE, so they never pair.
/// </summary>
public class cs_scratch_area_mahjong : cs_scratch_area_base
{
	public const int FIRST_SINGLE_TILE = 12;
	public const int TILE_COUNT = 34;
	private int[] _winTypes = new int[0];

	public override void setWinTypeAndMoney(int[] winType, double[] winMoney)
	{
		_winTypes = winType;
		double total = 0;
		foreach (double money in winMoney)
			total += money;
		setScratchAreaPrize(winType.Length > 0 ? winType[0] : 0, total);
	}

	protected override void setAreaResult(ScratchAreaInfo area)
	{
		foreach (int type in _winTypes)
		{
			if (area.resultList.Count + 2 > area.obj_num)
				break;
			area.resultList.Add(type);
			area.resultList.Add(type);
		}
		List<int> singles = new List<int>();
		for (int tile = FIRST_SINGLE_TILE; tile <= TILE_COUNT; tile++)
			singles.Add(tile);
		randomShuffleArray(singles);
		for (int i = 0; area.resultList.Count < area.obj_num && i < singles.Count; i++)
			area.resultList.Add(singles[i]);
		_strLog = string.Join(",", area.resultList) + ";";
	}

	protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result)
	{
		int same = 0;
		foreach (double tile in area.resultList)
		{
			if (tile == result)
				same++;
		}
		return same >= 2;
	}
}
