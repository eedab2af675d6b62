using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Red or black double-up of five card poker, also used by the nine-square slots: the player picks
/// a colour, the drawn card is turned, and the owning main plays each step (playGambleAnim) when
/// state asks for it and sets state back to WAITING.
/// </summary>
public class cs_ngui_5Poker_gamble : cs_ngui_card_gamble_base
{
	public static class GAMBLE_STATE
	{
		public const int WAITING = 0;
		public const int RED_COME_IN = 1;
		public const int BLACK_COME_IN = 2;
		public const int RED_SELECTED = 3;
		public const int RED_GET_RESULT = 4;
		public const int BLACK_GET_RESULT = 5;
	}

	// The same steps under the names the nine-square main uses.
	public const int animation_intro = GAMBLE_STATE.WAITING;
	public const int animation_get_bank_retry = GAMBLE_STATE.RED_COME_IN;
	public const int animation_double_retry = GAMBLE_STATE.BLACK_COME_IN;
	public const int animation_get_bank_end = GAMBLE_STATE.RED_SELECTED;
	public const int animation_has_win_end = GAMBLE_STATE.RED_GET_RESULT;
	public const int animation_double_bankrupt_endgame1 = GAMBLE_STATE.BLACK_GET_RESULT;

	const int PICK_RED = 0;
	const int PICK_BLACK = 1;
	const int SLOT_PICK_COLLECT = 3;

	public int state = GAMBLE_STATE.WAITING;

	int _pick = -1;
	bool _win;
	bool _end;

	public cs_ngui_5Poker_gamble() : base("inGame5Poker/panel_5Poker_gamble")
	{
	}

	protected override void V_Create()
	{
		bindGambleObjects();
		setOrder(DefNguiOrder.GAMBLE);
		visible = false;
	}

	/// <summary>Each opening starts a new guess with the card face down.</summary>
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (isVisible)
		{
			_pick = -1;
			_sprite_card.spriteName = "poker_back";
			setSelectButton(false);
			setButtonState(true);
		}
	}

	bool isFivePoker()
	{
		return cs_player_self_data.getInstance.table_Info.game_id == DefGameID.FIVEPOKER;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if ((e.fromGameObj.Equals(_btn_red) || e.fromGameObj.Equals(_btn_black)) && _btn_red.GetComponent<UIButton>().isEnabled)
		{
			_pick = e.fromGameObj.Equals(_btn_red) ? PICK_RED : PICK_BLACK;
			setSelectButton(true);
			setButtonState(false);
			if (isFivePoker())
				cs_net_sender_5Poker.getInstance.sendSelectGamble(_pick);
			else
				cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, _pick + 1, 0);
			state = GAMBLE_STATE.RED_SELECTED;
		}
		else if (e.fromGameObj.Equals(_btn_collect) && _btn_collect.GetComponent<UIButton>().isEnabled)
		{
			setButtonState(false);
			if (isFivePoker())
				cs_net_sender_5Poker.getInstance.sendGambleGet(_bank);
			else
				cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, SLOT_PICK_COLLECT, 0);
		}
		return true;
	}

	/// <summary>Double game of the slot servers (nine-square): start, result and collected bank.</summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE || isFivePoker())
			return;
		if (notify_kind == (int)ObServerType.OB_GAMBLE_START)
		{
			_bank = (double)args[0];
			_end = false;
			visible = true;
			state = GAMBLE_STATE.RED_COME_IN;
		}
		else if (notify_kind == (int)ObServerType.OB_GAMBLE_INFO)
		{
			_win = (bool)args[0];
			_bank = _win ? (double)args[2] : 0;
			_end = !_win || !(bool)args[1];
			state = (_pick == PICK_RED) == _win ? GAMBLE_STATE.RED_GET_RESULT : GAMBLE_STATE.BLACK_GET_RESULT;
		}
		else if (notify_kind == (int)ObServerType.OB_GAMBLE_END)
		{
			_bank = (double)args[0];
			_end = true;
			state = GAMBLE_STATE.RED_SELECTED;
		}
	}

	/// <summary>Plays the step state asks for: a new guess, the locked pick, or the drawn card.</summary>
	public void playGambleAnim()
	{
		_label_bank.text = GMethod.conversionCashPoint(_bank);
		switch (state)
		{
		case GAMBLE_STATE.RED_COME_IN:
		case GAMBLE_STATE.BLACK_COME_IN:
			_pick = -1;
			_sprite_card.spriteName = "poker_back";
			setButtonState(true);
			break;
		case GAMBLE_STATE.RED_GET_RESULT:
		case GAMBLE_STATE.BLACK_GET_RESULT:
			_sprite_card.spriteName = state == GAMBLE_STATE.RED_GET_RESULT ? "poker_red" : "poker_black";
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_flip_card", false);
			break;
		}
		if (_end && !isFivePoker())
		{
			// The slot main has no exit step of its own: the panel closes and hands the bank to the menu.
			_end = false;
			Sequence seq = new Sequence();
			seq.AppendInterval(1.5f);
			seq.AppendCallback(delegate () {
				visible = false;
				if (cs_nineSquare_main.getInstance != null)
					cs_nineSquare_main.getInstance.getNguiNineSquareMenu.setWinNum(_bank);
				GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_Idle, null);
			});
			seq.Play();
		}
		else if (state == GAMBLE_STATE.RED_GET_RESULT || state == GAMBLE_STATE.BLACK_GET_RESULT)
			setButtonState(!isFivePoker());
	}

	/// <summary>Marks the picked colour; false clears both marks.</summary>
	public void setSelectButton(bool select)
	{
		markSelect(select && _pick == PICK_RED, select && _pick == PICK_BLACK);
	}
}
