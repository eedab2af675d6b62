using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player menu of five card poker: start/deal, bet, auto play, play style (AI), gamble and pay
/// table buttons, the win and peek counters, the hint of each game state, and the marks laid over
/// the five cards (peek, change, hold, light) that the main creates and removes as the round goes.
/// </summary>
public class cs_ngui_5Poker_menu : cs_ngui_base
{
	const int CARD_NUM = 5;
	const string MARK_PATH = "_prefab/ngui/inGame5Poker/";

	GameObject _btn_start;
	GameObject _btn_bet;
	GameObject _btn_auto;
	GameObject _btn_gamble;
	GameObject _btn_paytable;
	GameObject[] _btn_mode;
	UILabel _label_bet;
	UILabel _label_win;
	UILabel _label_peep;
	UILabel _label_auto;
	GameObject _obj_bet_title;
	GameObject _obj_award;
	GameObject[] _obj_state;
	GameObject _obj_marks;

	// Marks over each card, keyed by kind ("peep", "change", "title", "light", "magnifier").
	Dictionary<string, GameObject[]> _marks = new Dictionary<string, GameObject[]>();
	// Where each card lies on screen, learnt from the peek and change marks.
	Transform[] _spots = new Transform[CARD_NUM];

	int _selectMode;
	int _selectAuto;

	public cs_ngui_5Poker_menu() : base(false, false)
	{
		_prefabName = "inGame5Poker/panel_5Poker_menu";
		_pixelPerfect = false;
	}

	/// <summary>Play style (AI) chosen for the next deal.</summary>
	public int SelectMode { get { return _selectMode; } }

	/// <summary>1 while auto play is wanted; sent with each deal.</summary>
	public int SelectAuto { get { return _selectAuto; } set { _selectAuto = value; } }

	public bool getIsAutoIsWant { get { return _selectAuto == 1; } }

	protected override void V_Create()
	{
		_btn_start = bindGameObject("menu_button/button_start");
		_btn_bet = bindGameObject("menu_button/button_bet");
		_btn_auto = bindGameObject("menu_button/button_auto");
		_btn_gamble = bindGameObject("menu_button/button_gamble");
		_btn_paytable = bindGameObject("menu_button/button_paytable");
		_btn_mode = new GameObject[3];
		for (int i = 0; i < _btn_mode.Length; i++)
			_btn_mode[i] = bindGameObject("menu_mode/button_mode_" + i);
		_label_bet = bindLabel("menu_info/label_bet_num");
		_label_win = bindLabel("menu_info/label_win_num");
		_label_peep = bindLabel("menu_info/label_peep_num");
		_label_auto = bindLabel("menu_button/button_auto/label_auto_num");
		_obj_bet_title = bindGameObject("menu_info/object_bet_title");
		_obj_award = bindGameObject("object_award");
		_obj_award.SetActive(false);
		_obj_state = new GameObject[5];
		for (int i = 0; i < _obj_state.Length; i++)
			_obj_state[i] = bindGameObject("menu_state/state_" + i);
		_obj_marks = bindGameObject("object_card_marks");
		foreach (string kind in new[] { "peep", "change", "title", "light", "magnifier" })
			_marks[kind] = new GameObject[CARD_NUM];
		setAIType(0);
		setGambleBtnVis(false);
		setOrder(DefNguiOrder.MARIO_MENU);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		cs_5Poker_main main = cs_5Poker_main.getInstance;
		GameObject go = e.fromGameObj;
		if (go.Equals(_btn_start))
		{
			if (main.IsPrecess) setStartBtnAniEnable(false);
			main.cmdPressGameState();
		}
		else if (go.Equals(_btn_bet))
			main.upBetNumber();
		else if (go.Equals(_btn_gamble))
		{
			setGambleBtnVis(false);
			cs_net_sender_5Poker.getInstance.sendGambleOpen();
		}
		else if (go.Equals(_btn_paytable))
			main.showPaytable();
		else if (go.Equals(_btn_auto))
			switchAuto();
		else
		{
			for (int i = 0; i < _btn_mode.Length; i++)
				if (go.Equals(_btn_mode[i]))
					setAIType(i);
			// A tap on a card mark acts on that card.
			for (int i = 0; i < CARD_NUM; i++)
				if (go.Equals(_marks["peep"][i]) || go.Equals(_marks["change"][i]) || go.Equals(_marks["title"][i]))
					main.cmdPressCardState(i);
		}
		return true;
	}

	/// <summary>Auto play starts with the VIP allowance of rounds and stops on the next tap.</summary>
	void switchAuto()
	{
		cs_5Poker_control ctrl = cs_main.getInstance.getCs5Poker;
		if (!ctrl.AutoSpinSwitch)
		{
			initAutoSpinCount(true);
			ctrl.AutoSpinSwitch = true;
			ctrl.AutoSpinTimer = 0;
			_selectAuto = 1;
			cs_5Poker_main.getInstance.resetProcess();
		}
		else
		{
			ctrl.AutoSpinSwitch = false;
			ctrl.isAutoSpin = false;
			_selectAuto = 0;
			initAutoSpinCount(false);
		}
	}

	public void initAutoSpinCount(bool start)
	{
		cs_vip_factor_data_xml vip = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
		cs_main.getInstance.getCs5Poker.autoSpinCount = vip.AutoSpinCount;
		setAutoSpinCount(start, vip.AutoSpinCount);
	}

