using System.Collections;
using UnityEngine;

/// <summary>
/// Double-up game of the slots and Mario: the player guesses the colour of the next card (red or
/// black) to double the bank, or collects it. The owning main drives the panel each frame through
/// state (buttons, exit) and anim_state/frame (the timed steps of a round).
/// </summary>
public class cs_ngui_gamble : cs_ngui_card_gamble_base
{
	// state: what the owning main must do next.
	public const int animation_intro = 1;
	public const int animation_get_bank_retry = 2;
	public const int animation_get_bank_end = 3;
	public const int animation_success_end = 4;
	public const int animation_double_bankrupt_endgame1 = 5;

	// anim_state: the timed step of a round, advanced by the main after the frame count below.
	public const int animation_state_success = 1;
	public const int animation_state_failure = 2;
	public const int animation_state_open_blue = 3;
	public const int animation_state_open_red = 4;
	public const int animation_state_finish_success = 5;
	public const int animation_state_intro = 6;
	public const int animation_state_second_enter = 7;
	public const int animation_state_finish_failure = 8;

	public const int frame_show_false = 25;
	public const int frame_show_retry = 40;
	public const int frame_show_retry_skip = 80;

	public enum DefGambleState { SlotState = 1, EnableGambleButton, ResetGambleButton, TurnOut, TurnGarmleOff }
	public enum DefGambleResult { None, Win, Lose }

	/// <summary>Choice sent with the gamble action of the slots: red, black or collect the bank.</summary>
	const int CHOICE_RED = 1;
	const int CHOICE_BLACK = 2;
	const int CHOICE_COLLECT = 3;
	/// <summary>GameStateSubject notice the Mario menu uses to light its gamble effect (open, win).</summary>
	const int NOTIFY_GAMBLE_EFFECT = 1152;

	public int state = animation_intro;
	public int anim_state = 0;
	public int frame = 0;

	UILabel _label_double;
	GameObject _effect_win;
	GameObject _effect_lose;
	TweenPosition _tween;

	int _choice;
	bool _win;
	bool _canGamble;
	double _credit;

	public cs_ngui_gamble() : base("inGame/panel_gamble")
	{
	}

	public double Bank { get { return _bank; } }

