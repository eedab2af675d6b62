using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lottery board: the player picks PICK_NUM of the 49 numbers (or buys random tickets) while the
/// draw is open; the board shows the jackpot, the time to the next draw, the hot numbers, the last
/// winning numbers and the answers of the result and history requests.
/// </summary>
public class cs_ngui_lottery_menu : cs_ngui_base
{
	const int NUMBER_COUNT = 49;
	const int PICK_NUM = 6;
	const int PAGE_ITEMS = 10;
	/// <summary>Lottery state (cs_lottery_data._nType) in which tickets can be bought.</summary>
	const int STATE_CAN_BET = 2;

	GameObject[] _btn_numbers = new GameObject[NUMBER_COUNT];
	GameObject _btn_bet;
	GameObject _btn_random;
	GameObject _btn_clear;
	GameObject _btn_history;
	GameObject _btn_result;
	GameObject _btn_chart;
	GameObject _btn_paytable;
	UILabel _label_jp;
	UILabel _label_time;
	UILabel _label_hot;
	UILabel _label_winning;
	UILabel _label_board;
	List<int> _picks = new List<int>();
	int _ticks;

	public cs_ngui_lottery_menu() : base(false, false)
	{
		_prefabName = "inGameLottery/panel_lottery_menu";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		for (int i = 0; i < NUMBER_COUNT; i++)
			_btn_numbers[i] = bindGameObject("numbers/num_" + (i + 1));
		_btn_bet = bindGameObject("menu_button/button_bet");
		_btn_random = bindGameObject("menu_button/button_random");
		_btn_clear = bindGameObject("menu_button/button_clear");
		_btn_history = bindGameObject("menu_button/button_history");
		_btn_result = bindGameObject("menu_button/button_result");
		_btn_chart = bindGameObject("menu_button/button_chart");
		_btn_paytable = bindGameObject("menu_button/button_paytable");
		_label_jp = bindLabel("menu_info/label_jp");
		_label_time = bindLabel("menu_info/label_time");
		_label_hot = bindLabel("menu_info/label_hot");
		_label_winning = bindLabel("menu_info/label_winning");
		_label_board = bindLabel("board/label_board");
		clearPicks();
		showInfo();
		setOrder(DefNguiOrder.SLOT_MENU);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		cs_lottery_main main = cs_lottery_main.getInstance;
		cs_lottery_data data = cs_main.getInstance.getCsLo;
		GameObject go = e.fromGameObj;
		int index = Array.IndexOf(_btn_numbers, go);
		if (index >= 0)
			togglePick(index + 1);
		else if (go.Equals(_btn_clear))
			clearPicks();
		else if (go.Equals(_btn_bet))
		{
			if (_picks.Count == PICK_NUM && data._nType == STATE_CAN_BET)
			{
				main.SendNumber(data.GetTime(), _picks.Count, _picks.ToArray());
				setBetButtons(false);
			}
		}
		else if (go.Equals(_btn_random))
		{
			if (data._nType == STATE_CAN_BET)
			{
				main.SendManyNumber(data.GetTime(), 1);
				setBetButtons(false);
			}
		}
		else if (go.Equals(_btn_history))
			main.RequireHistory(0, PAGE_ITEMS);
		else if (go.Equals(_btn_result))
			main.RequireResults(DateTime.Now.Year, DateTime.Now.Month, 0, PAGE_ITEMS);
		else if (go.Equals(_btn_chart))
			main.RequireFrequencyChart(data.GetTime());
		else if (go.Equals(_btn_paytable))
			main.showPaytable();
		return true;
	}

	/// <summary>A number is taken while fewer than PICK_NUM are picked; a second tap gives it back.</summary>
	void togglePick(int number)
	{
		if (_picks.Contains(number))
			_picks.Remove(number);
		else if (_picks.Count < PICK_NUM)
			_picks.Add(number);
		_btn_numbers[number - 1].transform.Find("select").gameObject.SetActive(_picks.Contains(number));
		_btn_bet.GetComponent<UIButton>().isEnabled = _picks.Count == PICK_NUM;
	}

