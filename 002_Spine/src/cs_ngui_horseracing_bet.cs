using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Gamble;

/// <summary>
/// Betting board of the horse race: the six horses and their fifteen pairs with odds, the hot
/// pick, the time left to bet, the player's tickets, the race history, the auto bet rounds
/// (btn_plus and btn_less, held down by cs_horsebet_main) and the jackpot serial numbers.
/// </summary>
public class cs_ngui_horseracing_bet : cs_ngui_base
{
	const int HORSE_NUM = 6;
	const int HISTORY_NUM = 7;
	const int AUTO_MAX = 99;

	/// <summary>Leaves the game when the app stayed in the background longer than one race cycle.</summary>
	public class GambleBehavior
	{
		float _pauseTime = -1f;

		public void CheckStopTooLongKick(bool pause)
		{
			if (pause)
			{
				_pauseTime = Time.realtimeSinceStartup;
				return;
			}
			if (_pauseTime >= 0f && Time.realtimeSinceStartup - _pauseTime > GambleData.Instance.eventTime
				&& cs_player_self_data.getInstance.autoBetState != Game.Play.AutoBet.AutoBetState.OfflineAutoBet)
			{
				cs_net_sender.getInstance.sendClientAction((uint)eGameAction.REQ_TYPE_OUT_OF_GAMBLE, cs_main.getInstance.getCsHorseRacing.tableType, 0);
				cs_main.getInstance.getPM.next_scene = "_Lobby";
				cs_player_self_data.getInstance.table_Info.game_id = 0;
				cs_main.getInstance.getPM.runScene("loadScene");
			}
			_pauseTime = -1f;
		}
	}

	public GambleBehavior _gambleBehavior;

	/// <summary>Whole seconds left to bet.</summary>
	static int secLeft()
	{
		return Mathf.Max(0, Mathf.CeilToInt(GambleData.Instance.betEndTime - Time.realtimeSinceStartup));
	}

	// Bet targets in the odds order: "1".."6", then "1|2".."5|6".
	List<string> _targets = new List<string>();
	Dictionary<string, GameObject> _btn_targets = new Dictionary<string, GameObject>();
	GameObject[] _btn_tabs;
	GameObject[] _tab_pages;
	UILabel[] _label_horses = new UILabel[HORSE_NUM];
	UILabel[] _label_history = new UILabel[HISTORY_NUM];
	UILabel _label_time;
	UILabel _label_stake;
	UILabel _label_bet_count;
	UILabel _label_auto;
	UILabel _label_session;
	UILabel _label_serial;
	GameObject _btn_auto;
	GameObject _obj_jp_type;
	GameObject _obj_loading;
	GameObject _obj_add_bet;
	GameObject _obj_ticket;
	int _autoCount;
	bool _isAuto;
	bool _showTime;

	public cs_ngui_horseracing_bet() : base(false, false)
	{
		_prefabName = "inGameHorseRacing/panel_bet";
		_pixelPerfect = false;
		for (int i = 1; i <= HORSE_NUM; i++)
			_targets.Add(i.ToString());
		for (int i = 1; i < HORSE_NUM; i++)
			for (int j = i + 1; j <= HORSE_NUM; j++)
				_targets.Add(i + "|" + j);
	}

	protected override void V_Create()
	{
		_gambleBehavior = new GambleBehavior();
		foreach (string target in _targets)
			_btn_targets[target] = bindGameObject("group_bet/btn_" + target.Replace("|", "_"));
		for (int i = 0; i < HORSE_NUM; i++)
			_label_horses[i] = bindLabel("group_info/page_0/label_horse_" + (i + 1));
		for (int i = 0; i < HISTORY_NUM; i++)
			_label_history[i] = bindLabel("group_info/page_1/label_history_" + (i + 1));
		_btn_tabs = new[] { bindGameObject("group_info/tab_0"), bindGameObject("group_info/tab_1") };
		_tab_pages = new[] { bindGameObject("group_info/page_0"), bindGameObject("group_info/page_1") };
		_label_time = bindLabel("group_top/label_time");
		_label_stake = bindLabel("group_top/label_stake");
		_label_bet_count = bindLabel("group_bottom/label_bet_count");
		_label_auto = bindLabel("group_bottom/label_auto");
		_label_session = bindLabel("group_top/label_session");
		_label_serial = bindLabel("group_top/label_serial");
		_btn_auto = bindGameObject("group_bottom/btn_auto");
		_obj_jp_type = bindGameObject("group_top/jp_type");
		_obj_loading = bindGameObject("loading");
		_obj_add_bet = bindGameObject("group_bet/effect_add_bet");
		_obj_ticket = bindGameObject("group_top/ticket");
		setOrder(DefNguiOrder.SLOT_MENU);
	}

