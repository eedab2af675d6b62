/*
 * Holds one page of past lottery draws for a year and month. It has paging counters and parallel
 * lists, one index per draw. LotteryInfo does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_lottery_past_results
{
	public int nYear;

	public int nMonth;

	public int nTotalPage;

	public int nNowPage;

	public int numNum;

	public int nDataInPage;

	public List<long> lotteryTime = new List<long>();

	public List<long> gold = new List<long>();

	public List<int[]> num = new List<int[]>();

	public List<int[]> player = new List<int[]>();

	public List<long[]> totalGold = new List<long[]>();

	public void LotteryInfo()
	{
	}
}
