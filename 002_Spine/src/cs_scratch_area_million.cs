/*
 * Fills a four-area scratch card from fixed scene nodes located once in init: a number match, a
 * three-row icon grid, a two-symbol comparison and a bonus amount. setAreaContent sends each area
 * to its builder by area.id. Each builder writes labels and sprites so the area's win_money shows
 * as a win or a plausible loss, and sets that area's win flags. showWinMark turns marks on from
 * those flags, and clear resets flags, marks and each area's resultList. Decoy prizes are random
 * _contents entries, most of them divided by a random multiplier from rateAry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// base area for scratch
/// </summary>
public class cs_scratch_area_million : cs_scratch_area_base
{

	/// <summary>
	/// The field arrays below are sized from these counts, and init looks up exactly that many
	/// nodes.
	/// </summary>
	const int area1ContentCount = 6;
	const int area1LuckyNumberCount = 2;
	const int area2SpriteCount = 9;
	const int area2ContentCount = 3;
	const int area3ContentCount = 2;

	//Const of rate array
	private int [] rateAry = new int[]{1,2,5,10};



	// Area 1
	GameObject[] area1_win_mark = new GameObject[area1ContentCount];
	UILabel[] area1_label_num = new UILabel[area1ContentCount];
	UILabel[] area1_label_prize = new UILabel[area1ContentCount];
	UILabel[] area1_label_lucky_num = new UILabel[area1LuckyNumberCount];
	/// <summary>
	/// Flags are set only by the Match builders and reset only by clear, so a flag stays set until
	/// clear runs.
	/// </summary>
	bool[] area1_win = new bool[area1ContentCount];

	/// <summary>
	/// MatchNumber refills this with 1 to 25 on each call.
	/// </summary>
	List<int> randList = new List<int>();	// for shuffle function used

	// Area 2
	UISprite[] area2_sprite = new UISprite[area2SpriteCount];
	/// <summary>
	/// Area 2 is a three-by-three grid: sprites 0 to 2, 3 to 5 and 6 to 8 form rows 0, 1 and 2, and
	/// each row has one prize label and one win mark.
	/// </summary>
	UILabel[] area2_label_prize = new UILabel[area2ContentCount];
	GameObject[] area2_win_mark = new GameObject[area2ContentCount];
	bool[] area2_win = new bool[area2ContentCount];
	
	// Area 3
	UISprite[] area3_sprite = new UISprite[area3ContentCount];
	GameObject area3_win_mark;
	UILabel area3_label_prize;
	bool area3_win = false;
	
	// Area 4
	GameObject area4_win_mark;
	UILabel area4_label_prize;
	bool area4_win = false;

	//初始化
	public override void init(GameObject card_root
								, GameObject plate
								, int areaNum
								, double[] contents
								, int contentsNum)
	{
        base.init(card_root, plate, areaNum, contents, contentsNum);

		// area1
		for(int i = 0; i < area1ContentCount; i ++)
		{
			area1_win_mark[i] = _root.transform.Find("content_anchor/area0/pos" + i + "/win_mark").gameObject;
			area1_label_num[i] = _root.transform.Find("content_anchor/area0/pos" + i + "/label_num").gameObject.GetComponent<UILabel>();
			area1_label_prize[i] = _root.transform.Find("content_anchor/area0/pos" + i + "/label_rate").gameObject.GetComponent<UILabel>();
			area1_win_mark[i].SetActive(false);
		}

		for (int i = 0; i < area1LuckyNumberCount; i++) {
			area1_label_lucky_num[i] = _root.transform.Find("content_anchor/area0/pos_luckynum" + i + "/label_num").gameObject.GetComponent<UILabel>();
			area1_label_lucky_num[i].text = i.ToString();
		}

		// area2
		for(int i = 0; i < area2SpriteCount; i ++)
		{
			area2_sprite[i] = _root.transform.Find("content_anchor/area1/pos" + i + "/list_img").gameObject.GetComponent<UISprite>();
		}
		for(int i = 0; i < area2ContentCount; i ++)
		{
			area2_label_prize[i] = _root.transform.Find("content_anchor/area1/pos_prize" + i + "/label_prize").gameObject.GetComponent<UILabel>();
			area2_win_mark[i] = _root.transform.Find("content_anchor/area1/pos_prize" + i + "/win_mark").gameObject;
			area2_win_mark[i].SetActive(false);
		}

		for(int i = 0; i < area3ContentCount; i ++)
		{
			area3_sprite[i] = _root.transform.Find("content_anchor/area2/pos" + i + "/list_img").gameObject.GetComponent<UISprite>();		
		}
		area3_win_mark = _root.transform.Find("content_anchor/area2/pos_prize/win_mark").gameObject;	
		area3_label_prize = _root.transform.Find("content_anchor/area2/pos_prize/label_prize").gameObject.GetComponent<UILabel>();	
		area3_win_mark.SetActive(false);

		area4_win_mark = _root.transform.Find("content_anchor/area3/pos0/win_mark").gameObject;	
		area4_label_prize = _root.transform.Find("content_anchor/area3/pos0/label_prize").gameObject.GetComponent<UILabel>();
		area4_win_mark.SetActive(false);

	}
	
	/// <summary>
	/// Builds nothing, so this card works only with the nodes found in init.
	/// </summary>
	protected override void createAreaObject(int areaNum){
	}

	/// <summary>
	/// Ids 0 to 3 select both the builder and the areaN node it draws into; any other id is
	/// skipped.
	/// </summary>
	protected override void setAreaContent(int areaNum)
	{
		// area1 ( number match )
		// area2 ( icon match )
		// area3 ( compare bigger )
		// area4 ( bonus )

		for(int i = 0; i < areaNum; i ++)
		{
			ScratchAreaInfo area = this._areaList[i];
			switch(area.id)
			{
			case 0:
				MatchNumber(area);
				break;
			case 1:
				MatchIcon(area);
				break;
			case 2:
				MatchBigger(area);
				break;
			case 3:
				MatchMoney(area);
				break;
			}
		}
	}

	 /// <summary>
	 /// Adds one entry per call, the win amount or 0. MatchNumber reads the entry count, so the
	 /// calls made before it decide whether area 0 gets one or two winning cells.
	 /// </summary>
	 protected override void setAreaResult(ScratchAreaInfo area) {

		if(area.win_money != 0)
		{
			area.resultList.Add(area.win_money);
		}
		else
		{
            area.resultList.Add(0);
        }
    }

    protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result ,int objIndex) {
        return obj;
    }

	/// <summary>
	/// Copies each flag onto its mark; areas whose builder set no flag stay unmarked.
	/// </summary>
	public override void showWinMark()
	{
		for(int i = 0; i < area1_win_mark.Length; i ++)
		{
			if(area1_win[i] == false)
			{
				area1_win_mark[i].SetActive(false);
			}
			else
			{
				area1_win_mark[i].SetActive(true);
			}
		}

		for(int i = 0; i < area2_win_mark.Length; i ++)
		{
			if(area2_win[i] == false)
			{
				area2_win_mark[i].SetActive(false);
			}
			else
			{
				area2_win_mark[i].SetActive(true);
			}
		}	

		if(area3_win == false)
		{
			area3_win_mark.SetActive(false);
		}
		else
		{
			area3_win_mark.SetActive(true);
		}

		if(area4_win == false)
		{
			area4_win_mark.SetActive(false);
		}
		else
		{
			area4_win_mark.SetActive(true);
		}
	}

	public override void callNextScratch()
	{

	}

	/// <summary>
	/// Clears each area's results and hides its _winResult entry, then resets every flag and hides
	/// its mark.
	/// </summary>
	public override void clear()
	{
		for(int i = 0; i < _areaList.Count; i ++)
		{
			ScratchAreaInfo area = this._areaList [i];

			_areaList[i].resultList.Clear();
			_winResult[i].SetActive(false);
		}
		
		for(int i = 0; i <area1_win.Length; i ++)
		{
			area1_win[i] = false;
			area1_win_mark[i].SetActive(area1_win[i]);
		}
		
		for(int i = 0; i < area2_win.Length; i ++)
		{
			area2_win [i] = false;
			area2_win_mark[i].SetActive(area2_win[i]);
		}

		area3_win = false;
		area3_win_mark.SetActive(area3_win);

		area4_win = false;
		area4_win_mark.SetActive(area4_win);

	}
	
	// ======================================
	// 數字配對
	// ======================================
	private void MatchNumber(ScratchAreaInfo area)
	{

		// randList[0] and randList[1] become the lucky numbers; cells take numbers from index 2
		// upward, except where the code copies a lucky number in.
		randList.Clear ();
		// Spin random number
		for (int i = 0; i < 25; i++) {
			randList.Add(i+1);
		}
		randList.Shuffle ();


		area1_label_lucky_num [0].text = randList[0].ToString();
		area1_label_lucky_num [1].text = randList[1].ToString();

		bool _isWin = false;
		if (area.win_money > 0)
			_isWin = true;
		
		if (_isWin == true) {
			int[] temp = new int[area1ContentCount];
			// An odd entry count gives one cell with the whole win, and an even count gives two
			// cells with half each.
			if (area.resultList.Count % 2 == 1) {
				// randList[1] is not copied in, so only cells equal to randList[0] are flagged.
				temp [0] = randList [0];
				for (int i = 0; i < (area1ContentCount - 1); i++) {
					temp [i + 1] = randList [i + 2];
				}
				temp.Shuffle ();



				for (int i = 0; i < temp.Length; i++) {
					area1_label_num [i].text = temp [i].ToString ();
					if (temp [i] == randList [0]) {
						area1_win [i] = true;
						area1_label_prize [i].text = "$" + GMethod.conversionCash(area.win_money, 2);
					} else {
						// Decoys here show an undivided content value, unlike the other branches.
						double prize = this._contents [UnityEngine.Random.Range (0, this._content_count)];
						area1_label_prize [i].text = "$" + GMethod.conversionCash(prize, 2);
					}
				}
			}
		else if(area.resultList.Count % 2 == 0)
			{
			// Index 2 is skipped; for win_money 4,000 the two matching cells show 2,000 each.
			temp [0] = randList [0];
			temp [1] = randList [1];
			for (int i = 0; i < (area1ContentCount - 2); i++) {
				temp [i + 2] = randList [i + 3];
			}
			temp.Shuffle ();
			for (int i = 0; i < temp.Length; i++) {
				area1_label_num [i].text = temp [i].ToString ();
				if (temp [i] == randList [0] || temp [i] == randList [1]) {
					area1_win [i] = true;
					area1_label_prize [i].text = "$" + GMethod.conversionCash(area.win_money / 2, 2);
				} else {
					double prize = this._contents [UnityEngine.Random.Range (0, this._content_count)] / rateAry [UnityEngine.Random.Range (0, 4)];
					area1_label_prize [i].text = "$" + GMethod.conversionCash(prize, 2);
				}
			}

		}
		} else {
			// No win: the cells use randList[2] to randList[7], leaving out the lucky positions 0
			// and 1, and no flag is set.
			int[] temp = new int[area1ContentCount];
			for (int i = 0; i < temp.Length; i++) {
				temp [i] = randList [i + 2];
				area1_label_num [i].text = temp [i].ToString ();
				double prize = this._contents [UnityEngine.Random.Range (0, this._content_count)] / rateAry [UnityEngine.Random.Range (0, 4)];
				area1_label_prize [i].text = "$" + GMethod.conversionCash(prize, 2);
			}

		}
	}

	// ======================================
	// icon配对
	// ======================================
	private void MatchIcon(ScratchAreaInfo area)
	{
        UnityEngine.Random.InitState(System.Guid.NewGuid().GetHashCode());

		// Win
		if(area.win_money != 0)
		{
			// Picks layout 1, 2 or 3, since Range excludes its int upper bound.
			int _winType = UnityEngine.Random.Range(1,4);
			switch(_winType)
			{
			case 1:
				// 連続三個 一個 色
				int _winRow = (UnityEngine.Random.Range(0,2));
				// Layout 1: the win row is 0 or 1, never 2, and is filled with one icon from 1 to
				// 4; only it shows the full win.
				int _winSprite = UnityEngine.Random.Range(1,5);
				for(int i = 0; i < 9 ; i += 3)
				{
					if( i / 3 == _winRow)
					{
						area2_sprite[i].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite);
						area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite);
						area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite);
					}
					else
					{
						//Random BIG Logo
						int _randSprite1 = UnityEngine.Random.Range(1,5);
						int _randSprite2 = UnityEngine.Random.Range(1,5);
						int _randSprite3 = UnityEngine.Random.Range(1,5);
						
						// Rerolls the third icon while all three match, so a decoy row never shows
						// three equal icons.
						while(_randSprite1 == _randSprite2 && _randSprite2 == _randSprite3)
						{
							_randSprite3 = UnityEngine.Random.Range(1,5);
						}
						area2_sprite[i].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite1);
						area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite2);
						area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite3);
					}
				}

				for(int i = 0; i < 3 ; i ++)
				{
					if(i == _winRow)
					{
						area2_label_prize[i].text = "$" + GMethod.conversionCash(area.win_money, 2);
						area2_win[i] = true;
					}
					else
					{
						double prize = this._contents[UnityEngine.Random.Range(0, this._content_count)] / rateAry[UnityEngine.Random.Range(0, 4)];
						area2_label_prize[i].text = "$" + GMethod.conversionCash(prize, 2);
					}
				}
				break;
			case 2:
				// 連續一個 顏色 和 一個 個顏色	
				int _winRow2 = (UnityEngine.Random.Range(0,2));
				// Layout 2: _winRow2 is the mixed losing row; the other two rows are uniform, the
				// first in _winSprite1 and the second in _winSprite2, which the loop keeps
				// distinct.
				int _winSprite1= UnityEngine.Random.Range(1,5);
				int _winSprite2= UnityEngine.Random.Range(1,5);
				while(_winSprite1 == _winSprite2)
				{
					_winSprite2 = UnityEngine.Random.Range(1,5);
				}
				for(int i = 0; i < 9 ; i += 3)
				{
					if( i / 3 == _winRow2)
					{
						//Random BIG Logo
						int _randSprite1 = UnityEngine.Random.Range(1,5);
						int _randSprite2 = UnityEngine.Random.Range(1,5);
						int _randSprite3 = UnityEngine.Random.Range(1,5);
						
						while(_randSprite1 == _randSprite2 && _randSprite2 == _randSprite3)
						{
							_randSprite3 = UnityEngine.Random.Range(1,5);
						}
						area2_sprite[i].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite1);
						area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite2);
						area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite3);					
					}
					else
					{
						if(_winSprite1 != 0)
						{
							// LOGO 連続
							area2_sprite[i].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite1);
							area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite1);
							area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite1);
							
							// Icons start at 1, so 0 marks _winSprite1 as used and sends the next
							// uniform row to _winSprite2.
							_winSprite1 = 0;
						}
						else
						{
							//配合獎號碼
							area2_sprite[i].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite2);
							area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite2);
							area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_winSprite2);
						}
					}
				}
				
				for(int i = 0 ; i < 3 ; i ++)
				{
					if(i != _winRow2)
					{
						// The two uniform rows show half the win each, adding up to win_money.
						area2_label_prize[i].text = "$" + GMethod.conversionCash(area.win_money / 2, 2);
						area2_win[i] = true;
					}
					else
					{
						double prize = this._contents[UnityEngine.Random.Range(0, this._content_count)] / rateAry[UnityEngine.Random.Range(0, 4)];
						area2_label_prize[i].text = "$" + GMethod.conversionCash(prize, 2);
					}
				}
				break;
			case 3:
				// Layout 3: every row is uniform, row n using array[n] from the shuffled 1 to 4,
				// and all three rows win.
				int[] array = new int[]{1,2,3,4};
				array.Shuffle();
				// Splits the win into fifths weighted 1, 2 and 2: for win_money 10,000 the rows
				// show 2,000, 4,000 and 4,000 in shuffled order.
				double price = area.win_money / 5;
				int[] multAry = new int[]{1,2,2};
				multAry.Shuffle();
				for(int i = 0; i < 9; i += 3)
				{
					int _addCount = i / 3;

					area2_sprite[i].spriteName= string.Format("Scratch_sc_09_7_1_{0}",array[_addCount]);
					area2_sprite[i+1].spriteName= string.Format("Scratch_sc_09_7_1_{0}",array[_addCount]);
					area2_sprite[i+2].spriteName= string.Format("Scratch_sc_09_7_1_{0}",array[_addCount]);
				}

				for(int i = 0; i < 3; i ++)
				{
					area2_label_prize[i].text = "$" + GMethod.conversionCash(price * multAry[i], 2);
					area2_win [i] = true;
				}
				break;
			}
		}
		else
		{
			//No win
			for(int i = 0; i < 9 ; i += 3)
			{
				
				//Random LOGO
				int _randSprite1 = UnityEngine.Random.Range(1,5);
				int _randSprite2 = UnityEngine.Random.Range(1,5);
				int _randSprite3 = UnityEngine.Random.Range(1,5);
				
				while(_randSprite1 == _randSprite2 && _randSprite2 == _randSprite3)
				{
					_randSprite3 = UnityEngine.Random.Range(1,5);
				}

				area2_sprite[i].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite1 );
				area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite2);
				area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_09_7_1_{0}",_randSprite3);

			}

			// No win: every row follows the same reroll rule, and every prize label is a decoy
			// with no flag set.
			for(int i = 0; i < 3 ; i ++)
			{
				double prize = this._contents[UnityEngine.Random.Range(0, this._content_count)] / rateAry[UnityEngine.Random.Range(0, 4)];
				area2_label_prize[i].text = "$" + GMethod.conversionCash(prize, 2);
			}
		}
	}
	// ======================================
	// 比大小
	// ======================================
    private void MatchBigger(ScratchAreaInfo area)
	{
        UnityEngine.Random.InitState(System.Guid.NewGuid().GetHashCode());
        // _bigNumber is 2 to 6 and _smallNumber is 1 to _bigNumber - 1, so the symbols always
        // differ.
        int _bigNumber = UnityEngine.Random.Range(2,7);
		int _smallNumber = UnityEngine.Random.Range(1,_bigNumber);
		if(area.win_money != 0)
		{
			// On a win the larger symbol comes first; on a loss the order is swapped.
			area3_sprite[0].spriteName = string.Format("Scratch_sc_09_7_2_{0}",_bigNumber);
			area3_sprite[1].spriteName = string.Format("Scratch_sc_09_7_2_{0}",_smallNumber);
			area3_label_prize.text = "$" + GMethod.conversionCash(area.win_money, 2);
			area3_win = true;
		}
		else
		{
			area3_sprite[0].spriteName = string.Format("Scratch_sc_09_7_2_{0}",_smallNumber);
			area3_sprite[1].spriteName = string.Format("Scratch_sc_09_7_2_{0}",_bigNumber);
			double prize = this._contents[UnityEngine.Random.Range(0, this._content_count)] / rateAry[UnityEngine.Random.Range(0, 4)];
			area3_label_prize.text = "$" + GMethod.conversionCash(prize, 2);
                
        }

    }
	// ======================================
	// 奖项
	// ======================================
    private void MatchMoney(ScratchAreaInfo area)
	{
		// Shows the win with a flag, or plain "0" with no dollar sign when there is no win.
		if(area.win_money != 0)
		{
			area4_label_prize.text = "$" + GMethod.conversionCash(area.win_money, 2);
			area4_win = true;
		}
		else
		{
			area4_label_prize.text = "0";
		}
    }
}
