/*
 * Drives the button bar and jackpot display of one nine-square slot machine variant. V_Create
 * binds buttons, labels and digit sprites and decides whether the first auto-spin hint shows. It
 * also calls setSpecialIcon to build three MachineJp helpers, which must exist before
 * setFeverIcon, prize updates or icon animation calls. Game-state notifications arrive through
 * V_OnNguiBridge, which switches on the notification kind and in most cases acts only when the
 * seat in args[0] is the local player's, toggling buttons, free-spin info and the respin banner.
 * setAutoSpinCount draws the auto-spin counter as up to four digit sprites in one of two layouts,
 * chosen by GameConfig.AUTO_STYLE_ALL_CHANGE.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_goldenPig_menu : cs_ngui_nineSquare_menu
{
    const int NUM_MACHINEJP = 3;
    GameObject _respin;
    GameObject _machineJpUi;
    /// <summary>
    /// One helper per jackpot row. Entries stay null until setSpecialIcon fills them, and the
    /// notification cases index them directly.
    /// </summary>
    MachineJp[] _machineJpContainer = new MachineJp[NUM_MACHINEJP];

    protected override void V_Create()
    {
        // Both controllers come from the cs_main singleton; below they supply the auto-skip flags
        // and the machine config.
        _game_control = cs_main.getInstance.getCsGc;
        _nineSquare_control = cs_main.getInstance.getCsNSc;

        //搖軸
        _btn_spin = bindGameObject("menu_button_4/button_spin");
        _btn_spinStop = bindGameObject("menu_button_4/button_spinStop");

        //Auto
        _btn_auto = bindGameObject("menu_button_2/button_auto");
		// setAutoSpinCount swaps the UISprite on this object between two word sprites.
		_obj_auto_label = _btn_auto.transform.Find("Background/Label").gameObject;

		Vector3 positionUI = new Vector3( 193f, -565f, 0f );
		createAutoSkipObj( positionUI, 500 );
		#region 第一次開 auto 給他一個訊息框框

		//先看看是否跳過
		if( _game_control.isAutoSpinSkip[ 8 ] )
		{
			// A set skip flag at index 8 of isAutoSpinSkip hides the hint outright.
			_obj_first_auto_skip.SetActive( false );
		}
		else
		{
			//打開
			_obj_first_auto_skip.SetActive( true );

			int isTournament = _nineSquare_control.getMachineConfig.isTournament;

			//如果是比賽且第一次spin轉 就先關閉按鈕
			//之後 沒carsh 到的 再打開
			if( isTournament == 1 && PlayerPrefs.GetInt( "FirstTournamentSpin", -1 ) == -1 )
			{
				// In a tournament with no "FirstTournamentSpin" preference stored yet (GetInt
				// falls back to -1), the hint is hidden again even though it was not skipped.
				_obj_first_auto_skip.SetActive( false );
			}

		}
		#endregion

        //Gamble
        _btn_gamble = bindGameObject("menu_button_1/button_gamble");

        //bet
        _btn_bet = bindGameObject("menu_button_1/button_bet");

        //paytable
		_btn_paytable = bindGameObject( "menu_button_1/button_paytable" );

        _respin = bindGameObject("Respin");
        // The respin banner stays hidden until a GPRespin notification turns it on.
        _respin.SetActive(false);

        _machineJpUi = bindGameObject("machineJp");
        _machineJpUi.SetActive(true);

        //子繪物件
        //menu_button_1/dragHintH  預設是隱藏
        //menu_button_1/dragHintH/dragHintHArr0    數量,帶動畫
        //menu_button_1/dragHintH/dragHintHArr1    數量,帶動畫

        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintH.SetActive(false);

        // This call fills _machineJpContainer, so it must come before any notification reaches the
        // jackpot cases.
        setSpecialIcon();

		//Auto數字
		_auto_number = new GameObject[ 4 ];
		// Number_0 holds the units digit, Number_1 the tens, and so on up to four digits.
		for( int i = 0; i < _auto_number.Length; ++i )
		{
			_auto_number[ i ] = bindGameObject( "menu_button_2/button_auto/Background/Number_" + i );
		}

        //label
        _label_bet = bindLabel("menu_info/label_bet_num");
        _label_line = bindLabel("menu_info/label_line_num");
        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");

        _object_free_spin = bindGameObject("free_spin_info");
        // FreeSpin shows this object and FeverEnd hides it, both only for the local seat.
        _object_free_spin.SetActive(false);

        //設定layer
        setOrder(DefNguiOrder.NINESQUARE_MENU);
    }

    //抓取特殊圖標
    public override void setSpecialIcon()
    {
        //machine_jp_ : jp顯示使用
        for (int i = 0; i < NUM_MACHINEJP; ++i)
        {
            // Each call builds new helpers bound to machine_jp_1 to machine_jp_3 and replaces the
            // earlier entries; each label starts at a formatted prize of 0.
            MachineJp jp = new MachineJp();
            jp.Init(bindGameObject("machineJp/machine_jp_" + (i + 1).ToString()));
            jp.SetDefaultPrize(0);

            _machineJpContainer[i] = jp;
        }
    }

    public override void setFeverIcon(GameObject plate_obj)
    {
        string specialIcon = "RotationBase/UnitGroup/UnitPlate1";

        // The icon comes from the first unit plate of the given plate object, and this one source
        // is copied into every jackpot row.
        GameObject feverIcon = plate_obj.transform.Find(specialIcon).gameObject;

        // The animation source is looked up scene-wide by name. When "prize_object" is missing,
        // fevaAni stays null, SetIcon logs an error and no row ever animates.
        GameObject prizeObj = GameObject.Find("prize_object");
        GameObject fevaAni = null;

        if (prizeObj != null)
        {
            fevaAni = prizeObj.transform.Find("bgAni").gameObject;
        }

        for (int i = 0; i < _machineJpContainer.Length; i++)
        {
            MachineJp jp = _machineJpContainer[i];
            // Every row shows icon frame 12 of its copied plate.
            jp.SetIcon(feverIcon, fevaAni, 12);
        }
    }

    public override void setBellAndStarCount(int bell, int star)
    { }

    /// <summary>
    /// 為了處理特殊消息
    /// </summary>
    /// <param name="suject"></param>
    /// <param name="notify_kind"></param>
    /// <param name="args"></param>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        // Only GAME_STATE subjects are handled; all other subjects are ignored.
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case NotifyKind.NotifyKind_SpinFinish: //成功拿到winPoint
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinFinish");
                    }

                    // Argument layout: args[0] seat, args[1] double win, args[2] and args[3] ints.
                    // The win display changes only for the local seat.
                    int seatID_1 = (int)args[0];
                    int ponpanReelResult = (int)args[2];
                    int ponpanWinLine = (int)args[3];
                    if (seatID_1 == cs_player_self_data.getInstance.SeatID)
                    {
                        double winPoint = (double)args[1];
                        setWinNum(winPoint);
                    }

                    break;

                case NotifyKind.NotifyKind_SpinStop: // 轉動停止
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_SpinStop");
                    }

                    int seatID_101 = (int)args[0];
                    // stopSpin runs for every seat, but only the local player's stop button is
                    // hidden.
                    cs_nineSquare_main.getInstance.stopSpin(seatID_101);

                    if (seatID_101 == cs_player_self_data.getInstance.SeatID)
                    {
                        _btn_spinStop.SetActive(false);
                    }

                    break;

                case NotifyKind.NotifyKind_Idle: //有調到idle狀態
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Idle");
                    }

                    // Idle may arrive without args, and in this class setBellAndStarCount ignores
                    // the counts anyway. Afterwards the buttons are hidden, bet and paytable are
                    // reopened through openSelectButton, and auto spin is switched off with its
                    // counter reset.
                    if (args != null)
                    {
                        setBellAndStarCount((int)args[0], (int)args[1]);
                    }

                    hideAllButton();
                    openSelectButton(true, _btn_bet, _btn_paytable);

                    _nineSquare_control.AutoSpinSwitch = false;
                    initAutoSpinCount(false);
                    break;

                case NotifyKind.NotifyKind_Spin: //「spin鍵」開始轉動
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Spin");
                    }

                    int seatID = (int)args[0];
                    if (seatID == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                        setToSpinBtnActive();
                        CallStopMachineJpAni();
                        // args[1] tells whether this is an auto spin and args[2] gives the
                        // remaining count. A count of 0 switches auto spin off and still draws a
                        // single "0". A negative count also switches it off, but setAutoSpinCount
                        // rejects it and the old digits stay.
                        bool autoSpin = (bool)args[1];
                        if (autoSpin)
                        {
                            int autoSpinCount = (int)args[2];
                            if (autoSpinCount <= 0)
                                _nineSquare_control.AutoSpinSwitch = false;
                            setAutoSpinCount(true, autoSpinCount);
                        }
                    }
                    break;

                case NotifyKind.NotifyKind_Gamble: //開啟Double界面
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Gamble");
                    }
                    onGamble();
                    break;

                case NotifyKind.NotifyKind_BonusGame: // 開始BonusGame
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_BonusGame");
                    }

                    int seatID_2 = (int)args[0];
                    if (seatID_2 == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                        // The jackpot panel is hidden for the bonus game; showMachineJpUi brings
                        // it back.
                        _machineJpUi.SetActive(false);
                        _btn_spinStop.SetActive(true);
                    }

                    break;

                case NotifyKind.NotifyKind_FreeSpin: // 獲得FreeSpin，開始FreeSpin
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FreeSpin");
                    }

                    int seatID_3 = (int)args[0];
                    if (seatID_3 == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                        _btn_spinStop.SetActive(true);
                        CallStopMachineJpAni();

                        if (_object_free_spin != null)
                        {
                            // args[1] carries the free-spin count.
                            setFreeSpinNum((int)args[1]);
                            _object_free_spin.SetActive(true);
                        }
                    }
                    break;

                case NotifyKind.NotifyKind_FeverBegin: // 開始FeverGame
                    break;

                case NotifyKind.NotifyKind_FeverEnd: // FeverGame結束
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_FeverEnd");
                    }

                    int seatID_4 = (int)args[0];
                    if (seatID_4 == cs_player_self_data.getInstance.SeatID)
                    {
                        if (_object_free_spin != null)
                        {
                            _object_free_spin.SetActive(false);
                        }
                    }

                    break;

                case NotifyKind.NotifyKind_Jackpot://進Jackpot
                case NotifyKind.NotifyKind_BigWin://進BigWin
                case NotifyKind.NotifyKind_MegaWin://進MegaWin

                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("ninesquare______________menu____________________V_OnNguiBridge...notify_kind = NotifyKind_Jackpot/NotifyKind_BigWin/NotifyKind_MegaWin");
                    }
                    int seatIDB = (int)args[0];
                    // For the local seat, after a jackpot, big win or mega win, the auto counter
                    // is reset only if auto spin is off or has no spins left; a running auto spin
                    // keeps its count.
                    if (seatIDB == cs_player_self_data.getInstance.SeatID)
                    {
                        //不是autoSpin and autoSpinCount = 0
                        if ((!_nineSquare_control.AutoSpinSwitch) || (_nineSquare_control.autoSpinCount <= 0))
                        {
                            _nineSquare_control.AutoSpinSwitch = false;
                            initAutoSpinCount(false);
                        }
                        break;
                    }

                    break;

                case NotifyKind.NotifyKind_PanaSpin: //連動轉動

                    break;

                case NotifyKind.NotifyKind_ChansingWinSpin: //發動Chasing

                    break;
                case NotifyKind.NotifyKind_ResultXmlData: //收到Spin回傳

                    break;

                case NotifyKind.NotifyKind_carshAutoSpinStop:
                    // Unlike most cases, this one ignores the seat and always stops auto spin.
                    _nineSquare_control.AutoSpinSwitch = false;
                    initAutoSpinCount(false);
                    break;

                case NotifyKind.NotifyKind_GPRespin:
                    // When args[1] is true the banner shows and all buttons are hidden. When it is
                    // false only the banner is hidden and the buttons stay as they are.
                    if (((int)args[0]) == cs_player_self_data.getInstance.SeatID)
                    {
                        bool respin = (bool)args[1];

                        _respin.SetActive(respin);

                        if (respin)
                            hideAllButton();
                    }

                    break;

                case NotifyKind.NotifyKind_GPSetJPPrize:
                    // Prizes map to rows by index. Entries past the third are ignored, and a
                    // shorter array leaves the remaining rows unchanged.
                    double[] prize = (double[])args[0];

                    for (int i = 0; i < prize.Length; i++)
                    {
                        if (i < _machineJpContainer.Length)
                        {
                            MachineJp jp = _machineJpContainer[i];
                            jp.SetPrize(prize[i]);
                        }
                    }
                    break;

                case NotifyKind.NotifyKind_GPPlayIconAni1:
                    // The three icon-animation kinds map to rows 0, 1 and 2.
                    MachineJp jp1 = _machineJpContainer[0];
                    jp1.PlayIconAnim();
                    break;

                case NotifyKind.NotifyKind_GPPlayIconAni2:
                    MachineJp jp2 = _machineJpContainer[1];
                    jp2.PlayIconAnim();
                    break;

                case NotifyKind.NotifyKind_GPPlayIconAni3:
                    MachineJp jp3 = _machineJpContainer[2];
                    jp3.PlayIconAnim();
                    break;
            }

        }
    }

    //設置為Spin鍵啟動畫面
    protected override void setToSpinBtnActive()
    {
        // Swaps the spin button for the stop button.
        _btn_spin.SetActive(false);
        _btn_spinStop.SetActive(true);
    }

    //更換Auto數字
    public override void setAutoSpinCount(bool start, int num)
    {
        //不為0~9999以外的數字直接返回
        if (num > 9999 || num < 0)
            return;

        // Digits are collected least significant first, and the loop always runs at least once, so
        // 0 yields one digit. Example: 305 gives autoNum [5, 0, 3] and nCount 3.
        List<int> autoNum = new List<int>();
        int n = num;
        int nCount = 0;
        while (true)
        {
            autoNum.Add(n % 10);
            n /= 10;
            ++nCount;
			if( n == 0 )
				break;
        }

        for (int i = 0; i < _auto_number.Length; ++i)
        {
            // All four digits are hidden first, so digits left over from a longer previous count
            // disappear.
            _auto_number[i].SetActive(false);
        }

        for (int i = 0; i < nCount; ++i)
        {
            // For 305, Number_0 gets "ninesquare_auto_5", Number_1 gets "ninesquare_auto_0" and
            // Number_2 gets "ninesquare_auto_3"; Number_3 stays hidden.
            _auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + autoNum[ i ];
            _auto_number[i].SetActive(true);
        }

		//變更 spriteName
		UISprite target = _obj_auto_label.GetComponent<UISprite>();

        // A started auto spin uses word sprite 9 for the current language, otherwise sprite 8.
        // MakePixelPerfect then resizes the label to match the new sprite.
        if (start)

			target.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_9";
        else
			target.spriteName = "word_" + GMethod.getLanguageFileNameWithSpecialCase() + "_8";

		//讓鎖 最新的圖片尺寸
		target.MakePixelPerfect();

		// In this layout the digits go back to full scale and natural size on each call. One to
		// three digits are placed right to left: with two digits the units sit at x 55 and the
		// tens at 25.
		if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
		{
			//number從右至左排列,從0開始
			//setting數字 位置位置
            for( int i = 0; i < _auto_number.Length; i++ )
            {
				//還原數字大小
				_auto_number[ i ].transform.localScale = Vector3.one;

				//讓鎖 最新的圖片尺寸
				_auto_number[ i ].GetComponent<UISprite>().MakePixelPerfect();
            }
			//設定Y軸
			float yValue = 5.5f;

			//以個位數開始 往 左 為正
			switch (nCount)
			{
				case 1:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 40f, yValue, 0 );
					break;
				case 2:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 55f, yValue, 0 );
					_auto_number[ 1 ].transform.localPosition = new Vector3( 25f, yValue, 0 );
					break;
				case 3:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 65f, yValue, 0 );
					_auto_number[ 1 ].transform.localPosition = new Vector3( 40f, yValue, 0 );
					_auto_number[ 2 ].transform.localPosition = new Vector3( 15f, yValue, 0 );
					break;
				// Four digits are squeezed to 88% width and spaced 21.5 apart, and the label is
				// widened to 70 units.
				case 4:
					//超過 三個 數字寬度會往旁邊延伸 所以要先把數字 itemScale自動" 調整並縮小
					Vector3 scaleValue = new Vector3( 0.88f, 1f, 1f ); // 88%
					for( int i = 0; i < _auto_number.Length; i++ )
					{
						_auto_number[ i ].transform.localScale = scaleValue;
					}

					_auto_number[ 0 ].transform.localPosition = new Vector3( 74.6f, yValue, 0 );
					_auto_number[ 1 ].transform.localPosition = new Vector3( 53.1f, yValue, 0 );
					_auto_number[ 2 ].transform.localPosition = new Vector3( 31.6f, yValue, 0 );
					_auto_number[ 3 ].transform.localPosition = new Vector3( 10.1f, yValue, 0 );

					UIWidget label = _obj_auto_label.GetComponent<UIWidget>();
					label.SetDimensions( 70, label.height );
					break;
				default:
					break;
			}
		}
		else
		{
			//因為 過長 需要把Number縮小處理

			//超過 三個 數字寬度會往旁邊延伸 所以要先把數字 itemScale自動" 調整並縮小
			Vector3 scaleValue = new Vector3( 0.88f, 1f, 1f ); // 88%
			// In this layout every count uses 88%-width digits and a label 70 units wide, with
			// positions shifted for each digit count.
			for( int i = 0; i < _auto_number.Length; i++ )
			{
				_auto_number[ i ].transform.localScale = scaleValue;
			}

			//更改 label 寬
			UIWidget label = _obj_auto_label.GetComponent<UIWidget>();
			label.SetDimensions( 70, label.height );

			//設定Y, X 軸
			float yValue = 5.5f;

			//以個位數開始

			switch( nCount )
			{
				case 1:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 35.5f, yValue, 0 );
					break;
				case 2:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 46.5f, yValue, 0 );
					_auto_number[ 1 ].transform.localPosition = new Vector3( 25f, yValue, 0 );
					break;
				case 3:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 57f, yValue, 0 );
					_auto_number[ 1 ].transform.localPosition = new Vector3( 35.5f, yValue, 0 );
					_auto_number[ 2 ].transform.localPosition = new Vector3( 14f, yValue, 0 );
					break;
				case 4:
					_auto_number[ 0 ].transform.localPosition = new Vector3( 74.6f, yValue, 0 );
					_auto_number[ 1 ].transform.localPosition = new Vector3( 53.1f, yValue, 0 );
					_auto_number[ 2 ].transform.localPosition = new Vector3( 31.6f, yValue, 0 );
					_auto_number[ 3 ].transform.localPosition = new Vector3( 10.1f, yValue, 0 );
					break;
				default:
					break;
			}
  
  
		}
	
	}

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

    public override void setWinNum(double num)
    {
        // The win label is driven through its cs_scroll_value component rather than by setting its
        // text.
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
    }

    public override void showMachineJpUi()
    {
        // Restores the jackpot panel that was hidden at the start of a bonus game.
        if (_machineJpUi != null)
        {
            _machineJpUi.SetActive(true);
        }
    }

    public void CallStopMachineJpAni()
    {
        // Every container entry must already be filled by setSpecialIcon.
        for (int i = 0; i < _machineJpContainer.Length; i++)
        {
            MachineJp jp = _machineJpContainer[i];
            jp.StopIconAnim();
        }
    }

    /// <summary>
    /// One jackpot row: a prize label plus an anchor holding a copied static icon and, when
    /// available, a copied animation, whose visibility is swapped back and forth. Init must run
    /// before any other member.
    /// </summary>
    class MachineJp
    {
        GameObject _go;
        GameObject _iconAnchor;
        cs_scroll_value _labelJP;

        IconSprite _iconSp;
        Animator _iconAni;

        public MachineJp() { }

        public void Init(GameObject root)
        {
            _go = root;
            _iconAnchor = root.transform.Find("iconAnchor").gameObject;
            // The cs_scroll_value animates prize changes; SetDefaultPrize writes its UILabel
            // directly.
            _labelJP = root.transform.Find("label").GetComponent<cs_scroll_value>();
        }

        public void SetIcon(GameObject plate, GameObject aniObj, int iconIndex)
        {
            // Each call adds new copies under the anchor without removing earlier ones.
            GameObject newPlate = CopyObject(plate, _iconAnchor.transform);
            newPlate.layer = 30;
            _iconSp = newPlate.GetComponent<IconSprite>();
            _iconSp.SetFrame(iconIndex);

            if (aniObj != null)
            {
                GameObject newAni = CopyObject(aniObj, _iconAnchor.transform);
                _iconAni = newAni.GetComponent<Animator>();
                // The animation copy starts hidden, so the static icon shows until PlayIconAnim
                // runs.
                newAni.SetActive(false);
            }
            else
            {
                Debug.LogError("aniObj = null");
            }
        }

        GameObject CopyObject(GameObject oriObj, UnityEngine.Transform parent)
        {
            // A copy is reparented with unit scale and zero offset, forced active on layer 30, and
            // its SpriteRenderer sorting is reset to Default, order 0. The source must carry a
            // SpriteRenderer on its root object.
            GameObject newObj = GameObject.Instantiate(oriObj) as GameObject;
            newObj.transform.parent = parent;
            newObj.transform.localScale = Vector3.one;
            newObj.transform.localPosition = Vector3.zero;
            newObj.SetActive(true);
            newObj.layer = 30;
			
			SpriteRenderer sprite = newObj.GetComponent<SpriteRenderer>();
			sprite.sortingLayerName = "Default";
			sprite.sortingOrder = 0;

            return newObj;
        }

        public void SetDefaultPrize(double prize)
        {
            // Sets the formatted text at once with no scroll animation, unlike SetPrize.
            _labelJP.gameObject.transform.GetComponent<UILabel>().text = GMethod.conversionCashPoint(prize);
        }

        public void SetPrize(double prize)
        {
            _labelJP.PlayScrollValue(prize);
        }

        public void PlayIconAnim()
        {
            // Without an animation copy, play and stop both do nothing.
            if (_iconAni == null)
                return;

            _iconSp.gameObject.SetActive(false);
            _iconAni.gameObject.SetActive(true);
            // Hides the static icon, then plays the "bgAni" state on the copied Animator.
            _iconAni.Play("bgAni");
        }

        public void StopIconAnim()
        {
            if (_iconAni == null)
                return;

            // Shows the static icon again and hides the animation.
            _iconSp.gameObject.SetActive(true);
            _iconAni.gameObject.SetActive(false);
        }
    }
}
