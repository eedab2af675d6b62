/*
 * Drives the bottom control menu of a classic slot machine screen built with NGUI. It loads a
 * per-slot panel prefab, binds its buttons and labels, and turns clicks, presses and drags into
 * calls on cs_classic_main (spin, bet up/down, coin, paytable) and on the shared
 * cs_classic_control auto-spin state. Game-state notifications reach V_OnNguiBridge once the
 * constructor registers with GameStateObs. They lock the buttons through hideAllButton, reopen
 * them through openSelectButton, and update the win, free-spin, auto-spin and jackpot displays.
 * Layout numbers come from dictionaries keyed by slot id and filled in the constructor, so any
 * slot id used must appear in them. Auto-skip choices live in cs_game_control.isAutoSpinSkip and
 * are sent to the server as GAME_SETTING actions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides the cs_ngui_base hooks V_Create, V_OnNguiWndEvent, V_OnNguiBridge, V_postVisible and
/// V_Destroy. Every widget field below stays null until V_Create binds it.
/// </summary>
public sealed class cs_ngui_classic_menu : cs_ngui_base 
{
	private GameObject _btn_spin;
	private GameObject _btn_bet;    
	private GameObject _btn_linemax;
	private GameObject _btn_fastSpin;
	/// <summary>
	/// Horizontal drag hint, shown at the bet button while it is held; its two arrow children fade
	/// with TweenAlpha.
	/// </summary>
	private GameObject _dragHintH;
	private GameObject _dragHintHArr0;
	private GameObject _dragHintHArr1;	
	private GameObject _dragHintV;
	/// <summary>
	/// Drag state captured when the bet button is pressed: the world X of the touch and the bet
	/// index at that moment. onDrag measures from these values.
	/// </summary>
	private float _dragStartX;
	private float _dragStartY;
	private int _dragStartVal;
	private GameObject _btn_playmax;    
	private GameObject _btn_coin;    
	private GameObject _btn_fastSpinC;
    //Auto Spin 
	private GameObject _btn_auto;
    /// <summary>
    /// Auto-skip panel holding the three skip toggles; it carries the long-press controller.
    /// </summary>
    private GameObject _obj_auto_skip;
    private UnityEngine.GameObject _btn_skip_big_win;
    private UnityEngine.GameObject _btn_skip_free_spin;
    private UnityEngine.GameObject _btn_skip_bonus_game;

	/// <summary>
	/// Four digit sprites for the auto-spin count, where index 0 is the ones digit. Having four of
	/// them is why setAutoSpinCount rejects values above 9999.
	/// </summary>
	private GameObject[] _auto_number;
    /// <summary>
    /// Long-press controller on the auto-skip panel. It moves the panel between a start and a shown
    /// position, and ShowFirstAutoSkipHinetComplete is registered as its trigger callback.
    /// </summary>
    private FenmeRel_LongPressController _LPC;

	private GameObject _btn_paytable;
	private UILabel _label_bet;    
	private UILabel _label_line;   
    private UnityEngine.GameObject _object_first_play;  //First Spin
    private UnityEngine.GameObject _object_first_auto_skip;     //First Auto Skip

    private UILabel _label_coin;
    private UILabel _label_total;
    private UILabel _label_win;    
	//打分效果圖片動畫
	private GameObject _coinTextureAni;

	/// <summary>
	/// Free-spin info panel, active only between FREE_GAME_START and FREE_GAME_END for this
	/// player's seat.
	/// </summary>
	private GameObject _object_free_spin;
	private GameObject _label_free_spin;
	
	private UISprite _sprite_light_1;
	private UISprite _sprite_light_2;

	#region 自動旋轉相關
	private int _count;
	#endregion
	
	private TweenPosition[] _tps;
    private int _game_id;

    #region 老虎機特製化用參數
    /// <summary>
    /// Stays -1 until the constructor stores the slot id; every per-slot dictionary lookup after
    /// that uses it.
    /// </summary>
    private int _slot_id = -1;
    /// <summary>
    /// Current fast-spin choice, passed to every onSpin call and copied into cs_classic_control by
    /// SetFastSpin.
    /// </summary>
    private bool _isFastSpin;
    /// <summary>
    /// Extra bet -/+ buttons, bound only for slots 96, 99, 105, 114 and 116. For those same slots
    /// hideAllButton and openSelectButton add them to their button lists.
    /// </summary>
    private GameObject _button_bet_sub;
    private GameObject _button_bet_add;
    #endregion

    private bool _changeSprite;

	private cs_game_control       _game_control;
	private cs_classic_control      _classic_control;

    /// <summary>JP Label </summary>
    private cs_scroll_value[] _label_machine_JP;

    /// <summary>
    /// Per-slot local position of the coin label in normal layout, read by V_Create and by
    /// changeMode(false).
    /// </summary>
    private Dictionary<int, Vector3> _label_coin_exception_position;
    /// <summary>
    /// Per-slot coin label position used by changeMode(true).
    /// </summary>
    private Dictionary<int, Vector3> _label_coin_exception_position_Full;
    private Dictionary<int, string> _menu_map;
    /// <summary>
    /// Five floats per slot: X offsets added to auto-count digits 0 to 3, and last the Y shared by
    /// all digits.
    /// </summary>
    private Dictionary<int, float[]> _label_auto_numeber_offset;
    /// <summary>
    /// Per slot: [0] is the tween duration and [1] the vertical shift used by SetFastSpin.
    /// </summary>
    private Dictionary<int, float[]> _fast_btn_offset;
    /// <summary>
    /// Per-slot shown position of the auto-skip panel; its start position uses the same X with Y
    /// -565.
    /// </summary>
    private Dictionary<int, Vector3> LPCSetMovePosition;
    /// <summary>
    /// Per slot, whether sprite names get the language suffix held in _str_loc.
    /// </summary>
    private Dictionary<int, bool> _is_need_loc;

    /// <summary>
    /// Suffix appended to localized sprite names; it stays empty for slots whose _is_need_loc entry
    /// is false.
    /// </summary>
    private string _str_loc = string.Empty;

    /// <summary>
    /// Fills the per-slot tables, picks the prefab and resolves the language suffix. The indexers
    /// on _menu_map and _is_need_loc throw KeyNotFoundException for a slot id missing from the
    /// tables, so a new slot needs an entry in every dictionary here.
    /// </summary>
    public cs_ngui_classic_menu(int slot_id, bool changeSprite=false):base(false, changeSprite, null)
    {
        this._label_coin_exception_position = new Dictionary<int, Vector3>(){
            {7, new Vector3(58f, -102f, -1f)},
            {75, new Vector3(72f, -102f, -1f)},
            {83, new Vector3(30f, -185f, -1f)},
            { 96, new Vector3(-315.9f, -263.0f, 0) },
            {99, new Vector3(-122f, -181f, -1f)},
            {105, new Vector3(-315.9f, -263.0f, 0)},
            { 114, new Vector3(-303f, -250f, -1) },
            { 116, new Vector3(-295f, -250f, 0) }
        };

        this._label_coin_exception_position_Full = new Dictionary<int, Vector3>(){
            {7, new Vector3(258f, -77f, -1f)},
            {75, new Vector3(273f, -73f, -1f)},
            {83, new Vector3(258f, -77f, -1f)},
            { 96, new Vector3(258f, -77f, -1) },
            {99, new Vector3(258f, -77f, -1f)},
            {105, new Vector3(258f, -77f, -1)},
            { 114, new Vector3(258f, -77f, -1) },
            { 116, new Vector3(258f, -77f, -1) }
        };

        this._menu_map = new Dictionary<int, string>() 
        {
            { 7, "inGameClassic/panel_classic_menu"},
            { 75, "inGameClassic/panel_classic_menu"},
            { 83, "inGameClassic/panel_classic_menu_diamond"},
            { 96, "inGameClassic/panel_classic_menu" },
            {99, "inGameClassic/panel_classic_menu_whitesnake"},
            {105, "inGameClassic/panel_classic_menu"},
            { 114, "inGameClassic/panel_classic_menu" },
            { 116, "inGameClassic/panel_classic_menu" }
        };

        this._label_auto_numeber_offset = new Dictionary<int, float[]>()
        {
            { 7, new float[5] },
            { 75, new float[5] },
            { 83, new float[]{-23f, -18f, -13f, 0f, 15f} },
            { 96, new float[]{0f, 0f, 0f, 0f, 20f} },
            {99, new float[]{-23f, -18f, -13f, 0f, 15f}},
            {105, new[] {0f, 0f, 0f, 0f, 20f}},
            { 114, new float[]{0f, 0f, 0f, 0f, 20f} },
            { 116, new float[]{-55f, -61f, -67f, -55f, -7f} }
        };
        this._fast_btn_offset = new Dictionary<int, float[]>()
        {
            { 7, new float[]{0.2f, 5f} },
            { 75, new float[]{0.2f, 5f} },
            { 83, new float[]{0.05f, 10f} },
            { 96, new float[]{0.2f, 5f} },
            {99, new float[]{0.05F, 10f}},
            {105, new float[]{0.2f, 5f}},
            { 114, new float[]{0.2f, 5f} },
            { 116, new float[]{0.2f, 5f} }
        };

        this.LPCSetMovePosition = new Dictionary<int, Vector3>(){
            { 7, new Vector3(193,-65,0)},
            { 75, new Vector3(193,-65,0)},
            { 83, new Vector3(193,-155,0)},
            {96, new Vector3(99,-70,0)},
            {99, new Vector3(112,-80,0)},
            {105, new Vector3(99,-70,0)},
            { 114, new Vector3(121.8f, -48.8f, 0f) },
            { 116, new Vector3(169f, -50f, 0f) }
        };

        this._is_need_loc = new Dictionary<int, bool>()
        {
            { 7, false },
            { 75, false },
            { 83, true},
            { 96, true },
            {99, true},
            {105, true},
            { 114, true },
            { 116, true }
        };
        // Prefab path loaded by the base class; slots 83 and 99 use their own panel variants, the
        // rest share one.
        _prefabName = _menu_map[slot_id];
        _pixelPerfect = false;
        
        _slot_id = slot_id;
        _changeSprite = changeSprite;

        // Example: slot 83 with Localization.language "Simplified" gets "_tw", so the auto label
        // sprite becomes "stop_tw". Slot 7 keeps an empty suffix and plain "stop".
        if(this._is_need_loc[this._slot_id])
        {
            if(Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                _str_loc = "_tw";
            }
            else
            {
                _str_loc = "_us";
            }
        }

        // Registers for game-state notifications, which then arrive in V_OnNguiBridge.
        this.attachObesrvCb(GameStateObs.Instance);
    }

    /// <summary>
    /// Binds every widget by its path in the prefab, restores the saved auto-skip ticks, places the
    /// auto-skip panel and chooses which first-use hint shows. It ends with all buttons locked; an
    /// UNLOCK or UNLOCK_TO_IDLE notification opens them again.
    /// </summary>
    protected override void V_Create()
    {
        // The controllers are fetched first because the tick setup below reads
        // _game_control.isAutoSpinSkip.
        _game_control  = cs_main.getInstance.getCsGc;
        _classic_control = cs_main.getInstance.getCsClassic;
        _game_id = cs_player_self_data.getInstance.table_Info.game_id;
        
        _btn_bet       = bindGameObject("menu_button_1/button_bet");
        _btn_linemax   = bindGameObject("menu_button_1/button_line");
        _btn_fastSpin  = bindGameObject("menu_button_1/button_fastspin");
        _dragHintH   = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintV = bindGameObject("menu_button_1/dragHintV");
		_btn_paytable   = bindGameObject("menu_button_1/button_paytable");
		
		//Auto Spin
        _btn_auto = bindGameObject("menu_button_2/button_auto");
        this._btn_skip_big_win =  this.bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
        // Tick visibility mirrors the stored flags: index 1 for big win, 4 for free spin and 6 for
        // bonus game. These are the same indexes SetAutoSkipFlag toggles for these buttons.
        this._btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(this._game_control.isAutoSpinSkip[1]);
        this._btn_skip_free_spin = this.bindGameObject("menu_button_2/object_auto_skip/button_skip_free_spin");
        this._btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(this._game_control.isAutoSpinSkip[4]);
        this._btn_skip_bonus_game = this.bindGameObject("menu_button_2/object_auto_skip/button_skip_bonus_game");
        this._btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(this._game_control.isAutoSpinSkip[6]);

        this._obj_auto_skip = this.bindGameObject("menu_button_2/object_auto_skip");

        // The controller sits on the auto-skip panel, so the panel must be bound before it is
        // fetched.
        this._LPC = this._obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        this._LPC.SetTriggerCallBack(this.ShowFirstAutoSkipHinetComplete);

        // The panel starts at Y -565 with the per-slot X. SetMovePosition gets that start and the
        // per-slot shown position; for example, slot 83 moves between (193,-565,0) and
        // (193,-155,0).
        this._obj_auto_skip.transform.localPosition = new Vector3(this.LPCSetMovePosition[this._slot_id].x, -565f, 0f);
        this._LPC.SetMovePosition(new Vector3(this.LPCSetMovePosition[this._slot_id].x, -565f, 0f), this.LPCSetMovePosition[this._slot_id]);

        // Binds Number_0 to Number_3; setAutoSpinCount assumes exactly these four.
        _auto_number  = new GameObject[4];
		for(int i=0;i<_auto_number.Length;i++)
		{
			_auto_number[i]  = bindGameObject("menu_button_2/button_auto/Number_" + i);
		}
		_btn_spin = bindGameObject("menu_button_3/button_spin");
        _label_bet = bindLabel("menu_info/label_bet_num");
        _label_line = bindLabel("menu_info/label_line_num");
        this._object_first_play = this.bindGameObject("menu_button_2/button_auto/FirstPlayHintAnchor");
        this._object_first_auto_skip = this.bindGameObject("menu_button_2/button_auto/anchor_first_auto_skip_hint");
        int _is_tournament = this._classic_control.getMachineConfig.isTournament;
        // When the helper returns true for the FirstPlay key, the auto-skip hint is hidden. On a
        // tournament machine with no FirstTournamentSpin preference stored (read default -1), the
        // first-play hint is hidden too. Otherwise the auto-skip hint shows until flag 8 is set by
        // ShowFirstAutoSkipHinetComplete.
        if (global::GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstPlay", this._object_first_play))
        {
            this._object_first_auto_skip.SetActive(false);
            if (_is_tournament == 1 && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
                this._object_first_play.SetActive(false);
        }
        else if (_game_control.isAutoSpinSkip[8])
        {
            this._object_first_auto_skip.SetActive(false);
        }
        else
        {
            this._object_first_auto_skip.SetActive(true);
        }
        _label_coin = bindLabel("menu_info/label_coin_num");

        // Coin label placement is keyed by the slot id derived from the table's bet ID, not by
        // _slot_id, so that derived id also needs an entry in _label_coin_exception_position.
        int _betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int _slotID = cs_xml_data.getInstance.getSlotID(_betID);
        _label_coin.transform.localPosition = this._label_coin_exception_position[_slotID];
        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");

        // Binds label_jp_num1 to label_jp_numN. Slot 96 binds three and slot 116 one; other slots
        // leave _label_machine_JP null, which the JP_RANDOM case checks for.
        int _jp_count = this.HasMachineJP(_slot_id);
        if (_jp_count > 0) 
        {
            _label_machine_JP = new cs_scroll_value[_jp_count];
            for (int i = 0; i < _jp_count; i++) 
            {
                _label_machine_JP[i] = bindGameObject("menu_info/" + "label_jp_num" + (i + 1)).GetComponent<cs_scroll_value>();
            }    
        }
        // Free-spin info stays hidden until a FREE_GAME_START for this player's seat.
        _object_free_spin = bindGameObject("free_spin_info");
        _object_free_spin.SetActive(false);
        _sprite_light_1 = bindSprite("free_spin_info/Sprite(light)_1");
        _sprite_light_2 = bindSprite("free_spin_info/Sprite(light)_2");

        // The first light sprite starts fully visible and the second transparent.
        _sprite_light_1.alpha = 1f;
        _sprite_light_2.alpha = 0f;
        
        // The line-max and plain fast-spin buttons are turned off. The unlock lists in
        // V_OnNguiBridge name playmax, coin and the classic fast-spin button in their place.
        _btn_linemax.SetActive(false);
        _btn_playmax    = bindGameObject("menu_button_1/button_playmax");

        _btn_fastSpin.SetActive(false);
        _btn_coin    = bindGameObject("menu_button_1/button_coin");        
        _btn_coin.SetActive(true);
        
        _btn_fastSpinC    = bindGameObject("menu_button_1/button_fastspin_classic");       
        _btn_fastSpinC.SetActive(true);

        _label_coin.gameObject.SetActive(true);
        
        // Bound only for these slots. The same slot list in hideAllButton and openSelectButton
        // relies on these fields being set.
        if (_slot_id == 96 || _slot_id == 99 || _slot_id == 105 || _slot_id == 114 || _slot_id == 116) {
            _button_bet_sub = bindGameObject("menu_button_1/button_bet_sub");
            _button_bet_add = bindGameObject("menu_button_1/button_bet_add");
        }

        // Only slot 114 binds the win-number sprite animation; setWinNum(double,int), which only
        // slot 114 reaches, drives it.
        if (_slot_id == 114) {
            _coinTextureAni = bindGameObject("other_object/WinNum");
            _coinTextureAni.GetComponent<cs_ngui_scroll_valueSprite>().initOriginal();
            _coinTextureAni.SetActive(false);
        }
        
		// Locks the menu until an unlock notification. It needs every button above already bound.
		hideAllButton();
        setOrder(DefNguiOrder.CLASSIC_MENU);
    }

    /// <summary>
    /// Handles click, press and drag events. A click first hides the first auto-skip hint, then
    /// runs at most one matching button action. Most actions require the button to be enabled,
    /// which is how hideAllButton blocks input during a spin. Press returns the pressed state, and
    /// drag returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if( e.evnetType == NguiEventType.onClick ){
            // Any click dismisses the first auto-skip hint, whichever object was clicked.
            if (this._object_first_auto_skip.activeSelf)
            {
                this._object_first_auto_skip.SetActive(false);
            }

            // Spin passes false as the first onSpin argument plus the current fast-spin choice,
            // then marks the first-play hint as used.
            if( e.fromGameObj.Equals(_btn_spin) && _btn_spin.GetComponent<UIButtonColor>().isEnabled )
            {
                cs_classic_main.getInstance.onSpin(false,_isFastSpin);
                global::GMethod.CompleteFirstUse("FirstPlay", this._object_first_play);
            }
            else if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled) 
            {
                cs_classic_main.getInstance.upBetNumber();
            }
            else if (e.fromGameObj.Equals(_btn_linemax) && _btn_linemax.GetComponent<UIButtonColor>().isEnabled) 
            {
                // Line-max and playmax both change the setting and then spin at once.
                cs_classic_main.getInstance.maxLineNumber();
                cs_classic_main.getInstance.onSpin(false, _isFastSpin);
            }
            else if (e.fromGameObj.Equals(_btn_fastSpin) && _btn_fastSpin.GetComponent<UIButtonColor>().isEnabled) 
            {
                // Both fast-spin buttons flip the same flag through SetFastSpin.
                this.SetFastSpin(!this._isFastSpin);
            }
            else if (e.fromGameObj.Equals(_btn_fastSpinC) && _btn_fastSpinC.GetComponent<UIButtonColor>().isEnabled) 
            {
                this.SetFastSpin(!this._isFastSpin);
            }
            else if (e.fromGameObj.Equals(_btn_playmax) && _btn_playmax.GetComponent<UIButtonColor>().isEnabled) 
            {
                // Playmax calls upCoinNumber(true) before spinning; the coin button calls
                // upCoinNumber(false) and does not spin.
                cs_classic_main.getInstance.upCoinNumber(true);
                cs_classic_main.getInstance.onSpin(false, _isFastSpin);
            }
            else if (e.fromGameObj.Equals(_btn_coin) && _btn_coin.GetComponent<UIButtonColor>().isEnabled) 
            {
                cs_classic_main.getInstance.upCoinNumber(false);
            }
            else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled) 
            {
                cs_classic_main.getInstance.showPaytable();
            }
            else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled) 
            {
                // CheckDependButtonCanClick on the long-press controller decides whether the auto
                // toggle may run at all.
                if(this._LPC.CheckDependButtonCanClick())
                {
                    if(this._classic_control != null)
                    {
                        // Starting needs a positive remaining count. initAutoSpinCount(true) then
                        // reloads the count from the player's VIP data and shows the stop label,
                        // the timer resets, and isAutoSpin is set only when no spin is running.
                        // Every other case, including an auto run already on, switches it off and
                        // restores the idle label.
                        if( this._classic_control.AutoSpinSwitch == false && this._classic_control.autoSpinCount > 0 )
                        {
                            initAutoSpinCount(true);
                            this._classic_control.AutoSpinSwitch = true;
                            this._classic_control.AutoSpinTimer = 0;
                            if (_classic_control.isSpin == false)
                            {
                                _classic_control.isAutoSpin = true;
                            }
                            global::GMethod.CompleteFirstUse("FirstPlay", this._object_first_play);
                        }   
                        else 
                        {
                            this._classic_control.AutoSpinSwitch = false;
                            initAutoSpinCount(false);
                        }
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                // Skip toggles return at once, so they do not check an enabled state and do not
                // pull the panel back. The number passed is the id sent to the server;
                // SetAutoSkipFlag maps it to local flag indexes.
                this.SetAutoSkipFlag(4, this._btn_skip_big_win);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_skip_bonus_game))
            {
                this.SetAutoSkipFlag(6, this._btn_skip_bonus_game);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_skip_free_spin))
            {
                this.SetAutoSkipFlag(5, this._btn_skip_free_spin);
                return true;
            }
            else if (e.fromGameObj.Equals(_button_bet_add) && _button_bet_add.GetComponent<UIButton>().isEnabled) // _slot_id == 96 || _slot_id == 99 || _slot_id == 105 || _slot_id == 114 || _slot_id == 116
            {
                cs_classic_main.getInstance.upBetNumber();
            }
            else if (e.fromGameObj.Equals(_button_bet_sub) && _button_bet_sub.GetComponent<UIButton>().isEnabled)
            {
                cs_classic_main.getInstance.downBetNumber();
            }

            // After any other click, the auto-skip panel moves back to its start position when the
            // controller reports IsTrigger.
            if (this._LPC.IsTrigger == true)
            {
                this._LPC.MoveToInitialLocalPosition();
            }

            return true;

        } else if( e.evnetType == NguiEventType.onPress ){
            // A press is ignored while a drag hint is already visible, so a second touch cannot
            // reset the drag start.
            if( (bool)(e.value) ){
                if(_dragHintH.activeSelf == true || _dragHintV.activeSelf == true)
                {
                  return false;
                }

                // Records where the bet drag began and shows the horizontal hint at the bet
                // button, with its arrow fades running.
                if(e.fromGameObj == _btn_bet){
                    _dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
                    _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                    _dragStartVal = cs_classic_main.getInstance.Current_bet_index;
                    _dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintH.SetActive((bool)(e.value));
                }
                else if (e.fromGameObj == _btn_auto) // long press 
                {
                    if (this._classic_control != null)
                    {
                        if (this._classic_control.AutoSpinSwitch == false)
                        {
                            this._LPC.StartLongPressCount();
                        }
                    }
                }

            } else {
                // Release hides the bet hint and sets both arrows transparent.
                if(e.fromGameObj == _btn_bet){
                    _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0f);
                    _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0f);
                    _dragHintH.SetActive((bool)(e.value));
                }
                else if (e.fromGameObj == _btn_auto) // long press 
                {
                    if (this._classic_control != null)
                    {
                        if (this._classic_control.AutoSpinSwitch == false)
                        {
                            this._LPC.StopLongPressCount();
                        }
                    }
                }
            }

            // Returns true on press and false on release, for any pressed object.
            return (bool)(e.value);

        } else if( e.evnetType == NguiEventType.onDrag ){
            // Maps horizontal drag distance to a bet index, one step per 0.121012 world units,
            // measured from the values stored on press. Example: from index 2, moving 0.25 right
            // gives floor(2.066)=2, so index 4; moving 0.05 left gives floor(-0.413)=-1, so index
            // 1. Negative results clamp to 0, and goBetNumber runs only when the index changes.
            int _moveVal = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x-_dragStartX)/0.121012f);
            if(_moveVal<0){_moveVal=0;}
            if(_moveVal!=cs_classic_main.getInstance.Current_bet_index){
                cs_classic_main.getInstance.goBetNumber(_moveVal);
            }
        }
        // Drags and any other event type return false.
        return false;

    }

    /// <summary>
    /// Reacts only to GAME_STATE notifications. Most cases act only when args[0] equals this
    /// player's seat, and the remaining args depend on the notification kind.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case GSID.START_SETTLE:
                    {
                        if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                        {
                            double play_win_point = (double)args[1];// 總分
                            // Slot 114 also passes args[2] to the sprite animation overload; other
                            // slots only scroll the win label.
                            if (_slot_id == 114)
                            {
                                setWinNum(play_win_point, (int)args[2]);
                            }
                            else 
                            {
                                setWinNum(play_win_point);
                            }
                        }
                    }
                    break;

                case GSID.UNLOCK:
                    {
                        // UNLOCK shows spin, enables the idle buttons, turns auto spin off and
                        // reloads the count from VIP data.
                        hideAllButton();
                        openSelectButton(true, new GameObject[] { _btn_bet,_btn_coin,_btn_playmax,_btn_paytable,_btn_fastSpinC });
                        _classic_control.AutoSpinSwitch = false;
                        initAutoSpinCount(false);
                    }
                    break;
                case GSID.AUTO_SPIN_START:
                    {
                        // Auto-spin starts for other seats are ignored.
                        if ((int)args[0] != cs_player_self_data.getInstance.SeatID)
                            return;

                        hideAllButton();
                        // When args[1] is true, the count args[2] is shown with the stop label. A
                        // count of 0 or below also turns the switch off.
                        if ((bool)args[1])
                        {
                            int num = (int)args[2];
                            if (num <= 0)
                                _classic_control.AutoSpinSwitch = false;

                            setAutoSpinCount(true, num);
                        }
                        
                    }
                    break;
                case GSID.UNLOCK_TO_IDLE:
                    {
                        // Same as UNLOCK, except AutoSpinSwitch is left unchanged.
                        hideAllButton();
                        openSelectButton(true, new GameObject[] { _btn_bet,_btn_coin,_btn_playmax,_btn_paytable,_btn_fastSpinC });
                        initAutoSpinCount(false);
                    }
                    break;
                case GSID.FREE_GAME_START:
                    {
                        if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                        {
                            // Builds the count first, then shows the panel.
                            setFreeSpinNum((int)args[1]);
                            _object_free_spin.SetActive(true);
                        }
                    }
                    break;
                case GSID.FREE_GAME_END:
                    {
                        if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                        {
                            _object_free_spin.SetActive(false);
                        }
                    }
                    break;

                case GSID.WheelBonus_Start:
                case GSID.WheelBonus_Normal_End:
                case GSID.WheelBonus_Super_End:
                    {
                        if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                        {
                            // On wheel bonus start or end, auto spin is reset unless it is on with
                            // a positive count left.
                            if (!this._classic_control.AutoSpinSwitch || this._classic_control.autoSpinCount <= 0)
                            {
                                this._classic_control.AutoSpinSwitch = false;
                                this.initAutoSpinCount(false);
                            }
                        }
                    }
                    break;
                case GSID.JP_RANDOM:
                    {
                        // args[0] holds one value per jackpot. Values beyond the bound labels are
                        // skipped, and nothing plays when the machine has no JP labels.
                        double[] tempJP = (double[])args[0];
                        for (int i = 0; i < tempJP.Length; i++)
                        {
                            if (this._label_machine_JP != null && this._label_machine_JP.Length >= i + 1)
                            {
                                this._label_machine_JP[i].PlayScrollValue(tempJP[i]);
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shows or hides the whole panel object.
    /// </summary>
    protected override void V_postVisible(bool isVisible){
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy(){

    }

    /// <summary>跳轉「某機器有沒有JP」的轉換碼 </summary>
    /// <param name="slot_id"> selectMachine 轉換成 slot_id </param>
    /// <returns> 有幾個JP</returns>
    private int HasMachineJP(int slot_id) 
    {
        // Each count matches the label_jp_numN objects V_Create binds; slots not listed get 0.
        switch (slot_id)
        {
            case 96: //龍王
            case 105:
                return 3;
            case 116:
                return 1;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Line and coin counts are written as plain integer text.
    /// </summary>
    public void setLineNum(int num){
        _label_line.text = "" + num;
    }
    public void setCoinNum(int num){
        _label_coin.text = "" + num;
    }
    /// <summary>
    /// Bet and total are formatted through GMethod.conversionCashPoint with 3 and ",", unlike the
    /// plain line and coin counts.
    /// </summary>
    public void setBetNum(int num){
        _label_bet.text = GMethod.conversionCashPoint((double)num, 3 , ",");
    }
    public void setTotalNum(int num){
        _label_total.text = GMethod.conversionCashPoint((double)num,3 , ",");
    }
    
	/// <summary>
	/// Slot 114 only. Scrolls the win label with 1.0 as the second argument. For a positive win,
	/// is_freespin 1 shows num on the sprite animation, and 2 scrolls it from the animation's
	/// current target coin to num. Any other value, or a zero win, only updates the label.
	/// </summary>
	public void setWinNum(double num, int is_freespin)
	{
		_label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 1.0);

		if( is_freespin == 1 && num > 0 )
		{			
			_coinTextureAni.GetComponent<cs_ngui_scroll_valueSprite>().showTexture(num);
		}
		else if( is_freespin == 2 && num > 0 )
		{
			double temp_final_coins = _coinTextureAni.GetComponent<cs_ngui_scroll_valueSprite>().getTargetCoin;
			_coinTextureAni.GetComponent<cs_ngui_scroll_valueSprite>().playScrollTexture(num, temp_final_coins);
		}
	}

    /// <summary>
    /// Scrolls the win label to num with 0.6 as the second argument, for every slot and both values
    /// of callByGamble.
    /// </summary>
    public void setWinNum(double num, bool callByGamble=false)
    {
        if (this._slot_id == 83 && callByGamble == false)
        {
            _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6);
        }
        else
        {
            this._label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6);
        }
    }

    /// <summary>
    /// Resets the remaining auto-spin count to the player's VIP allowance and redraws it; start
    /// selects the stop or idle label.
    /// </summary>
    public void initAutoSpinCount(bool start) {
        cs_vip_factor_data_xml _vip = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
		_classic_control.autoSpinCount = _vip.AutoSpinCount;
        setAutoSpinCount(start, _vip.AutoSpinCount);
    }

    /// <summary>
    /// Draws num as digit sprites, sets the auto button label and lays out the digits. Values above
    /// 9999 or below 0 return at once and leave the previous display as it was.
    /// </summary>
    public void setAutoSpinCount(bool start, int num) 
	{
        if (num > 9999 || num < 0) {
            return;
        }
		// Splits num into digits, lowest first, and counts them in a. Example: 305 gives temp
		// [5,0,3] and a=3, so _auto_number[0] shows auto5 and _auto_number[2] auto3. An input of 0
		// still yields one digit.
		var temp = new List<int>();
		int tempNum = num;
		int a = 0;
		while(true){
			temp.Add(tempNum%10);
			tempNum = tempNum / 10;
			a++;
			if(tempNum == 0){
				break;
			}
		}

        // All four digits are hidden first, so a shorter number leaves no stale digit showing.
        for (int i = 0; i < _auto_number.Length; i++) 
        {
            _auto_number[i].SetActive(false);
        }        

		for (int i = 0; i < a; i++) {
			_auto_number[i].GetComponent<UISprite>().spriteName = "auto" + temp[i];
			_auto_number[i].SetActive(true);
		}

        // The label shows stop while running and auto100 otherwise, each with the language suffix.
        // MakePixelPerfect then resizes it to the new sprite.
        UISprite _btn_auto_label = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
        if (start) 
        {
            _btn_auto_label.spriteName = "stop" + this._str_loc;
        }
        else 
        {
            _btn_auto_label.spriteName = "auto100" + this._str_loc;
        }
        _btn_auto_label.MakePixelPerfect();

        // Slots 96 and 99 also write the number into a text label and skip the digit layout, so
        // their digits keep their earlier positions.
        if (this._slot_id == 96 || this._slot_id == 99)
        {
            UILabel _btn_auto_label_number = _btn_auto.transform.Find("Number").GetComponent<UILabel>();
            _btn_auto_label_number.text = num.ToString();
            return;
        }

        // Per-slot offsets: [0] to [3] shift each digit's X, and [4] is the Y shared by all
        // digits.
        float _offset_auto_number_0 = this._label_auto_numeber_offset[this._slot_id][0];
        float _offset_auto_number_1 = this._label_auto_numeber_offset[this._slot_id][1];
        float _offset_auto_number_2 = this._label_auto_numeber_offset[this._slot_id][2];
        float _offset_auto_number_3 = this._label_auto_numeber_offset[this._slot_id][3];
        float _offset_auto_number_y = this._label_auto_numeber_offset[this._slot_id][4];
        // Normal style uses a fixed X per digit count, with index 0 rightmost. Example for slot 83
        // with three digits: X = 91-23=68, 61-18=43 and 31-13=18, all at Y 15.
        if (GameConfig.AUTO_STYLE_ALL_CHANGE == false)
        {
            for(int i=0; i<this._auto_number.Length; i++)
            {
                // Scale is reset to 1 so a narrowing left by an earlier four-digit layout does not
                // persist.
                this._auto_number[i].transform.localScale = Vector3.one;
            }
            switch (a) 
            {
                case 1:
                    setAutoNumPosition(0, (61) + _offset_auto_number_0, _offset_auto_number_y);
                    break;
                case 2:
                    setAutoNumPosition(0, (73) + _offset_auto_number_0, _offset_auto_number_y);
                    setAutoNumPosition(1, (43) + _offset_auto_number_1, _offset_auto_number_y);
                    break;
                case 3:
                    setAutoNumPosition(0, (91) + _offset_auto_number_0, _offset_auto_number_y);
                    setAutoNumPosition(1, (61) + _offset_auto_number_1, _offset_auto_number_y);
                    setAutoNumPosition(2, (31) + _offset_auto_number_2, _offset_auto_number_y);
                    break;
                // Four digits narrow each digit to scale X 0.88, or 0.85 for slots 83 and 99, and
                // set the label widget width to 100 or 86. Slots 83 and 99 also move the label to
                // X -85.5. The per-slot X offsets apply only for slot 116 and the final default
                // branch.
                case 4:
                    UIWidget _btn_auto_label_recover = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
                    int _label_dimension_width = 100;
                    float _auto_number_scale = 0.88f;
                    if (this._slot_id == 83 || this._slot_id == 99)
                    {
                        _auto_number_scale = 0.85f;
                        _label_dimension_width = 86;
                        _btn_auto_label.gameObject.transform.localPosition = new Vector3(-85.5f, _offset_auto_number_y, 0f);
                        setAutoNumPosition(0, (70), _offset_auto_number_y);
                        setAutoNumPosition(1, (50), _offset_auto_number_y);
                        setAutoNumPosition(2, (30), _offset_auto_number_y);
                        setAutoNumPosition(3, (10), _offset_auto_number_y);
                    }
                    else if (this._slot_id == 96 || this._slot_id == 99 || this._slot_id == 105 || this._slot_id == 114)
                    {
                        setAutoNumPosition(0, (82), _offset_auto_number_y);
                        setAutoNumPosition(1, (57), _offset_auto_number_y);
                        setAutoNumPosition(2, (31), _offset_auto_number_y);
                        setAutoNumPosition(3, (6), _offset_auto_number_y);
                    }
                    else if (this._slot_id == 116) 
                    {
                        setAutoNumPosition(0, 100 + _offset_auto_number_0, _offset_auto_number_y);
                        setAutoNumPosition(1, 76 + _offset_auto_number_1, _offset_auto_number_y);
                        setAutoNumPosition(2, 52 + _offset_auto_number_2, _offset_auto_number_y);
                        setAutoNumPosition(3, 10 + _offset_auto_number_3, _offset_auto_number_y);
                    }
                    else
                    {
                        setAutoNumPosition(0, (91.5f) + _offset_auto_number_0, _offset_auto_number_y);
                        setAutoNumPosition(1, (65) + _offset_auto_number_1, _offset_auto_number_y);
                        setAutoNumPosition(2, (38.5f) + _offset_auto_number_2, _offset_auto_number_y);
                        setAutoNumPosition(3, (12) + _offset_auto_number_3, _offset_auto_number_y);
                    }

                    _btn_auto_label_recover.SetDimensions(_label_dimension_width, _btn_auto_label_recover.height);
                    for (int i = 0; i < this._auto_number.Length; i++)
                    {
                        this._auto_number[i].transform.localScale = new Vector3(_auto_number_scale, 1f, 1f);
                    }
                    break;
            }

            
        }
        else
        {
            // Alternate style: every digit at scale X 0.88, label width 100, fixed X per digit
            // count, Y 0, and no per-slot offsets.
            for (int i = 0; i < this._auto_number.Length; i++)
            {
                this._auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);
            }
            UIWidget _btn_auto_label_recover = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
            _btn_auto_label_recover.SetDimensions(100, _btn_auto_label_recover.height);
            switch (a)
            {
                case 1:
                    setAutoNumPosition(0, (53.5f));
                    break;
                case 2:
                    setAutoNumPosition(0, (65));
                    setAutoNumPosition(1, (38.5f));
                    break;
                case 3:
                    setAutoNumPosition(0, (80));
                    setAutoNumPosition(1, (53.5f));
                    setAutoNumPosition(2, (27));
                    break;
                case 4:
                    setAutoNumPosition(0, (91.5f));
                    setAutoNumPosition(1, (65));
                    setAutoNumPosition(2, (38.5f));
                    setAutoNumPosition(3, (12));
                    break;
            }    
        }
    }

    /// <summary>
    /// Reused scratch vector. Its Z is never set, so every digit gets Z 0.
    /// </summary>
    private Vector3 _tempPos = Vector3.zero;
    private void setAutoNumPosition(int index, float posX, float posY=0)
    {
        _tempPos.x = posX;
        _tempPos.y = posY;
        this._auto_number[index].transform.localPosition = this._tempPos;
    }

	#region 設定免費旋轉局數
	/// <summary>
	/// Replaces any previous count object with a new one under the free-spin panel at (-30,290,0),
	/// then builds the digits with the base class's createNumber.
	/// </summary>
	public void setFreeSpinNum(int num){
        if (_label_free_spin != null) {
            GameObject.Destroy(_label_free_spin);
            _label_free_spin = null;
        }
        _label_free_spin = new GameObject();
        _label_free_spin.transform.parent = _object_free_spin.transform;
        _label_free_spin.transform.localScale = Vector3.one;
		_label_free_spin.transform.localPosition = new Vector3(-30, 290, 0);
		createNumber("freespin",num,5f,_label_free_spin, 2, 0);
	}
	#endregion
    
    /// <summary>
    /// 打開後方可用按鈕
    /// </summary>
    public void openSelectButton(bool spin_btn, GameObject[] btn_buf){
        if (_slot_id == 96 || _slot_id == 99 || _slot_id == 105 || _slot_id == 114 || _slot_id == 116) {
            Array.Resize<GameObject>(ref btn_buf, btn_buf.Length + 2);
            btn_buf[btn_buf.Length - 2] = this._button_bet_sub;
            btn_buf[btn_buf.Length - 1] = this._button_bet_add;
        }

        _btn_spin.SetActive(spin_btn);
		for(int i = 0; i < btn_buf.Length ; i++){
            UIButton[] temp_btn = btn_buf[i].GetComponents<UIButton>();
            if (temp_btn.Length > 0) 
            {
                temp_btn[0].isEnabled = true;
            } 
            else 
            {
                btn_buf[i].SetActive(true);
            }
		}
	}

	/// <summary>
	/// 下旋轉鈕鎖死其他按鈕
	/// </summary>

	public void hideAllButton(){
		// Reverses openSelectButton for the fixed idle set plus the bet -/+ buttons. Buttons with
		// a UIButton are disabled, which the click handler checks; the others are deactivated.
		// Spin and both drag hints are hidden, and the arrows are made transparent.
		_btn_spin.SetActive(false);
        
        GameObject[] btn_buf=null;
        btn_buf = new GameObject[] { _btn_bet, _btn_coin, _btn_playmax, _btn_paytable, _btn_fastSpinC };
        if (_slot_id == 96 || _slot_id == 99 || _slot_id == 105 || _slot_id == 114 || _slot_id == 116) {
            Array.Resize<GameObject>(ref btn_buf, btn_buf.Length + 2);
            btn_buf[btn_buf.Length - 2] = this._button_bet_sub;
            btn_buf[btn_buf.Length - 1] = this._button_bet_add;
        }
        for (int i = 0; i < btn_buf.Length; i++)
        {
            GameObject obj = btn_buf[i];
            UIButton[] btn_list = obj.GetComponents<UIButton>();
            if(btn_list.Length > 0)
            {
                btn_list[0].isEnabled = false;
            }
            else
            {
                obj.SetActive(false);
            }
            
        }

        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0f);
        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0f);
        _dragHintH.SetActive(false);
        _dragHintV.SetActive(false);
	}

    /// <summary>
    /// Switches between full and normal layout by moving the four groups, the coin label, the auto
    /// button's collider and background, the auto-skip path and the free-spin panel. Full mode puts
    /// menu_button_1 at Y -1000 and uses the fixed path (193,-565) to (193,-155) for every slot.
    /// Normal mode restores zero offsets and the per-slot tables keyed by _slot_id.
    /// </summary>
    public void changeMode(bool isFull) {

        GameObject _btn_infoObj = bindGameObject("menu_info"); 
        GameObject _btn_whole_1Obj = bindGameObject("menu_button_1");
        GameObject _btn_whole_2Obj = bindGameObject("menu_button_2");
        GameObject _btn_whole_3Obj = bindGameObject("menu_button_3");

        if (isFull) {
            _btn_infoObj.transform.localPosition = new Vector3(10f, -115f, 0f);
            _btn_infoObj.transform.Find("label_coin_num").localPosition = this._label_coin_exception_position_Full[this._slot_id];
            
            _btn_whole_1Obj.transform.localPosition = new Vector3(0f, -1000f, 0f);
            _btn_whole_2Obj.transform.localPosition = new Vector3(295f, -25f, 0f);
            _btn_whole_3Obj.transform.localPosition = new Vector3(150f, -65f, 0f);

            this._dragHintV.transform.localScale = new Vector3(1.206f, 1.206f, 1f);

            #region Auto Spin & Auto Skip
            BoxCollider _bc = this._btn_auto.GetComponent<BoxCollider>();
            _bc.size = new Vector3(321f, 71f, 1f);
            GameObject _background = this._btn_auto.transform.Find("Background").gameObject;
            _background.GetComponent<UIWidget>().SetDimensions(321, 71);

            this._LPC.SetMovePosition(new Vector3(193f, -565f, 0f), new Vector3(193f, -155f, 0f));
            #endregion

            this._object_free_spin.transform.localPosition = new Vector3(170f, 0f, 0f);
        } 
        else 
        {
            _btn_infoObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            _btn_infoObj.transform.Find("label_coin_num").localPosition = this._label_coin_exception_position[this._slot_id];

            _btn_whole_1Obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            _btn_whole_2Obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            _btn_whole_3Obj.transform.localPosition = new Vector3(0f, 0f, 0f);

            this._dragHintV.transform.localScale = Vector3.one;

            #region Auto Spin & Auto Skip
            BoxCollider _bc = this._btn_auto.GetComponent<BoxCollider>();
            _bc.size = new Vector3(242f, 112f, 0f);
            GameObject _background = this._btn_auto.transform.Find("Background").gameObject;
            _background.GetComponent<UIWidget>().SetDimensions(242, 112);

            this._LPC.SetMovePosition(new Vector3(this.LPCSetMovePosition[this._slot_id].x, -565f, 0f), this.LPCSetMovePosition[this._slot_id]);
            #endregion

            this._object_free_spin.transform.localPosition = new Vector3(0f, 0f, 0f);
        }


    }

    /// <summary>
    /// Stores the choice and tweens the classic fast-spin button over the slot's duration: down by
    /// the slot's shift when turning on, up when turning off. It then swaps the label sprite and
    /// copies the choice to cs_classic_control. The target is relative to the current position, so
    /// calls must alternate for the button to return to place. Example: slot 83 moves 10 down over
    /// 0.05.
    /// </summary>
    public void SetFastSpin(bool isFastSpin) 
    {
        this._isFastSpin = isFastSpin;
        var temp_go = this._btn_fastSpinC; // this._btn_fastSpinC : fastspin-classic
        var _temp_pos = temp_go.transform.localPosition;
        float _offset_distance = this._fast_btn_offset[this._slot_id][0];
        float _skip_offset_y = this._fast_btn_offset[this._slot_id][1];

        TweenPosition.Begin(temp_go, _offset_distance, isFastSpin ? new Vector3(_temp_pos.x, _temp_pos.y - _skip_offset_y, _temp_pos.z) : new Vector3(_temp_pos.x, _temp_pos.y + _skip_offset_y, _temp_pos.z));
        UISprite _label = temp_go.transform.Find("Label").GetComponent<UISprite>();

        // The label shows FASTSPIN_off while fast spin is on and FASTSPIN_on while it is off, plus
        // the language suffix.
        _label.spriteName = isFastSpin ? "FASTSPIN_off" : "FASTSPIN_on";

        _label.spriteName += this._str_loc;

        if (GameConfig.DEBUG)
        {
            Debug.Log("_btn_fastSpin = " + this._isFastSpin);
        }

        if (_classic_control != null) {
            _classic_control.isFastSpin = this._isFastSpin;
        }
    }
    /// <summary>
    /// Long-press trigger callback. The first time, it sets flag 8, hides the first auto-skip hint
    /// and sends GAME_SETTING 7 with value 1. Later triggers do nothing because flag 8 stays set.
    /// </summary>
    public void ShowFirstAutoSkipHinetComplete()
    {
        if (this._game_control.isAutoSpinSkip[8] == false)
        {
            this._game_control.isAutoSpinSkip[8] = true;
            this._object_first_auto_skip.SetActive(false);
            cs_net_sender.getInstance.sendClientAction((uint)global::CTypeDefinition.ACTION_TYPE.GAME_SETTING, 7, 1);

        }
    }

    /// <summary>
    /// Toggles one auto-skip choice. Id 4 maps to local index 1 and id 5 to index 4; id 6 maps to
    /// index 6, with 7 and 5 set to the same new value. The tick shows the new state, and the
    /// server gets the id with 1 for on or 0 for off. Any other id changes no flags, shows the tick
    /// and sends 1.
    /// </summary>
    private void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject _spritetick = gObj.transform.Find("sprite_tick").gameObject;
        bool IsX = false;
        switch (defExFlag)
        {
            case 4:
                IsX = this._game_control.isAutoSpinSkip[1];
                this._game_control.isAutoSpinSkip[1] = !IsX;
                break;
            case 6:
                IsX = this._game_control.isAutoSpinSkip[6];
                this._game_control.isAutoSpinSkip[6] = !IsX;
                this._game_control.isAutoSpinSkip[7] = !IsX;
                this._game_control.isAutoSpinSkip[5] = !IsX;
                break;
            case 5:
                IsX = this._game_control.isAutoSpinSkip[4];
                this._game_control.isAutoSpinSkip[4] = !IsX;
                break;
        }
        _spritetick.SetActive(!IsX);
        cs_net_sender.getInstance.sendClientAction((uint)global::CTypeDefinition.ACTION_TYPE.GAME_SETTING, (int)defExFlag, (IsX ? 0 : 1));
    }
}