	/// <summary>
	/// Starts the board one frame after creation, once the scene's bars exist, and takes the player's seat at the
	/// races: the server then sends the rounds (the horses, odds, betting time, results).
	/// </summary>
	public IEnumerator InitPanel()
	{
		yield return null;
		NewGameInit();
		ChooseHorseInfoTab(0);
		ShowStakeValueAndJpType();
		LoadHorseInfo();
		ShowOdds();
		ShowHot();
		SetAutoState(0, 0);
		cs_net_sender.getInstance.sendClientAction(DefActType.ACT_TYPE_TYR_TO_START_WHR_GAMBLE, cs_main.getInstance.getCsHorseRacing.tableType, 0);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		foreach (KeyValuePair<string, GameObject> pair in _btn_targets)
		{
			if (e.fromGameObj.Equals(pair.Value))
			{
				// Bets are taken only in the betting state while time is left.
				if (cs_player_self_data.getInstance.playerState == 1 && secLeft() > 0)
				{
					string[] horses = pair.Key.Split('|');
					int target = horses.Length == 1 ? int.Parse(horses[0]) : int.Parse(horses[0]) * 10 + int.Parse(horses[1]);
					cs_net_sender.getInstance.sendClientAction((uint)eGameAction.REQ_TYPE_HORSE_BET, target, 1);
				}
				return true;
			}
		}
		for (int i = 0; i < _btn_tabs.Length; i++)
			if (e.fromGameObj.Equals(_btn_tabs[i]))
				ChooseHorseInfoTab(i);
		if (e.fromGameObj.Equals(_btn_auto))
		{
			_isAuto = !_isAuto;
			sendAutoCount();
		}
		return true;
	}

	/// <summary>Counts down the time to bet, once the server has given it.</summary>
	public void fixedUpdate()
	{
		if (_createFinished && _showTime)
		{
			int sec = secLeft();
			_label_time.text = sec.ToString();
			if (sec <= 0)
				_showTime = false;
		}
	}

	public void StartShowGambleTime()
	{
		_showTime = true;
		_obj_loading.SetActive(false);
	}

	/// <summary>The next race opens in waitTime seconds; betting waits until then.</summary>
	public void AskStartGamble(int waitTime)
	{
		GambleData.Instance.SetReciprocalEndTime(waitTime, GambleData.Instance.eventTime);
		_showTime = true;
	}

	public void ShowHorseLoading()
	{
		_obj_loading.SetActive(true);
	}

	public void setPressCount()
	{
		_autoCount = Mathf.Min(AUTO_MAX, _autoCount + 1);
		_label_auto.text = _autoCount.ToString();
	}

	public void setLessCount()
	{
		_autoCount = Mathf.Max(0, _autoCount - 1);
		_label_auto.text = _autoCount.ToString();
	}

	/// <summary>Sends the auto bet switch and rounds; the server answers with SetAutoState.</summary>
	public void sendAutoCount()
	{
		_label_auto.text = _autoCount.ToString();
		cs_net_sender.getInstance.sendClientAction((uint)eGameAction.REQ_TYPE_HORSE_AUTO_BET, _isAuto && _autoCount > 0 ? 1 : 0, _autoCount);
	}

	public void SetAutoState(int is_auto, int auto_count)
	{
		_isAuto = is_auto == 1;
		_autoCount = auto_count;
		_label_auto.text = auto_count.ToString();
		_btn_auto.transform.Find("select").gameObject.SetActive(_isAuto);
	}

	public void ShowStakeValueAndJpType()
	{
		GambleData data = GambleData.Instance;
		_label_stake.text = GMethod.conversionCashPoint(data.betValue);
		_obj_jp_type.GetComponent<UISprite>().spriteName = "jp_type_" + (int)data.lotteryType;
	}