	public void setAutoSpinCount(bool start, int num)
	{
		_label_auto.text = num.ToString();
		_btn_auto.transform.Find("Label").GetComponent<UISprite>().spriteName = start ? "stop" : "auto";
	}

	public void setAIType(int type)
	{
		_selectMode = type;
		for (int i = 0; i < _btn_mode.Length; i++)
			_btn_mode[i].transform.Find("select").gameObject.SetActive(i == type);
	}

	public void setBetNum(int bet)
	{
		_label_bet.text = GMethod.conversionCashPoint(bet);
	}

	public void setWinCoin(double coin)
	{
		setWinCoin(coin, 0.6f);
	}

	public void setWinCoin(double coin, float time)
	{
		_label_win.GetComponent<cs_scroll_value>().PlayScrollValue(coin, time);
	}

	public void resetSelfCoin(int coin)
	{
		_label_win.GetComponent<cs_scroll_value>().InitDisplayValue(coin);
	}

	/// <summary>Peeks left this round.</summary>
	public void changePeepCoin(int peek)
	{
		_label_peep.text = peek.ToString();
	}

	/// <summary>Award banner of a win: the prefab kind of the reward (7 and up, 10 bonus game, 30 bonus end).</summary>
	public void showOtherAward(int type)
	{
		_obj_award.GetComponent<UISprite>().spriteName = "award_" + type;
		_obj_award.SetActive(true);
		UITweener tw = _obj_award.GetComponent<UITweener>();
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	/// <summary>Shows the hint of the current step and hides the award of the last round.</summary>
	public void setStateVisible(cs_5Poker_main.gameState state)
	{
		for (int i = 0; i < _obj_state.Length; i++)
			_obj_state[i].SetActive(i == (int)state);
		if (state == cs_5Poker_main.gameState.BETORSTART)
			_obj_award.SetActive(false);
	}

	public void playBetTitle()
	{
		_obj_bet_title.SetActive(true);
		UITweener tw = _obj_bet_title.GetComponent<UITweener>();
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	public void resetBetTitle()
	{
		_obj_bet_title.SetActive(false);
	}

	public void setStartBtnAniEnable(bool enable)
	{
		_btn_start.transform.Find("Background").GetComponent<UISpriteAnimation>().enabled = enable;
	}

	public void setStartBtnVis(bool show)
	{
		_btn_start.SetActive(show);
	}

	public void setGambleBtnVis(bool show)
	{
		_btn_gamble.SetActive(show);
	}

	public void setPayTableBtnVis(bool show)
	{
		_btn_paytable.SetActive(show);
	}

	public void showGambleBtn()
	{
		setGambleBtnVis(true);
	}

	/// <summary>Collider of auto: off while a round is being played out.</summary>
	public void setAutoBtnColl(bool enable)
	{
		_btn_auto.GetComponent<Collider>().enabled = enable;
	}

	public void setBtnAutoEnable(bool enable)
	{
		_btn_auto.GetComponent<UIButton>().isEnabled = enable;
	}

	public void openControlBtn()
	{
		setControl(true);
	}

	public void closeControlBtn()
	{
		setControl(false);
	}

	void setControl(bool enable)
	{
		foreach (GameObject btn in new[] { _btn_start, _btn_bet, _btn_paytable })
			btn.GetComponent<UIButton>().isEnabled = enable;
		foreach (GameObject btn in _btn_mode)
			btn.GetComponent<UIButton>().isEnabled = enable;
	}

	/// <summary>Adds a mark of the kind over card index, on the card's screen spot when target is given.</summary>
	GameObject addMark(string kind, int index, Transform target)
	{
		removeMark(kind, index);
		if (target != null)
			_spots[index] = target;
		target = _spots[index];
		GameObject prefab = GMethod.loadPrefab(MARK_PATH + "object_card_" + kind);
		GameObject mark = GameObject.Instantiate(prefab) as GameObject;
		mark.transform.parent = _obj_marks.transform;
		mark.transform.localScale = prefab.transform.localScale;
		mark.transform.localPosition = target != null ? _obj_marks.transform.InverseTransformPoint(target.position) : new Vector3((index - 2) * 140f, 0f, 0f);
		_marks[kind][index] = mark;
		return mark;
	}

	void removeMark(string kind, int index)
	{
		if (_marks[kind][index] != null)
		{
			GameObject.Destroy(_marks[kind][index]);
			_marks[kind][index] = null;
		}
	}

	public void createPeepObj(int index, Transform target) { addMark("peep", index, target); }
	public void destoryPeep(int index) { removeMark("peep", index); }
	public void createChangeObj(int index, Transform target) { addMark("change", index, target); }
	public void destoryChange(int index) { removeMark("change", index); }
	public void createMagnifierAni(int index) { addMark("magnifier", index, null); }
	public void creatCardChange(int index) { addMark("light", index, null); }
	public void creatCardLight(int index) { addMark("light", index, null); }
	public void creatCardLight2(int index) { addMark("light", index, null); }
	public void creatCardHold(int index) { addMark("title", index, null); }

	/// <summary>Removes the hold title and the light of a card.</summary>
	public void destoryTitleEx(int index)
	{
		removeMark("title", index);
		removeMark("light", index);
		removeMark("magnifier", index);
	}

	public void destoryAllPeep()
	{
		for (int i = 0; i < CARD_NUM; i++)
			removeMark("peep", i);
	}

	public void destoryAllChange()
	{
		for (int i = 0; i < CARD_NUM; i++)
			removeMark("change", i);
	}
}
