/*
 * Drives the bottom menu panel of the mahjong bingo slot. V_Create binds the buttons, labels and
 * reward sprites, and every later handler relies on those fields, so it must run first. NGUI
 * click, press and drag events become calls on cs_mjbingo_main, and game-state notifications show
 * or hide buttons, update the win figure and show or clear reward sprites. The auto button flips
 * AutoSpinSwitch on the shared cs_mjbingo_control, and the idle notification reads that flag to
 * decide whether the manual buttons come back. Dragging across the bet button turns horizontal
 * world-space travel into a bet index.
 */
using System;
using System.Collections;
using UnityEngine;

public class cs_ngui_mjbingo_menu : cs_ngui_base
{
    // 按鈕
    protected GameObject _btn_spin;                // 轉拉霸按鈕
    protected GameObject _btn_bet;                 // 押注下注按鈕
    protected GameObject _btn_shuffle;             // 手動洗牌按鈕

    /// <summary>
    /// Shown only while the bet button is held; its active state both gates drag handling and makes
    /// a second press be ignored.
    /// </summary>
    protected GameObject _dragHintH;
    // 設定時的提示(橫式)
    private GameObject _dragHintHArr0 = null;
    private GameObject _dragHintHArr1 = null;
    /// <summary>
    /// World-space x of the touch and the bet index at the moment the bet press began; drag
    /// handling measures from these.
    /// </summary>
    private float _dragStartX = 0.0f;
    private float _dragStartY = 0.0f;
    private int _dragStartVal = 0;

    protected GameObject _btn_auto;               // 自動轉
    protected GameObject _btn_skip_big_win;       // 自動轉跳過盛大勝利
    protected GameObject _obj_auto_skip;
    /// <summary>
    /// Slides the auto-skip panel between a hidden and a shown position and counts long presses on
    /// the auto button.
    /// </summary>
    protected FenmeRel_LongPressController _LPC;
    protected GameObject _btn_paytable;           // 賠率表

    // 資訊類
    protected UILabel _label_bet;      // 押注金額
    protected UILabel _label_win;      // 贏分

    protected UILabel _label_ticket;

    protected int _game_id;
    protected cs_mjbingo_control _game_control;

    /// <summary>
    /// Four reward slots, filled by ShowReward's number argument, so valid slots are 0 to 3.
    /// </summary>
    private UISprite[] _rewardtext = new UISprite[4];

    /// <summary>
    /// Used when ShowReward gets Type 1; ShowReward subtracts one from ID, so IDs 1 to 6 map onto
    /// these six names.
    /// </summary>
    public string[] Graphic = new string[6]
    {
        "mjbingo_word_01",
        "mjbingo_word_04",
        "mjbingo_word_05",
        "mjbingo_word_06",
        "mjbingo_word_02",
        "mjbingo_word_03"
    };
    /// <summary>
    /// Used for Type 0, IDs 1 to 4.
    /// </summary>
    public string[] Line = new string[4]
    {
        "mjbingo_word_07",
        "mjbingo_word_08",
        "mjbingo_word_09",
        "mjbingo_word_10"
    };
    /// <summary>
    /// Used for Type 2, IDs 1 to 5.
    /// </summary>
    public string[] MJReward = new string[5]
    {
        "mjbingo_word_11",
        "mjbingo_word_12",
        "mjbingo_word_13",
        "mjbingo_word_14",
        "mjbingo_word_15"
    };
    /// <summary>
    /// Used for Type 3, IDs 1 to 6.
    /// </summary>
    public string[] Ready = new string[6]
    {
        "mjbingo_word_16",
        "mjbingo_word_17",
        "mjbingo_word_18",
        "mjbingo_word_19",
        "mjbingo_word_20",
        "mjbingo_word_21"
    };

    /// <summary>
    /// Registers with GameStateObs so that V_OnNguiBridge receives the game-state notifications
    /// handled below.
    /// </summary>
    public cs_ngui_mjbingo_menu(GameObject source)
        : base(false, true, source)
    {
        _prefabName = "inGameMJBingo/panel_Menu";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        // The controller is read once here; some click and press branches check it for null, but
        // V_OnNguiBridge does not.
        _game_control = cs_main.getInstance.getCsMJBingo;
        _game_id = cs_player_self_data.getInstance.table_Info.game_id;
        _btn_bet = bindGameObject("menu_button_1/btn_bet");
        _btn_shuffle = bindGameObject("menu_button_1/btn_shuffle");

        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");

        cs_player_self_data csPlayerSelfData = cs_player_self_data.getInstance;

        _btn_paytable = bindGameObject("menu_button_1/btn_info");
        _btn_auto = bindGameObject("menu_button_2/btn_autospin");
        _btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
        // The tick is set again below from the MJBINGO entry of the same array through
        // setAutoSkip, and that is the value left after creation.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(cs_main.getInstance.getCsGc.isAutoSpinSkip[1]);

        _obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");
        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        // The first position (y -565) is the hidden one and the second (y -320) the shown one; the
        // panel starts hidden.
        _LPC.SetMovePosition(new Vector3(193.0f, -565.0f, 0.0f), new Vector3(193.0f, -320.0f, 0.0f));
        _LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);
        _obj_auto_skip.transform.localPosition = new Vector3(193.0f, -565.0f, 0.0f);

