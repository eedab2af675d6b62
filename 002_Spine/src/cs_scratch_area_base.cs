/*
 * Base controller for one scratch card's play areas, where each area is a list of display objects
 * filled with generated results and later marked as winning. The expected call order is init
 * (caches the card, plate template and prize contents, and hides one reward label per area), then
 * bindGameobject (copies the area records and builds their objects), then one of the
 * setScratchAreaPrize overloads, then createCard. createCard fills each area's resultList through
 * the overridable setAreaResult, shuffles it and pushes it into the objects, and sends any
 * accumulated layout log. showWinMark and showWinMoney reveal outcomes, and clear resets the
 * objects and results so the same objects can be reused for the next card.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class cs_scratch_area_base : MonoBehaviour
{
	protected GameObject _root;
	protected GameObject _plateBase;

	/// <summary>
	/// Prize values that subclasses draw from when generating results; _content_count is stored
	/// separately and is what bounds the random picks.
	/// </summary>
	protected double[] _contents;
	protected int _content_count;
	protected int _areaNum;

	protected List<ScratchAreaInfo> _areaList = new List<ScratchAreaInfo>();
	/// <summary>
	/// Reward labels, one per area, indexed in step with _areaList, so area i shows its total on
	/// _winResult[i].
	/// </summary>
	protected List<GameObject> _winResult = new List<GameObject>();
	protected Dictionary<int, GameObject> _areaObjDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Text built during result generation; createCard sends it only when it is non-empty, and
	/// clear empties it for the next card.
	/// </summary>
	protected string _strLog = string.Empty;

	public virtual double[] setContents { set { _contents = value; } }

	/// <summary>
	/// Finds reward_anchor/lab_area1 to lab_area{areaNum} under the card root and hides each one,
	/// so the card must contain one such label per area or Find returns null and .gameObject
	/// throws.
	/// </summary>
	public virtual void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum)
	{
		_root = card_root;
		_plateBase = plate;

		_contents = contents;
		_content_count = contentsNum;
		_areaNum = areaNum;

		for (int i = 0; i < areaNum; i++)
		{
			GameObject win_result = _root.transform.Find("reward_anchor/lab_area" + (i + 1)).gameObject;
			win_result.SetActive(false);
			_winResult.Add(win_result);
		}
	}


	//遊戲版面初始化，先跟盤面拿設定
	public void bindGameobject(List<ScratchAreaInfo> areaList)
	{
		// Keeps its own copy of the list, then builds objects for the first _areaNum entries, so
		// areaList must hold at least that many areas.
		for (int i = 0; i < areaList.Count; i++)
		{
			_areaList.Add(areaList[i]);
		}

		createAreaObject(_areaNum);
	}


	/// <summary>
	/// Writes only into the first area entry; a target_num of 0 leaves the existing target
	/// unchanged.
	/// </summary>
	public void setScratchAreaPrize(int win_type, double win_money, int target_num = 0)
	{
		ScratchAreaInfo area = _areaList[0];
		area.win_type = win_type;
		area.win_money = win_money;
		if (target_num != 0)
			area.target_num = target_num;
	}


	/// <summary>
	/// Expects one amount per area, in _areaList order; a shorter array throws when indexed.
	/// </summary>
	public void setScratchAreaPrize(double[] win_money)
	{
		for (int i = 0; i < _areaList.Count; i++)
		{
			ScratchAreaInfo area = _areaList[i];
			area.win_money = win_money[i];
		}
	}


	public void setScratchAreaPrize(int[] win_type, double[] win_money)
	{
		// On a length mismatch it logs and returns before touching any area, so prizes are never
		// half-applied.
		if (_areaList.Count != win_type.Length
			|| _areaList.Count != win_money.Length)
		{
			Debug.LogError("setScratchAreaPrize error, 資料數量對不起來");
			return;
		}

		for (int i = 0; i < _areaList.Count; i++)
		{
			ScratchAreaInfo area = _areaList[i];
			area.win_type = win_type[i];
			area.win_money = win_money[i];
		}
	}


	//產生卡片
	public void createCard()
	{
		// Results are generated and shuffled before setAreaContent reads resultList[i] for each
		// object, so this order cannot be swapped; doSomething then runs as a subclass hook.
		createAreaInfo(_areaNum);
		setAreaContent(_areaNum);
		doSomething();

		// The log is only sent when generation wrote something; in debug builds it is also
		// printed.
		if (_strLog != string.Empty)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("log = " + _strLog);
			}

			cs_scratch_main.getInstance.sendScratchLayoutLog(_strLog);
		}
	}

	/// <summary>
	/// The symbol argument is ignored here and only matters to subclasses that override this.
	/// </summary>
	public virtual void createCard(int mainSymbol)
	{
		createCard();
	}

	public virtual void setWinTypeAndMoney(int[] winType, double[] winMoney) { }

	//顯示中獎標記
	public virtual void showWinMark()
	{
		// Only areas with a positive prize are scanned, and an object is marked only if
		// checkIsWinSymbol accepts its result; the base version always returns false, so nothing
		// is marked unless a subclass overrides it.
		for (int i = 0; i < _areaList.Count; i++)
		{
			ScratchAreaInfo area = _areaList[i];
			if (area.win_money > 0)
			{
				for (int j = 0; j < area.obj_num; j++)
				{
					double result = area.resultList[j];
					if (checkIsWinSymbol(area, result))
					{
						GameObject obj = area.objList[j];
						obj.transform.Find("win_mark").gameObject.SetActive(true);
					}
				}
			}
		}
	}
	protected virtual bool checkIsWinSymbol(ScratchAreaInfo area, double result)
	{
		return false;
	}

	//顯示總金額
	public virtual void showWinMoney()
	{
		int showNum = 0;
		for (int i = 0; i < _areaList.Count; i++)
		{
			ScratchAreaInfo area = _areaList[i];
			if (area.win_money > 0)
			{
				showNum++;
				// The label is picked by area position, so prize area i always appears on the i-th
				// reward label.
				GameObject label = _winResult[i];
				label.gameObject.SetActive(true);
				label.GetComponent<UILabel>().text = "$" + GMethod.conversionCashPoint(area.win_money, 3, ",");
				// Starts at double size and tweens to normal scale over 0.3 seconds with a back
				// ease, giving a pop-in effect.
				label.transform.localScale = new Vector3(2f, 2f, 2f);

				TweenParms tp = new TweenParms();
				tp.Prop("localScale", Vector3.one);
				tp.Ease(EaseType.EaseInOutBack);
				HOTween.To(label.transform, 0.3f, tp);
			}
		}
	}


	//產生遊戲區object
	protected virtual void createAreaObject(int areaNum)
	{
		// Areas are numbered from 1 in the scene path but positions from 0: area index 0, object 2
		// lives at content_anchor/area1/pos2.
		for (int j = 0; j < areaNum; j++)
		{
			ScratchAreaInfo area = _areaList[j];
			for (int i = 0; i < area.obj_num; i++)
			{
				string path = string.Format("content_anchor/area{0}/pos{1}", j + 1, i);
				GameObject pos = _root.transform.Find(path).gameObject;
				GameObject plate = Object.Instantiate(_plateBase);
				plate.transform.parent = pos.transform;
				plate.transform.localScale = Vector3.one;
				plate.transform.localPosition = Vector3.zero;
				// Each copy starts with its label, image and win mark hidden, so createObject
				// decides which one becomes visible.
				if (GMethod.CheckChildInParent("list_label", plate.transform)) { plate.transform.Find("list_label").gameObject.SetActive(false); }
				if (GMethod.CheckChildInParent("list_img", plate.transform)) { plate.transform.Find("list_img").gameObject.SetActive(false); }
				if (GMethod.CheckChildInParent("win_mark", plate.transform)) { plate.transform.Find("win_mark").gameObject.SetActive(false); }
				area.objList.Add(plate);
			}
		}
	}

	//遊戲區產生_塞資料到object
	protected virtual void setAreaContent(int areaNum)
	{
		// Pairs objList[i] with resultList[i], so resultList must already hold obj_num entries
		// from createAreaInfo.
		for (int j = 0; j < areaNum; j++)
		{
			ScratchAreaInfo area = _areaList[j];
			for (int i = 0; i < area.obj_num; i++)
			{
				area.objList[i].SetActive(true);
				createObject(area, area.objList[i], area.resultList[i], i);
			}
		}
	}

	/// <summary>
	/// 產生遊戲項目
	/// </summary>
	/// <param name="area">區域資料</param>
	/// <param name="obj">遊戲Object</param>
	/// <param name="result">區域展示的類型輸入 </param>
	protected virtual GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
	{
		// Area type 0 shows a money label and type 1 shows a sprite; any other type leaves the
		// object with nothing visible.
		if (area.type == 0)
		{
			obj.transform.Find("list_label").gameObject.SetActive(true);
			// A zero result is written directly as $0 and skips the prize-type lookup.
			if (result == 0)
			{
				obj.transform.Find("list_label").GetComponent<UILabel>().text = "$0";
			}
			else
			{
				obj.transform.Find("list_label").GetComponent<UILabel>().text = "$" + GMethod.conversionCash(result, 1);

				// The prize type comes from the current game data for the current bet; type 11
				// gets bold red, types 1 to 3 get bold blue, and anything else is plain black.
				int prizeType = cs_scratch_main.getInstance.getCurInGameData.getPrizeType(cs_scratch_main.getInstance.getCurBet, result);
				UILabel label = obj.transform.Find("list_label").GetComponent<UILabel>();
				if (prizeType == 11)
				{
					label.fontStyle = FontStyle.Bold;
					label.color = new Color(1f, 0, 0f, 1);
					label.effectStyle = UILabel.Effect.Shadow;
				}
				else if (prizeType == 1 || prizeType == 2 || prizeType == 3)
				{
					label.fontStyle = FontStyle.Bold;
					label.color = Color.blue;
					label.effectStyle = UILabel.Effect.Shadow;
				}
				else
				{
					label.fontStyle = FontStyle.Normal;
					label.color = Color.black;
					label.effectStyle = UILabel.Effect.None;
				}
			}
		}
		else if (area.type == 1)
		{
			obj.transform.Find("list_img").gameObject.SetActive(true);
			// The sprite name is built directly from the result value, so every result value used
			// in an image area needs a matching prize_type_ sprite.
			obj.transform.Find("list_img").GetComponent<UISprite>().spriteName = string.Format("prize_type_{0}", result);
		}
		return obj;
	}


	//建立一些遊戲區初始資訊
	protected void createAreaInfo(int areaNum)
	{

		for (int i = 0; i < areaNum; i++)
		{
			ScratchAreaInfo area = _areaList[i];

			setAreaResult(area);
			// Shuffling after generation scatters the results, so their position on the card does
			// not follow generation order.
			randomShuffleArray(area.resultList);
		}
	}

	/// <summary>
	/// Empty hook that createCard calls after content is placed.
	/// </summary>
	protected virtual void doSomething()
	{

	}

	/// <summary>
	/// Every card type must override this; the base version only logs an error and leaves
	/// resultList empty.
	/// </summary>
	protected virtual void setAreaResult(ScratchAreaInfo area)
	{
		Debug.LogError("setAreaResult");
	}

	//設定區域亂數內容
	protected virtual void setRandomResult(ScratchAreaInfo area)
	{

	}

	//打亂陣列
	protected void randomShuffleArray<T>(List<T> list)
	{
		// Performs length swaps between two random positions; an empty list does nothing, and a
		// pick where both indexes match leaves the list unchanged.
		int length = list.Count;
		for (int i = 0; i < length; ++i)
		{
			int index1 = Random.Range(0, length);
			int index2 = Random.Range(0, length);

			T temp = list[index1];
			list[index1] = list[index2];
			list[index2] = temp;
		}
	}

	/// <summary>
	/// Hides the objects rather than destroying them, so the next createCard reuses the same
	/// objects; it indexes _winResult by area, so there must be a label for every area.
	/// </summary>
	public virtual void clear()
	{
		_strLog = string.Empty;
		for (int i = 0; i < _areaList.Count; i++)
		{
			ScratchAreaInfo area = _areaList[i];
			for (int j = 0; j < area.objList.Count; j++)
			{
				GameObject obj = area.objList[j];
				if (GMethod.CheckChildInParent("win_mark", obj.transform)) { obj.transform.Find("win_mark").gameObject.SetActive(false); }
				obj.SetActive(false);
			}
			// Results must be emptied because generation appends to resultList.
			_areaList[i].resultList.Clear();
			_winResult[i].SetActive(false);
		}
	}

	public virtual void callNextScratch()
	{
	}

	/// <summary>
	/// Resets the card, then drops the area records; bindGameobject must run again before another
	/// card can be made.
	/// </summary>
	public void destroy()
	{
		clear();
		_areaList.Clear();
	}
}
