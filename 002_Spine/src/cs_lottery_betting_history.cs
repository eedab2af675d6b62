/*
 * Holds one page of lottery betting history. It has paging counters plus parallel lists, where one
 * index across buyTime, lotteryTime, gold, numNum, num and open describes one bet. LotteryInfo
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_lottery_betting_history
{
	public int nTotalPage;

	public int nNowPage;

	public int nDataInPage;

	public int nOpenNum;

	public List<long> buyTime = new List<long>();

	public List<long> lotteryTime = new List<long>();

	public List<double> gold = new List<double>();

	public List<int> numNum = new List<int>();

	public List<int[]> num = new List<int[]>();

	public List<int[]> open = new List<int[]>();

	public void LotteryInfo(int type, int lastTime, int reward)
	{
	}
}
