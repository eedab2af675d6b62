/*
 * Runs a scratch card where each area gets a lucky number and a multiplier, and each cell shows a
 * number and a prize. callNextScratch reorders the 25 numbers and the nine cell slots, then draws
 * each area's number and multiplier. setAreaResult builds the per-cell data into _normalDataBuf.
 * createObject reads that data to place and label each cell, and showWinMark reads it to mark the
 * winners. clear empties both buffers and rewinds the slot counter; it must run before
 * setAreaResult repeats an area id, because the dictionary rejects a key it already holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// scratch area base
/// </summary>
public class cs_scratch_area_mazu : cs_scratch_area_base
{
	//position index value
	private int POSITION_INDEX = 0;

	// Area Related Objects
	UILabel[] _labAreaRateNumAry = null; 
	UILabel[] _labAareaRateAry = null;
	GameObject[] _goAareRateWinMarkAry = null;

	// Ball Related Buffer
	int _usedWinNum = 0;
	/// <summary>
	/// Holds 1 to 25 once each; init fills it and randomShuffleArray only swaps entries, so numbers
	/// read from different indices never repeat on one card.
	/// </summary>
	int[] _randomNumAry = null;
	static int SHOW_PRIZE_MIN_UNIT = 1000000;					// prize min unit

	class AreaRateData
	{
		public int Num = 0;
		public int Rate = 0;
		public AreaRateData(int n,int r)
		{
			Num = n;
			Rate = r;
		}
	}
	class AreaNormalData
	{
		public int Id = 0;
		public int Num = 0;
		public double Prize = 0;
		public bool IsWin = false;
		public AreaNormalData(int id,int n,double p,bool win)
		{
			Id = id;
			Num = n;
			Prize = p;
			IsWin = win;
		}
	}

	List<AreaRateData> _rateDataBuf = new List<AreaRateData>();
	Dictionary<int, AreaNormalData[]> _normalDataBuf = new Dictionary<int, AreaNormalData[]>();
    /// <summary>
    /// Slot positions are collected in area-then-slot order and handed out one by one through
    /// POSITION_INDEX; more than nine slots across all areas would overrun the array.
    /// </summary>
    Vector3[] _posAry = new Vector3[9];

	public override void init(GameObject card_root
								, GameObject plate
								, int areaNum
								, double[] contents
								, int contentsNum)
	{
        base.init(card_root, plate, areaNum, contents, contentsNum);

		// area objects
		_labAreaRateNumAry = new UILabel[areaNum];
		_labAareaRateAry = new UILabel[areaNum];
		_goAareRateWinMarkAry = new GameObject[areaNum];

		for(int i = 0; i < areaNum; i++)
		{
			_labAreaRateNumAry[i] = _root.transform.Find("content_anchor/area_rate/pos"+i+"/label_num").gameObject.GetComponent<UILabel>();
			_labAareaRateAry[i] = _root.transform.Find("content_anchor/area_rate/pos"+i+"/label_rate").gameObject.GetComponent<UILabel>();
			_goAareRateWinMarkAry[i] = _root.transform.Find("content_anchor/area_rate/pos"+i+"/win_mark").gameObject;
		}

		// Create Random Number box array
		_randomNumAry = new int[25];
		for(int i = 0; i < _randomNumAry.Length; i ++)
		{
			_randomNumAry[i] = i + 1;
		}
		resetRandomNumAry();
	}

	void resetRandomNumAry()
	{
		randomShuffleArray<int>(_randomNumAry);
	}

	/// <summary>
	/// Area i takes _randomNumAry[i] as its number plus a random multiplier, shows both with its
	/// win mark hidden, and restarts _strLog, e.g. "7(X5),12(X1),;".
	/// </summary>
	void resetRateBuf()
	{
		_rateDataBuf.Clear();
		this._strLog = string.Empty;
		int[] rateAry = new int[]{1,2,5,10};
		for(int i = 0; i < _areaNum; i ++)
		{
			int num = _randomNumAry[i];
			int rate = rateAry[UnityEngine.Random.Range(0, 4)];
			AreaRateData rateData = new AreaRateData(num,rate);
			_rateDataBuf.Add(rateData);

			_labAreaRateNumAry[i].text = "[u]" + num.ToString() + "[-]";
			_labAareaRateAry[i].text = "X" + rate.ToString();
			_goAareRateWinMarkAry[i].SetActive(false);

			_strLog += (num.ToString() + "(X" + rate.ToString() + "),");
		}

		_strLog += ";";
	}

	protected override void createAreaObject(int areaNum)
	{
		base.createAreaObject(areaNum);

		int index = 0;
		for(int i = 0; i < areaNum; i++)
		{
			ScratchAreaInfo area = this._areaList[i];
			for(int j = 0; j < area.obj_num; j++)
			{
				string posPath = string.Format("content_anchor/area{0}/pos{1}",(i+1),j);
				GameObject pos = _root.transform.Find(posPath).gameObject;

				_posAry[index] = pos.transform.localPosition;
				index++;
			}
		}
	}

	/// <summary>
	/// A winning area gets 1 to 3 winning cells that show the area's number. Each winning prize
	/// times the multiplier, summed over those cells, equals win_money; the other cells show decoy
	/// numbers and prizes.
	/// </summary>
	protected override void setAreaResult(ScratchAreaInfo area)
	{
		UnityEngine.Random.InitState(System.Guid.NewGuid().GetHashCode());
		int[] rateAry = new int[]{1,2,5,10};
		AreaNormalData[] normalData = new AreaNormalData[area.obj_num];
		if(area.win_money != 0)
		{
			int winObj = 1;
			int checkbit = 0;
			float big = (float)(area.win_money / SHOW_PRIZE_MIN_UNIT);
			int checkCount = 0;
			// Redraws winObj until (int)(big*100) divides evenly by it, falling back to one cell
			// after 30 draws. For win_money 1,000,000 the tested value is 100, so 3 is rejected
			// (remainder 1) while 1 or 2 passes.
			do{
				if(checkCount < 30)
				{
					winObj = UnityEngine.Random.Range(1, 4);
					checkbit = (int)(big * 100) % winObj;
				}
				else
				{
					winObj = 1;
					checkbit = 0;
				}
				checkCount ++;
			}
			while(checkbit != 0);

			AreaRateData rateData = _rateDataBuf[area.id];
			for(int i = 0; i < area.obj_num; i ++)
			{
				double prize = 0;
				int num = 0;
				bool isWin = false;
				if(i < winObj)
				{
					// For example, win_money 2,000,000 with winObj 2 and multiplier 5 gives
					// 200,000 per cell, and 2 × 200,000 × 5 = 2,000,000.
					prize = (float)area.win_money / (winObj * rateData.Rate);
					num = rateData.Num;
					isWin = true;
				}
				else 
				{
					prize = this._contents[UnityEngine.Random.Range(0, this._content_count)] / rateAry[UnityEngine.Random.Range(0, 4)];
					// Area 1, cell 2 reads index 8; indices from 3 upward skip the area numbers
					// when there are at most three areas.
					num = _randomNumAry[area.id * 3 + 3 + i];
				}

				AreaNormalData data = new AreaNormalData(i,num,prize,isWin);
				normalData[i] = data;
				area.resultList.Add(area.win_money);

				_strLog += (num.ToString() + "(" + GMethod.conversionCash(prize, 2) + "),");
			}
		}
		else
		{
			for(int i = 0; i < area.obj_num; i ++)
			{
				double prize = this._contents[UnityEngine.Random.Range(0, this._content_count)] / rateAry[UnityEngine.Random.Range(0, 4)];
				int num = _randomNumAry[area.id * 3 + 3 + i];

				AreaNormalData data = new AreaNormalData(i,num,prize,false);
				normalData[i] = data;
				area.resultList.Add(area.win_money);

				_strLog += (num.ToString() + "(" + GMethod.conversionCash(prize, 2) + "),");
			}
		}

		_strLog += ";";
		// Dictionary.Add throws on an id already present.
		_normalDataBuf.Add(area.id,normalData);
	}

	/// <summary>
	/// Each call on a type 0 area takes the next shuffled slot and reads the cell's data by area
	/// id, so setAreaResult must run first.
	/// </summary>
	protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result ,int objIndex)
	{
		if(area.type == 0)
		{
			obj.transform.parent.transform.localPosition = this._posAry[POSITION_INDEX];
			POSITION_INDEX += 1;

			obj.transform.Find("list_label").gameObject.SetActive(true);
            UILabel numLab = obj.transform.Find("list_label").gameObject.GetComponent<UILabel>();
            UILabel prizeLab = obj.transform.Find("list_label/list_label_value").gameObject.GetComponent<UILabel>();
			AreaNormalData[] normalData = _normalDataBuf[area.id];
			AreaNormalData data = normalData[objIndex];

			numLab.text = "[u]" + data.Num.ToString() + "[-]";
			prizeLab.text = GMethod.conversionCash(data.Prize, 2);
		}

		return obj;
	}

	public override void showWinMark()
	{
		for(int i = 0; i < this._areaList.Count; i ++)
		{
			ScratchAreaInfo area = this._areaList[i];
			if(area.win_money > 0)
			{
				_goAareRateWinMarkAry[i].SetActive(true);

				// Looks data up by list index i, which relies on each area's id equalling its
				// position in _areaList.
				AreaNormalData[] normalData = _normalDataBuf[i];
				for(int j = 0; j < area.obj_num; j ++)
				{
					AreaNormalData data = normalData[j];
					if(data.IsWin == true)
					{
						GameObject obj = area.objList[j];
						obj.transform.Find("win_mark").gameObject.SetActive(true);
					}
				}
			}
		}
	}

	public override void callNextScratch()
	{
		randomShuffleArray<Vector3>(_posAry);
		resetRandomNumAry();
        resetRateBuf();
	}

	public override void clear()
	{
        base.clear();
        POSITION_INDEX = 0;
		_normalDataBuf.Clear();
		_rateDataBuf.Clear();

		for(int i = 0; i < _areaNum; i ++)
		{
			if(_labAreaRateNumAry[i] != null)
			{
				_labAreaRateNumAry[i].text = string.Empty;
			}
			
			if(_labAareaRateAry[i] != null)
			{
				_labAareaRateAry[i].text = string.Empty;
			}

			if(_goAareRateWinMarkAry[i] != null)
			{
				_goAareRateWinMarkAry[i].SetActive(false);
			}
		}
	}

	// Do Random for Array.
	void randomShuffleArray<T>(T[] array)
	{
		// Makes length swaps between two randomly picked slots, which may be the same slot, so the
		// elements stay the same and only their order changes.
		int length = array.Length;
		for( int i = 0; i < length; ++i )
		{
			int left = UnityEngine.Random.Range(0, length);
			int right = UnityEngine.Random.Range(0, length);
			T t = array[left];
			array[left] = array[right];
			array[right] = t;
		}
	}
}
