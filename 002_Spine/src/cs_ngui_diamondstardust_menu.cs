/*
 * Button menu for one slot game, driven both by clicks and by game state notifications. Clicks on
 * enabled buttons go to the slot main (spin, bet up or down, pay table) or straight to the network
 * (gamble). Game state changes decide which buttons can be used. Win changes for the player's own
 * seat scroll the win counter. The fast spin flag lives both here and in the game control, and
 * SetFastSpin keeps the two the same.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Bet menu of the four-in-a-row gem slot (game 17), shown in place of the standard slot menu:
/// spin, bet up/down, fast spin, gamble and pay table, with the bet, total and win counters.
/// </summary>
public class cs_ngui_diamondstardust_menu : cs_ngui_base
{
	GameObject _btn_spin;
	GameObject _btn_bet_up;
	GameObject _btn_bet_down;
	GameObject _btn_fastSpin;
	GameObject _btn_gamble;
	GameObject _btn_paytable;
	UILabel _label_bet;
	UILabel _label_total;
	UILabel _label_win;
	/// <summary>
	/// Passed with each spin request and flipped by the fast spin button.
	/// </summary>
	bool _isFastSpin;

	public cs_ngui_diamondstardust_menu() : base(false, false)
	{
		_prefabName = "inGame/panel_diamondstardust_menu";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_spin = bindGameObject("menu_button/button_spin");
		_btn_bet_up = bindGameObject("menu_button/button_bet_up");
		_btn_bet_down = bindGameObject("menu_button/button_bet_down");
		_btn_fastSpin = bindGameObject("menu_button/button_fastspin");
		_btn_gamble = bindGameObject("menu_button/button_gamble");
		_btn_paytable = bindGameObject("menu_button/button_paytable");
		_label_bet = bindLabel("menu_info/label_bet_num");
		_label_total = bindLabel("menu_info/label_total_num");
		_label_win = bindLabel("menu_info/label_win_num");
		// The menu starts locked until a GAME_START or GAME_BETTING state arrives.
		enableButtons(false, false);
		setOrder(DefNguiOrder.SLOT_MENU);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Clicks on disabled buttons are not handled. The check reads the UIButton component of
		// whatever object was clicked.
		if (e.evnetType != NguiEventType.onClick || !e.fromGameObj.GetComponent<UIButton>().isEnabled)
			return false;
		// Gamble is sent only while the network is connected; otherwise the click is used up and
		// nothing happens.
		IGameMain main = cs_slot_main.getInstance;
		if (e.fromGameObj.Equals(_btn_spin))
			main.onSpin(false, _isFastSpin);
		else if (e.fromGameObj.Equals(_btn_bet_up))
			main.upBetNumber();
		else if (e.fromGameObj.Equals(_btn_bet_down))
			main.downBetNumber();
		else if (e.fromGameObj.Equals(_btn_fastSpin))
			SetFastSpin(!_isFastSpin);
		else if (e.fromGameObj.Equals(_btn_paytable))
			main.showPaytable();
		else if (e.fromGameObj.Equals(_btn_gamble) && cs_net_sender.getInstance.isNetConnected())
			cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, 0, 0);
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		switch (notify_kind)
		{
		case GameStateSubject.CHANGE_GAMEWINPOINT:
			// Win changes of other seats are ignored; args[0] is the seat and args[1] is the win
			// as a double.
			if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
				setWinNum((double)args[1]);
			break;
		// State changes arrive as CHANGE_GAMESTATE plus the number of the state, so each state
		// gets its own case value.
		case GameStateSubject.CHANGE_GAMESTATE + (int)GameState.GAME_START:
			// GAME_START opens the betting buttons but not gamble, while GAME_BETTING also opens
			// gamble.
			enableButtons(true, false);
			break;
		case GameStateSubject.CHANGE_GAMESTATE + (int)GameState.GAME_BETTING:
			enableButtons(true, true);
			break;
		case GameStateSubject.CHANGE_GAMESTATE + (int)GameState.CHANGE_LINE:
		case GameStateSubject.CHANGE_GAMESTATE + (int)GameState.FREESPIN_START:
			// A line change or the start of free spins locks every button, but only when the
			// player's own seat caused it.
			if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
				enableButtons(false, false);
			break;
		}
	}

	/// <summary>Spin shows with the others enabled; gamble only after a win.</summary>
	void enableButtons(bool enable, bool gamble)
	{
		// Spin is shown or hidden rather than disabled, while the other buttons stay visible and
		// only change their enabled state.
		_btn_spin.SetActive(enable);
		foreach (GameObject btn in new[] { _btn_bet_up, _btn_bet_down, _btn_fastSpin, _btn_paytable })
			btn.GetComponent<UIButton>().isEnabled = enable;
		_btn_gamble.GetComponent<UIButton>().isEnabled = gamble;
	}

	public void setBetNum(int num)
	{
		_label_bet.text = GMethod.conversionCashPoint(num);
	}

	public void setTotalNum(int num)
	{
		_label_total.text = GMethod.conversionCashPoint(num);
	}

	public void setWinNum(double num, bool callByGamble = false)
	{
		// The win label scrolls to the new value over 0.6 seconds.
		_label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
	}

	public void SetFastSpin(bool isFastSpin)
	{
		_isFastSpin = isFastSpin;
		// The label sprite is chosen from the new state, and the state is copied to the game
		// control so other game code reads the same setting.
		_btn_fastSpin.transform.Find("Label").GetComponent<UISprite>().spriteName = isFastSpin ? "FASTSPIN_off" : "FASTSPIN_on";
		cs_main.getInstance.getCsGc.isFastSpin = isFastSpin;
	}
}
