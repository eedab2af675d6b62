/*
 * Drives the bottom menu of a nine-square slot machine that also shows three machine jackpot
 * panels. V_Create binds the buttons, labels, auto-spin digit sprites and the respin and jackpot
 * objects, then builds the three MachineJp helpers through setSpecialIcon. setFeverIcon then gives
 * each helper its icon and animation copies; until it runs, the helpers' animation calls return at
 * once. Game-state notifications arrive through V_OnNguiBridge, which toggles buttons, updates the
 * win and free-spin displays, and forwards jackpot prize arrays and per-panel animation triggers
 * to the helpers. setAutoSpinCount renders the remaining auto-spin count as up to four digit
 * sprites, laid out by how many digits it has.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_moonRabbit_menu : cs_ngui_nineSquare_menu
{
    /// <summary>
    /// Number of jackpot panels; it sizes _machineJpContainer and bounds the loops that build,
    /// decorate and stop them.
    /// </summary>
    private const int NUM_MACHINEJP = 3;
    GameObject _respin;
    GameObject _machineJpUi;
    /// <summary>
    /// Filled by setSpecialIcon; slot i holds the helper bound to machineJp/machine_jp_(i+1), so
    /// index 0 pairs with notification 1122, 1 with 1123 and 2 with 1124.
    /// </summary>
    MachineJp[] _machineJpContainer = new MachineJp[NUM_MACHINEJP];

	protected override void V_Create()
	{
		// Both controllers must be fetched first, because the auto-skip check below reads one and
		// the tournament config comes from the other.
		_game_control       = cs_main.getInstance.getCsGc;
		_nineSquare_control = cs_main.getInstance.getCsNSc;

		_btn_spin           = bindGameObject("menu_button_4/button_spin");
		_btn_spinStop       = bindGameObject("menu_button_4/button_spinStop");

		_btn_auto           = bindGameObject("menu_button_2/button_auto");
		// Found under the auto button; setAutoSpinCount later swaps this sprite between two
		// language-specific word images.
		_obj_auto_label     = _btn_auto.transform.Find("Background/Label").gameObject;
		createAutoSkipObj(new Vector3(193, -565, 0), 523);

        // The first-auto-skip hint stays hidden when flag 8 of isAutoSpinSkip is set; otherwise it
        // shows, except on a machine whose isTournament is 1 and whose FirstTournamentSpin
        // preference has never been stored, where the -1 default keeps it hidden.
        if (_game_control.isAutoSpinSkip[8])
        {
            _obj_first_auto_skip.SetActive(false);
        }
        else
        {
            _obj_first_auto_skip.SetActive(true);
            int tournamentType = _nineSquare_control.getMachineConfig.isTournament;
            if (tournamentType == 1 && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
            {
                _obj_first_auto_skip.SetActive(false);
            }
        }  

        _btn_gamble         = bindGameObject("menu_button_1/button_gamble");
		_btn_bet            = bindGameObject("menu_button_1/button_bet");
		_btn_paytable       = bindGameObject("menu_button_1/button_paytable");
        // The respin banner starts hidden; notification 1109 shows or hides it later.
        _respin = bindGameObject("Respin");
        _respin.SetActive(false);

        _machineJpUi = bindGameObject("machineJp");
        // Jackpot panels start visible; the bonus-game notification hides them and showMachineJpUi
        // shows them again.
        _machineJpUi.SetActive(true);

        _dragHintH          = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0      = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1      = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintH.SetActive(false);

        setSpecialIcon();

        // Four digit slots Number_0 to Number_3, ones digit in slot 0, which is why
        // setAutoSpinCount rejects counts above 9999.
        _auto_number        = new GameObject[4];
        for(int i = 0; i < _auto_number.Length; i++)
		    _auto_number[i]     = bindGameObject("menu_button_2/button_auto/Background/Number_" + i);
	

		_label_bet          = bindLabel("menu_info/label_bet_num");
		_label_line         = bindLabel("menu_info/label_line_num");
		_label_total        = bindLabel("menu_info/label_total_num");
		_label_win          = bindLabel("menu_info/label_win_num");
		_object_free_spin   = bindGameObject("free_spin_info");
		_object_free_spin.SetActive(false);
		setOrder(DefNguiOrder.NINESQUARE_MENU);
	}

    /// <summary>
    /// Builds a new MachineJp for each panel and writes 0 as its prize without scrolling; calling
    /// it again replaces all three helpers, so setFeverIcon would have to run again for the new
    /// ones.
    /// </summary>
    public override void setSpecialIcon()
    {
        for(int i = 0 ; i < NUM_MACHINEJP ; i++)
        {
            MachineJp machineJp = new MachineJp() ;
            machineJp.Init(bindGameObject("machineJp/machine_jp_" + (i+1).ToString())) ;
            machineJp.SetDefaultPrize(0);
            _machineJpContainer[i] = machineJp;
        }
    }

    /// <summary>
    /// Gives every helper a copy of the first unit plate set to frame 12 and, when a scene object
    /// named prize_object exists, a copy of its bgAni child as the win animation; without
    /// prize_object each helper logs an error and has no animator, so PlayIconAnim and StopIconAnim
    /// return at once for it.
    /// </summary>
    public override void setFeverIcon(GameObject plate_obj)
    {
        //設定圖示主板
        string iconPlatePath = "RotationBase/UnitGroup/UnitPlate1" ;
        GameObject IconPlate = plate_obj.transform.Find(iconPlatePath).gameObject ;  //取圖主板或局部子盤地板
        GameObject bgAniObj = null ;
        GameObject prizeObject = GameObject.Find("prize_object") ;
        if(null != prizeObject)
        {
            string aniPath = "bgAni" ;
            bgAniObj = prizeObject.transform.Find(aniPath).gameObject ;
        }
        for(int i = 0 ; i < NUM_MACHINEJP ; i++)
        {
            MachineJp machineJp = _machineJpContainer[i] ;
            machineJp.SetIcon(IconPlate, bgAniObj, 12);
        }
    }

    public override void setBellAndStarCount(int bell, int star)
    {

    }

	/// <summary>
	/// Only GAME_STATE notifications are handled, and the args layout differs per kind; most kinds
	/// act only when args[0] equals the local player's seat, so events for other seats change
	/// nothing here.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE) return;
		switch (notify_kind)
		{
		case 999:	// NotifyKind_SpinFinish
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinFinish");



                // args for 999: [0] seat, [1] win amount as a double, [2] and [3] ints; the amount
                // scrolls into the win label only for the local seat.
                int seatID          = (int)args[0];
                int isShowEffect = (int)args[2];
                int vip = (int)args[3];

                if (seatID == cs_player_self_data.getInstance.SeatID) {
					double num      = (double)args[1];
					setWinNum(num);
				}
				break;
			}
			
		case 1030:	// NotifyKind_SpinStop
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinStop");

                int seatID      = (int)args[0];
				// stopSpin runs for whichever seat stopped; only the local seat's stop button is
				// hidden.
				cs_nineSquare_main.getInstance.stopSpin(seatID);

				if (seatID == cs_player_self_data.getInstance.SeatID)
					_btn_spinStop.SetActive(false);
				break;
			}
			
		case 1000:	// NotifyKind_Idle
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Idle");

                // Idle may arrive with no args; bell and star counts are passed on only when
                // present.
                if (args != null)
					setBellAndStarCount((int)args[0], (int)args[1]);

				// Back at idle only bet and paytable stay open, and auto spin is switched off with
				// its counter redrawn in the AUTO state.
				hideAllButton();	
				openSelectButton(true, new GameObject[]{_btn_bet, _btn_paytable});

				_nineSquare_control.AutoSpinSwitch = false;
				initAutoSpinCount(false);
				break;
			}
			
		case 1001:	// NotifyKind_Spin
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Spin");

                int seatID      = (int)args[0];
				if (seatID == cs_player_self_data.getInstance.SeatID) {
					hideAllButton();
                    setToSpinBtnActive();
                    // Any jackpot win animation left from the previous spin is turned back into
                    // the static icon before the new spin.
                    CallStopMachineJpAni();

                    // args[1] says whether this spin continues an auto run and args[2] gives the
                    // remaining count; 0 switches auto spin off yet still draws a single 0, while
                    // a negative count switches it off and draws nothing because setAutoSpinCount
                    // rejects it.
                    bool continu = (bool)args[1];
					if (continu) {                     
                        int num = (int)args[2];
						if (num <= 0) {
							_nineSquare_control.AutoSpinSwitch = false;
						}
                        setAutoSpinCount(true, num);
                    }
				}
				break;
			}
			
		case 1002:	// NotifyKind_Gamble
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Gamble");


                onGamble();
				break;
			}
			
		case 1005:	// NotifyKind_BonusGame
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_BonusGame");

                int seatID      = (int)args[0];
				if (seatID == cs_player_self_data.getInstance.SeatID) {
					hideAllButton();
                    // Jackpot panels hide for the bonus game; showMachineJpUi brings them back.
                    _machineJpUi.SetActive(false);
                    _btn_spinStop.SetActive(true);
				}	
				break;
			}
			
		case 1003:	// NotifyKind_FreeSpin
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FreeSpin");

                int seatID      = (int)args[0];
				if (seatID == cs_player_self_data.getInstance.SeatID) {
					hideAllButton();
                    _btn_spinStop.SetActive(true);
                    CallStopMachineJpAni();

                    // args[1] is the free-spin number shown in free_spin_info, which FeverEnd
                    // (1035) hides again for the local seat.
                    if (_object_free_spin != null) {
                        int freeTime = (int)args[1];
                        setFreeSpinNum(freeTime);
                        _object_free_spin.SetActive(true);
                    }
                }
				break;
			}
        
		case 1034:	// NotifyKind_Fever
			{
                break;
			}
			
		case 1035:	// NotifyKind_FeverEnd
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FeverEnd");

                int seatID      = (int)args[0];
				if (seatID == cs_player_self_data.getInstance.SeatID)
				{
					if (_object_free_spin != null)
						_object_free_spin.SetActive(false);
				}
				break;
			}
			
		case 1007:	// NotifyKind_Jackpot
		case 1008:	// NotifyKind_BigWin
		case 1009:	// NotifyKind_MegaWin
			{
                if(GameConfig.DEBUG)
                    Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Jackpot/NotifyKind_BigWin/NotifyKind_MegaWin");
				int seatID      = (int)args[0];
				if (seatID != cs_player_self_data.getInstance.SeatID) {
					break;
				}

				// After a jackpot, big or mega win for the local seat, auto spin is switched off
				// and its counter reset when auto spin is already off or its count has run out; an
				// auto run with spins left continues untouched.
				if (!_nineSquare_control.AutoSpinSwitch ||
					_nineSquare_control.autoSpinCount <= 0)	// auto end
				{
					_nineSquare_control.AutoSpinSwitch = false;   // 非旋轉狀態時要開啟 AutoSpin 修改按鈕
					initAutoSpinCount(false);
				}

				break;
			}
			
		case 1031:	// NotifyKind_FeverSpinFinish
			{
                break;
			}
			
		case 1032:	// NotifyKind_FeverFinish
			{
                break;
			}
		case 1036:	// NotifyKind_DealFualt
			{
                break;
			}
			
		case 1094:	// NotifyKind_ForceStartNewGame
			{
                // A forced new game clears auto spin without any seat check.
                _nineSquare_control.AutoSpinSwitch = false;
				initAutoSpinCount(false);
				break;
			}
		
		case 1109:
			{
				int seatID = (int)args[0];
				if (seatID != cs_player_self_data.getInstance.SeatID) { 
					break;
				}

                // args[1] shows or hides the respin banner; showing it also hides all buttons,
                // while hiding it leaves the buttons as they are.
                bool isShow      = (bool)(args[1]);
                _respin.SetActive(isShow);
                if (isShow)
                {
                    hideAllButton();
                }
                break;
            }
            case 1110:
            {
                // Prize i scrolls into panel i with no seat check; e.g. four entries update panels
                // 0 to 2 and skip index 3, and with fewer than three entries the remaining panels
                // keep their value.
                double[] dPrizeArray = (double[])args[0];

                for(int i = 0 ; i < dPrizeArray.Length ; i++)
                {
                    if(i < _machineJpContainer.Length)
                    {
                        MachineJp machineJp = _machineJpContainer[i] ;
                        machineJp.SetPrize(dPrizeArray[i]);
                    }
                }
                
                break;
            }
			case 1122:
            {
                // 1122, 1123 and 1124 play the win animation of panels 0, 1 and 2;
                // CallStopMachineJpAni reverts them on the next local spin or free spin.
                MachineJp machineJp = _machineJpContainer[0] ;
                machineJp.PlayIconAnim();
                break;
            }
			case 1123:
            {
                MachineJp machineJp = _machineJpContainer[1] ;
                machineJp.PlayIconAnim();
                break;
            }
			case 1124:
            {
                MachineJp machineJp = _machineJpContainer[2] ;
                machineJp.PlayIconAnim();
                break;
            }
		}
	}

    protected override void setToSpinBtnActive()
    {
        _btn_spin.SetActive(false) ;
        _btn_spinStop.SetActive(true) ;
    }

    /// <summary>
    /// Draws num as digit sprites, ones digit in slot 0, and sets the auto button word: start true
    /// picks word image _9, false picks _8; a value outside 0 to 9999 returns before anything
    /// changes.
    /// </summary>
    public override void setAutoSpinCount(bool start, int num)
    {
        if (num > 9999 || num < 0)
            return;

        List<int> _num_show = new List<int>();
        int _num            = num, _digit = 0;

        // Peels digits from the right; e.g. 305 yields [5, 0, 3] with _digit 3, and 0 still yields
        // one digit because the zero check comes after the first pass.
        while(true)
        {
            _num_show.Add(_num % 10);
            _num    /= 10;
            _digit++;

            if (_num == 0)
                break;
        }

        // All slots are hidden first so a shorter count does not leave a stale higher digit
        // showing.
        for (int i = 0; i < _auto_number.Length; i++)
            _auto_number[i].SetActive(false);

        for (int i = 0; i < _digit;i++)
        {
            UISprite temp_spUIsprite   = _auto_number[i].GetComponent<UISprite>();
            // Sprites ninesquare_auto_0 to ninesquare_auto_9 hold the digit images.
            temp_spUIsprite.spriteName = "ninesquare_auto_" + _num_show[i];
            _auto_number[i].SetActive(true);
        }

        UISprite tempUISprite       = _obj_auto_label.GetComponent<UISprite>();
        if (start) {
            tempUISprite.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_9"; //STOP status...OFF                        
        } else {
            tempUISprite.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_8"; //AUTO status...ON
        }
        tempUISprite.MakePixelPerfect();

        
        //自動旋轉改版
        if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
        {
            // In this layout each digit is reset to unit scale and native size, then placed at y
            // 17 by digit count with the ones digit rightmost; e.g. two digits put the ones at x
            // 59 and the tens at x 25, and four digits are narrowed to 0.88 width to fit.
            for (int i = 0; i < _auto_number.Length; i++)
            {
                _auto_number[i].transform.localScale = Vector3.one;
                _auto_number[i].GetComponent<UISprite>().MakePixelPerfect();
            }

            float y = 17;
            switch (_digit)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(40, y, 0);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(59, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(25, y, 0);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(102, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(68, y, 0);
                    _auto_number[2].transform.localPosition = new Vector3(34, y, 0);
                    break;
                case 4:
                    for (int i = 0; i < _auto_number.Length; i++)
                    {
                        _auto_number[i].transform.localScale = new Vector3(0.88f, 1, 1);
                    }

                    _auto_number[0].transform.localPosition = new Vector3(110, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(80, y, 0);
                    _auto_number[2].transform.localPosition = new Vector3(50, y, 0);
                    _auto_number[3].transform.localPosition = new Vector3(20, y, 0);

                    UIWidget temp_Uiwidget = _obj_auto_label.GetComponent<UIWidget>();
                    temp_Uiwidget.SetDimensions(temp_Uiwidget.width, temp_Uiwidget.height);
                    break;
            }
        }
        else
        {
            // In this layout every digit is narrowed to 0.88 width whatever the count, the label
            // width is fixed at 70, and digits sit at y 5.5 spaced 21.5 apart; e.g. three digits
            // go to x 57, 35.5 and 14.
            for (int i = 0; i < _auto_number.Length; i++)
            {
                _auto_number[i].transform.localScale = new Vector3(0.88f, 1, 1);
            }

            UIWidget temp_Uiwidget = _obj_auto_label.GetComponent<UIWidget>();
            temp_Uiwidget.SetDimensions(70, temp_Uiwidget.height);

            float y = 5.5f;
            switch (_digit)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(35.5f, y, 0);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(46.5f, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(25, y, 0);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(57f, y, 0);
                    _auto_number[1].transform.localPosition = new Vector3(35.5f, y, 0);
                    _auto_number[2].transform.localPosition = new Vector3(14, y, 0);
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
    /// Hands the base class the bet, gamble and paytable buttons as this menu's extra buttons.
    /// </summary>
    protected override GameObject[] otherBtn()
    {
        return new GameObject[] { _btn_bet, _btn_gamble, _btn_paytable };
    }

    public override void SetPress(GameObject btn, bool isPress)
    {
    }

    public override void SetFastSpin(bool isFastSpin)
    {
    }

    /// <summary>
    /// Scrolls the win label to num, passing 0.6 as the scroll argument.
    /// </summary>
    public override void setWinNum(double num)
    {
        ((Component)_label_win).GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
    }

    /// <summary>
    /// Shows the jackpot panels again after the bonus game hid them; the null check covers a call
    /// made before V_Create has bound them.
    /// </summary>
    public override void showMachineJpUi()
    {
        if(null != _machineJpUi)
            _machineJpUi.SetActive(true); 
    }

    /// <summary>
    /// Puts every panel back to its static icon; a panel without an animator returns at once.
    /// </summary>
    public void CallStopMachineJpAni()
    {
        for(int i = 0 ; i < _machineJpContainer.Length ; i++)
        {
            MachineJp machineJp = _machineJpContainer[i] ;
            machineJp.StopIconAnim();
        }
    }

    /// <summary>
    /// Wraps one jackpot panel: its prize label, its icon anchor with background, and after SetIcon
    /// a copied icon sprite plus an optional animator that PlayIconAnim and StopIconAnim swap
    /// between.
    /// </summary>
    class MachineJp
    {
        GameObject _go ;
        GameObject _iconAnchor ;
        cs_scroll_value _labelJP ;
        IconSprite _iconSp;
        Animator _iconAni;
        GameObject _jpBg;

        public MachineJp()
        {
        }

        /// <summary>
        /// Must run before any other call, since every other method reads the children found here
        /// under root.
        /// </summary>
        public void Init(GameObject root)
        {
            _go = root ;
            _iconAnchor = root.transform.Find("iconAnchor").gameObject ;
            _labelJP = root.transform.Find("label").GetComponent<cs_scroll_value>();
            _jpBg = root.transform.Find("iconAnchor/mjpBg").gameObject;
        }

        /// <summary>
        /// Copies the plate under the anchor and shows frame iconIndex; the animation copy is left
        /// hidden, so the static icon shows until PlayIconAnim.
        /// </summary>
        public void SetIcon(GameObject plate, GameObject aniObj, int iconIndex)
        {
            GameObject icon = CopyObject(plate, _iconAnchor.transform) ;
            icon.layer = 30;

            _iconSp = icon.GetComponent<IconSprite>();
            _iconSp.SetFrame(iconIndex);

            if(aniObj != null)
            {
                GameObject jpAni = CopyObject(aniObj, _iconAnchor.transform);
                _iconAni = jpAni.GetComponent<Animator>();
                jpAni.SetActive(false) ;
            }
            else
            {
                Debug.LogError("aniObj = null");
            }
        }

        /// <summary>
        /// Clones oriObj under parent at zero offset and unit scale, active, on layer 30, and
        /// resets its SpriteRenderer to the Default sorting layer at order 0, so oriObj must carry
        /// a SpriteRenderer.
        /// </summary>
        GameObject CopyObject(GameObject oriObj, Transform parent)
        {
            GameObject go = UnityEngine.Object.Instantiate(oriObj);
            go.transform.parent         = parent ;
            go.transform.localScale     = Vector3.one ;
            go.transform.localPosition  = Vector3.zero ;
            go.SetActive(true) ;
            go.layer = 30 ;
            SpriteRenderer SpriteRenderer = go.GetComponent<SpriteRenderer>() ;
            SpriteRenderer.sortingLayerName = "Default" ;
            SpriteRenderer.sortingOrder = 0 ;
            return go ;
        }

        /// <summary>
        /// Writes the prize formatted by conversionCashPoint with 3 and "," straight into the
        /// label, with no scrolling.
        /// </summary>
        public void SetDefaultPrize(double prize)
        {
            _labelJP.gameObject.transform.GetComponent<UILabel>().text = GMethod.conversionCashPoint(prize, 3, ",");
        }

        /// <summary>
        /// Scrolls the label to the new prize instead of writing it at once as SetDefaultPrize
        /// does.
        /// </summary>
        public void SetPrize(double prize)
        {
            _labelJP.PlayScrollValue(prize);
        }

        /// <summary>
        /// Hides the static icon and background, then plays the bgAni state; StopIconAnim undoes
        /// each of these steps.
        /// </summary>
        public void PlayIconAnim()
        {
            if(_iconAni == null)
                return ;

            _iconSp.gameObject.SetActive(false) ;
            _jpBg.SetActive(false) ;
            _iconAni.gameObject.SetActive(true);
            _iconAni.Play("bgAni");
        }

        public void StopIconAnim()
        {
            if(_iconAni == null)
                return ;

            _iconSp.gameObject.SetActive(true) ;
            _jpBg.SetActive(true) ;
            _iconAni.gameObject.SetActive(false);
        }
    }
}