	/// <summary>Tickets bought this race, in all and on each target.</summary>
	public void showBetNumber()
	{
		GambleData data = GambleData.Instance;
		_label_bet_count.text = data.betQuantity.ToString();
		foreach (KeyValuePair<string, GameObject> pair in _btn_targets)
		{
			int count;
			data.betInputs.TryGetValue(pair.Key, out count);
			pair.Value.transform.Find("label_count").GetComponent<UILabel>().text = count > 0 ? count.ToString() : string.Empty;
		}
	}

	public void LoadHorseInfo()
	{
		List<int> horses = GambleData.Instance.horseNumber;
		for (int i = 0; i < HORSE_NUM; i++)
			_label_horses[i].text = i < horses.Count ? cs_xml_data.getInstance.GetHorseDataName(horses[i]) : string.Empty;
	}

	public void ShowOdds()
	{
		foreach (KeyValuePair<string, GameObject> pair in _btn_targets)
		{
			double odd;
			GambleData.Instance.odds.TryGetValue(pair.Key, out odd);
			pair.Value.transform.Find("label_odds").GetComponent<UILabel>().text = odd.ToString("0.0");
		}
	}

	/// <summary>The favourite is the target with the lowest odds.</summary>
	public void ShowHot()
	{
		string hot = null;
		foreach (KeyValuePair<string, double> pair in GambleData.Instance.odds)
			if (pair.Value > 0 && (hot == null || pair.Value < GambleData.Instance.odds[hot]))
				hot = pair.Key;
		foreach (KeyValuePair<string, GameObject> pair in _btn_targets)
			pair.Value.transform.Find("hot").gameObject.SetActive(pair.Key == hot);
	}

	/// <summary>One line of the last races: slot, mode, winner and the single and pair odds.</summary>
	public void ShowHistory(int historyNum, int racingMod, int rank, float aloneOdd, float doubleOdd)
	{
		if (historyNum < 1 || historyNum > HISTORY_NUM)
			return;
		_label_history[historyNum - 1].text = string.Format("{0}  {1}  {2:0.00}  {3:0.00}", racingMod, rank, aloneOdd, doubleOdd);
	}

	public void ChooseHorseInfoTab(int index)
	{
		for (int i = 0; i < _tab_pages.Length; i++)
		{
			_tab_pages[i].SetActive(i == index);
			_btn_tabs[i].transform.Find("select").gameObject.SetActive(i == index);
		}
	}

	public void ShowAddBetEffect()
	{
		showBetNumber();
		_obj_add_bet.SetActive(true);
		UITweener tw = _obj_add_bet.GetComponent<UITweener>();
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	/// <summary>A new race: the tickets of the last one are cleared.</summary>
	public void NewGameInit()
	{
		GambleData.Instance.betQuantity = 0;
		GambleData.Instance.betInputs.Clear();
		_obj_loading.SetActive(false);
		_obj_add_bet.SetActive(false);
		_obj_ticket.SetActive(false);
		_label_serial.text = string.Empty;
		showBetNumber();
	}

	public void SetHorseInfoSessionText(uint sessionInfo)
	{
		_label_session.text = sessionInfo.ToString();
	}

	/// <summary>Jackpot serial numbers of the player's tickets.</summary>
	public void saveSerialNumber(List<int> data)
	{
		string text = string.Empty;
		foreach (int number in data)
			text += number.ToString("00") + " ";
		_label_serial.text = text;
	}

	/// <summary>The ticket icon pops when the tenth ticket is bought.</summary>
	public void showTicketAni()
	{
		_obj_ticket.SetActive(true);
		checkTicketNumAni(_obj_ticket.GetComponent<UISprite>(), _obj_ticket.GetComponent<UITweener>());
	}

	public void checkTicketNumAni(UISprite sp_target, UITweener ui_tween)
	{
		sp_target.transform.localRotation = Quaternion.identity;
		ui_tween.ResetToBeginning();
		ui_tween.PlayForward();
	}

	/// <summary>Entering a tournament race from the lobby shows the tournament board.</summary>
	public void autoShowTournametUI()
	{
		cs_ngui_tournament_inFishHunterGame tournament = cs_horsebet_main.getInstance.getNguiTournamentInGame;
		if (tournament != null)
			tournament.setPosition(0f, 0f);
	}
}