        _btn_spin = bindGameObject("menu_button_3/btn_spin");      // 轉拉霸的按扭
        _label_bet = bindLabel("menu_info/lab_bet_num");
        _label_win = bindLabel("menu_info/lab_win_num");
        _label_ticket = bindLabel("menu_info/lab_freeticket");

        bool isAutoSkip = cs_main.getInstance.getCsGc.isAutoSpinSkip[(int)cs_global_data.SlotGameType.MJBINGO];
        setAutoSkip(isAutoSkip);

        // Reward sprites stay hidden until a GAME_GETREWARD notification names a slot.
        for (int i = 0; i < 4; i++)
        {
            _rewardtext[i] = bindSprite(string.Format("win_reward/spt_winreward{0}", i));
            _rewardtext[i].enabled = false;
        }
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Each button acts only while its UIButtonColor is enabled, and hideAllButton and
            // openSelectButton switch that through the first UIButton component.
            if (e.fromGameObj.Equals(_btn_spin) == true &&
                _btn_spin.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_mjbingo_main.getInstance.onSpin(false);
            }
            else if (e.fromGameObj.Equals(_btn_bet) == true &&
                _btn_bet.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_mjbingo_main.getInstance.upBetNumber();
            }
            else if (e.fromGameObj.Equals(_btn_paytable) == true &&
                _btn_paytable.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_mjbingo_main.getInstance.showPaytable();
            }
            else if (e.fromGameObj.Equals(_btn_shuffle) == true &&
                _btn_shuffle.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_mjbingo_main.getInstance.SendShuffle();
            }
            else if (e.fromGameObj.Equals(_btn_auto) == true &&
               _btn_auto.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // The auto toggle goes through only when the long-press controller allows the
                // depending button to be clicked.
                if (_LPC.CheckDependButtonCanClick() == true &&
                    _game_control != null)
                {
                    if (_game_control.AutoSpinSwitch == false)
                    {
                        SetAuto(true);
                    }
                    else
                    {
                        SetAuto(false);
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                this.SetAutoSkipFlag((uint)cs_global_data.AutoSpinSkipMinLeve.BIG_WIN, _btn_skip_big_win);
                return true;
            }

            // Any other click while the skip panel is out sends it back to its starting position.
            if (_LPC.IsTrigger == true)
            {
                _LPC.MoveToInitialLocalPosition();
            }

            return true;
        }
        else if (e.evnetType == NguiEventType.onPress &&
                (bool)e.value == true)
        {
            // A press while the hint is already up is ignored and reported as unhandled.
            if (_dragHintH.activeSelf == true)
            {
                return false;
            }

            if (e.fromGameObj.Equals(_btn_bet))
            {
                // 記錄
                _dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
                // Records where the drag starts, in world x, and which bet index was current, so
                // later drag events can compute an offset.
                _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                _dragStartVal = cs_mjbingo_main.getInstance.Current_bet_index;

                // 淡入
                _dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
                _dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
                _dragHintH.SetActive((bool)e.value);
            }
            else if (e.fromGameObj.Equals(_btn_auto) == true &&
                _game_control != null &&
                _game_control.AutoSpinSwitch == false)
            {
                // A long press on auto counts only while auto spin is off; releasing stops the
                // count below.
                _LPC.StartLongPressCount();
            }

            return (bool)e.value;
        }
        else if (e.evnetType == NguiEventType.onPress &&
                (bool)e.value == false)
        {
            if (e.fromGameObj.Equals(_btn_bet))
            {
                // 關閉提示
                _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r,
                                            _dragHintHArr0.GetComponent<UISprite>().color.g,
                                            _dragHintHArr0.GetComponent<UISprite>().color.b,
                                            0.0f);
                _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r,
                                            _dragHintHArr0.GetComponent<UISprite>().color.g,
                                            _dragHintHArr0.GetComponent<UISprite>().color.b,
                                            0.0f);
                _dragHintH.SetActive((bool)e.value);
            }
            else if (e.fromGameObj.Equals(_btn_auto) == true &&
                _game_control != null &&
                _game_control.AutoSpinSwitch == false)
            {
                _LPC.StopLongPressCount();
            }

