/*
 * Maps a board of positions to icon types and keeps a reverse index from each of 14 icon types to
 * the positions that hold it. SetLayoutIcon fills both structures. GetIconRandomIndex then picks
 * one position of a given type, using the caller's seed or one from cs_casino_random.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_mario_layout_data
{
	private int _nSizeLayout;

	private int[] _nLayoutIconType;

	/// <summary>
	/// One list per icon type 0 to 13, each holding position indexes.
	/// </summary>
	private List<int>[] _nLayoutMap;

	public cs_mario_layout_data(int nLayoutType, int nSizeLayout, int nIconNum)
	{
		this._nSizeLayout = nSizeLayout;
		this._nLayoutIconType = new int[this._nSizeLayout];
		this._nLayoutMap = new List<int>[14];
		for (int i = 0; i < 14; i++)
		{
			this._nLayoutMap[i] = new List<int>();
		}
	}

	public int[] Icon
	{
		get
		{
			return this._nLayoutIconType;
		}
	}

	public void SetLayoutIcon(int nIndex, int nIconType)
	{
		this._nLayoutIconType[nIndex] = nIconType;
		// Types outside 0 to 13 are stored but not indexed. Setting the same index again appends
		// another entry and leaves the old type's list as it was.
		if (nIconType >= 0 && nIconType < 14)
		{
			this._nLayoutMap[nIconType].Add(nIndex);
		}
	}

	public void LogLayoutIcon()
	{
		for (int i = 0; i < this._nLayoutMap.Length; i++)
		{
			string text = "_nLayoutMap[" + i + "]";
			for (int j = 0; j < this._nLayoutMap[i].Count; j++)
			{
				string text2 = text;
				text = string.Concat(new object[]
				{
					text2,
					"              [",
					j,
					"]",
					this._nLayoutMap[i][j].ToString()
				});
			}
			Debug.Log(text);
		}
	}

	public int GetIconByIndex(int nIndex)
	{
		if (nIndex < 0 || nIndex >= this._nLayoutIconType.Length)
		{
			Debug.LogError("GetIconByIndex : " + nIndex);
			// An out-of-range position logs an error and returns 255.
			return 255;
		}
		return this._nLayoutIconType[nIndex];
	}

	public int GetIconRandomIndex(int nIconType, int nSeed = -1)
	{
		// A negative seed is replaced by cs_casino_random.RandomInt(0, 10000).
		if (nSeed < 0)
		{
			nSeed = cs_casino_random.RandomInt(0, 10000);
		}
		int count = this._nLayoutMap[nIconType].Count;
		// nIconType must lie in 0 to 13. No positions of that type gives -1, and a single position
		// is returned without using the seed.
		if (count == 0)
		{
			return -1;
		}
		if (count == 1)
		{
			return this._nLayoutMap[nIconType][0];
		}
		int num = cs_casino_random.RandomIntBySeed(0, count - 1, nSeed);
		return this._nLayoutMap[nIconType][num];
	}
}
