/*
 * Baseball-themed scratch card with three areas, dispatched by area id: id 0 holds eleven numbers
 * checked against two lucky numbers, id 1 holds a single direct or special prize, and id 2 holds
 * three icon sub-areas. The Set*Result methods build per-object data lists (_numberAreaDataList
 * and _iconAreaDataList) and resultList, and the matching Create*Object methods read those lists
 * back by object index to draw labels and sprites. showWinMark reads the same lists to place
 * marks. callNextScratch must run between cards because the data lists are appended to and the 1
 * to 25 number pool is reshuffled there. When a special prize is shown, a sprite is stored in
 * _spCurAmazingPrize and the SpAnim coroutine switches its image every 0.2 seconds until
 * ClearAreaResultData stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_scratch_area_baseball : cs_scratch_area_base
{
	/// <summary>
	/// Labels that show the two lucky numbers, paired by index with the win marks below.
	/// </summary>
	private UILabel[] _labLuckyNumbers;
	private GameObject[] _objLuckyWinMarks;		//幸運數字區得獎標示
	
	/// <summary>
	/// One entry per number cell in area id 0, in the order it was generated.
	/// </summary>
	private class AreaNumberData
	{
		public int Num;
		public double Prize;
		/// <summary>
		/// IsWin values 1 and 2 mean the cell matched lucky number 1 or 2, 3 means the multiplier
		/// box, and 4 marks a full-card win shown as the animated sprite.
		/// </summary>
		public int IsWin; // 0是沒中，1 2 3是中獎，順序由左至右
		public int Rate; // 中獎倍數
		
		public AreaNumberData(int n, double p, int win, int rate = 1)
		{
			Num = n;
			Prize = p;
			IsWin = win;
			Rate = rate;
		}
	}

	/// <summary>
	/// One entry per icon sub-area in area id 2: WinIcon is 0 for a loss, an icon serial from 1 to
	/// 3 for a normal win, and 4 for the full-card case.
	/// </summary>
	private class AreaMatchIconData
	{
		public double Prize;		// 獎金
		public bool IsWin;			// 是否中獎
		public int[] Icons;			// 顯示圖片
		public int WinIcon;		// 中獎icon(針對玩家需取得倍數)
		
		public AreaMatchIconData(double p, bool win, int winIcon)
		{
			Prize = p;
			IsWin = win;
			WinIcon = winIcon;
			Icons = new int[3];
		}
	}
	/// <summary>
	/// Multiplier used in ShareWinMoney to turn the tenths value back into money.
	/// </summary>
	private const int RATE_X = 5;
	private int[] _luckySymbol;			// 幸運號碼
	private const int LUCKY_NUMS = 2;	// 幸運號碼數量
	/// <summary>
	/// Sets the lowest number of near-miss cells on the card: (int)(11 * 0.3) = 3.
	/// </summary>
	private const float PLAYER_RATIO = 0.3f; //系統會產出對應玩家數字的比例

	/// <summary>
	/// Holds 1 to 25 in shuffled order; the first two become the lucky numbers and the remaining 23
	/// feed the number cells.
	/// </summary>
	private int[] _numberArray;

	/// <summary>
	/// Also used as a win_type value: a win_type of 11 is treated as the full-card case in every
	/// area.
	/// </summary>
	private const int YOUR_NUMS = 11;	// 你的號碼數量

	private double _directPrize;		// 命中獎金

	/// <summary>
	/// Second position in area id 1, used as another place for the special-prize sprite.
	/// </summary>
	private GameObject _objSpecialArea2;
	private const int ICON_OF_PER_SUBAREA = 3;	// 各子區icon數量
	private const int SUBAREA_NUMS = 3;	// 子區數量
	private double _amazingPrize;		// 神奇獎金

	UISprite _spCurAmazingPrize;		// 神奇獎金box的sprite
	private bool _bInAmazingAnim;		// 神奇獎金box的spriteanim進行中

	private List<AreaNumberData> _numberAreaDataList = new List<AreaNumberData>();
	private List<AreaMatchIconData> _iconAreaDataList = new List<AreaMatchIconData>();
	/// <summary>
	/// Money unit of 10000 that ShareWinMoney uses to measure a prize before splitting it.
	/// </summary>
	private static int SHOW_PRIZE_MIN_UNIT = 10000;

	public override void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum)
	{
		base.init(card_root, plate, areaNum, contents, contentsNum);

		_luckySymbol = new int[LUCKY_NUMS];
		// Builds the pool 1 to 25 and shuffles it once here; callNextScratch reshuffles it for
		// each later card.
		_numberArray = new int[25];
		for (int i = 0; i < _numberArray.Length; ++i)
		{
			_numberArray[i] = i + 1;
		}
		randomShuffleArray(_numberArray);

		_directPrize = 0;
		_spCurAmazingPrize = null;
		_amazingPrize = 0;

	}

	/// <summary>
	/// Replaces base plate copies with objects already in the scene; this reads _areaList[0], [1]
	/// and [2] by position, so there must be at least three areas.
	/// </summary>
	protected override void createAreaObject(int areaNum)
	{
		_labLuckyNumbers = new UILabel[LUCKY_NUMS];
		_objLuckyWinMarks = new GameObject[LUCKY_NUMS];

		for (int i = 0; i < LUCKY_NUMS; ++i)
		{
			_labLuckyNumbers[i] = _root.transform.Find("content_anchor/area_lucky/pos" + i + "/label_num").gameObject.GetComponent<UILabel>();
			_objLuckyWinMarks[i] = _root.transform.Find("content_anchor/area_lucky/pos" + i + "/win_mark").gameObject;
			_objLuckyWinMarks[i].SetActive(false);
		}

		// 取得所有物件，加入_areaList
		ScratchAreaInfo area = _areaList[0];
		GameObject obj;
		// The eleven number cells are collected and shuffled, so generation order does not match
		// on-screen order.
		for (int i = 0; i < YOUR_NUMS; ++i)
		{
			obj = _root.transform.Find("content_anchor/area1/pos" + i).gameObject;
			area.objList.Add(obj);
		}
		randomShuffleArray(area.objList);

		area = _areaList[1];
		obj = _root.transform.Find("content_anchor/area2/pos0").gameObject;
		area.objList.Add(obj);
		// pos1 is kept out of objList, so only pos0 receives a result while pos1 serves only as an
		// alternate sprite spot.
		_objSpecialArea2 = _root.transform.Find("content_anchor/area2/pos1").gameObject;

		area = _areaList[2];
		for (int i = 0; i < ICON_OF_PER_SUBAREA; ++i)
		{
			obj = _root.transform.Find("content_anchor/area3/pos" + i).gameObject;
			area.objList.Add(obj);
		}
	}

	/// <summary>
	/// Dispatch is by area id, not list position; an id other than 0, 1 or 2 produces no results.
	/// </summary>
	protected override void setAreaResult(ScratchAreaInfo area)
	{
		switch (area.id)
		{
			case 0:
				SetLuckyAreaResult(area);
				break;

			case 1:
				SetMatchAreaResult(area);
				break;

			case 2:
				SetIconAreaResult(area);
				break;
		}
	}

	//遊戲區產生_塞資料到object
	protected override void setAreaContent(int areaNum)
	{
		for (int j = 0; j < areaNum; j++)
		{
			ScratchAreaInfo area = _areaList[j];

			// The number cells are reshuffled for every card, so the winning entries, which are
			// always generated first, land in random cells.
			if (area.id == 0)
			{
				randomShuffleArray(area.objList);
			}

			for (int i = 0; i < area.obj_num; i++)
			{
				GameObject tobj = area.objList[i];
				tobj.SetActive(true);
				// For id 0 and id 2 the drawn content comes from the data lists at index i; the
				// shuffled result value only reaches the debug log or the match label.
				createObject(area, tobj, area.resultList[i], i);
			}
		}

		for (int i = 0; i < LUCKY_NUMS; ++i)
		{
			// Pads single digits, so 7 shows as 07 and 12 shows as 12.
			if (_luckySymbol[i] < 10) _labLuckyNumbers[i].text = "0" + _luckySymbol[i];
			else _labLuckyNumbers[i].text = string.Empty + _luckySymbol[i];
		}
	}

	/// <summary>
	/// 產生遊戲項目
	/// </summary>
	protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
	{
		if (area.id == 0)
		{
			CreateLuckyAreaObject(obj, objIndex, result);
		}
		else if (area.id == 1)
		{
			CreateMatchAreaObject(obj, objIndex, result);
		}
		else if (area.id == 2)
		{
			CreateIconAreaObject(obj, objIndex, result);
		}
		return obj;
	}

	public override void showWinMark()
	{
		for (int i = 0; i < _areaList.Count; ++i)
		{
			ScratchAreaInfo area = _areaList[i];

			if (area.win_money > 0)
			{
				for (int j = 0; j < area.obj_num; j++)
				{
					GameObject tobj = area.objList[j];
					if (area.id == 0)
					{
						AreaNumberData data = _numberAreaDataList[j];
						// Values 1 to 3 mark the cell; 1 and 2 also light lucky-number mark 0 or
						// 1, while 3 (the multiplier box) and 4 (full card) light no lucky mark.
						if (data.IsWin > 0 && data.IsWin < 4)
						{
							tobj.transform.Find("win_mark").gameObject.SetActive(true);
							if (data.IsWin < 3)
							{
								_objLuckyWinMarks[data.IsWin - 1].SetActive(true);
							}
						}
					}
					else if (area.id == 1)
					{
						double val = area.resultList[j];
						// The direct-prize cell is marked only when there is no special prize,
						// because the special prize is shown as an animation instead.
						if (val > 0 && _amazingPrize == 0)
						{
							tobj.transform.Find("win_mark").gameObject.SetActive(true);
						}
					}
					else if (area.id == 2)
					{
						AreaMatchIconData data = _iconAreaDataList[j];
						// Winning sub-areas are marked unless they are the full-card case.
						if (data.IsWin && data.WinIcon != 4)
						{
							tobj.transform.Find("win_mark").gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Must run before the next createCard: it empties the appended data lists, reshuffles the
	/// number pool and hides the lucky marks.
	/// </summary>
	public override void callNextScratch()
	{
		ClearAreaResultData();
		randomShuffleArray(_numberArray);
		for (int i = 0; i < LUCKY_NUMS; ++i)
		{
			_objLuckyWinMarks[i].SetActive(false);
		}
	}

	///<summary>
	///打亂陣列
	///</summary>
	private void randomShuffleArray<T>(T[] array)
	{
		// Array version of the base swap shuffle: length random pair swaps, with nothing happening
		// on an empty array.
		int length = array.Length;
		for (int i = 0; i < length; ++i)
		{
			int index1 = Random.Range(0, length);
			int index2 = Random.Range(0, length);

			T temp = array[index1];
			array[index1] = array[index2];
			array[index2] = temp;
		}
	}

	//每個局號開始前要清空上次紀錄的數字及獎項
	private void ClearAreaResultData()
	{
		if (_numberAreaDataList.Count > 0) _numberAreaDataList.Clear();
		if (_iconAreaDataList.Count > 0) _iconAreaDataList.Clear();
		_amazingPrize = 0;
		_directPrize = 0;
		_spCurAmazingPrize = null;
		// Stops the coroutine by the same name string used to start it, then resets the phase so
		// the next animation starts on its first image.
		StopCoroutine("SpAnim");
		_bInAmazingAnim = false;
		_bAmazingInFirst = true;
	}

	// 把中的分數切割開
	private int ShareWinMoney(double winMoney, int winType, out double[] shareMoney)
	{
		// Always returns a three-slot array, filled from the front; the return value is how many
		// slots hold money, and a winMoney of 0 gives 0 slots.
		shareMoney = new double[ICON_OF_PER_SUBAREA];
		if (winMoney == 0)
		{
			return 0;
		}

		int shareNums = 0;
		double total = 0;

		// Win types 11 and 9 are never split: the whole amount goes into one slot.
		if (winType == YOUR_NUMS || winType == 9)
		{
			shareMoney[0] = winMoney;
			shareNums += 1;
		}
		else
		{
			float curLimitToolCount = (float)(winMoney / SHOW_PRIZE_MIN_UNIT);
			if (curLimitToolCount == 0)
			{
				return 0;
			}
			// Counts the prize in steps of 5000: 30000 gives 3.0 units, which becomes 30 tenths,
			// and 30 divided by 5 gives val 6.
			int val = (int)(curLimitToolCount * 10) / 5;

			int subarea = 1;	// 可整除3時分配給三個獎項或單項，可整除2時分配給一或兩項，否則給單項
			// A val divisible by 3 splits into 3 slots or 1, a val divisible by 2 splits into 1 or
			// 2, and any other val uses 1 slot.
			if (val % 3 == 0) subarea = (Random.Range(0, 2) > 0 ? 3 : 1);
			else if (val % 2 == 0) subarea = Random.Range(1, 3);

			// This rebuilds the amount per slot: with val 6 and 3 slots, 6/10/3*5*10000 = 10000
			// each, for 30000 in total; 20000 gives val 4 and either one slot of 20000 or two of
			// 10000.
			double prize = val / 10d / subarea * RATE_X * SHOW_PRIZE_MIN_UNIT;
			for (int i = 0; i < subarea; ++i)
			{
				shareMoney[i] = prize;
				shareNums += 1;
				total += prize;
			}
		}


		return shareNums;
	}

	// 幸運數字區 設定獎項
	private void SetLuckyAreaResult(ScratchAreaInfo area)
	{
		// Reseeds Unity's random generator from a new GUID hash before drawing this card's layout.
		Random.InitState(System.Guid.NewGuid().GetHashCode());

		int[] _kRates = { 1, 2, 5, 10 };
		List<int> unluckierList = new List<int>();	// 幸運號碼以外的數字
		List<int> luckNumsList = new List<int>();	// 幸運號碼
		int[] luckyNumRecordList = new int[LUCKY_NUMS];	// 幸運號碼

		// 將隨機打亂的1~25依序代入並區分幸運號碼區跟非幸運號碼區
		// 前兩個數字為中間兩個幸運號碼，其它數字依十位數簡單判定是否塞入相應區
		for (int i = 0; i < _numberArray.Length; ++i)
		{
			// The first two shuffled numbers become the lucky numbers, and each one's tens bucket
			// is recorded: 17 goes to 10 and 3 goes to 0.
			if (i < LUCKY_NUMS)
			{
				_luckySymbol[i] = _numberArray[i];
				luckyNumRecordList[i] = _luckySymbol[i] / 10 * 10;
			}
			else
			{
				int number = _numberArray[i];
				int tensno = number / 10 * 10;
				// Numbers that share a tens bucket with a lucky number are used as near-misses:
				// with lucky numbers 17 and 3, the numbers 1 to 19 (except those two) go to
				// luckNumsList and 20 to 25 go to unluckierList.
				if (tensno == luckyNumRecordList[0] || tensno == luckyNumRecordList[1]) luckNumsList.Add(number);
				else unluckierList.Add(number);
			}
		}

		if (area.win_money > 0)
		{
			double[] moneyList;
			int winCounts = ShareWinMoney(area.win_money, area.win_type, out moneyList);
			if (winCounts == 0 || winCounts > 3)
			{
				Debug.Log("棒球刮刮 : 遊戲區1出獎錯誤");
			}
			// The integer Range upper bound is exclusive: with 11 cells and one winning slot,
			// between 3 and 9 near-miss cells are requested.
			int luckyNeed = Random.Range((int)(area.obj_num * PLAYER_RATIO), (area.obj_num - winCounts));

			int[] objSeq = new int[area.obj_num];
			for (int i = 0; i < area.obj_num; ++i)
			{
				objSeq[i] = i;
			}
			randomShuffleArray(objSeq);	// 取得依隨機打亂的objSeq順序排列的objList

			AreaNumberData[] areaNumberList = new AreaNumberData[area.obj_num];
			// Shuffling 0, 1, 2 decides which box each winning slot uses: box 0 or 1 repeats that
			// lucky number, and box 2 is the multiplier box.
			int[] win_sequecece = { 0, 1, 2 };	// 三個框框，固定出獎
			randomShuffleArray(win_sequecece);	// 得獎框框依序隨機排列
			
			for (int i = 0; i < objSeq.Length; ++i)
			{
				int index = objSeq[i];
				double val = 0;
				int num = 0;
				int win = 0;
				int rate = 1;

				// Winners are always the first winCounts entries generated; their on-screen spread
				// comes only from the cell shuffle in setAreaContent.
				if (i < winCounts)
				{
					if (i >= win_sequecece.Length)
					{
						Debug.LogError("棒球刮刮 : 遊戲區1內中獎數超過" + (win_sequecece.Length));
						break;
					}

					int seqOfWinNum = win_sequecece[i];	// 得獎框框是幾號，win_sequecece裡存的是0、1、2，所以以下以+1來表示得獎框框編號；0:你的號碼 1:同色號碼 2:全不同色號碼
					switch (seqOfWinNum)
					{
						case 0:
						case 1:
							val = moneyList[i];	// 完全依切割後分數作為下標
							num = _luckySymbol[win_sequecece[i]];	// 玩家號碼依win_sequecece丟入數字，左框為幸運號碼1，中框為幸運號碼2，對應shuffle完後的win_sequecece[i]
							rate = 1;
							break;

						case 2: // 全不同色號碼
							// The rate is 5 or 10 and the shown prize is divided by it, so Rate
							// times Prize still equals the slot amount: 10000 with rate 10 shows
							// X10 and $1000.
							rate = Random.Range(1, 3) * 5;	// 倍數為隨機5或10
							val = moneyList[i] / rate;
							num = 0;
							break;
					}

					win = (win_sequecece[i] + 1);	// 設定中獎幾號框
					// For a full card the entry becomes the special sprite with no number, and its
					// stored result is 0.
					if (area.win_type == YOUR_NUMS) // 若整張都中，則倍數為1，所有獎金加起來，數字號碼換成神奇獎金
					{
						win = 4;
						rate = 1;
						val = 0;
						num = 0;
					}
				}
				else
				{
					// Near-misses are taken first from same-tens numbers, then from other numbers
					// when those run out; the 23 spare numbers cover all 11 cells.
					if (luckyNeed > 0)
					{
						if (luckNumsList.Count > 0)
						{
							num = luckNumsList[0];
							luckNumsList.RemoveAt(0);
						}
						else if (unluckierList.Count > 0)
						{
							num = unluckierList[0];
							unluckierList.RemoveAt(0);
						}
						else
						{
							Debug.LogError("棒球刮刮 : 遊戲區1沒可用的非幸運數字");
						}

						--luckyNeed;

					}
					else if (unluckierList.Count > 0)
					{
						num = unluckierList[0];
						unluckierList.RemoveAt(0);
					}
					else if (luckNumsList.Count > 0)
					{
						num = luckNumsList[0];
						luckNumsList.RemoveAt(0);
					}
					else
					{
						Debug.LogError("棒球刮刮 : 遊戲區1沒可用的非幸運數字");
					}

					// Filler prizes use an entry from _contents other than the last two (the
					// integer Range excludes its upper bound), divided by 1, 2, 5 or 10.
					val = _contents[Random.Range(0, _content_count - 2)] / _kRates[Random.Range(0, 4)];
					win = 0;
				}

				AreaNumberData areaData = new AreaNumberData(num, val, win, rate);
				_numberAreaDataList.Add(areaData);
				// resultList holds the real payout only for winning cells; every other cell holds
				// 0.
				if (areaData.IsWin > 0) area.resultList.Add(areaData.Rate * areaData.Prize);
				else area.resultList.Add(0);

				areaNumberList[index] = areaData;
			}
		}
		else
		{
			// On a losing card every cell is filler, with the near-miss count drawn between 3 and
			// 10, and each number and its prize are appended to the layout log.
			int luckyDecline = Random.Range((int)(area.obj_num * PLAYER_RATIO), area.obj_num);
			for (int i = 0; i < area.obj_num; ++i)
			{
				double val = _contents[Random.Range(0, _content_count - 2)] / _kRates[Random.Range(0, 4)];
				int num = 0;

				if (luckyDecline > 0)
				{
					if (luckNumsList.Count > 0)
					{
						num = luckNumsList[0];
						luckNumsList.RemoveAt(0);
					}
					else if (unluckierList.Count > 0)
					{
						num = unluckierList[0];
						unluckierList.RemoveAt(0);
					}
					else
					{
						Debug.LogError("棒球刮刮 : 遊戲區1沒可用的非幸運數字");
					}
					--luckyDecline;

				}
				else if (unluckierList.Count > 0)
				{
					num = unluckierList[0];
					unluckierList.RemoveAt(0);
				}
				else if (luckNumsList.Count > 0)
				{
					num = luckNumsList[0];
					luckNumsList.RemoveAt(0);
				}
				else
				{
					Debug.LogError("棒球刮刮 : 遊戲區1沒可用的非幸運數字");
				}

				AreaNumberData areaData = new AreaNumberData(num, val, 0, 1);
				_numberAreaDataList.Add(areaData);
				area.resultList.Add(0);
				_strLog += num + "(" + GMethod.conversionCash(val, 2) + "),";
			}
		}
	}

	// 產生幸運數字區內容
	private void CreateLuckyAreaObject(GameObject obj, int objIndex, double result)
	{
		// Reads the data by draw position, not from result, which is only logged.
		AreaNumberData data = _numberAreaDataList[objIndex];
		if (GameConfig.DEBUG) Debug.Log("CreateLuckyAreaContent result=" + result + " area.prize=" + data.Prize + " area.rate=" + data.Rate);
		// A full-card entry hides the number label, shows the image and starts the shared
		// animation on it.
		if (data.IsWin == 4)
		{
			obj.transform.Find("list_label").gameObject.SetActive(false);
			obj.transform.Find("list_img").gameObject.SetActive(true);
			_spCurAmazingPrize = obj.transform.Find("list_img").gameObject.GetComponent<UISprite>();
			_bInAmazingAnim = true;
			StartCoroutine("SpAnim");
		}
		else
		{
			obj.transform.Find("list_label").gameObject.SetActive(true);
			obj.transform.Find("list_img").gameObject.SetActive(false);
			UILabel labelLuckyNum = obj.transform.Find("list_label").gameObject.GetComponent<UILabel>();
			UILabel labelLuckyPrizeVal = obj.transform.Find("list_label/list_label_value").gameObject.GetComponent<UILabel>();
			// A number of 0 marks the multiplier box, which shows X and the rate in blue using
			// NGUI color tags instead of a number.
			if (data.Num != 0)
			{
				if (data.Num < 10) labelLuckyNum.text = "0" + data.Num;
				else labelLuckyNum.text = data.Num.ToString();
				labelLuckyPrizeVal.text = "$" + GMethod.conversionCash(data.Prize, 2);
			}
			else
			{
				labelLuckyNum.text = "[c][0000FF]X" + data.Rate + "[-][/c]";
				labelLuckyPrizeVal.text = "[c][0000FF]$" + GMethod.conversionCash(data.Prize, 2) + "[-][/c]";
			}
		}
		
	}

	private void SetMatchAreaResult(ScratchAreaInfo area)
	{
		// A full-card win becomes the special prize and anything else becomes the direct prize;
		// both are still stored as the single result.
		if (area.win_type == YOUR_NUMS)
		{
			_amazingPrize = area.win_money;
		}
		else
		{
			_directPrize = area.win_money;
		}
		area.resultList.Add(area.win_money);
	}

	// 產生命中或神奇獎金設定
	private void CreateMatchAreaObject(GameObject obj, int objIndex, double result)
	{
		// Both image spots are hidden first so that at most one shows the special-prize animation.
		obj.transform.Find("list_img").gameObject.SetActive(false);
		_objSpecialArea2.transform.Find("list_img").gameObject.SetActive(false);
		UILabel labelMatch = obj.transform.Find("list_label").gameObject.GetComponent<UILabel>();
		// A special prize replaces the label with the animated image at pos0 or pos1, chosen at
		// random.
		if (_amazingPrize > 0)
		{
			bool isRandDisplay = (Random.Range(0, 2) > 0);
			if (isRandDisplay)
			{
				_objSpecialArea2.transform.Find("list_img").gameObject.SetActive(true);
				_spCurAmazingPrize = _objSpecialArea2.transform.Find("list_img").gameObject.GetComponent<UISprite>();
			}
			else
			{
				obj.transform.Find("list_img").gameObject.SetActive(true);
				_spCurAmazingPrize = obj.transform.Find("list_img").gameObject.GetComponent<UISprite>();
			}
			obj.transform.Find("list_label").gameObject.SetActive(false);
			_bInAmazingAnim = true;
			StartCoroutine("SpAnim");
		}
		else
		{
			obj.transform.Find("list_label").gameObject.SetActive(true);
			labelMatch.text = "$" + GMethod.conversionCash(result, 2);
		}
	}

	// 全不同色號碼設定
	private void SetIconAreaResult(ScratchAreaInfo area)
	{
		// Shuffles the icon order 1, 2, 3 so each sub-area has its own base icon and no two
		// sub-areas share one.
		Random.InitState(System.Guid.NewGuid().GetHashCode());
		int[] _kRates = { 1, 2, 5, 10 };

		int[] iconSeq = new int[SUBAREA_NUMS];
		iconSeq[0] = 1;
		iconSeq[1] = 2;
		iconSeq[2] = 3;
		randomShuffleArray(iconSeq);	// 上中下三種圖示順序隨機排序，全不同色，所以固定為1 2 3，進行排序

		if (area.win_money > 0)
		{
			double[] moneyList;
			int winCounts = ShareWinMoney(area.win_money, area.win_type, out moneyList);
			if (winCounts == 0 || winCounts > 3)
			{
				Debug.Log("棒球刮刮 : 遊戲區3出獎錯誤");
			}

			int[] objSeq = new int[area.obj_num];
			for (int i = 0; i < area.obj_num; ++i)
			{
				objSeq[i] = i;
			}
			randomShuffleArray(objSeq);	// 取得依隨機打亂的objSeq順序排列的objList

			AreaMatchIconData[] iconDatas = new AreaMatchIconData[area.obj_num];
			double[] moneys = new double[area.obj_num];
			// Sub-areas below winCounts win with their slot amount; a full-card win instead gets a
			// filler prize and WinIcon 4.
			for (int i = 0; i < SUBAREA_NUMS; ++i)
			{
				int iconSerial = iconSeq[i];			// 圖示編號，由shuffle後的iconSeq決定，等於各子區左中右依序對應到icon1、2、3	
				bool isWinner = false;
				double moneyPrize = 0;

				// 當i<winCounts，代表該子區中獎，否則為未中獎
				if (i < winCounts)
				{
					isWinner = true;
					moneyPrize = moneyList[i];
					if (area.win_type == YOUR_NUMS)	// 幸運獎金&&神奇獎金
					{
						moneyPrize = _contents[Random.Range(0, _content_count - 2)] / _kRates[Random.Range(0, 4)];//撈低獎項
						iconSerial = 4;
					}
				}
				else
				{
					isWinner = false;
					moneyPrize = _contents[Random.Range(0, _content_count - 2)] / _kRates[Random.Range(0, 4)];//撈低獎項
					iconSerial = 0;
				}

				AreaMatchIconData iconData = new AreaMatchIconData(moneyPrize, isWinner, iconSerial);

				// Losing and full-card sub-areas replace the first one or two of their three icons
				// with the next sub-area's icon, so they never show three matching icons; winners
				// keep all three the same.
				int index =  Random.Range(1, 3);	// 1或2
				for (int j = 0; j < ICON_OF_PER_SUBAREA; ++j)
				{
					iconData.Icons[j] = iconSeq[i];
					if (!iconData.IsWin || iconData.WinIcon == 4)	// 若為未中獎，則其中一個photoIndex值需改為不同值
					{
						if (index > 0)
						{
							iconData.Icons[j] = iconSeq[(i + 1) % SUBAREA_NUMS];
							index--;
						}
					}
				}
				
				randomShuffleArray(iconData.Icons);
				// Each sub-area's data is placed at a shuffled object position; since moneyList is
				// zero past winCounts, losing positions record 0.
				int serialNum = objSeq[i];  // 按照當前該領獎項號碼的順序給子區中獎物件
				iconDatas[serialNum] = iconData;
				moneys[serialNum] = moneyList[i];
			}

			// Re-appends the entries in object order so that _iconAreaDataList[k] describes object
			// k.
			for (int i = 0; i < iconDatas.Length; ++i)
			{
				AreaMatchIconData iconData = iconDatas[i];
				_iconAreaDataList.Add(iconData);
				area.resultList.Add(moneys[i]);
			}

		}
		else
		{
			// On a loss all three sub-areas are filler: with base icons {2,3,1}, sub-area 0 with
			// two replacements gets {3,3,2} before its shuffle.
			for (int i = 0; i < SUBAREA_NUMS; ++i)
			{
				// 一律寫入圖示、未中獎、中獎子區號碼，取得低獎項數值
				int winSerial = 0;
				bool isWinner = false;
				double moneyPrize = _contents[Random.Range(0, _content_count - 2)] / _kRates[Random.Range(0, 4)];

				AreaMatchIconData iconData = new AreaMatchIconData(moneyPrize, isWinner, winSerial);

				int index =  Random.Range(1, 3);	// 1或2
				for (int j = 0; j < ICON_OF_PER_SUBAREA; ++j)
				{
					iconData.Icons[j] = iconSeq[i];
					if (!iconData.IsWin && index > 0)	// 若為未中獎，則其中一個photoIndex值需改為不同值
					{
						iconData.Icons[j] = iconSeq[(i + 1) % SUBAREA_NUMS];
						index--;
					}
				}

				if (!iconData.IsWin)
				{
					randomShuffleArray(iconData.Icons);
				}

				_iconAreaDataList.Add(iconData);
				area.resultList.Add(0);
			}
		}
	}

	// 產生全不同色內容
	private void CreateIconAreaObject(GameObject obj, int objIndex, double result)
	{
		AreaMatchIconData data = _iconAreaDataList[objIndex];

		// The full-card sub-area animates its main image, while the other sub-areas hide it.
		if (data.WinIcon == 4)
		{
			obj.transform.Find("list_img").gameObject.SetActive(true);	
			_spCurAmazingPrize = obj.transform.Find("list_img").gameObject.GetComponent<UISprite>();
			_bInAmazingAnim = true;
			StartCoroutine("SpAnim");
		}
		else
		{
			obj.transform.Find("list_img").gameObject.SetActive(false);
		}

		obj.transform.Find("list_label").gameObject.SetActive(true);

		int[] _kCollors = { 4, 5, 6 };	// icon 與光棒，顏色區分
		
		for (int i = 0; i < ICON_OF_PER_SUBAREA; ++i)
		{
			// Icon values 1 to 3 become indexes 0 to 2 into the color table, which picks the
			// sprite for list_img0 to list_img2.
			int iconNum = data.Icons[i] - 1;
			UISprite icon = obj.transform.Find("list_img" + i).gameObject.GetComponent<UISprite>();
			icon.spriteName = string.Format("Scratch_sc_10_{0}", _kCollors[iconNum]);
		}

		UILabel labelMatch = obj.transform.Find("list_label").gameObject.GetComponent<UILabel>();
		labelMatch.text = "$" + GMethod.conversionCash(data.Prize, 2);
	}

	private IEnumerator SpAnim()
	{
		// Runs until the flag is cleared and only changes the sprite currently stored, so a later
		// Create* call that sets a new sprite moves the animation there.
		while (_bInAmazingAnim)
		{
			yield return new WaitForSeconds(0.2f);
			if (_spCurAmazingPrize != null)
			{
				int change = 0;
				// Switches between two sprite names on each tick, starting from the first after a
				// reset.
				if (_bAmazingInFirst) change = 7;
				else change = 3;
				_bAmazingInFirst = !_bAmazingInFirst;
				_spCurAmazingPrize.spriteName = string.Format("Scratch_sc_10_{0}", change);
			}
		}
	}
	/// <summary>
	/// Phase flag for SpAnim, reset to true by ClearAreaResultData at the start of each card.
	/// </summary>
	bool _bAmazingInFirst = true;
}
