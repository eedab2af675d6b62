/*
 * Builds and drives the bottom menu of a classic roulette-style slot screen. It binds NGUI objects
 * by hierarchy path, sends click and press events to the shared slot controller, and swaps sprite
 * names to show pressed buttons. It also draws the auto-spin count as digit sprites. The
 * constructor picks a localized sprite suffix, and V_Create binds the bet arrows before
 * createMeau, which binds everything else and ends by disabling the controls. openSelectButton and
 * hideAllButton then turn whole groups of controls on and off, working on fields inherited from
 * cs_ngui_slot_menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_ngui_rouletteclassic_menu : cs_ngui_slot_menu
{
	private GameObject _button_bet_sub;
	private GameObject _button_bet_add;

	private GameObject _btn_fastSpinC;
    private GameObject _btn_playmax;
    private GameObject _btn_coin;

	private UILabel _label_coin;

	private UISprite _sprite_light_1;
	private UISprite _sprite_light_2;

	/// <summary>
	/// Suffix appended to the auto-button label sprite names in setAutoSpinCount: "_tw" for Chinese
	/// or Simplified, otherwise "_us".
	/// </summary>
	private string _str_loc=string.Empty;

	/// <summary>
	/// The suffix is fixed from Localization.language at construction, so a later language change
	/// does not alter which label sprites are used.
	/// </summary>
	public cs_ngui_rouletteclassic_menu():base(7, true)
	{
		if(Localization.language == "Chinese" || 
			Localization.language == "Simplified")
			_str_loc="_tw";
		else
			_str_loc="_us";
	}

	/// <summary>
	/// The bet arrows must be bound before createMeau, because createMeau ends with hideAllButton,
	/// which calls GetComponents on both of these fields.
	/// </summary>
	protected override void V_Create()
	{
		_button_bet_sub = bindGameObject("menu_button_1/button_bet_sub");
		_button_bet_add = bindGameObject("menu_button_1/button_bet_add");

		createMeau();

		// Replaces the x of 193 set in createMeau; the long-press controller then slides the panel
		// between y -565 (hidden) and y -140 (shown) at this x.
		_obj_auto_skip.transform.localPosition = new Vector3( 140, -565, 0);
		_LPC.SetMovePosition( new Vector3(140, -565, 0), new Vector3(140, -140, 0));
		
		// These objects were already bound at the end of createMeau; if one has no UIButton,
		// hideAllButton deactivated it there, and SetActive(true) here shows it again.
		_btn_fastSpinC = bindGameObject("menu_button_1/button_fastspin_classic" );
		_btn_fastSpinC.SetActive(true);
		
		_btn_playmax = bindGameObject("menu_button_1/button_playmax");
		// Hides the standard fast-spin button; _btn_fastSpinC toggles the same _isFastSpin flag
		// instead.
		_btn_fastSpin.SetActive(false);

		_btn_coin = bindGameObject("menu_button_1/button_coin");
		_btn_coin.SetActive(true);
	}



	/// <summary>
	/// A click returns true once handled, a press returns the pressed state, and any other event
	/// type returns false.
	/// </summary>
	protected override bool V_OnNguiWndEvent( aNguiEvent e ) {
		if( e.evnetType == NguiEventType.onClick ){
			// Any click, on any control, first dismisses the first-time auto-skip hint.
			if(_object_first_auto_skip.activeSelf)
				_object_first_auto_skip.SetActive(false);

			// Each branch also checks the button's enabled state, so a click on a disabled control
			// does nothing but still returns true and still retracts the auto-skip panel below.
			if( e.fromGameObj.Equals(_btn_spin) 
				&& _btn_spin.GetComponent<UIButtonColor>().isEnabled ) {
				cs_slot_main.getInstance.onSpin(false, _isFastSpin);
				GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
				
			}else if( e.fromGameObj.Equals(_btn_bet) 
				&& _btn_bet.GetComponent<UIButtonColor>().isEnabled ){
				cs_slot_main.getInstance.upBetNumber();
			}else if( e.fromGameObj.Equals(_btn_fastSpin) 
				&& _btn_fastSpin.GetComponent<UIButtonColor>().isEnabled ){
				SetFastSpin(!_isFastSpin);
			}
			else if( e.fromGameObj.Equals(_btn_fastSpinC) 
				&& _btn_fastSpinC.GetComponent<UIButtonColor>().isEnabled ){
				SetFastSpin(!_isFastSpin);
			}
            else if (e.fromGameObj.Equals(_btn_playmax)
                && _btn_playmax.GetComponent<UIButtonColor>().isEnabled)
            {
                // The play-max button starts a normal spin with the current fast-spin setting,
                // just as the spin button does.
                cs_slot_main.getInstance.onSpin(false, _isFastSpin);
            }
            else if (e.fromGameObj.Equals(_btn_coin) && _btn_coin.GetComponent<UIButtonColor>().isEnabled)
            {
                //no effect
            }else if( e.fromGameObj.Equals(_btn_paytable) 
					&& _btn_paytable.GetComponent<UIButtonColor>().isEnabled ){
				cs_slot_main.getInstance.showPaytable();
			}
			else if(e.fromGameObj.Equals(_btn_auto) 
				&& _btn_auto.GetComponent<UIButtonColor>().isEnabled) {
				
				// The auto button only acts when the long-press controller allows dependent
				// clicks.
				if (_LPC.CheckDependButtonCanClick()) {
					if(_game_control != null){
						// Auto spin starts only when it is off and a count remains; in every other
						// case, including off with a count of zero, the else branch turns it off
						// and resets the counter display.
						if( _game_control.AutoSpinSwitch == false
								&& _game_control.autoSpinCount > 0) {
								initAutoSpinCount(true);
								_game_control.AutoSpinSwitch = true;
								_game_control.AutoSpinTimer = 0;
								// isAutoSpin is raised only when no spin is already running.
								if(!_game_control.isSpin) _game_control.isAutoSpin=true;
								GMethod.CompleteFirstUse("FirstPlay", _object_first_play);

						}else {
							_game_control.AutoSpinSwitch = false;
							initAutoSpinCount(false);
						}
					} 
				}
			} else if (e.fromGameObj.Equals(_btn_skip_big_win)) {
				// The skip toggles pass their flag index and return early, so the auto-skip panel
				// stays open while the player ticks options.
				SetAutoSkipFlag( 4u, _btn_skip_big_win);
				return true;
			} else if (e.fromGameObj.Equals(_btn_skip_bonus_game)) {
				SetAutoSkipFlag( 6u, _btn_skip_bonus_game);
				return true;
			} else if (e.fromGameObj.Equals(_btn_skip_free_spin)) {
				SetAutoSkipFlag( 5u, _btn_skip_free_spin);
				return true;
			}
			else if( e.fromGameObj.Equals(_button_bet_add) 
				&& _button_bet_add.GetComponent<UIButton>().isEnabled ){
				cs_slot_main.getInstance.upBetNumber();
			}else if( e.fromGameObj.Equals(_button_bet_sub) 
				&& _button_bet_sub.GetComponent<UIButton>().isEnabled ){
				// Stepping down wraps around: with a bet_buffer of length 5, index 0 becomes -1
				// and then 4, the highest bet.
				int current_index =cs_slot_main.getInstance.Current_bet_index;
				current_index--;
				if(current_index < 0){
					current_index =  cs_main.getInstance.getCsGc.getMachineConfig.bet_buffer.Length-1;
				}
				cs_slot_main.getInstance.goBetNumber(current_index);
			}

			// After any other handled click, a panel that was slid out by a long press is moved
			// back to its start position.
			if(_LPC.IsTrigger)
				_LPC.MoveToInitialLocalPosition();
			return true;

		}else if( e.evnetType == NguiEventType.onPress ) {
			if((bool)e.value) {

				// While either drag hint is visible, presses are ignored and reported as
				// unhandled.
				if(_dragHintH.activeSelf | _dragHintV.activeSelf) {
					return false;
				}
				// Pressing the auto button starts the long-press count only while auto spin is
				// off; the matching release below stops it.
				if( e.fromGameObj.Equals(_btn_auto) 
					&& _btn_auto.GetComponent<UIButton>().isEnabled) {
					if(_game_control != null){
						setPress(_btn_auto, true);
						if( _game_control.AutoSpinSwitch == false) {
							_LPC.StartLongPressCount();
						}
					}
				} else if( e.fromGameObj.Equals(_button_bet_add) 
					&& _button_bet_add.GetComponent<UIButton>().isEnabled) {
					setPress(_button_bet_add, true);
				} else if( e.fromGameObj.Equals(_button_bet_sub) 
					&& _button_bet_sub.GetComponent<UIButton>().isEnabled) {
					setPress(_button_bet_sub, true);
				} else if( e.fromGameObj.Equals(_btn_bet) 
					&& _btn_bet.GetComponent<UIButton>().isEnabled ){
					setPress(_btn_bet, true);
				}else if( e.fromGameObj.Equals(_btn_paytable) 
					&& _btn_paytable.GetComponent<UIButton>().isEnabled ){
					setPress(_btn_paytable, true);
				}
			}else{
				if( e.fromGameObj.Equals(_btn_auto) 
					&& _btn_auto.GetComponent<UIButton>().isEnabled) {
					if(_game_control != null){
						setPress(_btn_auto, false);
						if( _game_control.AutoSpinSwitch == false) {
							_LPC.StopLongPressCount();
						}
					}
				} else if( e.fromGameObj.Equals(_button_bet_add) 
					&& _button_bet_add.GetComponent<UIButton>().isEnabled) {
					setPress(_button_bet_add, false);
				} else if( e.fromGameObj.Equals(_button_bet_sub) 
					&& _button_bet_sub.GetComponent<UIButton>().isEnabled) {
					setPress(_button_bet_sub, false);
				} else if( e.fromGameObj.Equals(_btn_bet) 
					&& _btn_bet.GetComponent<UIButton>().isEnabled ){
					setPress(_btn_bet, false);
				}else if( e.fromGameObj.Equals(_btn_paytable) 
					&& _btn_paytable.GetComponent<UIButton>().isEnabled ){
					setPress(_btn_paytable, false);
				}
			}

			// True for a press-down, false for a release, so only press-downs are reported as
			// handled.
			return (bool)e.value;
		}

		return false;
	}


	/// <summary>
	/// Binds all controls, sets up the first-use hints from saved flags, and finishes with every
	/// control disabled until openSelectButton is called.
	/// </summary>
	private void createMeau()
	{
		_game_control = cs_main.getInstance.getCsGc;
		_game_id = cs_player_self_data.getInstance.table_Info.game_id;

		_btn_bet = bindGameObject( "menu_button_1/button_bet" );
		_btn_linemax = bindGameObject( "menu_button_1/button_line" );
		_btn_fastSpin = bindGameObject( "menu_button_1/button_fastspin" );

		_dragHintH = bindGameObject( "menu_button_1/dragHintH" );
		_dragHintHArr0 = bindGameObject( "menu_button_1/dragHintH/dragHintHArr0" );
		_dragHintHArr1 = bindGameObject( "menu_button_1/dragHintH/dragHintHArr1" );
		_dragHintV = bindGameObject( "menu_button_1/dragHintV" );

		_btn_paytable = bindGameObject( "menu_button_1/button_paytable" );
		
		_btn_auto = bindGameObject( "menu_button_2/button_auto" );
		_btn_skip_big_win = bindGameObject( "menu_button_2/object_auto_skip/button_skip_big_win" );
		// Each skip button's tick sprite mirrors the stored isAutoSpinSkip flag at that index.
		_btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive( _game_control.isAutoSpinSkip[1]);

		_btn_skip_free_spin = bindGameObject( "menu_button_2/object_auto_skip/button_skip_free_spin" );
		_btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive( _game_control.isAutoSpinSkip[4]);

		_btn_skip_bonus_game = bindGameObject( "menu_button_2/object_auto_skip/button_skip_bonus_game" );
		_btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive( _game_control.isAutoSpinSkip[6]);

		_obj_auto_skip = bindGameObject( "menu_button_2/object_auto_skip" );

		// The panel must carry a FenmeRel_LongPressController; _LPC is used unchecked from here
		// on.
		_LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
		// The long-press controller calls ShowFirstAutoSkipHinetComplete when its long press
		// triggers.
		_LPC.SetTriggerCallBack( ShowFirstAutoSkipHinetComplete);

		_obj_auto_skip.transform.localPosition = new Vector3( 193, -565, 0);

		// Four digit slots, which is why setAutoSpinCount rejects counts above 9999.
		_auto_number = new GameObject[4];
		for(int i = 0; i < _auto_number.Length; i++) {
			_auto_number[i] = bindGameObject("menu_button_2/button_auto/Label/Number_"+i);
		}
		_btn_spin = bindGameObject( "menu_button_3/button_spin");
		
		_label_bet = bindLabel( "menu_info/label_bet_num" );
		_label_line = bindLabel( "menu_info/label_line_num" );

		_object_first_play = bindGameObject( "menu_button_2/button_auto/FirstPlayHintAnchor");

		_object_first_auto_skip = bindGameObject( "menu_button_2/button_auto/anchor_first_auto_skip_hint");
		int isTournament = _game_control.getMachineConfig.isTournament;
		// If the first-play flag check passes, the auto-skip hint is hidden, and on a tournament
		// machine where FirstTournamentSpin was never saved (-1) the first-play hint is hidden
		// too; otherwise the auto-skip hint shows unless flag 8 is set.
		if (GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstPlay", _object_first_play)) {
			_object_first_auto_skip.SetActive(false);

			if (isTournament == 1
				&& PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1) {
				_object_first_play.SetActive(false);

			}
			
		} else {
			if( _game_control.isAutoSpinSkip[8]) {
				_object_first_auto_skip.SetActive(false);
			} else {
				_object_first_auto_skip.SetActive(true);
			}
		}

		_label_coin = bindLabel( "menu_info/label_coin_num" );

		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int indexOfxmlData = cs_xml_data.getInstance.getSlotID(betID);
		_label_coin.transform.localPosition = Vector3.one;

		_label_total = bindLabel( "menu_info/label_total_num" );
		_label_win = bindLabel( "menu_info/label_win_num" );

		_object_free_spin = bindGameObject( "free_spin_info" );
		_object_free_spin.SetActive( false );

		_sprite_light_1 = bindSprite( "free_spin_info/Sprite(light)_1" );
		_sprite_light_2 = bindSprite( "free_spin_info/Sprite(light)_2" );
		// The two light sprites start at opposite alphas, one fully shown and one fully
		// transparent.
		_sprite_light_1.alpha = 1.0f;
		_sprite_light_2.alpha = 0.0f;

		if(_btn_linemax != null)
			_btn_linemax.SetActive( false );

		// hideAllBtn reads _btn_playmax, _btn_coin and _btn_fastSpinC, so they must be bound
		// before hideAllButton runs below.
		_btn_playmax = bindGameObject("menu_button_1/button_playmax");
		_btn_fastSpin.SetActive(false);

		_btn_coin = bindGameObject("menu_button_1/button_coin");
		_btn_coin.SetActive(true);

		_btn_fastSpinC = bindGameObject("menu_button_1/button_fastspin_classic");
		_btn_fastSpinC.SetActive(true);

		_label_coin.gameObject.SetActive(true);

		// Disables the bet, coin, play-max, paytable and fast-spin controls and deactivates the
		// spin button until openSelectButton enables them.
		hideAllButton();

		setOrder( DefNguiOrder.CLASSIC_MENU );
	}

	/// <summary>
	/// Shows a button's pressed look on each UIButton's tween target: a "Background" target swaps
	/// its sprite suffix, and a "Label" target moves 10 units down on press and back up on release.
	/// </summary>
	public void setPress(GameObject btn, bool isPress)
	{
		UIButton[] buttons = btn.GetComponents<UIButton>();

		if(buttons.Length <= 0)
			return;

		foreach(UIButton Cbutton in buttons){
			// A null component or tween target ends the whole loop, so any later UIButtons on the
			// object are left unchanged.
			if(Cbutton == null)
				return;

			GameObject target = Cbutton.tweenTarget;
			if (target == null)
				return;

			if(target.name.Equals("Background")){
				UISprite sprite = target.GetComponent<UISprite>();

				string strSP  = sprite.spriteName;
				// Replaces the last two characters of the sprite name, for example "btn_bet_1"
				// becomes "btn_bet_2" when pressed; names shorter than two characters would make
				// Substring throw.
				string strSP2 = strSP.Substring(0, strSP.Length-2);
				if(isPress)
					strSP2 += "_2";
				else
					strSP2 += "_1";
				
				if(GameConfig.DEBUG) Debug.Log(strSP +" / "+ strSP2);
				
				sprite.spriteName = strSP2;
			}else if(target.name.Equals("Label")){
				// The label offset is relative, so every press needs a matching release or the
				// label drifts by 10 each time.
				if(isPress)
					target.transform.localPosition -= new Vector3(0, 10, 0);
				else
					target.transform.localPosition += new Vector3(0, 10, 0);
			}
		}
	}

	/// <summary>
	/// Shows the count as up to four digit sprites and sets the button label to "stop" while
	/// running or "auto100" when idle; values outside 0 to 9999 change nothing.
	/// </summary>
	public override void setAutoSpinCount( bool start, int num ) {
		if( num > 9999 || num < 0 )
			return;

		List <int> l_num = new List<int> ();
		int temp = num;
		int length = 0;
		// Digits are collected least significant first, so 305 gives [5, 0, 3] with length 3, and
		// 0 still yields one digit.
		do {
			l_num.Add(temp%10);
			temp /= 10;
			length++;
		} while( temp != 0);

		for( int i = 0; i < _auto_number.Length; i++ ){
			_auto_number[i].SetActive( false );
		}
		
		for( int i = 0; i < length; i++ ){
			// Slot 0 holds the ones digit and is placed at the largest x, so the number reads left
			// to right.
			_auto_number[i].GetComponent<UISprite>().spriteName = "auto"+l_num[i];
			_auto_number[i].SetActive( true );
		}

		UISprite label = _btn_auto.transform.Find("Label").GetComponent<UISprite>();

		if(start)
			label.spriteName = "stop"+_str_loc;
		else
			label.spriteName = "auto100"+_str_loc;
				
		label.MakePixelPerfect();

		// The label's absolute x position becomes the base offset for all digit positions.
		float position_offset = Mathf.Abs(label.transform.localPosition.x);

		float offset_x_1 = -8 + position_offset;
		float offset_x_2 = -5 + position_offset;
		float offset_x_3 = -2 + position_offset;
		float offset_x_4 = 1 + position_offset;

		float offset_y = 0;
		
		// Without the all-change style, digits keep unit scale and each slot gets a small extra
		// shift; for example, with two digits and an offset of 0, slot 0 goes to 73-8=65 and slot
		// 1 to 43-5=38.
		if(!GameConfig.AUTO_STYLE_ALL_CHANGE){
			for( int i = 0; i < _auto_number.Length; i++ ){
				_auto_number[i].transform.localScale = Vector3.one;
			}

		switch( length ) {
		case 1:
			setAutoNumPosition(0, 61+offset_x_1, offset_y);
			break;
		case 2:
			setAutoNumPosition(0, 73+offset_x_1, offset_y);
			setAutoNumPosition(1, 43+offset_x_2, offset_y);
			break;
		case 3:
			setAutoNumPosition(0, 91+offset_x_1, offset_y);
			setAutoNumPosition(1, 61+offset_x_2, offset_y);
			setAutoNumPosition(2, 31+offset_x_3, offset_y);
			break;
		case 4:
			// Only four digits narrow the digit sprites to 0.88 width and set the label width to
			// 100.
			UIWidget label_width_4 = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
			int scaleW = 100;
			float scale = 0.88f;
			setAutoNumPosition(0, 91.5f+offset_x_1, offset_y);
			setAutoNumPosition(1, 65+offset_x_2, offset_y);
			setAutoNumPosition(2, 38.5f+offset_x_3, offset_y);
			setAutoNumPosition(3, 12+offset_x_4, offset_y);
			label_width_4.SetDimensions(scaleW, label_width_4.height);
			for(int i = 0; i < _auto_number.Length; i++){
				_auto_number[i].transform.localScale = new Vector3(scale, 1, 1);
			}
			break;
		}
		}
		else{
			// In the all-change style every count uses the narrowed scale and label width, with
			// fixed x steps of 26.5 or 27 units between digits.
			for(int i = 0; i < _auto_number.Length; i++)
				_auto_number[i].transform.localScale = new Vector3(0.88f, 1, 1);

			UIWidget label_width = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
			label_width.SetDimensions(100, label_width.height);
			
			switch( length ) {
			case 1:
				setAutoNumPosition(0, 53.5f+position_offset, 0);
				break;
			case 2:
				setAutoNumPosition(0, 65+position_offset, 0);
				setAutoNumPosition(1, 38.5f+position_offset, 0);
				break;
			case 3:
				setAutoNumPosition(0, 80+position_offset, 0);
				setAutoNumPosition(1, 53.5f+position_offset, 0);
				setAutoNumPosition(2, 27+position_offset, 0);
				break;
			case 4:
				setAutoNumPosition(0, 91.5f+position_offset, 0);
				setAutoNumPosition(1, 65+position_offset, 0);
				setAutoNumPosition(2, 38.5f+position_offset, 0);
				setAutoNumPosition(3, 12+position_offset, 0);
				break;
			}
		}
	}

	/// <summary>
	/// Besides the buttons listed in btn_buf, the bet-down and bet-up arrows are always enabled.
	/// </summary>
	public override void openSelectButton(bool spin_btn, GameObject[] btn_buf )
	{
		openSelectBtn(spin_btn,  btn_buf);
		
		GameObject [] fastSpinBtn = null;
		fastSpinBtn = new GameObject[] { _button_bet_sub, _button_bet_add };

		for(int i = 0; i < fastSpinBtn.Length; i++) {
			UIButton[] buttons = fastSpinBtn[i].GetComponents<UIButton>();

			if(buttons.Length > 0) {
				buttons[0].isEnabled = true;
			} else {
				fastSpinBtn[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Null entries are skipped; for the others, only the first UIButton is enabled, and objects
	/// without one are activated instead.
	/// </summary>
	private void openSelectBtn(bool spin_btn, GameObject[] btn_buf)
	{	
		_btn_spin.SetActive(spin_btn);
		for(int i=0;i<btn_buf.Length;i++)
		{
			if(btn_buf[i]==null) continue;
			UIButton[] buttons = btn_buf[i].GetComponents<UIButton>();
			
			if(buttons.Length > 0) {
				buttons[0].isEnabled = true;
			} else {
				btn_buf[i].SetActive(true);
			}
		}
	}
	
	
	/// <summary>
	/// Also disables the two bet arrows in the same way hideAllBtn treats its buttons.
	/// </summary>
	public override void hideAllButton(bool includeAuto = false )
	{
		hideAllBtn();

		GameObject [] fastSpinBtn = null;
		fastSpinBtn = new GameObject[] { _button_bet_sub, _button_bet_add };

		for(int i = 0; i < fastSpinBtn.Length; i++) {
			UIButton[] buttons = fastSpinBtn[i].GetComponents<UIButton>();

			if(buttons.Length > 0) {
				buttons[0].isEnabled = false;
			} else {
				fastSpinBtn[i].SetActive(false);
			}
		}
	}
	
	private void hideAllBtn()
	{
		// The spin button is deactivated outright rather than just disabled.
		_btn_spin.SetActive(false);

		GameObject [] select_btn =null;
		
		select_btn =new GameObject[]{ 
			_btn_bet,
            _btn_coin,
            _btn_playmax,
			_btn_paytable,
			_btn_fastSpinC,
		};
		
		// Unlike openSelectBtn, this loop does not skip nulls, so every listed field must be bound
		// before it runs.
		for(int i=0;i<select_btn.Length;i++){
			UIButton[] buttons = select_btn[i].GetComponents<UIButton>();

			if(buttons.Length > 0) {
				buttons[0].isEnabled = false;
			} else {
				select_btn[i].SetActive(false);
			}
		}

		// Both drag-hint arrows are made fully transparent before their parent hints are hidden.
		_dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r,
		                                                          _dragHintHArr0.GetComponent<UISprite>().color.g,
		                                                          _dragHintHArr0.GetComponent<UISprite>().color.b,
		                                                          0f);
		_dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r,
			                                                          _dragHintHArr0.GetComponent<UISprite>().color.g,
			                                                          _dragHintHArr0.GetComponent<UISprite>().color.b,
			                                                          0f);
		_dragHintH.SetActive(false);
		_dragHintV.SetActive(false);
	}
	
	
	/// <summary>
	/// Writes into the shared _tempPos, setting only x and y, so z keeps whatever value it last
	/// held.
	/// </summary>
	private void setAutoNumPosition(int index, float posX, float posY = 0)
	{
		_tempPos.x = posX;
		_tempPos.y = posY;
		_auto_number[index].transform.localPosition = _tempPos;
	}

}
