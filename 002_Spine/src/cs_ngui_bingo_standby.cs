/*
 * Waiting panel shown between buying bingo cards and the game start. It reads the player count,
 * the time left and the card count from the bingo control. It fills these in each time the panel
 * opens, and again on every bingo info notification from the game state while it is visible.
 * Cancel sends a buy-cancel request carrying the current bet selection.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Waiting page after buying cards: players in the room and time to the game; the cards may still
/// be given back (cancel).
/// </summary>
public class cs_ngui_bingo_standby : cs_ngui_base
{
	UILabel _label_players;
	UILabel _label_time;
	UILabel _label_cards;
	GameObject _btn_cancel;

	public cs_ngui_bingo_standby() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_standby";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_label_players = bindLabel("label_players");
		_label_time = bindLabel("label_time");
		_label_cards = bindLabel("label_cards");
		_btn_cancel = bindGameObject("button_cancel");
		setOrder(DefNguiOrder.SLOT_MENU);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (isVisible)
			show();
	}

	void show()
	{
		cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
		_label_players.text = bingo.TotalPlayers.ToString();
		// GameStateParam1 is passed to getTimeFromSec as a number of seconds.
		_label_time.text = GMethod.getTimeFromSec(bingo.GameStateParam1);
		_label_cards.text = bingo.CardAmount.ToString();
		// The cancel button is hidden whenever StartBingoRobot is set.
		_btn_cancel.SetActive(!bingo.StartBingoRobot);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_cancel))
			cs_net_sender_bingo.getInstance.SendBingoBuyCancel(cs_main.getInstance.getCsBingo.BetSelection);
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		// A hidden panel is not refreshed, because opening it calls show again anyway.
		if (suject.getSubjectKind() == SubjectKind.GAME_STATE && notify_kind == Bingo_NotifyType.S2C_Bingo_Info && visible)
			show();
	}
}
