/*
 * Drives a slot machine with a main reel grid and a separate six-cell upper strip. initPlate
 * builds both grids, and runSlot decodes a server result into target frames for every cell: the
 * first fifteen symbols go to the main reels, and strip symbols are unpacked from packed bytes in
 * ShowDataA. runSlot also records per-column scatter hits and the strip icon above each column,
 * then starts one coroutine per grid. When the reels stop, afterStop runs playChangeWilds, which
 * rewrites main cells according to gun icons 108, 109 and 110 and then hands over to the base
 * class. _is_change records whether the board currently uses the free-game layout, and
 * spinPlatePlaneS toggles it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_slot_manager_sanguoheroes : cs_slot_manager
{

	/**
	* 特殊轉軸圖標的起始位置
	*/
	private const int special_start_index = 13;
	/**
	* 一般圖案的數量
	*/
	private const int base_icon_count = 15;
	/**
	* 特別圖案的數量
	*/
	private const int up_icon_count = 5;
	/**
	* Scatter圖案的索引
	*/
	private const int special_icon_index = 2;
	/**
	* Wild圖案的索引
	*/
	private const int wild_icon_index = 1;

	/// <summary>
	/// The three-digit gun values are what _changeWilds holds after findSpookyNightPlateIcon maps
	/// strip frames 22, 23 and 24 to 108, 109 and 110. The *_index constants are those strip frame
	/// numbers.
	/// </summary>
	private const int gun_108 = 108;
    private const int gun_108_indx = 22;
	private const int gun_109 = 109;
	private const int gun_109_index = 23;
	private const int gun_110 = 110;
	private const int gun_110_index = 24;
	
	/// <summary>
	/// Cell count of the upper strip, _widthS * _heightS. It is filled in initPlate, and
	/// _slot_plate_2 is indexed by the six ids in _plate_id_2.
	/// </summary>
	private int MAX_PLATE_2;
	private GameObject[] _slot_plate_2 = null;
	private int[] _plate_id_2 = null;
	
	/// <summary>
	/// Upper-strip reel bounds derived in initPlate from the OP_XS/OFF_XS layout values.
	/// </summary>
	public float FINAL_X;
	public float READY_X;
	
	/// <summary>
	/// Upper-strip origin and spacing, plus its grid size below. These are public so they can be
	/// set outside this class, and the -1 defaults are kept unless something assigns them before
	/// initPlate.
	/// </summary>
	public float OP_XS = -1.0f;
	public float OP_YS = -1.0f;
	public float OFF_XS = -1.0f;
	public float OFF_YS = -1.0f;
	
	public int _widthS = -1;
	public int _heightS = -1;
	
	/// <summary>
	/// True while the board shows the free-game layout. runSlot reads it before spinPlatePlaneS
	/// flips it, so the checks in runSlot always see the state of the previous spin.
	/// </summary>
	private bool _is_change = false;
	/// <summary>
	/// Set in initPlate when a strip cell starts on a gun frame. The first non-free spin then turns
	/// it into _is_change = true, so the layout is switched back.
	/// </summary>
	private bool _is_check_change = false;
	
	/// <summary>
	/// Set in initPlate when checkFreeSpin reports an ongoing free spin. Start and the initial
	/// strip frames use it to show the free-game layout right away.
	/// </summary>
	private bool _is_change_up = false;

	private cs_slot_prize_manager_sanguoheroes prizeMgr;
	private ParticleSystem[] _lightEffects = new ParticleSystem[5];
	/// <summary>
	/// Per column, the main-grid index of a scatter (symbol 2) found in that column, or -1 when
	/// there is none. runSlot resets it on every call.
	/// </summary>
	private int[] _lightShows = new int[5] { -1, -1, -1, -1, -1 };
	/// <summary>
	/// Local positions of the upper-strip cells in creation order. Effects look them up by plateID,
	/// so for example _prize_position_s[5 - column] sits above a main column.
	/// </summary>
	public List<Vector3> _prize_position_s = new List<Vector3>();
	
	/// <summary>
	/// Per main column, the strip icon number returned by findSpookyNightPlateIcon when that column
	/// holds a scatter. Otherwise it is 0.
	/// </summary>
	private int[] _changeWilds = new int[5];
	/// <summary>
	/// Per column, the multiplier from setOddsData for the strip icon above a scatter. It is summed
	/// in showFirstMultipleCoin and showMultipleCoin.
	/// </summary>
	private int[] _odds = new int[5];

	private cs_slot_plate[] _scrpit_plate;
	/// <summary>
	/// Index into ShowType/ShowDataA/ShowDataB of the last entry whose ShowType is not 11, or 0 if
	/// every entry is 11.
	/// </summary>
	private int is_UpAndDown_index;
	/// <summary>
	/// Batch size and batch counter for gun 109. Each 109 column converts the next
	/// show_gun_109_count cells of list_wilds, and step_109 advances by one batch per call.
	/// </summary>
	private int show_gun_109_count;
	private int step_109;
	/// <summary>
	/// Both flags must be true, one set by Start and one by initPlate, before runSlot does
	/// anything.
	/// </summary>
	private bool IsPrePareStart;
	private bool IsPrePareInitPlate;

	/// <summary>
	/// Wait before each gun's conversion, indexed by how many guns have already fired this spin.
	/// 0.2 s of it is spent before the gun sound.
	/// </summary>
	private float[] delay_wilds_time = new float[5] { 1f, 1f, 1f, 1f, 1f };
	/// <summary>
	/// Main-grid indices, shuffled, that gun 109 converts in batches.
	/// </summary>
	private List<int> list_wilds = new List<int>();
	/// <summary>
	/// Main-grid indices of whole columns whose three source symbols are all 1. Each such column is
	/// added once, as its three cells together.
	/// </summary>
	private List<int> list_other_wild = new List<int>();
	/// <summary>
	/// Expected main frames (source symbol minus 1) and strip frames for the current result.
	/// checkIconData uses them to correct cells after the gun effects.
	/// </summary>
	private List<int> list_result_data = new List<int>();
	private List<int> list_result_up_data = new List<int>();

	/// <summary>
	/// Original local positions of the news, tournament and sidebar panels, captured in Start. The
	/// set*Position methods restore them.
	/// </summary>
	private Vector3 news_org_pos = Vector3.zero;
	private Vector3 tournament_org_pos = Vector3.zero;
	private Vector3 sidebar_org_pos = Vector3.zero;

	/// <summary>
	/// Six strip frames decoded from a ShowType 11 entry, with slot 5 copying slot 4. Nonzero slot
	/// 0 means such an entry was received.
	/// </summary>
	private int[] last_freespin_upData = new int[6];
	
	//小朋友跨頁開火設定 
	private List<int> _boyCorssOver = new List<int>();
	/// <summary>
	/// Animation step counters. runSlot resets them through initSlotState, and boyCorssOver sets
	/// the total to the number of gun entries.
	/// </summary>
	private int _boyAniStep = 0;
	private int _totalAniStep = 0;
	public int boyAniStep {
		get {return _boyAniStep;}
		set {_boyAniStep = value;}
	}
	public int totalAniStep {
		get {return _totalAniStep;}
		set {_totalAniStep = value;}
	}

	/// <summary>
	/// Clears wild lists and captures panel positions. If initPlate already flagged a running free
	/// spin for the local player, it switches straight to the free-game layout. It arms runSlot by
	/// setting IsPrePareStart.
	/// </summary>
	void Start ()
	{		
		
		
		list_wilds.Clear();
		list_other_wild.Clear();
		
		_is_change = false;
		_boyAniStep = 0;
		_totalAniStep= 0;

		// These positions are taken before any layout shift, so setNewsPosition(0) and the others
		// return panels to where they started.
		news_org_pos = cs_slot_main.getInstance.getNguiNews.UIObj.transform.localPosition;
		if(cs_slot_main.getInstance.getNguiTournamentInGame != null)
		{
			tournament_org_pos = cs_slot_main.getInstance.getNguiTournamentInGame.panelGameObj.transform.localPosition;
		}				
		sidebar_org_pos = cs_slot_main.getInstance.getNguiSideBar.panelGameObj.transform.localPosition;
		
		// _is_change_up is only set in initPlate, so this branch depends on initPlate having run
		// before Start.
		if(isPlayer() && _is_change_up)
		{
			resetPosition(1);
			cs_slot_main.getInstance.changeSanguoHerosBG(1);
			setFreeGameStateForSPlate(1);
			setNewsPosition(1);
		}
		
		_stop_conut = 0;
		IsPrePareStart = true;
	}

	/// <summary>
	/// Builds the main grid and the upper strip from one template object. It seeds their frames
	/// from start_frame and fills both prize position lists. Main cells are laid out column by
	/// column, and the cell at grid slot i * _height + j receives id _plate_id[that slot], so
	/// arrays indexed by id follow the result order rather than the layout order.
	/// </summary>
	public override void initPlate (GameObject obj,int[] start_frame)
	{
		// The cast result is reused by runSlot and playChangeWilds for the game-specific
		// animations.
		prizeMgr = getCsSlotPrizeManager() as cs_slot_prize_manager_sanguoheroes;
		int len = start_frame.Length;
		
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		
		_slot_id = cs_xml_data.getInstance.getSlotID(bet_id);

		// MAX_PLATE must equal the 20 entries of _plate_id below, or the id lookups run past the
		// array.
		MAX_PLATE = _width*_height;
		
		_slot_plate = new GameObject[MAX_PLATE];
		_scrpit_plate = new cs_slot_plate[MAX_PLATE];
			// Each group of four is one column: an id of 15 or more for an extra cell, then three
			// result ids. Ids 0 to 14 match result order, three per column.
			_plate_id = new int[]{
			15,       0,1,2,        16,       3, 4,5,       
			17,       6, 7, 8,      18,       9,10,11,      
			19,       12,special_start_index,14
		};
		
		//設定轉軸盤面
		FINAL_X = OP_XS + OFF_XS * _widthS;
		// READY_X is the strip origin, and FINAL_X lies _widthS spacings further along.
		READY_X = OP_XS;
		
		for (int i = 0; i < _width; i++)
		{
			for (int j = 0; j < _height; j++)
			{
				//FINAL部份
				float op_x = OP_X + OFF_X * i;
				float op_y = OP_Y + OFF_Y * j;
								
				GameObject machine = Instantiate(obj) as GameObject;
				
				machine.AddComponent<cs_slot_plate>();
				machine.transform.parent = this.gameObject.transform;
				machine.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				machine.transform.localPosition = new Vector3(op_x, op_y, 0);
				
				// The name and both arrays use the id, not the loop position, so _slot_plate[k] is
				// result cell k.
				machine.transform.name = "plate_" + _plate_id[i * _height + j];
				machine.GetComponent<cs_slot_plate>().addCycleNum(i);
				
				_scrpit_plate[_plate_id[i * _height + j]] = machine.GetComponent<cs_slot_plate>();
				_slot_plate[_plate_id[i * _height + j]] = machine;
			
				IconSprite sprite = machine.GetComponent<IconSprite>();
				// Result cells show start_frame[id] - 1, matching the later _final_plate = symbol
				// - 1. Ids 15 and above get a random symbol because the server sends none for
				// them.
				if (_plate_id[i * _height + j] < 15)
				{
					//設定盤面圖示
					sprite.SetFrame(start_frame[_plate_id[i * _height + j]] - 1);
				}
				else
				{
					int plat_index = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
					sprite.SetFrame(plat_index);
				}

				// Only the fifteen result cells get a prize position, in layout order.
				if(_plate_id[i * _height + j] < base_icon_count)
				{
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(op_x, op_y, 0));
				}
				
				
			}
		}
		
		
		
		// Records an ongoing free spin before the strip is built, since strip frames and Start
		// both read it.
		if(cs_slot_main.getInstance.checkFreeSpin()) _is_change_up = true;
		

		// Strip cells get plateID i, their column index. Later code pairs a strip cell with main
		// column c through plateID = 5 - c.
		MAX_PLATE_2 = _widthS*_heightS;
		
		_slot_plate_2 = new GameObject[MAX_PLATE_2];
		_plate_id_2 = new int[]{   
			0,1,2,3,4,5
		};


		for(int i = 0; i < _widthS; i++)
		{
			for(int j = 0; j < _heightS; j++)
			{
				//FINAL部份
				float op_x = OP_XS + OFF_XS * i;
				float op_y = OP_YS + OFF_YS * j;
				
				GameObject machine = Instantiate(obj) as GameObject;
				
				machine.AddComponent<cs_slot_plate_sanguoheroes>();
				machine.transform.parent = this.gameObject.transform;
				
				if(isPlayer()){
					machine.transform.localScale = Vector3.one;
				}
				else{
					machine.transform.localScale = Vector3.one;
				}
				
				// z = -10 places the strip in front of the main reels. Column 0 is then squashed
				// to a fifth of its width in x.
				machine.transform.localPosition = new Vector3(op_x, op_y, -10f);
				
				if(i == 0)
				{
					machine.transform.localScale = new Vector3(0.2f, 1f,1f);
				}
				
				machine.transform.name = "super_plate_" + _plate_id_2[i * _heightS + j];
				machine.GetComponent<cs_slot_plate_sanguoheroes>().addCycleNum(1);
				machine.GetComponent<cs_slot_plate_sanguoheroes>().plateID = i;
				machine.GetComponent<cs_slot_plate_sanguoheroes>().initSpriteRenderer();

				_slot_plate_2[_plate_id_2[i * _heightS + j]] = machine;
				
				IconSprite sprite = machine.GetComponent<IconSprite>();
				cs_slot_plate_sanguoheroes cs_plate = machine.GetComponent<cs_slot_plate_sanguoheroes>();
				// Strip id k > 0 reads start_frame[len - k] + 13, so ids 1 to 5 take the last five
				// entries in reverse. Id 0 gets a random frame.
				if (_plate_id_2[i * _heightS + j] > 0)
				{
					//設定盤面圖示

					int frame = start_frame[len -_plate_id_2[i * _heightS + j]] + special_start_index;
					sprite.SetFrame(frame);
					cs_plate.plateIndex = frame;
					
					// A gun frame at startup arms _is_check_change, so the next non-free spin
					// switches the board back to the base layout.
					if(frame == gun_108_indx || frame == gun_109_index || frame == gun_110_index)
					{
						_is_check_change = true;
					}
					
					if(frame == gun_108_indx || frame == gun_109_index || frame == gun_110_index)
					{
						// Outside free spin, a gun frame is not shown as is: the local player sees
						// frame 21, and other seats see the frame shifted by 26.
						if(!_is_change_up)
						{	
							
							if(isPlayer()){
								sprite.SetFrame(21);
							}
							else{
								sprite.SetFrame(frame + 26);
							}
						}
					}
					
				}
				else
				{
					int plat_index = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
					sprite.SetFrame(plat_index);
					cs_plate.plateIndex = plat_index;
				}
				
				
				// All six ids are below 6, so every strip cell adds a position.
				if(_plate_id_2[i * _heightS + j] < 6)
				{
					_prize_position_s.Add(new Vector3(op_x, op_y, 0));
				}
			}
		}		
		
		// _stop_conut restarts at 0. IsPrePareInitPlate arms runSlot.
		getCsSlotPrizeManager().seatID = _seat_id;
		_stop_conut = 0;
		IsPrePareInitPlate = true;
				
	}
		
	/// <summary>
	/// Clears prize visuals and per-spin wild data only when a prize layer is active. Coroutines
	/// are stopped and stop counters reset every time. runSlot and closeSanguoHeroesSecne both call
	/// it.
	/// </summary>
	public override void initSlotState ()
	{
		// Every main cell is reactivated here because the scatter handling and prize effects may
		// have hidden some.
		if (getCsSlotPrizeManager().isPrizeLayer())
		{
			_run_prize_animation = false;
			
			for (int i = 0; i < MAX_PLATE; i++)
			{
				_slot_plate[i].SetActive(true);
			}
			
			hideAllLine();
			getCsSlotPrizeManager().clearPrizeLayer();
			getCsSlotPrizeManager().clearReelPrizeLayer();
			
			
			var spookySprMgr = getCsSlotPrizeManager() as cs_slot_prize_manager_sanguoheroes;
			spookySprMgr.clearEffect();
			
			list_wilds.Clear();
			list_other_wild.Clear();
			
			_boyAniStep = 0;
			_totalAniStep = 0;
			
			if(isPlayer())
			   	cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightScore(false, 0, 0, 1);
			
			if(isPlayer())
				GameStateSubject.Instance.SubjectNotify((int)GAME_STATE.GAME_PLAYER_HOT_JACKPOT_STOP,null);
		}
		
		// StopAllCoroutines already halts both spin coroutines. The named StopCoroutine calls
		// repeat it for those two.
		StopAllCoroutines();
		StopCoroutine("spinPlatePlane");
		StopCoroutine("spinPlatePlaneS");
		_animation_name = string.Empty;
		_stop_conut = 0;
	}
	
	/// <summary>
	/// Turns one server result into target frames and animation data, then starts both spin
	/// coroutines. All decisions about the strip and wild conversion are taken here, and
	/// playChangeWilds only replays them after the reels stop.
	/// </summary>
	public override void runSlot (cs_slots_result_data slots_result_data, bool free_spin)
	{
		// Nothing happens until both Start and initPlate have run.
		if(!IsPrePareStart) return;
		if(!IsPrePareInitPlate) return;
		
		// Results longer than fifteen symbols are cut to the first fifteen, because the extra
		// values belong to the strip, which is driven from ShowDataA instead.
		if (slots_result_data.source_symbol_types.Length > base_icon_count)
		{
			int[] source_data = new int[base_icon_count];
			Array.Copy(slots_result_data.source_symbol_types, 0, source_data, 0, base_icon_count);
			slots_result_data.source_symbol_types = source_data;
			
			list_result_data.Clear();
			list_result_up_data.Clear();
		}
		
		// The previous result is dropped first so that initSlotState and other code never see
		// stale data during setup.
		_slots_result_data = null;
		_is_free_spin = free_spin;
		
		initSlotState();
		
		for (int i = 0; i < (int)_lightShows.Length; i++)
		{
			_lightShows[i] = -1;
			_changeWilds[i] = 0;
			_odds[i] = 0;
		}
		
		if(isPlayer())
			_boyCorssOver.Clear();
		
		hideAllLine();
		
		// The callback picked here runs when spinning ends: free spin or normal, each with a
		// jackpot variant.
		if (!_is_free_spin)
		{
			_spinEndCallback = onSpinComplete;
			if (slots_result_data.special_event == (int)SPECIAL_EVENT.SPECIAL_EVENT_JACKPOT)
			{
				_spinEndCallback = onJackpotSpinComplete;
			}
		}
		else
		{
			_spinEndCallback = onFreeSpinComplete;
			if (slots_result_data.special_event == (int)SPECIAL_EVENT.SPECIAL_EVENT_JACKPOT)
			{
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}
		
		// registerPrizeLayer receives the full result before ShowDataA is shifted below.
		getCsSlotPrizeManager().registerPrizeLayer(slots_result_data,seatID);
		
		is_UpAndDown_index = 0;
		for(int i=0;i<slots_result_data.ShowType.Length;i++){
			if(slots_result_data.ShowType[i] == 11){
				for(int j=0;j<5;j++){
					long low_symbol_index = slots_result_data.ShowDataA[i];
					// Each ShowType 11 value packs five strip symbols, one per byte, with the
					// symbol in the low four bits. For example, 0x0302 yields 13 + 2 = 15, then 13
					// + 3 = 16, and 13 for the zero bytes. The shift by 8 modifies ShowDataA in
					// place.
					int up_symbol_index = (int)(low_symbol_index & 0x0f);
					last_freespin_upData[j] = special_start_index + up_symbol_index;
					slots_result_data.ShowDataA[i] = slots_result_data.ShowDataA[i] >> 8;
				}
				// Slot 5 copies slot 4, so the narrow strip cell with plateID 0 shows the same
				// symbol as plateID 1.
				last_freespin_upData[last_freespin_upData.Length - 1] = last_freespin_upData[last_freespin_upData.Length - 2];
			}
			else{
				is_UpAndDown_index = i;
			}
		}
		
		// Same decoding for the regular strip entry. If ShowDataA is null, tmpDat1 stays all
		// zeros.
		int[] tmpDat1 = new int[6];
		for(int i=0;i<5;i++){
			if(slots_result_data.ShowDataA != null)
			{
				long low_symbol_index = slots_result_data.ShowDataA[is_UpAndDown_index];
				int up_symbol_index = (int)(low_symbol_index & 0x0f);
				tmpDat1[i] = special_start_index + up_symbol_index;
				slots_result_data.ShowDataA[is_UpAndDown_index] = slots_result_data.ShowDataA[is_UpAndDown_index] >> 8;
			}
		}
			
		tmpDat1[tmpDat1.Length - 1] = tmpDat1[tmpDat1.Length - 2];
		
		// ShowDataB of the regular entry is shown as the running free-spin total before the reels
		// stop. playChangeWilds later adds this spin's line win.
		if(isPlayer() && slots_result_data.ShowDataB != null)
		{
			long test = slots_result_data.ShowDataB[is_UpAndDown_index];
			cs_slot_main.getInstance.setFreeSpinTotalWin((long)test, 0);
		}
		
		// The loop only acts once: a startup gun frame outside free spin marks the layout as
		// changed and disarms the check.
		for(int i=0;i<5;i++)
		{
			if(_is_check_change && _is_free_spin == false && _is_change == false)
			{
				_is_change = true;
				_is_check_change = false;
			}
		}
		
		// Main targets use symbol minus 1, and the optional "first" array supplies a separate
		// first-stage frame.
		for(var i = 0; i < (int)slots_result_data.source_symbol_types.Length; i++)
		{
			cs_slot_plate p = _slot_plate[i].GetComponent<cs_slot_plate>();
			p._final_plate = slots_result_data.source_symbol_types[i] - 1;
			if(slots_result_data.source_symbol_types_first!=null)
			p._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
		}
		
		// Strip cell plateID p targets tmpDat1[5 - p]. For example, plateID 5 gets the first
		// decoded symbol, and plateID 0 gets the copy in slot 5.
		for(int i = 0; i < tmpDat1.Length; i++)
		{
			cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
			p._final_plate = tmpDat1[5 - p.plateID];
		}
		
		
		// Scatter lookup prefers source_symbol_types_first when present. Column is index / 3, and
		// a later hit in the same column overwrites an earlier one.
		if(slots_result_data.win_line_value > 0 || slots_result_data.scatter)
		{
			for(var i = 0; i < (int)slots_result_data.source_symbol_types.Length; i++)
			{
				var symbol = slots_result_data.source_symbol_types[i];
				if(slots_result_data.source_symbol_types_first!=null)
				symbol = slots_result_data.source_symbol_types_first[i];
				if (symbol == special_icon_index)
				{
					if (i < 3)
					{
						_lightShows[0] = i;
					}
					else if (i < 6)
					{
						_lightShows[1] = i;
					}
					else if (i < 9)
					{
						_lightShows[2] = i;
					}
					else if (i < 12)
					{
						_lightShows[3] = i;
					}
					else
					{
						_lightShows[4] = i;
					}
				}
			}
		}
		
		
		// Passed to findSpookyNightPlateIcon. It is false only when this spin enters free spin,
		// because the strip is then set directly instead of spun, which changes which strip cell
		// sits above each column.
		bool freeSpinShowUp = true;
		
		// Entering free spin: strip cells jump to their targets immediately, and for other seats
		// gun frames are shifted by 26.
		if(_is_free_spin && _is_change == false)
		{
			for(var i = 0; i < 6; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				
				p._final_plate = tmpDat1[5 - p.plateID];
				if(!isPlayer()){
					if(p._final_plate == gun_108_indx || p._final_plate == gun_109_index || p._final_plate == gun_110_index){
						p._final_plate += 26;
					}
				}
				p.changeFinalEndPlate();
			}		
			freeSpinShowUp = false;
			cs_slot_main.getInstance.setpookyNightFreespinBG(false);
		}
		
		// Leaving free spin: strip cells jump to the last free-spin strip if one was decoded,
		// except plateID 0, which takes the regular slot 5.
		if(!_is_free_spin && _is_change)
		{
			for(var i = 0; i < 6; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				
				if(last_freespin_upData[0] > 0)
				{
					p._final_plate = last_freespin_upData[5 - p.plateID];
					if(p.plateID == 0)
					{
						p._final_plate = tmpDat1[5];
					}
				}
				else
				{
					p._final_plate = tmpDat1[5 - p.plateID];
				}
				
				if(!isPlayer()){
					if(p._final_plate == gun_108_indx || p._final_plate == gun_109_index || p._final_plate == gun_110_index){
						p._final_plate += 26;
					}
				}
				p.changeFinalEndPlate();
			}
			freeSpinShowUp = true;
		}
		
		// With a line win and no bonus, each scatter column records the strip icon above it in
		// _changeWilds.
		if(slots_result_data.win_line_value > 0 && !slots_result_data.bonus)
		{
			List<int> bonus_wild = new List<int>();
			for(int i = 0; i<(int)slots_result_data.source_symbol_types.Length; i++)
			{
				var symbol = slots_result_data.source_symbol_types[i];
				if(slots_result_data.source_symbol_types_first!=null)
				symbol = slots_result_data.source_symbol_types_first[i];
				if (symbol == special_icon_index)
				{
					if (i < 3)
					{
						_changeWilds[0] = findSpookyNightPlateIcon(i,freeSpinShowUp);
						bonus_wild.Add(i);
					}
					else if (i < 6)
					{
						_changeWilds[1] = findSpookyNightPlateIcon(i,freeSpinShowUp);
						bonus_wild.Add(i);
					}
					else if (i < 9)
					{
						_changeWilds[2] = findSpookyNightPlateIcon(i,freeSpinShowUp);
						bonus_wild.Add(i);
					}
					else if (i < 12)
					{
						_changeWilds[3] = findSpookyNightPlateIcon(i,freeSpinShowUp);
						bonus_wild.Add(i);
					}
					else
					{
						_changeWilds[4] = findSpookyNightPlateIcon(i,freeSpinShowUp);
						bonus_wild.Add(i);
					}
				}
			}
			
			// The wild animation and the cross-over list are prepared only when the result is not
			// a scatter win. The list collects only gun icons, and only for the local player.
			if(!slots_result_data.scatter){
				//動畫效果
				prizeMgr.createFreeSpinWildsAni(bonus_wild);
				if(isPlayer()){
					for(int i = 0; i < _changeWilds.Length; i++)
					{
						if(_changeWilds[i] == 108 ||_changeWilds[i] == 109 ||_changeWilds[i] == 110)
						{
							_boyCorssOver.Add(_changeWilds[i]);;
						}
					}
				}
			}

			bonus_wild.Clear();
			bonus_wild = null;
		}
		
		
		
		// The result is stored only now, after all decoding above has rewritten ShowDataA and
		// trimmed the symbols.
		_slots_result_data = slots_result_data;
		
		if (list_result_data.Count > 0)
		{
			list_result_data.Clear();
			list_result_up_data.Clear();
		}

		// Expected frames for checkIconData, kept with the same minus-1 offset used for
		// _final_plate.
		for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
		{
			list_result_data.Add(_slots_result_data.source_symbol_types[i] - 1);
		}

		for (int i = 0; i < tmpDat1.Length; i++)
		{
			list_result_up_data.Add(tmpDat1[i]);
		}
		// check_108 marks the main cells that a 108 or 110 gun covers. show_count counts the 109
		// guns.
		int[] check_108 = new int[15];
		float show_count = 0;
		show_gun_109_count = 0;
		step_109 = 0;
		for (int indx = 0; indx < _changeWilds.Length; indx++) {
			//計算當前獲得的轉換牌
			if (_changeWilds[indx] == gun_108 || _changeWilds[indx] == gun_109 || _changeWilds[indx] == gun_110) {
				for(int index = 0; index<_slots_result_data.source_symbol_types.Length; index++)
				{
					if(index % 3 == 0)
					{
						// Runs once per column start (index 0, 3, 6, ...). A column whose three
						// symbols are all 1 is listed whole in list_other_wild. Otherwise each
						// single symbol-1 cell goes to list_wilds. The Contains checks stop
						// repeats across gun columns.
						if(_slots_result_data.source_symbol_types[index] == 1 
							&& _slots_result_data.source_symbol_types[index + 1] == 1 
							&& _slots_result_data.source_symbol_types[index + 2] == 1)
						{
							
							if(!list_other_wild.Contains(index))
							{
								list_other_wild.Add(index);
								list_other_wild.Add(index + 1);
								list_other_wild.Add(index + 2);
							}
							
							
						}
						else{
							if(_slots_result_data.source_symbol_types[index] == 1 && !list_wilds.Contains(index))
							{
								list_wilds.Add(index);
							}
							
							if(_slots_result_data.source_symbol_types[index + 1] == 1 && !list_wilds.Contains(index + 1))
							{
								list_wilds.Add(index + 1);
							}
							
							if(_slots_result_data.source_symbol_types[index + 2] == 1 && !list_wilds.Contains(index + 2))
							{
								list_wilds.Add(index + 2);
							}
						}
					}
				}
			}

			// A 108 covers its own column, cells 3c to 3c+2. A 110 covers its column and both
			// neighbours, for example column 2 covers cells 3 to 11. Columns 0 and 4 cover only
			// two columns.
			if (_changeWilds[indx] == 108) {
				var indxCheck = 3 * indx;
				check_108[indxCheck] = 1;
				check_108[indxCheck + 1] = 1;
				check_108[indxCheck + 2] = 1;
			}
			if (_changeWilds[indx] == 110) {
				if(indx == 0)
				{
					check_108[0] = 1;
					check_108[1] = 1;
					check_108[2] = 1;
					check_108[3] = 1;
					check_108[4] = 1;
					check_108[5] = 1;
				}
				
				if(indx == 4)
				{
					check_108[12] = 1;
					check_108[13] = 1;
					check_108[14] = 1;
					check_108[11] = 1;
					check_108[10] = 1;
					check_108[9] = 1;
					
				}
				
				if(indx == 1 || indx == 2 || indx == 3)
				{
					var indxCheck = 3 * indx;
					check_108[indxCheck - 1] = 1;
					check_108[indxCheck - 2] = 1;
					check_108[indxCheck - 3] = 1;
					
					check_108[indxCheck] = 1;
					check_108[indxCheck + 1] = 1;
					check_108[indxCheck + 2] = 1;
					
					check_108[indxCheck + 3] = 1;
					check_108[indxCheck + 4] = 1;
					check_108[indxCheck + 5] = 1;
				}
			}
			
			if (_changeWilds[indx] == 109) {
				show_count++;
			}
		}
		// Whole-wild columns not covered by 108 or 110 fall back to list_wilds so that a 109 can
		// reach them.
		for (int i = 0; i < check_108.Length; i++) {
			if (list_other_wild.Contains(i) && check_108[i] == 0 && !list_wilds.Contains(i)) {
				list_wilds.Add(i);
			}
		}
		//打亂順序
		shuffle(list_wilds);
		// Batch size for 109. For example, 7 cells with two 109 guns gives ceil(3.5) = 4, so the
		// first gun takes cells 0 to 3 and the second takes 4 to 6. With one gun it takes all of
		// them.
		if (show_count > 1)
		{
			show_gun_109_count = Mathf.CeilToInt(list_wilds.Count / show_count);
		}
		else if(show_count == 1)
		{
			show_gun_109_count = list_wilds.Count;
		}
		
		// With no 108 or 110 at all, every whole-wild column is appended unshuffled at the end of
		// list_wilds.
		bool isNoGun = true;
		for (int indx = 0; indx < _changeWilds.Length; indx++) {
			if (_changeWilds[indx] == 108 ||_changeWilds[indx] == 110) {
				isNoGun = false;
				break;
			}
		}
		if(isNoGun)	{
			for(int i = 0; i<list_other_wild.Count; i++)
			{
				if(!list_wilds.Contains(list_other_wild[i]))
					list_wilds.Add(list_other_wild[i]);
			}
		}
		
		// The strip coroutine starts first and runs synchronously up to its first yield, so it
		// flips _is_change only after every check above has read it.
		StartCoroutine("spinPlatePlaneS");
		StartCoroutine("spinPlatePlane");
	}
	
	
	/// <summary>
	/// Returns the strip icon above main column index / 3. Column c maps to plateID (4 - c) when
	/// isMove is true, or one further (5 - c) when the strip was set without spinning. The number
	/// is the sprite name before the first '_', for example "105_x" gives 105. Returns 0 when no
	/// cell matches.
	/// </summary>
	private int findSpookyNightPlateIcon(int index, bool isMove = true)
	{
		// findWild is 1 when the strip was not moved, which shifts each lookup to the next
		// plateID.
		int findWild = isMove ? 0 : 1;
		int getIndex = 0;
		if (index < 3)
		{
			for (int i = 0; i < (int)_slot_plate_2.Length; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				if (p.plateID == (4 + findWild))
				{
					SpriteRenderer findResult = _slot_plate_2[i].GetComponent<SpriteRenderer>();
					string[] icon_name = findResult.sprite.name.Split('_');
					getIndex = int.Parse(icon_name[0]);
				}
			}
		}
		else if (index < 6)
		{
			for (int i = 0; i < (int)_slot_plate_2.Length; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				if (p.plateID == (3 + findWild))
				{
					SpriteRenderer findResult = _slot_plate_2[i].GetComponent<SpriteRenderer>();
					string[] icon_name = findResult.sprite.name.Split('_');
					getIndex = int.Parse(icon_name[0]);
				}
			}
		}
		else if (index < 9)
		{
			for (int i = 0; i < (int)_slot_plate_2.Length; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				if (p.plateID == (2 + findWild))
				{
					SpriteRenderer findResult = _slot_plate_2[i].GetComponent<SpriteRenderer>();
					string[] icon_name = findResult.sprite.name.Split('_');
					getIndex = int.Parse(icon_name[0]);
				}
			}
		}
		else if (index < 12)
		{
			for (int i = 0; i < (int)_slot_plate_2.Length; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				if (p.plateID == (1 + findWild))
				{
					SpriteRenderer findResult = _slot_plate_2[i].GetComponent<SpriteRenderer>();
					string[] icon_name = findResult.sprite.name.Split('_');
					getIndex = int.Parse(icon_name[0]);
				}
			}
		}
		else
		{
			for (int i = 0; i < (int)_slot_plate_2.Length; i++)
			{
				cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
				if (p.plateID == (0 + findWild))
				{
					// Column 4 with isMove true lands on plateID 0, whose sprite is not read. Its
					// target frame 22, 23 or 24 maps to 108, 109 or 110, and any other frame gives
					// 99.
					if(p.plateID == 0)
					{
						if(p._final_plate == 22)
						{
							getIndex = 108;
						}
						else if(p._final_plate == 23)
						{
							getIndex = 109;
						}
						else if(p._final_plate == 24)
						{
							getIndex = 110;
						}
						else{
							getIndex = 99;
						}
					}
					else if(p.plateID == 1)
					{
						SpriteRenderer findResult = _slot_plate_2[i].GetComponent<SpriteRenderer>();
						string[] icon_name = findResult.sprite.name.Split('_');
						getIndex = int.Parse(icon_name[0]);
					}
				}
			}
		}
		return getIndex;
	}
	
	/// <summary>
	/// Spins the main grid one column at a time, 0.15 s apart, in layout order through _plate_id.
	/// </summary>
	protected override IEnumerator spinPlatePlane ()
	{
		bool fastSpin = _slots_result_data.fastspin;
		for (int j = 0; j < _width; j++) {
			for(int i = j * _height; i < _height + j * _height; i++)
			{
				cs_slot_plate p = _slot_plate[_plate_id[i]].GetComponent<cs_slot_plate>();
				p.Spin(fastSpin);
			}
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	/// <summary>
	/// Switches between base and free-game layouts when the spin mode changes, then spins the strip
	/// unless runSlot already placed it.
	/// </summary>
	private IEnumerator spinPlatePlaneS()
	{
		bool isMove = true;
		if(_is_free_spin == true && _is_change == false)
		{
			if(isPlayer()){
				resetPosition(1);
				cs_slot_main.getInstance.changeSanguoHerosBG(1);
				setFreeGameStateForSPlate(1);
				setNewsPosition(1);
			}
			_is_change = true;
			isMove = false;		
		}
		
		// When leaving free spin, the strip still spins if a ShowType 11 strip was decoded.
		if(_is_free_spin == false && _is_change == true)
		{
			if(isPlayer()){
				resetPosition(0);
				cs_slot_main.getInstance.changeSanguoHerosBG(0);
				setFreeGameStateForSPlate(0);
				setNewsPosition(0);
			}	
			_is_change = false;
			isMove = false;
			
			if(last_freespin_upData[0] != 0)
			{
				isMove = true;
			}
		}
		// The strip starts 0.15 s after the layout change.
		yield return new WaitForSeconds(0.15f);
		bool fastSpin = _slots_result_data.fastspin;
		if(isMove)
		{
			
			for (int i = 0; i < _widthS; i++) {
				for(int j = i * _heightS; j < _heightS + i * _heightS; j++)
				{
					cs_slot_plate_sanguoheroes p = _slot_plate_2[_plate_id_2[j]].GetComponent<cs_slot_plate_sanguoheroes>();
					p.Spin(fastSpin);
				}
			}
		}
	}
	
	/// <summary>
	/// Called as main reels stop. Once _stop_conut exceeds the main cell count, further calls are
	/// logged and ignored. Otherwise it starts playChangeWilds, which ends with base.afterStop.
	/// </summary>
	protected override void afterStop()
	{
		if(_stop_conut > _width*_height) 
		{		
			if(GameConfig.DEBUG)Debug.Log("exeed... stop_conut : " + _stop_conut);
			return;
		}

		StartCoroutine("playChangeWilds");
		
	
		
	}
	
	/// <summary>
	/// Flashes the winning lines twice when there are any, and shows the free-spin background for
	/// the local player. Only the local player then reports GAME_PLAYER_RESULT to the server.
	/// </summary>
	protected override IEnumerator playFreeSpinAnimationThenSend()
	{
		
		int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i = 0; i < win_line.Length; i++)
		{
			win_line[i] =  _slots_result_data.win_line_datas[i].win_line_id ;  
		}
		
        if(win_line.Length > 0)
        {
			yield return new WaitForSeconds(0.1f);
	        // Each pass shows all lines for 0.25 s and hides them for 0.2 s.
	        for(int j = 0; j < 2; j ++)
	        {
	            for (int i = 0; i < win_line.Length; i++)
	            {
	                showPrizelLine(win_line[i]);
	            }
	            yield return new WaitForSeconds(0.25f);
	            
	            for (int i = 0; i < win_line.Length; i++)
	            {
	                hidePrizelLine(win_line[i]);
	            }
	            yield return new WaitForSeconds(0.2f);
	        }

			yield return new WaitForSeconds(0.2f);
        }
		
		
		if(isPlayer())
		{
			cs_slot_main.getInstance.setpookyNightFreespinBG(true);
			yield return new WaitForSeconds(1.0f);
		}
		
		if(GameConfig.DEBUG)Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");

		if(isPlayer()) //防止一些中途 舊的結構問題 會打資料到後面
		cs_net_sender_slots.getInstance.sendAction((int)GAME_STATE.GAME_PLAYER_RESULT, 0,0);//結束場景動畫, 進入下一個狀態。
		
	}
	
	/// <summary>
	/// Same two-pass line flash as the free-spin version, preceded by hiding the reel effect when
	/// reel prizes are active. It ends with the same local-only result report.
	/// </summary>
	protected override IEnumerator playLinePrizeAnimationThenSend()
	{

        int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i = 0; i < win_line.Length; i++)
		{
			win_line[i] =  _slots_result_data.win_line_datas[i].win_line_id ;  
		}
		
		if(getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) StartCoroutine(hideReelEffect(0.50f));
		
		yield return new WaitForSeconds(0.1f);
		//===========原本的中獎線輪播加入==========================
        for(int j = 0; j < 2; j ++)
        {
            for (int i = 0; i < win_line.Length; i++)
            {
                showPrizelLine(win_line[i]);
            }
            yield return new WaitForSeconds(0.25f);
            
            for (int i = 0; i < win_line.Length; i++)
            {
                hidePrizelLine(win_line[i]);
            }
            yield return new WaitForSeconds(0.2f);
        }		
		
		if(GameConfig.DEBUG)Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");

		yield return new WaitForSeconds(0.5f);
		
		if(isPlayer()) //防止 一些中途 舊的結構問題 會打資料到後面
		cs_net_sender_slots.getInstance.sendAction((int)GAME_STATE.GAME_PLAYER_RESULT, 0,0);//結束場景動畫, 進入下一個狀態。
	}
	
	
	/// <summary>
	/// Five or more winning lines pick the louder effect.
	/// </summary>
	public override void playSound_winLine()
	{
		if(isPlayer()){
			if (_slots_result_data.win_line_number >= 5)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line",false);
			}
			else{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_win",false);
			}
		}
	}
	
	//改成特殊有scatter 再播放
	public override void playSound_winScatter()
	{
		if(isPlayer())
			playSound(SoundType.EnterFreeSpin);
	}
	
	//因為 沒有scatter 篩選 所以改成 空的
	public override void bindSlotVipAnimManager()
	{
	}
	
	/// <summary>
	/// playSound turns each value into the clip name "bonus_N", for example Shot → "bonus_6".
	/// </summary>
	private enum SoundType
	{
		Gun_108 = 1,
		Gun_109 = 2,
		Gun_110 = 3,
		EnterFreeSpin = 4,
		Smile = 5,
		Shot = 6,
		WinLine = 7,
		Full = 8,
		Null = 9,
	}
	
	/// <summary>
	/// Replays the decisions runSlot made, after the reels stop. It plays the wild and shot
	/// effects, upper icon effects and multipliers, then gun conversions one column at a time, or
	/// the scatter presentation. It finishes by updating the free-spin total and calling
	/// base.afterStop, so the base sequence waits for all of it.
	/// </summary>
	IEnumerator playChangeWilds()
	{
		bool isPlayerWilds = false;
		if(isPlayer() && _is_change){
			isPlayerWilds = true;
		}
		//=====處理盤面變換圖案========
		if(_slots_result_data.scatter == false &&
			_slots_result_data.bonus == false)
		{
			// Runs at most once (break): it fills wild animation slots in order for every nonzero
			// _changeWilds and shows shot effects at each scatter.
			for (int i = 0; i < _lightShows.Length; i++)
			{
				if (_lightShows[i] > -1)
				{
					int index = 0;
					for (int j = 0; j < _changeWilds.Length; j++)
					{
						if(_changeWilds[j] > 0)
						{
							//讀取狀態圖案
							prizeMgr.setFreeSpinWildsAni(index, _changeWilds[j]);
							index ++;
						}
					}
					
					prizeMgr.showAllWildsAni();
					prizeMgr.hideFreeSpinWildsAni();
					
                    for (int j = 0; j < _lightShows.Length; j++)
					{
						if (_lightShows[j] > -1)
						{
							if(isPlayer())
							prizeMgr.showShotEffect(_lightShows[j], isPlayerWilds);
						}
					}
					
					yield return new WaitForSeconds(0.8f);
					playSound(SoundType.Shot);
					break;
				}
			}
			
			//判斷是否要等嗨一下
			for (int i = 0; i < _lightShows.Length; i++)
			{
				if (_lightShows[i] > -1)
				{
					// One 0.5 s pause if any scatter exists.
					yield return new WaitForSeconds(0.5f);
					break;
				}
			}
			
			for (int i = 0; i < _lightShows.Length; i++)
			{
				if (_lightShows[i] > -1)
				{
					for (int j = 0; j < (int)_slot_plate_2.Length; j++)
					{
						cs_slot_plate_sanguoheroes p = _slot_plate_2[j].GetComponent<cs_slot_plate_sanguoheroes>();
						// The strip cell with plateID 5 - i sits above column i. Its icon name
						// feeds the multiplier and the effects.
						if(p.plateID > 0 && (p.plateID + i) == 5)
						{
							SpriteRenderer findResult = _slot_plate_2[j].GetComponent<SpriteRenderer>();
							string[] icon_name = findResult.sprite.name.Split('_');
							
							if (isPlayer())
							{
								_odds[i] = setOddsData(icon_name[0]);
							}
							
							prizeMgr.showUpIconEffect(_prize_position_s[p.plateID], icon_name[0],p._isFreeGame);
							prizeMgr.showUpIconEffect(_prize_position_s[p.plateID], "cycle",p._isFreeGame);
						}
					}
					if (isPlayer())
					{
                        showFirstMultipleCoin();
					}
				}
			}
			
			
			// Each gun column fires in turn: icon animation, sound, conversion, then 2 s. With one
			// gun this takes about 0.2 + 0.8 + 2 s.
			int wilds_count = 0;
			for(int i = 0; i < _changeWilds.Length; i++)
			{
				if(_changeWilds[i] == 108 || _changeWilds[i] == 109 || _changeWilds[i] == 110)
				{
					if (isPlayer())
					{
						prizeMgr.showUpIconAni(_prize_position_s[5 - i],_changeWilds[i]);

						yield return new WaitForSeconds(0.2f);
						
						showGunSound(_changeWilds[i]);
					}
					
					yield return new WaitForSeconds(delay_wilds_time[wilds_count] - 0.2f);
					showGunForWilds(i, _changeWilds[i]);

					wilds_count ++;
					// Corrections run only when the gun column is the last one, column 4.
					if(i == _changeWilds.Length - 1){
						yield return new WaitForSeconds(0.2f);
						checkIconData();
					}
					
					yield return new WaitForSeconds(2f);
				}

			}
			
			
		}
		
		// Scatter win: shot effects at each scatter location and the prize display. After the
		// strip icon effects, the scatter cells are reactivated.
		if(_slots_result_data.scatter == true)
		{
			if(getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) StartCoroutine(hideReelEffect(0.50f));
			
			SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
			for (int i = 0; i < Scatter_data.loc.Length; i++)
			{
				if(isPlayer())
				prizeMgr.showShotEffect(Scatter_data.loc[i], isPlayerWilds);
			}
			
			getCsSlotPrizeManager().showPrize(0, 0);
			yield return new WaitForSeconds(0.7f);
			playSound(SoundType.Shot);
			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < _lightShows.Length; i++)
			{
				if (_lightShows[i] > -1)
				{
					for (int j = 0; j < (int)_slot_plate_2.Length; j++)
					{
						cs_slot_plate_sanguoheroes p = _slot_plate_2[j].GetComponent<cs_slot_plate_sanguoheroes>();
						if(p.plateID > 0 && (p.plateID + i) == 5)
						{
							SpriteRenderer findResult = _slot_plate_2[j].GetComponent<SpriteRenderer>();
							string[] icon_name = findResult.sprite.name.Split('_');
							prizeMgr.showUpIconEffect(_prize_position_s[p.plateID], icon_name[0],p._isFreeGame);
							prizeMgr.showUpIconEffect(_prize_position_s[p.plateID], "cycle",p._isFreeGame);
						}
					}
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			getCsSlotPrizeManager().hidePrize(0);
			for(int i = 0; i < Scatter_data.loc.Length; i++)
			{
				_slot_plate[Scatter_data.loc[i]].SetActive(true);
			}
		}
		
		// ShowDataB is the total before this spin, so this adds the line win to it. ShowDataA was
		// shifted in runSlot, but ShowDataB was not.
		if(isPlayer() && _slots_result_data.ShowDataB != null)
			{
				double tmp1 = _slots_result_data.win_line_value;
				double tmp2 = _slots_result_data.ShowDataB[is_UpAndDown_index];
				double tmp3 = tmp2 + tmp1;
				cs_slot_main.getInstance.setFreeSpinTotalWin(tmp3, tmp1);
			}

		base.afterStop();
	}

	/// <summary>
	/// Rewrites main cells for one gun. A sprite named "12" becomes frame 25, "14" keeps its frame,
	/// and anything else becomes frame 0. Each changed cell also gets the wild effect.
	/// </summary>
	private void showGunForWilds(int target, int which)
	{
		
		switch (which)
		{
		case 108:
			// 108 converts the three cells of column target.
			for (int i = 0; i < 3; i++)
			{
				int index = target * 3 + i;
				//判斷素材畫面，直接代入轉換圖案
				prizeMgr.showFreeSpinWildsEffect(index);
				
				SpriteRenderer s = _slot_plate[index].GetComponent<SpriteRenderer>();
				cs_slot_plate p = _slot_plate[index].GetComponent<cs_slot_plate>();
								
				if(s.sprite.name.Equals("12"))
				{
					p._final_plate = 25;
				}
				else if(s.sprite.name.Equals("14"))
				{
					
				}
				else
				{
					p._final_plate = 0;
				}
				p.changeFinalEndPlate();
			}
			break;
		case 109:
			
			// 109 converts the next batch of list_wilds. For example, with batch size 4 the second
			// call covers list entries 4 to 7 and stops early at the end of the list.
			for (int i = step_109 * show_gun_109_count; i < (step_109 + 1) * show_gun_109_count; i++)
			{

				if (i >= list_wilds.Count)
				{
					break;
				}

				int index = list_wilds[i];
				prizeMgr.showFreeSpinWildsEffect(index);
				
				SpriteRenderer s = _slot_plate[index].GetComponent<SpriteRenderer>();
				cs_slot_plate p = _slot_plate[index].GetComponent<cs_slot_plate>();
				
				if(s.sprite.name.Equals("12"))
				{
					p._final_plate = 25;
				}
				else if(s.sprite.name.Equals("14"))
				{
					
				}
				else
				{
					p._final_plate = 0;
				}
				p.changeFinalEndPlate();
			}
			step_109 ++;
			break;
		case 110:
			// 110 converts the target column and its neighbours, skipping columns outside 0 to 4.
			for (int i = -1; i < 2; i++)
			{
				int count = target + i;
				if(count > -1 && count < 5)
				{
					for (int j = 0; j < 3; j++)
					{
						int index = count * 3 + j;
						prizeMgr.showFreeSpinWildsEffect(index);
						
						SpriteRenderer s = _slot_plate[index].GetComponent<SpriteRenderer>();
						cs_slot_plate p = _slot_plate[index].GetComponent<cs_slot_plate>();
						
						if(s.sprite.name.Equals("12"))
						{
							p._final_plate = 25;
						}
						else if(s.sprite.name.Equals("14"))
						{	
							
						}
						else
						{
							p._final_plate = 0;
						}
						
						p.changeFinalEndPlate();
					}
				}

			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Translates collected gun icons into animation codes (108→0, 110→1, 109→2). The array holds
	/// up to three. It plays the step sequence from stepData.
	/// </summary>
	private void boyCorssOver()
	{
		if(_boyCorssOver.Count > 0)
		{
			int[] str = new int[3]{-1,-1,-1};
			int power = 0;
			for(int i = 0; i < _boyCorssOver.Count; i++)
			{
				str[i] = _boyCorssOver[i];
				if (str[i] == gun_108)
				{
					str[i] = 0;
					power++;
				}
				else if (str[i] == gun_109)
				{
					str[i] = 2;
					power++;
				}
				else if (str[i] == gun_110)
				{
					str[i] = 1;
					power++;
				}
			}
			
			_totalAniStep = power;
			int[] stepStr = stepData(str);
			
			playSound(SoundType.Smile);
			
			prizeMgr.showBoyCorssOver(str[0], stepStr[1], stepStr[2], stepStr[3]);
			
		}
	}
		
	/// <summary>
	/// Reads consecutive pairs from the end backwards and writes the later code into slot 1, 2 or 3
	/// according to the pair. For example, {0, 1, -1} sets slot 1 to 1 and gives {-1, 1, -1, -1}.
	/// Slot 0 is never written.
	/// </summary>
	private int[] stepData(int[] step)
	{
		int[] str = new int[4]{-1,-1,-1,-1};
		for(int i = step.Length - 1; i >= 0 ; i--)
		{
			if(i == 0){continue;}

			// 0 is left gun
			if(step[i] == 0)
			{
				//last 0 
				if(step[i - 1] == 0)
				{
					str[3] = 0;
				}
				else if(step[i - 1] == 1)
				{
					str[2] = 0;
				}
				else if(step[i - 1] == 2)
				{
					str[2] = 0;
				}
			}
			// 1 is top gun
			else if(step[i] == 1)
			{
				if(step[i - 1] == 0)
				{
					str[1] = 1;
				}
				else if(step[i - 1] == 1)
				{
					str[3] = 1;
				}
				else if(step[i - 1] == 2)
				{
					str[2] = 1;
				}
				
			}
			// 2 is right gun
			else if(step[i] == 2)
			{
				
				if(step[i - 1] == 0)
				{
					str[1] = 2;
				}
				
				else if(step[i - 1] == 1)
				{
					str[2] = 2;
				}
				else if(step[i - 1] == 2)
				{
					str[3] = 2;
				}
			}
		}
		return str;
	}
	
	public void showGunFx(string type)
	{
		prizeMgr.showGunFx(type);
	}
	
	public void dissGunFx()
	{
		prizeMgr.dissGunFx();
	}
	
	public void showRayLight(int type)
	{
		prizeMgr.showRayLight(type);
		showGunSound(type);
	}
	
	/// <summary>
	/// Accepts both animation codes 0/1/2 and icon values 108/109/110. Anything else plays
	/// SoundType.Null.
	/// </summary>
	private void showGunSound(int type)
	{
		SoundType playSoundType = SoundType.Null;
		switch (type)
		{
		case 0:
		case 108:
			playSoundType = SoundType.Gun_108;
			break;
		case 1:
		case 109:
			playSoundType = SoundType.Gun_109;
			break;
		case 2:
		case 110:
			playSoundType = SoundType.Gun_110;
			break;
		default:
			break;
		}
		playSound(playSoundType);
		
	}
	
	/// <summary>
	/// Shows the line win without the multiplier part. For example, bet 10 with odds 100 + 300
	/// gives 4000, so a win of 4500 shows 500. A negative remainder shows the bet instead, and zero
	/// odds show nothing.
	/// </summary>
	private void showFirstMultipleCoin()
	{
		
		int oddCoin = (int)_slots_result_data.play_bet * (_odds[0] + _odds[1] + _odds[2] + _odds[3] + _odds[4]);
		
		
		if(oddCoin == 0) return;
		
		double _regularCoin = _slots_result_data.win_line_value - oddCoin;
		
		if(_regularCoin < 0)
		_regularCoin = (int)_slots_result_data.play_bet;
		
		cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightFirstScore(true, _regularCoin);
	}
	
	/// <summary>
	/// Same split as showFirstMultipleCoin, but it also passes the full win and the multiplier
	/// amount to the final score display.
	/// </summary>
	private void showMultipleCoin()
	{
		int oddCoin = (int)_slots_result_data.play_bet * (_odds[0] + _odds[1] + _odds[2] + _odds[3] + _odds[4]);
		
		
		if(oddCoin == 0) return;
		
		double _regularCoin = _slots_result_data.win_line_value - oddCoin;
		
		if(_regularCoin < 0)
		_regularCoin = (int)_slots_result_data.play_bet;
		
		cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightScore(true, _regularCoin, _slots_result_data.win_line_value, oddCoin);
	}
	
	/// <summary>
	/// Maps a strip icon name to its multiplier, from 3000 for "100" down to 100 for "106". Unknown
	/// names give 0.
	/// </summary>
	private int setOddsData(string value)
	{
		int target = 0;
		switch (value)
		{

				//周瑜
			case "100":
			{
				target = 3000;
				break;
			}

				//諸葛亮
			case "101":
			{
				target = 2000;
				break;
			}
				//关羽
			case "102":
			{
				target = 1000;
				break;
			}
				//孙尚香
			case "103":
			{
				target = 800;
				break;
			}
				//赵云
			case "104":
			{
				target = 500;
				break;
			}
				//张飞
			case "105":
			{
				target = 300;
				break;
			}

				//刘备
			case "106":
			{
				target = 100;
				break;
			}
		}
		
		return target;
	}
	
	/// <summary>
	/// Starts the full-board presentation when any winning line has id 255.
	/// </summary>
	public override void doBeforeEntering()
	{
		bool isFullline = false;
		int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i = 0; i < win_line.Length; i++)
		{
			win_line[i] =  _slots_result_data.win_line_datas[i].win_line_id ;
			if(win_line[i] == 255)
			{
				isFullline = true;
			}
		}
		if(isFullline)
		{
			StartCoroutine("playOverall");
			playSound_winLine();
			playSound(SoundType.Full);
		}
	}
	
	/// <summary>
	/// For the local player, announces a hot jackpot with the first winning line's symbol, then
	/// cancels it 1.2 s later.
	/// </summary>
	IEnumerator playOverall()
	{
		if(isPlayer()){
			 System.Collections.ArrayList args = new System.Collections.ArrayList();
	         args.Add(_slots_result_data.win_line_datas[0].win_symbol);
	         GameStateSubject.Instance.SubjectNotify((int)GAME_STATE.GAME_PLAYER_HOT_JACKPOT, args);
			 yield return new WaitForSeconds(1.2f);
			 GameStateSubject.Instance.SubjectNotify((int)GAME_STATE.GAME_PLAYER_HOT_JACKPOT_STOP,null);
		}
	}
	
	/// <summary>
	/// Shows the split score, and on a big win plays the smile sound with a 10 % chance (0 to 9 out
	/// of 0 to 99).
	/// </summary>
	public override void doBeforeLeaving()
	{
		if(isPlayer() && _slots_result_data.win_line_value > 0)
		{
			showMultipleCoin();
            int rate = UnityEngine.Random.Range(0, 100);            
            bool isPlaySound = (rate < 10) ? true : false;
			if (isBigWin() && isPlaySound)
			{
				playSound(SoundType.Smile);
			}
		}		
	}
	
	
	/// <summary>
	/// In-place Fisher–Yates shuffle. Lists with zero or one entry are left as they are.
	/// </summary>
	void shuffle<T>(IList<T> deck) {
 
		System.Random rand = new System.Random ();
		
		for (int n = deck.Count - 1; n > 0; n--)
		{
		    int k = rand.Next (n + 1);
		    T temp = deck [n];
		    deck [n] = deck [k];
		    deck [k] = temp;
		  }
	}
	
	/// <summary>
	/// Only the local player hears these sounds.
	/// </summary>
	private void playSound(SoundType sound)
	{
		if(isPlayer())
		{
			int temp = (int)sound; 
			string sound_name = string.Format("bonus_{0}", temp);
			cs_main.getInstance.getCsAudioM.playEffectSound(sound_name, false);			
		}
	}
	
	/// <summary>
	/// Shifts the main grid down by 50.5 for type 1, or back to the original for type 0. It
	/// recomputes the Y bounds and moves every cell, the line layer and the prize manager by the
	/// same amount.
	/// </summary>
	public void resetPosition(int type)
	{
		float number = 50.5f;
		if(type == 0)
		{
			number = 0f;
		}
		FINAL_Y = OP_Y + OFF_Y * _height - number;
		READY_Y = OP_Y - number;
		for (int i = 0; i < _width; i++)
		{
			for (int j = 0; j < _height; j++)
			{
				//FINAL部份
				float op_x = OP_X + OFF_X * i;
				float op_y = OP_Y + OFF_Y * j - number;
				
				GameObject machine = _scrpit_plate[_plate_id[i * _height + j]].gameObject;
				machine.transform.localPosition = new Vector3(op_x, op_y, 0);
				
				_scrpit_plate[_plate_id[i * _height + j]].resetPosition();
				
			}
		}
		
		//慣線
		Vector3 lineV3 = getCsSlotLineLayer().GetPosition();
		Vector3 prizeV3 = getCsSlotPrizeManager().transform.localPosition;
		
		// Both layers are placed at y = -number, using the line layer's x and z.
		getCsSlotLineLayer().SetPosition(new Vector3(lineV3.x, -number, lineV3.z));
		getCsSlotPrizeManager().transform.localPosition = new Vector3(lineV3.x, -number, lineV3.z);
		
	}
	
	/// <summary>
	/// change 1 marks every strip cell as free-game, and any other value clears the flag. Each cell
	/// then refreshes its background and position.
	/// </summary>
	public void setFreeGameStateForSPlate(int change)
	{
		bool isChange = false;
		if(change == 1)
		{
			isChange = true;
		}
		for (int i = 0; i < _slot_plate_2.Length; i++)
		{
			cs_slot_plate_sanguoheroes s = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
			s._isFreeGame = isChange;
			s.changeBG();
			s.resetPos();
		}
	}
	
	/// <summary>
	/// change 1 moves the news panel 1000 units to the right of its original position, and any
	/// other value restores it.
	/// </summary>
	public void setNewsPosition(int change)
	{
		Transform t = cs_slot_main.getInstance.getNguiNews.UIObj.transform;
		if(change == 1)
		{
			t.localPosition = new Vector3(news_org_pos.x + 1000, news_org_pos.y, news_org_pos.z);
		}
		else{
			t.localPosition = news_org_pos;
		}
	}
	
	/// <summary>
	/// The unions battle panel takes precedence when both panels exist. One of the two must exist,
	/// since t is used unconditionally.
	/// </summary>
	public void setTournamentPosition(int change)
	{ 
		Transform t = null;
		if(cs_slot_main.getInstance.getNguiTournamentInGame != null)
		{
			 t = cs_slot_main.getInstance.getNguiTournamentInGame.panelGameObj.transform;
		}
		
		if(cs_slot_main.getInstance.getNguiUnionsBattleInGame != null)
		{
			 t = cs_slot_main.getInstance.getNguiUnionsBattleInGame.panelGameObj.transform;
		}
		
		if(change == 1)
		{
			t.localPosition = new Vector3(tournament_org_pos.x + 1000, tournament_org_pos.y, tournament_org_pos.z);
		}
		else{
			t.localPosition = tournament_org_pos;
		}
	}
	/// <summary>
	/// Moves the boss fight panel relative to the tournament panel's original position captured in
	/// Start.
	/// </summary>
	public void setBossFightPosition(int change)
	{
		Transform t = cs_slot_main.getInstance.getNguiBossFightInGame.panelGameObj.transform;
		if(change == 1)
		{
			t.localPosition = new Vector3(tournament_org_pos.x + 1000, tournament_org_pos.y, tournament_org_pos.z);
		}
		else{
			t.localPosition = tournament_org_pos;
		}
	}
	
	public void setSideBarPosition(int change)
	{
		Transform t = cs_slot_main.getInstance.getNguiSideBar.panelGameObj.transform;
		if(change == 1)
		{
			t.localPosition = new Vector3(sidebar_org_pos.x + 1000, sidebar_org_pos.y, sidebar_org_pos.z);
		}
		else{
			t.localPosition = sidebar_org_pos;
		}
	}
	
	/// <summary>
	/// Restores the base layout outside the normal spin flow. Each strip cell shows the last
	/// free-spin strip frame if one exists, otherwise its current frame. Gun frames are left
	/// untouched, and other seats' frames are shifted by 26. It then resets the news panel and slot
	/// state.
	/// </summary>
	public void closeSanguoHeroesSecne()
	{
		resetPosition(0);
		cs_slot_main.getInstance.changeSanguoHerosBG(0);
		setFreeGameStateForSPlate(0);
		
		for (int i = 0; i < _slot_plate_2.Length; i++)
		{
			GameObject _obj = _slot_plate_2[i];
			cs_slot_plate_sanguoheroes splate = _obj.GetComponent<cs_slot_plate_sanguoheroes>();
			IconSprite sprite = _obj.GetComponent<IconSprite>();
			int _frame_index = splate._now_plate;
			int z_index = 5 - splate.plateID;
			if(last_freespin_upData[z_index] != 0)
			{
				_frame_index = last_freespin_upData[z_index];
			}
			splate._isFreeGame = false;
			
			if(_frame_index == gun_108_indx || _frame_index == gun_109_index || _frame_index == gun_110_index)
			{
				
			}
			else if(isPlayer()){
				sprite.SetFrame(_frame_index);
			}
			else{
				sprite.SetFrame(_frame_index + 26);
			}
			splate.resetPos();
		}
		
		setNewsPosition(0);
		initSlotState();
	}
	
	/// <summary>
	/// Zeroes the decoded free-spin strip, which makes last_freespin_upData[0] &gt; 0 checks fail.
	/// </summary>
	private void resetLastFreeSpinUpData()
	{
		for(int i = 0; i < last_freespin_upData.Length; i++)
		{
			last_freespin_upData[i] = 0;
		}
	}
	
	/// <summary>
	/// Called after the last gun fires. For a winning spin, main cells whose current frame differs
	/// from the result are set back, but frame 25 where 0 was expected is accepted. The strip cell
	/// with plateID 1 is always set to the fifth decoded strip frame.
	/// </summary>
	private void checkIconData()
	{
		for(int i = 0; i < list_result_data.Count; i++)
        {
			cs_slot_plate p = _slot_plate[i].GetComponent<cs_slot_plate>();
			if(p._now_plate != list_result_data[i])
			{
				if(p._now_plate == 25 && list_result_data[i] == 0)
				{
					continue;
				}
				
				if(_slots_result_data.win_line_value > 0)
				{
					p._final_plate =  list_result_data[i];
					p.changeFinalEndPlate();
				}
			}
		}
		
		for(int i = 0; i < list_result_up_data.Count; i++)
        {
			cs_slot_plate_sanguoheroes p = _slot_plate_2[i].GetComponent<cs_slot_plate_sanguoheroes>();
			// For other seats, gun frames get the same +26 shift used elsewhere.
			if(p.plateID == 1 && p._final_plate != list_result_up_data[4])
			{
				p._final_plate =  list_result_up_data[4];
				
				if(!isPlayer()){
					if(p._final_plate == gun_108_indx || p._final_plate == gun_109_index || p._final_plate == gun_110_index){
						p._final_plate += 26;
					}
				}
				
				
				p.changeFinalEndPlate();
			}
		}
	}
}
