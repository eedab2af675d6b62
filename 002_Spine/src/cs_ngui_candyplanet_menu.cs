/*
 * Drives the bottom control bar of this slot game's NGUI screen. V_Create binds buttons, labels
 * and tip objects by path and picks language-specific art. V_OnNguiWndEvent turns clicks, presses
 * and drags into calls on the slot main object and the game control. V_OnNguiBridge reacts to
 * numbered game-state notifications by enabling buttons, resetting auto-spin and showing win,
 * combo and free-spin info. Auto-spin state lives on the shared game control, and
 * initAutoSpinCount refills its count from VIP data before redrawing the digit sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_candyplanet_menu : cs_ngui_slot_menu
{
	private GameObject _oUiMenu;

	private GameObject _oShowMul;
	/// <summary>
	/// Combo-number clone kept for reuse by the next setShowWinMul call; null whenever the last
	/// call asked for auto-kill, so the next call instantiates a fresh copy.
	/// </summary>
	private GameObject _saveMulObj;

	private GameObject _oFreeSpin;
	private UISprite _freespinNum;
	private GameObject _freespinWord_tw;
	private GameObject _freespinWord;

	private GameObject _oEnterFreeSpinParent;
	private GameObject _oEnterFreeSpinLang;

	/// <summary>
	/// Off-screen target used when playScatterBeginTip type 0 slides the whole menu down.
	/// </summary>
	private Vector3 _hideUIMenuPos = new Vector3(0f, -1000f, 0f);
	/// <summary>
	/// The scatter panel starts here and returns here on type 2; only its y differs from the shown
	/// position.
	/// </summary>
	private Vector3 _hideEnterFreeSpinPos = new Vector3(-180f, -1000f, 0f);
	private Vector3 _showEnterFreeSpinPos = new Vector3(-180f, 0, 0f);

	/// <summary>
	/// Flipped on every changeInfoAutoOrFreespin call; setShowFreeSpin shows the free-spin tip only
	/// while this is true.
	/// </summary>
	private bool _isShowFreeSpinInfo = false;
	/// <summary>
	/// Count set by notification 1154, separate from the inherited _freespintimes used by cases
	/// 1003 and 1113.
	/// </summary>
	private int _freespinTimes = 0;

	private cs_candyplanet_control _candyplanet_control;

	public cs_ngui_candyplanet_menu(int slot_id, bool changeSprite = false)
		: base(slot_id, changeSprite)
	{
	}

	/// <summary>
	/// Must run before anything reads _game_control or _candyplanet_control, which is why V_Create
	/// calls it before binding.
	/// </summary>
	public override void setGameControl()
	{
		_game_control = cs_main.getInstance.getCsGc;
		_candyplanet_control = cs_main.getInstance.getCsCandyplanet;
		_gameMain = cs_slot_main.getInstance;
	}

	// 建構Menu的各項物件
	protected override void V_Create()
	{
		cs_player_self_data game_data = cs_player_self_data.getInstance;
		int bet_id = (int)game_data.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID(bet_id);

		setGameControl();

		_game_id = game_data.table_Info.game_id;

		// menu
		_oUiMenu = bindGameObject("menu");
		_btn_bet_up = bindGameObject("menu/menu_button_1/button_bet_up");
		_btn_bet_down = bindGameObject("menu/menu_button_1/button_bet_down");
		_btn_bet = bindGameObject("menu/menu_button_1/button_bet");
		_btn_linemax = bindGameObject("menu/menu_button_1/button_line");
		_btn_gamble = bindGameObject("menu/menu_button_1/button_gamble");
		_btn_fastSpin = bindGameObject("menu/menu_button_1/button_fastspin");
		_dragHintH = bindGameObject("menu/menu_button_1/dragHintH");
		_dragHintHArr0 = bindGameObject("menu/menu_button_1/dragHintH/dragHintHArr0");
		_dragHintHArr1 = bindGameObject("menu/menu_button_1/dragHintH/dragHintHArr1");
		_dragHintV = bindGameObject("menu/menu_button_1/dragHintV");

		// Stored skip flags are read once here only to set each skip button's tick sprite.
		bool isAutoSpinSkip_BigWin = _game_control.isAutoSpinSkip[1];
		bool isAutoSpinSkip_FreeSpin = _game_control.isAutoSpinSkip[4];
		bool isAutoSpinSkip_BonusGame = _game_control.isAutoSpinSkip[6];

		_btn_paytable = bindGameObject("menu/menu_button_1/button_paytable");

		// menu_button_2
		_btn_auto = bindGameObject("menu/menu_button_2/button_auto");

		_btn_skip_big_win = bindGameObject("menu/menu_button_2/object_auto_skip/button_skip_big_win");
		_btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(isAutoSpinSkip_BigWin);
		_btn_skip_free_spin = bindGameObject("menu/menu_button_2/object_auto_skip/button_skip_free_spin");
		_btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(isAutoSpinSkip_FreeSpin);
		_btn_skip_bonus_game = bindGameObject("menu/menu_button_2/object_auto_skip/button_skip_bonus_game");
		_btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(isAutoSpinSkip_BonusGame);
		_obj_auto_skip = bindGameObject("menu/menu_button_2/object_auto_skip");

		// Long-press controller on the auto-skip panel; a long press on the auto button starts its
		// count, and its trigger callback fires when the press completes.
		_LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
		_LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);

		_obj_auto_skip.transform.localPosition = new Vector3(193.0f, -565.0f, 0.0f);

		_auto_number = new GameObject[4];
		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i] = bindGameObject("menu/menu_button_2/button_auto/Number_" + i);
			_auto_number[i].GetComponent<UISprite>().MakePixelPerfect();
		}

		// menu_button_3
		_btn_spin = bindGameObject("menu/menu_button_3/button_spin");

		// menu info
		_label_bet = bindLabel("menu/menu_info/label_bet_num");
		_label_line = bindLabel("menu/menu_info/label_line_num");
		_object_first_play = bindGameObject("menu/menu_button_2/button_auto/FirstPlayHintAnchor");
		_object_first_auto_skip = bindGameObject("menu/menu_button_2/button_auto/anchor_first_auto_skip_hint");

		int tournament_status = _candyplanet_control.getMachineConfig.isTournament;

		// When the helper returns true the auto-skip hint is hidden; in tournament mode with no
		// stored FirstTournamentSpin key, the first-play hint is hidden too.
		if (GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstPlay", _object_first_play))
		{
			_object_first_auto_skip.SetActive(false);

			if (tournament_status == 1 &&
				PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
			{
				_object_first_play.SetActive(false);
			}
		}
		else
		{
			// Flag index 8 records that the first auto-skip hint was already dismissed.
			bool isSkippedFirstAutoSkipHint = _game_control.isAutoSpinSkip[8];

			if (isSkippedFirstAutoSkipHint)
			{
				_object_first_auto_skip.SetActive(false);
			}
			else
			{
				_object_first_auto_skip.SetActive(true);
			}
		}

		_label_total = bindLabel("menu/menu_info/label_total_num");
		_label_win = bindLabel("menu/menu_info/label_win_num");

		_LPC.SetMovePosition(new Vector3(148.0f, -565.0f, 0.0f), new Vector3(148.0f, 30.0f, 0.0f));

		// combo effect
		_oShowMul = bindGameObject("menu/combo_effect/combo_num");
		_oShowMul.SetActive(false);

		// freespin
		_oFreeSpin = bindGameObject("menu/free_spin_tip");
		_freespinNum = bindSprite("menu/free_spin_tip/Number_0");
		_freespinWord_tw = bindGameObject("menu/free_spin_tip/Sprite(word)_tw");
		_freespinWord = bindGameObject("menu/free_spin_tip/Sprite(word)");
		_oFreeSpin.SetActive(false);

		string langStr = Localization.language;
		// Only the "Chinese" and "Simplified" language names use the tw art; every other language
		// gets the English sprites.
		if (langStr != "Chinese" && langStr != "Simplified")
		{
			_freespinWord.SetActive(true);
			_freespinWord_tw.SetActive(false);
		}
		else
		{
			_freespinWord.SetActive(false);
			_freespinWord_tw.SetActive(true);
		}

		// FreeSpin ShowTime
		_oEnterFreeSpinParent = bindGameObject("panelScatter");
		GameObject enterFreeSpin_Chinese = bindGameObject("panelScatter/tw");
		GameObject enterFreeSpin_English = bindGameObject("panelScatter/us");
		// The scatter panel is parked off-screen until playScatterBeginTip type 1 slides it in.
		_oEnterFreeSpinParent.transform.localPosition = _hideEnterFreeSpinPos;

		if (langStr != "Chinese" && langStr != "Simplified")
		{
			_oEnterFreeSpinLang = enterFreeSpin_English;
			enterFreeSpin_Chinese.SetActive(false);
			enterFreeSpin_English.SetActive(true);
		}
		else
		{
			_oEnterFreeSpinLang = enterFreeSpin_Chinese;
			enterFreeSpin_Chinese.SetActive(true);
			enterFreeSpin_English.SetActive(false);
		}

		hideAllButton(false);

		setOrder(DefNguiOrder.SLOT_MENU);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// Any click closes the first auto-skip hint, whichever object was clicked.
			if (_object_first_auto_skip.activeSelf)
				_object_first_auto_skip.SetActive(false);

			// Each button acts only while its UIButtonColor is enabled, so a disabled button's
			// click falls through to the long-press reset below.
			if (e.fromGameObj.Equals(_btn_spin) && _btn_spin.GetComponent<UIButtonColor>().isEnabled)
			{
				_gameMain.onSpin(false, _isFastSpin);
				GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
			}
			else if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled)
			{
				_gameMain.upBetNumber();
			}
			else if (e.fromGameObj.Equals(_btn_bet_up) && _btn_bet_up.GetComponent<UIButtonColor>().isEnabled)
			{
				_gameMain.upBetNumber();
			}
			else if (e.fromGameObj.Equals(_btn_bet_down) && _btn_bet_down.GetComponent<UIButtonColor>().isEnabled)
			{
				_gameMain.downBetNumber();
			}
			else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled)
			{
				_gameMain.showPaytable();
			}

			// 自動玩
			else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled)
			{
				// Auto starts only when not already running and the count is positive; any other
				// click stops it and redraws the count with the "auto" label.
				if (_LPC.CheckDependButtonCanClick() && _candyplanet_control != null)
				{
					if (!_candyplanet_control.AutoSpinSwitch && _candyplanet_control.autoSpinCount > 0)
					{
						initAutoSpinCount(true);
						_candyplanet_control.AutoSpinSwitch = true;
						_candyplanet_control.AutoSpinTimer = 0;

						// isAutoSpin is set only when no spin is in progress.
						if (!_candyplanet_control.isSpin)
						{
							_candyplanet_control.isAutoSpin = true;
						}
						

						GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
					}
					else
					{
						_candyplanet_control.AutoSpinSwitch = false;
						initAutoSpinCount(false);
					}
				}
			}

			// 略過視窗選項
			else if (e.fromGameObj.Equals(_btn_skip_big_win))
			{
				// Skip buttons return immediately, so clicking them does not move the long-press
				// panel back.
				SetAutoSkipFlag(4u, _btn_skip_big_win);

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

			// Clicks on other objects collapse the auto-skip panel once the long press has
			// triggered it.
			if (_LPC.IsTrigger)
			{
				_LPC.MoveToInitialLocalPosition();
			}

			// Every click is reported as handled.
			return true;
		}

		if (e.evnetType == NguiEventType.onPress)
		{
			if ((bool)e.value == true)
			{
				// A new press is ignored while a drag hint is already showing.
				if (_dragHintH.activeSelf || _dragHintV.activeSelf)
				{
					return false;
				}

				if (e.fromGameObj.Equals(_btn_bet))
				{
					SetPress(_btn_bet, true);

					_dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;

					// Records the world x of the touch and the bet index at press time; the drag
					// handler measures all movement from these.
					_dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;

					_dragStartVal = _gameMain.Current_bet_index;

					_dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
					_dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;

					_dragHintH.SetActive((bool)e.value);
				}
				else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButton>().isEnabled)
				{
					SetPress(_btn_gamble, true);
				}
				else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButton>().isEnabled)
				{
					SetPress(_btn_paytable, true);
				}
				else if (e.fromGameObj.Equals(_btn_auto) && _candyplanet_control != null && !_candyplanet_control.AutoSpinSwitch)
				{
					_LPC.StartLongPressCount();
				}
			}
			else
			{
				if (e.fromGameObj.Equals(_btn_bet))
				{
					SetPress(_btn_bet, false);

					// Release clears the arrow alpha so the hint is invisible the next time it is
					// activated.
					_dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
					_dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);

					_dragHintH.SetActive((bool)e.value);
				}
				else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButton>().isEnabled)
				{
					SetPress(_btn_gamble, false);
				}
				else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButton>().isEnabled)
				{
					SetPress(_btn_paytable, false);
				}
				else if (e.fromGameObj.Equals(_btn_auto) && _candyplanet_control != null && !_candyplanet_control.AutoSpinSwitch)
				{
					_LPC.StopLongPressCount();
				}
			}

			// Returns true for a press and false for a release.
			return (bool)e.value;
		}

		if (e.evnetType == NguiEventType.onDrag)
		{
			if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled && _dragHintH.activeSelf)
			{
				// Each 0.121012 world units of horizontal drag is one bet step; e.g. start index 3
				// dragged +0.25 gives 3 + floor(2.07) = 5, and dragged -0.05 gives 3 +
				// floor(-0.41) = 2.
				int dragValue = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);

				// Dragging far left clamps at index 0.
				if (dragValue < 0)
				{
					dragValue = 0;
				}

				// goBetNumber is called only when the index actually changes, not on every drag
				// event.
				if (dragValue != _gameMain.Current_bet_index)
				{
					_gameMain.goBetNumber(dragValue);
				}
			}
		}

		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		SubjectKind kind = suject.getSubjectKind();

		switch (kind)
		{
			case SubjectKind.GAME_STATE:
				{
					switch (notify_kind)
					{
						// 數字
						case 999:
							{
								// Win amount in args[1] is shown only when the notification is for
								// this player's seat.
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									double money = (double)args[1];
									setWinNum(money);
								}
							}

							break;
						
						
						// 狀態：待機
						case 1000:
							{
								hideAllButton(false);
								// Idle state: bet, paytable and fast-spin buttons are enabled,
								// gamble is not, and auto-spin is switched off with its count
								// refilled.
								openSelectButton(true, new GameObject[] { _btn_bet, _btn_bet_up, _btn_bet_down, _btn_paytable, _btn_fastSpin });

								_candyplanet_control.AutoSpinSwitch = false;
								initAutoSpinCount(false);
							}
							break;
						
						// 狀態：線註改變啟動
						case 1001:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									hideAllButton(false);

									bool canShow = (bool)args[1];

									// args[2] is the remaining auto count; a non-positive count
									// also turns the auto switch off before the digits are redrawn
									// with the "stop" label.
									if (canShow)
									{
										int autoSpinCount = (int)args[2];
										
										// 變換線看線的時候會把AUTO數字重算一次，但是此時要判斷當前隻數是否不為0了，用Bottom_logic接過來的值印數字
										if (autoSpinCount <= 0)
											_candyplanet_control.AutoSpinSwitch = false;

										setAutoSpinCount(true, autoSpinCount);
									}
								}
							}

							break;
						// 狀態：轉輪動
						case 1002:
							{
								hideAllButton(false);
								// Same as idle but gamble is also enabled; the auto count is
								// refilled while the switch is left unchanged.
								openSelectButton(true, new GameObject[] { _btn_bet, _btn_bet_up, _btn_bet_down, _btn_gamble, _btn_paytable, _btn_fastSpin });

								initAutoSpinCount(false);
							}
							break;

						// 狀態：FS
						case 1003:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									// The sprite counter and _freespintimes are used only when the
									// TMPro number is not in use for this slot.
									if (!UseTMProFreeSpinNumber(_slot_id))
									{
										setFreeSpinNum((int)args[1]);
										_freespintimes = (int)args[1];
										_object_free_spin.SetActive(true);
									}
								}
							}
							break;

						// 狀態：Free Spin 轉輪停止
						case 1004:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									if (_object_free_spin != null)
										_object_free_spin.SetActive(false);
									doAtFreespinEnd();
								}
							}
							break;

						// 狀態：Free Spin Intro 進入
						case 1005:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									hideAllButton(false);
								}
							}
							break;

						// FreeSpin 轉動中增加次數
						case 1113:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									if (!UseTMProFreeSpinNumber(_slot_id))
									{
										// Added spins in args[1] are shown on top of the count
										// stored by case 1003.
										setFreeSpinNum((int)args[1] + _freespintimes);
										if (_object_free_spin != null)
											_object_free_spin.SetActive(true);
									}
								}
							}
							break;

						// Bonus & FreeSpin 開關
						case 1007:
						case 1008:
						case 1009:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									// Auto-spin is stopped only when it is already off or has no
									// spins left; a running auto-spin with spins remaining is
									// kept.
									if (!_candyplanet_control.AutoSpinSwitch || _candyplanet_control.autoSpinCount <= 0)
									{
										_candyplanet_control.AutoSpinSwitch = false;
										initAutoSpinCount(false);
									}
								}
							}

							break;
						case 1094:
							{
								_candyplanet_control.AutoSpinSwitch = false;
								initAutoSpinCount(false);
							}
							break;
						// 連續消除金額
						case 1153:
							{
								// args are colour index, value, local position, scroll duration
								// and auto-kill, passed straight to setShowWinMul.
								setShowWinMul((int)args[0], (double)args[1], (Vector3)args[2], (double)args[3], (bool)args[4]);
							}
							break;
						// 有FreeSpin
						case 1154:
							{
								int seatId = (int)args[0];

								if (seatId == cs_player_self_data.getInstance.SeatID)
								{
									_freespinTimes = (int)args[1];
									setShowFreeSpin(_freespinTimes);
								}
							}
							break;
						// 沒有FreeSpin
						case 1155:
							{
								// Zero always takes the hide branch of setShowFreeSpin, restoring
								// the auto button.
								setShowFreeSpin(0);
							}
							break;
						// 顯示FREESPIN 進入動畫
						case 1157:
							{
								playScatterBeginTip((int)args[0], (float)args[1]);
							}
							break;
					}
				}
				break;
		}
	}
	
	public override void setAutoSpinCount(bool start, int num)
	{
		// Values outside 0 to 9999 are ignored so the digit count never exceeds the four digit
		// sprites.
		if (num > 9999 || num < 0)
			return;

		// Sprite name is "auto" or "stop", with "_us" appended for non-Chinese languages, e.g.
		// "stop_us".
		UISprite start_Stop_Button = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
		string bType = "auto";

		if (start == true)
			bType = "stop";

		string langStr = Localization.language;

		if (langStr != "Chinese" && langStr != "Simplified")
			bType += "_us";

		start_Stop_Button.spriteName = bType;
		start_Stop_Button.MakePixelPerfect();

		List<int> autoSpinNum = new List<int>();
		int TempNum = num;
		int j = 0;
		// Digits are collected least significant first, and the do-while yields one digit for
		// zero; e.g. 125 gives [5, 2, 1] and j = 3.
		do
		{
			autoSpinNum.Add(TempNum % 10);
			TempNum /= 10;
			j++;
		} while (TempNum != 0);


		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i].SetActive(false);
		}

		for (int i = 0; i < j; i++)
		{
			_auto_number[i].GetComponent<UISprite>().spriteName = "auto" + autoSpinNum[i];
			_auto_number[i].SetActive(true);
		}

		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i].transform.localScale = Vector3.one;
		}

		int nSize = _auto_number.Length;
		float[] cur_pos = new float[nSize];

		// Digits are centred 36 units apart, with index 0 (the ones digit) at the largest x; for
		// 125 the ones digit sits at 36, tens at 0 and hundreds at -36.
		switch (j)
		{
			case 1:
				setAutoNumPosition(0, 0);
				break;

			case 2:
				{
					setAutoNumPosition(0, 18);
					setAutoNumPosition(1, -18);
				}
				break;

			case 3:
				{
					setAutoNumPosition(0, 36);
					setAutoNumPosition(1, 0);
					setAutoNumPosition(2, -36);
				}
				break;

			case 4:
				{
					setAutoNumPosition(0, 54);
					setAutoNumPosition(1, 18);
					setAutoNumPosition(2, -18);
					setAutoNumPosition(3, -54);
				}
				break;
		}
	}
	
	protected override void setAutoNumPosition(int index, float posX)
	{
		// Reuses the shared _tempPos vector; every digit sits at y = -30.
		_tempPos.x = posX;
		_tempPos.y = -30.0f;
		_auto_number[index].transform.localPosition = _tempPos;
	}	

	private void setShowWinMul(int nColor, double show_num, Vector3 pos, double time, bool bAutoKill)
	{
		GameObject clone;
		// A clone retained from an earlier non-auto-kill call is moved and replayed instead of
		// creating another copy.
		if (_saveMulObj != null)
		{
			clone = _saveMulObj;
		}
		else
		{
			clone = GameObject.Instantiate(_oShowMul);
		}

		// Clones share the template's parent so pos is in the same local space as the template.
		clone.transform.parent = _oShowMul.transform.parent;
		clone.transform.localPosition = pos;
		clone.SetActive(true);

		double showNum = show_num;
		clone.GetComponent<cs_candyplanet_num>().PlayScrollValueCandyplanet(nColor, showNum, time, bAutoKill);

		// Keeping the clone only when bAutoKill is false lets the next combo update the same
		// number object.
		if (bAutoKill)
		{
			_saveMulObj = null;
		}
		else
		{
			_saveMulObj = clone;
		}
	}

	private void setShowFreeSpin(int freespin)
	{
		if (_isShowFreeSpinInfo && freespin > 0)
		{
			int freespinColor = 1;

			// Count 3 maps to sprite 1, 2 to sprite 2, and any other positive count to sprite 3.
			if (freespin == 3)
			{
				freespinColor = 1;
			}
			else if (freespin == 2)
			{
				freespinColor = 2;
			}
			else
			{
				freespinColor = 3;
			}

			// The free-spin tip takes the auto button's place, so the two are never shown together
			// by this method.
			_btn_auto.SetActive(false);

			_oFreeSpin.SetActive(true);
			_freespinNum.spriteName = "candyplanet_digital_blue_" + freespinColor;
		}
		else
		{
			_btn_auto.SetActive(true);
			_oFreeSpin.SetActive(false);
		}
	}

	protected override void doAtFreespinEnd()
	{
		// Clears the count before toggling, so if the toggle turns the info on, setShowFreeSpin(0)
		// still takes the hide branch.
		_freespinTimes = 0;
		changeInfoAutoOrFreespin();
	}

	public override void initAutoSpinCount(bool start)
	{
		// The auto count always comes from the player's VIP level, not from how many auto spins
		// were used.
		cs_vip_factor_data_xml vip_factor_data = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);

		_candyplanet_control.autoSpinCount = vip_factor_data.AutoSpinCount;
		setAutoSpinCount(start, vip_factor_data.AutoSpinCount);
	}

	private void changeInfoAutoOrFreespin()
	{
		// Flips on every call; it is called when the type 2 tween completes and from
		// doAtFreespinEnd.
		_isShowFreeSpinInfo = !_isShowFreeSpinInfo;

		if(_isShowFreeSpinInfo)
		{
			setShowFreeSpin(_freespinTimes);
		}
		else
		{
			setShowFreeSpin(0);
		}
	}

	private void playScatterBeginTip(int type, float time)
	{
		// Type 0 slides the menu off-screen, 1 slides the scatter panel in, 2 slides it out then
		// toggles the free-spin info, 3 refreshes the info and brings the menu back; other values
		// do nothing.
		if (type == 0)
		{
			HOTween.To(_oUiMenu.transform, 
				time, 
				new TweenParms().Prop("localPosition", _hideUIMenuPos).Ease(EaseType.EaseOutCirc)
				);
		}
		// Begin In
		else if (type == 1)
		{
			HOTween.To(
				_oEnterFreeSpinParent.transform,
				time,
				new TweenParms().Prop("localPosition", _showEnterFreeSpinPos).Ease(EaseType.EaseInCirc));
		}
		else if (type == 2)
		{
			HOTween.To(
				_oEnterFreeSpinParent.transform,
				time,
				new TweenParms().Prop("localPosition", _hideEnterFreeSpinPos).OnComplete(changeInfoAutoOrFreespin).Ease(EaseType.EaseInCirc));

		}
		else if (type == 3)
		{
			// Refreshes the tip before the menu slides back so it appears with the current count.
			setShowFreeSpin(_freespinTimes);

			HOTween.To(_oUiMenu.transform, 
				time, 
				new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutCirc));
		}
	}
}
