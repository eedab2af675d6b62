/*
 * Drives the Super Eight bottom menu. V_Create binds the spin, auto, gamble, bet and paytable
 * buttons, the auto-skip options and info labels, restores tick states and the wager auto count
 * from the game control, and creates the first-auto-skip hint. Game-state notifications then move
 * the panel away and back for the wager menu, animate or reset the gamble button, and stop auto
 * spin on big or mega wins for the local seat. Skip toggles and wager count changes update the
 * shared state on _game_control and are each sent to the server as a client bit-flag action.
 * Several base hooks are overridden with empty bodies.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_superEight_menu : cs_ngui_nineSquare_menu
{
    private GameObject _btn_gamble_bg;

    private GameObject _btn_skip_wager;
    private GameObject _btn_skip_sub;
    private GameObject _btn_skip_add;
    private UILabel _label_wager;
    /// <summary>
    /// Upper bound for wagerAutoCount; the sub button keeps it at 1 or more.
    /// </summary>
    private const int WAGER_AUTO_COUNT_MAX = 5;

    /// <summary>
    /// Used both to pick which isAutoSpinSkip entry SetAutoSkipFlag toggles and as the flag index
    /// sent to the server.
    /// </summary>
    private const uint SKIP_FLAG_BIGWIN = 4;
    private const uint SKIP_FLAG_WAGER = 10;

    public cs_ngui_superEight_menu() : base() { }

    protected override void V_Create()
    {
        _game_control = cs_main.getInstance.getCsGc;
        _nineSquare_control = cs_main.getInstance.getCsNSc;
        _drageOffX = 46;

        _btn_spin = bindGameObject("menu_button_3/button_spin");
        _btn_auto = bindGameObject("menu_button_2/button_auto");
        _btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
        // The tick sprite mirrors the stored BIGWIN skip flag when the menu is built.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.BIGWIN_INDEX]);

        _btn_skip_wager = bindGameObject("menu_button_2/object_auto_skip/button_skip_wager_spin");
        _btn_skip_wager.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.WAGER_INDEX]);

        _btn_skip_sub = bindGameObject("menu_button_2/object_auto_skip/button_sub_wager");
        _btn_skip_add = bindGameObject("menu_button_2/object_auto_skip/button_add_wager");
        _label_wager = bindLabel("menu_button_2/object_auto_skip/button_skip_wager/countLabel");
        _label_wager.text = _game_control.wagerAutoCount.ToString();

        _obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");
        // The long-press controller on the auto-skip group calls ShowFirstAutoSkipHinetComplete
        // when triggered.
        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        _LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);

        _obj_auto_skip.transform.localPosition = new Vector3(193, -565, 0);

        _obj_auto_label = _btn_auto.transform.Find ("Background/Label").gameObject;

        _btn_gamble = bindGameObject("menu_button_1/button_gamble");
        _btn_gamble_bg = bindGameObject("menu_button_1/button_gamble/Background");

        _btn_bet = bindGameObject("menu_button_1/button_bet");
        _btn_paytable = bindGameObject("menu_button_1/button_paytable");
        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");

        _autoNumStY = 9f;
        // Four digit objects under the auto button, Number_0 to Number_3.
        _auto_number = new GameObject[4];
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i] = bindGameObject("menu_button_2/button_auto/Background/Number_" + i);
        }

        _label_bet = bindLabel("menu_info/label_bet_num");
        _label_line = bindLabel("menu_info/label_line_num");
        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");
        _light_color = bindGameObject("panel_ui/light_color");
        _light_color.SetActive(false);

        // The hint is cloned under the auto button, then the prefab's local position, scale and
        // rotation are copied, because assigning transform.parent keeps world values rather than
        // local ones.
        GameObject autoSkipHint = GMethod.loadPrefab("_prefab/ngui/autoSkip/anchor_first_auto_skip_hint");
        _obj_first_auto_skip = GameObject.Instantiate(autoSkipHint) as GameObject;
        _obj_first_auto_skip.transform.parent = _btn_auto.transform;
        _obj_first_auto_skip.transform.localPosition = autoSkipHint.transform.localPosition;
        _obj_first_auto_skip.transform.localScale = autoSkipHint.transform.localScale;
        _obj_first_auto_skip.transform.localRotation = autoSkipHint.transform.localRotation;

        // OTHER_INDEX marks the first auto-skip hint as completed; once it is set the hint stays
        // hidden.
        if (_game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.OTHER_INDEX] == true)
        {
            _obj_first_auto_skip.SetActive(false);
        }
        else
        {
            _obj_first_auto_skip.SetActive(true);
            int isTournament = _nineSquare_control.getMachineConfig.isTournament;

            // On a tournament machine the hint is also hidden while the FirstTournamentSpin
            // preference is still unset (read with default -1).
            if (isTournament == 1 && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
            {
                _obj_first_auto_skip.SetActive(false);
            }
        }

        onNOFullLPCMove();
        setOrder(DefNguiOrder.NINESQUARE_MENU);
    }

    public override void ShowFirstAutoSkipHinetComplete()
    {
        // Runs once: the flag is set before the send, so later triggers do nothing. The server
        // gets the SWITCH bit with value 1.
        if (_game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.OTHER_INDEX] == false)
        {
            _game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.OTHER_INDEX] = true;
            _obj_first_auto_skip.SetActive(false);
            cs_net_sender.getInstance.sendClientAction((uint)G_CLIENT_DEFIND.CGFU_BIT_FLAGS, (int)G_SLOTS_BIT_GAMBLE.SWITCH, 1);
        }
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // The base handler runs first; the cases below add Super Eight behaviour on top of it.
        base.V_OnNguiBridge(suject, notify_kind, args);
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch(notify_kind)
            {
                // When the local seat's round ends, the gamble button animation stops and its
                // sprite resets.
                case NotifyKind.NotifyKind_RoundOver:
                    int seat_id = (int)args[0];
                    if ((int)seat_id == cs_player_self_data.getInstance.SeatID)
                    {
                        gameBleAniDisable();
                    }
                break;
                case NotifyKind.NotifyKind_initWagerMenu:
                    // Moves the menu far off-screen while the wager menu is open; wagerMenuClose
                    // brings it back to the origin, puts the gamble button at y -354 and shows the
                    // spin button again.
                    _panelGameObj.transform.localPosition = new Vector3(10000f, 10000f, 0f);
                break;
                case NotifyKind.NotifyKind_wagerMenuClose:
                    _panelGameObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                    _btn_gamble.transform.localPosition = new Vector3(_btn_gamble.transform.localPosition.x, -354f, 0f);
                    _btn_spin.SetActive(true);
                break;

                case NotifyKind.NotifyKind_GambleDoubleGame:
                    // Starts the gamble background sprite animation at 8 frames per second;
                    // gameBleAniDisable stops it.
                    UISpriteAnimation ani1 = _btn_gamble_bg.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
                    ani1.framesPerSecond = 8;
                    ani1.enabled = true;
                break;

                case NotifyKind.NotifyKind_hideGambleBtn:
                    // Sends the enter-wager request only while the gamble button is still enabled,
                    // because btngambleEvent disables it after sending.
                    if(_btn_gamble.GetComponent<UIButton>().isEnabled)
                        btngambleEvent();
                break;

                case NotifyKind.NotifyKind_wagerActive:

                 WagerBtnShow();

                break;

                case NotifyKind.NotifyKind_BigWin:
                case NotifyKind.NotifyKind_MegaWin:
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Jackpot/NotifyKind_BigWin/NotifyKind_MegaWin");
                    }
                    // Reuses the seat_id local declared in the RoundOver case, since all cases
                    // share one switch scope.
                    seat_id = (int)args[0];
                    // Big and mega wins for the local seat turn auto spin off and reset the auto
                    // count display, only if auto spin was on.
                    if (seat_id == cs_player_self_data.getInstance.SeatID && _nineSquare_control.AutoSpinSwitch)
                    {
                        _nineSquare_control.AutoSpinSwitch = false;
                        initAutoSpinCount(false);
                    }
                    break;
            }
        }
    }

    private void WagerBtnShow()
    {
        // The spin button is hidden even when the bounce below is skipped.
        _btn_spin.SetActive(false);

        // When the gamble background's local y is below 7 there is no bounce; otherwise the button
        // tweens to y -369 and back (two yoyo loops of 0.2 s each).
        if (_btn_gamble_bg.transform.localPosition.y < 7f)
            return;

        Transform tr = _btn_gamble.transform;

        HOTween.To(_btn_gamble.transform,//target
                 0.2f,//time spped
                 new TweenParms()
                     .Prop("localPosition", new Vector3(tr.localPosition.x, -369f, 0f))
                     .Ease(EaseType.Linear)
                     .Loops(2, LoopType.Yoyo)
                 );
    }

    protected override void onGamble()
    {
        // While auto spin is on only the gamble button is offered; otherwise bet and paytable are
        // offered as well.
        hideAllButton();
        GameObject[] otherBtn;

        if (_nineSquare_control.AutoSpinSwitch)
        {
            otherBtn = new GameObject[] { _btn_gamble };
        }
        else
        {
            otherBtn = new GameObject[] { _btn_bet, _btn_paytable, _btn_gamble };
        }
        openSelectButton(true, otherBtn);
    }

    protected override void setToSpinBtnActive()
    {
        _light_color.SetActive(false);
        _btn_spin.SetActive(false);
    }

    protected override void setAutoSpinLabel(bool start)
    {
        UISprite sprite = _obj_auto_label.GetComponent<UISprite>();

        //2014/04/15 英文版按鈕也要顯示AUTO跟STOP
        string spriteName = "supereight_auto";
        // The sprite name joins a base and a language suffix, e.g. start in English gives
        // supereight_stop_us and not started in Chinese gives supereight_auto_tw.
        if (start)
        {
            spriteName = "supereight_stop";
        }

        // Any language other than Chinese or Simplified gets the _us variant.
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            spriteName += "_us";
        }
        else
        {
            spriteName += "_tw";
        }
        sprite.spriteName = spriteName;//在上面已有判斷
        sprite.MakePixelPerfect();
    }

    protected override GameObject[] otherBtn()
    {
        return new GameObject[] { _btn_bet, _btn_gamble, _btn_paytable };
    }

    public override void SetPress(GameObject btn, bool isPress)
    {
        // For each UIButton whose tween target is named Background, the last two characters of the
        // sprite name are replaced with _1, e.g. supereight_button_2 becomes supereight_button_1.
        // A null button or tween target ends the whole loop at once.
        UIButton[] buttons = btn.GetComponents<UIButton>();
        if (buttons.Length <= 0)
            return;

        for (int i = 0, imax = buttons.Length; i < imax; i++)
        {
            UIButton temp_btn = buttons[i];

            if (temp_btn == null) return;

            GameObject img = temp_btn.tweenTarget;

            if (img == null) return;

            if (img.name.Equals("Background"))
            {

                UISprite sp1 = img.GetComponent<UISprite>();
                string name1 = sp1.spriteName;

                string result1 = name1.Substring(0, name1.Length - 2);//去掉 _2
                result1 += "_1";

                if (GameConfig.DEBUG)
                    Debug.Log(name1 + " / " + result1);

                sp1.spriteName = result1;
            }
        }
    }


    protected override void btngambleEvent()
    {
        // Nothing happens while the network is disconnected.
        if (cs_net_sender.getInstance.isNetConnected())
        {
            cs_nineSquare_control m_cs_nsc = cs_main.getInstance.getCsNSc;
            // Clears the auto-enter and show-wager flags before asking the server to enter the
            // wager round with zero arguments.
            m_cs_nsc.isAutoEnterWager = false;
            m_cs_nsc.isShowWagerBtn = false;
            cs_net_sender_slots.getInstance.sendAction((int)G_SLOTS_ACTION.SLOTS_AC_ENTERWAGER, 0, 0);
            gameBleAniDisable();

            // Every UIButton on the gamble object is disabled, so further clicks and hideGambleBtn
            // notifications do not send the request again while it stays disabled.
            UIButton[] buttons = _btn_gamble.GetComponents<UIButton>();
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].isEnabled = false;
            }
        }
    }

    void gameBleAniDisable()
    {
        // Reverses NotifyKind_GambleDoubleGame: the animation is turned off and the sprite name is
        // set back, so the button stops cycling frames.
        UISpriteAnimation ani1 = _btn_gamble_bg.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
        ani1.enabled = false;

        UISprite sp1 = _btn_gamble_bg.GetComponent<UISprite>();
        sp1.spriteName = "supereight_button_2";
    }

    /// <summary>
    /// These base hooks are overridden with empty bodies, so this menu does nothing for them.
    /// </summary>
    protected override void hideSpinStopBtn()
    {

    }
    public override void setFeverIcon(GameObject plate_obj)
    {

    }
    protected override void setOutBtnActive()
    {
    }
    public override void setBellAndStarCount(int bell, int star)
    {
    }

    public override void SetFastSpin(bool isFastSpin)
    {
       
    }

    /// <summary>
    /// Returns false for the three buttons handled here and true for any other object.
    /// </summary>
    protected override bool OtherBtnTouch(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_btn_skip_wager))
        {
            SetAutoSkipFlag(SKIP_FLAG_WAGER, _btn_skip_wager);
            return false;
        }
        else if (e.fromGameObj.Equals(_btn_skip_sub))
        {
            // The count stays within 1 to 5: at 1 a sub click leaves it at 1, at 5 an add click
            // leaves it at 5, but the value is still sent and shown in both cases.
            if (_game_control.wagerAutoCount > 1)
            {
                _game_control.wagerAutoCount--;
            }
            UpdateWagerAutoCount();
            return false;
        }
        else if (e.fromGameObj.Equals(_btn_skip_add))
        {
            if (_game_control.wagerAutoCount < WAGER_AUTO_COUNT_MAX)
            {
                _game_control.wagerAutoCount++;
            }
            UpdateWagerAutoCount();
            return false;
        }
        return true;
    }

    private void UpdateWagerAutoCount()
    {
        int wagerAutoCount = _game_control.wagerAutoCount;
        // The server receives the COUNT bit with the new count, and the label shows the same
        // value.
        cs_net_sender.getInstance.sendClientAction((uint)G_CLIENT_DEFIND.CGFU_BIT_FLAGS, (int)G_SLOTS_BIT_GAMBLE.COUNT, wagerAutoCount);
        _label_wager.text = wagerAutoCount.ToString();
    }

    protected void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject spriteTick = gObj.transform.Find("sprite_tick").gameObject;
        // flag keeps the old value; the stored entry becomes its inverse and the tick shows the
        // new state. For any other defExFlag nothing is toggled, flag stays false and the tick is
        // shown.
        bool flag = false;
        switch (defExFlag)
        {
            case SKIP_FLAG_BIGWIN:
                {
                    flag = _game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.BIGWIN_INDEX];
                    _game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.BIGWIN_INDEX] = !flag;
                    break;
                }
            case SKIP_FLAG_WAGER:
                {
                    flag = _game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.WAGER_INDEX];
                    _game_control.isAutoSpinSkip[(int)GameConfig.AutoSpinBonusFlagKind.WAGER_INDEX] = !flag;
                    break;
                }
        }
        spriteTick.SetActive(!flag);

        // Sends 1 when the flag was just turned on and 0 when it was turned off, with the skip
        // constant as the flag index.
        cs_net_sender.getInstance.sendClientAction((uint)G_CLIENT_DEFIND.CGFU_BIT_FLAGS, (int)defExFlag, flag == true ? 0 : 1);
    }

    protected override void onNOFullLPCMove()
    {
        // The long-press controller moves between y -596 and y -158, with x fixed at -67.
        _LPC.SetMovePosition(new Vector3(-67f, -596f, 0f), new Vector3(-67f, -158f, 0f));
    }

    protected override void AutoBtnDisable()
    {
        // After the base disable, auto spin and both wager flags are cleared. onGamble then offers
        // bet and paytable as well, because AutoSpinSwitch is now false.
        base.AutoBtnDisable();
        _nineSquare_control.AutoSpinSwitch = false;
        _nineSquare_control.isAutoEnterWager = false;
        _nineSquare_control.isShowWagerBtn = false;

        onGamble();
    }
}
