/*
 * Builds and drives the bottom menu panel of a slot machine screen. It holds the spin, bet, line,
 * gamble, fast-spin, paytable and auto-spin buttons, the bet, line, total and win labels, the
 * free-spin counters and the jackpot readouts. The constructor registers the panel as an observer
 * of the game-state subject. V_Create binds child objects by path from the prefab and turns on the
 * per-slot extras. From then on, V_OnNguiWndEvent turns clicks, presses and drags into calls on
 * IGameMain and cs_game_control, and V_OnNguiBridge reacts to game-state notifications by enabling
 * or disabling buttons and updating labels. Many branches are keyed on _slot_id and _game_id, so
 * an object bound only for one slot must not be touched by code that runs for other slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_ngui_slot_menu : cs_ngui_base
{
	/// <summary>
	/// Starts at -1 and is replaced by the constructor argument. Every per-slot branch in this
	/// class compares against it.
	/// </summary>
	protected int _slot_id = -1;
	protected GameObject _btn_gamble;
	protected GameObject _btn_spin;
	protected GameObject _btn_bet;
	protected GameObject _btn_bet_up;
	protected GameObject _btn_bet_down;

	protected GameObject _btn_fastSpin;
	protected GameObject _btn_linemax;

	protected GameObject _dragHintH;
	protected GameObject _dragHintHArr0;
	protected GameObject _dragHintHArr1;
	protected GameObject _dragHintV;

	private GameObject _left_button_line;
	private GameObject _right_button_line;

	/// <summary>
	/// Drag origin in world coordinates, recorded when the bet button is pressed. The bet index
	/// during a drag is derived from the distance to this point.
	/// </summary>
	protected float _dragStartX;
	/// <summary>
	/// Drag origin on the vertical axis, recorded when either line button is pressed and used for
	/// the line-number drag.
	/// </summary>
	protected float _dragStartY;
	/// <summary>
	/// Shared by the bet drag and the line drag. It holds the bet index or the line count at press
	/// time, depending on which button started the drag.
	/// </summary>
	protected int _dragStartVal;

	protected GameObject _btn_auto;
	protected GameObject _obj_auto_skip;
	/// <summary>
	/// Long-press controller on the auto-skip panel. It slides the panel between the hide and show
	/// positions given to SetMovePosition, and calls ShowFirstAutoSkipHinetComplete when it
	/// triggers.
	/// </summary>
	protected FenmeRel_LongPressController _LPC;
	protected GameObject _btn_skip_big_win;
	protected GameObject _btn_skip_free_spin;
	protected GameObject _btn_skip_bonus_game;
	/// <summary>
	/// Four digit sprites used when the auto button has no "Number" label. Index 0 holds the ones
	/// digit, so a count of at most 9999 always fits.
	/// </summary>
	protected GameObject[] _auto_number;

	protected GameObject _btn_paytable;

	protected UILabel _label_bet;
	protected UILabel _label_line;
	protected UILabel _label_auto_number;

	protected GameObject _object_first_play;
	protected GameObject _object_first_auto_skip;

	protected UILabel _label_total;
	protected UILabel _label_win;
	protected GameObject _object_free_spin;
	private GameObject _object_free_spin_multiplier;
	private GameObject _object_total_score_multiplier;
	private GameObject _object_respin;
	private GameObject _object_accum_score;
	private GameObject _label_free_spin;

	private UILabel _label_free_count;
	private UISprite _sprite_light_1;
	private UISprite _sprite_light_2;
	private int _count;
	private TweenPosition[] _tps;
	protected int _game_id;

	protected bool _isFastSpin;

	/// <summary>
	/// True when the auto button has a single text label for the count instead of the four digit
	/// sprites. It decides which path setAutoSpinCount takes.
	/// </summary>
	protected bool _isAutoNumberLabel;
	/// <summary>
	/// When true and the text label is used, setAutoFontPosition shifts the label and the number
	/// according to how many digits the count has.
	/// </summary>
	protected bool _setAutoNumberPosition;
	/// <summary>
	/// Enables the UILocalize key swaps in SetAutoSpinWord and SetFastSpin, in addition to the
	/// sprite-name swap.
	/// </summary>
	protected bool _isUseOverTwoLanguage;

	// 假動畫 - combo hint board
	private GameObject _obj_combo_board;
	/// <summary>
	/// Five combo sprites, 1x to 5x. setComboNum shows at most one of them at a time.
	/// </summary>
	private GameObject[] _obj_combo_numbers;
	private GameObject _obj_combo_word;
	private UILabel _label_win_match3;
	/// <summary>
	/// Rest position of the floating match-3 win label, captured in V_Create. resetMatch3Win
	/// returns the label here after each rise tween.
	/// </summary>
	private Vector3 _pos_match3_win;
	/// <summary>
	/// Current combo step, from 0 to 5. addComboNum increments it and setComboNum writes it.
	/// </summary>
	private int _combo_num;
	/// <summary>
	/// Free-spin count announced at FREESPIN_ENTERING. FREESPIN_ADD adds its increment to this
	/// stored value, not to the number currently shown.
	/// </summary>
	protected int _freespintimes;

	/// <summary>
	/// Chooses the sprite naming scheme for the auto and fast-spin labels. With it on, the names
	/// carry a "_us" suffix outside the two Chinese languages.
	/// </summary>
	private bool _changeSprite = false;

	private UISprite _sprite_bg_1;
	private UISprite _sprite_bg_2;
	private UISprite _sprite_bg_3;

	private GameObject _go_freespin_cross;
	private GameObject _go_win;
	private GameObject _go_bet;
	private GameObject _go_totalwin;
	
	/// <summary>
	/// Set by setGameControl. V_Create reads isAutoSpinSkip and the machine config from it right
	/// after that call, so it must not be null by then.
	/// </summary>
	protected cs_game_control _game_control = null;

	/// <summary>
	/// Jackpot readouts in the order the SHOW_MACHINE_JP value array is applied. Entry i receives
	/// value i.
	/// </summary>
	private List<cs_scroll_value> _label_machine_JP;

	private UILabel _label_free_count2;
	private UILabel _label_collection;
	private UILabel _label_count_broad;
	private GameObject _object_free_spin1;
	private GameObject _object_free_spin2;
	private GameObject _object_collection;
	private GameObject _freespin_count_broad;
	private GameObject _freespin_text;
	private GameObject _collection_text;
	private UISprite _sp_freespin_count_broad;
	private cs_scroll_value _scroll_collection;
	private GameObject _sp_major_unlock;
	private GameObject _sp_major_lock;
	private GameObject _sp_grand_unlock;
	private GameObject _sp_grand_lock;
	private Vector3 _loc_major_unlock;
	private Vector3 _loc_major_lock;
	private Vector3 _loc_grand_unlock;
	private Vector3 _loc_grand_lock;

	protected IGameMain _gameMain;
	/// <summary>
	/// Reused by setAutoNumPosition for every digit. Its y keeps whatever value was last written,
	/// and it stays zero for slots that never set one.
	/// </summary>
	protected Vector3 _tempPos = Vector3.zero;

	/// <summary>
	/// Base is built with false and the sprite flag. The panel then attaches to the game-state
	/// observer, so V_OnNguiBridge starts receiving notifications for this slot.
	/// </summary>
	public cs_ngui_slot_menu(int slot_id, bool changeSprite = false)
        : base(false, changeSprite)
    {
        _prefabName = "inGame/panel_slot_menu";
		_pixelPerfect = false;
        _slot_id = slot_id;
        GameStateObs _gss = GameStateObs.Instance;
        attachObesrvCb(_gss);
        _changeSprite = changeSprite;
    }

    /// <summary>
    /// Virtual so a subclass can supply another controller or main object. V_Create calls it before
    /// any use of _game_control or _gameMain.
    /// </summary>
    public virtual void setGameControl()
    {
        _game_control = cs_main.getInstance.getCsGc;
        _gameMain = cs_slot_main.getInstance;
    }

	/// <summary>
	/// Binds every child object by path and applies per-slot layout and feature choices, then hides
	/// all buttons and sets the panel's draw order. Slot-specific objects are bound only inside
	/// their branches, so they stay null on other slots.
	/// </summary>
	protected override void V_Create ()
    {
        cs_player_self_data _pself = cs_player_self_data.getInstance;
        // The bet table id is mapped to a slot id through the XML data. That mapped id, not
        // _slot_id, decides the bet up/down buttons and the line colliders.
        int _bet_id = (int)_pself.table_Info.getBetID();
        int _bet_slot_id = cs_xml_data.getInstance.getSlotID(_bet_id);

        setGameControl();

        _game_id = cs_player_self_data.getInstance.table_Info.game_id;

		// Bet up and bet down exist only for mapped slots 107 and 119. Elsewhere they stay null,
		// and the button helpers skip null entries.
		if (HasBetUpDownButton(_bet_slot_id))
		{
			_btn_bet_up = bindGameObject("menu_button_1/button_bet_up");
        	_btn_bet_down = bindGameObject("menu_button_1/button_bet_down");
		}
        _btn_bet = bindGameObject("menu_button_1/button_bet");

        _btn_linemax = bindGameObject("menu_button_1/button_line");

		_btn_gamble = bindGameObject("menu_button_1/button_gamble");

		_btn_fastSpin = bindGameObject("menu_button_1/button_fastspin");

		_dragHintH = bindGameObject("menu_button_1/dragHintH");
		_dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
		_dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
		_dragHintV = bindGameObject("menu_button_1/dragHintV");

		_left_button_line = bindGameObject("menu_button_1/left_button_line");
		_right_button_line = bindGameObject("menu_button_1/right_button_line");

		Collider auto_line;
		// When lines cannot be changed, the two line buttons lose their colliders. They then
		// receive no touch events, so neither the line click nor the line drag can start.
		if(!CanAdjustLine(_bet_slot_id, _game_id))
		{
			auto_line = _left_button_line.GetComponent<BoxCollider>();
			auto_line.enabled = false;

			auto_line = _right_button_line.GetComponent<BoxCollider>();
			auto_line.enabled = false;
		}

		_btn_paytable = bindGameObject("menu_button_1/button_paytable");

        _btn_auto = bindGameObject("menu_button_2/button_auto");

		_btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
		// Each skip button's tick mirrors a slot of isAutoSpinSkip: index 1 for big win, index 4
		// for free spin and index 6 for bonus game. SetAutoSkipFlag flips the same indices.
		_btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[1]);

		_btn_skip_free_spin = bindGameObject("menu_button_2/object_auto_skip/button_skip_free_spin");
		_btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[4]);

		_btn_skip_bonus_game = bindGameObject("menu_button_2/object_auto_skip/button_skip_bonus_game");
		_btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[6]);

		_obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");
		_LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
		// When the long press triggers, the controller calls ShowFirstAutoSkipHinetComplete. That
		// marks the first-use hint as done and tells the server.
		_LPC.SetTriggerCallBack(new FenmeRel_LongPressController.DelegateMethod(ShowFirstAutoSkipHinetComplete));
		// Starts the skip panel at the same point that every SetMovePosition call below uses as
		// its hide position.
		_obj_auto_skip.transform.localPosition = new Vector3(193, -565, 0);
		
		Transform number_label = _panelGameObj.transform.Find("menu_button_2/button_auto/Number");
		// A prefab that has a text child named Number uses the label path. Otherwise the four
		// Number_i sprites are bound and resized to their pixel size.
		if(number_label != null)
		{
			_label_auto_number = bindLabel("menu_button_2/button_auto/Number");
			_isAutoNumberLabel = true;
		}
		else
		{
			_auto_number = new GameObject[4];
        	for(int i = 0; i < _auto_number.Length; i++)
        	{
	            _auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);
	            _auto_number[i].GetComponent<UISprite>().MakePixelPerfect();
        	}
		}

        _btn_spin = bindGameObject("menu_button_3/button_spin");

        _label_bet = bindLabel("menu_info/label_bet_num");

        _label_line = bindLabel("menu_info/label_line_num");

        _object_first_play = bindGameObject("menu_button_2/button_auto/FirstPlayHintAnchor");
		_object_first_auto_skip = bindGameObject("menu_button_2/button_auto/anchor_first_auto_skip_hint");
		
		// Machine config flag. A value of 1 takes part in deciding whether the first-play hint
		// stays visible.
		int isTournament = _game_control.getMachineConfig.isTournament;
		// If the FirstPlay check returns true, the auto-skip hint is hidden. In tournament mode
		// the first-play hint is also hidden while the FirstTournamentSpin preference is still at
		// its -1 default. If the check returns false, the auto-skip hint shows only while skip
		// index 8, the "hint done" mark, is false.
		if(GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstPlay", _object_first_play))
		{
			_object_first_auto_skip.SetActive(false);

			if(isTournament == 1 && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
				_object_first_play.SetActive(false);
		}
		else if(_game_control.isAutoSpinSkip[8] == true)
		{
			_object_first_auto_skip.SetActive(false);
		}
		else
		{
			_object_first_auto_skip.SetActive(true);
		}

        _label_total = bindLabel("menu_info/label_total_num");

        _label_win = bindLabel("menu_info/label_win_num");

        _object_free_spin = bindGameObject("free_spin_info");
        // Slot 107 shows its free-spin number through TextMeshPro and keeps this object as it is.
        // Every other slot hides it and starts the two light sprites at full and zero alpha.
        if (_object_free_spin != null && !UseTMProFreeSpinNumber(_slot_id))
        {
        	_object_free_spin.SetActive(false);
        	
        	_sprite_light_1 = bindSprite("free_spin_info/Sprite(light)_1");
        	_sprite_light_2 = bindSprite("free_spin_info/Sprite(light)_2");

			_sprite_light_1.alpha = 1f;
			_sprite_light_2.alpha = 0f;
        }

        if(_btn_linemax != null) _btn_linemax.SetActive(false);

        _obj_combo_board = bindGameObject("object_combo_board");

        Transform label_win_match3 = _panelGameObj.transform.Find("menu_info/label_win_match3");
        if(label_win_match3 != null)
        {
        	_label_win_match3 = bindLabel("menu_info/label_win_match3");
        	_label_win_match3.gameObject.SetActive(false);
        }

        _obj_combo_board.SetActive(false);

        // Game 10 is the match-3 family. Slot 89 gets the score multiplier, accumulated score and
        // respin objects. The others, except 102, 115 and 117, get the combo board and need the
        // menu_info/label_win_match3 label, because its position is read here.
        if(_game_id == 10)
        {
            if(_slot_id == 89)
            {
                addTotalScoreMulti(bindGameObject("winScoreMultiplier"));
                addAccumScore(bindGameObject("AccumwinScore"));
                _object_respin = bindGameObject("Spt_respin");
            }else if((_slot_id != 102) && (_slot_id != 115) && (_slot_id != 117))
            {
            	_obj_combo_board.SetActive(true);

            	_pos_match3_win = _label_win_match3.transform.localPosition;

				_obj_combo_numbers = new GameObject[5];
		        for (int i = 0; i < _obj_combo_numbers.Length; i++)
		            _obj_combo_numbers[i] = bindGameObject(string.Format("object_combo_board/object_num_group/sprite_{0}x", i + 1));

		        // Starts the board at 1x. This also applies the growing scales to the 2x to 5x
		        // sprites.
		        setComboNum(1);

		        _obj_combo_word = bindGameObject("object_combo_board/object_frame/sprite_word");
		        _obj_combo_word.GetComponent<UISprite>().spriteName = string.Format("multipier_{0}", GMethod.getLanguageFileNameWithSpecialCase());
    	    }
        }else if((_slot_id == 92) || (_slot_id == 108))
        {
        	_object_total_score_multiplier = bindGameObject("winScoreMultiplier");

        	//totalwin板子
        	_go_win = bindGameObject("menu_info/label_win");
        	_sprite_bg_1 = bindSprite("menu_info/sprite_bg_1");
        	_sprite_bg_2 = bindSprite("menu_info/sprite_bg_2");
        	_sprite_bg_3 = bindSprite("menu_info/sprite_bg_3");

        	// The total and win labels are placed differently for the two Chinese language
        	// settings than for the rest.
        	if(Localization.language == "Simplified" || Localization.language=="Chinese")
        	{
        		_label_total.transform.localPosition = new Vector3(-86, -245, 0);
	        	_label_win.transform.localPosition = new Vector3(194, -245, 0);	
        	}
        	else
        	{
        		_label_total.transform.localPosition = new Vector3(-70, -245, 0);
	        	_label_win.transform.localPosition = new Vector3(185, -245, 0);
        	}

	        _go_freespin_cross = bindGameObject("freespin_cross");
	        _go_freespin_cross.SetActive(false);
        }else if((_slot_id == 101) || (_slot_id == 111))
        {
			_object_total_score_multiplier = bindGameObject("winScoreMultiplier");

        	//totalwin板子
        	_go_win = bindGameObject("menu_info/label_win");
        	_sprite_bg_1 = bindSprite("menu_info/sprite_bg_1");
        	_sprite_bg_2 = bindSprite("menu_info/sprite_bg_2");
        	_sprite_bg_3 = bindSprite("menu_info/sprite_bg_3");

        	_go_bet = bindGameObject("menu_freespin_info/sprite_freespin_bg/sprite_bet/label_bet_num");
        	_go_totalwin = bindGameObject("menu_freespin_info/sprite_freespin_bg/sprite_totalwin/label_win_num");

	        _go_freespin_cross = bindGameObject("freespin_cross");
	        _go_freespin_cross.SetActive(false);
        }else if(_slot_id == 119)
        {
			_label_free_count = bindLabel("free_spin_info/object_free_spin1/Panel/free_spin_info/freespin_bg/freespin_number");
			_label_free_count2 = bindLabel("free_spin_info/object_free_spin2/root/root2/counter_plate1/Panel/free_spin_info/freespin_bg/freespin_number");
			_label_collection = bindLabel("freespin_win_broad/label_number");
			_label_count_broad = bindLabel("freespin_count_broad/label_number");

			_object_free_spin1 = bindGameObject("free_spin_info/object_free_spin1");
			_object_free_spin2 = bindGameObject("free_spin_info/object_free_spin2");
			_freespin_count_broad = bindGameObject("freespin_count_broad");
			_freespin_text = bindGameObject("freespin_count_broad/label_freespin");
			_collection_text = bindGameObject("freespin_count_broad/label_collection");
			_sp_freespin_count_broad = bindSprite("freespin_count_broad/bg");
			_object_collection = bindGameObject("freespin_win_broad");
			_scroll_collection = bindGameObject("freespin_win_broad/label_number").GetComponent<cs_scroll_value>();

			_sp_major_lock = bindGameObject("menu_lock/major_lock");
			_sp_major_unlock = bindGameObject("menu_lock/major_unlock");
			_sp_grand_lock = bindGameObject("menu_lock/grand_lock");
			_sp_grand_unlock = bindGameObject("menu_lock/grand_unlock");
			_loc_major_lock = _sp_major_lock.transform.localPosition;
			_loc_major_unlock = _sp_major_unlock.transform.localPosition;
			_loc_grand_lock = _sp_grand_lock.transform.localPosition;
			_loc_grand_unlock = _sp_grand_unlock.transform.localPosition;

			showJPUnlockBorad(_slot_id, false);

			_object_free_spin1.SetActive(false);
			_object_free_spin2.SetActive(false);
			_setAutoNumberPosition = true;
			_isUseOverTwoLanguage = true;
        }

        // Slots listed in HasNGUIMachineJP read up to two jackpot labels, grand and minor, and
        // skip any path that returns null.
        if(HasNGUIMachineJP(_slot_id))
        {
        	_label_machine_JP = new List<cs_scroll_value>();

        	GameObject jackpot1 = bindGameObject("menu_info/label_grand_jackpot");
        	if(jackpot1 != null)
        		_label_machine_JP.Add(jackpot1.GetComponent<cs_scroll_value>());

			GameObject jackpot2 = bindGameObject("menu_info/label_minor_jackpot");
			if(jackpot2 != null)
				_label_machine_JP.Add(jackpot2.GetComponent<cs_scroll_value>());
        }

		// 穆迪王國
		if(_slot_id == 94)
		{
			_label_machine_JP = new List<cs_scroll_value>();
			_label_machine_JP.Add(bindGameObject("label_jp_grand"). GetComponent<cs_scroll_value>());
			_label_machine_JP.Add(bindGameObject("label_jp_major").GetComponent<cs_scroll_value>());
			_label_machine_JP.Add(bindGameObject("label_jp_minor").GetComponent<cs_scroll_value>());
		}// 超車的挑戰
		else if(_slot_id == 109)
		{
			_label_machine_JP = new List<cs_scroll_value>();
			_label_machine_JP.Add(bindGameObject("menu_info/machineJP/label_jp_grand").GetComponent<cs_scroll_value>());
			_label_machine_JP.Add(bindGameObject("menu_info/machineJP/label_jp_major").GetComponent<cs_scroll_value>());
			_label_machine_JP.Add(bindGameObject("menu_info/machineJP/label_jp_minor").GetComponent<cs_scroll_value>());
			_label_machine_JP.Add(bindGameObject("menu_info/machineJP/label_jp_mjp4").GetComponent<cs_scroll_value>());
			_label_machine_JP.Add(bindGameObject("menu_info/machineJP/label_jp_mjp5").GetComponent<cs_scroll_value>());
		}
		else if(_slot_id == 93)
        {
        	_isFastSpin = true;
        	if(_game_control != null)
        		_game_control.isFastSpin = true;
        }

		///////////Auto Skip 調整
		if(_slot_id == 106)//花開富貴
		{
			_LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -38, 0));
		}
		else if(_slot_id == 107 || _slot_id == 119)
		{
			_LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -130, 0));
		}

        // Starts with every control disabled or hidden. The GAME_START and GAME_BETTING
        // notifications open them later.
        hideAllButton();

        float order = DefNguiOrder.SLOT_MENU;
        if (_slot_id == 98)
        { //亞瑟王獨有
            order = DefNguiOrder.ARTHUR_SLOT_MENU;
        }
		if(_slot_id == 119)
		{
			order = DefNguiOrder.LUCKYBUDDHA_SLOT_MENU;
		}
		setOrder(order);

        // Lifts the free-spin counter above the top bar on every slot except 119, whose counters
        // live in separate boards.
        if (_object_free_spin != null)
        {
			if (_slot_id != 119)
				ElevateAboveTopbar(_object_free_spin);
        }
    }

	/// <summary>
	/// Keyed on the bet-table slot id. Only 107 and 119 bind bet up/down buttons.
	/// </summary>
	private bool HasBetUpDownButton(int slotID)
	{
		switch(slotID)
		{
		case 107: return true;
		case 119: return true;
		default: return false;
		}
	}

	// 不呼叫機台的調整線數方法
	private bool CanAdjustLine(int slot_id, int game_id)
	{		
		// 老虎機特殊
		if(slot_id == 84 || slot_id == 91 || slot_id == 90 ||
			_slot_id == 79 || _slot_id == 82 ||  _slot_id == 71 || _slot_id == 93 || _slot_id == 98 || _slot_id == 100 || 
			slot_id == 104 || slot_id == 106 || slot_id == 109)
		{
			return false;
		}

		// 撲克牌
		if(game_id == 13)
			return false;

		// 3消
		if(_game_id == 10 && _slot_id != 89 && _slot_id != 102 && _slot_id != 117)
			return false;

		return true;
	}

    /// <summary>
    /// Routes NGUI events from the menu's objects. Clicks run button actions and return true.
    /// Presses start or end drag hints and long presses, and return the pressed state. Drags change
    /// the bet or line value and return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
			// 啟動指示
			if(_object_first_auto_skip.activeSelf == true)
			{
				_object_first_auto_skip.SetActive(false);
			}

            if (e.fromGameObj.Equals(_btn_spin))
            {
				// Each click action first checks that the button's UIButtonColor is enabled.
				// hideAllButton disables buttons this way rather than deactivating them.
				if(_btn_spin.GetComponent<UIButtonColor>().isEnabled == true)
				{
		            _gameMain.onSpin(false, _isFastSpin);
					GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
				}
            }
            else if (e.fromGameObj.Equals(_btn_bet)) 
			{
				if(_btn_bet.GetComponent<UIButtonColor>().isEnabled == true)
				{
				    _gameMain.upBetNumber();
				}
			}
			else if (e.fromGameObj.Equals(_btn_bet_up))
			{
				if(_btn_bet_up.GetComponent<UIButtonColor>().isEnabled == true)
				{
				    _gameMain.upBetNumber();
				}
			}
			else if(e.fromGameObj.Equals(_btn_bet_down)) 
			{
				if(_btn_bet_down.GetComponent<UIButtonColor>().isEnabled == true)
				{
				    _gameMain.downBetNumber();
				}
			}
			else if (e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line)) 
            {
				_gameMain.upLineNumber();
            }
			else if (e.fromGameObj.Equals(_btn_gamble))
            {
				if(_btn_gamble.GetComponent<UIButtonColor>().isEnabled == true)
				{
					// Sends the gamble request only while the network reports a connection.
					// Otherwise the click has no effect.
					if (cs_net_sender.getInstance.isNetConnected())
					cs_net_sender_slots.getInstance.sendAction(Protocol.GAMBLE, 0, 0);
				}
            }
            else if (e.fromGameObj.Equals(_btn_fastSpin))
            {
				if(_btn_fastSpin.GetComponent<UIButtonColor>().isEnabled == true)
				{
					SetFastSpin(!_isFastSpin);
				}
            }
            else if (e.fromGameObj.Equals(_btn_paytable))
			{
				if(_btn_paytable.GetComponent<UIButtonColor>().isEnabled == true)
                	_gameMain.showPaytable();
			}
            else if( e.fromGameObj.Equals(_btn_auto) )
            {
				if(_btn_auto.GetComponent<UIButtonColor>().isEnabled == true)
				{
					// The long-press controller can block the click, so a long press that opened
					// the skip panel does not also toggle auto spin.
					if(_LPC.CheckDependButtonCanClick() == true)
					{
						if(_game_control != null)
						{
							// Auto spin starts only when it is off and the count is above zero.
							// The count is reset from the VIP table, the timer is zeroed, and
							// isAutoSpin is raised at once only if no spin is running. Any other
							// state turns auto spin off and resets the count display.
							if(_game_control.AutoSpinSwitch == false && _game_control.autoSpinCount > 0)
							{
								initAutoSpinCount(true);
								_game_control.AutoSpinSwitch = true;
								_game_control.AutoSpinTimer = 0;

								if(_game_control.isSpin == false)
								{
									_game_control.isAutoSpin = true;
								}

								GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
							}
							else
							{
								_game_control.AutoSpinSwitch = false;
								initAutoSpinCount(false);
							}
						}
					}
				}
            }
			else if( e.fromGameObj.Equals(_btn_skip_big_win) )
			{
				// The three skip buttons return early. Clicking inside the skip panel therefore
				// never reaches the code below that slides the panel back.
				SetAutoSkipFlag(4, _btn_skip_big_win);
				return true;
			}
			else if( e.fromGameObj.Equals(_btn_skip_bonus_game) )
			{
				SetAutoSkipFlag(6, _btn_skip_bonus_game);
				return true;
			}
			else if( e.fromGameObj.Equals(_btn_skip_free_spin) )
			{
				SetAutoSkipFlag(5, _btn_skip_free_spin);
				return true;
			}

			// A click anywhere else while the skip panel is out sends it back to its hidden
			// position.
			if(_LPC.IsTrigger == true)
			{
				_LPC.MoveToInitialLocalPosition();
			}

            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            if ((bool)e.value)
            {
				// A second press while a drag hint is visible is refused, so one drag cannot
				// overwrite the start values of another.
				if(_dragHintH.activeSelf || _dragHintV.activeSelf)
				{
					return false;
				}

                if(e.fromGameObj.Equals(_btn_bet))
				{
					SetPress(_btn_bet, true);

					// Pressing bet records the screen-to-world x of the touch and the current bet
					// index, then shows the horizontal hint with both arrow fades running.
					_dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
					_dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
					_dragStartVal = _gameMain.Current_bet_index;
					_dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
					_dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
					_dragHintH.SetActive((bool)e.value);
				}
				else if(e.fromGameObj.Equals(_btn_gamble))
				{
					if(_btn_gamble.GetComponent<UIButton>().isEnabled == true)
					{
						SetPress(_btn_gamble, true);
					}
				}
				else if(e.fromGameObj.Equals(_btn_paytable))
				{ 
					if(_btn_paytable.GetComponent<UIButton>().isEnabled == true)
					{
						SetPress(_btn_paytable, true);
					}
				}
				else if(e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line))
				{
					// Pressing either line button records the world y and the current line count
					// as the drag origin, then shows the vertical hint at that button.
					_dragHintV.transform.localPosition = e.fromGameObj.transform.localPosition;
					_dragStartY = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).y;
					_dragStartVal = _gameMain.Current_line_num;
					_dragHintV.SetActive((bool)e.value);
				}
				else if(e.fromGameObj.Equals(_btn_auto))
				{
					// The long-press count runs only while auto spin is off, so the skip panel can
					// be opened only before auto spin starts.
					if(_game_control != null && _game_control.AutoSpinSwitch == false)
					{
						_LPC.StartLongPressCount();
					}
				}
            }
            else
            {
				if (e.fromGameObj.Equals(_btn_bet)) 
				{
					SetPress(_btn_bet, false);

					// Releasing bet clears the arrows' alpha to zero and hides the horizontal
					// hint.
					_dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
					_dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
					_dragHintH.SetActive((bool)e.value);
				}
				else if(e.fromGameObj.Equals(_btn_gamble))
				{
					if(_btn_gamble.GetComponent<UIButton>().isEnabled == true)
					{
						SetPress(_btn_gamble, false);
					}
				}
				else if(e.fromGameObj.Equals(_btn_paytable))
				{
					if(_btn_paytable.GetComponent<UIButton>().isEnabled == true)
					{
						SetPress(_btn_paytable, false);
					}
				}
				else if (e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line)) 
				{ 
					_dragHintV.SetActive((bool)e.value);
				}
				else if (e.fromGameObj.Equals(_btn_auto))
				{
					if(_game_control != null && _game_control.AutoSpinSwitch == false)
					{
						_LPC.StopLongPressCount();
					}
				}
			}
            return (bool)e.value;
        }
        else if (e.evnetType == NguiEventType.onDrag)
        {
            if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled && _dragHintH.activeSelf)
            {
                // One bet step per 0.121012 world units of horizontal drag, floored. For example,
                // a start index of 3 and a drag of +0.25 give floor(2.07) = 2, so the target is 5.
                // A drag of -0.1 gives floor(-0.83) = -1, so the target is 2. The result is
                // clamped at 0, and goBetNumber is called only when the index changes.
                int _target_bet_index = _dragStartVal + (int)Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);
                if (_target_bet_index < 0) _target_bet_index = 0;
                if(_target_bet_index != _gameMain.Current_bet_index)
					_gameMain.goBetNumber(_target_bet_index);
            }
			else if (e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line))
            {
                if (_dragHintV.activeSelf)
                {
					// Same step size on the vertical axis for lines, with a floor of 1 line. For
					// example, a start of 10 and a drag of -0.3 give floor(-2.48) = -3, so the
					// target is 7.
					int _target_line_num = _dragStartVal + (int)Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).y - _dragStartY) / 0.121012f);
                    if (_target_line_num < 1) _target_line_num = 1;
					if(_target_line_num != _gameMain.Current_line_num)
						_gameMain.goLineNumber(_target_line_num);
                }
			}
        }
        return false;
    }

    /// <summary>
    /// Handles game-state notifications. Most cases first compare args[0] with the local player's
    /// seat id, so events for other seats are ignored. Some cases, such as REFRESH_AUTO and
    /// SHOW_MACHINE_JP, apply regardless of seat.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case GameStateSubject.CHANGE_GAMEWINPOINT: //更新贏得籌碼值
                    int _seat_id = (int)args[0];
                    if (_seat_id == cs_player_self_data.getInstance.SeatID)
                    {
                        double _point = (double)args[1];
						setWinNum(_point);
                    }
                    break;
                // A new round opens the bet, line, paytable and fast-spin controls but not gamble,
                // and it turns auto spin off.
                case (GameStateSubject.CHANGE_GAMESTATE + (int)GameState.GAME_START)://主機公布新遊戲
					hideAllButton();
					openSelectButton(true, _btn_bet, _btn_bet_up, _btn_bet_down, _btn_paytable, _left_button_line, _right_button_line, _btn_fastSpin);

					_game_control.AutoSpinSwitch = false;
					initAutoSpinCount(false);
                    break;
                // args[1] says whether auto continues and args[2] is the remaining count. At zero
                // or below the switch is cleared, yet the remaining count is still shown.
                case (GameStateSubject.CHANGE_GAMESTATE + (int)GameState.CHANGE_LINE):
                    int _seat_id1 = (int)args[0];
                    if (_seat_id1 == cs_player_self_data.getInstance.SeatID)
                    {              
                        hideAllButton();
                        bool isEnable = (bool)args[1];
                        if (isEnable)
                        {
                            int watingCount = (int)args[2];
                            if(watingCount <= 0)
                            {
								_game_control.AutoSpinSwitch = false;
                            }
                            setAutoSpinCount(true, watingCount);
                        }
                    }
                    break;
                // Betting opens the same controls as GAME_START plus gamble, and it resets the
                // auto count display without touching the auto switch.
                case (GameStateSubject.CHANGE_GAMESTATE+(int)GameState.GAME_BETTING):
					hideAllButton();
					openSelectButton(true, _btn_bet, _btn_bet_up, _btn_bet_down, _btn_gamble, _btn_paytable, _left_button_line, _right_button_line, _btn_fastSpin);
					initAutoSpinCount(false);
                    break;
                case (GameStateSubject.CHANGE_GAMESTATE+(int)GameState.FREESPIN_ENTERING):
					int _seat_id2 = (int)args[0];
                    // On free-spin entry, args[1] becomes both the shown number and the base
                    // stored in _freespintimes. Slots 101 and 111 also move their side elements
                    // into free-spin position.
                    if (_seat_id2 == cs_player_self_data.getInstance.SeatID && !UseTMProFreeSpinNumber(_slot_id))
                    {
                        setFreeSpinNum((int)args[1]);
						_freespintimes = (int)args[1];
                        _object_free_spin.SetActive(true);
						if(_slot_id == 101 || _slot_id == 111)
						{
							cs_slot_main.getInstance.setTournamentPosition(_slot_id, true);
							cs_slot_main.getInstance.setBossFightPosition(_slot_id, true);
							
							cs_slot_main.getInstance.setSideBarPosition(_slot_id, true);
						}
                    }
                    break;
                case (GameStateSubject.CHANGE_GAMESTATE+(int)GameState.FREESPIN_LEAVE):
                    int _seat_id3 = (int)args[0];
                    // On free-spin exit the counter is hidden, some slots restore special
                    // elements, and doAtFreespinEnd gives subclasses a hook.
                    if (_seat_id3 == cs_player_self_data.getInstance.SeatID)
                    {
                        if (_object_free_spin != null)
                            _object_free_spin.SetActive(false);
						if(_slot_id == 89 || _slot_id == 94 || _slot_id == 104)
						{
							cs_slot_main.getInstance.setSpecialShow();
						}

						if(_slot_id == 101 || _slot_id == 111)
						{
							cs_slot_main.getInstance.setTournamentPosition(_slot_id, false);
							cs_slot_main.getInstance.setBossFightPosition(_slot_id, false);
							cs_slot_main.getInstance.setSideBarPosition(_slot_id, false);
							cs_slot_main.getInstance.setSanguoHeroesSecne(_slot_id, false);
						}

						doAtFreespinEnd();
                    }
                    break;
                case (GameStateSubject.CHANGE_GAMESTATE + (int)GameState.FREESPIN_START):
					int _seat_id4 = (int)args[0];
                    if (_seat_id4 == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton();
                    }
                    break;
                case (GameStateSubject.CHANGE_GAMESTATE + (int)GameState.FREESPIN_ADD):
                    int _seat_id5 = (int)args[0];
                    if (_seat_id5 == cs_player_self_data.getInstance.SeatID)
                    {
						if(!UseTMProFreeSpinNumber(_slot_id))
						{
							// The shown number is the entry count plus this increment. For
							// example, entering with 10 and adding 5 shows 15, and a second add of
							// 5 would also show 15.
							setFreeSpinNum((int)args[1] + _freespintimes);
							if (_object_free_spin != null)
							_object_free_spin.SetActive(true);
						}
                        
                        // Replays the animation on the first child of the free-spin number
                        // container, when that child has one.
                        if(_label_free_spin != null && _label_free_spin.transform.childCount >= 1)
							if(_label_free_spin.transform.GetChild(0).GetComponent<Animation>() != null)
								_label_free_spin.transform.GetChild(0).GetComponent<Animation>().enabled = true;
                    }
                    break;
                case (int)GameStateSubject.CHANGE_GAMESTATE + (int)GameState.GAME_FREESPIN_LIMIT:
                case (int)GameStateSubject.CHANGE_GAMESTATE + (int)GameState.GAME_BETTING_LIMIT:
                case (int)GameStateSubject.CHANGE_GAMESTATE + (int)GameState.MACHINE_ERROR:
                    int _seat_id6 = (int)args[0];
                    if (_seat_id6 == cs_player_self_data.getInstance.SeatID)
                    {
                        // On limit or error, auto spin is stopped only when it is already off or
                        // has no spins left. A running auto spin with a count left is left as it
                        // is.
                        if (_game_control.AutoSpinSwitch == false || _game_control.autoSpinCount <= 0)
                        {
                            _game_control.AutoSpinSwitch = false;
                            initAutoSpinCount(false);
                        }
                    }
                    break;
				// Combo notification. It sets the combo step from the second argument, and a third
				// argument of -1 also clears the win display through the gamble path, which skips
				// the floating label.
				case 1070:
					int _seat_1070 = (int)args[cs_ngui_base.SEAT_ID_COL];
					if(_seat_1070 == cs_player_self_data.getInstance.SeatID)
					{
						setComboNum((int)args[cs_ngui_base.SEC_ARG_COL]);
						if( (int)args[cs_ngui_base.THIRD_ARG_COL] == -1)
							setWinNum(0, false);
					}
					break;
				// A combo increment notification. It adds one to the current step, and values past
				// 5 are ignored by setComboNum.
				case 1069:
					int _seat_1069 = (int)args[cs_ngui_base.SEAT_ID_COL];
					if(_seat_1069 == cs_player_self_data.getInstance.SeatID)
						addComboNum();
					break;
				case (int)GameStateSubject.CHANGE_GAMESTATE + (int)GameState.FREESPIN_TOTAL_WIN: //更新贏得籌碼值
                    int _seat_id_1093 = (int)args[0];
                    if (_seat_id_1093 == cs_player_self_data.getInstance.SeatID)
                    {
                        double _point = (double)args[1];
						setWinNum(_point);
                    }
                    break;
				case (int)GameStateSubject.CHANGE_GAMESTATE+(int)GameState.REFRESH_AUTO:
					_game_control.AutoSpinSwitch = false;
					initAutoSpinCount(false);
					break;
				case GameStateSubject.HAS_RESPIN:
					int get_seatID = (int)args[0];
					if(get_seatID == cs_player_self_data.getInstance.SeatID)
					{
						// The respin object is bound only for slot 89 in V_Create.
						bool _hasRespin = (bool)args[1];
						_object_respin.SetActive(_hasRespin);
					}
					break;
				case GameStateSubject.SHOW_MACHINE_JP: // 顯示機台JP
					// Values are applied by position. Values beyond the number of bound readouts
					// are skipped, and a null list skips all of them.
					double[] jps = (double[])args[0];
					for(int i = 0; i<jps.Length; i++)
					{
						if(_label_machine_JP != null && _label_machine_JP.Count >= i+1)
							_label_machine_JP[i].PlayScrollValue(jps[i]);
					}
					break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// The line label is also read by setBetNum on slot 119, so calling this first keeps the bet
    /// text current.
    /// </summary>
    public void setLineNum(int num)
    {
        _label_line.text = string.Empty + num;
    }

    /// <summary>
    /// Formats the bet with comma grouping plus an optional suffix. It then raises a NET_RETURN |
    /// BET notification that carries the raw number.
    /// </summary>
    public void setBetNum(int num, string extra = "")
    {
        _label_bet.text = GMethod.conversionCashPoint(num, needDot: ",") + extra;

		// 牛郎與織女豪華版
		if(_slot_id == 101 || _slot_id == 111)
		{
		    // _go_bet is bound only for slots 101 and 111 and repeats the bet in their free-spin
		    // panel.
		    _go_bet.GetComponent<UILabel>().text = _label_bet.text;
		}

		// 法老的黃金
		if(_slot_id == 119)
		{
			// Slot 119 shows bet times lines using the line label's current text. For example, 500
			// with lines "25" shows "500 x 25".
			_label_bet.text = GMethod.conversionCashPoint(num, needDot: ",") + " x " + _label_line.text;
		}

		GameStateSubject _gss = GameStateSubject.Instance;
		int notify_kind = GameStateSubject.NET_RETURN | Protocol.BET;
		ArrayList _args = new ArrayList();
		_args.Add(num);
		_gss.SubjectNotify(notify_kind, _args);
    }

    public void setTotalNum(int num)
    {
        _label_total.text = GMethod.conversionCashPoint(num, needDot: ",");
    }

    /// <summary>
    /// Sets the win readout. callByGamble suppresses the floating "+ amount" label but still
    /// updates the total.
    /// </summary>
    public void setWinNum(double num, bool callByGamble=false)
    {
		// Match-3 slots show a "+ num" label that rises 50 units relative to its position over
		// 0.75 s and then resets. The main win label always scrolls to the controller's total for
		// this seat, not to num.
		if(_game_id == 10 && _slot_id != 89 && _slot_id != 102 && _slot_id != 117)
		{
			if (num > 0 && !callByGamble)
			{
				// A rise already in progress is cut short and reset, so each new win starts from
				// the rest position.
				if(HOTween.IsTweening(_label_win_match3.transform))
					resetMatch3Win();

				_label_win_match3.gameObject.SetActive(true);
				_label_win_match3.text = "+ " + num;

				var tp = new TweenParms();
				tp.Prop("localPosition", new Vector3(0, 50, 0), true);
				tp.Ease(EaseType.EaseOutCirc);
				tp.OnComplete(resetMatch3Win);

				HOTween.To(_label_win_match3.transform, 0.75f, tp);
			}

			int seatID = cs_player_self_data.getInstance.SeatID;

			_label_win.GetComponent<cs_scroll_value>().PlayScrollValue((double)_game_control.getResultTotalWin[seatID], 0.6f);

			if(GameConfig.DEBUG == true)
				Debug.LogWarning("設定贏得金額 + " + num + " = " +_game_control.getResultTotalWin[seatID]);
		}
		else
		{
        	_label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
		}
    }

    /// <summary>
    /// Stops the rise tween and restores the floating label to hidden, empty and at its captured
    /// position. It is also the tween's completion callback.
    /// </summary>
    private void resetMatch3Win()
    {
		HOTween.Kill(_label_win_match3.transform);
		_label_win_match3.gameObject.SetActive(false);
		_label_win_match3.transform.localPosition = _pos_match3_win;
		_label_win_match3.text = string.Empty;
    }

    /// <summary>
    /// Reloads the auto-spin count from the VIP table for the player's level, writes it to the
    /// controller, and then updates the button display.
    /// </summary>
    public virtual void initAutoSpinCount(bool start)
    {
        cs_vip_factor_data_xml _vdx = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
		_game_control.autoSpinCount = _vdx.AutoSpinCount;
		setAutoSpinCount(start, _vdx.AutoSpinCount);
    }
	
	/// <summary>
	/// Switches the auto button's caption between its idle and running look. With _changeSprite it
	/// also picks the language suffix and can swap the localize key, and the component is toggled
	/// off and on so the new key is applied at once.
	/// </summary>
	public virtual void SetAutoSpinWord(bool start)
	{
		UISprite _spriteChange = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
		UILocalize _localizeChange = _btn_auto.transform.Find("Label").GetComponent<UILocalize>();
		
		if(_changeSprite)
		{
			string tempName = "auto";
			if(start == true)
			{
				tempName = "stop";
			}
			if(Localization.language != "Chinese" && Localization.language != "Simplified")
			{
				tempName += "_us";
			}
			_spriteChange.spriteName = tempName;

			if(_isUseOverTwoLanguage == true &&_localizeChange != null)
			{
				_localizeChange.key = "106501";
				if(start == true)
				{
					_localizeChange.key = "106502";
				}

				_localizeChange.enabled = false;
				_localizeChange.enabled = true;
			}
		}
		else
		{
			if(start == true)
			{
				_spriteChange.spriteName = "stop";
			}
			else
			{
				_spriteChange.spriteName = "auto100";
			}
		}

		_spriteChange.MakePixelPerfect();
	}

    /// <summary>
    /// Shows the running state and the count on the auto button. Counts outside 0..9999 are ignored
    /// entirely, including the caption change.
    /// </summary>
    public virtual void setAutoSpinCount(bool start, int num)
    {
		if (num > 9999 || num < 0)
        {
            return;
        }

        SetAutoSpinWord(start);

        UISprite _spriteChange = _btn_auto.transform.Find("Label").GetComponent<UISprite>();

		if(_isAutoNumberLabel == true)
		{
			_label_auto_number.text = num.ToString();

			if(_setAutoNumberPosition == true)
			{
				setAutoFontPosition(_slot_id, num);
			}

			return;
		}

        // Splits the count into decimal digits, lowest first. For example, 250 gives [0, 5, 2]
        // with length 3, and 0 gives a single "auto0".
        List<int> _setting = new List<int>();
        int _tnum = num;
        int _length = 0;
        while (true)
        {
        	//auto number
            _setting.Add(_tnum % 10);
            _tnum = _tnum / 10;
            _length++;
            if (_tnum == 0)
            {
                break;
            }
        }

        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i].SetActive(false);
        }
        for (int i = 0; i < _length; i++)
        {
            _auto_number[i].GetComponent<UISprite>().spriteName = "auto" + _setting[i];
            _auto_number[i].SetActive(true);
        }

        // The older layout gives each digit count its own x positions. Sprite 0, the ones digit,
        // has the largest x, so digits read left to right.
        if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
        { // 相容舊的自動轉數的顯示方式
            for (int i = 0; i < _auto_number.Length; i++)
            {
                _auto_number[i].transform.localScale = Vector3.one;
            }
            int nCount = _auto_number.Length;
            float[] posAdd = new float[nCount];
            switch (_length)
            {
                case 1:
                    setAutoNumPosition(0, 61f);			// x : 61
                    break;
                case 2:
                    setAutoNumPosition(0, 73f);
                    setAutoNumPosition(1, 43f);
                    break;
                // For three digits, x = 91 - 30i gives 91, 61, 31 and 1. Slot 100 uses 73 or 80
                // minus 20i depending on language, and slot 109 uses 80 - 30i. All four sprites
                // are positioned, though only three are visible.
                case 3:
					// 巴西狂歡節 小數點有印出
					float beginNum;
					if(_slot_id == 100)
					{
						if(Localization.language == "Chinese" || Localization.language == "Simplified")
							beginNum = 73;
						else
							beginNum = 80;
						
						for (int i = 0; i < nCount; i++)
						{
							posAdd[i] = beginNum - i * 20;	
						}
					}
					else if(_slot_id == 109)
					{
						for (int i = 0; i < nCount; i++)
						{
							posAdd[i] = 80 - i * 30;
						}
					}
					else
					{
						for (int i = 0; i < nCount; i++)
						{
							posAdd[i] = 91 - i * 30;	
						}
					}

					for(int i=0; i<nCount; i++)
					{
						setAutoNumPosition(i, posAdd[i]);
					}
					
                    break;
                // For four digits the default is x = 91.5 - 26.5i with a horizontal squeeze of
                // 0.88 and a label width of 100. Listed slots keep the widget's own width and move
                // the caption sprite. Some also change the spacing, and slots 92, 101 and 111 keep
                // the digits unsqueezed.
                case 4:
					UIWidget _widget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
					int width = 100;
					float scale = 0.88f;

					for (int i = 0; i < nCount; i++)  // 根據數字顯示的數量進行調整
					{
						posAdd[i] = 91.5f - i * 26.5f;
					}

					// 機台特別調整: 這些機台的width是固定的，且長度大於4
					if( (_slot_id == 82) || (_slot_id == 104))
					{// 波利尼西亞盛會
						width = _widget.width;
						_spriteChange.gameObject.transform.localPosition = new Vector3(-50f, 0f, 0f);
					}
					else if( (71 == _slot_id) || (93 == _slot_id))
					{// 年年有鱼吃红包
						width = _widget.width;
                        if (_slot_id == 93)
                            _spriteChange.gameObject.transform.localPosition = new Vector3(-35f, -9f, 0f);
                        else
						    _spriteChange.gameObject.transform.localPosition = new Vector3(-18f, 0f, 0f);

						for (int i = 0; i < nCount; i++)
							posAdd[i] = 92.5f - i * 22;
					}
					else if( _slot_id == 89)
					{// 魚躍龍門
						width = _widget.width;
						_spriteChange.gameObject.transform.localPosition = new Vector3(-55f, 0f, 0f);
					}
					else if( (_slot_id == 92) || (_slot_id == 101) || (_slot_id == 111))
					{// 冰與火之歌
						scale = 1f;
						width = _widget.width;
						_spriteChange.gameObject.transform.localPosition = new Vector3(-55f, 16.7f, 0f);

						for (int i = 0; i < nCount; i++)
							posAdd[i] = 82f - i * 25;
					}
					else if( _slot_id == 100)
					{// 巴西狂歡節
						width = _widget.width;
						_spriteChange.gameObject.transform.localPosition = new Vector3(-35f, 0f, 0f);	

						for (int i = 0; i < nCount; i++)
							posAdd[i] = 85f - i * 20;
					}

					for(int i=0; i<nCount; i++)
					{
						_auto_number[i].transform.localScale = new Vector3(scale, 1, 1);
						setAutoNumPosition(i, posAdd[i]);
					}
					
					_widget.SetDimensions(width, _widget.height);
					
                    break;
            }
        }
        else
        {
            // The newer layout always squeezes the digits and fixes the label at width 100. The
            // spacing is 26.5 for every digit count, with the rightmost digit placed further right
            // as the count grows.
            for (int i = 0; i < _auto_number.Length; i++)
            {
            	// 縮一點 讓字可以排進框中
                _auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);                
            }

	        UIWidget _widget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
	        _widget.SetDimensions(100, _widget.height);

            switch (_length)
            {
                case 1:
                    setAutoNumPosition(0, 53.5f);
                    break;
                case 2:
                    setAutoNumPosition(0, 65f);
                    setAutoNumPosition(1, 38.5f);
                    break;
                case 3:
                    setAutoNumPosition(0, 80f);	
                    setAutoNumPosition(1, 53.5f);
                    setAutoNumPosition(2, 27f);
                    break;
                case 4:
                    setAutoNumPosition(0, 91.5f);
                    setAutoNumPosition(1, 65f);
                    setAutoNumPosition(2, 38.5f);
                    setAutoNumPosition(3, 12f);
                    break;
            }
        }
    }

	/// <summary>
	/// Places digit sprite index at posX. The shared _tempPos keeps its y between calls, and only
	/// slots 93, 101 and 111 set it here.
	/// </summary>
	protected virtual void setAutoNumPosition(int index, float posX)
	{
		_tempPos.x = posX;

		if(_slot_id == 93)
			_tempPos.y = -9f;

		if(_slot_id == 101 || _slot_id == 111)
			_tempPos.y = 16.7f;

		_auto_number[index].transform.localPosition = _tempPos;
    }

    /// <summary>
    /// Rebuilds the free-spin number container under _object_free_spin on each call. The old one is
    /// destroyed, and the new one gets a per-slot position and digit style. Slot 119 instead writes
    /// the number into its three labels.
    /// </summary>
    public void setFreeSpinNum(int num)
    {
        if (_label_free_spin != null)
        {
            GameObject.Destroy(_label_free_spin);
            _label_free_spin = null;
        }
        _label_free_spin = new GameObject();
        _label_free_spin.transform.parent = _object_free_spin.transform;
        _label_free_spin.transform.localScale = Vector3.one;
        if (_slot_id == 82)
        {//10
            _label_free_spin.transform.localPosition = new Vector3(75.0f, -18f, 0);
            createNumber("freespin_poseidon", num, 5.0f, _label_free_spin);
        }
        else if (_slot_id == 94)
        {//18 穆迪王國
            _label_free_spin.transform.localPosition = new Vector3(16f, 83f, 0);
            createNumber("freespin_luckyXmas", num, 5f, _label_free_spin);
        }
        else if (_slot_id == 101)
        {//牛郎與織女
            _label_free_spin.transform.localPosition = new Vector3(-90f, -511f, 0);
            createNumber("freespin_sanguoheroes", num, 5f, _label_free_spin);
        }
        else if (_slot_id == 111)
        {//拉格納洛克
            _label_free_spin.transform.localPosition = new Vector3(-66.0f, -490f, 0);
            createNumber("freespin_ragnarok", num, 5f, _label_free_spin);
        }
        else if (_slot_id == 102)
        {//26
			_label_free_spin.transform.localPosition = new Vector3(404.0f, 433f, 0);
			createNumber("freespin", num, 5.0f, _label_free_spin);
        }
        else if (_slot_id == 117) 
		{//56 天使之心
			_label_free_spin.transform.localPosition = new Vector3(253.0f, 401f, 0);
			createNumber("freespin_angelheart", num, 5.0f, _label_free_spin);
        }
		else if (_slot_id == 104) 
		{//66 科學之愛
			_label_free_spin.transform.localPosition = new Vector3(235.0f, -207f, 0);
			createNumber("freespin_frankenstein", num, 5.0f, _label_free_spin);
        }
        else if (_slot_id == 119)
        {
			_label_free_count.text = num.ToString();
			_label_free_count2.text = num.ToString();
			_label_count_broad.text = num.ToString();
        }
        else
        {//18 184
            _label_free_spin.transform.localPosition = new Vector3(-30.0f, 290f, 0);
            createNumber("freespin", num, 5.0f, _label_free_spin);
        }
    }

	// TextMeshPro
	public bool UseTMProFreeSpinNumber(int slotID)
	{
		if(slotID == 107)
			return true;

		return false;
	}

    /// <summary>
    /// Parents the given multiplier under the free-spin object at a fixed offset and starts it
    /// hidden. setFreeSpinMulti does nothing until this has run.
    /// </summary>
    public void addFreeSpinMulti(GameObject go)
    {
        _object_free_spin_multiplier = go;
        _object_free_spin_multiplier.transform.parent = _object_free_spin.transform;
        _object_free_spin_multiplier.transform.localScale = Vector3.one;
        _object_free_spin_multiplier.transform.localPosition = new Vector3(100.0f, 290f, 0);
        _object_free_spin_multiplier.SetActive(false);
    }

    /// <summary>
    /// Hides the multiplier for values of 1 or less. Otherwise it shows only the child named after
    /// the value, for example "x3" for 3, and a value with no matching child leaves every child
    /// hidden.
    /// </summary>
    public void setFreeSpinMulti(int multi)
    {
        if (_object_free_spin_multiplier == null)
            return;
        if (multi <= 1)
            _object_free_spin_multiplier.SetActive(false);
        else
        {
            _object_free_spin_multiplier.SetActive(true);
            Transform _child_object = _object_free_spin_multiplier.transform;
            for (int j = 0; j < _child_object.childCount; j++)
            {
                if (_child_object.GetChild(j).name == string.Format("x{0}", multi))
                    _child_object.GetChild(j).gameObject.SetActive(true);
                else
                    _child_object.GetChild(j).gameObject.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// Besides setting up the score multiplier, it points the free-spin title at the given paytable
	/// atlas with a language-specific sprite. The multi-language component is disabled so it does
	/// not replace that sprite.
	/// </summary>
	public void addMedusaScoreMulti(GameObject go, GameObject paytable)
	{
		_object_total_score_multiplier = go;
		_object_total_score_multiplier.transform.parent = _panelGameObj.transform;
		_object_total_score_multiplier.transform.localScale = Vector3.one;
		_object_total_score_multiplier.transform.localPosition = new Vector3(170f, -218f, 0);
		_object_total_score_multiplier.SetActive(false);

		GameObject title = bindGameObject("free_spin_info/Sprite(title)");
		title.GetComponent<UISprite_MultiLang>().enabled = false;
		title.GetComponent<UISprite>().atlas = paytable.GetComponent<UIAtlas>();
		title.GetComponent<UISprite>().spriteName = "freespin_" + GMethod.getLanguageFileNameWithSpecialCase();
	}

    /// <summary>
    /// Reparents the given object as the total-score multiplier under the panel. Slot 89 gets a
    /// smaller scale and another position, and the object starts hidden.
    /// </summary>
    public void addTotalScoreMulti(GameObject go)
    {
        _object_total_score_multiplier = go;
        _object_total_score_multiplier.transform.parent = _panelGameObj.transform;

        if (_slot_id == 89)
        {
            _object_total_score_multiplier.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            _object_total_score_multiplier.transform.localPosition = new Vector3(155f, -210f, 0);
        }
        else
        {
            _object_total_score_multiplier.transform.localScale = Vector3.one;
            _object_total_score_multiplier.transform.localPosition = new Vector3(132f, -218f, 0);
        }
        _object_total_score_multiplier.SetActive(false);
    }

    /// <summary>
    /// Reparents the accumulated-score display under the panel at the same spot as slot 89's
    /// multiplier and starts it hidden.
    /// </summary>
    public void addAccumScore(GameObject go)
    {
        _object_accum_score = go;
        _object_accum_score.transform.parent = _panelGameObj.transform;
        _object_accum_score.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		_object_accum_score.transform.localPosition = new Vector3(155f, -210f, 0);
        _object_accum_score.SetActive(false);
    }

    /// <summary>
    /// Shows the multiplier badge and plays its score. The score starts at fromScore, scrolls to
    /// toScore after 0.6 s over 0.4 s, and the badge hides itself 1.5 s later. A multi of 1 only
    /// sets visibility.
    /// </summary>
    public void showTotalScoreMulti(bool show, double fromScore = 0, double toScore = 0, int multi = 1)
    {
        _object_total_score_multiplier.SetActive(show);
        if (show && multi != 1)
        {
            Transform tf = _object_total_score_multiplier.transform;
            Transform trans;
            // Slot 89's badge has even steps x2 to x10, and other slots have x2 to x4. Each child
            // is expected to exist, and only the one equal to multi stays on.
            if (_slot_id == 89)
            {
                for (int i = 2; i <= 10; i = i + 2)
	            {
	                trans = tf.Find(string.Format("x{0}", i));
	                trans.gameObject.SetActive(multi == i);
	            }
            }else{
	            for (int i = 2; i <= 4; i++)
	            {
	                trans = tf.Find(string.Format("x{0}", i));
	                trans.gameObject.SetActive(multi == i);
	            }
			}
            trans = tf.Find("score");
            cs_scroll_value scoreValue = trans.GetComponent<cs_scroll_value>();
            Sequence seq = new Sequence();
            seq.AppendCallback(delegate()
            {
                scoreValue.InitDisplayCashPointValue((long)fromScore);
            });
            seq.AppendInterval(0.6f);
            seq.AppendCallback(delegate()
            {
                scoreValue.PlayScrollValue(toScore, 0.4f, true, 0);
            });
            seq.AppendInterval(1.5f);
            seq.AppendCallback(delegate()
            {
                showTotalScoreMulti(false, 0, 0, 1);
            });
            seq.Play();
        }

    }
	
	/// <summary>
	/// Scrolls the score from half its value to the full value, then hides the badge. The half is
	/// taken after the cast to long, so a score of 1001 starts at 500.
	/// </summary>
	public void showMedusaScore(bool show, double Score = 0)
	{
        _object_total_score_multiplier.SetActive(show);
        if (show)
        {
            Transform tf = _object_total_score_multiplier.transform;
           	Transform trans = tf.Find("score");
            cs_scroll_value scoreValue = trans.GetComponent<cs_scroll_value>();
            Sequence seq = new Sequence();
            seq.AppendCallback(delegate()
            {
                scoreValue.InitDisplayValue((long)Score / 2);
            });
            seq.AppendInterval(0.5f);
            seq.AppendCallback(delegate()
            {
                scoreValue.PlayScrollValue(Score, 0.6f, true, 0);
            });
            seq.AppendInterval(1.6f);
            seq.AppendCallback(delegate()
            {
                showTotalScoreMulti(false, 0, 0, 1);
            });
            seq.Play();
        }
	}

    /// <summary>
    /// Does nothing once a free-spin multiplier has been added. Otherwise it replays the win_score
    /// tween, shows the matching x badge, and runs the same score scroll. After 1.0 s it calls
    /// itself with show false and the same multi, which hides that badge again.
    /// </summary>
    public void showFreeSpinTotalScoreMulti(bool show, double fromScore = 0, double toScore = 0, int multi = 1)
    {
        if (_object_free_spin_multiplier != null)
            return;

        _object_total_score_multiplier.SetActive(show);
        if (show && multi != 1)
        {
            Transform tf = _object_total_score_multiplier.transform;
            Transform trans = tf.Find("win_score");           

            UITweener tweenPos = trans.GetComponent<UITweener>();
            if(tweenPos != null)
            {
                tweenPos.ResetToBeginning();
                tweenPos.PlayForward();
            }
            
            //multiplier
            trans = tf.Find(string.Format("x{0}", multi));
            if(trans != null)
            {
                trans.gameObject.SetActive(true);
                trans.gameObject.layer = 30;
            }

            trans = tf.Find("score");
            cs_scroll_value scoreValue = trans.GetComponent<cs_scroll_value>();
            Sequence seq = new Sequence();
            seq.AppendCallback(delegate()
            {
                scoreValue.InitDisplayCashPointValue((long)fromScore);
            });
            seq.AppendInterval(0.6f);
            seq.AppendCallback(delegate()
            {
                scoreValue.PlayScrollValue(toScore, 0.4f, true, 0);
            });
            seq.AppendInterval(1.0f);
            seq.AppendCallback(delegate()
            {
                showFreeSpinTotalScoreMulti(false, 0, 0, multi);
            });
            seq.Play();
        }
        else if(show == false && multi != 1)
        {
            Transform tf = _object_total_score_multiplier.transform;
            Transform trans = tf.Find(string.Format("x{0}", multi));
            if(trans != null)
                trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same score scroll as the multiplier badge, on the accumulated-score object. It has no
    /// automatic hide.
    /// </summary>
    public void showAccumScore(bool show, double fromScore = 0, double toScore = 0)
    {
        _object_accum_score.SetActive(show);
        if (show)
        {
            Transform tf = _object_accum_score.transform;
            Transform trans = tf.Find("score");
            cs_scroll_value scoreValue = trans.GetComponent<cs_scroll_value>();
            Sequence seq = new Sequence();
            seq.AppendCallback(delegate()
            {
                scoreValue.InitDisplayCashPointValue((long)fromScore);
            });
            seq.AppendInterval(0.6f);
            seq.AppendCallback(delegate()
            {
                scoreValue.PlayScrollValue(toScore, 0.4f, true, 0);
            });
            seq.Play();
        }
    }

    /// <summary>
    /// The odds sprite is visible only when odds is above zero. When enabling, it grows from zero
    /// scale over 1 s and uses the sprite for double the odds, so odds 3 selects "win_x6".
    /// </summary>
    public void showAccumOdds(bool enble, int odds = 0)
    {
        Transform tf = _object_accum_score.transform;
        Transform trans = tf.Find("odds");
        if (odds > 0)
        {
            trans.gameObject.SetActive(enble);
        }else
        {
            trans.gameObject.SetActive(false);
        }
        if(enble)
        {
            trans.localScale = Vector3.zero;
            HOTween.To(trans, 1.0f, new TweenParms().Prop("localScale", Vector3.one));
            trans.GetComponent<UISprite>().spriteName = string.Format("win_x{0}", (odds * 2).ToString());
        }
    }

	// 幽冥夜宴
	public void showSpookyNightFirstScore(bool show, double fromScore = 0)
	{
		_go_win.SetActive(!show);
		_label_win.enabled = !show;
		_object_total_score_multiplier.SetActive(show);
		Transform tf = _object_total_score_multiplier.transform;
		Transform trans = tf.Find("score");
		trans.transform.localScale = Vector3.one;
		UILabel scoreValue = trans.GetComponent<UILabel>();
		scoreValue.text = GMethod.conversionCashPoint((double)fromScore, needDot: ",");
	}

	// 幽冥夜宴
	public void showSpookyNightScore(bool show, double fromScore = 0, double toScore = 0, int multi = 1)
	{
		//收贏分板子文字
		_go_win.SetActive(!show);
		_label_win.enabled = !show;
		
        _object_total_score_multiplier.SetActive(show);

        if (show && multi != 1)
        {
            Transform tf = _object_total_score_multiplier.transform;
            Transform trans = tf.Find("score");
            cs_scroll_value scoreValue = trans.GetComponent<cs_scroll_value>();
            Sequence seq = new Sequence();
            seq.AppendCallback(delegate()
            {
                scoreValue.InitDisplayCashPointValue((long)fromScore);
            });
            seq.AppendInterval(0.6f);
            seq.AppendCallback(delegate()
            {
                scoreValue.PlayScrollValue(toScore, 0.4f, true, 0);
				changeScale(trans, 2f, 0.4f);
            });
			seq.AppendInterval(0.5f);
			seq.AppendCallback(delegate()
			{
				changeScale(trans, 1f, 0.1f);
			});
			seq.Play();
        }
    }

	// 幽冥夜宴
	private void changeScale(Transform trans, float size, float time)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("localScale", new Vector3(size, size, size));
		HOTween.To(trans, time, tp);
	}

	/// <summary>
	/// Shows or hides spin, then enables each listed button. A listed object with a UIButton is
	/// enabled through its first UIButton, and one without is activated instead. Null entries are
	/// skipped.
	/// </summary>
	public virtual void openSelectButton(bool spin_btn, params GameObject[] btn_buf)
    {
        _btn_spin.SetActive(spin_btn);
        for (int i = 0; i < btn_buf.Length; i++)
        {
			if( btn_buf[i] == null) continue;

			UIButton[] _buttons = btn_buf[i].GetComponents<UIButton>();
			if(_buttons.Length > 0)
			{
				_buttons[0].isEnabled = true;
			}
			else
			{
        		btn_buf[i].SetActive(true);
			}
        }
    }
	
	/// <summary>
	/// Hides spin and disables every other control the same way openSelectButton enables them. Auto
	/// stays untouched unless includeAuto is true. It also clears both drag hints so that no drag
	/// can continue.
	/// </summary>
	public virtual void hideAllButton(bool includeAuto = false)
    {
        _btn_spin.SetActive(false);
		GameObject[] btn_buf = null;
		btn_buf = new GameObject[]
		{
			_btn_auto, 
			_btn_bet,
			_btn_bet_up,
			_btn_bet_down,
 			_btn_gamble, 
			_btn_paytable,
            _left_button_line,
            _right_button_line, 
			_btn_fastSpin
		};

        for (int i = 0; i < btn_buf.Length; i++)
        {
			if( btn_buf[i] == null) continue;
			if(includeAuto == false && btn_buf[i] == _btn_auto) continue;

			UIButton[] _buttons = btn_buf[i].GetComponents<UIButton>();
			if(_buttons.Length > 0)
			{
				_buttons[0].isEnabled = false;
			}
			else
			{
        		btn_buf[i].SetActive(false);
			}
        }
		_dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
		_dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0.0f);
		_dragHintH.SetActive(false);
		_dragHintV.SetActive(false);
    }
	
	/// <summary>
	/// Switches between the full-screen and normal layout. In full mode menu_button_1 moves off
	/// screen, the line buttons and vertical hint grow to 1.206, the auto button's collider and
	/// background grow, and the skip panel's show point changes. Groups are looked up by path on
	/// every call.
	/// </summary>
	public void changeMode(bool isFull)
	{
		GameObject _infoButton = bindGameObject("menu_info");
		GameObject _button1 = bindGameObject("menu_button_1");
		GameObject _button2 = bindGameObject("menu_button_2");
		GameObject _button3 = bindGameObject("menu_button_3");
		
		if(isFull)
		{
			_infoButton.transform.localPosition = new Vector3(10, -115, 0);
			_button1.transform.localPosition = new Vector3(0, -1000, 0);
			_button2.transform.localPosition = new Vector3(295, -25, 0);
			_button3.transform.localPosition = new Vector3(150, -65, 0);
			_left_button_line.transform.localPosition = new Vector3(-532.3f, 1002.5f, _left_button_line.transform.localPosition.z);
            _left_button_line.transform.localScale = new Vector3(1.206f, 1.206f, 1);
            _right_button_line.transform.localPosition = new Vector3(535.5f, 1002.5f, _left_button_line.transform.localPosition.z);
            _right_button_line.transform.localScale = new Vector3(1.206f, 1.206f, 1);
            _dragHintV.transform.localScale = new Vector3(1.206f, 1.206f, 1);

			BoxCollider _tempBC = _btn_auto.GetComponent<BoxCollider>();
			_tempBC.size = new Vector3(321, 71, 1);
			GameObject _backgroundAuto = _btn_auto.transform.Find("Background").gameObject;
			_backgroundAuto.GetComponent<UIWidget>().SetDimensions(321, 71);

			_LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -155, 0));

			if(_slot_id == 82)
            {//10
                _object_free_spin.transform.localPosition = new Vector3(450.0f, -270f, 0);
            }
            else if(_slot_id == 94)
            {//18 穆迪王國
                _object_free_spin.transform.localPosition = new Vector3(170.0f, 0f, 0);
            }
			else if(_slot_id == 101)
			{//牛郎與織女
				_object_free_spin.transform.localPosition = new Vector3(170.0f, 0f, 0);
			}
			else if(_slot_id == 111)
			{//拉格納洛克
				_object_free_spin.transform.localPosition = new Vector3(170.0f, 0f, 0);
			}
            else if(_slot_id == 102)
            {//26 3消
                _object_free_spin.transform.localPosition = new Vector3(170, 0f, 0);
            }
			else if( _slot_id == 117 )	
			{//56 天使之心
				_object_free_spin.transform.localPosition = new Vector3(170f, 0f, 0);
            }
			else if( _slot_id == 104 )	
			{//66 科學之愛
				_object_free_spin.transform.localPosition = new Vector3(170f, 0f, 0);
            }
            else
            {//18 綠野
                _object_free_spin.transform.localPosition = new Vector3(170, 0f, 0);
            }
            // The combo board exists only in match-3 layouts, so it is resized and moved only when
            // the game id is 10.
            if(_game_id == 10)
            {
            	_obj_combo_board.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            	_obj_combo_board.transform.localPosition = new Vector3(190, -60, 0);
            }
			if (_object_total_score_multiplier != null)
			{
				_object_total_score_multiplier.transform.localPosition = new Vector3(140.0f, -325f, 0);
			}
		}
		else
		{
			_infoButton.transform.localPosition = new Vector3(0, 0, 0);
			_button1.transform.localPosition = new Vector3(0, 0, 0);
			_button2.transform.localPosition = new Vector3(0, 0, 0);
			_button3.transform.localPosition = new Vector3(0, 0, 0);
			_left_button_line.transform.localPosition = new Vector3(-605.4f, 56.25f, _left_button_line.transform.localPosition.z);
            _left_button_line.transform.localScale = Vector3.one;
            _right_button_line.transform.localPosition = new Vector3(284.5f, 56.25f, _right_button_line.transform.localPosition.z);
            _right_button_line.transform.localScale = Vector3.one;
            _dragHintV.transform.localScale = Vector3.one;
            
			BoxCollider _tempBC = _btn_auto.GetComponent<BoxCollider>();
			_tempBC.size = new Vector3(242, 112, 0);
			GameObject _backgroundAuto = _btn_auto.transform.Find("Background").gameObject;
			_backgroundAuto.GetComponent<UIWidget>().SetDimensions(242, 112);

			_LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -65, 0));
			
			if(_slot_id == 82)
            {//10
                _object_free_spin.transform.localPosition = new Vector3(165.0f, -165f, 0);
            }
            else if(_slot_id == 94)
            {//18 穆迪王國
                _object_free_spin.transform.localPosition = new Vector3(0f, 0f, 0);
            }
			else if(_slot_id == 101)
			{//牛郎與織女
				_object_free_spin.transform.localPosition = new Vector3(0f, 0f, 0);
			}
			else if(_slot_id == 111)
			{//拉格納洛克
				_object_free_spin.transform.localPosition = new Vector3(0f, 0f, 0);
			}
            else if(_slot_id == 102)
            {//26
                _object_free_spin.transform.localPosition = new Vector3(0, 0f, 0);
            }
			else if( _slot_id == 117 )	
			{//56 天使之心
				_object_free_spin.transform.localPosition = new Vector3(0f, 0f, 0);
            }
			else if( _slot_id == 104 )	
			{//66 科學之愛
				_object_free_spin.transform.localPosition = new Vector3(0f, 0f, 0);
            }
            else
            {//84 179 榮耀騎士
                _object_free_spin.transform.localPosition = new Vector3(0, 0f, 0);
            } 
            if(_game_id == 10)
            {
            	_obj_combo_board.transform.localScale = Vector3.one;
            	_obj_combo_board.transform.localPosition = Vector3.zero;
            }
            if (_object_total_score_multiplier != null)
            {
                _object_total_score_multiplier.transform.localPosition = new Vector3(132.0f, -218f, 0);
            }
		}
	}
	
	/// <summary>
	/// Stores the mode, nudges the button down 5 units over 0.2 s when turning on and up when
	/// turning off, and swaps its caption. It then pushes the mode to the game controller, and
	/// _isFastSpin is passed to every manual spin.
	/// </summary>
	public void SetFastSpin(bool isFastSpin)
	{
		_isFastSpin = isFastSpin;
		GameObject _btn = _btn_fastSpin;
		Vector3 _lp = _btn.transform.localPosition;
		TweenPosition.Begin(_btn.gameObject, 0.2f, isFastSpin ? new Vector3(_lp.x, _lp.y - 5, _lp.z) : new Vector3(_lp.x, _lp.y +5, _lp.z));

		UISprite temp = _btn.transform.Find("Label").GetComponent<UISprite>();
		UILocalize localize = _btn.transform.Find("Label").GetComponent<UILocalize>();

		if(_changeSprite)
		{
			string tempName = isFastSpin ? "fastspin_off" : "fastspin_on";
			if(Localization.language != "Chinese" && Localization.language != "Simplified")
			{
				tempName += "_us" ;
			}
			temp.spriteName = tempName;
			if(_isUseOverTwoLanguage == true && localize != null)
			{
				localize.key = isFastSpin ? "106504" : "106503";
				localize.enabled = false;
				localize.enabled = true;
			}
			temp.MakePixelPerfect();
		}
		else
		{
			temp.spriteName = isFastSpin ? "FASTSPIN_off" : "FASTSPIN_on";
		}

		if(GameConfig.DEBUG == true)
			Debug.Log("_btn_fastSpin = " + _isFastSpin);

		if(_game_control != null)
			_game_control.isFastSpin = _isFastSpin;
	}

	/// <summary>
	/// Runs once per player. Skip index 8 marks the first-use hint as done, and the server receives
	/// action value 7 with 1.
	/// </summary>
	public virtual void ShowFirstAutoSkipHinetComplete()
	{
		if(_game_control.isAutoSpinSkip[8] == false)
		{
			_game_control.isAutoSpinSkip[8] = true;
			_object_first_auto_skip.SetActive(false);
			cs_net_sender.getInstance.sendClientAction(cs_proto.Action.SKIP_SPEED_OPTION, 7, 1);

		}		
	}

	/// <summary>
	/// Maps each button's flag to its skip slots: 4 flips index 1, 5 flips index 4, and 6 flips
	/// indices 6, 7 and 5 to the same value. The tick shows the new state, and the server receives
	/// the flag with 1 for on or 0 for off.
	/// </summary>
	protected virtual void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
	{
		GameObject go_tick = gObj.transform.Find("sprite_tick").gameObject;
		bool nowActive = false;

		switch(defExFlag)
		{
			case 4: // 大獎獲得
				nowActive = _game_control.isAutoSpinSkip[1];
               _game_control.isAutoSpinSkip[1] = !nowActive;
			   break;
			case 6: // 紅利小遊戲
				nowActive = _game_control.isAutoSpinSkip[6];
               _game_control.isAutoSpinSkip[6] = !nowActive;
               _game_control.isAutoSpinSkip[7] = !nowActive;
               _game_control.isAutoSpinSkip[5] = !nowActive;
			   break;
			case 5: // 免費遊戲
				nowActive = _game_control.isAutoSpinSkip[4];
               _game_control.isAutoSpinSkip[4] = !nowActive;
			   break;
		}

		go_tick.SetActive(!nowActive);
		cs_net_sender.getInstance.sendClientAction(cs_proto.Action.SKIP_SPEED_OPTION, (int)defExFlag, !nowActive? 1 : 0);
	}

	/// <summary>
	/// Increments the step without a bound here. setComboNum ignores values above 5, and the
	/// counter is then left past 5.
	/// </summary>
	private void addComboNum()
	{
		_combo_num++;
		setComboNum(_combo_num);
	}

	/// <summary>
	/// Accepts 0..5. It hides all five sprites and resets sprites 2x to 5x to scales 1.2, 1.4, 1.6
	/// and 1.8, then shows sprite num-1. From 2x up the word pulses and the number eases from its
	/// enlarged scale back to 1 over 0.75 s. Slots 89, 102 and 117 never reach the sprites.
	/// </summary>
	private void setComboNum(int num)
	{
		if(_slot_id == 89 || _slot_id == 102 || _slot_id == 117)
			return;

        if (num > 5 || num < 0) return;
        _combo_num = num;
        for (int i = 0; i < _obj_combo_numbers.Length; i++)
        {
            _obj_combo_numbers[i].SetActive(false);
            if (i > 0) //放大
            {
                float _scale = 1 + 0.2f * i;//最小1, 每+1增加0.2
                _obj_combo_numbers[i].transform.localScale = new Vector3(_scale, _scale, _scale);
            }
        }
        if (num > 0)
        {
            _obj_combo_numbers[num-1].SetActive(true);
            if (num > 1) // 第一塊不動畫
            {
                _obj_combo_word.GetComponent<TweenScale>().ResetToBeginning();
                _obj_combo_word.GetComponent<TweenScale>().PlayForward();
				TweenParms tp = new TweenParms();
				tp.Prop("localScale", Vector3.one);
				tp.Ease(EaseType.EaseInOutBack);
				HOTween.To(_obj_combo_numbers[num-1].transform, 0.75f, tp);
            }
        }
    }

	/// <summary>
	/// Slots that read grand and minor jackpot labels from menu_info in V_Create.
	/// </summary>
	private bool HasNGUIMachineJP(int slot_id)
	{
		switch(slot_id)
		{
			case 90: return true; //財神到
			case 91: return true; //甜蜜蜜
			case 100: return true; //巴西狂歡節
			case 102: return true; //西遊記(3消)
			case 106: return true; //花开富贵
			case 117: return true; //天使之心
			default: return false;
		}
	}

	/// <summary>
	/// Type 0 selects the blue sprites and type 1 the orange ones for the three background sprites
	/// bound for slots 92, 101 and 111.
	/// </summary>
	public void changeFreeSpinBG(int type)
	{
		string temp = string.Empty;
		switch(type)
		{
			case 0:
				temp = "blue";
				break;
			case 1:
				temp = "orange";
				break;
		}

		_sprite_bg_1.spriteName = "fraction_" + temp;
		_sprite_bg_2.spriteName = "btnBG_" + temp;
		_sprite_bg_3.spriteName = "btnBG_" + temp;
	}
	
	/// <summary>
	/// The cross object is bound only for slots 92, 101 and 111 and starts hidden.
	/// </summary>
	public void freespinCross(bool show)
	{
		_go_freespin_cross.SetActive(show);
	}
	
	//13牛郎與織女 老虎機
	public void changeFreeSpinBgForSanguoheroes(int type)
	{
		string temp = string.Empty;

		switch(type)
		{
			case 0:
				temp = "blue";
				break;
			case 1:
				temp = "orange";
				break;
		}

		_sprite_bg_1.spriteName = "fraction_" + temp;
		_sprite_bg_2.spriteName = "btnBG_" + temp;
		_sprite_bg_3.spriteName = "btnBG_" + temp;

		GameObject _infoButton = bindGameObject("menu_info");
		GameObject _button1 = bindGameObject("menu_button_1");
		GameObject _button2 = bindGameObject("menu_button_2");
		GameObject _button3 = bindGameObject("menu_freespin_info");

		_object_total_score_multiplier = bindGameObject("winScoreMultiplier");

		if(type == 0)
		{
			_object_total_score_multiplier.transform.localPosition = new Vector3(153, -245, 0);
			_button3.transform.localPosition = new Vector3(0, -1000, 0);
			_infoButton.transform.localPosition = Vector3.zero;
			_button1.transform.localPosition = Vector3.zero;
			_button2.transform.localPosition = Vector3.zero;
		}
		else
		{
			_object_total_score_multiplier.transform.localPosition = new Vector3(153, -1000, 0);
			_infoButton.transform.localPosition = new Vector3(0, 1000, 0);
			_button3.transform.localPosition = Vector3.zero;
			_button1.transform.localPosition = new Vector3(0, -1000, 0);
			_button2.transform.localPosition = new Vector3(0, -1000, 0);
		}
	}

	// 上面文字
	public void setTotalWinInFreeSpin(double num, double add)
	{
		if(add != 0)
		{
			string prefabPath = "_prefab/jump_label";
			GameObject prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
			if(prefab == null)
				Debug.LogError(string.Format("missing prefab: {0}", prefabPath));

			GameObject newObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
			Transform parent = _go_totalwin.transform.parent.Find("anim_obj");
			newObj.transform.parent = parent;
			newObj.transform.localScale = prefab.transform.localScale;
			newObj.transform.localPosition = prefab.transform.localPosition;
			newObj.transform.localRotation = prefab.transform.localRotation;

			UILabel label = newObj.transform.Find("Label").GetComponent<UILabel>();
			label.color = Color.yellow;
			label.text = "+ " + add;
		}

		if(num != 0)
		{
        	_go_totalwin.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
		}
		else
		{
			_go_totalwin.GetComponent<UILabel>().text = "0";
		}
	}

	/// <summary>
	/// Free spin is judged only by whether the free-spin object is active. The entry and exit
	/// notifications set it active and inactive.
	/// </summary>
	public bool checkInFreeSpin()
	{
		bool inFreeSpin = false;

		if(_object_free_spin.activeSelf == true)
			inFreeSpin = true;

		return inFreeSpin;
	}

	/// <summary>
	/// Empty hook called when free spin ends for the local seat, for subclasses to override.
	/// </summary>
	protected virtual void doAtFreespinEnd(){}

	/// <summary>
	/// Elevates the above topbar.
	/// 使物件能浮動在上方的topbar之上
	/// call by : Open
	/// 介面使用nguipanel，front為0
	/// 當nguiorder < 0 將會沒有效果
	/// </summary>
	/// <param name="obj">Object.</param>
	protected void ElevateAboveTopbar(GameObject obj)
    {
		UIPanel _panel = obj.AddComponent<UIPanel>();
		if (_panel != null)
		{
			obj.layer = 30;
			// The depth is set to the negative of TOP_BAR - 1, and every child panel's depth is
			// shifted by that same amount. The list from GetComponentsInChildren includes the new
			// panel itself, which the same shift brings to that depth.
			int offset = -(int)(DefNguiOrder.TOP_BAR - 1);
			UIPanel[] _childPanel = _panel.GetComponentsInChildren<UIPanel>(true);
			foreach (var child in _childPanel)
			{
				child.depth += offset;
			}
		}
		else
		{
			Debug.LogError("[ElevateAboveTopbar] AddComponent failed");
		}
    }

	/// <summary>
	/// Sets the press.按鈕壓下去會有反應
	/// </summary>
	/// <param name="btn">Button.</param>
	/// <param name="isPress">If set to <c>true</c> is press.</param>
	protected void SetPress (GameObject btn, bool isPress)
	{
		if(IsNeedChangeBtnBg(_slot_id) == false)
			return;

		UIButton[] _buttons = btn.GetComponents<UIButton>();
		if(_buttons.Length > 0)
		{
			for(int i = 0; i < _buttons.Length; i++)
			{
				UIButton _button = _buttons[i];
				if(_button == null)
					return;

				GameObject _tweenTarget = _button.tweenTarget;
				if(_tweenTarget == null)
					return;
				
				if(_tweenTarget.name.Equals("Background"))
				{
					UISprite _sprite = _tweenTarget.GetComponent<UISprite>();
					string _name = _sprite.spriteName;
					string _useName = _name.Split('_')[1];
					if(isPress)//按下去
					{
						_useName = "click_" + _useName;
					}
					else
					{
						_useName = "button_" + _useName;
					}
					if(GameConfig.DEBUG == true)
						Debug.Log(_name + " / " + _useName);
					_sprite.spriteName = _useName;
				}
				if(_tweenTarget.name.Equals("Label"))
				{
					UISprite _sprite = _tweenTarget.GetComponent<UISprite>();
					string _name = _sprite.spriteName;
					string _useName = _name.Split('_')[1];
					if(isPress)//按下去
					{
						_useName = "click_" + _useName;
					}
					else
					{
						_useName = "button_" + _useName;
					}					
					if(Localization.language != "Chinese" && Localization.language != "Simplified")
					{
						_useName += "_us";
					}
					if(GameConfig.DEBUG == true)
						Debug.Log(_name + " / " + _useName);
					_sprite.spriteName = _useName;
				}
			}
		}
	}

	/// <summary>
	/// Only slot 104 swaps button sprites on press.
	/// </summary>
	private bool IsNeedChangeBtnBg(int slotID)
	{
		bool _isNeed = false;

		switch(slotID)
		{
			case 104:
			{
				_isNeed = true;
				break;
			}
		}

		return _isNeed;
	}

	/// <summary>
	/// Passes new hide and show positions to the skip panel controller when one is bound.
	/// </summary>
	public void SetAutoSkipObjPosition(Vector3 HidePosition, Vector3 ShowPosition)
	{
		if(_LPC != null)
			_LPC.SetMovePosition(HidePosition, ShowPosition);
	}

	/// <summary>
	/// Slot 119 only. It shifts the caption and the number further apart as the count gets wider:
	/// above 999 they go to -70 and 48, above 99 to -55 and 50, and below that to -50 and 50.
	/// </summary>
	private void setAutoFontPosition(int slotID, int num)
	{
		// 法老王黃金
		if(slotID == 119)
		{
		    Transform label = _btn_auto.transform.Find("Label").GetComponent<Transform>();
		    Transform label_auto_number = _label_auto_number.GetComponent<Transform>();

			if(num > 999)
			{
                label.localPosition = new Vector3(-70f, label.localPosition.y, label.localPosition.z);
				label_auto_number.localPosition = new Vector3(48f, label_auto_number.localPosition.y, label_auto_number.localPosition.z);
			}
            else if(num > 99)
            {
                label.localPosition = new Vector3(-55f, label.localPosition.y, label.localPosition.z);
				label_auto_number.localPosition = new Vector3(50f, label_auto_number.localPosition.y, label_auto_number.localPosition.z);
            }
            else if(num > 9)
            {
                label.localPosition = new Vector3(-50f, label.localPosition.y, label.localPosition.z);
				label_auto_number.localPosition = new Vector3(50f, label_auto_number.localPosition.y, label_auto_number.localPosition.z);
            }
            else
            {
                label.localPosition = new Vector3(-50f, label.localPosition.y, label.localPosition.z);
				label_auto_number.localPosition = new Vector3(50f, label_auto_number.localPosition.y, label_auto_number.localPosition.z);
            }
		}
	}

	/// <summary>
	/// Slot 119 only. It hides both free-spin boards, then kind 1 shows the first and kind 2 the
	/// second. Any other kind leaves both hidden.
	/// </summary>
	public void showFreeSpinBoard(int slotID, int kind)
	{
		// 法老王黃金
		if(slotID == 119)
		{
			_object_free_spin1.SetActive(false);
			_object_free_spin2.SetActive(false);

			if(kind == 1)
				_object_free_spin1.SetActive(true);
			else if(kind == 2)
				_object_free_spin2.SetActive(true);
		}
	}

	/// <summary>
	/// When shown, a positive amount scrolls over 2 s and anything else shows zero with the label
	/// off. Hiding resets the collection readout and passes the amount to setWinNum.
	/// </summary>
	public void showCollectionEnd(bool show, double money)
	{
		if(show)
		{
			if(money > 0)
			{
				_label_collection.enabled = true;
				_scroll_collection.PlayScrollValue(money, 2);
			}
			else
			{
				_label_collection.enabled = false;
            	_scroll_collection.InitDisplayValue(0);
			}
            _object_collection.SetActive(true);

		}
		else
        {
            _object_collection.SetActive(false);
			_label_collection.enabled = false;
            _scroll_collection.InitDisplayValue(0);
			setWinNum(money);
		}
	}

	/// <summary>
	/// While board 1 is inactive, turns the shared count board into its free-spin form: text, plate
	/// 1, scale tween stopped and scale reset. The board's visibility is then set to show.
	/// </summary>
	public void showFreeSpinOtherBorad(int slotID, bool show)
	{
		// 法老王黃金
		if(slotID == 119)
		{
			if(_object_free_spin1.activeSelf == false)
			{
				_collection_text.SetActive(false);
				_freespin_text.SetActive(true);
				_sp_freespin_count_broad.spriteName = "luckybuddha_counter_plate_1";
				_label_count_broad.gameObject.GetComponent<TweenScale>().enabled = false;
				_label_count_broad.gameObject.transform.localScale = Vector3.one;
				_freespin_count_broad.SetActive(show);
			}
		}
	}

	/// <summary>
	/// The counterpart for collection mode. It runs while board 2 is inactive and uses the
	/// collection text and plate 2.
	/// </summary>
	public void showCollectionOtherBorad(int slotID, bool show)
	{
		// 法老王黃金
		if(slotID == 119)
		{
			if(_object_free_spin2.activeSelf == false)
			{
				_freespin_text.SetActive(false);
				_collection_text.SetActive(true);
				_sp_freespin_count_broad.spriteName = "luckybuddha_counter_plate_2";
				_label_count_broad.gameObject.GetComponent<TweenScale>().enabled = false;
				_label_count_broad.gameObject.transform.localScale = Vector3.one;
				_freespin_count_broad.SetActive(show);
			}
		}
	}

	/// <summary>
	/// Slot 119 only. It hides all four lock sprites, then shows the mix for kinds 1 to 6 and moves
	/// the shown ones to fixed heights, for example kind 2 shows grand unlocked at 205 with major
	/// locked at 136. Other kinds leave all four hidden.
	/// </summary>
	public void showJPUnlock(int slotID, int kind)
	{
		// 法老王黃金
		if(slotID == 119)
		{
			_sp_major_unlock.SetActive(false);
			_sp_major_lock.SetActive(false);
			_sp_grand_unlock.SetActive(false);
			_sp_grand_lock.SetActive(false);

			if(kind == 1)
			{
				_sp_major_unlock.transform.localPosition = new Vector3(_sp_major_unlock.transform.localPosition.x, 205f, _sp_major_unlock.transform.localPosition.z);
				_sp_grand_unlock.transform.localPosition = new Vector3(_sp_major_unlock.transform.localPosition.x, 205f, _sp_grand_unlock.transform.localPosition.z);
				_sp_grand_unlock.SetActive(true);
			}
			else if(kind == 2)
			{
				_sp_grand_unlock.transform.localPosition = new Vector3(_sp_grand_unlock.transform.localPosition.x, 205f, _sp_grand_unlock.transform.localPosition.z);
				_sp_major_lock.transform.localPosition = new Vector3(_sp_grand_unlock.transform.localPosition.x, 136f, _sp_major_lock.transform.localPosition.z);
				_sp_grand_unlock.SetActive(true);
				_sp_major_lock.SetActive(true);
			}
			else if(kind == 3)
			{
				_sp_major_unlock.transform.localPosition = new Vector3(_sp_major_unlock.transform.localPosition.x, 205f, _sp_major_unlock.transform.localPosition.z);
				_sp_grand_lock.transform.localPosition = new Vector3(_sp_major_unlock.transform.localPosition.x, 129f, _sp_grand_lock.transform.localPosition.z);
				_sp_major_unlock.SetActive(true);
				_sp_grand_lock.SetActive(true);
			}
			else if(kind == 4)
			{
				_sp_grand_lock.transform.localPosition = new Vector3(_sp_grand_lock.transform.localPosition.x, 195f, _sp_grand_lock.transform.localPosition.z);
				_sp_major_lock.transform.localPosition = new Vector3(_sp_grand_lock.transform.localPosition.x, 195f, _sp_major_lock.transform.localPosition.z);
				_sp_major_lock.SetActive(true);
			}
			else if(kind == 5)
			{
				_sp_grand_lock.transform.localPosition = new Vector3(_sp_grand_lock.transform.localPosition.x, 195f, _sp_grand_lock.transform.localPosition.z);
				_sp_grand_lock.SetActive(true);
			}
			else if(kind == 6)
			{
				_sp_major_unlock.transform.localPosition = new Vector3(_sp_major_unlock.transform.localPosition.x, 205f, _sp_major_unlock.transform.localPosition.z);
				_sp_major_unlock.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Slot 119 only. It shows or hides all four lock sprites together, and V_Create calls it with
	/// false to start them hidden.
	/// </summary>
	public void showJPUnlockBorad(int slotID, bool show)
	{
		// 法老王黃金
		if(slotID == 119)
		{
			_sp_major_unlock.SetActive(show);
			_sp_major_lock.SetActive(show);
			_sp_grand_unlock.SetActive(show);
			_sp_grand_lock.SetActive(show);
		}
	}

	/// <summary>
	/// Slot 119 only. It reads the current count from the first board's label, which must hold a
	/// whole number. Type 2 adds 3 to the first board, for example 7 becomes 10, and type 1 sets
	/// the second board to 3. Either one plays the scale tween.
	/// </summary>
	public void showFreeSpinAnimation(int slotID, int type)
	{
		// 法老王黃金
		if(slotID == 119)
		{
			int count = int.Parse(_label_free_count.text);
			
			if(type == 2)
			{
				_label_free_count.text = (count + 3).ToString();
        		_label_free_count.gameObject.GetComponent<TweenScale>().PlayForward();
			}
			else if(type == 1)
			{
				_label_free_count2.text = "3";
        		_label_free_count2.gameObject.GetComponent<TweenScale>().PlayForward();
			}

			// The shared count board repeats the new value only while it is active. For type 1 it
			// does so only when it is in collection form.
			if(_freespin_count_broad.activeSelf == true)
			{
				if(type == 2)
				{
					_label_count_broad.text = (count + 3).ToString();
					_label_count_broad.gameObject.GetComponent<TweenScale>().PlayForward();
				}
				else if(type == 1 && _collection_text.activeSelf == true)
				{
					_label_count_broad.text = "3";
					_label_count_broad.gameObject.GetComponent<TweenScale>().PlayForward();
				}
			}
		}
	}
}
