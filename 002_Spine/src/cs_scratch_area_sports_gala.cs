/*
 * Fills the three areas of one scratch card: a three-in-a-row grid of two icons in area 0, a
 * lucky-number match in area 1 and a three-row icon match in area 2. init looks up every sprite,
 * label and win-mark object under _root once and hides the marks. setAreaContent then sends each
 * area in _areaList to TicTacToe, MatchNumber or MatchIcon by its id. Each of those draws a layout
 * that agrees with the area's win_money and records per-cell win flags in the bool arrays.
 * showWinMark copies those flags onto the marks, and clear resets both the flags and the marks for
 * the next card.
 */
using UnityEngine;

public class cs_scratch_area_sports_gala : cs_scratch_area_base
{
	private const int area0SpriteCount = 9;
	private const int area0ContentCount = 1;
	private const int area1ContentCount = 6;
	private const int area1LuckyNumberCount = 2;
	private const int area2SpriteCount = 9;
	private const int area2ContentCount = 3;

	/// <summary>
	/// Divisors for decoy prizes on unwon cells: a contents value of 1000 is shown as 1000, 500,
	/// 200 or 100.
	/// </summary>
	private int[] rateAry = new int[4] { 1, 2, 5, 10 };

	private UISprite[] area0_sprite = new UISprite[9];
	private UILabel[] area0_label_prize = new UILabel[1];
	private GameObject[] area0_label_win_mark = new GameObject[1];
	private GameObject[] area0_win_mark = new GameObject[9];

	/// <summary>
	/// One flag per area-0 prize label, paired by index with area0_label_win_mark; set by TicTacToe
	/// and applied by showWinMark.
	/// </summary>
	private bool[] area0_label_win = new bool[1];
	private bool[] area0_win = new bool[9];

	private GameObject[] area1_win_mark = new GameObject[6];
	private GameObject[] area1_win_lucky_num_mark = new GameObject[2];
	private UILabel[] area1_label_num = new UILabel[6];
	private UILabel[] area1_label_prize = new UILabel[6];
	private UILabel[] area1_label_lucky_num = new UILabel[2];
	private bool[] area1_win = new bool[6];
	private bool[] areal_win_lucky = new bool[2];

	/// <summary>
	/// Working list of 1..25 rebuilt and shuffled on every MatchNumber call; its first two entries
	/// are the lucky numbers.
	/// </summary>
	private System.Collections.Generic.List<int> randList = new System.Collections.Generic.List<int>();

	private UISprite[] area2_sprite = new UISprite[9];
	private UILabel[] area2_label_prize = new UILabel[3];
	private GameObject[] area2_win_mark = new GameObject[3];
	private bool[] area2_win = new bool[3];