	void clearPicks()
	{
		_picks.Clear();
		foreach (GameObject btn in _btn_numbers)
			btn.transform.Find("select").gameObject.SetActive(false);
		_btn_bet.GetComponent<UIButton>().isEnabled = false;
	}

	void setBetButtons(bool enable)
	{
		_btn_bet.GetComponent<UIButton>().isEnabled = enable && _picks.Count == PICK_NUM;
		_btn_random.GetComponent<UIButton>().isEnabled = enable;
	}

	void showInfo()
	{
		cs_lottery_data data = cs_main.getInstance.getCsLo;
		_label_jp.text = GMethod.conversionCashPoint(data._nRewardJP);
		_label_time.text = string.Format("{0:00}:{1:00}", Mathf.Max(0, data._nLastTime) / 60, Mathf.Max(0, data._nLastTime) % 60);
		_label_hot.text = data.GetHotNumString();
		setBetButtons(data._nType == STATE_CAN_BET);
	}

	/// <summary>Called on each fixed step (50 a second): counts the draw time down once a second.</summary>
	public void FixedUpdate()
	{
		if (!_createFinished || ++_ticks < 50)
			return;
		_ticks = 0;
		cs_lottery_data data = cs_main.getInstance.getCsLo;
		if (data._nLastTime > 0)
			data._nLastTime--;
		_label_time.text = string.Format("{0:00}:{1:00}", data._nLastTime / 60, data._nLastTime % 60);
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		switch (notify_kind)
		{
		case GameStateSubject.NotifyKind_LotteryInfo:
		case GameStateSubject.NotifyKind_LotteryFrequencyChart:
			showInfo();
			break;
		case GameStateSubject.NotifyKind_LotteryResult:
			// 1 success, 0 failure, 2 not enough coins: a bought ticket frees the board for the
			// next one, a refused one keeps the picks for another try.
			if ((int)args[0] == 1)
				clearPicks();
			setBetButtons(true);
			break;
		case GameStateSubject.NotifyKind_LotteryWinningNumbers:
			// args: count - 1, then the numbers stored one below their face value.
			string numbers = string.Empty;
			for (int i = 1; i < args.Count; i++)
				numbers += ((int)args[i] + 1).ToString("00") + " ";
			_label_winning.text = numbers;
			break;
		case GameStateSubject.NotifyKind_LotteryPastResult:
			// args: id, flag, water, times, number count n, grade count, then per grade id, value, n numbers, n pairs.
			_label_board.text = listEntries(args, 6, (int)args[5], (int)args[4], 2, 2);
			break;
		case GameStateSubject.NotifyKind_LotteryBettingHistory:
			// args: bet id, result id, entry count, custom count m, then per entry issue, jp, bet, k, k numbers, m numbers.
			string text = string.Empty;
			int pos = 4;
			for (int i = 0; i < (int)args[2]; i++)
			{
				int k = (int)args[pos + 3];
				text += args[pos] + " " + GMethod.conversionCashPoint((double)args[pos + 2]) + " :";
				for (int j = 0; j < k; j++)
					text += " " + ((int)args[pos + 4 + j]).ToString("00");
				text += "\n";
				pos += 4 + k + (int)args[3];
			}
			_label_board.text = text;
			break;
		}
	}

	/// <summary>One line per grade of the past results: its id, value and numbers.</summary>
	string listEntries(ArrayList args, int start, int count, int numbers, int head, int pairWidth)
	{
		string text = string.Empty;
		int pos = start;
		for (int i = 0; i < count; i++)
		{
			text += args[pos] + " " + GMethod.conversionCashPoint(Convert.ToDouble(args[pos + 1])) + " :";
			for (int j = 0; j < numbers; j++)
				text += " " + ((int)args[pos + head + j]).ToString("00");
			text += "\n";
			pos += head + numbers + numbers * pairWidth;
		}
		return text;
	}
}
