/*
 * Builds and runs one scratch card. init finds the node for the layout, adds a cs_scratch_base to
 * it and initializes it. initPrizeAndBase adds the area component for the play type in the card's
 * XML data, initializes it, and binds one ScratchAreaInfo per area to it. createNewCard turns a
 * result's prize types into amounts through the in-game prize table, spreads them over the areas
 * and passes them to that component before createCard. Later calls use fields set by earlier ones,
 * so the order is init, initPrizeAndBase, then createNewCard. The static tables at the end supply
 * per-area object counts and lucky-symbol targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_scratch_ctrl : MonoBehaviour
{
	#region 制式變數區域
	/// <summary>
	/// 全部刮刮卡行為
	/// </summary>
    private cs_scratch_area_base _areaBase = null;

	/// <summary>
	/// 刮刮樂的刮卡共用行為
	/// </summary>
	private cs_scratch_base _cs_scratch_base = null;
	/// <summary>
	/// Exposes the surface component created by init, so other code can attach its callbacks.
	/// </summary>
	public cs_scratch_base getScratchBase{
		get{return _cs_scratch_base;}
	}

	/// <summary>
	/// 存放一張刮刮卡
	/// </summary>
	private GameObject _plate;

	/// <summary>
	/// 制式刮卡物件
	/// </summary>
	private GameObject _card;

	/// <summary>
	/// 結果內容
	/// </summary>
    private double[] contents = null;

	/// <summary>
	/// 各個區域刮刮卡行為存放容器
	/// </summary>
	private List<ScratchAreaInfo> _areaList = new List<ScratchAreaInfo>();

	/// <summary>
	/// 這個刮刮樂本身xml設定
	/// </summary>
    private cs_scratch_data_xml _cs_scratch_data_xml = null;

	/// <summary>
	/// 每個刮刮樂目前遊戲邏輯下的獎金表
	/// </summary>
    private scratchInGameData _scratchInGameData = null;
	#endregion
	
	#region 初始化
	/// <summary>
	/// layoutType picks the node path for layouts 0, 1 and 2; the same value is passed on to the
	/// surface for its card choice.
	/// </summary>
	public void init(int scratch_id, GameObject plate, int layoutType)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("刮刮樂 init");
		}

		//--取的刮刮樂設定xml
		_cs_scratch_data_xml = cs_xml_data.getInstance.getScratchData(scratch_id);

		//--取得這個刮刮樂遊戲邏輯獎金表
		_scratchInGameData = cs_main.getInstance.getCsScratch.getScratchInGameData;

		_plate = plate;

		string caseString = string.Empty;
		switch (layoutType) {
		case 0:
			{
				caseString = "type_normal/scratch_anchor/scratch";
				break;
			}
		case 1:
			{
				caseString = "type_tournament/scratch_anchor/scratch";
				break;
			}
		case 2:
			{
				caseString = "type_full/scratch_anchor/scratch";
				break;
			}
		}

		GameObject go = gameObject.transform.Find (caseString).gameObject;
		// LayOutType and UseMultiLang are set before Init because Init reads both.
		go.AddComponent<cs_scratch_base> ();
		_cs_scratch_base = go.GetComponent<cs_scratch_base> ();
		_cs_scratch_base.LayOutType = layoutType;
		// Only card id 11 enables the alternate language card.
		if (scratch_id == 11) {
			_cs_scratch_base.UseMultiLang = true;
		}
		_cs_scratch_base.Init ();

		// The area component in initPrizeAndBase is added to this same node.
		_card = go;
	}

	/// <summary>
	/// Needs init first for the XML data and _card. Pairing gets 1 area, Multiplier, Baseball and
	/// SportsGala get 3, and Comolex gets 4; the other types take the count from the XML.
	/// </summary>
	public void initPrizeAndBase(int prizeNum, double[] prizes)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("刮刮樂 initPrize");
		}
		switch (_cs_scratch_data_xml.getPlayType) {
		case (int)E_ScratchPlayType.MatchAndWin:	//--刮中有獎
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_match_win> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_base> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, _cs_scratch_data_xml.getAreaNum, prizes, prizeNum);
			}
			break;
		// Lucky symbol gets its target table and symbol count instead of the prizes, so prizes and
		// prizeNum are not used here.
		case (int)E_ScratchPlayType.LuckySymbol:	//--開心大吉
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_lucky_symbol> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_base> ();
				//--取得福袋數量
				int luckysymbolNum = cs_xml_data.getInstance.getLuckySymbolNum(_cs_scratch_data_xml.getId);
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, _cs_scratch_data_xml.getAreaNum, DefScratchLuckySymbol.target_num, luckysymbolNum);
			}
			break;
		case (int)E_ScratchPlayType.LargeNumberWins:	//--大數勝利
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_larger_number_wins> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_larger_number_wins> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, _cs_scratch_data_xml.getAreaNum, prizes, prizeNum);
			}
			break;
		case (int)E_ScratchPlayType.Pairing:	//--對牌摸彩
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_mahjong> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_mahjong> ();
				//--初始化刮法(種類)各個區域設定，麻將刮法只有一個刮卡區域
				_areaBase.init (_card, _plate, 1, prizes, prizeNum);
			}
			break;
		case (int)E_ScratchPlayType.Multiplier:	//--幸運媽祖
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_mazu> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_mazu> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, 3, prizes, prizeNum);
			}
			break;
		case (int)E_ScratchPlayType.Comolex:	//--百萬富翁
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_million> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_million> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, 4, prizes, prizeNum);
			}
			break;
		case (int)E_ScratchPlayType.Baseball:	//--全國棒球總冠軍賽
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_baseball> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_baseball> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, 3, prizes, prizeNum);
			}
			break;
		case (int)E_ScratchPlayType.PokerKing:	//--撲克之王
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_poker_king> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_poker_king> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, _cs_scratch_data_xml.getAreaNum, prizes, prizeNum);
			}
			break;
		case (int)E_ScratchPlayType.SportsGala:	//--運動紀
			{
				//--加入這個種類的刮法行為腳本
				_card.AddComponent<cs_scratch_area_sports_gala> ();
				//--取得這個刮法的刮卡行為物件
				_areaBase = _card.GetComponent<cs_scratch_area_sports_gala> ();
				//--初始化刮法(種類)各個區域設定
				_areaBase.init (_card, _plate, 3, prizes, prizeNum);
			}
			break;
		default:
			break;
		}

		//--?建立各個刮刮樂內容
		createScratchAreaInfo ();
	}
	#endregion

	#region 擷取這張刮刮卡的每個區域物件設定
	/// <summary>
	/// Loops over the area count in the XML data. Each type sets its own obj_num and target_num;
	/// fields a type does not set keep their defaults.
	/// </summary>
	private void createScratchAreaInfo()
	{
		for(int i = 0; i < _cs_scratch_data_xml.getAreaNum; ++i)
		{
			ScratchAreaInfo item = new ScratchAreaInfo ();
			item.id = i;
			item.type = _cs_scratch_data_xml.getAreaObjType;
			switch(_cs_scratch_data_xml.getPlayType)
			{
			case (int)E_ScratchPlayType.MatchAndWin:	//--刮中有獎
				// Reads the three-entry tables by area index, so area 0 gets 1 object and target
				// 1, and area 2 gets 6 and 3.
				item.obj_num = DefScratchMatchAndWin3Area.obj_num [i];
				item.target_num = DefScratchMatchAndWin3Area.target_num [i];
				break;
			case (int)E_ScratchPlayType.LuckySymbol:	//--開心大吉
				item.obj_num = DefScratchLuckySymbol.obj_num;
				break;
			case (int)E_ScratchPlayType.LargeNumberWins:	//--大數勝利
				item.obj_num = 1;
				item.target_num = 1;
				break;
			case (int)E_ScratchPlayType.Pairing:	//--對牌摸彩
				// Only area 0 is added for pairing, which matches the single area passed to init.
				if(i > 0)
				{
					continue;
				}
				item.obj_num = 9;
				break;
			case (int)E_ScratchPlayType.Multiplier:	//--幸運媽祖
				item.obj_num = 3;
				break;
			case (int)E_ScratchPlayType.Comolex:	//--百萬富翁
				item.obj_num = 4;
				break;
			case (int)E_ScratchPlayType.Baseball:	//--全國棒球總冠軍賽
				// Areas 0, 1 and 2 hold 6, 1 and 3 objects; any higher area keeps the default.
				if(i == 0)
				{
					item.obj_num = 6;
				}else if(i == 1)
				{
					item.obj_num = 1;
				}else if(i == 2)
				{
					item.obj_num = 3;
				}
				break;
			case (int)E_ScratchPlayType.PokerKing:	//--撲克之王
				item.obj_num = 1;
				break;
			case (int)E_ScratchPlayType.SportsGala:	//--運動紀
				item.obj_num = 3;
				break;
			default:
				break;
			}

			//--新增到容器裡面
			_areaList.Add(item);
		}
		
		//--將建立好的容器綁到這個類別裡面
		_areaBase.bindGameobject (_areaList);
	}
	#endregion
	
	#region 更新刮刮卡獎金
	/// <summary>
	/// 設定獎金內容
	/// </summary>
	/// <param name="prizes">獎項數值</param>
	public void updatePirzeContent(double[] prizes)
	{
		// Lucky-symbol areas use symbol counts rather than prize amounts, so that type ignores new
		// amounts.
		if(_cs_scratch_data_xml.getPlayType != (int)E_ScratchPlayType.LuckySymbol)
		{
			_areaBase.setContents = prizes;
		}
	}
	#endregion

	#region 重置刮刮樂
	/// <summary>
	/// 還原刮刮卡物件本身的狀態與設定
	/// </summary>
	public void resetCard()
	{
		//--還原這個格子的刮刮卡資料
		if(_areaBase != null)
		{
			// Clears the area state first, then resets the surface. The area list is refilled only
			// by initPrizeAndBase.
			_areaBase.clear();
		}

		//--還原這個刮刮樂本身的內容資訊
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.reset();
		}
		
		//--?清除掉這個格子的刮刮樂內容資訊
		//当容器对象存在
		if (_areaList != null) {
			_areaList.Clear ();
		}
	}
	#endregion

	#region 下一個刮刮樂
	/// <summary>
	/// 下一個刮刮樂
	/// </summary>
	public void callNextScratch()
	{
		_areaBase.callNextScratch();
	}
	#endregion
	
	#region 建立新的一張刮刮卡
	/// <summary>
	/// 建立新的一張刮刮卡
	/// </summary>
	/// <param name="resultData">抓取到下注的金額</param>
	public void createNewCard(scratchResultData resultData)
	{
		// Baseball, PokerKing and SportsGala share the large-number path, which also sets a prize
		// type for each area.
		switch(_cs_scratch_data_xml.getPlayType)
		{
		case (int)E_ScratchPlayType.MatchAndWin:	//--刮中有獎
			createNewCard_MatchWin(resultData);
			break;
		case (int)E_ScratchPlayType.LuckySymbol:	//--開心大吉
			createNewCard_LuckySymbol(resultData);
			break;
		case (int)E_ScratchPlayType.LargeNumberWins:	//--大數勝利
			createNewCard_LargeNumWins(resultData);
			break;
		case (int)E_ScratchPlayType.Pairing:	//--對牌摸彩
			createNewCard_Pairing(resultData);
			break;
		case (int)E_ScratchPlayType.Multiplier:	//--幸運媽祖
			createNewCard_Multiplier(resultData);
			break;
		case (int)E_ScratchPlayType.Comolex:	//--百萬富翁
			createNewCard_Comolex(resultData);
			break;
		case (int)E_ScratchPlayType.Baseball:	//--全國棒球總冠軍賽
		case (int)E_ScratchPlayType.PokerKing:	//--撲克之王
		case (int)E_ScratchPlayType.SportsGala:	//--運動紀
			createNewCard_LargeNumWins(resultData);
			break;
		default:
			break;
		}
	}
	#endregion
	
	#region 建立刮刮樂牌組 createNewCard_XXX
	private void createNewCard_MatchWin(scratchResultData resultData)
	{
		int areaNum = _cs_scratch_data_xml.getAreaNum;
		// Arrays are sized by the result's prize count, which can differ from the area count;
		// randomWinValue then fits them to the areas.
		int[] reward_types = new int[resultData.totalPrize];
		double[] win_moneys = new double[resultData.totalPrize];
		//--取得各個獎項的資訊與目前的投注需要中獎金額
		for(int i = 0; i < resultData.totalPrize; i++)
		{
			reward_types[i] = resultData.prizeType[i];
			win_moneys[i] = _scratchInGameData.getPrize (resultData.bet, reward_types[i]);
		}
		
		//--?為確保區域數量為目前該有的區域就可以再打亂區塊列表的順序，進行重組
		win_moneys = randomWinValue(areaNum, win_moneys);
		
		//--?建立要處理的遊戲區塊設定
		_areaBase.setScratchAreaPrize(win_moneys);

		//--開始制式建立刮刮卡
		_areaBase.createCard();
	}

	/// <summary>
	/// Uses only the first prize type. With no prize, type 0 gives target 0; type 3 gives 7
	/// symbols.
	/// </summary>
	private void createNewCard_LuckySymbol(scratchResultData resultData)
	{
		int prizeType = 0;
		int prizeNum = 0;

		//--因為開心大吉只會讀出一個局玩法所以type為首個
		if(resultData.totalPrize != 0)
		{
			prizeType = resultData.prizeType[0];
			prizeNum = DefScratchLuckySymbol.getTargetNum(prizeType);
		}
		//--?建立要處理的遊戲區塊設定
		_areaBase.setScratchAreaPrize(prizeType, _scratchInGameData.getPrize (resultData.bet, prizeType), prizeNum);
		
		//--隨機福袋數量
		int luckysymbolNum = cs_xml_data.getInstance.getLuckySymbolNum(_cs_scratch_data_xml.getId);
		// The integer Range excludes its upper bound, so order falls in 1..luckysymbolNum; with 5
		// symbols that is 1 to 5.
		int order = UnityEngine.Random.Range(1, luckysymbolNum + 1);
		//--開始制式建立刮刮卡
		_areaBase.createCard (order);
	}

	/// <summary>
	/// After the shuffle, each area's amount is mapped back to a prize type, so types follow their
	/// amounts to their new areas.
	/// </summary>
	private void createNewCard_LargeNumWins(scratchResultData resultData)
	{
		int areaNum = _cs_scratch_data_xml.getAreaNum;
		int[] reward_types = new int[resultData.totalPrize];
		double[] win_moneys = new double[resultData.totalPrize];
		//--取得各個獎項的資訊與目前的投注需要中獎金額
		for(int i = 0; i < resultData.totalPrize; i++)
		{
			reward_types[i] = resultData.prizeType[i];
			win_moneys[i] = _scratchInGameData.getPrize (resultData.bet, reward_types[i]);
		}
		
		//--?為確保區域數量為目前該有的區域就可以再打亂區塊列表的順序，進行重組
		win_moneys = randomWinValue(areaNum, win_moneys);
		
		int[] prize_types = new int[areaNum];
		for(int i = 0; i < areaNum; ++i)
		{
			// Padding areas with amount 0 also get a type from this lookup.
			prize_types[i] = cs_scratch_main.getInstance.getCurInGameData.getPrizeType(resultData.bet, win_moneys[i]);
		}
		
		//--?建立要處理的遊戲區塊設定
		_areaBase.setScratchAreaPrize(prize_types, win_moneys);

		//--開始制式建立刮刮卡
		_areaBase.createCard ();
	}

	/// <summary>
	/// Types and amounts go in prize order without padding or shuffling.
	/// </summary>
	private void createNewCard_Pairing(scratchResultData resultData)
	{
		int[] prizeTypes = new int[resultData.totalPrize];
		double[] prizes = new double[resultData.totalPrize];
		//--取得該獎式數量與名稱資訊
		for(int i = 0; i < resultData.totalPrize; ++i)
		{
			prizeTypes[i] = resultData.prizeType[i];
			prizes[i] = _scratchInGameData.getPrize (resultData.bet, prizeTypes[i]);
		}

		//--?建立要處理的遊戲區塊設定
		_areaBase.setWinTypeAndMoney(prizeTypes, prizes);

		//--開始制式建立刮刮卡
		_areaBase.createCard ();
	}

	/// <summary>
	/// Same steps as MatchWin, with one shuffled amount per area.
	/// </summary>
	private void createNewCard_Multiplier(scratchResultData resultData)
	{
		int areaNum = _cs_scratch_data_xml.getAreaNum;
		int[] reward_types = new int[resultData.totalPrize];
		double[] win_moneys = new double[resultData.totalPrize];
		//--取得各個獎項的資訊與目前的投注需要中獎金額
		for(int i = 0; i < resultData.totalPrize; i++)
		{
			reward_types[i] = resultData.prizeType[i];
			win_moneys[i] = _scratchInGameData.getPrize (resultData.bet, reward_types[i]);
		}
		
		//--?為確保區域數量為目前該有的區域就可以再打亂區塊列表的順序，進行重組
		win_moneys = randomWinValue(areaNum, win_moneys);
		
		//--?建立要處理的遊戲區塊設定
		_areaBase.setScratchAreaPrize(win_moneys);
		
		//--開始制式建立刮刮卡
		_areaBase.createCard ();
	}
	
	/// <summary>
	/// Same steps as MatchWin.
	/// </summary>
	private void createNewCard_Comolex(scratchResultData resultData)
	{
		int areaNum = _cs_scratch_data_xml.getAreaNum;
		int[] reward_types = new int[resultData.totalPrize];
		double[] win_moneys = new double[resultData.totalPrize];
		//--取得各個獎項的資訊與目前的投注需要中獎金額
		for(int i = 0; i < resultData.totalPrize; i++)
		{
			reward_types[i] = resultData.prizeType[i];
			win_moneys[i] = _scratchInGameData.getPrize (resultData.bet, reward_types[i]);
		}
		
		//--?為確保區域數量為目前該有的區域就可以再打亂區塊列表的順序，進行重組
		win_moneys = randomWinValue(areaNum, win_moneys);
		
		//--?建立要處理的遊戲區塊設定
		_areaBase.setScratchAreaPrize(win_moneys);
		
		//--開始制式建立刮刮卡
		_areaBase.createCard ();
	}
	#endregion
	
	#region 開始自動刮卡
	/// <summary>
	/// Does nothing if destroy has already dropped the surface.
	/// </summary>
	public void callAutoScratchAnim()
	{
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.callAutoScratchAnim();
		}
	}
	#endregion

	#region 停止自動刮卡
	public void callStopAutoScratchAnim()
	{
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.callStopAutoScrathAnim();
		}
	}
	#endregion

	#region 檢查獎項 callCheckPrize
	/// <summary>
	/// 檢查獎項
	/// </summary>
	public void callCheckPrize()
	{
		// Hides the scratch layer so the whole card shows, then marks the winning areas and shows
		// the amounts after a delay.
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base._mainTexture.SetActive(false);
		}

		//--將獎項標記打開
		_areaBase.showWinMark ();

		//--開始顯示金額特效
		StartCoroutine ("showWinMoney");
	}

	/// <summary>
	/// The amounts appear 0.5 seconds after the win marks.
	/// </summary>
	IEnumerator showWinMoney()
	{
		yield return new WaitForSeconds (0.5f);
		//--顯示獎金
		_areaBase.showWinMoney ();
	}
	#endregion

	#region 刮刮樂函式destory
	/// <summary>
	/// Resets and drops the surface, clears the area list, destroys the area component, and then
	/// destroys the card node with both components on it.
	/// </summary>
	public void destroy()
	{
		//--重置刮刮樂的刮卡機制
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.reset();
			_cs_scratch_base = null;
		}

		//--清除各個設定
		_areaList.Clear ();

		//--清除制式刮卡機制
		if(_areaBase != null)
		{
			_areaBase.destroy();
		}

		//--清除gameobject
		if(_card != null)
		{
			// Destroy happens at the end of the frame, and the surface's OnDestroy then releases
			// its mask texture.
			Destroy(_card);
		}
	}
	#endregion


	#region 遊戲邏輯獎金值
	/// <summary>
	/// 打亂區塊列表的順序，進行重組
	/// </summary>
	/// <returns>亂數亂跳的獎項</returns>
	/// <param name="areaNum">總的區域數量</param>
	/// <param name="win_money">遊戲邏輯回來的獎金值</param>
	private double[] randomWinValue(int areaNum, double[] win_money)
	{
		//--生成獎項數量與設定
		double[] areaWinMoeny = new double[areaNum];
		
		//--跑完整個種類數量
		for(int count = 0; count < areaNum; count++)
		{
			// Areas beyond the prize count get 0, and prizes beyond areaNum are dropped: areaNum 3
			// with {500} becomes {500, 0, 0}.
			double winMoney = 0;
			if(count < win_money.Length)
			{
				winMoney = win_money[count];
			}
			areaWinMoeny[count] = winMoney;
		}
		
		//--再將其每個區域獎項數量打亂排序
		for(int count = 0; count < areaWinMoeny.Length; count++)
		{
			// Each of the areaNum passes swaps two random slots, which may be the same slot; Range
			// excludes its upper bound, so both indexes stay in range.
			int index1 = UnityEngine.Random.Range(0, areaWinMoeny.Length);
			int index2 = UnityEngine.Random.Range(0, areaWinMoeny.Length);
			
			double temp = areaWinMoeny[index1];
			areaWinMoeny[index1] = areaWinMoeny[index2];
			areaWinMoeny[index2] = temp;
		}
		
		//--回傳亂跳的獎項
		return areaWinMoeny;
	}
	#endregion
}

#region 刮法所需定義
//==定義 

// 刮刮卡，玩法種類 1
// --目標物件數 obj_num
// --玩法條件成立標準數 target_num
// --最後獎金標準數 prize_num
//note: prize = 中rewards的分數*倍率

// m1  m2  m3  勝利    獎金
// -----------------------------
// 1   1   1   (m1)   rewards[0] * 1
// 2   2   2   (m2)   rewards[1] * 1
// 3   3   3   (m3)   rewards[2] * 1
// 1   1   低貼機(m1) rewards[0] * 10
// 2   2   低貼機(m2) rewards[1] * 10
// 3   3   低貼機(m3) rewards[2] * 10
// 1   1   3etc(m1)   rewards[0] * 50
// 2   2   3etc(m2)   rewards[1] * 50
// 3   3   3etc(m3)   rewards[2] * 50
// 1   1   8etc(m1)   rewards[0] * 100
// 2   2   8etc(m2)   rewards[1] * 100
// 3   3   8etc(m3)   rewards[2] * 100
class DefScratchMatchAndWin3Area
{
	/// <summary>
	/// 每一個區域物件的數量
	/// </summary>
	public static readonly int[] obj_num = { 1, 5, 6 };

	/// <summary>
	/// 每一個區域的判斷勝負數量
	/// </summary>
	public static readonly int[] target_num = { 1, 2, 3 };
}

// 刮刮卡，玩法種類 2
// --目標物件數 obj_num
// --玩法條件成立標準數 target_num 福袋分數
// --最後獎金標準數 prize_num
//note: 
// 1.一定中1個獎
// 2.prize = 福袋分數 * 1
class DefScratchLuckySymbol
{
	/// <summary>
	/// 每一個區域物件的數量
	/// </summary>
	public const int obj_num = 12;

	/// <summary>
	/// 依照prizeType取得目標結果
	/// </summary>
	/// <returns>目標數字</returns>
	/// <param name="prizeType">型態</param>
	public static int getTargetNum(int prizeType)
	{
		// Prize types with no case, such as 10 or anything above 11, give 0 symbols.
		int res = 0;

		switch (prizeType) {
		case 0:
			{
				res = 0;
			}
			break;
		case 1:
		{
				// Type 1 needs all 12 symbols, type 2 needs 8, and each later type needs one
				// fewer, down to 1 for type 9.
				res = obj_num;
			}
			break;
		case 2:
		{
				res = 8;
			}
			break;
		case 3:
		{
				res = 7;
			}
			break;
		case 4:
		{
				res = 6;
			}
			break;
		case 5:
		{
				res = 5;
			}
			break;
		case 6:
		{
				res = 4;
			}
			break;
		case 7:
		{
				res = 3;
			}
			break;
		case 8:
		{
				res = 2;
			}
			break;
		case 9:
		{
				res = 1;
			}
			break;
		// Type 11 needs 10 symbols.
		case 11:
		{
				res = 10;
			}
			break;
		}

		return res;
	}
	
	/// <summary>
	/// 每一個區域的判斷勝負數量
	/// </summary>
	public static readonly double[] target_num = { 0, 12, 10, 8, 7, 6, 5, 4, 3, 2, 1 };
}
#endregion
