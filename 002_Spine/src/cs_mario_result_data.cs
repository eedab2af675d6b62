/*
 * Holds the result of one Mario round for display. Each setter calls Clear first, so only the
 * fields of the latest result kind carry values. Each also sets a show type: 2 for SetNormalData,
 * 3 for scatter, 4 for train, 5 for JP, or whatever value SetMario3Result receives. Unless a
 * normal result brings its own icons, setSlotResult fills all three slot icons with one value and
 * sets HasSlotBonus.
 */
using UnityEngine;

public class cs_mario_result_data
{
	private int _nShowType;

	private int _nShowSeed;

	private int _nOddsType;

	private int _nGetIcon;

	private bool[] _bHasBet;

	private int[] _nGetIcons;

	private int _nStopIndex;

	private int _nTrainLength;

	private byte[] _nSlotIcons;

	private bool _bHasSlotBonus;

	private bool _bGambleSmall = true;

	/// <summary>
	/// Clear does not reset this; only SetMario3Result with bStart sets it, so it carries over
	/// between results.
	/// </summary>
	private int _nGetIconPre;

	private int _nScatterTimes;

	private double _dTempWinMoney;

	public int ShowType
	{
		get
		{
			return this._nShowType;
		}
	}

	public int ShowSeed
	{
		get
		{
			return this._nShowSeed;
		}
	}

	public int GetIcon
	{
		get
		{
			return this._nGetIcon;
		}
	}

	public int OddsType
	{
		get
		{
			return this._nOddsType;
		}
	}

	public int StopIndex
	{
		get
		{
			return this._nStopIndex;
		}
	}

	public int TrainLength
	{
		get
		{
			return this._nTrainLength;
		}
	}

	public int[] GetIcons
	{
		get
		{
			return this._nGetIcons;
		}
	}

	public int GetIconPre
	{
		get
		{
			return this._nGetIconPre;
		}
	}

	public byte[] GetSlotIcons
	{
		get
		{
			return this._nSlotIcons;
		}
	}

	public bool HasSlotBonus
	{
		get
		{
			return this._bHasSlotBonus;
		}
	}

	public bool GetGambleResult
	{
		get
		{
			return this._bGambleSmall;
		}
	}

	public int ScatterTimes
	{
		get
		{
			return this._nScatterTimes;
		}
	}

	public double ShowWinMoney
	{
		get
		{
			return this._dTempWinMoney;
		}
	}

	public void SetNormalData(int nShow, int nOddsType, int nGetIcon, byte[] nSlotIcon = null)
	{
		this.Clear();
		this._nShowType = 2;
		this._nShowSeed = nShow;
		this._nOddsType = nOddsType;
		this._nGetIcon = nGetIcon;
		if (nSlotIcon != null)
		{
			// The supplied array itself is kept, and supplied icons mean there is no slot bonus.
			this._nSlotIcons = new byte[3];
			this._nSlotIcons = nSlotIcon;
			this._bHasSlotBonus = false;
		}
		else
		{
			this.setSlotResult(this._nGetIcon);
		}
	}

	public void SetScatterData(int nShow, int nOddsType, int[] nGetIcons)
	{
		this.Clear();
		this._nShowType = 3;
		this._nShowSeed = nShow;
		this._nOddsType = nOddsType;
		int num = nGetIcons.Length;
		this._nGetIcons = new int[num];
		// Copies the icons, so later changes to the caller's array don't show here.
		for (int i = 0; i < num; i++)
		{
			this._nGetIcons[i] = nGetIcons[i];
		}
		this.setSlotResult(12);
	}

	public void SetTrainData(int nShow, int nOddsType, int nStopIndex, int nTrainLength)
	{
		this.Clear();
		this._nShowType = 4;
		this._nShowSeed = nShow;
		this._nOddsType = nOddsType;
		this._nStopIndex = nStopIndex;
		this._nTrainLength = nTrainLength;
		this.setSlotResult(11);
	}

	public void SetJPData(int nShow)
	{
		this.Clear();
		this._nShowType = 5;
		this._nShowSeed = nShow;
		this.setSlotResult(13);
	}

	private void setSlotResult(int typeIndex)
	{
		// Reuses an existing array; after Clear, though, it is null, so a new one is made.
		if (this._nSlotIcons == null)
		{
			this._nSlotIcons = new byte[3];
		}
		this._bHasSlotBonus = true;
		for (int i = 0; i < 3; i++)
		{
			this._nSlotIcons[i] = (byte)typeIndex;
		}
	}

	public bool HasBet(int nIndex)
	{
		// Clamps the index to the array's range: with nine entries, 12 reads entry 8 and -3 reads
		// entry 0.
		if (nIndex >= this._bHasBet.Length)
		{
			nIndex = this._bHasBet.Length - 1;
		}
		else if (nIndex < 0)
		{
			nIndex = 0;
		}
		return this._bHasBet[nIndex];
	}

	public void SetMario3Result(int nSymbolIndex, int cBetLight, int nResultType, int nLightNum, double dfWinMoney, bool bStart = false)
	{
		this.Clear();
		if (bStart)
		{
			this._nGetIconPre = nSymbolIndex;
		}
		// The Mario3 result takes its show type from the caller. It reuses StopIndex, OddsType and
		// ScatterTimes for the symbol index, bet light and light count.
		this._nShowType = nResultType;
		this._nOddsType = cBetLight;
		this._nStopIndex = nSymbolIndex;
		this._nScatterTimes = nLightNum;
		this._dTempWinMoney = dfWinMoney;
	}

	/// <summary>
	/// Resets every field except _nGetIconPre and _bGambleSmall.
	/// </summary>
	private void Clear()
	{
		this._nShowType = 0;
		this._nShowSeed = 0;
		this._nOddsType = 0;
		this._nGetIcon = 0;
		this._bHasBet = null;
		this._nGetIcons = null;
		this._nStopIndex = 0;
		this._nTrainLength = 0;
		this._nSlotIcons = null;
		this._bHasSlotBonus = false;
		this._nScatterTimes = 0;
		this._dTempWinMoney = 0.0;
	}
}
