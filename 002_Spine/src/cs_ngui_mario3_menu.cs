/*
 * Drives the on-screen menu of a reel game mode built on NGUI. V_Create binds every button, label,
 * light and effect child by path, then sets the starting state. V_OnNguiWndEvent turns clicks,
 * drags and presses into calls on the cs_mario_main singleton, the long-press controller and the
 * message manager. A press on the bet button records the drag start fields that the following drag
 * events read. The other overrides are setters that the game calls to update labels, lights, digit
 * sprites and effects, and all of them need V_Create to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_mario3_menu : cs_ngui_mario_menu
{
	private GameObject _btn_bet_minus;

	private GameObject _btn_stakemin;

	private GameObject _btn_gameble_big;

	private GameObject _dragHintH;

	/// <summary>
	/// Index 0 holds the light_l_40 child, 1 holds light_l_30 and 2 holds light_l_20. setOdds and
	/// SetSideStakeGray use these indices.
	/// </summary>
	private GameObject[] _menuLightLeft = new GameObject[3];

	/// <summary>
	/// Index 0 holds light_r_20, 1 holds light_r_15 and 2 holds light_r_10.
	/// </summary>
	private GameObject[] _menuLightRight = new GameObject[3];

	private GameObject _dragHintHArr0;

	private GameObject _dragHintHArr1;

	/// <summary>
	/// A press on the bet button sets the world-space x and the bet level here, and each later drag
	/// event measures its offset from them.
	/// </summary>
	private float _dragStartX;

	private float _dragStartY;

	private int _dragStartVal;

	/// <summary>
	/// Each flag records that its dark label was last widened, so the next setter call restores the
	/// narrower placeholder before it checks the threshold again.
	/// </summary>
	private bool _bLbWinOverSize;

	private bool _bLbBetOverSize;

	private UILabel _label_bet_dark;

	private UILabel _label_win_dark;

	private GameObject _effectTrain;

	private GameObject _effectTrainText;

	private GameObject _effectScatter;

	private GameObject _effectScatterText;

	private GameObject _obj_ScatterAdd;

	private UILabel _label_ScatterAddTimes;

	private GameObject _objDarkLeft;

	private GameObject _objDarkRight;

	/// <summary>
	/// Turns off pixel-perfect sizing and registers this menu as an observer of GameStateObs.
	/// </summary>
	public cs_ngui_mario3_menu(bool msg = false, bool bundle = false)
		: base(msg, bundle)
	{
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_game_control = cs_main.getInstance.getCsGc;
		_mario_control = cs_main.getInstance.getCsMc;
		_btn_bet = bindGameObject("menu_button_1/button_bet");
		_btn_bet_minus = bindGameObject("menu_button_1/button_bet_minus");
		_btn_stakemin = bindGameObject("menu_button_1/button_stake_clear");
		_btn_stakemax = bindGameObject("menu_button_1/button_stake");
		_btn_gamble = bindGameObject("menu_button_1/button_gamble");
		_btn_gameble_big = bindGameObject("menu_button_1/button_gamble_big");
		_dragHintH = bindGameObject("menu_button_1/dragHintH");
		_dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
		_dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
		_object_first_play = bindGameObject("menu_button_2/button_auto/FirstPlayHintAnchor");
		_object_first_auto_skip = bindGameObject("menu_button_2/button_auto/anchor_first_auto_skip_hint");
		_btn_paytable = bindGameObject("menu_button_1/button_paytable");
		_btn_auto = bindGameObject("menu_button_2/button_auto");
		_btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
		// Each tick sprite shows the current skip setting, read from isAutoSpinSkip at indices 1,
		// 4 and 6.
		_btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[1]);
		_btn_skip_free_spin = bindGameObject("menu_button_2/object_auto_skip/button_skip_free_spin");
		_btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[4]);
		_btn_skip_bonus_game = bindGameObject("menu_button_2/object_auto_skip/button_skip_bonus_game");
		_btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[6]);
		_obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");
		// The long-press controller calls ShowFirstAutoSkipHinetComplete when it triggers and
		// slides the auto-skip panel between the two given local positions.
		_LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
		_LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);
		_LPC.SetMovePosition(new Vector3(159f, -565f, 0f), new Vector3(159f, -157f, 0f));
		_obj_auto_skip.transform.localPosition = new Vector3(171.5f, -565f);
		// Slot Number_0 shows the ones digit, and setAutoSpinCount fills the four slots.
		_auto_number = new GameObject[4];
		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);
		}
		_btn_spin = bindGameObject("menu_button_3/button_spin");
		_label_bet = bindLabel("menu_info/label_bet_num");
		_label_bet_dark = bindLabel("menu_info/label_bet_num_d");
		_label_total = bindLabel("menu_info/label_total_num");
		_label_win = bindLabel("menu_info/label_win_num");
		_label_win_dark = bindLabel("menu_info/label_win_num_d");
		// The jackpot label is appended to the list, which is created only if it does not exist
		// yet.
		UILabel item = bindLabel("menu_info/label_jp");
		if (_label_jackpot == null)
		{
			_label_jackpot = new List<UILabel>();
		}
		_label_jackpot.Add(item);
		_menuLightLeft[0] = bindGameObject("mario_info/light_l_40/bright");
		_menuLightLeft[1] = bindGameObject("mario_info/light_l_30/bright");
		_menuLightLeft[2] = bindGameObject("mario_info/light_l_20/bright");
		_menuLightRight[0] = bindGameObject("mario_info/light_r_20/bright");
		_menuLightRight[1] = bindGameObject("mario_info/light_r_15/bright");
		_menuLightRight[2] = bindGameObject("mario_info/light_r_10/bright");
		_objDarkLeft = bindGameObject("mario_info/dark_l");
		_objDarkRight = bindGameObject("mario_info/dark_r");
		// Binds eight stake units to button_0 to button_7, and each one is tagged with Mario_type
		// 3.
		_stake_unit = new STAKE_UNIT[8];
		for (int i = 0; i < _stake_unit.Length; i++)
		{
			_stake_unit[i] = new STAKE_UNIT();
			_stake_unit[i].Init(bindGameObject("mario_info/button_" + i), bindSprite("mario_info/button_" + i + "/Icon"), bindLabel("mario_info/button_" + i + "/Label"));
			_stake_unit[i].Mario_type = 3;
		}
		_effectTrain = bindGameObject("effect/train");
		_effectScatter = bindGameObject("effect/Scatter");
		_effectTrainText = bindGameObject("effect/train/Text");
		_effectScatterText = bindGameObject("effect/Scatter/Text");
		_effectTrain.SetActive(false);
		_effectScatter.SetActive(false);
		_obj_ScatterAdd = bindGameObject("mario_info/ScatterAdd");
		_label_ScatterAddTimes = bindLabel("mario_info/ScatterAdd/label_times");
		_anim_obj = bindGameObject("scatter_num_ani");
		_gambleLoser = bindGameObject("gamble/loser");
		_gambleWinner = bindGameObject("gamble/winner");
		// The label sits at a different x for Chinese languages because of layout.
		if (IsChinese())
		{
			_label_ScatterAddTimes.transform.localPosition = new Vector3(146.5f, 297f);
		}
		else
		{
			_label_ScatterAddTimes.transform.localPosition = new Vector3(282f, 297f);
		}
		// Sets the starting state: the scatter counter is hidden, the buttons are disabled, one
		// random light is lit on each side, the stake labels come from bet data and the win is 0.
		// Then subject 1000 is notified and the sorting order is set.
		setScatterAdd(-1);
		hideAllButton();
		SetSideStakeGray("random");
		for (int j = 0; j < 8; j++)
		{
			setStakeNum(j, _mario_control.BetData.GetBetValue(j));
		}
		setWinNum(0.0);
		GameStateSubject.Instance.SubjectNotify(1000);
		SetGambleEffectEnable(false, false);
		setOrder(DefNguiOrder.MARIO3_MENU);
	}

	/// <summary>
	/// The dark label holds a placeholder for width. A bet of 1,000,000,000 or more switches it to
	/// the ten-digit form. For example, 1,200,000,000 widens it, and a later 500 resets it through
	/// the flag and leaves it narrow.
	/// </summary>
	public override void setBetNum(int num)
	{
		_label_bet.text = GMethod.conversionCashPoint(num, 3);
		if (_label_bet_dark != null)
		{
			if (_bLbBetOverSize)
			{
				_bLbBetOverSize = false;
				_label_bet_dark.text = "888,888,888";
			}
			if (num >= 1000000000)
			{
				_bLbBetOverSize = true;
				_label_bet_dark.text = "8,888,888,888";
			}
		}
	}

	/// <summary>
	/// Copies exactly the first eight entries, so the array needs at least eight.
	/// </summary>
	public override void setStakeNum(int[] num)
	{
		for (int i = 0; i < 8; i++)
		{
			_stake_unit[i]._num.text = string.Empty + num[i];
		}
	}

	/// <summary>
	/// Writes the same value to all eight stake labels.
	/// </summary>
	public override void setStakeNum(int num = 1)
	{
		for (int i = 0; i < 8; i++)
		{
			_stake_unit[i]._num.text = string.Empty + num;
		}
	}

	/// <summary>
	/// A total of 0 disables the spin button, and any other total enables it.
	/// </summary>
	public override void setTotalNum(int num)
	{
		_label_total.text = GMethod.conversionCashPoint(num, 3);
		bool nv_value = true;
		if (num == 0)
		{
			nv_value = false;
		}
		else
		{
			nv_value = true;
		}
		SetSpinButtonEnable(nv_value);
	}

	public override void setWinNum(double num)
	{
		// The win label counts up over 0.6 seconds through cs_scroll_value. The dark placeholder
		// widens at 1e12, using the same flag scheme as setBetNum.
		_label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
		if (_bLbWinOverSize)
		{
			_bLbWinOverSize = false;
			_label_win_dark.text = "888,888,888,888";
		}
		if (num >= 1000000000000.0)
		{
			_bLbWinOverSize = true;
			_label_win_dark.text = "888,888,888,888,888";
		}
	}

	/// <summary>
	/// A negative count hides and clears the counter. Zero or more shows the number.
	/// </summary>
	public override void setScatterAdd(int nTimes)
	{
		if (nTimes < 0)
		{
			_obj_ScatterAdd.SetActive(false);
			_label_ScatterAddTimes.text = string.Empty;
		}
		else
		{
			_obj_ScatterAdd.SetActive(true);
			_label_ScatterAddTimes.text = nTimes.ToString();
		}
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Returns true for handled clicks and false for drags, presses and blocked spins. Any
		// click first hides the first auto-skip hint.
		if (e.evnetType == NguiEventType.onClick)
		{
			if (_object_first_auto_skip.activeSelf)
			{
				_object_first_auto_skip.SetActive(false);
			}
			if (e.fromGameObj.Equals(_btn_spin))
			{
				// The check compares the displayed total text. When it reads "0", a message with
				// list [0, 472, false] goes to the message manager and the spin does not happen.
				if (_label_total.text == "0")
				{
					ArrayList arrayList = new ArrayList();
					arrayList.Add(0);
					arrayList.Add(472);
					arrayList.Add(false);
					cs_main.getInstance.getCsMM.addMessage(0, arrayList);
					return false;
				}
				cs_mario_main.getInstance.onSpin();
				GMethod.CompleteFirstUse("FirstMario", _object_first_play);
			}
			else if (e.fromGameObj.Equals(_btn_bet))
			{
				cs_mario_main.getInstance.changeBetNumber(bBetAdd: true);
			}
			else if (e.fromGameObj.Equals(_btn_bet_minus))
			{
				cs_mario_main.getInstance.changeBetNumber(bBetAdd: false);
			}
			else if (e.fromGameObj.Equals(_btn_stakemax))
			{
				cs_mario_main.getInstance.goMaxStake();
			}
			else if (e.fromGameObj.Equals(_btn_stakemin))
			{
				cs_mario_main.getInstance.goMinStake();
			}
			else if (e.fromGameObj.Equals(_btn_gamble))
			{
				// Both gamble buttons send the same request with bEnd false, and the selection
				// travels in Mario3GambleSelectSmall. The request is sent only while the network
				// is connected.
				cs_mario_main.getInstance.Mario3GambleSelectSmall = true;
				if (cs_net_sender.getInstance.isNetConnected())
				{
					cs_net_sender_mario.getInstance.SendMario3Gamble(bEnd: false);
				}
			}
			else if (e.fromGameObj.Equals(_btn_gameble_big))
			{
				cs_mario_main.getInstance.Mario3GambleSelectSmall = false;
				if (cs_net_sender.getInstance.isNetConnected())
				{
					cs_net_sender_mario.getInstance.SendMario3Gamble(bEnd: false);
				}
			}
			else if (e.fromGameObj.Equals(_btn_paytable))
			{
				cs_mario_main.getInstance.showPaytable();
			}
			else if (e.fromGameObj.Equals(_btn_auto))
			{
				// Auto spin starts when it is off and autoSpinCount is positive, and its timer and
				// delay are reset. Otherwise auto spin stops. isAutoSpin is set only when no spin
				// is running.
				if (_LPC.CheckDependButtonCanClick())
				{
					if (_label_total.text == "0")
					{
						ArrayList arrayList2 = new ArrayList();
						arrayList2.Add(0);
						arrayList2.Add(472);
						arrayList2.Add(false);
						cs_main.getInstance.getCsMM.addMessage(0, arrayList2);
						return false;
					}
					if (_mario_control != null)
					{
						if (!_mario_control.AutoSpinSwitch && _mario_control.autoSpinCount > 0)
						{
							initAutoSpinCount(start: true);
							_mario_control.AutoSpinSwitch = true;
							_mario_control.AutoSpinTimer = 0;
							_mario_control.AutoSpinDelayFrame = 0;
							if (!_mario_control.isSpin)
							{
								_mario_control.isAutoSpin = true;
							}
							GMethod.CompleteFirstUse("FirstMario", _object_first_play);
						}
						else
						{
							_mario_control.AutoSpinSwitch = false;
							_mario_control.AutoSpinTimer = 0;
							initAutoSpinCount(start: false);
						}
					}
				}
			}
			else if (e.fromGameObj.Equals(_btn_skip_big_win))
			{
				SetAutoSkipFlag(4u, _btn_skip_big_win);
				// The skip toggles return here, so they neither reach the stake loop nor close the
				// long-press panel.
				return true;
			}
			else if (e.fromGameObj.Equals(_btn_skip_bonus_game))
			{
				SetAutoSkipFlag(6u, _btn_skip_bonus_game);
				return true;
			}
			else if (e.fromGameObj.Equals(_btn_skip_free_spin))
			{
				SetAutoSkipFlag(5u, _btn_skip_free_spin);
				return true;
			}
			// Any other click that is not a stake button falls through this loop harmlessly.
			for (int i = 0; i < _stake_unit.Length; i++)
			{
				if (e.fromGameObj.Equals(_stake_unit[i]._btn))
				{
					cs_mario_main.getInstance.upStakeNum(i);
				}
			}
			// If the auto-skip panel was opened by long press, any such click slides it back.
			if (_LPC.IsTrigger)
			{
				_LPC.MoveToInitialLocalPosition();
			}
			return true;
		}
		if (e.evnetType == NguiEventType.onDrag)
		{
			// Drag works only after a press has shown the hint. For example, with start level 3
			// and a drag of +0.25 world units, 0.25 / 0.121012 ≈ 2.07, floor 2, gives level 5. A
			// drag of -0.5 gives -5, which is clamped to 0.
			if (e.fromGameObj.Equals(_btn_bet) && GetBtnColorIsEnabled(_btn_bet) && _dragHintH.activeSelf)
			{
				int num = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);
				if (num < 0)
				{
					num = 0;
				}
				// goBetNumber is called only when the computed level differs from the current one,
				// so small moves cost nothing.
				if (num != cs_mario_main.getInstance.Current_bet_level)
				{
					cs_mario_main.getInstance.goBetNumber(num);
				}
			}
		}
		else if (e.evnetType == NguiEventType.onPress)
		{
			if ((bool)e.value)
			{
				// Places the hint on the bet button, records the start x and bet level, enables
				// the arrow fades and shows the hint.
				if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled)
				{
					_dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
					_dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
					_dragStartVal = cs_mario_main.getInstance.Current_bet_level;
					_dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
					_dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
					_dragHintH.SetActive((bool)e.value);
				}
				else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled && _mario_control != null && !_mario_control.AutoSpinSwitch)
				{
					// A long press counts only while auto spin is off.
					_LPC.StartLongPressCount();
				}
			}
			else if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled)
			{
				// On release, both arrows become fully transparent and the hint is hidden, because
				// e.value is false here.
				_dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0f);
				_dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0f);
				_dragHintH.SetActive((bool)e.value);
			}
			else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled && _mario_control != null && !_mario_control.AutoSpinSwitch)
			{
				_LPC.StopLongPressCount();
			}
		}
		return false;
	}

	/// <summary>
	/// Spin is hidden outright. Each other button is disabled through its UIButton components, or
	/// hidden if it has none.
	/// </summary>
	public override void hideAllButton()
	{
		_btn_spin.SetActive(false);
		GameObject[] obj = new GameObject[7]
		{
			_btn_bet,
			_btn_bet_minus,
			_btn_stakemin,
			_btn_stakemax,
			_btn_gamble,
			_btn_gameble_big,
			_btn_paytable
		};
		for (int i = 0; i < obj.Length; i++)
		{
			UIButton[] components = obj[i].GetComponents<UIButton>();
			if (components.Length == 0)
			{
				obj[i].SetActive(false);
				continue;
			}
			for (int j = 0; j < components.Length; j++)
			{
				components[j].isEnabled = false;
			}
		}
		_dragHintH.SetActive(false);
	}

	public override void setAutoSpinCount(bool start, int num)
	{
		// Counts outside 0 to 9999 are ignored, since only four digit slots exist.
		if (num > 9999 || num < 0)
		{
			return;
		}
		List<int> list = new List<int>();
		int num2 = num;
		int num3 = 0;
		// Splits the count into digits, least significant first. A count of 0 still yields one
		// digit, "0".
		while (true)
		{
			list.Add(num2 % 10);
			num2 /= 10;
			num3++;
			if (num2 == 0)
			{
				break;
			}
		}
		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i].SetActive(false);
		}
		for (int i = 0; i < num3; i++)
		{
			_auto_number[i].GetComponent<UISprite>().spriteName = "mario3_digital_3_" + list[i];
			_auto_number[i].SetActive(true);
		}
		// Lays the digits out from right to left. For example, 125 gives [5,2,1]: slot 0 at x 72
		// shows 5, slot 1 at x 52 shows 2 and slot 2 at x 32 shows 1.
		switch (num3)
		{
		case 1:
			_auto_number[0].transform.localPosition = new Vector3(50f, 19f);
			break;
		case 2:
			_auto_number[0].transform.localPosition = new Vector3(66f, 19f);
			_auto_number[1].transform.localPosition = new Vector3(40f, 19f);
			break;
		case 3:
			_auto_number[0].transform.localPosition = new Vector3(72f, 19f);
			_auto_number[1].transform.localPosition = new Vector3(52f, 19f);
			_auto_number[2].transform.localPosition = new Vector3(32f, 19f);
			break;
		case 4:
			_auto_number[0].transform.localPosition = new Vector3(80f, 19f);
			_auto_number[1].transform.localPosition = new Vector3(62f, 19f);
			_auto_number[2].transform.localPosition = new Vector3(44f, 19f);
			_auto_number[3].transform.localPosition = new Vector3(26f, 19f);
			break;
		}
		// The auto button label shows stop while running and autospin otherwise, with an "_us"
		// suffix for non-Chinese languages.
		UISprite component = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
		string empty = string.Empty;
		empty = ((!start) ? "mario3_autospin" : "mario3_stop");
		if (!IsChinese())
		{
			empty += "_us";
		}
		component.spriteName = empty;
		component.MakePixelPerfect();
	}

	/// <summary>
	/// Returns true only when Localization.language is "Simplified" or "Chinese".
	/// </summary>
	private bool IsChinese()
	{
		bool result = false;
		switch (Localization.language)
		{
		case "Simplified":
		case "Chinese":
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// The gamble buttons are left out here, and SetGambleUIButtonEnable enables them separately.
	/// </summary>
	protected override void SetOpenSelectButton()
	{
		openSelectButton(spin_btn: true, new GameObject[5] { _btn_bet, _btn_bet_minus, _btn_stakemin, _btn_stakemax, _btn_paytable });
	}

	/// <summary>
	/// Enables every UIButton component on both gamble buttons.
	/// </summary>
	protected override void SetGambleUIButtonEnable()
	{
		int num = 0;
		UIButton[] components = _btn_gamble.GetComponents<UIButton>();
		num = 0;
		while (num < components.Length)
		{
			components[num].isEnabled = true;
			num++;
		}
		UIButton[] components2 = _btn_gameble_big.GetComponents<UIButton>();
		num = 0;
		while (num < components2.Length)
		{
			components2[num].isEnabled = true;
			num++;
		}
	}

	/// <summary>
	/// Subtracts 15 from the chosen side's odd. For example, a rightOdd of 25 returns 10.
	/// </summary>
	public override int GetFloorOdd(bool isLeft)
	{
		int num = ((!isLeft) ? rightOdd : leftOdd);
		return num - 15;
	}

	/// <summary>
	/// Lights only the light at index rate % 3 on one side and turns its other two off. For
	/// example, a rate of 4 lights index 1. A negative rate gives a negative remainder in C#, so
	/// all three go off.
	/// </summary>
	public override void setOdds(bool isLeft, int rate)
	{
		int num;
		int num2;
		if (isLeft)
		{
			num = 0;
			num2 = 1;
		}
		else
		{
			num = 0;
			num2 = 1;
		}
		for (int i = num; i < 3; i += num2)
		{
			if (Mathf.Abs(i - num) != rate % 3)
			{
				if (isLeft)
				{
					_menuLightLeft[i].SetActive(false);
				}
				else
				{
					_menuLightRight[i].SetActive(false);
				}
			}
			else if (isLeft)
			{
				_menuLightLeft[i].SetActive(true);
			}
			else
			{
				_menuLightRight[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// "left" darkens the right side and clears its lights, and "right" does the reverse. "random"
	/// lights one light per side using Range(0,3), which gives 0 to 2, and leaves the dark overlays
	/// alone. Any other string clears the overlays and all lights.
	/// </summary>
	public override void SetSideStakeGray(string side = "")
	{
		switch (side)
		{
		case "left":
			for (int i = 0; i < 3; i++)
			{
				_objDarkRight.SetActive(true);
				_menuLightRight[i].SetActive(false);
			}
			break;
		case "right":
			for (int j = 0; j < 3; j++)
			{
				_objDarkLeft.SetActive(true);
				_menuLightLeft[j].SetActive(false);
			}
			break;
		case "random":
		{
			int num2 = UnityEngine.Random.Range(0, 3);
			int num3 = UnityEngine.Random.Range(0, 3);
			for (int k = 0; k < 3; k++)
			{
				if (num2 == k)
				{
					_menuLightLeft[k].SetActive(true);
				}
				else
				{
					_menuLightLeft[k].SetActive(false);
				}
			}
			for (int l = 0; l < 3; l++)
			{
				if (num3 == l)
				{
					_menuLightRight[l].SetActive(true);
				}
				else
				{
					_menuLightRight[l].SetActive(false);
				}
			}
			break;
		}
		default:
			_objDarkLeft.SetActive(false);
			_objDarkRight.SetActive(false);
			for (int m = 0; m < 3; m++)
			{
				_menuLightLeft[m].SetActive(false);
				_menuLightRight[m].SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// Type 1 shows the scatter effect and type 2 the train effect. The stored type tells
	/// closeEffect which pair to hide.
	/// </summary>
	public override void initEffect(int nEffectType)
	{
		_nEffectType = nEffectType;
		if (nEffectType == 1)
		{
			effectObject = _effectScatterText;
			_effectScatterText.transform.localPosition = new Vector3(-1600f, 0f, 0f);
			_effectScatter.SetActive(true);
			_effectScatterText.SetActive(true);
		}
		else if (nEffectType == 2)
		{
			effectObject = _effectTrainText;
			_effectTrainText.transform.localPosition = new Vector3(-1600f, 0f, 0f);
			_effectTrain.SetActive(true);
			_effectTrainText.SetActive(true);
		}
		effectObject.transform.localPosition = new Vector3(-1200f, 0f);
	}

	/// <summary>
	/// Resets the type to 0, so a second call hides nothing.
	/// </summary>
	public override void closeEffect()
	{
		if (_nEffectType == 2)
		{
			_effectTrain.SetActive(false);
			_effectTrainText.SetActive(false);
		}
		else if (_nEffectType == 1)
		{
			_effectScatter.SetActive(false);
			_effectScatterText.SetActive(false);
		}
		effectObject = null;
		_nEffectType = 0;
	}
}
