/*
 * Fixed-size table of odds, one per order index; out-of-range writes are ignored, and Odds returns
 * the live array.
 */
using UnityEngine;

public class cs_mario_odds_data
{
	private int _nSize;

	private int[] _nIconOdds;

	public cs_mario_odds_data(int nSize)
	{
		this._nSize = nSize;
		this._nIconOdds = new int[nSize];
	}

	public int[] Odds
	{
		get
		{
			return this._nIconOdds;
		}
	}

	public void SetOddsByOrder(int nOrder, int nOdds)
	{
		if (nOrder >= 0 && nOrder < this._nSize)
		{
			this._nIconOdds[nOrder] = nOdds;
		}
	}
}
