/*
 * Shared button menu for the nine-square machines. V_Create binds every button and label, then
 * locks the menu. Clicks, presses and drags are routed to the nine-square main. Game state
 * notifications move the menu between idle, spinning, free spin and gamble layouts. Auto spin
 * state is shared with the nine-square control (AutoSpinSwitch, autoSpinCount, isAutoSpin), and
 * the count is reset from the player's VIP data. Machine menus change behaviour through the
 * virtual hooks, such as OtherBtnTouch, otherBtn and setToSpinBtnActive, rather than through the
 * routing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Player button menu of the nine-square slots (spin, stop, auto, bet, gamble, paytable, fast spin).
/// The machine's own layout comes from the game bundle; each machine's menu overrides the hooks below.
/// </summary>
public class cs_ngui_nineSquare_menu : cs_ngui_base, INguiNineSquareMenu
{
	/// <summary>
	/// Taken from cs_main in V_Create, so these are null until the panel has been created.
	/// </summary>
	protected cs_game_control _game_control;
	protected cs_nineSquare_control _nineSquare_control;

	protected GameObject _btn_spin;
	protected GameObject _btn_spinStop;
	protected GameObject _btn_auto;
	protected GameObject _obj_auto_label;
	protected GameObject _obj_auto_skip;
	protected GameObject _obj_first_auto_skip;
	protected FenmeRel_LongPressController _LPC;
	protected GameObject _btn_skip_big_win;
	protected GameObject _btn_gamble;
	protected GameObject _btn_bet;
	protected GameObject _btn_bet_down;
	protected GameObject _btn_paytable;
	protected GameObject _btn_fastSpin;
	protected GameObject _btn_hold1;
	protected GameObject _btn_hold2;
	protected GameObject _btn_hold3;
	protected GameObject _dragHintH;
	protected GameObject _dragHintHArr0;
	protected GameObject _dragHintHArr1;
	protected GameObject[] _auto_number;
	protected GameObject _object_free_spin;
	protected GameObject _light_color;
	protected GameObject _icon_fever_bell;
	protected GameObject _icon_fever_star;

	protected UILabel _label_bet;
	protected UILabel _label_line;
	protected UILabel _label_total;
	protected UILabel _label_win;
	protected UILabel _label_bell;
	protected UILabel _label_star;

	/// <summary>
	/// Local copy of the fast spin state, flipped by the fast spin button and pushed to the main
	/// through SetFastSpin.
	/// </summary>
	protected bool _isFastSpin;
	/// <summary>Screen pixels of horizontal drag on the bet button per bet step.</summary>
	protected float _drageOffX = 40f;
	/// <summary>Y of the auto-spin digits on the auto button.</summary>
	protected float _autoNumStY = 5.5f;

	/// <summary>
	/// The touch x and bet index recorded when the bet button is pressed. Every drag step is
	/// measured from these, not from the previous drag event, so the bet follows the finger's total
	/// movement.
	/// </summary>
	float _dragStartX;
	int _dragStartVal;
	/// <summary>
	/// The number object built by setFreeSpinNum. Each call replaces it with a new one.
	/// </summary>
	GameObject _label_free_spin;
	GameObject _object_total_score_multiplier;

	public cs_ngui_nineSquare_menu() : base(false, true)
	{
		_prefabName = "inGameNineSquare/panel_nineSquare_menu";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_game_control = cs_main.getInstance.getCsGc;
		_nineSquare_control = cs_main.getInstance.getCsNSc;

		_btn_spin = bindGameObject("menu_button_3/button_spin");
		_btn_spinStop = bindGameObject("menu_button_3/button_spinStop");
		_btn_auto = bindGameObject("menu_button_2/button_auto");
		_obj_auto_label = _btn_auto.transform.Find("Label").gameObject;
		// The skip panel starts hidden at y -565 and slides up by 523. changeMode later replaces
		// this target.
		createAutoSkipObj(new Vector3(193f, -565f, 0f), 523);
		// This must come after createAutoSkipObj, which creates the hint. The hint shows only when
		// the OTHER_INDEX skip flag is not set, and not on a tournament machine whose
		// FirstTournamentSpin preference has never been written.
		_obj_first_auto_skip.SetActive(!_game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.OTHER_INDEX]
			&& !(_nineSquare_control.getMachineConfig.isTournament == 1 && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1));

		_btn_gamble = bindGameObject("menu_button_1/button_gamble");
		_btn_bet = bindGameObject("menu_button_1/button_bet");
		_btn_bet_down = bindGameObject("menu_button_1/button_bet_down");
		_btn_paytable = bindGameObject("menu_button_1/button_paytable");
		_btn_fastSpin = bindGameObject("menu_button_1/button_fastspin");
		_btn_hold1 = bindGameObject("menu_button_1/button_hold1");
		_btn_hold2 = bindGameObject("menu_button_1/button_hold2");
		_btn_hold3 = bindGameObject("menu_button_1/button_hold3");
		_dragHintH = bindGameObject("menu_button_1/dragHintH");
		_dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
		_dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
		_dragHintH.SetActive(false);

		// Four digit sprites, Number_0 to Number_3, which is why setAutoSpinCount accepts at most
		// 9999.
		_auto_number = new GameObject[4];
		for (int i = 0; i < _auto_number.Length; i++)
			_auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);

		_label_bet = bindLabel("menu_info/label_bet_num");
		_label_line = bindLabel("menu_info/label_line_num");
		_label_total = bindLabel("menu_info/label_total_num");
		_label_win = bindLabel("menu_info/label_win_num");
		_label_bell = bindLabel("menu_info/label_bell_num");
		_label_star = bindLabel("menu_info/label_star_num");
		_icon_fever_bell = bindGameObject("menu_info/icon_fever_bell");
		_icon_fever_star = bindGameObject("menu_info/icon_fever_star");
		_object_free_spin = bindGameObject("free_spin_info");
		_object_free_spin.SetActive(false);

		setSpecialIcon();
		// The menu starts with spin hidden and the other buttons locked. hideAllButton uses
		// _dragHintH, so it must run after the bindings above.
		hideAllButton();
		setOrder(DefNguiOrder.NINESQUARE_MENU);
	}

	/// <summary>
	/// Binds the auto-skip panel that the long press on auto slides up by moveY from hidePos, and
	/// adds the first-use hint under the auto button.
	/// </summary>
	protected void createAutoSkipObj(Vector3 hidePos, int moveY)
	{
		_obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");
		_btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
		// The tick shows the skip-big-win flag that is already stored in the game control.
		_btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.BIGWIN_INDEX]);
		_LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
		// The long press controller calls ShowFirstAutoSkipHinetComplete when its long press
		// triggers.
		_LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);
		_obj_auto_skip.transform.localPosition = hidePos;
		_LPC.SetMovePosition(hidePos, hidePos + new Vector3(0f, moveY, 0f));

		GameObject hint = GMethod.loadPrefab("_prefab/ngui/autoSkip/anchor_first_auto_skip_hint");
		_obj_first_auto_skip = GameObject.Instantiate(hint) as GameObject;
		// Setting the parent keeps the world transform, so the prefab's local position, scale and
		// rotation are copied back afterwards.
		_obj_first_auto_skip.transform.parent = _btn_auto.transform;
		_obj_first_auto_skip.transform.localPosition = hint.transform.localPosition;
		_obj_first_auto_skip.transform.localScale = hint.transform.localScale;
		_obj_first_auto_skip.transform.localRotation = hint.transform.localRotation;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// Any click dismisses the first-use hint.
			if (_obj_first_auto_skip != null && _obj_first_auto_skip.activeSelf)
				_obj_first_auto_skip.SetActive(false);
			// When a machine hook has used the click, shared handling stops and the event still
			// counts as handled.
			if (!OtherBtnTouch(e))
				return true;

			cs_nineSquare_main main = cs_nineSquare_main.getInstance;
			GameObject go = e.fromGameObj;
			if (go.Equals(_btn_spin))
			{
				// isEnabled counts objects without a UIButton as enabled.
				if (isEnabled(_btn_spin)) main.onSpin(false);
			}
			else if (go.Equals(_btn_spinStop))
				main.sendAction_stopSpin();
			else if (go.Equals(_btn_bet))
			{
				if (isEnabled(_btn_bet)) main.upBetNumber();
			}
			else if (go.Equals(_btn_bet_down))
			{
				if (isEnabled(_btn_bet_down)) main.downBetNumber();
			}
			else if (go.Equals(_btn_gamble))
			{
				if (isEnabled(_btn_gamble)) btngambleEvent();
			}
			else if (go.Equals(_btn_paytable))
			{
				if (isEnabled(_btn_paytable)) main.showPaytable();
			}
			else if (go.Equals(_btn_fastSpin))
				SetFastSpin(!_isFastSpin);
			else if (go.Equals(_btn_hold1) || go.Equals(_btn_hold2) || go.Equals(_btn_hold3))
				main.setdAction_stopColumn(go.Equals(_btn_hold1) ? 0 : go.Equals(_btn_hold2) ? 1 : 2);
			else if (go.Equals(_btn_auto))
			{
				if (isEnabled(_btn_auto) && _LPC.CheckDependButtonCanClick())
				{
					// Auto toggles: on while it is off and spins remain, otherwise off with the count reset.
					if (_nineSquare_control.AutoSpinSwitch == false && _nineSquare_control.autoSpinCount > 0)
					{
						initAutoSpinCount(true);
						_nineSquare_control.AutoSpinSwitch = true;
						_nineSquare_control.AutoSpinTimer = 0;
						// isAutoSpin is raised only when no spin is running at that moment.
						if (_nineSquare_control.isSpin == false)
							_nineSquare_control.isAutoSpin = true;
					}
					else
						AutoBtnDisable();
				}
			}
			else if (go.Equals(_btn_skip_big_win))
			{
				setBigWinSkip();
				// Returning here keeps the skip panel open so the option can be toggled again;
				// every other click below closes a triggered panel.
				return true;
			}

			if (_LPC != null && _LPC.IsTrigger)
				_LPC.MoveToInitialLocalPosition();
			return true;
		}
		else if (e.evnetType == NguiEventType.onPress)
			return OnNguiPressBtn(e);
		else if (e.evnetType == NguiEventType.onDrag)
			OnNguiDragBtn(e);
		// Press returns what OnNguiPressBtn decides, while drag and other events are reported as
		// not handled.
		return false;
	}

	bool isEnabled(GameObject btn)
	{
		UIButton b = btn.GetComponent<UIButton>();
		return b == null || b.isEnabled;
	}

	/// <summary>Machine buttons handled before the shared ones; false means the click was used.</summary>
	protected virtual bool OtherBtnTouch(aNguiEvent e) { return true; }

	/// <summary>Press starts the bet drag or the long-press count on auto; release ends them.</summary>
	protected virtual bool OnNguiPressBtn(aNguiEvent e)
	{
		// For press events, e.value holds true on press and false on release.
		bool press = (bool)e.value;
		if (e.fromGameObj.Equals(_btn_bet))
		{
			SetPress(_btn_bet, press);
			if (press && isEnabled(_btn_bet))
			{
				_dragStartX = UICamera.currentTouch.pos.x;
				_dragStartVal = cs_nineSquare_main.getInstance.Current_bet_index;
				// The drag hint appears on top of the bet button and marks that a drag has
				// started; OnNguiDragBtn does nothing while it is hidden.
				_dragHintH.transform.localPosition = _btn_bet.transform.localPosition;
				_dragHintH.SetActive(true);
			}
			else
				_dragHintH.SetActive(false);
		}
		else if (e.fromGameObj.Equals(_btn_auto) && _nineSquare_control.AutoSpinSwitch == false)
		{
			// The long press count runs only while auto is off, so holding the button during an
			// auto run does not open the skip panel.
			if (press) _LPC.StartLongPressCount();
			else _LPC.StopLongPressCount();
		}
		else if (e.fromGameObj.Equals(_btn_gamble) || e.fromGameObj.Equals(_btn_paytable))
		{
			if (isEnabled(e.fromGameObj)) SetPress(e.fromGameObj, press);
		}
		return press;
	}

	/// <summary>Dragging on the bet button moves the bet one step per _drageOffX pixels.</summary>
	protected virtual void OnNguiDragBtn(aNguiEvent e)
	{
		if (!e.fromGameObj.Equals(_btn_bet) || !_dragHintH.activeSelf)
			return;
		// Example: starting at index 3 and x 100 with 40 px per step, x 185 gives floor(85/40) =
		// 2, so index 5. Because of the floor, any move left, even to x 99, gives −1, so index 2.
		// Only the lower end is clamped, to 0, and goBetNumber is called only when the index
		// actually changes.
		int target = _dragStartVal + Mathf.FloorToInt((UICamera.currentTouch.pos.x - _dragStartX) / _drageOffX);
		if (target < 0) target = 0;
		if (target != cs_nineSquare_main.getInstance.Current_bet_index)
			cs_nineSquare_main.getInstance.goBetNumber(target);
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		int self = cs_player_self_data.getInstance.SeatID;
		switch (notify_kind)
		{
		case NotifyKind.NotifyKind_SpinFinish:
			// Only the player's own seat updates the win label; args[1] is the win as a double.
			if ((int)args[0] == self)
				setWinNum((double)args[1]);
			break;
		case NotifyKind.NotifyKind_SpinStop:
			// The reels stop for whichever seat is named, but only the player's own stop hides the
			// stop button.
			cs_nineSquare_main.getInstance.stopSpin((int)args[0]);
			if ((int)args[0] == self)
				hideSpinStopBtn();
			break;
		case NotifyKind.NotifyKind_Idle:
			// Idle can arrive without args, and then the bell and star counts keep their old
			// values.
			if (args != null)
				setBellAndStarCount((int)args[0], (int)args[1]);
			// Idle layout: lock everything, then reopen spin with bet, bet down, pay table and
			// fast spin, while gamble and the hold buttons stay locked. Auto is switched off and
			// the count goes back to its VIP value.
			hideAllButton();
			setOutBtnActive();
			openSelectButton(true, _btn_bet, _btn_bet_down, _btn_paytable, _btn_fastSpin);
			_nineSquare_control.AutoSpinSwitch = false;
			initAutoSpinCount(false);
			break;
		case NotifyKind.NotifyKind_Spin:
			if ((int)args[0] == self)
			{
				hideAllButton();
				setToSpinBtnActive();
				// args[1] marks an auto spin and args[2] is the count left. A count of 0 or less
				// switches auto off, but 0 is still shown on the button.
				if ((bool)args[1])
				{
					int count = (int)args[2];
					if (count <= 0)
						_nineSquare_control.AutoSpinSwitch = false;
					setAutoSpinCount(true, count);
				}
			}
			break;
		case NotifyKind.NotifyKind_Gamble:
			onGamble();
			break;
		case NotifyKind.NotifyKind_BonusGame:
			if ((int)args[0] == self)
			{
				hideAllButton();
				setToSpinBtnActive();
			}
			break;
		case NotifyKind.NotifyKind_FreeSpin:
			if ((int)args[0] == self)
			{
				hideAllButton();
				setToSpinBtnActive();
				setFreeSpinNum((int)args[1]);
				_object_free_spin.SetActive(true);
			}
			break;
		case NotifyKind.NotifyKind_FeverEnd:
			if ((int)args[0] == self)
				_object_free_spin.SetActive(false);
			break;
		case NotifyKind.NotifyKind_Jackpot:
		case NotifyKind.NotifyKind_BigWin:
		case NotifyKind.NotifyKind_MegaWin:
			// A jackpot or big win ends auto only when auto is not running or has no spins left,
			// so a running auto with spins remaining goes on.
			if ((int)args[0] == self && (!_nineSquare_control.AutoSpinSwitch || _nineSquare_control.autoSpinCount <= 0))
			{
				_nineSquare_control.AutoSpinSwitch = false;
				initAutoSpinCount(false);
			}
			break;
		case NotifyKind.NotifyKind_carshAutoSpinStop:
		case NotifyKind.NotifyKind_Bet1000TimesOrAbove:
			// A crash stop and a bet of 1000 times or more always end auto, whoever's seat it is.
			_nineSquare_control.AutoSpinSwitch = false;
			initAutoSpinCount(false);
			break;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	/// <summary>Buttons that hideAllButton locks and the gamble state offers again.</summary>
	protected virtual GameObject[] otherBtn()
	{
		return new GameObject[] { _btn_bet, _btn_bet_down, _btn_gamble, _btn_paytable, _btn_fastSpin, _btn_hold1, _btn_hold2, _btn_hold3 };
	}

	/// <summary>Hides spin and locks every other button; auto stays usable so a running auto spin can be stopped.</summary>
	public virtual void hideAllButton()
	{
		_btn_spin.SetActive(false);
		foreach (GameObject btn in otherBtn())
		{
			// Null entries are skipped, so a subclass may list buttons its layout does not bind.
			if (btn == null) continue;
			UIButton[] buttons = btn.GetComponents<UIButton>();
			// Buttons that have a UIButton are disabled but stay visible, with only the first
			// component changed; objects without one are hidden instead.
			if (buttons.Length > 0) buttons[0].isEnabled = false;
			else btn.SetActive(false);
		}
		if (_dragHintH != null)
			_dragHintH.SetActive(false);
	}

	public virtual void openSelectButton(bool spin_btn, params GameObject[] btn_buf)
	{
		// The spin button is set by the flag. The listed buttons are enabled, or shown again if
		// they have no UIButton, the reverse of hideAllButton.
		_btn_spin.SetActive(spin_btn);
		foreach (GameObject btn in btn_buf)
		{
			if (btn == null) continue;
			UIButton[] buttons = btn.GetComponents<UIButton>();
			if (buttons.Length > 0) buttons[0].isEnabled = true;
			else btn.SetActive(true);
		}
	}

	/// <summary>After a won spin the player may gamble the win or keep betting.</summary>
	protected virtual void onGamble()
	{
		hideAllButton();
		// Unlike idle, this reopens every button in otherBtn, gamble and the hold buttons
		// included.
		openSelectButton(true, otherBtn());
	}

	/// <summary>Enters the double game of the last win.</summary>
	protected virtual void btngambleEvent()
	{
		// Without a connection the click does nothing and the buttons stay as they were.
		if (cs_net_sender.getInstance.isNetConnected())
		{
			hideAllButton();
			cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, 0, 0);
		}
	}

	/// <summary>While the reels run only the stop button shows.</summary>
	protected virtual void setToSpinBtnActive()
	{
		_btn_spin.SetActive(false);
		_btn_spinStop.SetActive(true);
	}

	protected virtual void hideSpinStopBtn()
	{
		_btn_spinStop.SetActive(false);
	}

	/// <summary>Back to idle: the stop button gives way to spin.</summary>
	protected virtual void setOutBtnActive()
	{
		_btn_spinStop.SetActive(false);
	}

	/// <summary>The auto button was switched off by the player.</summary>
	protected virtual void AutoBtnDisable()
	{
		_nineSquare_control.AutoSpinSwitch = false;
		initAutoSpinCount(false);
	}

	protected virtual void onNOFullLPCMove()
	{
		// The plain (not full) mode raises the skip panel from -565 to -65, and full mode raises
		// it to -155.
		_LPC.SetMovePosition(new Vector3(193f, -565f, 0f), new Vector3(193f, -65f, 0f));
	}

	public void changeMode(bool isFullMode)
	{
		if (isFullMode)
			_LPC.SetMovePosition(new Vector3(193f, -565f, 0f), new Vector3(193f, -155f, 0f));
		else
			onNOFullLPCMove();
	}

	public virtual void ShowFirstAutoSkipHinetComplete()
	{
		int index = (int)GameConfig.AutoSpinBonusFlagKind.OTHER_INDEX;
		// Runs only once: the flag is set, the hint is hidden and the server is told, and later
		// triggers do nothing.
		if (_game_control.isAutoSpinSkip[index] == false)
		{
			_game_control.isAutoSpinSkip[index] = true;
			_obj_first_auto_skip.SetActive(false);
			cs_net_sender.getInstance.sendClientAction(cs_proto.Action.SKIP_SPEED_OPTION, 7, 1);
		}
	}

	/// <summary>Flips the skip-big-win option; the tick and the value sent show the new state.</summary>
	void setBigWinSkip()
	{
		int index = (int)GameConfig.AutoSpinBonusFlagKind.BIGWIN_INDEX;
		// The new value is stored, shown by the tick and sent to the server, so all three always
		// agree.
		bool now = !_game_control.isAutoSpinSkip[index];
		_game_control.isAutoSpinSkip[index] = now;
		_btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(now);
		cs_net_sender.getInstance.sendClientAction(cs_proto.Action.SKIP_SPEED_OPTION, 4, now ? 1 : 0);
	}

	/// <summary>Pressed buttons show the "_2" frame of their Background sprite, released ones "_1".</summary>
	public virtual void SetPress(GameObject btn, bool isPress)
	{
		foreach (UIButton button in btn.GetComponents<UIButton>())
		{
			GameObject img = button.tweenTarget;
			if (img == null || !img.name.Equals("Background")) continue;
			UISprite sp = img.GetComponent<UISprite>();
			// The last two characters of the sprite name are replaced, so "bet_1" becomes "bet_2"
			// when pressed and changes back when released.
			sp.spriteName = sp.spriteName.Substring(0, sp.spriteName.Length - 2) + (isPress ? "_2" : "_1");
		}
	}

	public virtual void SetFastSpin(bool isOn)
	{
		_isFastSpin = isOn;
		UISprite label = _btn_fastSpin.transform.Find("Label").GetComponent<UISprite>();
		// The word sprite is picked by language plus a suffix for on or off, and MakePixelPerfect
		// resizes the sprite to fit the new name.
		label.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + (isOn ? "_12" : "_11");
		label.MakePixelPerfect();
		cs_nineSquare_main.getInstance.changeFastSpinEnable(_isFastSpin);
	}

	public virtual void initAutoSpinCount(bool start)
	{
		// The count always resets to the full allowance of the player's current VIP level, and is
		// stored in the shared control as well as shown.
		cs_vip_factor_data_xml vip = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
		_nineSquare_control.autoSpinCount = vip.AutoSpinCount;
		setAutoSpinCount(start, vip.AutoSpinCount);
	}

	/// <summary>Shows 0 to 9999 spins left with up to four digit sprites, ones digit rightmost.</summary>
	public virtual void setAutoSpinCount(bool start, int num)
	{
		// A number outside 0 to 9999 leaves the display unchanged.
		if (num > 9999 || num < 0)
			return;
		List<int> digits = new List<int>();
		// The do-while loop makes 0 give a single digit. Digits are collected ones first, so 305
		// gives [5, 0, 3].
		do { digits.Add(num % 10); num /= 10; } while (num > 0);
		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i].SetActive(i < digits.Count);
			_auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);
		}
		// The x positions depend on how many digits there are. For 305, which has three, the ones
		// digit sits at 57, the rightmost spot, and the hundreds at 14.
		float[][] xs = { new[] { 35.5f }, new[] { 46.5f, 25f }, new[] { 57f, 35.5f, 14f }, new[] { 74.6f, 53.1f, 31.6f, 10.1f } };
		for (int i = 0; i < digits.Count; i++)
		{
			_auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + digits[i];
			_auto_number[i].transform.localPosition = new Vector3(xs[digits.Count - 1][i], _autoNumStY, 0f);
		}
		setAutoSpinLabel(start);
	}

	/// <summary>The auto button reads "stop" while auto spin runs and "auto" otherwise.</summary>
	protected virtual void setAutoSpinLabel(bool start)
	{
		UISprite sp = _obj_auto_label.GetComponent<UISprite>();
		// Suffix _9 is used while auto runs and _8 otherwise, after the language prefix.
		sp.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + (start ? "_9" : "_8");
		sp.MakePixelPerfect();
	}

	public void setBetNum(int num)
	{
		_label_bet.text = GMethod.conversionCashPoint(num);
	}

	public void setLineNum(int num)
	{
		_label_line.text = num.ToString();
	}

	public void setTotalNum(int num)
	{
		_label_total.text = GMethod.conversionCashPoint(num);
	}

	public virtual void setWinNum(double num)
	{
		_label_win.text = GMethod.conversionCashPoint(num);
	}

	/// <summary>Bell and star counts (out of 5) that lead to the fever game.</summary>
	public virtual void setBellAndStarCount(int bell, int star)
	{
		_label_bell.text = bell + "/5";
		_label_star.text = star + "/5";
	}

	/// <summary>The fever icons take the bell (3) and star (2) symbols of the machine's plate.</summary>
	public virtual void setFeverIcon(GameObject plate_obj)
	{
		// The icons come from the first unit plate of the machine's plate object, at slots 3 and 2
		// of its icon list.
		IconSprite icons = plate_obj.transform.Find("RotationBase/UnitGroup/UnitPlate1").GetComponent<IconSprite>();
		_icon_fever_bell.GetComponent<SpriteRenderer>().sprite = icons.iconList[3];
		_icon_fever_star.GetComponent<SpriteRenderer>().sprite = icons.iconList[2];
	}

	/// <summary>Machine jackpot or special icon displays; none on the plain menu.</summary>
	public virtual void setSpecialIcon() { }

	public virtual void showMachineJpUi() { }

	public void setFreeSpinNum(int num)
	{
		if (_label_free_spin != null)
			GameObject.Destroy(_label_free_spin);
		_label_free_spin = new GameObject();
		_label_free_spin.transform.parent = _object_free_spin.transform;
		_label_free_spin.transform.localScale = Vector3.one;
		_label_free_spin.transform.localPosition = Vector3.zero;
		createNumber("freespin", num, 5f, _label_free_spin);
	}

	public void addTotalScoreMulti(GameObject go)
	{
		// Must be called before showTotalScoreMulti, which uses this object without checking it.
		_object_total_score_multiplier = go;
		go.transform.parent = _panelGameObj.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(132f, -218f, 0f);
		go.SetActive(false);
	}

	/// <summary>Shows the multiplier x2..x4, scrolls the score from fromScore to toScore, then hides.</summary>
	public void showTotalScoreMulti(bool show, double fromScore, double toScore, int multi)
	{
		_object_total_score_multiplier.SetActive(show);
		// A call with show false only hides the object. The sequence below ends by making such a
		// call.
		if (!show || multi == 1)
			return;
		Transform tf = _object_total_score_multiplier.transform;
		for (int i = 2; i <= 4; i++)
			tf.Find("x" + i).gameObject.SetActive(multi == i);
		cs_scroll_value score = tf.Find("score").GetComponent<cs_scroll_value>();
		// Timeline: the score is set to fromScore at once, scrolls to toScore over 0.4 s after 0.6
		// s, and the object is hidden 1.5 s later, about 2.1 s in all.
		Sequence seq = new Sequence();
		// fromScore is cast to long for the starting display, dropping any fraction.
		seq.AppendCallback(delegate () { score.InitDisplayCashPointValue((long)fromScore); });
		seq.AppendInterval(0.6f);
		seq.AppendCallback(delegate () { score.PlayScrollValue(toScore, 0.4f, true, 0); });
		seq.AppendInterval(1.5f);
		seq.AppendCallback(delegate () { showTotalScoreMulti(false, 0, 0, 1); });
		seq.Play();
	}
}
