/*
 * Builds and drives an in-game menu panel for a slot view. V_Create binds the panel's buttons,
 * nine stake units, nine bet-line markers, a tooltip and the auto-spin digits from the prefab.
 * V_OnNguiWndEvent turns clicks, presses and horizontal drags into calls on cs_mario_main, and
 * V_OnNguiBridge reacts to GAME_STATE notifications by hiding, enabling or graying those controls.
 * STAKE_UNIT and BET_UNIT cache their own pressed, enabled, gray and lit state, so repeated calls
 * with the same value do nothing. The panel shares the auto-spin switch, its counter and the
 * auto-skip flags with the control objects it fetches from cs_main. V_Create must run first,
 * because most methods use the bound fields without null checks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_mario_menu : cs_ngui_base
{
	// ====================================================
	// define
	private static readonly bool LEFT  = true;
	private static readonly bool RIGHT = false;
	/// <summary>
	/// setOdds walks three bet units from the start index by the step: the left group is units 1,
	/// 2, 3 and the right group is units 7, 6, 5.
	/// </summary>
	private const  int MASK_LEFT_START  = 1;
	private const  int MASK_LEFT_ADD    = 1;
	private const  int MASK_RIGHT_START = 7;
	private const  int MASK_RIGHT_ADD   = -1;
	// ====================================================

	public class STAKE_UNIT
	{
		/// <summary>
		/// SetPress applies its sprite and position layout only for values 1 and 2. Value 3 takes a
		/// separate branch in SetEnable that switches every cached UIButtonColor.
		/// </summary>
		public int Mario_type = 1;//1 old, 2 new , 3  slot_new
		public GameObject _btn;
		/// <summary>
		/// Cached once in Init and read only by the Mario_type 3 branch of SetEnable.
		/// </summary>
		UIButtonColor[]   _btn_scripts;
		public UISprite   _bg;
		public UISprite   _icon;
		public UILabel    _num;
		/// <summary>
		/// Holds the background sprite name with its last two characters removed. SetPress appends
		/// "01"/"02" or "_1"/"_2" to it; for example "bg01" becomes "bg" and, when pressed with
		/// type 1, "bg02".
		/// </summary>
		string _colorType = string.Empty;
        private float _numAlpha;
        
        /// <summary>
        /// The setter writes the number label color with alpha PingPong(value, 1). Values 1, 2, 3
        /// give alphas 1, 0, 1, so a rising value makes the number blink. Setting this property
        /// also overrides any gray or pressed number color.
        /// </summary>
        public float NumAlpha
        {
            get { return _numAlpha; }
            set { 
                _numAlpha = value;
                _num.color = new Color(0.9882f, 0.0f, 1.0f, Mathf.PingPong(_numAlpha, 1.0f));
            }
        }
        bool _isPress;
		bool _isEnable;
		bool _isGray; 
		/// <summary>
		/// The background is optional. The tooltip unit is created without one, so SetPress and the
		/// non-type-3 branch of SetEnable return at once for it. _isEnable and _isGray start false.
		/// </summary>
		public void Init(GameObject btn, UISprite icon, UILabel num, UISprite bg = null)
		{
			_btn = btn;
			_btn_scripts = _btn.GetComponents< UIButtonColor >();
			_bg  = bg;
			_icon = icon;
			_num = num;

            if (_bg != null) {
				// Requires a background sprite name of at least two characters, otherwise
				// Substring throws.
				_colorType = _bg.spriteName.Substring(0, _bg.spriteName.Length - 2);
			}
			_isPress = false;
		}//init

		public void SetActive(bool active)
		{
			_btn.SetActive(active);
		}//setActive

		/// <summary>
		/// Does nothing if the unit is already in the requested state. A gray unit is forced to
		/// disabled unless enforce is true. For example, SetEnable(true, false) on a gray unit
		/// stores false. The equality check runs before that override, so a gray, already disabled
		/// unit stays as it is.
		/// </summary>
		public void SetEnable(bool enable, bool enforce)
		{
			if( Mario_type == 3) {
				if(_isEnable == enable){
					return;
				}
				if (_isGray && !enforce) {
					enable = false;
				}
				_isEnable = enable;
				for( int kk = 0 ; kk < _btn_scripts.Length ; kk++ ) {
					_btn_scripts[kk].isEnabled = _isEnable;
				}
			} else {
				if (_bg == null) {
					return;
				}
				if(_isEnable == enable) {
					return;
				}
				if (_isGray && !enforce) {
					enable = false;
				}
				_isEnable = enable;

				// Only the first UIButton on the object is switched. If the object has no
				// UIButton, the object is deactivated instead.
				UIButton[] btns = _btn.GetComponents <UIButton>();
				if(btns.Length>0)
				{
                    btns[0].isEnabled = _isEnable;
				}
				else
				{
				    _btn.SetActive(false);
				}
			}
		}//SetEnable

		/// <summary>
		/// Changes only the number label color: gray uses the same darkened color as a pressed
		/// number. The stored flag also makes SetEnable refuse to enable the unit without enforce.
		/// </summary>
		public void SetGray(bool isGray) {

			if (_isGray == isGray) {
				return;
			}

			_isGray = isGray;

			if (isGray) {
				_num.color = new Color(0.4941f, 0f, 0.5f, 1.0f);
			} else {
				_num.color = new Color(0.9882f, 0f , 1f, 1.0f);
			}

		}

		public bool GetEnable()
		{
			return _isEnable;
		}//getEnable

		/// <summary>
		/// Does nothing for units without a background and for a repeated state. Pressing darkens
		/// the icon and the number. Types 1 and 2 also swap the background sprite suffix and move
		/// background, icon and number to fixed offsets; other types only get the color change.
		/// </summary>
		public void SetPress(bool isPress)
		{
			if (_bg == null) {
				return;
			}

			if (_isPress == isPress) {
				return;
			}
			_isPress = isPress;
			if (_isPress) {
				_icon.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				_num.color  = new Color(0.4941f, 0f, 0.5f, 1.0f);

				if( Mario_type == 1 ) {
					_bg.spriteName = _colorType + "02";
					_bg.gameObject.transform.localPosition = new Vector3( 0.0f , -9.0f , 0.0f );
					_icon.gameObject.transform.localPosition = new Vector3( 0.0f , 9.416473f , 0.0f );
					_num.gameObject.transform.localPosition = new Vector3( 0.0f , -24.95329f , 0.0f );
				} else if(Mario_type == 2){
					_bg.spriteName = _colorType + "_2";
					_bg.gameObject.transform.localPosition = new Vector3( 0.0f , -20.0f , 0.0f );
					_icon.gameObject.transform.localPosition = new Vector3( 0.0f , -23.0f , 0.0f );
					_num.gameObject.transform.localPosition = new Vector3( 0.0f , 30.5f , 0.0f );
				}
			} else {
				_icon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _num.color  = new Color(0.9882f, 0.0f, 1.0f, 1.0f);


                if( Mario_type == 1 ) {
					_bg.spriteName = _colorType + "01";
					_bg.gameObject.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f);
					_icon.gameObject.transform.localPosition = new Vector3( 0.0f , 22.22636f , 0.0f );
					_num.gameObject.transform.localPosition = new Vector3( 0.0f , -12.14357f , 0.0f );
				} else if( Mario_type == 2 ){
					_bg.spriteName = _colorType + "_1";
					_bg.gameObject.transform.localPosition = new Vector3( 0.0f , -20.0f , 0.0f );
					_icon.gameObject.transform.localPosition = new Vector3( 0.0f , -20.0f , 0.0f );
					_num.gameObject.transform.localPosition = new Vector3( 0.0f , 30.5f , 0.0f );
				}
			}
		}//setPress

		/// <summary>
		/// Assumes the button carries a UIPlaySound component.
		/// </summary>
		public void setSound(AudioClip clip) {
			_btn.GetComponent<UIPlaySound>().audioClip = clip;
		}

		/// <summary>
		/// Copies only the icon sprite and the number text from the given unit; color and position
		/// stay as they are.
		/// </summary>
		public void setTooltip(STAKE_UNIT obj) {
			_icon.spriteName = obj._icon.spriteName;
			_num.text        = obj._num.text;
		}

	}//STAKE_UNIT

	/// <summary>
	/// Wraps one bet-line marker, made of a background, a number sprite and a light object. _active
	/// tracks the dimmed state that setOdds and SetSideStakeGray set.
	/// </summary>
	public class BET_UNIT
	{
		public GameObject _obj;
		public UISprite   _bg;
		public GameObject _light;
		public UISprite   _num;

		public bool _active = true;

		public void Init(GameObject obj, UISprite bg, GameObject light, UISprite num)
		{
			_obj   = obj;
			_bg    = bg;
			_light = light;
			_num   = num;
			// The light starts off. It is turned on only through SetLight, from setBetLight.
			_light.SetActive(false);
		}

		/// <summary>
		/// Deactivating dims the background and number to half grey and also switches the light
		/// off. Reactivating restores white but does not turn the light back on.
		/// </summary>
		public void SetActive(bool active)
		{
			_active = active;
			if (!_active) {
				_light.SetActive(false);
				_bg.color  = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				_num.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				_bg.color  = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				_num.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}

		public void SetLight(bool isLight)
		{
			// Compares with activeSelf so a repeated request does not toggle the object again.
			if (_light.activeSelf == isLight) {
				return;
			}
			_light.SetActive(isLight);
		}

	}//BET_UNIT

	// ====================================================
	// reference
	protected GameObject _btn_spin;
	protected GameObject _btn_bet;
	protected GameObject _btn_stakemax;
	protected GameObject _btn_gamble;

    private GameObject _btn_dance;


    private GameObject _dragHintH;
	private GameObject _dragHintHArr0;
	private GameObject _dragHintHArr1;

	private GameObject _dragHintFinger;
	private GameObject _Finger;
    /// <summary>
    /// Drag baseline set on press down: the world-space x of the touch and the value at that moment
    /// (the bet level, or the stake unit's number). onDrag measures movement from these.
    /// </summary>
    private float _dragStartX;
	private float _dragStartY;
	private int   _dragStartVal;
	protected GameObject _btn_auto;

    protected GameObject _obj_auto_skip;
    /// <summary>
    /// Long-press controller on the auto-skip panel. It slides the panel between the two positions
    /// given by SetMovePosition and calls ShowFirstAutoSkipHinetComplete when it triggers.
    /// </summary>
    protected FenmeRel_LongPressController _LPC;
    protected GameObject _btn_skip_big_win;
    protected GameObject _btn_skip_free_spin;
    protected GameObject _btn_skip_bonus_game;

    
	/// <summary>
	/// Four digit sprites on the auto button. Index 0 holds the least significant digit, drawn
	/// rightmost.
	/// </summary>
	protected GameObject[] _auto_number;

	protected GameObject _btn_paytable;
	protected UILabel    _label_bet;
	/// <summary>
	/// Indexed by UI position 0..8. The matching stake id is UI_TO_STAKE[position].
	/// </summary>
	protected STAKE_UNIT[] _stake_unit;
	/// <summary>
	/// Floating copy of the pressed stake unit, shown above it while it is held or dragged.
	/// </summary>
	STAKE_UNIT tooltip;
	private BET_UNIT[]  _bet_unit;
	protected GameObject _object_first_play;
    protected GameObject _object_first_auto_skip;
    protected UILabel    _label_total;
	protected UILabel    _label_win;
	private TweenPosition[] _tps;
	protected cs_game_control   _game_control;
	protected cs_mario_control  _mario_control;
	protected GameObject _anim_obj;
	/// <summary>
	/// These are not bound in V_Create. SetGambleEffectEnable checks them for null, so while null
	/// they have no effect.
	/// </summary>
	protected GameObject _gambleLoser;
	protected GameObject _gambleWinner;
	/// <summary>
	/// Optional jackpot labels. Case 1110 of V_OnNguiBridge checks the list, each index and the
	/// cs_scroll_value component before using them.
	/// </summary>
	protected List<UILabel> _label_jackpot;
	protected int _nEffectType;
	protected GameObject _effectGameObject;
	// ====================================================
	// Mario overall method
	public int[] TYPE_TO_BET  = new int[] {  8,  0,  7,  6,  5,  1,  2,  3,  4,  4,  4, -1, -1, -1 };
	/// <summary>
	/// UI_TO_STAKE and STAKE_TO_UI are inverse permutations. For example, UI position 1 maps to
	/// stake 5, and STAKE_TO_UI[5] gives 1 back. For indexes 0..8, TYPE_TO_BET matches STAKE_TO_UI.
	/// </summary>
	public int[] UI_TO_STAKE  = new int[] {  1,  5,  6,  7,  8,  4,  3,  2,  0 };
	public int[] STAKE_TO_UI  = new int[] {  8,  0,  7,  6,  5,  1,  2,  3,  4 };
	// ====================================================

	public cs_ngui_mario_menu(bool msg = false, bool bundle = false)
		: base(msg, bundle) {
		_prefabName = "inGameMario/panel_mario_menu";
		_pixelPerfect = false;

        // Attaches to GameStateObs.Instance. V_OnNguiBridge handles subjects of kind GAME_STATE.
        attachObesrvCb(GameStateObs.Instance);
	}//Constructor

    public GameObject Btn_spin
    {
        get { return this._btn_spin; }
    }

	protected override void V_Create()
	{
		// game data
		_game_control  = cs_main.getInstance.getCsGc;
		// The control references are fetched first because the skip ticks below read
		// _game_control.isAutoSpinSkip. The drag hints must be bound before hideAllButton, which
		// recolors them.
		_mario_control = cs_main.getInstance.getCsMc;
		// bind
		_btn_bet      = bindGameObject("menu_button_1/button_bet");
		_btn_stakemax = bindGameObject("menu_button_1/button_stake");
		_btn_gamble   = bindGameObject("menu_button_1/button_gamble");

        _btn_dance = bindGameObject("menu_info/MarioDance");



        //UJAdoon
        _dragHintH = bindGameObject("menu_button_1/dragHintH");
		_dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
		_dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        
		_dragHintFinger = bindGameObject("mario_info/tooltip/_dragHintFinger");
		_Finger         = bindGameObject("mario_info/tooltip/_dragHintFinger/Finger");
		// The finger hint stays hidden until a stake unit is pressed. While it or the bet drag
		// hint is visible, new presses are refused.
		_dragHintFinger.SetActive(false);
        //UJAdoon

		_btn_paytable = bindGameObject("menu_button_1/button_paytable");

		// auto spin
		_btn_auto = bindGameObject("menu_button_2/button_auto");

        _btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
        // Tick indexes 1, 4 and 6 are the same flags that SetAutoSkipFlag toggles for codes 4, 5
        // and 6.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[1]);
        _btn_skip_free_spin = bindGameObject("menu_button_2/object_auto_skip/button_skip_free_spin");
        _btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[4]);
        _btn_skip_bonus_game = bindGameObject("menu_button_2/object_auto_skip/button_skip_bonus_game");
        _btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[6]);
        _obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");

        // The skip panel starts at the lower, hidden position (y -565) that SetMovePosition also
        // registers as its first position. changeMode later replaces these positions.
        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        _LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);
        _LPC.SetMovePosition(new Vector3(193f, -565f, 0f) , new Vector3(193f, 10f, 0f));
        _obj_auto_skip.transform.localPosition = new Vector3(193f, -565f, 0f);

        _auto_number = new GameObject[4];
		for( int kk = 0 ; kk < _auto_number.Length ; kk ++ ) {
			_auto_number[kk] = bindGameObject("menu_button_2/button_auto/Number_" + kk);
		}

		// normal spin
		_btn_spin = bindGameObject("menu_button_3/button_spin");

		_label_bet = bindLabel("menu_info/label_bet_num");

		// Stake units are bound by child names button_0..button_8, so array index equals UI
		// position.
		_stake_unit = new STAKE_UNIT[9];
		for( int kk = 0 ; kk < _stake_unit.Length ; kk++ ) {
			_stake_unit[kk] = new STAKE_UNIT();
			_stake_unit[kk].Init(bindGameObject("mario_info/button_" + kk),
			                     bindSprite("mario_info/button_" + kk + "/Icon"),
			                     bindLabel ("mario_info/button_" + kk + "/Label"),
			                     bindSprite("mario_info/button_" + kk + "/Background"));
		}//for

		// The tooltip is created without a background, so its SetPress and non-type-3 SetEnable
		// calls return at once.
		tooltip = new STAKE_UNIT();
		tooltip.Init(bindGameObject("mario_info/tooltip"), 
		             bindSprite ("mario_info/tooltip/Icon"),
		             bindLabel  ("mario_info/tooltip/Label"));
		tooltip.SetActive(false);

		_bet_unit = new BET_UNIT[9];
		for(int kk = 0 ; kk < _bet_unit.Length ; kk++ ) {
			_bet_unit[kk] = new BET_UNIT();
			_bet_unit[kk].Init(bindGameObject("mario_info/label_" + kk),
			                   bindSprite("mario_info/label_" + kk + "/bg"),
			                   bindGameObject("mario_info/label_" + kk + "/light"),
			                   bindSprite("mario_info/label_" + kk + "/num"));
		}//for

        //first spin 
        _object_first_play = bindGameObject("menu_button_2/button_auto/FirstPlayHintAnchor");
        _object_first_auto_skip = bindGameObject("menu_button_2/button_auto/anchor_first_auto_skip_hint");

        // Looks up the current table's bet id, then its slot id, then the slot data, only to read
        // the tournament flag.
        int betID       = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        cs_xml_data xml = cs_xml_data.getInstance;
        int slotID      = xml.getSlotID(betID);
        cs_slots_data_xml xml_data = xml.getSlotData(slotID);
        int isTournament = xml_data.getIsTournament;
        
        // If CheckFlagPlayerPrefsJudgeSetActive returns true, the auto-skip hint is hidden. In a
        // tournament where the "FirstTournamentSpin" pref is unset (-1), the first-play hint is
        // hidden as well. Otherwise the auto-skip hint shows only while skip flag 8 is false.
        if (GMethod.CheckFlagPlayerPrefsJudgeSetActive( "FirstMario", _object_first_play) ){
            _object_first_auto_skip.SetActive(false);
            if( isTournament == 1 && PlayerPrefs.GetInt( "FirstTournamentSpin" , -1) == -1 ){
                _object_first_play.SetActive(false);
            }
        }else if(_game_control.isAutoSpinSkip[8]){
            _object_first_auto_skip.SetActive(false);
        }else{
            _object_first_auto_skip.SetActive(true);
        }

		_label_total = bindLabel("menu_info/label_total_num");
		_label_win   = bindLabel("menu_info/label_win_num");

		// Starts with every action button disabled; later notifications reopen them.
		hideAllButton();

		// Shows the current bet value on all nine stake units.
		setStakeNum(_mario_control.BetData.BetValue);
		setWinNum(0.0);

		// Case 1000 in V_OnNguiBridge treats null args as the player's own seat, so it takes the
		// reset path.
		GameStateSubject.Instance.SubjectNotify(1000,null);
		setOrder(DefNguiOrder.MARIO_MENU);
	}//V_Create


	/// <summary>
	/// Handles three event kinds. Clicks return true, except when spin or auto is blocked by a zero
	/// total. Presses return the press value, or false while a drag hint is showing. Drags and all
	/// other events return false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick ) {
            // Any click dismisses the first auto-skip hint.
            if (_object_first_auto_skip.activeSelf)
            {
                _object_first_auto_skip.SetActive(false);
            }

            if (e.fromGameObj.Equals(_btn_spin) && _btn_spin.GetComponent<UIButtonColor>().isEnabled)
            {
                // The total is compared as displayed text. With "0", spinning is refused and a
                // message is queued instead.
                if (this._label_total.text == "0")
                {
                    ArrayList arr_t1402 = new ArrayList();
                    arr_t1402.Add(0);
                    arr_t1402.Add(472);
                    arr_t1402.Add(false);
                    cs_main.getInstance.getCsMM.addMessage(0, arr_t1402, MsgUniqueType.NORMAL);
                    return false;
                }
                else
                {
                    cs_mario_main.getInstance.onSpin(false);
                    GMethod.CompleteFirstUse( "FirstMario" , _object_first_play );
                }
            }
            else if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled)
            {
                // [増加]
                cs_mario_main.getInstance.upBetNumber();
            }
            else if (e.fromGameObj.Equals(_btn_stakemax) && _btn_stakemax.GetComponent<UIButtonColor>().isEnabled)
            {
                // Max stake is applied before the spin starts, so this button spins at once.
                cs_mario_main.getInstance.goMaxStake();
                cs_mario_main.getInstance.onSpin(false);
            }
            else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled)
            {
                // The gamble request is sent only while the network reports a connection;
                // otherwise the click does nothing.
                if (cs_net_sender.getInstance.isNetConnected())
                {
                    cs_net_sender_mario.getInstance.SendGambleOpen();
                }
            }
            else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled)
            {
                cs_mario_main.getInstance.showPaytable();
            }
            else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled)
            {

                // The auto click is ignored when the long-press controller reports that its
                // dependent button cannot be clicked.
                if (_LPC.CheckDependButtonCanClick())
                {
                    if (this._label_total.text == "0")
                    {
                        ArrayList arr_t1402 = new ArrayList();
                        arr_t1402.Add(0);
                        arr_t1402.Add(472);
                        arr_t1402.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(0, arr_t1402, MsgUniqueType.NORMAL);
                        return false;
                    }
                    else
                    {
                        if (_mario_control != null)
                        {
                            // Auto spin starts only when it is off and the counter is above zero.
                            // Starting reloads the counter from the VIP data, resets timer and
                            // delay, and sets isAutoSpin only if no spin is running. Any other
                            // state stops auto spin and redraws the label as AUTO.
                            if (_mario_control.AutoSpinSwitch == false && _mario_control.autoSpinCount > 0)
                            {
                                initAutoSpinCount(true);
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
                                initAutoSpinCount(false);
                            }
                        }
                    }
                }


            }
            else if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                // The skip toggles return here, before the closing check below, so the skip panel
                // stays open while the options are changed. Codes 4, 6 and 5 are mapped to flag
                // indexes in SetAutoSkipFlag.
                SetAutoSkipFlag(4u , _btn_skip_big_win);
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
            else if (e.fromGameObj.Equals(this._btn_dance))
            {
                if (!_mario_control.isSpin)
                    cs_mario_main.getInstance.danceMario();
            }
            // Every other handled click slides an open auto-skip panel back to its initial
            // position.
            if (_LPC.IsTrigger)
            {
                _LPC.MoveToInitialLocalPosition();
            }
            return true;
		}//onClick
		
		if( e.evnetType == NguiEventType.onPress )
		{
			if((bool)e.value){
				// Refuses a new press while either drag hint is visible, so only one drag runs at
				// a time.
				if(_dragHintH.activeSelf || _dragHintFinger.activeSelf){
					return false;
				}

				for(int kk = 0 ; kk < _stake_unit.Length ; kk++ ) {
					if( e.fromGameObj.Equals(_stake_unit[kk]._btn) ) {
						// Pressing a stake unit first clears any side graying, force-enables all
						// units, clears the bet lights, and then raises the stake for the stake id
						// mapped from this UI position.
						SetSideStakeGray("none");
						SetAllStakeEnable(true, true);
						resetBetLight();

						cs_mario_main.getInstance.upStakeNum(UI_TO_STAKE[kk]);

						_stake_unit[kk].SetPress(true);
						// Moves the tooltip only horizontally, over the pressed button.
						tooltip._btn.transform.localPosition = new Vector3(e.fromGameObj.transform.localPosition.x, tooltip._btn.transform.localPosition.y, tooltip._btn.transform.localPosition.z);
						tooltip.setTooltip(_stake_unit[kk]);
						tooltip.SetActive(true);
						_dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
						// The start value comes from the number label, which setStakeNum always
						// fills with an integer.
						_dragStartVal = int.Parse(_stake_unit[kk]._num.text);
						_Finger.GetComponent<TweenAlpha>().enabled = true;
						_dragHintFinger.SetActive((bool)e.value);
						return true;
					}
				}


				if( e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_bet, true);
					_dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
					_dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
					// The bet drag starts from the current bet level, not from a label.
					_dragStartVal = cs_mario_main.getInstance.Current_bet_level;
					_dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
					_dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
					_dragHintH.SetActive((bool)e.value);
				}
				else if( e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_paytable, true);
				}
				else if( e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_gamble, true);
				}
				else if( e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_auto, true);
					if( _mario_control != null ) {
						// Long-press counting runs only while auto spin is off, so a held AUTO
						// button cannot open the skip panel during auto spin.
						if(! _mario_control.AutoSpinSwitch){
                            _LPC.StartLongPressCount();

                        }
					}
				}//if
				else if( e.fromGameObj.Equals(_btn_stakemax) && _btn_stakemax.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_stakemax, true);
				}//if
			}else{
				for(int kk = 0 ; kk < _stake_unit.Length ; kk++ ) {
					if( e.fromGameObj.Equals(_stake_unit[kk]._btn) ) {
						_stake_unit[kk].SetPress(false);
						// Releasing a stake unit zeroes the finger's alpha and hides the hint and
						// tooltip. This ends the drag, because onDrag requires the finger hint to
						// be active.
						_Finger.GetComponent<UISprite>().color = new Color(_Finger.GetComponent<UISprite>().color.r , _Finger.GetComponent<UISprite>().color.g , _Finger.GetComponent<UISprite>().color.b , 0.0f);
						_dragHintFinger.SetActive((bool)e.value);
						tooltip.SetActive(false);

						return true;
					}
				}
				if( e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_bet, false);
					_dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
					_dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
					_dragHintH.SetActive((bool)e.value);
				}
				else if( e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_paytable, false);
				}
				else if( e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_gamble, false);
				}
				else if( e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_auto, false);
					if( _mario_control != null ) {
						if(! _mario_control.AutoSpinSwitch){
							_LPC.StopLongPressCount();
						}
					}
				}//if
				else if( e.fromGameObj.Equals(_btn_stakemax) && _btn_stakemax.GetComponent<UIButtonColor>().isEnabled ) {
					SetPress(_btn_stakemax, false);
				}//if
			}
			// On release this returns false, and on a handled press it returns true.
			return (bool)e.value;
		}//onPress

		if( e.evnetType == NguiEventType.onDrag ) {
			if( e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled && _dragHintH.activeSelf){
				// Each 0.121012 world units of horizontal movement is one step. For example,
				// starting at level 3 and moving +0.25 gives floor(2.07) = 2, so level 5; moving
				// -0.05 gives floor(-0.41) = -1, so level 2. Only the lower bound 0 is applied
				// here.
				int result = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);
				if(result < 0)
				{
					result = 0;
				}
				// goBetNumber is called only when the computed level differs from the current one.
				if( result != cs_mario_main.getInstance.Current_bet_level ) {
					cs_mario_main.getInstance.goBetNumber(result);
				}
			}//if

			else
			{

				for(int kk = 0 ; kk < _stake_unit.Length ; kk++ ) {

					if( e.fromGameObj.Equals(_stake_unit[kk]._btn) && _dragHintFinger.activeSelf) {


						// Same step size as the bet drag, but clamped to 1..9. For example, a
						// start of 8 with +0.4 gives 8 + 3 = 11, which is clamped to 9.
						int result = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);
						
						if(result < 1)
						{
							result = 1;
						}

						if(result > 9)
						{
							result = 9;
						}

						// Comparing with the label text skips updates when the value has not
						// changed. The stake id again comes from UI_TO_STAKE.
						if( result.ToString() != _stake_unit[kk]._num.text) {
							cs_mario_main.getInstance.setStakeNum(UI_TO_STAKE[kk], result);
							tooltip.setTooltip(_stake_unit[kk]);
						}
					}
				}
			}
		}//onDrag

		

		return false;
	}//V_OnNguiWndEvent
	/// <summary>
	/// Only GAME_STATE subjects are handled. Seat-tagged cases act only when args[0] equals the
	/// player's own SeatID. Cases 1002, 1147 and 1152 apply to every seat.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{

		if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			switch (notify_kind)
			{
			case 999:

				int nSeat = (int) args[0];
				if (nSeat == cs_player_self_data.getInstance.SeatID)
				{
					// An unboxing cast needs the exact boxed type, so args[1] must be a double
					// here. Case 1148 needs a long.
					double nPay = (double) args[1];
					// Zero or negative pays leave the win label unchanged.
					if (nPay > 0)
					{
						setWinNum(nPay);
					}
				}

				break;

				case 1000:
                    int chairNo000 = cs_player_self_data.getInstance.SeatID;
				if ( args !=  null) {
					chairNo000 = (int)args[0];
				}
				
				if((int)chairNo000 == cs_player_self_data.getInstance.SeatID)
				{
					// Resets the menu to idle: buttons hidden, stakes enabled without forcing
					// (gray units stay disabled), bet, max stake, paytable and spin reopened, and
					// auto spin switched off with its counter reloaded.
					hideAllButton();
					SetAllStakeEnable(true, false);
					SetOpenSelectButton();
					_mario_control.AutoSpinSwitch = false;
					initAutoSpinCount(false);
				}
				break;
			case 1001:
				int nChirNo = (int)args[0];
				
				if((int)nChirNo == cs_player_self_data.getInstance.SeatID)
				{
					// Locks the menu while a spin runs. All stakes are force-disabled and lights
					// cleared. For auto spins, args[2] is the remaining count, which is drawn with
					// STOP; a count of zero or less also turns the switch off.
					hideAllButton();
					SetSideStakeGray("none");
					SetAllStakeEnable(false, true);
					resetBetLight();
					bool isAuto = (bool)args[1];
					if(isAuto == true)
					{
						int autoCnt = (int)args[2];
						if(autoCnt <= 0)
						{
							_mario_control.AutoSpinSwitch = false;
						}
						setAutoSpinCount(true, autoCnt);
					}
				}
				break;

			case 1002:
                // Same idle reset as case 1000, without a seat check, plus re-enabling the gamble
                // button.
                hideAllButton();
				SetAllStakeEnable(true, false);
				SetOpenSelectButton();
				_mario_control.AutoSpinSwitch = false;
				initAutoSpinCount(false);
                SetGambleUIButtonEnable();
				break;

			case 1007:
			case 1008:
			case 1009:

                int chairNo = (int)args[0];
                if (chairNo == cs_player_self_data.getInstance.SeatID) 
				{
					// Stops auto spin only when it is already off or its counter has run out; a
					// running auto sequence is left alone.
					if (_mario_control.AutoSpinSwitch == false || _mario_control.autoSpinCount <= 0) {
						_mario_control.AutoSpinSwitch = false;
						initAutoSpinCount(false);
					}
				}
				break;

			case 1147:
				// Disables everything, including spin and auto.
				hideAllButton();
				SetAllStakeEnable(false, true);
				SetSpinButtonEnable(false);
				break;


            case 1148:

                int nSeat2 = (int) args[0];
                long nPay2 = (long) args[1];
                // args[0] is read but not compared with the seat, so the win is shown for any
                // seat.
                setWinNum(nPay2);
				break;

            case 1149:
                int nSeat3 = (int) args[0];
                int scatTime = (int) args[1];
                // setScatterAdd does nothing here and is left to subclasses.
                setScatterAdd(scatTime);
                break;

            case 1152:

                bool bOpen = (bool) args[0];
                bool bWin  = (bool) args[1];
                SetGambleEffectEnable(bOpen, bWin);
                // Closing the gamble effect re-enables spin and auto, subject to the zero-total
                // check in SetSpinButtonEnable.
                if( !bOpen ){
                    SetSpinButtonEnable(true);
                }
                break;
			case 1110:
				double[] jackpot = (double[])args[0];
				for(int i = 0;i < jackpot.Length;i++)
				{
					// Skips any jackpot value that has no matching label with a cs_scroll_value
					// component.
					if(_label_jackpot != null && _label_jackpot.Count >= i + 1 && _label_jackpot[i] != null && _label_jackpot[i].GetComponent<cs_scroll_value>() != null){
						_label_jackpot[i].GetComponent<cs_scroll_value>().PlayScrollValue(jackpot[i]);
					}
				}
				break;
			}
		}//if

	}//V_OnNguiBridge

    /// <summary>
    /// Shows spin and enables bet, max stake and paytable. The gamble button is not included.
    /// </summary>
    protected virtual void SetOpenSelectButton()
    {
        this.openSelectButton(true,
                      _btn_bet, _btn_stakemax,
                      _btn_paytable);
    }

    protected virtual void SetGambleUIButtonEnable()
    {
        // Enables every UIButton on the gamble object; it does nothing if there are none.
        UIButton[] btns = _btn_gamble.GetComponents<UIButton>();
        for(int kk = 0 ; kk < btns.Length ; kk ++ ) {
            btns[kk].isEnabled = true;
        }
    }

	protected override void V_postVisible(bool isVisible) {
		// Visibility simply toggles the panel's root object.
		_panelGameObj.SetActive(isVisible);
	}//V_postVisible
	
	protected override void V_Destroy()
	{
	}//V_Destroy

	// ====================================================
	// Mario overall method
	public void InitSpin()
	{
		// Setting both odds to -1 makes setOdds reactivate all six side bet units; the lights are
		// then cleared.
		leftOdd   = -1;
		rightOdd = -1;

		resetBetLight();
	}//initSpin

	public virtual int GetFloorOdd(bool isLeft)
	{
		int odd;
		if(isLeft){
			odd = leftOdd;
		}else{
			odd = rightOdd;
		}
		// Maps a stored odd to 1..3 with odd % 3 + 1; for example 4 gives 2. C# remainders keep
		// the sign, so the reset value -1 gives 0.
		return odd%3 + 1;
	}//GetFloorOdd

	// ====================================================
	// mario data

	private int _leftOdd;
	public int leftOdd {
		get {
			return _leftOdd;
		}
		// Every value is stored, but values below -1 skip setOdds and leave the markers unchanged.
		set {
			_leftOdd = value;
			if( _leftOdd < -1 ) {
				return;
			}
			setOdds(LEFT, _leftOdd);
		}
	}//leftOdd

	private int _rightOdd;
	public int rightOdd {
		get {
			return _rightOdd;
		}
		set {
			_rightOdd = value;
			if( _rightOdd < -1 ) {
				return;
			}
			setOdds(RIGHT, _rightOdd);
		}
	}//rightOdd

	/// <summary>
	/// For each of the three units in the group: rate -1 activates all, rate 0 dims all, and any
	/// other rate activates only the unit at offset rate % 3. For example, left with rate 4 gives
	/// offset 1, so unit 2 stays active and units 1 and 3 are dimmed; rate 3 keeps unit 1 (or 7 on
	/// the right).
	/// </summary>
	public virtual void setOdds(bool isLeft, int rate)
	{
		int start;
		int sub;
		if(isLeft == LEFT) {
			start = MASK_LEFT_START;
			sub   = MASK_LEFT_ADD;
		}else{
			start = MASK_RIGHT_START;
			sub   = MASK_RIGHT_ADD;
		}//if

		int kk = start;
		while(Mathf.Abs(kk - start) < 3)
		{
			if(rate == -1)
			{
				_bet_unit[kk].SetActive(true);
			}
			else if(rate == 0)
			{
				_bet_unit[kk].SetActive(false);
			}
			else if(Mathf.Abs(kk - start) != (rate % 3))
			{
				_bet_unit[kk].SetActive(false);
			}
			else
			{
				_bet_unit[kk].SetActive(true);
			}
			kk += sub;
		}//while

	}//setOdds


	public GameObject effectObject
	{
		get{return _effectGameObject;}
		set {_effectGameObject = value;}
	}

	/// <summary>
	/// Only records the type here. closeEffect sets it back to 0 and clears effectObject.
	/// </summary>
	public virtual void initEffect(int nEffectType){
		_nEffectType = nEffectType;
	}

	/// <summary>
	/// effectを終了する処理（親側で継承して使用する)
	/// </summary>
	public virtual void closeEffect(){
		_nEffectType = 0;
		effectObject = null;
	}

	// ====================================================
	public void setStakeNum(int id, int num)
	{
		// id indexes _stake_unit directly, so it is a UI position, not a stake id.
		_stake_unit[id]._num.text = "" + num;
	}

    public virtual void setStakeNum(int[] num) 
    {
        // Writes num.Length labels in UI order; an array longer than nine throws.
        for(int kk = 0 ; kk < num.Length ; kk ++ ) {
            _stake_unit[kk]._num.text = "" + num[kk];
        }
    }//setStakeNum
	
	public virtual void setStakeNum(int num = 1)
	{
		// Writes the same number on all nine units. V_Create uses this with the current bet value.
		for(int kk = 0 ; kk < _stake_unit.Length ; kk ++ ) {
			_stake_unit[kk]._num.text = "" + num;
		}
	}//setStakeNum
	
	public virtual void setBetNum(int num)
	{
		// Formatted with GMethod.conversionCashPoint. The total uses the same formatter, and its
		// zero output must be "0" because spin gating compares that text.
		_label_bet.text = GMethod.conversionCashPoint((double)num, 3, ",");
	}//setBetNum
	
	public virtual void setTotalNum(int num)
	{
		_label_total.text = GMethod.conversionCashPoint((double)num, 3, ",");
	}//setTotalNum

    public virtual void setWinNum(double num)
    {
        // Scrolls the win label to the new value over 0.6 seconds through cs_scroll_value.
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num,0.6f);
    }//setWinNum

	public virtual void setScatterAdd(int nTimes)
	{
	}

    public void initAutoSpinCount(bool start = false)
    {
        // Reloads the counter from the VIP level's allowance before drawing it, so each start or
        // stop begins with a fresh count. start selects the STOP or AUTO label.
        cs_vip_factor_data_xml vip_data = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
        _mario_control.autoSpinCount = vip_data.AutoSpinCount;
        setAutoSpinCount(start, vip_data.AutoSpinCount);
    }//initAutoSpinCount

    public virtual void setAutoSpinCount(bool start, int num)
    {
        // Counts outside 0..9999 are ignored completely, and even the label is not redrawn.
        if (num > 9999 || num < 0)
        {
            return;
        }

        List<int> digit = new List<int>();
        int temp = num;
        int idx = 0;
        // Splits the count into digits, least significant first. For example, 120 gives [0, 2, 1]
        // with idx 3, and 0 gives a single digit.
        while (true)
        {
            digit.Add(temp % 10);
            temp = temp / 10;
            idx = idx + 1;
            if (temp == 0)
            {
                break;
            }
        }

        for (int kk = 0; kk < _auto_number.Length; kk++)
        {
            _auto_number[kk].SetActive(false);
        }

        for (int kk = 0; kk < idx; kk++)
        {
            // Digit d uses the sprite "mario_btn_" + (d + 1), so the digit 0 uses "mario_btn_1".
            _auto_number[kk].GetComponent<UISprite>().spriteName = "mario_btn_" + (digit[kk] + 1);
            _auto_number[kk].SetActive(true);
        }

        UISprite _btn_auto_label = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
        if (start)
        {
            _btn_auto_label.spriteName = "mario_btn_STOP";
        }
        else
        {
            _btn_auto_label.spriteName = "mario_btn_AUTO";
        }
        _btn_auto_label.MakePixelPerfect();

        // When the flag is off, scales are reset and only a four-digit count narrows the digits
        // and widens the label to 83. When it is on, every count uses the narrow scale and width
        // 83. In both modes index 0 sits furthest right.
        if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
        {
            
            for (int kk = 0; kk < _auto_number.Length; kk++)
            {
                _auto_number[kk].transform.localScale = Vector3.one;
            }
            
            switch (idx)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(23.8f, 19.2f, 0.0f);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(31.55f, 19.2f, 0.0f);
                    _auto_number[1].transform.localPosition = new Vector3(10.05f, 19.2f, 0.0f);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(45.3f, 19.2f, 0.0f);
                    _auto_number[1].transform.localPosition = new Vector3(23.8f, 19.2f, 0.0f);
                    _auto_number[2].transform.localPosition = new Vector3(2.3f, 19.2f, 0.0f);
                    break;
                case 4:
                    for (int kk = 0; kk < _auto_number.Length; kk++)
                    {
                        _auto_number[kk].transform.localScale = new Vector3(0.88f, 1.0f, 1.0f);
                    }
                    _auto_number[0].transform.localPosition = new Vector3(50.7f, 19.2f, 0.0f);
                    _auto_number[1].transform.localPosition = new Vector3(31.7f, 19.2f, 0.0f);
                    _auto_number[2].transform.localPosition = new Vector3(12.7f, 19.2f, 0.0f);
                    _auto_number[3].transform.localPosition = new Vector3(-6.3f, 19.2f, 0.0f);
                    var _btn_auto_label_widget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
                    _btn_auto_label_widget.SetDimensions( 83 , _btn_auto_label_widget.height);
                    break;
            }
                
        
        }
        else
        {
            
            for (int kk = 0; kk < _auto_number.Length; kk++)
            {
                _auto_number[kk].transform.localScale = new Vector3(0.88f, 1.0f, 1.0f);
            }
            var _btn_auto_label_widget = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
            _btn_auto_label_widget.SetDimensions( 83 , _btn_auto_label_widget.height);
            switch (idx)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(23.2f, 19.2f, 0.0f);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(31.7f, 19.2f, 0.0f);
                    _auto_number[1].transform.localPosition = new Vector3(12.7f, 19.2f, 0.0f);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(42.2f, 19.2f, 0.0f);
                    _auto_number[1].transform.localPosition = new Vector3(23.2f, 19.2f, 0.0f);
                    _auto_number[2].transform.localPosition = new Vector3(4.2f, 19.2f, 0.0f);
                    break;
                case 4:
                    _auto_number[0].transform.localPosition = new Vector3(50.7f, 19.2f, 0.0f);
                    _auto_number[1].transform.localPosition = new Vector3(31.7f, 19.2f, 0.0f);
                    _auto_number[2].transform.localPosition = new Vector3(12.7f, 19.2f, 0.0f);
                    _auto_number[3].transform.localPosition = new Vector3(-6.3f, 19.2f, 0.0f);
                    break;
            }

            for (int kk = 0; kk < _auto_number.Length; kk++)
            {
                Debug.LogError("_auto_number[i].transform.localScale.x = " + _auto_number[kk].transform.localScale.x);
            }

        }
        
    }//setAutoSpinCount

    public void openSelectButton(bool spin_btn, params GameObject[] btn_buf)
    {
        // A missing spin button is only logged; the other buttons are still opened.
        if(_btn_spin == null)
        {
            Debug.Log("_btn_spin is null");
        }
        else
        {
            _btn_spin.SetActive(spin_btn);
        }

        for(int kk = 0 ; kk < btn_buf.Length ; kk ++ ) {
            // Enables every UIButtonColor on each given button, or activates the object when it
            // has none.
            UIButtonColor[] btns = btn_buf[kk].GetComponents<UIButtonColor>();
            if(btns.Length > 0){
                for(int k = 0 ; k < btns.Length ; k++ ) {
                    btns[k].isEnabled = true;
                }
            }else{
                btn_buf[kk].SetActive(true);
            }
        }
    }//openSelectButton

    public virtual void hideAllButton()
    {
        // Disables bet, max stake, gamble and paytable and hides spin. Hiding the bet drag hint
        // also ends any bet drag, because onDrag requires it to be active.
        _btn_spin.SetActive(false);
        GameObject[] btn_buf = null;
        // ステーエク
        btn_buf = new GameObject[]{_btn_bet, _btn_stakemax, _btn_gamble, _btn_paytable};
        for (int kk = 0; kk < btn_buf.Length; kk++) {
            UIButton[] btns = btn_buf[kk].GetComponents<UIButton>();
            if(btns.Length > 0){
                for(int k = 0 ; k < btns.Length ; k++ ) {
                    btns[k].isEnabled = false;
                }
            }else{
                btn_buf[kk].SetActive(false);
            }
        }

        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
        _dragHintH.SetActive(false);
    }//hideAllButton

    public void SetAllStakeEnable(bool enable, bool enforce = true)
    {
        // enforce defaults to true here, so units are enabled even when gray.
        for(int kk = 0 ; kk < _stake_unit.Length ; kk ++ ) {
            _stake_unit[kk].SetEnable(enable, enforce);
        }
    }//SetAllStakeEnable

    protected bool GetBtnColorIsEnabled(GameObject obj) {
        // A missing object or a missing UIButtonColor counts as disabled.
        if (obj == null) {
            return false;
        }
        UIButtonColor color = obj.GetComponent<UIButtonColor>();
        if (color == null) {
            return false;
        }
        return color.isEnabled;
    }//GetBtnColorIsEnabled
    
    /// <summary>
    /// "left" grays UI units 0..3 and dims bet units 0..3, while keeping 4 and 8 normal. "right"
    /// grays and dims 5..8, while keeping 0 and 4. Any other value ungrays all nine but reactivates
    /// only bet units 0, 4 and 8, and leaves the side units to setOdds.
    /// </summary>
    public virtual void SetSideStakeGray(string side = "")
    {
        switch(side)
        {
            case "left":
            {
                // 左を固める
                for(int kk = 0 ; kk < 4 ; kk ++ ) {
                    _stake_unit[kk].SetGray(true);
                    _bet_unit[kk].SetActive(false);
                }
                _stake_unit[4].SetGray(false);
                _bet_unit[4].SetActive(true);

                _stake_unit[8].SetGray(false);
                _bet_unit[8].SetActive(true);
            }
                break;
            case "right":
            {
                // 右を固める
                _stake_unit[0].SetGray(false);
                _bet_unit[0].SetActive(true);

                _stake_unit[4].SetGray(false);
                _bet_unit[4].SetActive(true);
                for(int kk = 5 ; kk < 9 ; kk ++ ) {
                    _stake_unit[kk].SetGray(true);
                    _bet_unit[kk].SetActive(false);
                }
            }
                break;
            default:
            {
                // 解除
                for(int kk = 0 ; kk < 9 ; kk ++ ) {
                    _stake_unit[kk].SetGray(false);
                }

                _bet_unit[0].SetActive(true);
                _bet_unit[4].SetActive(true);
                _bet_unit[8].SetActive(true);
            }
                break;
        }//switch

    }//SetSideStakeGray


	public void setBetLight(int type)
	{
		// Types outside the table, types mapped to -1, and a missing bet unit array are ignored.
		// For example, types 9 and 10 both light unit 4.
		if(type<0 || type>= TYPE_TO_BET.Length) {
			return;
		}

		int num = TYPE_TO_BET[type];

		if(num < 0){
			return;
		}

		if(_bet_unit == null){
			return;
		}

		_bet_unit[num].SetLight(true);
	}//setBetLight

	public void setBetLight(int[] types)
	{
		// Lights add up: nothing is turned off here, which is left to resetBetLight.
		for (int i=0; i < types.Length; i++) {
			setBetLight(types[i]);
		}
	}//setBetLight

	public void resetBetLight()
	{
		if(_bet_unit == null){
			return;
		}

		for(int kk = 0 ; kk < _bet_unit.Length ; kk ++ ) {
			_bet_unit[kk].SetLight(false);
		}
	}//resetBetLight

	public void setStakeUnitNumShine(int type)
	{
		if(type<0 || type>= TYPE_TO_BET.Length) {
			return;
		}

		int num = TYPE_TO_BET[type];

		if(num < 0){
			return;
		}

		// Tweens NumAlpha linearly from 1 to 9 over one second with HOTween. Through PingPong the
		// number fades out and back in four times and ends fully visible.
		_stake_unit[num].NumAlpha = 1.0f;
        HOTween.To(_stake_unit[num], 1.0f, new TweenParms().Prop("NumAlpha", 9).Ease(EaseType.Linear));
	}//setStakeUnitNumShine

	public virtual void changeMode(bool isFull)
	{
		// Looks up the layout objects by path on every call instead of caching them.
		GameObject menu_info = bindGameObject("menu_info");
		GameObject bg        = bindGameObject("bg");
		GameObject mario     = bindGameObject("mario_info");
		GameObject menu_1    = bindGameObject("menu_button_1");
		GameObject menu_2    = bindGameObject("menu_button_2");
		GameObject menu_3    = bindGameObject("menu_button_3");

		// Full mode enlarges the info and spin areas, moves menu_button_1 off-screen and makes the
		// auto collider and background 144 high. Normal mode restores the defaults with height
		// 104. Each mode gives the auto-skip panel its own slide positions.
		if(isFull)
		{
			menu_info.transform.localPosition = new Vector3(205.0f, -74.4f, 0.0f);
			menu_info.transform.localScale    = new Vector3(1.31f, 1.31f, 1.0f);

			bg.transform.Find("bgright_inv").gameObject.SetActive(false);
			bg.transform.Find("bgleft").gameObject.transform.localPosition = new Vector3(640.0f, -400.0f, 1.0f);
			bg.transform.Find("bgleft").GetComponent<UISprite>().SetDimensions(1280,154);
			mario.transform.localPosition     = new Vector3(54.2f, -100.98f, 0.0f);
			mario.transform.localScale        = new Vector3(1.087f, 1.0f, 1.0f);
			menu_1.transform.localPosition    = new Vector3(0.0f, -1000.0f, 0.0f);
			menu_2.transform.localPosition    = new Vector3(337.6522f, 31.33501f, 0.0f);
			menu_3.transform.localPosition    = new Vector3(163.6359f, -23.38525f, 0.0f);
			menu_3.transform.localScale       = new Vector3(1.3f, 1.3f, 0.0f);
			
			BoxCollider auto_btn = _btn_auto.GetComponent<BoxCollider>();
			auto_btn.size = new Vector3(247.0f, 144.0f, 1.0f);
			GameObject back = _btn_auto.transform.Find("Background").gameObject ;
			back.GetComponentInChildren<UISprite>().SetDimensions(247,144);
			back.transform.localPosition = new Vector3(-4.3f, -2.5f, 0.0f);

            _LPC.SetMovePosition(new Vector3(193f, -565f, 0f), new Vector3(193f, -123f, 0f));
        }
		else
		{
			menu_info.transform.localPosition = Vector3.zero;
			menu_info.transform.localScale    = Vector3.one;
			
			bg.transform.localPosition = Vector3.zero;
			bg.transform.Find("bgright_inv").gameObject.SetActive(true);
			bg.transform.Find("bgleft").gameObject.transform.localPosition = new Vector3(320.0f, -400.0f, 1.0f);
			bg.transform.Find("bgleft").GetComponent<UISprite>().SetDimensions(490,260);
			mario.transform.localPosition     = Vector3.zero;
			mario.transform.localScale        = Vector3.one;
			menu_1.transform.localPosition    = new Vector3(0f, 0.0f, 0.0f);
			menu_2.transform.localPosition    = Vector3.zero;
			menu_3.transform.localPosition    = new Vector3(-30.15624f, 36.15049f, 0.0f);
			menu_3.transform.localScale       = Vector3.one;

			BoxCollider auto_btn = _btn_auto.GetComponent<BoxCollider>();
			auto_btn.size = new Vector3(247.0f, 104.0f, 1.0f);
			GameObject back = _btn_auto.transform.Find("Background").gameObject ;
			back.GetComponentInChildren<UISprite>().SetDimensions(247,104);
			back.transform.localPosition = new Vector3(-4.3f, 4.5f, 0.0f);

            _LPC.SetMovePosition(new Vector3(193f, -575f, 0f) , new Vector3(193f, 10f, 0f));
        }
	}//changeMode

	public void SetPress(GameObject btn, bool isPress)
	{
		// Works on each UIButtonColor's tween target. A Background sprite gets "_2" appended on
		// press, and its last two characters are removed on release. Label and Number_0..3 targets
		// move 13 units down and back up. Calls must alternate press and release, or the sprite
		// name and the offset drift.
		UIButtonColor[] pressScript = btn.GetComponents< UIButtonColor > ();
		if (pressScript.Length <= 0) {
			return;
		}
		for(int i = 0; i < pressScript.Length; i++)
		{
			UIButtonColor color = pressScript [i];
			if (color == null) {
				// A null component or target ends the whole loop, so any remaining components are
				// skipped.
				return;
			}
			GameObject tween = color.tweenTarget;
			if (tween == null) {
				return;
			}
			if (tween.name.Equals ("Background")) {
				UISprite sprite = tween.GetComponent<UISprite> ();
				string spriteName = sprite.spriteName;
				string displayName;
				if (isPress) {
					displayName = spriteName + "_2";
				} else {
					displayName = spriteName.Substring (0, spriteName.Length - "_2".Length);
				}
				sprite.spriteName = displayName;
			}
			if (tween.name.Equals ("Label")) {
				if (isPress) {
					tween.transform.localPosition -= new Vector3 (0f, 13f, 0f);
				} else {
					tween.transform.localPosition += new Vector3 (0f, 13f, 0f);
				}
			}
			if (tween.name.Equals ("Number_0")) {
				if (isPress) {
					tween.transform.localPosition -= new Vector3 (0f, 13f, 0f);
				} else {
					tween.transform.localPosition += new Vector3 (0f, 13f, 0f);
				}
			}
			if (tween.name.Equals ("Number_1")) {
				if (isPress) {
					tween.transform.localPosition -= new Vector3 (0f, 13f, 0f);
				} else {
					tween.transform.localPosition += new Vector3 (0f, 13f, 0f);
				}
			}
			if (tween.name.Equals ("Number_2")) {
				if (isPress) {
					tween.transform.localPosition -= new Vector3 (0f, 13f, 0f);
				} else {
					tween.transform.localPosition += new Vector3 (0f, 13f, 0f);
				}
			}
			if (tween.name.Equals ("Number_3")) {
				if (isPress) {
					tween.transform.localPosition -= new Vector3 (0f, 13f, 0f);
				} else {
					tween.transform.localPosition += new Vector3 (0f, 13f, 0f);
				}
			}
		}//for
	}//SetPress

	public void setBtnSound() {
		for(int kk = 0 ; kk < _stake_unit.Length ; kk++ ) {
			// Unit at UI position kk gets the clip "effect_slot_" + (kk + 1), so the sounds run
			// from 1 to 9 in UI order.
			_stake_unit[kk].setSound(cs_main.getInstance.getCsAudioM.getAudioClip("effect_slot_"+(kk+1)));
		}
	}

    public void ShowFirstAutoSkipHinetComplete(){
        // Runs only once: flag 8 is set, the hint is hidden and the client action is reported.
        if (!_game_control.isAutoSpinSkip[8])
        {
            _game_control.isAutoSpinSkip[8] = true;
            _object_first_auto_skip.SetActive(false);
            cs_net_sender.getInstance.sendClientAction(42, 7, 1);
        }
    }

    protected void SetAutoSkipFlag(uint defExFlag , GameObject gObj)
    {

        // Toggles the flags for the code and shows the tick for the new value. Code 4 toggles
        // index 1, code 5 toggles index 4, and code 6 sets 5, 6 and 7 together to the inverse of
        // 6. Any other code leaves the flags alone but still shows the tick and reports 1.
        GameObject _sprite_tick = gObj.transform.Find("sprite_tick").gameObject;
        bool flag = false;
        
        switch (defExFlag)
        {
            case 4:
                flag = _game_control.isAutoSpinSkip[1];
                _game_control.isAutoSpinSkip[1] = !flag;
                break;
            case 6:
                flag  = _game_control.isAutoSpinSkip[6];
                _game_control.isAutoSpinSkip[6] = !flag;
                _game_control.isAutoSpinSkip[7] = !flag;
                _game_control.isAutoSpinSkip[5] = !flag;

                break;
            case 5:
                flag = _game_control.isAutoSpinSkip[4];
                _game_control.isAutoSpinSkip[4] = !flag;
                break;
        }
        _sprite_tick.SetActive(!flag);
        // Reports the code and the new state as 1 or 0.
        cs_net_sender.getInstance.sendClientAction(42, (int)defExFlag, !flag ? 1 : 0);
    }
    protected void SetSpinButtonEnable(bool bEnable)
    {
        if (bEnable)
        {
            // Enabling is refused while the total reads "0", which matches the click checks.
            if (this._label_total.text == "0")
            {
                bEnable = false;
            }
        }

        this._btn_spin.SetActive(bEnable);
        // The auto button follows spin: either its UIButtons are switched, or the object is
        // activated when it has none.
        UIButton[] btns = _btn_auto.GetComponents<UIButton>();
        if (btns.Length > 0)
        {
            for (int kk = 0; kk < btns.Length; kk++)
            {
                btns[kk].isEnabled = bEnable;
            }
        }
        else
        {
            _btn_auto.SetActive(bEnable);
        }

    }

    public void SetGambleEffectEnable(bool bOpen,bool bWin)
    {
        // Closing hides both effects. Opening shows only the winner or only the loser and does not
        // hide the other one.
        if (!bOpen)
        {
            if (_gambleLoser != null)
            {
                _gambleLoser.SetActive(false);
            }

            if (_gambleWinner != null)
            {
                _gambleWinner.SetActive(false);
            }
        }
        else if (bWin)
        {
            if (_gambleWinner != null)
            {
                _gambleWinner.SetActive(true);
            }
        }
        else
        {
            if (_gambleLoser != null)
            {
                _gambleLoser.SetActive(true);
            }
        }
    }
}