	/// <summary>
	/// The loop bounds must match the field array sizes, because showWinMark and clear walk the
	/// arrays by Length and expect every slot to hold an object.
	/// </summary>
	public override void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum)
	{
		// Runs before the lookups below, which read _root, and before ZeroFilter, which reads
		// _contents.
		base.init(card_root, plate, areaNum, contents, contentsNum);

		// Area 0 is a 3x3 grid, so pos0..pos8 fill row by row: pos3 opens the middle row.
		for (int i = 0; i < 9; i++)
		{
			area0_sprite[i] = _root.transform.Find("content_anchor/area0/pos" + i + "/list_img").gameObject.GetComponent<UISprite>();
			area0_win_mark[i] = _root.transform.Find("content_anchor/area0/pos" + i + "/win_mark").gameObject;
			area0_win_mark[i].SetActive(false);
		}

		for (int i = 0; i < 1; i++)
		{
			area0_label_prize[i] = _root.transform.Find("content_anchor/area0/pos_prize/label_prize").gameObject.GetComponent<UILabel>();
			area0_label_win_mark[i] = _root.transform.Find("content_anchor/area0/pos_prize/win_mark").gameObject;
			area0_label_win_mark[i].SetActive(false);
		}

		for (int i = 0; i < 6; i++)
		{
			area1_win_mark[i] = _root.transform.Find("content_anchor/area1/pos" + i + "/win_mark").gameObject;
			area1_label_num[i] = _root.transform.Find("content_anchor/area1/pos" + i + "/label_num").gameObject.GetComponent<UILabel>();
			area1_label_prize[i] = _root.transform.Find("content_anchor/area1/pos" + i + "/label_rate").gameObject.GetComponent<UILabel>();

			area1_win_mark[i].SetActive(false);
		}

		for (int i = 0; i < 2; i++)
		{
			area1_label_lucky_num[i] = _root.transform.Find("content_anchor/area1/pos_luckynum" + i + "/label_num").gameObject.GetComponent<UILabel>();
			// Placeholder text that MatchNumber overwrites with the drawn lucky numbers.
			area1_label_lucky_num[i].text = i.ToString();

			area1_win_lucky_num_mark[i] = _root.transform.Find("content_anchor/area1/pos_luckynum" + i + "/win_mark").gameObject;
			area1_win_lucky_num_mark[i].SetActive(false);
		}

		for (int i = 0; i < 9; i++)
		{
			area2_sprite[i] = _root.transform.Find("content_anchor/area2/pos" + i + "/list_img").gameObject.GetComponent<UISprite>();
		}

		for (int i = 0; i < 3; i++)
		{
			area2_label_prize[i] = _root.transform.Find("content_anchor/area2/pos_prize" + i + "/label_prize").gameObject.GetComponent<UILabel>();
			area2_win_mark[i] = _root.transform.Find("content_anchor/area2/pos_prize" + i + "/win_mark").gameObject;
			area2_win_mark[i].SetActive(false);
		}

        // Replaces zero prize values so that the decoy prizes drawn from _contents never show
        // zero.
        ZeroFilter();
	}

	protected override void createAreaObject(int areaNum)
	{
		
	}

	/// <summary>
	/// Only the first areaNum entries of _areaList are visited; an id other than 0, 1 or 2 leaves
	/// that area untouched.
	/// </summary>
	protected override void setAreaContent(int areaNum)
	{
		for (int i = 0; i < areaNum; i++)
		{
			ScratchAreaInfo area = _areaList[i];

			switch (area.id)
			{
				case 0:
					TicTacToe(area);
					break;

				case 1:
					MatchNumber(area);
					break;

				case 2:
					MatchIcon(area);
					break;
			}
		}
	}

	/// <summary>
	/// Records one result per call: the area's win_money, or 0 when it won nothing.
	/// </summary>
	protected override void setAreaResult(ScratchAreaInfo area)
	{
		if(area.win_money != 0)
		{
			area.resultList.Add(area.win_money);
		}
		else
		{
			area.resultList.Add(0);
		}
	}

	protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
	{
		return obj;
	}

	/// <summary>
	/// Only switches marks on or off. The flags must already be set by setAreaContent for the
	/// current card, otherwise the marks of the previous card or the cleared state show.
	/// </summary>
	public override void showWinMark()
	{
		for (int i = 0; i < area0_win_mark.Length; i++)
		{
			area0_win_mark[i].SetActive(area0_win[i]);
		}

		for (int i = 0; i < area0_label_win_mark.Length; i++)
		{
			area0_label_win_mark[i].SetActive(area0_label_win[i]);
		}

		for (int i = 0; i < area1_win_mark.Length; i++)
		{
			area1_win_mark[i].SetActive(area1_win[i]);
		}

		for (int i = 0; i < area2_win_mark.Length; i++)
		{
			area2_win_mark[i].SetActive(area2_win[i]);
		}

		for (int i = 0; i < area1_win_lucky_num_mark.Length; i++)
		{
			area1_win_lucky_num_mark[i].SetActive(areal_win_lucky[i]);
		}
	}

	public override void callNextScratch()
	{
	}

	/// <summary>
	/// Resets every area's results, its _winResult object and all win flags and marks, so that
	/// flags left true from the last card cannot show on the next one.
	/// </summary>
	public override void clear()
	{
		for (int i = 0; i < _areaList.Count; i++)
		{
			ScratchAreaInfo area = _areaList[i];

			_areaList[i].resultList.Clear();
			_winResult[i].SetActive(false);
		}

		for (int i = 0; i < area0_win.Length; i++)
		{
			area0_win[i] = false;
			area0_win_mark[i].SetActive(area0_win[i]);
		}

		for (int i = 0; i < area1_win.Length; i++)
		{
			area1_win[i] = false;
			area1_win_mark[i].SetActive(area1_win[i]);
		}

		for (int i = 0; i < area2_win.Length; i++)
		{
			area2_win[i] = false;
			area2_win_mark[i].SetActive(area2_win[i]);
		}

		for (int i = 0; i < area0_label_win.Length; i++)
		{
			area0_label_win[i] = false;
			area0_label_win_mark[i].SetActive(area0_label_win[i]);
		}

		// Bounded by the lucky label array, which has the same length (2) as areal_win_lucky and
		// area1_win_lucky_num_mark.
		for (int i = 0; i < area1_label_lucky_num.Length; i++)
		{
			areal_win_lucky[i] = false;
			area1_win_lucky_num_mark[i].SetActive(areal_win_lucky[i]);
		}
	}

	/// <summary>
	/// Area 1 shows two lucky numbers and six player numbers. A cell wins when its number equals a
	/// lucky number. Non-matching cells take numbers from randList[2] onward, so they can never
	/// match by chance.
	/// </summary>
	void MatchNumber(ScratchAreaInfo area)
	{
		randList.Clear();
		for (int i = 0; i < 25; i++)
		{
			randList.Add(i + 1);
		}
		// After the shuffle the 25 entries are distinct, so the lucky pair and the six cell
		// numbers never repeat each other.
		UJ_ScriptTool.Shuffle(randList);

		area1_label_lucky_num[0].text = randList[0].ToString();
		area1_label_lucky_num[1].text = randList[1].ToString();

		bool isWin = false;

		if (area.win_money > 0)
		{
			isWin = true;
		}

		if (isWin)
		{
			int[] tempAry = new int[6];

			// The parity of resultList.Count decides how many lucky numbers are matched. An odd
			// count puts one match on the card and an even count puts two, each showing the full
			// win_money.
			if(area.resultList.Count %2 == 1)
			{
				tempAry[0] = randList[0];
				areal_win_lucky[0] = true;

				// Cells 1..5 take randList[2..6], which skips the second lucky number randList[1].
				for (int i = 0; i < 5; i++)
				{
					tempAry[i + 1] = randList[i + 2];
				}

				// Moves the winning number to a random one of the six cells; the loop below finds
				// it again by value.
				UJ_ScriptTool.Shuffle(tempAry);

				for (int i = 0; i < tempAry.Length; i++)
				{
					area1_label_num[i].text = tempAry[i].ToString();

					if (tempAry[i] == randList[0])
					{
						area1_win[i] = true;
						area1_label_prize[i].text = GMethod.conversionCash(area.win_money);
					}
					else
					{
						// Decoys in this one-match branch show an undivided _contents entry,
						// unlike the other branches, which apply rateAry.
						int rndIndex = UnityEngine.Random.Range(0, _content_count);
						double prize = _contents[rndIndex];
						area1_label_prize[i].text = GMethod.conversionCash(prize);
					}
				}
			}

			else if (area.resultList.Count %2 == 0)
			{
				tempAry[0] = randList[0];
				tempAry[1] = randList[1];

				areal_win_lucky[0] = true;
				areal_win_lucky[1] = true;

				// randList[3..6] fill cells 2..5, so randList[2] is left out and both lucky
				// numbers appear exactly once.
				for (int i = 0; i < 4; i++)
				{
					tempAry[i+2] = randList[i+3];
				}

				UJ_ScriptTool.Shuffle(tempAry);

				for (int i = 0; i < tempAry.Length; i++)
				{
					area1_label_num[i].text = tempAry[i].ToString();

					if (tempAry[i] == randList[0] || tempAry[i] == randList[1])
					{
						area1_win[i] = true;
						area1_label_prize[i].text = GMethod.conversionCash(area.win_money);
					}
					else
					{
						int rndIndex = UnityEngine.Random.Range(0, _content_count);
						int rateIndex = UnityEngine.Random.Range(0, 4);
						double prize = _contents[rndIndex] / rateAry[rateIndex];
						area1_label_prize[i].text = GMethod.conversionCash(prize);
					}
				}
			}
		}
		else
		{
			// 沒中獎
			int[] tempAry = new int[6];

			// On a losing card none of randList[2..7] can equal either lucky number, and the lucky
			// marks stay off.
			for (int i = 0; i < tempAry.Length; i++)
			{
				tempAry[i] = randList[i+2];
				area1_label_num[i].text = tempAry[i].ToString();

				int rndIndex = UnityEngine.Random.Range(0, _content_count);
				int rateIndex = UnityEngine.Random.Range(0, 4);
				double prize = _contents[rndIndex] / rateAry[rateIndex];
				area1_label_prize[i].text = GMethod.conversionCash(prize);
			}
		}
	}

	void MatchIcon(ScratchAreaInfo area)
	{
		// Reseeds Unity's shared Random state from a fresh Guid hash. Every later
		// UnityEngine.Random call, in this area and in the areas processed after it, follows this
		// seed.
		UnityEngine.Random.InitState(System.Guid.NewGuid().GetHashCode());

		// 中獎
		if (area.win_money != 0)
		{
			// Picks one of three win layouts, 1 to 3, because the int Range upper bound is
			// exclusive.
			int rndIndex = UnityEngine.Random.Range(1, 4);

			switch (rndIndex)
			{
				case 1:
					// 直連線中獎
					int row = UnityEngine.Random.Range(0, 2);
					int col = UnityEngine.Random.Range(1, 4);

					// Steps i by 3 over the nine sprites; i / 3 is the row. For example, i = 6 is
					// row 2, cells 6, 7 and 8.
					for (int i = 0; i < area2_sprite.Length; i += 3)
					{
						int rowIndex = i / 3;

						if (rowIndex == row)
						{
							area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", col);
							area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", col);
							area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", col);
						}
						else
						{
							int rndIndex1 = UnityEngine.Random.Range(1, 4);
							int rndIndex2 = UnityEngine.Random.Range(1, 4);
							int rndIndex3 = UnityEngine.Random.Range(1, 4);

							// Rerolls the third icon until the three icons are not all the same,
							// so only the chosen row shows a full match.
							while (rndIndex1 == rndIndex2 && rndIndex2 == rndIndex3)
							{
								rndIndex3 = UnityEngine.Random.Range(1, 4);
							}

							area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex1);
							area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex2);
							area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex3);
						}
					}

					// The prize label of the winning row shows win_money and is flagged. The other
					// two show decoys, _contents divided by a rateAry entry.
					for (int i = 0; i < area2_label_prize.Length; i++)
					{
						if (i == row)
						{
							area2_label_prize[i].text = GMethod.conversionCash(area.win_money);
							area2_win[i] = true;
						}
						else
						{
							int rndIndex1 = UnityEngine.Random.Range(0, _content_count);
							int rateIndex = UnityEngine.Random.Range(0, 4);
							double prize = _contents[rndIndex1] / rateAry[rateIndex];
							area2_label_prize[i].text = GMethod.conversionCash(prize);
						}
					}
					break;

				case 2:
					// 叉連線中獎
					int row2 = UnityEngine.Random.Range(0, 2);
					int col1 = UnityEngine.Random.Range(1, 4);
					int col2 = UnityEngine.Random.Range(1, 4);

					// Two different icons are needed so that the two full rows in this layout
					// differ from each other.
					while (col1 == col2)
					{
						col2 = UnityEngine.Random.Range(1, 4);
					}

					for (int i = 0; i < area2_sprite.Length; i += 3)
					{
						int rowIndex = i / 3;

						if (rowIndex == row2)
						{
							int rndIndex1 = UnityEngine.Random.Range(1, 4);
							int rndIndex2 = UnityEngine.Random.Range(1, 4);
							int rndIndex3 = UnityEngine.Random.Range(1, 4);


							// The row at row2 is forced to be mixed. The other two rows become
							// full rows and both win.
							while (rndIndex1 == rndIndex2 && rndIndex2 == rndIndex3)
							{
								rndIndex3 = UnityEngine.Random.Range(1, 4);
							}


							area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex1);
							area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex2);
							area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex3);
						}
						else
						{
							// 非 win row

							if (col1 != 0)
							{
								area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", col1);
								area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", col1);
								area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", col1);

								col1 = 0;
							}
							else
							{
								area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", col2);
								area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", col2);
								area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", col2);
							}
						}
					}

					for (int i = 0; i < area2_label_prize.Length; i++)
					{
						if (i != row2)
						{
							// The two full rows share the prize: each label shows win_money / 2,
							// so 1000 shows as 500 on each.
							area2_label_prize[i].text = GMethod.conversionCash(area.win_money / 2);
							area2_win[i] = true;
						}
						else
						{
							int rndIndex1 = UnityEngine.Random.Range(0, _content_count);
							int rateIndex = UnityEngine.Random.Range(0, 4);
							double prize = _contents[rndIndex1] / rateAry[rateIndex];
							area2_label_prize[i].text = GMethod.conversionCash(prize);
						}
					}
					break;

				case 3:
					// 完全配對中獎

					int[] array = new int[3] { 1, 2, 3 };
					// The shuffle gives each row its own icon, so all three rows are full lines of
					// different icons.
					UJ_ScriptTool.Shuffle(array);

					// The shares {1, 2, 2} add up to 5, so the labels sum back to win_money when
					// it divides evenly. For example, 500 gives 100, 200 and 200 in shuffled row
					// order.
					double prize2 = area.win_money / 5;
					int[] prizeRow = new int[] { 1, 2, 2 };
					UJ_ScriptTool.Shuffle(prizeRow);

					for (int i = 0; i < 9; i += 3)
					{
						int row3 = i / 3;
						area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", array[row3]);
						area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", array[row3]);
						area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", array[row3]);
					}

					for (int i = 0; i < 3; i++)
					{
						area2_label_prize[i].text = GMethod.conversionCash(prize2 * prizeRow[i]);
						area2_win[i] = true;
					}

					break;
			}
		}
		else
		{
			// Each row gets three icons that are not all equal, so no row forms a line and every
			// area-2 mark stays off.
			for (int i = 0; i < 9; i += 3)
			{
				int rndIndex1 = UnityEngine.Random.Range(1, 4);
				int rndIndex2 = UnityEngine.Random.Range(1, 4);
				int rndIndex3 = UnityEngine.Random.Range(1, 4);

				while (rndIndex1 == rndIndex2 && rndIndex2 == rndIndex3)
				{
					rndIndex3 = UnityEngine.Random.Range(1, 4);
				}

				area2_sprite[i].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex1);
				area2_sprite[i + 1].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex2);
				area2_sprite[i + 2].spriteName = string.Format("Scratch_sc_12_4_{0}", rndIndex3);
			}

			for (int i = 0; i < 3; i++)
			{
				int rndIndex = UnityEngine.Random.Range(0, _content_count);
				int rateIndex = UnityEngine.Random.Range(0, 4);
				double prize = _contents[rndIndex] / rateAry[rateIndex];
				area2_label_prize[i].text = GMethod.conversionCash(prize);
			}
		}
	}

	/// <summary>
	/// Draws the area-0 grid from a 0/1 pattern of nine cells. On a win, the cells whose area0_win
	/// flag is set carry the same icon, and the prize label is flagged as won.
	/// </summary>
	void TicTacToe(ScratchAreaInfo area)
	{
        if (area.win_money != 0)
        {
            area0_label_prize[0].text = GMethod.conversionCash(area.win_money);
            area0_label_win[0] = true;

            // Range(1, 9) gives cases 1..8. These cover the three rows (1-3), the three columns
            // (4-6) and the two diagonals (7-8), with the winning line at the indices set true
            // below.
            int rndIndex = UnityEngine.Random.Range(1, 9);
            // Picks which of the two icons forms the winning line, by swapping the icon roles in
            // changeIndexToIcon.
            int iconIndex = UnityEngine.Random.Range(0, 2);

            switch (rndIndex)
            {
                case 1:
                    int[] index1 = new int[9] { 1, 1, 1, 0, 0, 1, 1, 0, 0 };
                    changeIndexToIcon(index1, iconIndex);
                    area0_win[0] = true;
                    area0_win[1] = true;
                    area0_win[2] = true;
                    area0_win[3] = false;
                    area0_win[4] = false;
                    area0_win[5] = false;
                    area0_win[6] = false;
                    area0_win[7] = false;
                    area0_win[8] = false;
                    break;

                case 2:
                    int[] index2 = new int[9] { 0, 1, 0, 1, 1, 1, 0, 0, 1 };
                    changeIndexToIcon(index2, iconIndex);
                    area0_win[0] = false;
                    area0_win[1] = false;
                    area0_win[2] = false;
                    area0_win[3] = true;
                    area0_win[4] = true;
                    area0_win[5] = true;
                    area0_win[6] = false;
                    area0_win[7] = false;
                    area0_win[8] = false;
                    break;

                case 3:
                    int[] index3 = new int[9] { 0, 1, 0, 0, 0, 1, 1, 1, 1 };
                    changeIndexToIcon(index3, iconIndex);
                    area0_win[0] = false;
                    area0_win[1] = false;
                    area0_win[2] = false;
                    area0_win[3] = false;
                    area0_win[4] = false;
                    area0_win[5] = false;
                    area0_win[6] = true;
                    area0_win[7] = true;
                    area0_win[8] = true;
                    break;

                case 4:
                    int[] index4 = new int[9] { 1, 0, 0, 1, 0, 1, 1, 1, 0 };
                    changeIndexToIcon(index4, iconIndex);
                    area0_win[0] = true;
                    area0_win[1] = false;
                    area0_win[2] = false;
                    area0_win[3] = true;
                    area0_win[4] = false;
                    area0_win[5] = false;
                    area0_win[6] = true;
                    area0_win[7] = false;
                    area0_win[8] = false;
                    break;

                case 5:
                    int[] index5 = new int[9] { 0, 1, 1, 1, 1, 0, 0, 1, 0 };
                    changeIndexToIcon(index5, iconIndex);
                    area0_win[0] = false;
                    area0_win[1] = true;
                    area0_win[2] = false;
                    area0_win[3] = false;
                    area0_win[4] = true;
                    area0_win[5] = false;
                    area0_win[6] = false;
                    area0_win[7] = true;
                    area0_win[8] = false;
                    break;

                case 6:
                    int[] index6 = new int[9] { 0, 0, 1, 1, 0, 1, 0, 1, 1 };
                    changeIndexToIcon(index6, iconIndex);
                    area0_win[0] = false;
                    area0_win[1] = false;
                    area0_win[2] = true;
                    area0_win[3] = false;
                    area0_win[4] = false;
                    area0_win[5] = true;
                    area0_win[6] = false;
                    area0_win[7] = false;
                    area0_win[8] = true;
                    break;

                case 7:
                    int[] index7 = new int[9] { 1, 0, 1, 0, 1, 1, 1, 0, 0 };
                    changeIndexToIcon(index7, iconIndex);
                    area0_win[0] = false;
                    area0_win[1] = false;
                    area0_win[2] = true;
                    area0_win[3] = false;
                    area0_win[4] = true;
                    area0_win[5] = false;
                    area0_win[6] = true;
                    area0_win[7] = false;
                    area0_win[8] = false;
                    break;

                case 8:
                    int[] index8 = new int[9] { 1, 0, 0, 0, 1, 0, 0, 1, 1 };
                    changeIndexToIcon(index8, iconIndex);
                    area0_win[0] = true;
                    area0_win[1] = false;
                    area0_win[2] = false;
                    area0_win[3] = false;
                    area0_win[4] = true;
                    area0_win[5] = false;
                    area0_win[6] = false;
                    area0_win[7] = false;
                    area0_win[8] = true;
                    break;
            }
        }
        else
        {
            // A losing grid still shows a prize label, drawn from _contents; after ZeroFilter that
            // value is not zero while _contents holds any positive entry.
            int rndIndex1 = UnityEngine.Random.Range(0, _content_count);
            double prize = _contents[rndIndex1];
            area0_label_prize[0].text = GMethod.conversionCash(prize);
            area0_label_win[0] = false;

            int rndIndex = UnityEngine.Random.Range(1, 4);
            // Range(0, 1) can only return 0, so losing grids always use the same icon order.
            int iconIndex = UnityEngine.Random.Range(0, 1);

            switch (rndIndex)
            {
                case 1:
                    // Each of the three losing patterns has no row, column or diagonal with three
                    // equal values.
                    int[] index1 = new int[9] { 1, 0, 1, 1, 1, 0, 0, 1, 0 };
                    changeIndexToIcon(index1, iconIndex);
                    break;

                case 2:
                    int[] index2 = new int[9] { 1, 1, 0, 0, 0, 1, 1, 0, 1 };
                    changeIndexToIcon(index2, iconIndex);
                    break;

                case 3:
                    int[] index3 = new int[9] { 1, 0, 1, 0, 0, 1, 1, 1, 0 };
                    changeIndexToIcon(index3, iconIndex);
                    break;
            }

            area0_win[0] = false;
            area0_win[1] = false;
            area0_win[2] = false;
            area0_win[3] = false;
            area0_win[4] = false;
            area0_win[5] = false;
            area0_win[6] = false;
            area0_win[7] = false;
            area0_win[8] = false;
        }
	}

    /// <summary>
    /// Maps pattern values to sprites: 1 takes iconName1 and 0 takes iconName2, and icon_index 1
    /// swaps the two names. Values other than 0 and 1 leave that cell's sprite unchanged.
    /// </summary>
    void changeIndexToIcon(int[] index_tmp, int icon_index)
    {
        string iconName1 = string.Empty;
        string iconName2 = string.Empty;

        switch (icon_index)
        {
            case 0:
                iconName1 = "Scratch_sc_12_3_1";
                iconName2 = "Scratch_sc_12_3_2";
                break;

            case 1:
                iconName1 = "Scratch_sc_12_3_2";
                iconName2 = "Scratch_sc_12_3_1";
                break;
        }

        for (int i = 0; i < index_tmp.Length; i++)
        {
            if (index_tmp[i] == 0)
            {
                area0_sprite[i].spriteName = iconName2;
            }
            else if (index_tmp[i] == 1)
            {
                area0_sprite[i].spriteName = iconName1;
            }
        }
    }

	/// <summary>
	/// Builds a copy of _contents with every zero replaced by the first positive entry. For
	/// example, {0, 50, 100} becomes {50, 50, 100}. If no entry is positive, zeros stay zero, and
	/// negative entries are kept as they are.
	/// </summary>
	private void ZeroFilter()
	{
		double[] tempAry = new double[_contents.Length];

		double tempValue = 0.0;

		for (int i = 0; i < _contents.Length; i++)
		{
			if (_contents[i] > 0)
			{
				tempValue = _contents[i];
				break;
			}
		}

		for (int i = 0; i < _contents.Length; i++)
		{
			if (_contents[i] == 0)
			{
				tempAry[i] = tempValue;
			}
			else
			{
				tempAry[i] = _contents[i];
			}
		}
		// Swaps in a new array instead of editing in place, so the array passed to init or
		// setContents is not changed here.
		_contents = tempAry;
	}

	/// <summary>
	/// Assigning new contents reruns ZeroFilter, so values set after init follow the same no-zero
	/// rule.
	/// </summary>
	public override double[] setContents
	{
		set
		{
			_contents = value;
            ZeroFilter();
		}
	}
}
