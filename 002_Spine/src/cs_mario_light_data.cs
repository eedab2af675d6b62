/*
 * Holds three light positions: a main value wrapped by 24 and two side values wrapped into 0 to 2.
 * The constructor and SetLight both route every value through the individual setters.
 */
using UnityEngine;

public class cs_mario_light_data
{
	private int _nMain;

	private int _nOddL;

	private int _nOddR;

	public cs_mario_light_data(int nMain, int nOddL, int nOddR)
	{
		this.SetLightMain(nMain);
		this.SetLightOddL(nOddL);
		this.SetLightOddR(nOddR);
	}

	public int LightMain
	{
		get
		{
			return this._nMain;
		}
	}

	public int LightOddL
	{
		get
		{
			return this._nOddL;
		}
	}

	public int LightOddR
	{
		get
		{
			return this._nOddR;
		}
	}

	public void SetLight(int nMain, int nOddL, int nOddR)
	{
		this.SetLightMain(nMain);
		this.SetLightOddL(nOddL);
		this.SetLightOddR(nOddR);
	}

	public void SetLightMain(int nNum)
	{
		// Only values of 24 or more wrap, so 50 becomes 2; negative values are kept as given.
		if (nNum >= 24)
		{
			nNum %= 24;
		}
		this._nMain = nNum;
	}

	public void SetLightOddL(int nNum)
	{
		// Negative values are lifted into range too: -4 becomes -1, then 2.
		while (nNum < 0)
		{
			nNum += 3;
		}
		if (nNum >= 3)
		{
			nNum %= 3;
		}
		this._nOddL = nNum;
	}

	public void SetLightOddR(int nNum)
	{
		while (nNum < 0)
		{
			nNum += 3;
		}
		if (nNum >= 3)
		{
			nNum %= 3;
		}
		this._nOddR = nNum;
	}
}
