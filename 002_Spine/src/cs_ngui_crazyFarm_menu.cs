/*
 * Runs the bottom menu of a nine-square slot machine with four machine-jackpot panels. V_Create
 * binds the NGUI buttons, labels and sprites by hierarchy path and builds the MachineJp wrappers
 * through setSpecialIcon. Afterwards V_OnNguiBridge receives game-state notifications and toggles
 * buttons, auto-spin digits, free-spin and respin panels, and jackpot prizes and icons. Most
 * notifications change the UI only when args[0] matches the local player's seat.
 * _machineJpContainer is filled during V_Create, so setFeverIcon and the prize and icon
 * notifications must come after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_crazyFarm_menu : cs_ngui_nineSquare_menu
{
    /// <summary>
    /// Sets the size of _machineJpContainer and the loop bounds in setSpecialIcon, setFeverIcon and
    /// CallStopMachineJpAni; it must match the machine_jp_1..N children and the bgAni0..N-1
    /// objects.
    /// </summary>
    const int NUM_MACHINEJP = 4;
    GameObject _respin;
    GameObject _machineJpUi;
    UISprite _info_bg;
    UISprite _info_bg_mask;

    private MachineJp[] _machineJpContainer = new MachineJp[NUM_MACHINEJP];

    protected override void V_Create()
    {
        _game_control = cs_main.getInstance.getCsGc;
        _nineSquare_control = cs_main.getInstance.getCsNSc;
        _btn_spin = bindGameObject("menu_button_4/button_spin");
        _btn_spinStop = bindGameObject("menu_button_4/button_spinStop");

        _btn_auto = bindGameObject("menu_button_2/button_auto");
        _obj_auto_label = _btn_auto.transform.Find("Background/Label").gameObject;
        createAutoSkipObj(new Vector3(193, -565, 0), 523);

        // When the game control's flag at index 8 is set, the first auto-skip object stays hidden.
        // Otherwise it is shown, except on tournament machines where the "FirstTournamentSpin"
        // preference was never stored and GetInt returns the -1 default.
        if (_game_control.isAutoSpinSkip[8] == true)
        {
            _obj_first_auto_skip.SetActive(false);
        }
        else
        {
            _obj_first_auto_skip.SetActive(true);

            int isTournament = _nineSquare_control.getMachineConfig.isTournament;

            if (isTournament == 1) //0沒參加錦標賽 1參加錦標賽
            {
                if (PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
                {
                    _obj_first_auto_skip.SetActive(false);
                }
            }
        }

        _btn_gamble = bindGameObject("menu_button_1/button_gamble");
        _btn_bet = bindGameObject("menu_button_1/button_bet");
        _btn_paytable = bindGameObject("menu_button_1/button_paytable");

        _respin = bindGameObject("Respin");
        _respin.SetActive(false);

        _machineJpUi = bindGameObject("machineJp");
        _machineJpUi.SetActive(true);

        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintH.SetActive(false);

        // Must run before any jackpot notification or setFeverIcon, because those index
        // _machineJpContainer and would hit null entries otherwise.
        setSpecialIcon();

        // Four digit sprites, Number_0..Number_3, which is why setAutoSpinCount rejects counts
        // above 9999.
        _auto_number = new GameObject[4];

        for (int a = 0; a < _auto_number.Length; a++)
        {
            _auto_number[a] = bindGameObject("menu_button_2/button_auto/Background/Number_" + a);
        }

        _label_bet = bindLabel("menu_info/label_bet_num");
        _label_line = bindLabel("menu_info/label_line_num");
        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");
        _info_bg = bindGameObject("menu_info/sprite_infoBg").GetComponent<UISprite>();
        _info_bg_mask = bindGameObject("menu_info/sprite_infoBg_down").GetComponent<UISprite>();
        _object_free_spin = bindGameObject("free_spin_info");
        _object_free_spin.SetActive(false);

        setOrder(DefNguiOrder.NINESQUARE_MENU);


    }

    public override void setSpecialIcon()
    {
        // Each jackpot panel i+1 becomes container slot i and starts with a prize of 0, written
        // without animation.
        for (int i = 0; i < NUM_MACHINEJP; i++)
        {
            MachineJp jpItem = new MachineJp();
            jpItem.Init(bindGameObject("machineJp/machine_jp_" + (i+1)));
            jpItem.SetDefaultPrize(0);
            _machineJpContainer[i] = jpItem;
        }
    }

    /// <summary>
    /// Pairs container slot i with the scene object "prize_object/bgAni{i}". That object is copied
    /// under the panel's iconAnchor and stays hidden until PlayIconAnim. If "prize_object" or a
    /// bgAni child is missing, the Find chain throws.
    /// </summary>
    public override void setFeverIcon(GameObject plate_obj)
    {
        GameObject effect_finalObj = GameObject.Find("prize_object");
        GameObject IconObj = null;
        for (int i = 0; i < NUM_MACHINEJP; i++)
        {
            MachineJp jpItem = _machineJpContainer[i];
            IconObj = effect_finalObj.transform.Find(string.Format("bgAni{0}",i)).gameObject;
            jpItem.SetIcon(IconObj);
        }
    }

    public override void setBellAndStarCount(int bell, int star)
    {}

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)//game state
        {
            switch (notify_kind)
            {
                // args layout: [0] seat, [1] win as double, [2] and [3] ints. The casts of [2] and
                // [3] run for every seat, so those entries must be boxed ints even for other
                // players.
                case 999: // NotifyKind_SpinFinish
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinFinish");
                    int seatID = (int)args[0];
                    int _magnification = (int)args[2];
                    int _freeSpinCount = (int)args[3];
                    if (seatID == cs_player_self_data.getInstance.SeatID)
                    {
                        double wn = (double)args[1];
                        setWinNum(wn);
                    }
                    break;
                case 1030: // NotifyKind_SpinStop
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinStop");
                    int seatId = (int)args[0];
                    // stopSpin runs for every seat, but only the local player's stop button is
                    // hidden.
                    cs_nineSquare_main.getInstance.stopSpin(seatId);
                    if (seatId == cs_player_self_data.getInstance.SeatID)
                    {
                        _btn_spinStop.SetActive(false);
                    }
                    break;

                case 1000: // NotifyKind_Idle
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Idle");
                    // args may be null. Otherwise [0] and [1] are bell and star counts, which this
                    // class's setBellAndStarCount ignores.
                    if (args != null)// 怕沒有帶bell和star個數
                    {
                        setBellAndStarCount((int)args[0], (int)args[1]);
                    }
                    hideAllButton();
                    // In idle, only bet and paytable come back. Gamble stays hidden, and the auto
                    // counter is reset to its non-running label.
                    openSelectButton(true, _btn_bet, _btn_paytable);

                    _nineSquare_control.AutoSpinSwitch = false;
                    initAutoSpinCount(false);
                    break;
                case 1001: // NotifyKind_Spin
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Spin");
                    int spinUiSeatId = (int)args[0];
                    if (spinUiSeatId == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                        setToSpinBtnActive();
                        // A new spin hides any jackpot icon animation left over from the previous
                        // round.
                        CallStopMachineJpAni();

                        bool isAutoSpin = (bool)args[1];
                        if (isAutoSpin)
                        {
                            int autoSpinNum = (int)args[2];
                            // A remaining count of 0 ends auto-spin, but the counter still shows 0
                            // with the "remaining" label.
                            if (autoSpinNum <= 0) _nineSquare_control.AutoSpinSwitch = false;
                            setAutoSpinCount(true,autoSpinNum );
                        }
                        // Restores the normal info background after a free-spin round;
                        // SetInfoFreeSpinBg returns early if it is already normal.
                        SetInfoFreeSpinBg(false);
                    }
                    break;
                case 1002: // NotifyKind_Gamble
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Gamble");
                    onGamble();
                    break;
                case 1005: // NotifyKind_BonusGame
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_BonusGame");
                    int seatId2 = (int)args[0];
                    if (seatId2 == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                        // The jackpot panel stays hidden until showMachineJpUi re-enables it.
                        _machineJpUi.SetActive(false);
                        _btn_spinStop.SetActive(true);
                    }

                    break;
                case 1003: // NotifyKind_FreeSpin
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FreeSpin");
                    int _SeatID = (int)args[0];
                    if (_SeatID == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                        _btn_spinStop.SetActive(true);
                        CallStopMachineJpAni();
                        if (_object_free_spin != null)
                        {
                            // args[1] holds the free-spin count shown on the free-spin panel.
                            setFreeSpinNum((int)args[1]);
                            _object_free_spin.SetActive(true);
                        }
                        SetInfoFreeSpinBg(true);
                    }
                    break;
                case 1034:
                    break;
                case 1035: // NotifyKind_FeverEnd
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FeverEnd");
                    int seatId3 = (int)args[0];
                    if (seatId3 == cs_player_self_data.getInstance.SeatID)
                    {
                        if (_object_free_spin != null)
                        {
                            // Only the panel is hidden here; the free-spin info background stays
                            // until the next Spin notification resets it.
                            _object_free_spin.SetActive(false);
                        }
                    }
                    break;
                case 1007:
                case 1008:
                case 1009:
                    if (GameConfig.DEBUG) Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Jackpot/NotifyKind_BigWin/NotifyKind_MegaWin");

                    int _seatId = (int)args[0];
                    if (_seatId == cs_player_self_data.getInstance.SeatID)
                    {
                        // Auto-spin is cleared only if it is already off or its count is used up,
                        // so an auto-spin run continues through jackpot, big or mega win
                        // notifications.
                        if (!_nineSquare_control.AutoSpinSwitch || _nineSquare_control.autoSpinCount <= 0)//判斷是否沒有autoSpin
                        {
                            _nineSquare_control.AutoSpinSwitch = false;//add for spinfinish
                            initAutoSpinCount(false);//add for spinfinish
                        }
                    }
                    break;

                case 1031:
                case 1032:
                    break;


                case 1036:
                    break;

                case 1094:
                    // Has no seat check, so auto-spin is switched off whichever seat raised it.
                    _nineSquare_control.AutoSpinSwitch = false;
                    initAutoSpinCount(false);
                    break;
                case 1109:
                    int spinUiSeatIdn = (int)args[0];
                    if (spinUiSeatIdn == cs_player_self_data.getInstance.SeatID)
                    {
                        bool isRespin = (bool)args[1];
                        // args[1] is the respin flag. Buttons are hidden when a respin starts but
                        // not restored here when it ends.
                        _respin.SetActive(isRespin);
                        if (isRespin) hideAllButton();
                    }
                    break;
                case 1110:
                    // Has no seat check. Prizes beyond the fourth are ignored, and a shorter array
                    // leaves the remaining panels at their old values.
                    double[] prizes = (double[])args[0];
                    for (int i = 0; i < prizes.Length; i++)
                    {
                        if (i < _machineJpContainer.Length)
                        {
                            MachineJp item = _machineJpContainer[i];
                            item.SetPrize(prizes[i]);
                        }
                    }
                    break;
                case 1122:
                    // Notifications 1122 to 1125 map in order to container slots 0 to 3.
                    MachineJp jpItem0 = _machineJpContainer[0];
                    jpItem0.PlayIconAnim();
                    break;
                case 1123:
                    MachineJp jpItem1 = _machineJpContainer[1];
                    jpItem1.PlayIconAnim();
                    break;
                case 1124:
                    MachineJp jpItem2 = _machineJpContainer[2];
                    jpItem2.PlayIconAnim();
                    break;
                case 1125:
                    MachineJp jpItem3 = _machineJpContainer[3];
                    jpItem3.PlayIconAnim();
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// 會被CallSpin和CallAutoSpin呼叫
    /// </summary>
    protected override void setToSpinBtnActive()
    {
        // Also called for the local seat's Spin notification, so the stop button replaces spin for
        // the whole spin.
        _btn_spin.SetActive(false);
        _btn_spinStop.SetActive(true);
    }

    public override void setAutoSpinCount(bool start, int num)
    {
        // Counts outside 0..9999 return at once and leave the display as it was. Five or more
        // digits would overrun the four digit sprites.
        int DataLimit = 9999;
        if (num > DataLimit || num < 0)
        {
            return;
        }

        List<int> digit = new List<int>();    // 秀出位數數字
        int _num = num;
        int digitNum = 0;

        // Collects digits least significant first. For example, 305 gives [5, 0, 3] and digitNum
        // 3. A count of 0 still yields one digit, [0], because the check comes after the first
        // pass.
        while (true)
        {
            digit.Add(_num % 10);
            _num = _num / 10;
            digitNum++;
            if (_num == 0)
            {
                break;
            }
        }

        // All four sprites are hidden first, so a shorter number does not leave stale digits from
        // a longer one.
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i].SetActive(false);
        }

        for (int i = 0; i < digitNum; i++)
        {
            // Sprite i shows digit i, so _auto_number[0] is always the ones digit. The position
            // tables below place it rightmost; for 305, the 5 sits at x=95 and the 3 at x=15.
            _auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + digit[i];
            _auto_number[i].SetActive(true);
        }

        // 設定 Auto 的文字
        var sprite = _obj_auto_label.GetComponent<UISprite>();
        if (start == true)
        {
            sprite.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_9";        // 剩餘
        }
        else
        {
            sprite.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_8";        // 自動
        }
		// Resizes the label to the new sprite's native size, because the "remaining" and "auto"
		// word sprites can differ in width.
		sprite.MakePixelPerfect();

		// NOTE: All Change Mode 用的數字與一般的不一樣(漸層化), 所以不能用手動擺數字的方式去flexible
		if( GameConfig.AUTO_STYLE_ALL_CHANGE == false )
		{
			// Resets the scale that all-change mode may have applied, then sizes each digit to its
			// sprite before positioning.
			for (int i = 0; i < _auto_number.Length; i++) {
				_auto_number [i].transform.localScale = Vector3.one;
				_auto_number [i].GetComponent<UISprite> ().MakePixelPerfect();
			}

			float offset_y = 10.0f;
			// Positions depend only on the digit count and are fixed per case; a new layout needs
			// its own case.
			switch(digitNum)
			{
			case 1:
				_auto_number[0].transform.localPosition = new Vector3(40.0f, offset_y, 0);
				break;
			case 2:
				_auto_number[0].transform.localPosition = new Vector3(59.0f, offset_y, 0);
				_auto_number[1].transform.localPosition = new Vector3(25.0f, offset_y, 0);
				break;
			case 3:
				_auto_number[0].transform.localPosition = new Vector3(95f, offset_y, 0);
				_auto_number[1].transform.localPosition = new Vector3(55f, offset_y, 0);
				_auto_number[2].transform.localPosition = new Vector3(15f, offset_y, 0);
				break;
			case 4:
				_auto_number[0].transform.localPosition = new Vector3(96f, offset_y, 0);
				_auto_number[1].transform.localPosition = new Vector3(64f, offset_y, 0);
				_auto_number[2].transform.localPosition = new Vector3(32f, offset_y, 0);
				_auto_number[3].transform.localPosition = new Vector3(0f, offset_y, 0);
				UIWidget uiWidget = _obj_auto_label.GetComponent <UIWidget>();
				uiWidget.SetDimensions (uiWidget.width, uiWidget.height);
				break;		
			}
		}
		else // 若是 All Change Mode 
		{
			for(int i=0;i<_auto_number.Length;i++)
			{
				// All-change digits are squeezed horizontally to 0.88, and the label is forced to
				// width 70 after MakePixelPerfect resized it.
				_auto_number [i].transform.localScale = new Vector3 (0.88f, 1.0f, 1.0f);				
			}

		    var _obj_auto_label_widget = _obj_auto_label.GetComponent<UIWidget>();
		    _obj_auto_label_widget.SetDimensions(70, _obj_auto_label_widget.height);

			float offset_y = 5.5f;
			switch(digitNum)
			{
			case 1:
				_auto_number[0].transform.localPosition = new Vector3(35.5f, offset_y, 0);
				break;
			case 2:
				_auto_number[0].transform.localPosition = new Vector3(46.5f, offset_y, 0);
				_auto_number[1].transform.localPosition = new Vector3(25f, offset_y, 0);
				break;
			case 3:
				_auto_number[0].transform.localPosition = new Vector3(57f, offset_y, 0);
				_auto_number[1].transform.localPosition = new Vector3(35.5f, offset_y, 0);
				_auto_number[2].transform.localPosition = new Vector3(14f, offset_y, 0);
				break;
			case 4:
				_auto_number[0].transform.localPosition = new Vector3(74.6f, offset_y, 0);
				_auto_number[1].transform.localPosition = new Vector3(53.1f, offset_y, 0);
				_auto_number[2].transform.localPosition = new Vector3(31.6f, offset_y, 0);
				_auto_number[3].transform.localPosition = new Vector3(10.1f, offset_y, 0);
				break;		
			}			
		}
	}

    /// <summary>
    /// Lists the three secondary buttons bound from menu_button_1 for the base class to handle
    /// along with spin and auto.
    /// </summary>
    protected override GameObject[] otherBtn()
    {
        return new GameObject[]
        {
            _btn_bet,
            _btn_gamble,
            _btn_paytable
        };
    }

    /// <summary>
    /// Overridden with an empty body, so press and fast-spin calls leave this menu's visuals
    /// unchanged.
    /// </summary>
    public override void SetPress(GameObject btn, bool isPress)
    {
        return;
    }

    public override void SetFastSpin(bool isFastSpin)
    {
        return;
    }

    public override void setWinNum(double num)
    {
        // Only called for the local seat; the win label needs a cs_scroll_value component or this
        // throws.
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
    }

    public override void showMachineJpUi()
    {
        if (_machineJpUi != null)
        {
            _machineJpUi.SetActive(true);
        }
    }

    /// <summary>
    /// Public so callers outside the notification handler can hide all jackpot icon copies. Panels
    /// whose icon was never set are skipped inside StopIconAnim.
    /// </summary>
    public void CallStopMachineJpAni()
    {
        for (int i = 0; i < _machineJpContainer.Length; i++)
        {
            MachineJp item = _machineJpContainer[i];
            item.StopIconAnim();
        }
    }

    private void SetInfoFreeSpinBg(bool isFreeSpin)
    {
        string nextSpinName = isFreeSpin ? "Button_BG2" : "Button_BG";
        string nextMaskName = isFreeSpin ? "menu_mark_botton2" : "menu_mark_botton";
        // Checks only the background's name and returns early, so the mask is updated only
        // together with the background and the two are assumed to stay in step.
        if (_info_bg.spriteName == nextSpinName) return;

        _info_bg.spriteName = nextSpinName;
        _info_bg_mask.spriteName = nextMaskName;
    }

    /// <summary>
    /// Wraps one jackpot panel. Init must run before the prize methods, and SetIcon before the icon
    /// animation does anything.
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
            // Expects children named "iconAnchor" and "label", with cs_scroll_value on the label;
            // a missing child throws here.
            _labelJP = root.transform.Find("label").GetComponent<cs_scroll_value>();
        }

        public void SetIcon(GameObject aniObj)
        {
            if (aniObj != null)
            {
                // The copy is activated inside CopyObject and then deactivated here, so the icon
                // starts hidden and PlayIconAnim only toggles its active state.
                GameObject copyObj = CopyObject(aniObj, _iconAnchor.transform);
                _iconAni = copyObj.GetComponent<Animator>();
                copyObj.SetActive(false);
            }
            else
            {
                Debug.LogError("aniObj = null");
            }
        }
        
        /// <summary>
        /// 複製物件,當有layer會產生錯誤時使用
        /// </summary>
        /// <param name="oriObj"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        private GameObject CopyObject(GameObject oriObj, Transform parent)
        {
            // Instantiate with a parent keeps the original's local transform, so scale and
            // position are reset to fit the anchor.
            GameObject copyObj = GameObject.Instantiate(oriObj, parent) as GameObject;
            copyObj.transform.localScale = Vector3.one;
            copyObj.transform.localPosition = Vector3.zero;
            copyObj.SetActive(true);
            copyObj.layer = 30;
            // Instantiate adds a "(Clone)" suffix to the name; this restores the original name for
            // later lookups by name.
            copyObj.name = oriObj.name;

            // The source object must carry a SpriteRenderer, or this line throws. Resetting the
            // sorting layer and order makes the copy draw with the panel rather than the original
            // scene object.
            SpriteRenderer spr_renderer = copyObj.GetComponent<SpriteRenderer>();
            spr_renderer.sortingLayerName = "Default";
            spr_renderer.sortingOrder = 0;

            return copyObj;
        }

        public void SetDefaultPrize(double prize)
        {
            // Writes the UILabel text directly instead of scrolling, so the starting prize appears
            // at once.
            _labelJP.gameObject.transform.GetComponent<UILabel>().text = GMethod.conversionCashPoint(prize, 3, ",");
        }

        public void SetPrize(double prize)
        {
            // Later prize updates animate through cs_scroll_value from the current value.
            _labelJP.PlayScrollValue(prize);
        }

        public void PlayIconAnim()
        {
            if (_iconAni == null) return;
            _iconAni.gameObject.SetActive(true);
        }

        public void StopIconAnim()
        {
            if (_iconAni == null) return;
            _iconAni.gameObject.SetActive(false);
        }
    }
}
