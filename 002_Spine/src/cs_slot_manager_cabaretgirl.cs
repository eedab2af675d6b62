/*
 * Drives a five-column slot machine with a bonus fever mode that swaps the reels for a grid of
 * coin plates, for the local player's seat and for other players' seats. initPlate builds the
 * plate grid and per-column flags, Start looks up scene objects and applies those flags, and
 * runSlot stores the result, assigns final symbols and starts spinPlatePlane. Each plate that
 * stops calls stop or SlotStop, and when the count reaches the plate total, afterStop runs the
 * end-of-spin callback and records a prize coroutine name in _animation_name. The fever coroutines
 * slide the fever screen in and out with HOTween and share _feverState, bFever and _pervPlate
 * across spins. Only the local player's seat plays sounds, Spine singers and the fever board,
 * while other seats show cloned small items instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine;
using Spine.Unity;

public class cs_slot_manager_cabaretgirl : cs_slot_manager {
	//========================================================================//
	// var
	//========================================================================//
	private SkeletonAnimation[] _singerAnim = new SkeletonAnimation[5];
	/// <summary>
	/// Per-column singer objects for the local player: the Spine object, its SkeletonAnimation in
	/// _singerAnim and a static object in _staticSpine, all found by path in Start.
	/// </summary>
	private GameObject[] _singerGameObj = new GameObject[5];
	private GameObject[] _staticSpine = new GameObject[5];
	
	private GameObject _bgGroup;
	private GameObject _horizontalLineGroup;
	private GameObject _feverGroup;
	private GameObject _feverGroupScreen;
	private GameObject _feverGroupWord;
	private GameObject _feverBoard;
	private GameObject[] _feverLightNum = new GameObject[3];
	private GameObject[] _feverDarkNum = new GameObject[3];
	private UILabel _feverLabelBet;
	private cs_scroll_value _feverLabelTotalBet;
	private cs_scroll_value _feverLabelReward;
	private GameObject _freeSpinInfo;

	private GameObject _originalSmailCabaretgirl;
	private GameObject[] _otherSmailCabaretgirl = new GameObject[5];
	private GameObject _originalFever;
	private GameObject _otherFever;

	/// <summary>
	/// True for a column whose four symbols include symbol type 1. Set by initPlate and runSlot,
	/// cleared by initSlotState, and read to show singers or small cabaretgirl clones for that
	/// column.
	/// </summary>
	private bool[] _bRowChangeShowSprite = new bool[5];
	
	private bool bFeverIntoShow = false;
	private bool bFever = false;
	private bool bInFreeSpin = false;
	private bool bFeverCoinLock = false;
	/// <summary>
	/// Return value of registerPrizeLayer for the current spin; playFeverPlate shows the prize
	/// layer only when it is non-zero.
	/// </summary>
	private int prizeNum = 0;

	/// <summary>
	/// Symbol types of the previous spin, kept by reference from the result data; a fever plate
	/// holding the same coin type again does not spin.
	/// </summary>
	private int[] _pervPlate = null;
	/// <summary>
	/// Count of playable plates (MAX_PLATE minus the five background cells). It is also the size of
	/// _cs_nineSquare_plate and the stop total in stop().
	/// </summary>
	private int _feverMaxPlate;
	/// <summary>
	/// FEVER_NONE or FEVER_RUN. It is set to FEVER_RUN when fever opens or another seat's fever
	/// item shows, and back to FEVER_NONE in playFeverPlateEnd. It steers both prize-layer
	/// registration and afterStop's choice of coroutine.
	/// </summary>
	private int _feverState = FEVER_NONE;
	private double _feverTotalBet;
	private int _feverTotalCoin;

	private int _otherfeverState;
	/// <summary>
	/// Start frames kept only for other players' seats, so initPlateEnd can decide whether to show
	/// their fever item.
	/// </summary>
	private int[] _startFrameWithOther = null;

	protected cs_slot_plate_cabaretgirl_fever[] _cs_nineSquare_plate;

	protected cs_slot_prize_manager_cabaretgirl _cs_cabaretgirl_prize_manager = null;

	//========================================================================//
	// const
	//========================================================================//
	private const string SPRITE_BACKGROUND_LINK = "SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/";
	private const string UIROOT_LINK = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/";

	/// <summary>
	/// Coin symbol types 16 to 26 and their multipliers, summed over the board by countFeverBet;
	/// symbol types not listed add nothing.
	/// </summary>
	private Dictionary<int, int> ICON_TO_BET = new Dictionary<int, int> () {
		{ 16, 20 },
		{ 17, 45 },
		{ 18, 90 },
		{ 19, 135 },
		{ 20, 180 },
		{ 21, 225 },
		{ 22, 270 },
		{ 23, 315 },
		{ 24, 360 },
		{ 25, 405 },
		{ 26, 450 }
	};

	/// <summary>
	/// Values of _feverState.
	/// </summary>
	private const int FEVER_NONE = 0;
	private const int FEVER_RUN = 1;

	//========================================================================//
	// function
	//========================================================================//
	protected cs_slot_prize_manager_cabaretgirl getCabaretgirlPrizeManager() {
		// Looks up the component once on the base prize manager and caches it; later calls return
		// the cached one.
		if (_cs_cabaretgirl_prize_manager == null) {
			_cs_cabaretgirl_prize_manager = _slot_prize_manager.GetComponent<cs_slot_prize_manager_cabaretgirl> ();
		}
		return _cs_cabaretgirl_prize_manager;
	}

	void Start() {
		// Columns are numbered from 1 in the object names, so index 0 finds Spine1 and
		// StaticSpine1.
		for (int i = 0; i < 5; i++) {
			_singerGameObj [i] = GameObject.Find (SPRITE_BACKGROUND_LINK + "Spine" + (i + 1).ToString ());
			_singerAnim [i] = _singerGameObj [i].GetComponent<SkeletonAnimation> ();
			_staticSpine [i] = GameObject.Find (SPRITE_BACKGROUND_LINK + "StaticSpine" + (i + 1).ToString ());
		}

		_bgGroup = GameObject.Find(SPRITE_BACKGROUND_LINK + "BgGroup");
		_horizontalLineGroup = GameObject.Find(SPRITE_BACKGROUND_LINK + "BG_line_horizontal_group");
		_feverGroup = GameObject.Find(SPRITE_BACKGROUND_LINK + "FeverGroup");
		_feverGroupScreen = GameObject.Find(SPRITE_BACKGROUND_LINK + "FeverGroup/screen");
		_feverGroupWord = GameObject.Find(SPRITE_BACKGROUND_LINK + "FeverGroup/word");
		_feverBoard = GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board");		
		for (int i = 0; i < _feverDarkNum.Length; i++) {
			_feverLightNum[i] = GameObject.Find (UIROOT_LINK + "menu_button_2/fever_board/LightNum/num" + (i+1).ToString());
			_feverDarkNum[i] = GameObject.Find (UIROOT_LINK + "menu_button_2/fever_board/DarkNum/num" + (i+1).ToString());
		}
		_feverLabelBet = GameObject.Find (UIROOT_LINK + "menu_button_2/fever_board/LabelBet").GetComponent<UILabel>();
		_feverLabelTotalBet = GameObject.Find (UIROOT_LINK + "menu_button_2/fever_board/LabelTotalBet").GetComponent<cs_scroll_value>();
		_feverLabelReward = GameObject.Find (UIROOT_LINK + "menu_button_2/fever_board/LabelReward").GetComponent<cs_scroll_value>();
		_freeSpinInfo = GameObject.Find (UIROOT_LINK + "free_spin_info");

		// Other players' seats get their own clones of the small cabaretgirl and fever items,
		// parented to this machine and hidden until needed.
		if (!isPlayer ()) {
			_originalSmailCabaretgirl = GameObject.Find (SPRITE_BACKGROUND_LINK + "OtherPlayerItem/smallCabaretgirl");
			for (int i = 0; i < 5; i++) {
				_otherSmailCabaretgirl [i] = Instantiate (_originalSmailCabaretgirl) as GameObject;
				_otherSmailCabaretgirl [i].transform.parent = this.gameObject.transform;
				// Clones sit 170 units apart starting at x -509, so the five land at -509, -339,
				// -169, 1 and 171.
				_otherSmailCabaretgirl [i].transform.localPosition = new Vector3(-509 + i * 170, 58, 0);
				_otherSmailCabaretgirl [i].transform.localScale = new Vector3(1.05f, 1.05f, 1);
				_otherSmailCabaretgirl [i].SetActive (false);
			}
			_originalFever = GameObject.Find (SPRITE_BACKGROUND_LINK + "OtherPlayerItem/fever");
			_otherFever = Instantiate (_originalFever) as GameObject;
			_otherFever.transform.parent = this.gameObject.transform;
			_otherFever.transform.localPosition = new Vector3(-177, 38, 0);
			_otherFever.transform.localScale = new Vector3(5.8f, 5.8f, 0);
			_otherFever.SetActive (false);
		}
		// Runs last because it needs the objects found and cloned above.
		initGameObjectEnd ();
	}

	private void initGameObjectEnd() {
		// Applies the column flags computed by initPlate; if initPlate has not run, all flags are
		// false and every object stays hidden.
		for (int i = 0; i < _bRowChangeShowSprite.Length; i++) {
			GameObject show = isPlayer() ? _staticSpine[i] : _otherSmailCabaretgirl[i] as GameObject;
			show.SetActive (_bRowChangeShowSprite[i]);
		}

		// Uses _otherFever created in Start and _startFrameWithOther stored by initPlate.
		initPlateEnd ();
	}

	public override void initPlate(GameObject obj, int[] start_frame) {
		// Reads the table's bet id to find this slot's id, its VIP flag and, when configured, the
		// change-show mode in _vipMode.
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID ();
		_slot_id = cs_xml_data.getInstance.getSlotID (bet_id);
		_isVipSlot = cs_xml_data.getInstance.isVipSlot (_slot_id) > 0 ? true : false ;
		_isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot (_slot_id);
		cs_changeshow_data_xml csdx = cs_xml_data.getInstance.getVipChangeShowData ("slot_id", _slot_id);
		if (csdx != null) {
			_vipMode = csdx.getShowType;
		}
		
		// _feverMaxPlate leaves out the five background cells, the first cell of each column.
		MAX_PLATE = _width * _height;
		_feverMaxPlate = MAX_PLATE - 5;

		_slot_plate = new GameObject[MAX_PLATE];
		_cs_nineSquare_plate = new cs_slot_plate_cabaretgirl_fever[_feverMaxPlate];

		// Maps the column-major grid index (w * _height + h) to a plate id. The first cell of each
		// column gets a background id 20 to 24, and the rest get playable ids 0 to 19 in order.
		// With _height 5, for example, w 1 and h 0 give index 5 and id 21, while w 1 and h 1 give
		// index 6 and id 4.
		_plate_id = new int[] { 20, 0, 1, 2, 3, 21, 4, 5, 6, 7, 22, 8, 9, 10, 11, 23, 12, 13, 14, 15, 24, 16, 17, 18, 19 };
		for (int w = 0; w < _width; w++) {
			for (int h = 0; h < _height; h++) {
				float _cur_x = (OP_X + OFF_X * w);
				float _cur_y = (OP_Y + OFF_Y * h);
				GameObject objClone = Instantiate(obj) as GameObject;
				objClone.AddComponent<cs_slot_plate_cabaretgirl> ();
				objClone.transform.parent = this.gameObject.transform;
				objClone.transform.localScale = new Vector3(1, 1, 1);
				objClone.transform.localPosition = new Vector3(_cur_x, _cur_y, 0);
				objClone.transform.name = "plate_" + _plate_id [(w * _height) + h];
				objClone.GetComponent<cs_slot_plate_cabaretgirl> ().addCycleNum (w);
				// _slot_plate is indexed by plate id, not grid position, so entries 0 to 19 are
				// the playable plates that later loops walk.
				_slot_plate [_plate_id [(w * _height) + h]] = objClone;

				IconSprite ts = objClone.GetComponent<IconSprite>();
				if (ts != null) {
					// Start frames are 1-based symbol types, hence the minus one. Background cells
					// get a random frame 0 to 13, because integer Random.Range excludes 14.
					if (_plate_id [(w * _height) + h] < 20) { // plate then init
						int sprite_index = start_frame [_plate_id [(w * _height) + h]] - 1;	
						ts.SetFrame (sprite_index);
					} else { // _background then random init
						int _rand_num = Random.Range (0, 14);
						ts.SetFrame (_rand_num);
					}
				}
				
				// Playable ids rise in traversal order, so the k-th position added belongs to
				// plate k.
				if (_plate_id [(w * _height) + h] < 20) {
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(_cur_x, _cur_y, 0));
				}
			}
		}
		
		// Each playable plate has a fever plate child at FeverPlate/RotationBase, cached here by
		// plate index.
		for (int i = 0; i < _feverMaxPlate; i++) {
			_cs_nineSquare_plate[i] = getFeverPlateScript(i);
			_cs_nineSquare_plate[i].SetRange(0, 25);
			_cs_nineSquare_plate[i].initSlot(0, i, false);
		}

		// Check bSpine
		for (int i = 0; i < 5; i++) {
			// Symbols come in groups of four per column, and the first symbol type 1 in a group
			// sets that column's flag and ends its scan. For example, start_frame[9] == 1 falls in
			// i 2 and sets _bRowChangeShowSprite[2].
			for (int j = 0; j < 4; j++) {
				if (start_frame [i * 4 + j] == 1) {
					_bRowChangeShowSprite[i] = true;
					break;
				}
			}
		}
		getCsSlotPrizeManager().seatID = _seat_id;

		// SetOther
		if (!isPlayer()) {
			// Stored by reference for initPlateEnd.
			_startFrameWithOther = start_frame;
		}
	}
	
	private void initPlateEnd() {
		// SetOther
		int count = 0;
		if (!isPlayer()) {
			// Nothing to check until initPlate has stored the frames.
			if (_startFrameWithOther == null) {
				return;
			}
			uint netId = cs_main.getInstance.getCsGc.getNetIdFromSeatId [_seat_id];
			// Only a seat that maps to a non-zero net id is checked. Three or more start frames of
			// type 15 or above show that seat's fever item and set FEVER_RUN.
			if (netId != 0) {
				for (int i = 0; i < _startFrameWithOther.Length; i++) {
					if (_startFrameWithOther[i] - 1 >= 14) count++;
				}				
				if (count >= 3) {
					_otherFever.SetActive(true);
					_feverState = FEVER_RUN;
				}
			}
		}
	}

	protected cs_slot_plate_cabaretgirl_fever getFeverPlateScript(int index) {
		// Expects a FeverPlate/RotationBase child holding the fever script; callers pass indexes
		// up to _feverMaxPlate - 1, so only playable plates are read.
		cs_slot_plate_cabaretgirl_fever csnps = _slot_plate[index].transform.Find("FeverPlate/RotationBase").GetComponent<cs_slot_plate_cabaretgirl_fever>();
		return csnps;
	}

	public override void initSlotState() {
		// Column flags are cleared before the base reset so runSlot can recompute them from the
		// new result.
		for (int i = 0; i < _bRowChangeShowSprite.Length; i++) {
			_bRowChangeShowSprite[i] = false;
		}
		base.initSlotState ();
	}

	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin) {
		// Cleared first and assigned again only after final symbols and column flags are set.
		// spinPlatePlane and runOutFeverScreen read it, so the assignment must come before
		// BreakLineReturnToFever and the coroutine start.
		_slots_result_data = null;
		_is_free_spin = free_spin;

		// Hides the previous spin's singers or small cabaretgirl clones before the reels move.
		if (isPlayer ()) {
			StopSpine();
			for (int i = 0; i < _staticSpine.Length; i++) {
				_staticSpine [i].SetActive (false);
			}
		} else {
			for (int i = 0; i < _otherSmailCabaretgirl.Length; i++) {
				_otherSmailCabaretgirl [i].SetActive (false);
			}
		}
		initSlotState ();
		hideAllLine ();
		
		// During fever the totals are recounted from the new result, and the local fever plates
		// are reset before spinning.
		if (_feverState == FEVER_RUN && isPlayer()) {
			countFeverBet(slots_result_data);
			for (int i = 0; i < _feverMaxPlate; i++) {				
				_cs_nineSquare_plate[i].resetSpin();
			}
		}
		
		// Picks the end-of-spin callback that afterStop runs once: the normal or free-spin
		// handler, each replaced by its jackpot variant when special_event is 1.
		if (!_is_free_spin) {
			_spinEndCallback = new spinEndCallback (onSpinComplete);
			if (slots_result_data.special_event == 1) {
				_spinEndCallback = new spinEndCallback(onJackpotSpinComplete);
			}
		} else {
			_spinEndCallback = new spinEndCallback (onFreeSpinComplete);
			if (slots_result_data.special_event == 1) {
				_spinEndCallback = new spinEndCallback(onJackpotFreeSpinComplete);
			}
		}
		
		// registerPrizeLayer receives the current fever state, so the same result can register
		// differently during fever.
		prizeNum = getCabaretgirlPrizeManager().registerPrizeLayer(slots_result_data, seatID, _feverState);
		
		// Change-show results also pass the VIP mode and the first-stage symbol to each plate. All
		// symbol types are 1-based and become 0-based frames.
		if (_isChangeShowSlot && slots_result_data.vipAnim > 0 &&
		    slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL) {
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
				cs_slot_plate_cabaretgirl cps = _slot_plate[i].GetComponentInChildren<cs_slot_plate_cabaretgirl>();
				cps._vipMode = _vipMode;
				cps._final_plate = slots_result_data.source_symbol_types[i] - 1;
				cps._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
			}
		} else {
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
				cs_slot_plate_cabaretgirl cps = _slot_plate[i].GetComponentInChildren<cs_slot_plate_cabaretgirl>();
				cps._final_plate = slots_result_data.source_symbol_types[i] - 1;
			}
		}

		// In fever the same symbols also go to the fever plates, indexed by plate id.
		if (bFever) {
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
				cs_slot_plate_cabaretgirl_fever cpsf = _cs_nineSquare_plate [i];
				cpsf._final_plate = slots_result_data.source_symbol_types [i] - 1;
			}
		}
		
		// Check bSpine
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 4; j++) {
				if (slots_result_data.source_symbol_types [i * 4 + j] == 1) {
					_bRowChangeShowSprite[i] = true;
					break;
				}
			}
		}
		_slots_result_data = slots_result_data;
		// When this ShowType and ShowData combination comes with a bonus, fever is entered at once
		// without the intro tween.
		if (slots_result_data.bonus && slots_result_data.ShowType != null && slots_result_data.ShowType[0] == 12 &&
			slots_result_data.ShowDataA[0] == 1 && slots_result_data.ShowDataB[0] == 0) {
			BreakLineReturnToFever();
		}
		StartCoroutine ("spinPlatePlane");
	}
	/// <summary>
	/// Starts the plates spinning: in fever only the fever plates, otherwise every grid cell,
	/// column by column.
	/// </summary>
	protected override IEnumerator spinPlatePlane() {
		bool fastSpin = _slots_result_data.fastspin;
		if (bFever) {
			bFeverCoinLock = false;
			PlayMusicFever();
			for (int _cur = 0; _cur < _feverMaxPlate; _cur++) {
				cs_slot_plate_cabaretgirl_fever cpsnf = _cs_nineSquare_plate[_cur];
				_slot_plate [_cur].transform.Find ("FeverPlate").gameObject.SetActive (true);
				if (_pervPlate != null) {
					// A plate spins unless it held the same coin symbol last spin. A changed coin
					// sets bFeverCoinLock so the lock sound plays when the reels stop. A plate
					// that does not spin calls stop directly, so it still counts toward the
					// stop total.
					if (_slots_result_data.source_symbol_types [_cur] - 1 < 15 || _pervPlate [_cur] != _slots_result_data.source_symbol_types [_cur]) {
						if (_slots_result_data.source_symbol_types [_cur] - 1 >= 15 && _pervPlate [_cur] != _slots_result_data.source_symbol_types [_cur]) {
							bFeverCoinLock = true;
						}
						cpsnf.Spin (fastSpin, false);
					} else {
						stop();
					}
				} else {
					cpsnf.Spin (fastSpin, false);
				}
			}
		} else {
			// set Begin
			for (int _row = 0; _row < _width; _row++) {
				// Walks the column's cells in grid order and maps each to its plate through
				// _plate_id, so background cells spin too.
				for (int i = _row * _height; i < _height + _row * _height; i++) {
					cs_slot_plate_cabaretgirl cps = _slot_plate[_plate_id[i]].GetComponent<cs_slot_plate_cabaretgirl>();
					
					// In change-show mode 4, the column matching getSpSymbolRow spins with the
					// second argument true and every other column with false.
					if (_isChangeShowSlot && _vipMode == 4) {
						cs_changeshow_data_xml csdx = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
						if (csdx != null) {
							if (_row == csdx.getSpSymbolRow) {
								cps.Spin(fastSpin, true);
							} else {
								cps.Spin(fastSpin, false);
							}
						} else {
							cps.Spin(fastSpin, false);
						}
					} else {
						cps.Spin(fastSpin, false);
					}
				}
				// Yielding one frame per column starts the columns one after another.
				yield return null;
			}
		}
		
		// Saved for the next fever spin's comparison. It is set after the spins start, so the
		// comparison above always sees the previous result.
		_pervPlate = _slots_result_data.source_symbol_types;
		yield return null;
	}

	/// <summary>
	/// Counts stops toward the playable plate count (20 with a 5 by 5 grid); spinPlatePlane calls
	/// it directly for fever plates that do not spin. At the total, the lock sound plays if flagged
	/// and afterStop runs.
	/// </summary>
	public override void stop() {
		_stop_conut++;
		playSound_reelStop(-1);
		int max = _width * _height - 5;
		if (_stop_conut >= max) {
			if (bFeverCoinLock) PlaySoundFeverCoinLock();
			GameStateSubject.Instance.SubjectNotify (1015, null);
			
			afterStop();
		}
	}
	/// <summary>
	/// Counts every grid cell, background cells included. When all have stopped, change-show mode 4
	/// with a VIP animation plays the singer show first; every other case goes straight to
	/// afterStop.
	/// </summary>
	public override void SlotStop(int plateIndex = -1) {
		_stop_conut ++;
		playSound_reelStop(-1);
		int max = _width * _height;
		if (_stop_conut >= max) {
			GameStateSubject.Instance.SubjectNotify (1015, null);
			if (_isChangeShowSlot && _slots_result_data.vipAnim > 0) {
				if (_vipMode == 4) {
					StartCoroutine(playVipAction_mode1(isPlayer()));
				} else {
					afterStop();
				}
			} else {
				afterStop();
			}
		}
	}

	protected override IEnumerator playVipAction_mode1(bool isPlayer) {
		// The local player sees the flagged singers and hears the show sound, and afterStop waits
		// two seconds for them; other seats go through playOtherPlayersVipAction.
		if (isPlayer) {
			StartCoroutine(PlaySpine());
			PlaySoundCabaretgirlShow();
			yield return new WaitForSeconds(2);

			afterStop();
		} else {
			StartCoroutine(playOtherPlayersVipAction());
		}
	}

	protected override IEnumerator playOtherPlayersVipAction() {
		// Run other player's vipAction;
		for (int i = 0; i < _bRowChangeShowSprite.Length; i++) {
			// Other seats show a small cabaretgirl clone for each flagged column instead of the
			// Spine singers.
			if (_bRowChangeShowSprite[i]) {
				_otherSmailCabaretgirl[i].SetActive(true);
			}
		}
		
		// start real afterStop
		_stop_conut = 0;
		afterStop();
		yield break;
	}

	protected override void afterStop() {
		// The callback runs at most once per spin because it is cleared after the call; runSlot
		// sets a new one each spin.
		if (_spinEndCallback != null)
		{
			_spinEndCallback(_slots_result_data);
			this._spinEndCallback = null;
		}
		
		// Notifies listeners with the seat id and the line win value as a two-item list.
		ArrayList win_line = new ArrayList ();
		win_line.Add (_seat_id);
		win_line.Add (_slots_result_data.win_line_value);
		GameStateSubject.Instance.SubjectNotify (999, win_line);
		
		// Fever state and the bonus flag decide first. A bonus outside fever enters fever, a bonus
		// in fever continues it, and no bonus in fever ends it. For example, FEVER_RUN with bonus
		// false picks playFeverPlateEnd.
		if (_feverState == FEVER_NONE && _slots_result_data.bonus) {
			_animation_name = "playBonusAnimationThenSend";
			_run_prize_animation = true;
		} else if (_feverState == FEVER_RUN && _slots_result_data.bonus) {
			_animation_name = "playFeverPlate";
			_run_prize_animation = true;
		} else if (_feverState == FEVER_RUN && !_slots_result_data.bonus) {
			_animation_name = "playFeverPlateEnd";
			_run_prize_animation = true;
		} else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0) {
			if (_slots_result_data.win_line_number > 0 || _slots_result_data.special_event == 1 ||
			    _slots_result_data.special_event == 5 || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0) {
				
				// ====================================================
				// Close BG Music
				// ====================================================
				if (isPlayer()) {
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				}
				
				if (_slots_result_data.scatter) {
					_animation_name = "playFreeSpinAnimationThenSend";
					playSound_winScatter();
					if (isPlayer()) {
						playSlotAnimation(800);
					}
					
				} else if (_slots_result_data.special_event == 1) {
					_animation_name = "playFullPrizeAnimation";
					changeState(3);
					playSound_winJackpot();
					
					if (isPlayer()) {
						playSlotAnimation(1300);
					}
				} else if (_slots_result_data.special_event == 5) {
					_animation_name = "playFullPrizeAnimation";
					changeState(6);
					PlaySoundMachineJP();
					
					if (isPlayer()) {
						playSlotAnimation(1400);
					}
				} else if (_slots_result_data.special_event == 2) {
					_animation_name = "playFullPrizeAnimation";
					changeState(5);
					playSound_winLine();
					
					if (isPlayer()) {
						playSlotAnimation(1200);
					}
				} else if (isBigWin()) {
					_animation_name = "playFullPrizeAnimation";
					changeState(2);
					playSound_winLine();
					
					if (isPlayer()) {
						playSlotAnimation(1100);
					}
				} else if (_is_free_spin) {
					_animation_name = "playLinePrizeAnimationThenSend";
					
					playSound_winLine();
				} else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch) {
					_animation_name = "playLinePrizeAnimationThenSend";
					
					playSound_winLine();
				} else {
					// The fallback plays the full prize animation, and for the local player it
					// also sends action 9 here.
					_animation_name = "playFullPrizeAnimation";
					
					if (isPlayer()) {
						cs_net_sender_slots.getInstance.sendAction(9);
						playSound_winLine();
						playSlotAnimation(600);
					}
				}
				
				_run_prize_animation = true;
			}
		} else {
			// With no win, the local player still sends action 9, which the prize coroutines
			// otherwise send at their end.
			if (isPlayer()) {
				cs_net_sender_slots.getInstance.sendAction(9);
			}
		}
		
		// Reset so the next spin counts stops from zero.
		_stop_conut = 0;
		doBeforeLeaving();
	}

	protected override IEnumerator playBonusAnimationThenSend() {
		// Collects the winning line ids so the lines can blink: two rounds of 0.25 s shown and 0.2
		// s hidden, then a 0.5 s pause.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
			StartCoroutine(hideReelEffect(0.5f));
		}
		
		if (win_line.Length > 0) {
			yield return new WaitForSeconds(0.1f);
			
			int count = 0;
			while(count < 2) {
				for (int i = 0; i < win_line.Length; i++) {
					showPrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.25f);
				for (int i = 0; i < win_line.Length; i++) {
					hidePrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.2f);
				
				count ++;
			}
			yield return new WaitForSeconds(0.5f);
		}

		// Bonus plates are hidden while the prize layer shows for 1.7 s, then restored. After 1.8
		// s the fever intro runs, and only the local player's intro returns true and adds a 2 s
		// wait.
		SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;
		for (int i = 0; i < bonus_data.loc.Length; i++) {
			_slot_plate[bonus_data.loc[i]].SetActive(false);
		}

		getCsSlotPrizeManager().showPrize(0);
		PlaySoundFeverCoinLock();
		yield return new WaitForSeconds(1.7f);
		getCsSlotPrizeManager().hidePrize(0);

		for (int i = 0; i < bonus_data.loc.Length; i++) {
			_slot_plate[bonus_data.loc[i]].SetActive(true);
		}
		yield return new WaitForSeconds(1.8f);
		if (PlayFeverIntoShow()) {
			PlaySoundFeverInto();
			yield return new WaitForSeconds(2f);
		}
		
		if (GameConfig.DEBUG) {
			Debug.Log ("playBonusAnimationThenSend 結束準備進入下一個狀態");
		}
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(9);
		}
	}

	private void BreakLineReturnToFever() {
		// Puts the fever screen and word at y -963 directly and opens fever without the intro
		// tween; other seats only show their fever item.
		if (isPlayer()) {
			Vector3 oriPos = _feverGroupScreen.transform.localPosition;
			Vector3 oriPos2 = _feverGroupWord.transform.localPosition;
			Vector3 endPos = _feverGroup.transform.localPosition;
			_feverGroupScreen.transform.localPosition = new Vector3(oriPos.x, -963, oriPos.z);
			_feverGroupWord.transform.localPosition = new Vector3(oriPos2.x, -963, oriPos2.z);
			runOutFeverScreen();
		} else {
			_otherFever.SetActive(true);
			_feverState = FEVER_RUN;
		}
	}

	/// <summary>
	/// Plays the fever intro for the local player: screen, then word, slide to y -963 over 0.5 s
	/// each. The third tween targets the group's current position, so it only delays
	/// runOutFeverScreen until 1.5 s after play. Returns false for other seats.
	/// </summary>
	private bool PlayFeverIntoShow() {
		if (isPlayer()) {
			Vector3 oriPos = _feverGroupScreen.transform.localPosition;
			Vector3 oriPos2 = _feverGroupWord.transform.localPosition;
			Vector3 endPos = _feverGroup.transform.localPosition;
			// Free-spin info is hidden during fever, and bInFreeSpin records that
			// playFeverPlateEnd must restore it.
			if (_freeSpinInfo.activeSelf) {
				bInFreeSpin = true;
				_freeSpinInfo.SetActive(false);
			}
			Sequence sequence = new Sequence (new SequenceParms ());
			sequence.Append (HOTween.To (_feverGroupScreen.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (oriPos.x, -963, oriPos.z)).Ease (EaseType.EaseOutQuad)));
			sequence.Append (HOTween.To (_feverGroupWord.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (oriPos2.x, -963, oriPos2.z)).Ease (EaseType.EaseOutQuad)));
			sequence.Append (HOTween.To (_feverGroup.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (endPos.x, endPos.y, endPos.z)).OnComplete (runOutFeverScreen)));
			sequence.Play ();
			return true;
		} else {
			_otherFever.SetActive(true);
			_feverState = FEVER_RUN;
			return false;
		}
	}

	private void runOutFeverScreen() {
		// Moving the background group to z -20 and showing the line group set up the fever view.
		// bFever must be true before the next runSlot so that spin uses the fever plates.
		Vector3 _bgPos = _bgGroup.transform.localPosition;
		_bgGroup.transform.localPosition = new Vector3(_bgPos.x, _bgPos.y, -20);
		_horizontalLineGroup.SetActive (true);
		SetFeverFirstPlate ();
		bFever = true;
		_feverBoard.SetActive (true);
		// The bonus level picks the lit board number. Totals are counted from the same result
		// before the labels scroll to them.
		SetFeverBoardTime (_slots_result_data.win_bonus_data.level);

		_feverState = FEVER_RUN;
		countFeverBet (_slots_result_data);
		_feverLabelBet.text = GMethod.conversionCashPoint (_slots_result_data.play_bet, 3, ",");
		_feverLabelTotalBet.PlayScrollValue (_feverTotalCoin, 1, 1.5f);
		_feverLabelReward.PlayScrollValue (_feverTotalBet, 1, 1.5f);
	}

	/// <summary>
	/// Fever plates show the result at once: coin types (16 and above) stay in colour and the rest
	/// are grayed.
	/// </summary>
	private void SetFeverFirstPlate() {
		// init Fever Plate;
		for (int i = 0; i < _feverMaxPlate; i++) {
			_cs_nineSquare_plate[i]._final_plate = _slots_result_data.source_symbol_types[i] - 1;
			_cs_nineSquare_plate[i].SetFinalPlate();
			if (_slots_result_data.source_symbol_types[i] - 1 >= 15) {
				_cs_nineSquare_plate[i].SetAllGray(false);
			} else {
				_cs_nineSquare_plate[i].SetAllGray(true);
			}
			_slot_plate[i].transform.Find ("FeverPlate").gameObject.SetActive(true);
		}

		// Fever Screen Go Up;
		Vector3 oriPos = _feverGroupScreen.transform.localPosition;
		// Slides screen and word up to y -404 over 0.5 s.
		Vector3 oriPos2 = _feverGroupWord.transform.localPosition;
		HOTween.To (_feverGroupScreen.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3(oriPos.x, -404, oriPos.z)).Ease (EaseType.EaseOutQuad));
		HOTween.To (_feverGroupWord.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3(oriPos2.x, -404, oriPos2.z)).Ease (EaseType.EaseOutQuad));
	}

	/// <summary>
	/// Runs after a spin that continues fever. It updates the board level; when the prize layer
	/// registered a prize, it refreshes the labels and shows the prize for 1.7 s before sending
	/// action 9.
	/// </summary>
	private IEnumerator playFeverPlate() {
		if (isPlayer()) {
			SetFeverBoardTime (_slots_result_data.win_bonus_data.level);
			if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
				StartCoroutine(hideReelEffect(0.5f));
			}
			if (prizeNum != 0) {
				// Set Label
				_feverLabelBet.text = GMethod.conversionCashPoint (_slots_result_data.play_bet, 3, ",");
				_feverLabelTotalBet.PlayScrollValue (_feverTotalCoin, 1, 1.5f);
				_feverLabelReward.PlayScrollValue (_feverTotalBet, 1, 1.5f);
				
				getCsSlotPrizeManager().showPrize(0);
				yield return new WaitForSeconds(1.7f);
				getCsSlotPrizeManager().hidePrize(0);
			}
			
			cs_net_sender_slots.getInstance.sendAction(9);
		}
	}

	/// <summary>
	/// Ends fever for the local player: the prize shows for 1.7 s and action 9 is sent. The screen
	/// then slides down to y -963, the plates and view switch back while it is down, and it slides
	/// up to y -404.
	/// </summary>
	private IEnumerator playFeverPlateEnd() {
		if (isPlayer()) {
			if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
				StartCoroutine(hideReelEffect(0.5f));
			}
			getCsSlotPrizeManager().showPrize(0);
			yield return new WaitForSeconds(1.7f);
			getCsSlotPrizeManager().hidePrize(0);
			
			cs_net_sender_slots.getInstance.sendAction(9);
			
			Vector3 feverScreenPos = _feverGroupScreen.transform.localPosition;
			Sequence sequence = new Sequence (new SequenceParms ());
			HOTween.To (_feverGroupScreen.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3(feverScreenPos.x, -963, feverScreenPos.z)).Ease (EaseType.EaseOutQuad));
			yield return new WaitForSeconds(0.5f);
			SetFeverReturnNormalPlate ();
			_feverBoard.SetActive(false);
			_horizontalLineGroup.SetActive (false);
			Vector3 bgPos = _bgGroup.transform.localPosition;
			_bgGroup.transform.localPosition = new Vector3(bgPos.x, bgPos.y, 0);
			HOTween.To (_feverGroupScreen.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3(feverScreenPos.x, -404, feverScreenPos.z)).Ease (EaseType.EaseOutQuad));		
			yield return new WaitForSeconds(0.5f);
			StopMusicFever ();
			// Restores the free-spin info hidden by PlayFeverIntoShow.
			if (bInFreeSpin) {
				bInFreeSpin = false;
				_freeSpinInfo.SetActive(true);
			}
			_feverState = FEVER_NONE;
		} else {
			_otherFever.SetActive(false);
			_feverState = FEVER_NONE;
		}
	}

	private void SetFeverReturnNormalPlate() {
		// Resets each fever plate to frame 0 with no gray and no icons, and sets the normal plate
		// beneath to the result's symbol so the board matches the last spin. bFever false makes
		// the next spin use the normal plates.
		for (int i = 0; i < _feverMaxPlate; i++) {
			_cs_nineSquare_plate[i]._final_plate = 0;
			_cs_nineSquare_plate[i].SetFinalPlate();
			_cs_nineSquare_plate[i].SetAllGray(false);
			_cs_nineSquare_plate[i].HideAllIcon();
			cs_slot_plate_cabaretgirl cps = _slot_plate[i].GetComponentInChildren<cs_slot_plate_cabaretgirl>();
			IconSprite ts = cps.GetComponent<IconSprite>();
			ts.SetFrame(_slots_result_data.source_symbol_types[i] - 1);
		}
		bFever = false;
	}
	 
	public override void closeEffect() {
		if (!isPlayer()) {
			_otherFever.SetActive(false);
		}
	}

	/// <summary>
	/// Accepts levels 1 to 3 and lights only that number; level 2, for example, lights
	/// _feverLightNum[1]. Other values log and leave the board unchanged.
	/// </summary>
	private void SetFeverBoardTime(int num) {
		if (num > 3 || num < 1) {
			Debug.Log ("Fever Time is error.");
			return;
		}
		for (int i = 0; i < 3; i++) {
			_feverLightNum[i].SetActive(false);
		}
		_feverLightNum [num - 1].SetActive (true);
	}

	/// <summary>
	/// Sound and music helpers play only for the local player's seat.
	/// </summary>
	public override void playSound_winScatter() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1));
		}
	}

	public void PlaySoundFeverInto() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1));
		}
	}

	public void PlaySoundFeverCoinLock() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2));
		}
	}

	public void PlaySoundMachineJP() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3));
		}
	}

	public void PlaySoundGetBonus() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4));
		}
	}

	public void PlaySoundCabaretgirlShow() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5));
		}
	}

	public void PlayMusicFever() {
		// Fever music plays only when the audio manager has track 4.
		if (isPlayer() && cs_main.getInstance.getCsAudioM.hasMusic(4)) {
			cs_main.getInstance.getCsAudioM.playBGMusic(4);
		}
	}

	public void StopMusicFever() {
		if (isPlayer()) {
			// Ends fever music by switching back to track 3.
			cs_main.getInstance.getCsAudioM.playBGMusic(3);
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		}
	}

	private IEnumerator PlaySpine() {
		// Activates each flagged column's singer and plays its animation once. The coroutine ends
		// after one frame while the animations keep running.
		for (int i = 0; i < _bRowChangeShowSprite.Length; i++) {
			if (_bRowChangeShowSprite[i]) {
				_singerGameObj[i].SetActive(true);
				_singerAnim[i].AnimationState.SetAnimation(0, "animation", false);
			}
		}		
		yield return null;
	}

	private void StopSpine() {
		// Hides every singer, flagged or not.
		for (int i = 0; i < _bRowChangeShowSprite.Length; i++) {
			_singerGameObj [i].SetActive (false);
		}	
	}

	/// <summary>
	/// Sums the multiplier of every coin symbol on the board: _feverTotalBet gets multiplier times
	/// play_bet, and _feverTotalCoin gets the multipliers alone. For example, symbol types 16 and
	/// 18 with play_bet 100 give 20*100 + 90*100 = 11000 and 110.
	/// </summary>
	private void countFeverBet(cs_slots_result_data slots_result_data) {
		double tmpBet = 0;
		int tmpCoin = 0;
		for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
			if (ICON_TO_BET.ContainsKey (slots_result_data.source_symbol_types [i])) {
				tmpBet += (ICON_TO_BET [slots_result_data.source_symbol_types [i]] * (long)slots_result_data.play_bet);
				tmpCoin += (int)ICON_TO_BET [slots_result_data.source_symbol_types [i]];
			}
		}
		_feverTotalBet = tmpBet;
		_feverTotalCoin = tmpCoin;
	}
}
