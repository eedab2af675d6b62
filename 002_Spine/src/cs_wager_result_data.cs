/*
 * Holds one wager result, with win type, round, accumulated prize, bank and symbol types.
 */
using UnityEngine;

public class cs_wager_result_data
{
	public int cWinType;
	
	public int round;
	public long dHasWagerPrize;  // 押注累積贏獎金額
	public long dfGambleBank;  // 現在Bank
	
	public int[] cSymbolType = null;
	
	public int overallType;
	public int special_event;
	
	/// <summary>
	/// Zeroes only round, prize and bank; the other fields keep their values.
	/// </summary>
	public void reset()
	{
		round = 0;
		dHasWagerPrize = 0L;
		dfGambleBank = 0L ;
	}
	
	public cs_wager_result_data()
	{
        reset();
	}
}
