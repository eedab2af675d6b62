/*
 * Stores lottery state set from outside: round info, a betting outcome and a frequency chart of
 * drawn numbers. BettingResult records the multi-bet flag and forwards the success code to
 * GameStateSubject observers under event 1060. SetFrequencyChart copies the per-number counts and
 * reorders the number labels by count, highest first, so GetHotNumString can print the leading
 * five.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_lottery_data
{
	public int _nType;

	public int _nLastTime;

	public long _nRewardJP;

	public long _nReward2nd;

	private DateTime now;

	public int _nLastWinnerNum;

	public int _nNameLength;

	public string[][] _sName;

	public int _nWinNum;

	public bool _isManyBet;

	public long _lTimeStamp;

	public int _nTotalTimes;

	public int _nTotalNum;

	/// <summary>
	/// Per-number counts, where index i belongs to number i + 1; SetFrequencyChart replaces this
	/// with a copy of the chart's array.
	/// </summary>
	public int[] _nNumTimes = new int[49];

	/// <summary>
	/// Default hot-number order, used until SetFrequencyChart runs.
	/// </summary>
	public int[] _nHotNum = new int[]
	{
		1,
		2,
		3,
		4,
		5,
		6,
		7
	};

	public void LotteryInfo(int type, int lastTime, long reward, long reward2nd)
	{
		this._nType = type;
		this._nLastTime = lastTime;
		this._nRewardJP = reward;
		this._nReward2nd = reward2nd;
	}

	public long GetTime()
	{
		// Returns local time in ticks of 100 nanoseconds, and also keeps that time in now.
		this.now = System.DateTime.Now;
		return this.now.Ticks;
	}

	public void BettingResult(long timeStamp, int success, bool manyBet)
	{
		this._isManyBet = manyBet;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(success);
		GameStateSubject.Instance.SubjectNotify(1060, arrayList);
	}

	public void SetFrequencyChart(long timeStamp, int totalTimes, int totalNum, int[] numTimes)
	{
		this._lTimeStamp = timeStamp;
		this._nTotalTimes = totalTimes;
		this._nTotalNum = totalNum;
		this._nNumTimes = new int[numTimes.Length];
		numTimes.CopyTo(this._nNumTimes, 0);
		this._nHotNum = new int[this._nNumTimes.Length];
		for (int i = 0; i < this._nNumTimes.Length; i++)
		{
			this._nHotNum[i] = i + 1;
		}
		int[] array = null;
		array = new int[numTimes.Length];
		numTimes.CopyTo(array, 0);
		// Gnome sort, descending on the copied counts, with the labels swapped in step. After a
		// swap, j - 2 plus the loop's j++ steps back one place, and the clamp makes it restart at
		// 0. Example: counts {3,5,2} give labels {2,1,3}.
		for (int j = 0; j < this._nNumTimes.Length - 1; j++)
		{
			if (array[j] < array[j + 1])
			{
				int num = array[j];
				array[j] = array[j + 1];
				array[j + 1] = num;
				num = this._nHotNum[j];
				this._nHotNum[j] = this._nHotNum[j + 1];
				this._nHotNum[j + 1] = num;
				j = Mathf.Clamp(j - 2, -1, this._nNumTimes.Length);
			}
		}
	}

	public string GetHotNumString()
	{
		int num = 0;
		string text = string.Empty;
		// Appends up to five labels, each followed by a space, and stops early at a zero label.
		while (this._nHotNum[num] != 0 && num < 5)
		{
			text = string.Concat(new object[]
			{
				text,
				this._nHotNum[num],
				" "
			});
			num++;
		}
		return text;
	}
}
