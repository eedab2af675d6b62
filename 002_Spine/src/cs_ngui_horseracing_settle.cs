/*
 * Settlement panel shown after a race. When it becomes visible it fills in the player's win,
 * jackpot and star prizes and the finishing order from the gamble data, and starts a ten second
 * wait. The owner must call fixedUpdate once per fixed step to count that wait down. Going on,
 * running out of time and leaving for the lobby all change the scene, and the _done flag lets only
 * the first of them act.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Gamble;

/// <summary>
/// Settlement after a race: the finishing order, the player's win, jackpot and star prizes, and
/// a countdown back to the betting board; the player may go on at once or leave for the lobby.
/// </summary>
public class cs_ngui_horseracing_settle : cs_ngui_base
{
	const int HORSE_NUM = 6;
	const int WAIT_SEC = 10;
	/// <summary>
	/// fixedUpdate is expected at this rate, so the wait is 10 × 50 = 500 ticks.
	/// </summary>
	const int TICKS_PER_SEC = 50;

	UILabel _label_win;
	UILabel _label_jp;
	UILabel _label_star;
	UILabel _label_time;
	UILabel[] _label_rank = new UILabel[HORSE_NUM];
	GameObject _btn_next;
	GameObject _btn_leave;
	int _ticks;
	/// <summary>
	/// Set by the first exit taken, which blocks every later exit and stops the countdown.
	/// </summary>
	bool _done;

	public cs_ngui_horseracing_settle() : base(false, false)
	{
		_prefabName = "inGameHorseRacing/panel_settle";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_label_win = bindLabel("label_win");
		_label_jp = bindLabel("label_jp");
		_label_star = bindLabel("label_star");
		_label_time = bindLabel("label_time");
		for (int i = 0; i < HORSE_NUM; i++)
			_label_rank[i] = bindLabel("group_rank/label_rank_" + (i + 1));
		_btn_next = bindGameObject("btn_next");
		_btn_leave = bindGameObject("btn_leave");
		// One below the slot menu order, so this panel draws relative to the menu.
		setOrder(DefNguiOrder.SLOT_MENU - 1);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (!isVisible)
			return;
		GambleData data = GambleData.Instance;
		_label_win.text = GMethod.conversionCashPoint(data.willWinMoney);
		_label_jp.text = GMethod.conversionCashPoint(data.jpWinMoney);
		_label_star.text = GMethod.conversionCashPoint(data.starWinMoney);
		for (int i = 0; i < HORSE_NUM; i++)
			_label_rank[i].text = i < data.inGameRank.Count ? data.inGameRank[i].ToString() : string.Empty;
		// Each opening restarts the wait and clears _done, so the panel can be used again for the
		// next race.
		_ticks = WAIT_SEC * TICKS_PER_SEC;
		_done = false;
		_label_time.text = WAIT_SEC.ToString();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_next))
			backToBet();
		else if (e.fromGameObj.Equals(_btn_leave) && !_done)
		{
			// Leaving tells the server the player is out of the gamble table, clears the game id
			// and loads the lobby through the load scene. next_scene is set before runScene so the
			// loader knows where to go.
			_done = true;
			cs_net_sender.getInstance.sendClientAction((uint)eGameAction.REQ_TYPE_OUT_OF_GAMBLE, cs_main.getInstance.getCsHorseRacing.tableType, 0);
			cs_main.getInstance.getPM.next_scene = "_Lobby";
			cs_player_self_data.getInstance.table_Info.game_id = 0;
			cs_main.getInstance.getPM.runScene("loadScene");
			cs_player_self_data.getInstance.LastGameIndex = cs_lobby_2D_main.EnteyType.HorseBetMain;
		}
		return true;
	}

	/// <summary>Counts the wait down on each fixed step; at zero the betting board opens again.</summary>
	public void fixedUpdate()
	{
		if (_done || _ticks <= 0)
			return;
		_ticks--;
		// The shown seconds round up: 499 ticks show (499+49)/50 = 10, 450 show 9, and 1 tick
		// shows 1, so the display reaches 0 only as the panel goes back to betting.
		_label_time.text = ((_ticks + TICKS_PER_SEC - 1) / TICKS_PER_SEC).ToString();
		if (_ticks == 0)
			backToBet();
	}

	void backToBet()
	{
		if (_done)
			return;
		_done = true;
		cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
		cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
	}
}