            return (bool)e.value;
        }
        else if (e.evnetType == NguiEventType.onDrag &&
           e.fromGameObj.Equals(_btn_bet) == true &&
           _btn_bet.GetComponent<UIButtonColor>().isEnabled == true &&
           _dragHintH.activeSelf == true)
        {
            // 若超過寬度 限制拉超過不然會跑到預設押注行數
            int temp_val = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);

            if (temp_val < 0)
            {
                temp_val = 0;
            }

            // goBetNumber is called only when the index actually changes, so drag events within
            // the same step do nothing.
            if (temp_val != cs_mjbingo_main.getInstance.Current_bet_index)
            {
                cs_mjbingo_main.getInstance.goBetNumber(temp_val);
            }
        }


        // Events not matched above, including drags outside the bet button, report as unhandled.
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case (int)GameState.NOTIFY_KIND.GAME_DOTWEEN_COMPLETE:                  // 一轉結束
                    // args[0] must be a boxed double; any other boxed type throws on this cast.
                    double win = (double)args[0];
                    setWinNum(win);
                    break;
                case (int)GameState.NOTIFY_KIND.GAME_IDLE:
                    // On idle everything is hidden, then the manual buttons return only when auto
                    // spin is off, so they stay hidden while auto spin runs.
                    hideAllButton();       // 隱藏所有按鈕

                    if (_game_control.AutoSpinSwitch == false)
                    {
                        // 顯示可點按鈕
                        openSelectButton(true,                  // 轉拉霸按鈕
                                        _btn_bet,
                                        _btn_paytable,
                                        _btn_spin,
                                        _btn_shuffle
                                        );
                    }
                    break;
                // Collecting a reward hides the buttons, resets the win display to zero and clears
                // the reward sprites.
                case (int)GameState.NOTIFY_KIND.GAME_PLAYER_CTRL_GETREWARD:
                    hideAllButton();       // 隱藏所有按鈕
                    setWinNum(0);
                    DisShowReward();
                    break;
                case (int)GameState.NOTIFY_KIND.GAME_GETREWARD:
                    // Arguments are Type, 1-based ID and slot number, passed straight to
                    // ShowReward.
                    ShowReward((int)args[0], (int)args[1], (int)args[2]);
                    break;
                case (int)GameState.NOTIFY_KIND.GAME_JACKPOT_COMPETE:
                    // True hides the buttons; false reopens them without checking auto spin,
                    // unlike the idle case.
                    if ((bool)args[0] == true)
                    {
                        hideAllButton();
                    }
                    else
                    {
                        openSelectButton(true,                  // 轉拉霸按鈕
                                        _btn_bet,
                                        _btn_paytable,
                                        _btn_spin,
                                        _btn_shuffle
                                        );
                    }
                    break;
                case (int)GameState.NOTIFY_KIND.AUTO_GAMBLE:
                case (int)GameState.NOTIFY_KIND.AUTO_GAMBLE_NUMBER:               // 自動賭博次數
                case (int)GameState.NOTIFY_KIND.AUTO_SELECT_CARD:
                    if (_game_control.AutoSpinSwitch == false)
                    {
                        _game_control.AutoSpinSwitch = false;               // 暫不執行自動模式
                    }
                    break;
                case (int)GameState.NOTIFY_KIND.GAME_FREEGAME_RESULT:
                    {
                        // Auto spin is switched off here without changing the auto button's
                        // sprite, which SetAuto(false) would do.
                        _game_control.AutoSpinSwitch = false;
                        break;
                    }     
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Visibility acts on the whole panel object.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }


    // 設定押注金額
    public void setBetNum(int num)
    {
        _label_bet.text = GMethod.conversionCashPoint(num, 3, ",");
    }

    // 設定免費券數
    public void setFreeTicket(int num)
    {
        _label_ticket.text = num.ToString();
    }

    // 設定贏分
    public void setWinNum(double num, bool callByGamble = false)
    {
        // The label scrolls toward num through cs_scroll_value, with 0.6 as its duration argument.
        _label_win.GetComponent<cs_scroll_value>()
                  .PlayScrollValue(num, 0.6f);
    }

    // 開啟特定按鈕
    /// <param name="btn_buf">按鈕的陣列</param>
    public virtual void openSelectButton(bool spin_btn, params GameObject[] btn_buf)
    {
        // The spin button is shown or hidden outright. The listed buttons are enabled through
        // their first UIButton if they have one, and only activated if they have none.
        _btn_spin.SetActive(spin_btn);
        for (int ii = 0; ii < btn_buf.Length; ++ii)
        {
            UIButton[] btn = btn_buf[ii].GetComponents<UIButton>();
            if (btn.Length > 0)
            {
                btn[0].isEnabled = true;
            }
            else
            {
                btn_buf[ii].SetActive(true);
            }
        }
    }

    // 隱藏所有按鈕
    public void hideAllButton()
    {
        // The auto button is not in this list, so it stays usable during auto spin and can stop
        // it.
        _btn_spin.SetActive(false);
        GameObject[] _buf = null;
        /***** [客製化反應區域] *****/
        _buf = new GameObject[] { _btn_bet,
                                  _btn_paytable,
                                  _btn_shuffle
                                };
        for (int ii = 0; ii < _buf.Length; ++ii)
        {
            UIButton[] btn = _buf[ii].GetComponents<UIButton>();
            if (btn.Length > 0)
            {
                btn[0].isEnabled = false;
            }
            else
            {
                _buf[ii].SetActive(false);
            }
        }

        // 關閉提示
        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r,
                                    _dragHintHArr0.GetComponent<UISprite>().color.g,
                                    _dragHintHArr0.GetComponent<UISprite>().color.b,
                                    0.0f);
        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r,
                                    _dragHintHArr0.GetComponent<UISprite>().color.g,
                                    _dragHintHArr0.GetComponent<UISprite>().color.b,
                                    0.0f);
        _dragHintH.SetActive(false);
    }


    //顯示獎勵
    public void ShowReward( int Type, int ID, int number)
    {
        // IDs arrive 1-based. For example, Type 2, ID 3 and number 1 show MJReward[2] in slot 1.
        // An ID or number outside the array ranges throws. A Type outside 0 to 3 enables the slot
        // with whatever sprite name it already had.
        ID--;

        _rewardtext[number].enabled = true;

        switch (Type)
        {
            case 0:
                _rewardtext[number].spriteName = Line[ID];
                break;
            case 1:
                _rewardtext[number].spriteName = Graphic[ID];
                break;
            case 2:
                _rewardtext[number].spriteName = MJReward[ID];
                break;
            case 3:
                _rewardtext[number].spriteName = Ready[ID];
                break;
        }
    }

    //隱藏獎勵
    public void DisShowReward()
    {
        // Only disables the four sprites; their sprite names stay for the next ShowReward.
        for(int i = 0;i < 4; i++ )
        {
            _rewardtext[i].enabled = false;
        }
       
    }

    protected virtual void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject sptTick = gObj.transform.Find("sprite_tick").gameObject;
        bool isTick = false;

        // Toggles the MJBINGO entry regardless of the flag argument. If the tick was off, the
        // entry becomes true, the tick shows, and the server action sends 1; turning it off sends
        // 0.
        isTick = cs_main.getInstance.getCsGc.isAutoSpinSkip[(int)cs_global_data.SlotGameType.MJBINGO];
        cs_main.getInstance.getCsGc.isAutoSpinSkip[(int)cs_global_data.SlotGameType.MJBINGO] = !isTick;
        sptTick.SetActive(!isTick);

        cs_net_sender.getInstance.sendClientAction((uint)GameClientAction.CLIENT_AUTO_SKIP_SETTING, 13, (isTick == true) ? 0 : 1);
    }

    public void SetAuto(bool isAuto)
    {
        if (isAuto == true)
        {
            // 更換自動轉為停止
            UISprite lb_autospin = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
            // Sprite names get a _tw suffix for the "Chinese" and "Simplified" languages and _us
            // for every other language.
            string btn_stop_str = "mjbingo_stop";
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                btn_stop_str += "_tw";
            }
            else
            {
                btn_stop_str += "_us";
            }
            lb_autospin.spriteName = btn_stop_str;

            _game_control.AutoSpinSwitch = true;

            // Restarts the auto-spin timer, and requests an automatic spin immediately only when
            // no spin is already running.
            _game_control.AutoSpinTimer = 0;

            if (_game_control.isSpin == false)
            {
                _game_control.isAutoSpin = true;
            }
        }
        else
        {
            // 更換停止為自動轉
            UISprite lb_autospin = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
            string btn_stop_str = "mjbingo_auto";
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                btn_stop_str += "_tw";
            }
            else
            {
                btn_stop_str += "_us";
            }
            lb_autospin.spriteName = btn_stop_str;

            // Turning auto off only clears the switch; a spin already in progress is left to
            // finish.
            _game_control.AutoSpinSwitch = false;
        }
    }

    //=============================
    //== AUTO介面勾勾設定區 ==
    //=============================
    public void setAutoSkip(bool isAutoSkip)
    {
        // Only sets the tick's visibility; the stored skip flag is left unchanged.
        GameObject sptTick = _btn_skip_big_win.transform.Find("sprite_tick").gameObject;
        sptTick.SetActive(isAutoSkip);
    }

    public void ShowFirstAutoSkipHinetComplete()
    {
    }
}
