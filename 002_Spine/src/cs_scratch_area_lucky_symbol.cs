using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scratch play "lucky symbol": the card names one lucky symbol (1.._content_count) and the
/// prize depends on how many cells show it (DefScratchLuckySymbol.getTargetNum of the prize
/// type). A card without a prize shows none; the other cells show the other symbols.
/// </summary>
public class cs_scratch_area_lucky_symbol : cs_scratch_area_base
{
	private int _mainSymbol = 1;

	public override void createCard(int mainSymbol)
	{
		_mainSymbol = mainSymbol;
		createCard();
	}

	protected override void setAreaResult(ScratchAreaInfo area)
	{
		int count = (area.win_money > 0) ? Mathf.Min(area.target_num, area.obj_num) : 0;
		for (int i = 0; i < count; i++)
			area.resultList.Add(_mainSymbol);
		List<int> others = new List<int>();
		for (int symbol = 1; symbol <= _content_count; symbol++)
		{
			if (symbol != _mainSymbol)
				others.Add(symbol);
		}
		while (area.resultList.Count < area.obj_num)
			area.resultList.Add(others.Count > 0 ? others[Random.Range(0, others.Count)] : 0);
		_strLog += _mainSymbol + ":" + string.Join(",", area.resultList) + ";";
	}

	protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result)
	{
		return (int)result == _mainSymbol;
	}
}
