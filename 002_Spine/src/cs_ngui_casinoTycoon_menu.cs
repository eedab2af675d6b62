/*
 * Runs the bottom menu of a nine-square slot machine. V_Create binds the buttons, info labels and
 * four auto-spin digit sprites by child path. V_OnNguiBridge then reacts to game-state
 * notifications by switching those buttons and updating the win and auto-spin displays. Most cases
 * act only when the notification's first argument is the local player's seat. Auto-spin state
 * lives on the shared nine-square control as AutoSpinSwitch and autoSpinCount; initAutoSpinCount
 * refills it from VIP data and redraws the digits through setAutoSpinCount. The nested MachineJp
 * helper wraps one jackpot row's cloned icon animator and its scrolling prize label.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_casinoTycoon_menu : cs_ngui_nineSquare_menu
{
    private UISprite _info_bg = null;
    /// <summary>
    /// Fast-spin button label. SetFastSpin swaps it between the _11 and _12 word sprites, so it
    /// must be bound in V_Create before SetFastSpin is called.
    /// </summary>
    private UISprite _fast_label;
    
    /// <summary>
    /// Every binding uses a path relative to this menu, so renaming a prefab node breaks the
    /// matching lookup. _obj_auto_label is found here because initAutoSpinCount and
    /// setAutoSpinCount both read components from it.
    /// </summary>
    protected override void V_Create()
    {
        _game_control = cs_main.getInstance.getCsGc;
        _nineSquare_control = cs_main.getInstance.getCsNSc;
        _btn_spin = this.bindGameObject("menu_button_4/button_spin");
        _btn_spinStop = this.bindGameObject("menu_button_4/button_spinStop");
        _btn_auto = this.bindGameObject("menu_button_2/button_auto");
        _obj_auto_label = this._btn_auto.transform.Find("Background/Label").gameObject;
        // The branch below relies on _obj_first_auto_skip existing once this call returns.
        createAutoSkipObj(new Vector3(193.0f, -565.0f, 0.0f), 523);
        // When the skip flag at index 8 is set, the first-auto-skip object is hidden. Otherwise it
        // is shown, except for tournament type 1 when FirstTournamentSpin has never been saved;
        // GetInt then returns its -1 default.
        if (_game_control.isAutoSpinSkip[8])
        {
            _obj_first_auto_skip.SetActive(false);
        }
        else
        {
            _obj_first_auto_skip.SetActive(true);
			int tournamentType=_nineSquare_control.getMachineConfig.isTournament;
            if(tournamentType == 1 && PlayerPrefs.GetInt("FirstTournamentSpin",-1)==-1)
            {
				_obj_first_auto_skip.SetActive(false);
            }
        }

        _btn_fastSpin = this.bindGameObject("menu_button_1/button_fastspin");
        _fast_label = this._btn_fastSpin.transform.Find("Label").GetComponent<UISprite>();
        // The label starts on the _11 sprite, which matches the not-fast branch of SetFastSpin.
        _fast_label.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_11";

        _btn_gamble = this.bindGameObject("menu_button_1/button_gamble");
        _btn_bet = this.bindGameObject("menu_button_1/button_bet");
        _btn_paytable = this.bindGameObject("menu_button_1/button_paytable");
        _dragHintH = this.bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = this.bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = this.bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintH.SetActive(false);

        // Four slots cap the display at 9999. setAutoSpinCount indexes this array by digit
        // position, with the ones digit at index 0.
        _auto_number = new GameObject[4];
        for (int i = 0; i < _auto_number.Length; ++i)
        {
            _auto_number[i] = this.bindGameObject("menu_button_2/button_auto/Background/Number_" + i);
        }

        _label_bet = this.bindLabel("menu_info/label_bet_num");
        _label_line = this.bindLabel("menu_info/label_line_num");
        _label_total = this.bindLabel("menu_info/label_total_num");
        _label_win = this.bindLabel("menu_info/label_win_num");
        _info_bg = this.bindGameObject("menu_info/sprite_infoBg").GetComponent<UISprite>();

        // The free-spin panel stays hidden until a FreeSpin notification for the local seat shows
        // it.
        _object_free_spin = this.bindGameObject("free_spin_info");
        _object_free_spin.SetActive(false);
		setOrder(DefNguiOrder.NINESQUARE_MENU);
    }
    public override void setFeverIcon(GameObject plate_obj)
    {
        return;
    }
    public override void setBellAndStarCount(int bell, int star)
    {
        return;
    }
    /// <summary>
    /// Only GAME_STATE subjects are handled. Each case reads args by fixed position and casts, so
    /// the sender's ArrayList layout must match these casts exactly or the cast or index fails.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case NotifyKind.NotifyKind_SpinFinish:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinFinish");
                        }
                        // SpinFinish args hold the seat at 0, the win as a double at 1, and two
                        // ints at 2 and 3. Only the local seat's win reaches the win label.
                        var seatID = (int)((System.Collections.ArrayList)args)[0];
                        var winFree = (int)((System.Collections.ArrayList)args)[2] - (int)((System.Collections.ArrayList)args)[3];
                        if (seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            var winAmount = (double)((System.Collections.ArrayList)args)[1];
                            setWinNum(winAmount);
                        }
                    }
                    break;
                case NotifyKind.NotifyKind_SpinStop:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinStop");
                        }
                        // stopSpin is forwarded for every seat, but only the local player's stop
                        // button is hidden.
                        int _stopID = (int)((System.Collections.ArrayList)args)[0];
                        cs_nineSquare_main.getInstance.stopSpin(_stopID);
                        if (_stopID == cs_player_self_data.getInstance.SeatID)
                        {
                            this._btn_spinStop.SetActive(false);
                        }
                        break;
                    }
                case NotifyKind.NotifyKind_Idle:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Idle");
                        }
                        // setBellAndStarCount is overridden to do nothing in this menu, so these
                        // values are read but change nothing.
                        if (args != null)
                        {
                            setBellAndStarCount((int)((ArrayList)args)[0], (int)((ArrayList)args)[1]);
                        }
                        // Idle returns to the betting state: all buttons are hidden, bet and
                        // paytable are reopened, auto-spin is switched off, and its counter is
                        // refilled with the not-started label.
                        hideAllButton();
                        openSelectButton(true, new GameObject[] { _btn_bet, _btn_paytable });
                        this._nineSquare_control.AutoSpinSwitch = false;
                        initAutoSpinCount(false);
                        break;
                    }
                case NotifyKind.NotifyKind_Spin:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Spin");
                        }
                        int _seatID = (int)((System.Collections.ArrayList)args)[0];
                        if (_seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            hideAllButton();
                            setToSpinBtnActive();
                            // args[1] marks an automatic spin and args[2] holds the remaining
                            // count. A count of 0 turns auto-spin off and still draws a single 0
                            // digit. A negative count is rejected by setAutoSpinCount, so the old
                            // digits stay.
                            bool _autoSpin = (bool)(((ArrayList)args)[1]);
                            if (_autoSpin)
                            {
                                int _autoSpinNum = (int)(((ArrayList)args)[2]);
                                if (_autoSpinNum <= 0)
                                {
                                    this._nineSquare_control.AutoSpinSwitch = false;
                                }
                                setAutoSpinCount(true, _autoSpinNum);
                            }
                        }
                        break;
                    }
                case NotifyKind.NotifyKind_Gamble:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Gamble");
                        }
                        onGamble();
                        break;
                    }
                case NotifyKind.NotifyKind_BonusGame:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_BonusGame");
                        }
                        int _seatID = (int)((System.Collections.ArrayList)args)[0];
                        if (_seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            hideAllButton();
                            // During a bonus game only the stop button is offered to the local
                            // player.
                            this._btn_spinStop.SetActive(true);
                        }
                        break;
                    }
                case NotifyKind.NotifyKind_FreeSpin:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FreeSpin");
                        }
                        int _seatID = (int)((System.Collections.ArrayList)args)[0];
                        if (_seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            hideAllButton();
                            this._btn_spinStop.SetActive(true);
                            if (this._object_free_spin != null)
                            {
                                // args[1] carries the free-spin count shown on the panel before
                                // the panel is made visible.
                                setFreeSpinNum((int)((System.Collections.ArrayList)args)[1]);
                                this._object_free_spin.SetActive(true);
                            }
                        }
                        break;
                    }
                case NotifyKind.NotifyKind_FeverEnd:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FeverEnd");
                        }
                        int _seatID = (int)((System.Collections.ArrayList)args)[0];
                        if (_seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            // Fever end only hides the free-spin panel; button states are left to
                            // later notifications.
                            if (this._object_free_spin != null)
                                this._object_free_spin.SetActive(false);
                        }
                        break;
                    }
                case NotifyKind.NotifyKind_Jackpot:
                case NotifyKind.NotifyKind_BigWin:
                case NotifyKind.NotifyKind_MegaWin:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Jackpot/NotifyKind_BigWin/NotifyKind_MegaWin");
                        }
                        int _seatID = (int)((System.Collections.ArrayList)args)[0];
                        if (_seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            //close auto spin
                            if (this._nineSquare_control.AutoSpinSwitch == false || this._nineSquare_control.autoSpinCount <= 0)
                            {
                                this._nineSquare_control.AutoSpinSwitch = false;
                                initAutoSpinCount(false);
                            }
                        }
                        break;
                    }
                case NotifyKind.NotifyKind_NotifyKind_BonusMachine_WinEpicNum:
                    {
                        break;
                    }
                case NotifyKind.NotifyKind_AskBreakError:
                    {
                        break;
                    }
                case NotifyKind.NotifyKind_Bet1000TimesOrAbove:
                    {
                        // Unlike most cases, this has no seat check: any such notification stops
                        // auto-spin and restores the full count.
                        this._nineSquare_control.AutoSpinSwitch = false;
                        initAutoSpinCount(false);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Replaces the spin button with the stop button while reels run.
    /// </summary>
    protected override void setToSpinBtnActive()
    {
        this._btn_spin.SetActive(false);
        this._btn_spinStop.SetActive(true);
    }
    /// <summary>
    /// Each call reloads autoSpinCount from the VIP row for the player's current level, so every
    /// reset restores the full allowance. start picks the _10 label sprite, otherwise _9.
    /// MakePixelPerfect resizes the label to the new image.
    /// </summary>
    public override void initAutoSpinCount(bool start)
    {
        cs_vip_factor_data_xml vipItem = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
        _nineSquare_control.autoSpinCount = vipItem.AutoSpinCount;
        UISprite _sp = _obj_auto_label.GetComponent<UISprite>();
        if (start)
        {
            _sp.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_10";
        }
        else
        {
            _sp.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_9";
        }
        _sp.MakePixelPerfect();
        setAutoSpinCount(start, vipItem.AutoSpinCount);
    }
    /// <summary>
    /// Splits num into decimal digits, lowest first, then shows one sprite per digit, placed right
    /// to left. Example: 305 gives digits 5, 0, 3 and figureCnt 3. In the default layout, slot 0
    /// shows ninesquare_auto_5 at x 70, slot 1 shows 0 at x 45 and slot 2 shows 3 at x 20.
    /// </summary>
    public override void setAutoSpinCount(bool start, int num)
    {
        // A value outside 0 to 9999 would need more than four slots, so it leaves the current
        // display untouched.
        if (num > 9999 || num < 0)
        {
            return;
        }
        System.Collections.Generic.List<int> digits = new System.Collections.Generic.List<int>();
        int originalNum = num;
        int figureCnt = 0;
        // The digit is added before the zero test, so num 0 still yields one digit and figureCnt
        // 1.
        while (true)
        {
            digits.Add(originalNum % 10);
            originalNum = originalNum / 10;
            ++figureCnt;
            if (originalNum == 0)
                break;
        }

        // All slots are hidden first so a shorter number leaves no stale high digits; for example,
        // 12 after 100 would otherwise keep the leading 1.
        for (int i = 0; i < _auto_number.Length; ++i)
        {
            _auto_number[i].SetActive(false);
        }
        for (int i = 0; i < figureCnt; i++)
        {
            _auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + digits[i];
            _auto_number[i].SetActive(true);
        }

        // AUTO_STYLE_ALL_CHANGE selects between two layouts. The default restores unit scale and
        // native sprite size. The alternative narrows the digits to 0.88 width and sets the label
        // widget to width 70.
        if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
        {
            for (int i = 0; i < _auto_number.Length; ++i)
            {
                _auto_number[i].transform.localScale = Vector3.one;
                _auto_number[i].GetComponent<UISprite>().MakePixelPerfect();
            }

            float y = 10f;
            switch (figureCnt)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(40f, y, 0);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(59f, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(25f, y, 0);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(70f, y, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(45f, y, 0);
                    _auto_number[2].transform.localPosition = new Vector3(20f, y, 0);
                    break;
                case 4:
                    // With four digits, the default layout uses 21.5 spacing starting at x 68 for
                    // Chinese or Simplified. Other languages use 20 spacing starting at x 76.
                    if (Localization.language == "Chinese" || Localization.language == "Simplified")
                    {
                        _auto_number[0].transform.localPosition = new Vector3(68f, y, 0);
                        _auto_number[1].transform.localPosition = new Vector3(46.5f, y, 0);
                        _auto_number[2].transform.localPosition = new Vector3(25f, y, 0);
                        _auto_number[3].transform.localPosition = new Vector3(3.5f, y, 0);
                    }
                    else
                    {
                        _auto_number[0].transform.localPosition = new Vector3(76f, y, 0);
                        _auto_number[1].transform.localPosition = new Vector3(56f, y, 0);
                        _auto_number[2].transform.localPosition = new Vector3(36f, y, 0);
                        _auto_number[3].transform.localPosition = new Vector3(16f, y, 0);
                    }
                    UIWidget _w = _obj_auto_label.GetComponent<UIWidget>();
                    _w.SetDimensions(_w.width, _w.height);
                    break;
            }
        }
        else
        {
            for (int i = 0; i < _auto_number.Length; ++i)
            {
                _auto_number[i].transform.localScale = new Vector3(0.88f, 1f,1f);
            }

            UIWidget _w = _obj_auto_label.GetComponent<UIWidget>();
            _w.SetDimensions(70,_w.height);

            float y = 5.5f;
            // This layout keeps 21.5 spacing for every digit count; for example, four digits run
            // 74.6, 53.1, 31.6 and 10.1.
            switch (figureCnt)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(35.5f, y, 0);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(46.5f, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(25f, y, 0);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(57f, y, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(35.5f, y, 0);
                    _auto_number[2].transform.localPosition = new Vector3(14f, y, 0);
                    break;
                case 4:
                    _auto_number[0].transform.localPosition = new Vector3(74.6f, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(53.1f, y, 0);
                    _auto_number[2].transform.localPosition = new Vector3(31.6f, y, 0);
                    _auto_number[3].transform.localPosition = new Vector3(10.1f, y, 0);
                    break;
            }
        }
    }
    /// <summary>
    /// Hands the base class the non-spin buttons as one array. Gamble is included here, although
    /// Idle reopens only bet and paytable.
    /// </summary>
    protected override GameObject[] otherBtn()
    {
        return new GameObject[] { _btn_bet, _btn_gamble, _btn_paytable};
    }
    /// <summary>
    /// Empty override, so pressing a button changes no visuals through this menu.
    /// </summary>
    public override void SetPress(GameObject btn, bool isPress)
    {
    }
    /// <summary>
    /// Stores the flag and moves the button to y -349 when on or -344 when off, a 5-unit shift. It
    /// swaps the label between _12 and _11, then passes the flag to the nine-square main.
    /// </summary>
    public override void SetFastSpin(bool isFastSpin)
    {
        this._isFastSpin = isFastSpin;
        if (this._isFastSpin)
        {

            this._btn_fastSpin.transform.localPosition = new Vector3(7f, -349f, 0f);
            _fast_label.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_12";
        }
        else
        {
            this._btn_fastSpin.transform.localPosition = new Vector3(7f, -344f, 0f);
            _fast_label.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_11";

        }
        _fast_label.MakePixelPerfect();
        cs_nineSquare_main.getInstance.changeFastSpinEnable(_isFastSpin);
    }
    public override void setWinNum(double num)
    {
        // The win label must carry a cs_scroll_value, which animates toward num; 0.6 is passed as
        // its second argument.
        this._label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
    }
    /// <summary>
    /// Wraps one jackpot row. Init must run first to find the iconAnchor and label children.
    /// SetIcon clones an animated icon under the anchor, and the prize methods write to the label.
    /// </summary>
    private class MachineJp
    {
        private GameObject _go;
        private GameObject _iconAnchor;
        private cs_scroll_value _labelJP;
        private Animator _iconAni;

        public MachineJp()
        {

        }
        public void Init(GameObject root)
        {
            _go = root;
            _iconAnchor = root.transform.Find("iconAnchor").gameObject;
            _labelJP = root.transform.Find("label").GetComponent<cs_scroll_value>();
        }
        public void SetIcon(GameObject aniObj)
        {
            // The clone is hidden right after CopyObject activates it, so the icon stays invisible
            // until PlayIconAnim. A null argument only logs and leaves any earlier animator in
            // place.
            if (aniObj != null)
            {
                var tempAni = CopyObject(aniObj, _iconAnchor.transform);
                _iconAni = tempAni.GetComponent<Animator>();
                tempAni.SetActive(false);
            }
            else
            {
                Debug.LogError("aniObj = null");
            }
        }
        /// <summary>
        /// Resets local scale and position so the clone sits on the anchor, moves it to layer 30,
        /// and keeps the source name instead of Unity's Clone suffix. The source must have a
        /// SpriteRenderer on its root for the sorting setup.
        /// </summary>
        GameObject CopyObject(GameObject oriObj, Transform parent)
        {
            var tempObj = Object.Instantiate(oriObj, parent);
            tempObj.transform.localScale = Vector3.one;
            tempObj.transform.localPosition = Vector3.zero;
            tempObj.SetActive(true);
            tempObj.layer = 30;
            tempObj.name = oriObj.name;
            var tempRenderer = tempObj.GetComponent<SpriteRenderer>();
            tempRenderer.sortingLayerName = "Default";
            tempRenderer.sortingOrder = 0;
            return tempObj;
        }

        /// <summary>
        /// Sets the text directly without scrolling, formatted by conversionCashPoint with 3 and a
        /// comma separator. A later SetPrize scrolls on from there.
        /// </summary>
        public void SetDefaultPrize(double prize)
        {
            _labelJP.gameObject.transform.GetComponent<UILabel>().text = GMethod.conversionCashPoint(prize, 3, ",");
        }
        public void SetPrize(double prize)
        {
            _labelJP.PlayScrollValue(prize);
        }

        /// <summary>
        /// Showing or hiding the icon object is the only animation control. Before SetIcon has
        /// stored an animator, both this method and StopIconAnim do nothing.
        /// </summary>
        public void PlayIconAnim()
        {
            if (_iconAni == null)
            {
                return;
            }
            _iconAni.gameObject.SetActive(true);
        }

        public void StopIconAnim()
        {
            if (_iconAni == null)
            {
                return;
            }
            _iconAni.gameObject.SetActive(false);
        }
    }
}