	protected override void V_Create()
	{
		bindGambleObjects();
		_label_double = bindLabel("label_double");
		_effect_win = bindGameObject("effect_win");
		_effect_lose = bindGameObject("effect_lose");
		_tween = _panelGameObj.GetComponent<TweenPosition>();
		Reset();
		setOrder(DefNguiOrder.GAMBLE);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_red) || e.fromGameObj.Equals(_btn_black))
		{
			if (!_btn_red.GetComponent<UIButton>().isEnabled)
				return true;
			_choice = e.fromGameObj.Equals(_btn_red) ? CHOICE_RED : CHOICE_BLACK;
			setSelectButton(true);
			setButtonState(false);
			if (isMario())
				cs_net_sender_mario.getInstance.SendGambleSelect(_choice, _bank);
			else
				cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, _choice, 0);
		}
		else if (e.fromGameObj.Equals(_btn_collect))
		{
			if (!_btn_collect.GetComponent<UIButton>().isEnabled)
				return true;
			setButtonState(false);
			if (isMario())
				cs_net_sender_mario.getInstance.SendGambleGet(_bank);
			else
				cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, CHOICE_COLLECT, 0);
		}
		return true;
	}

	bool isMario()
	{
		return cs_player_self_data.getInstance.table_Info.game_id == DefGameID.SMALLMARIO;
	}

	/// <summary>
	/// Start (credit), result (won, may gamble again, credit) and end (credit) of the double game,
	/// from the slot control (ObServerType) or, in Mario, the Mario control (EntityDefine), whose
	/// numbers the slot games use for other notices (e.g. 999, a seat's spin win).
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		if (notify_kind == (int)ObServerType.OB_GAMBLE_START || (isMario() && notify_kind == (int)EntityDefine.NOTIFY_SUBJECT_OPEN_DOUBLE))
		{
			Reset();
			_bank = (double)args[0];
			showBank();
			visible = true;
			Transitions("In");
			frame = 0;
			anim_state = animation_state_intro;
			GameStateSubject.Instance.SubjectNotify(NOTIFY_GAMBLE_EFFECT, new ArrayList { true, false });
		}
		else if (notify_kind == (int)ObServerType.OB_GAMBLE_INFO || (isMario() && notify_kind == (int)EntityDefine.NOTIFY_SUBJECT_CLOSE_DOUBLE))
		{
			_win = (bool)args[0];
			_canGamble = (bool)args[1];
			_credit = (double)args[2];
			frame = 0;
			anim_state = _win ? animation_state_success : animation_state_failure;
		}
		else if (notify_kind == (int)ObServerType.OB_GAMBLE_END || (isMario() && notify_kind == (int)EntityDefine.NOTIFY_SUBJECT_EARN_MONEY))
		{
			_bank = (double)args[0];
			showBank();
			anim_state = 0;
			state = animation_success_end;
			GameStateSubject.Instance.SubjectNotify(NOTIFY_GAMBLE_EFFECT, new ArrayList { false, _bank > 0 });
		}
	}

	void showBank()
	{
		_label_bank.text = GMethod.conversionCashPoint(_bank);
		_label_double.text = GMethod.conversionCashPoint(_bank * 2);
	}

	/// <summary>Win or lose flash done: turn the card to the colour drawn.</summary>
	public void actionProcessTwo()
	{
		_effect_win.SetActive(true);
		openCard();
	}

	public void actionProcessThree()
	{
		_effect_lose.SetActive(true);
		openCard();
	}

	/// <summary>The card shows red when a red guess won or a black guess lost.</summary>
	void openCard()
	{
		anim_state = (_choice == CHOICE_RED) == _win ? animation_state_open_red : animation_state_open_blue;
	}

	/// <summary>Blue (black) card shown.</summary>
	public void actionProcessFour()
	{
		_sprite_card.spriteName = "gamble_card_black";
		finishRound();
	}

	public void actionProcessFive()
	{
		_sprite_card.spriteName = "gamble_card_red";
		finishRound();
	}

	void finishRound()
	{
		_bank = _win ? _credit : 0;
		showBank();
		cs_main.getInstance.getCsAudioM.playEffectSound(_win ? "effect_gamble_win" : "effect_gamble_lose", false);
		anim_state = _win ? animation_state_finish_success : animation_state_finish_failure;
	}

	/// <summary>After a win the player may double again, unless the server allows no more.</summary>
	public void actionProcessSuccess()
	{
		_effect_win.SetActive(false);
		if (_canGamble)
		{
			anim_state = animation_state_second_enter;
		}
		else
		{
			anim_state = 0;
			state = animation_success_end;
			GameStateSubject.Instance.SubjectNotify(NOTIFY_GAMBLE_EFFECT, new ArrayList { false, true });
		}
	}

	/// <summary>A loss empties the bank and ends the double game.</summary>
	public void actionProcessFailuer()
	{
		_effect_lose.SetActive(false);
		anim_state = 0;
		state = animation_double_bankrupt_endgame1;
		GameStateSubject.Instance.SubjectNotify(NOTIFY_GAMBLE_EFFECT, new ArrayList { false, false });
	}

	/// <summary>Intro or the card back is shown again: the buttons come back.</summary>
	public void setState()
	{
		state = anim_state == animation_state_intro ? animation_get_bank_end : animation_get_bank_retry;
		anim_state = 0;
		_sprite_card.spriteName = "gamble_card_back";
	}

	/// <summary>Marks the chosen colour button; false clears both marks.</summary>
	public void setSelectButton(bool select)
	{
		markSelect(select && _choice == CHOICE_RED, select && _choice == CHOICE_BLACK);
	}

	/// <summary>1 while the panel is in, 0 once it has slid out.</summary>
	public float GetTweenFactor()
	{
		return _tween.tweenFactor;
	}

	public void Transitions(string name)
	{
		if (name == "In")
			_tween.PlayForward();
		else
			_tween.PlayReverse();
	}

	public void Reset()
	{
		_choice = 0;
		_win = false;
		_canGamble = false;
		anim_state = 0;
		frame = 0;
		_sprite_card.spriteName = "gamble_card_back";
		_effect_win.SetActive(false);
		_effect_lose.SetActive(false);
		setSelectButton(false);
		setButtonState(false);
	}
}
