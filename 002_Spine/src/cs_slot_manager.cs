/*
 * Runs one seat's slot machine, from building the plate grid to the end-of-spin presentation.
 * initPlate lays out the plates from config and a prefab. runSlot loads a result into the plates
 * and starts a staggered spin. Each plate reports to SlotStop, and once every plate has stopped,
 * afterStop runs (sometimes after a VIP show coroutine): it fires the end-of-spin callback and
 * picks a prize animation by win type, and Update starts that animation and the coin coroutines
 * keyed by _state. _slots_result_data, _animation_name, _run_prize_animation and _state carry this
 * hand-off, while isPlayer splits the local seat (message windows, sounds, server actions) from
 * other seats (prize-manager overlays). Call LoadPatchData, the binders and initPlate before
 * runSlot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/** the main class of client.
 * @ingroup CommomSlotClass
 */
public class cs_slot_manager : UniversalSlotManager {
    // VIP show modes of _vipMode.
    public const int CHANGE_SHOW_MODE_NONE = 0;
    public const int CHANGE_SHOW_MODE_1 = 1;
    public const int CHANGE_SHOW_MODE_2 = 2;

    // States of changeState: 1 the presentation ended (idle), 2 big win, 3 jackpot, 5 mega win.
    public class STATE
    {
        /// <summary>
        /// Each presentation case in Update resets _state to IDLE right after starting its
        /// coroutine, so the switch matches nothing until changeState is called again.
        /// </summary>
        public const int IDLE = 1;
        public const int BIG_WIN = 2;
        public const int JP_WIN = 3;
        /// <summary>
        /// Update also handles numeric states 6 to 10, which have no named constant here;
        /// changeState accepts any value from 1 to 10.
        /// </summary>
        public const int MEGA_WIN = 5;
    }


	/// background sprite.
	public GameObject Background { get; set; }

	/** @name protected param
	 * @{ */
	protected spinEndCallback _spinEndCallback; ///< delegate for spin
	/// <summary>
	/// runSlot sets it to null before initSlotState and assigns the new result only after the
	/// plates hold their final symbols; the spin, stop and presentation coroutines all read it.
	/// </summary>
	protected cs_slots_result_data _slots_result_data; ///< payout info of result.
	protected bool _is_free_spin; ///< true for free spin
	/// <summary>
	/// Set to _width * _height by initPlate; it is also the length of _slot_plate.
	/// </summary>
	protected int MAX_PLATE; ///< default plate size.
	protected GameObject _slot_line_layer; ///< pay line layer.
	protected GameObject _slot_prize_manager; ///< prize manager.
	protected GameObject _slot_vipAnim_manager; ///< vip animation manager.
	protected cs_slot_prize_manager _cs_slot_prize_manager; ///<prize manager script.
	protected IPayLine _cs_slot_line_layer;///< pay line manager script.
	/// <summary>
	/// Indexed by plate ID, not by grid layout order; _plate_id gives the ID for each layout slot.
	/// </summary>
	protected GameObject[] _slot_plate; ///< all plates
	/// <summary>
	/// When non-null, initPlate draws the random start symbol for plates with ID 15 or above from
	/// this pool, and every plate receives it through SetRandomSymbolPool.
	/// </summary>
	protected List<int> _symbolPool;
	/// <summary>
	/// Maps a layout index (column * _height + row) to a plate ID; filled by initPlate.
	/// </summary>
	protected int[] _plate_id; ///< plate's id.
	protected int[] _prize_line; ///< list of win lines.
	protected PrizeInfo[][] _prize_plate_info; ///<info of prize icons.
	/// <summary>
	/// One-shot trigger polled by Update, which clears it and starts the coroutine named in
	/// _animation_name.
	/// </summary>
	protected bool _run_prize_animation; ///<play prize or not.
	/// <summary>
	/// Counts the plates that have reported SlotStop during the current spin; afterStop puts it
	/// back to zero.
	/// </summary>
	protected int _stop_conut; ///<stop count
	/// <summary>
	/// Read by Update's switch and written only through changeState.
	/// </summary>
	protected int _state; ///<event state
	protected int _state_frame; ///<frame count
	/// <summary>
	/// When true, SlotStop skips the per-plate reel-stop sound.
	/// </summary>
	protected bool _earlyStopSoundEffect;
	/// <summary>
	/// Cleared to zero at the start of each result-driven spin by runSlot.
	/// </summary>
	protected uint _preStopFlag;

	// Vip Animation Mode
	protected const int VIPACT_MODE1_ANIM 	  = 1;
	protected const int VIPACT_MODE2_ICON 	  = 2;
	protected const int VIPACT_MODE3_LUCKYXMAS= 3;
	protected const int VIPACT_MODE4_RICHDIVA = 4;

	/// <summary>
	/// playVipAction_mode1 sets it for the local seat. On the next spin, playVipSubAnimation
	/// consumes it and plays the after-show instead of rolling for the before-show.
	/// </summary>
	protected bool	_needShowVipEndAnim = false; // for vip abstract method
	public bool		_isVipSlot = false;			// true if is vip slot game
	public bool		_isChangeShowSlot = false;
	/// <summary>
	/// Stays -1 unless initPlate finds change-show data for this slot ID, in which case it takes
	/// that data's show type.
	/// </summary>
	public int 		_vipMode = -1;
	protected cs_vipShow_base _vipShow;
	protected cs_slot_animation_manager _slot_animation_manager;
	/// <summary>
	/// Filled by LoadPatchData. bindLineLayer uses _bundleLine when given an empty name, and
	/// initPlate creates the collect emitter only when both collect prefabs are non-null.
	/// </summary>
	protected GameObject _bundleLine;
	protected GameObject _bundleCollectEmitter;
	protected GameObject _bundleCollectFlyIcon;
	protected GameObject _bundleFreeSpinEffect;
	/** @} */


	public float OP_X = -1.0f; ///<  OP_X,first Plate.
	public float OP_Y = -1.0f; ///<  OP_Y, first Plate.
	public float OFF_X = -1.0f; ///< decalation . x
	public float OFF_Y = -1.0f; ///< decalation . y
	/// <summary>
	/// In the code _width is the count of columns (the outer count_x loops) and _height is the
	/// count of plates per column.
	/// </summary>
	public int _width = -1; ///< total rows.
	public int _height = -1; ///< total column.
	/// <summary>
	/// Set by initPlate to _height - 1; ColumnCompleted treats a column as done once this many of
	/// its flag bits are set.
	/// </summary>
	protected int _affectiveHeight = -1; ///< total column.
	[HideInInspector]
	public float FINAL_Y = -1.0f; ///<end pos. y
	[HideInInspector]
	public float READY_Y = -1.0f; ///<launch pos. y

	protected string _animation_name = string.Empty; ///< name .
	protected int _slot_id = -1;
	/// <summary>
	/// A 1-based symbol number, as in the result data; SlotStop compares plate._final_plate to
	/// _collectSymbol - 1. The default -1 turns collecting off.
	/// </summary>
	protected int _collectSymbol = -1;
	/// <summary>
	/// ForceShowPrize clears it after playing the prize symbol's sound.
	/// </summary>
	public bool sound_once = true;
	/// <summary>
	/// Wait before playFreeSpinAnimationThenSend sends the check-bonus action.
	/// </summary>
	protected float _freespin_delay_send = 0.8f;

	//tournament
	public int[] stack_icon = new int[15];
	public int[] stack_line = new int[5];
	public int[] last_spin_icon = new int[5];

	public int[] last_icon = new int[5];
	public int[] previous_icon = new int[5];
	public int[] previous_count = new int[5];

	public int[] ramdon_icon = new int[5];

	/// <summary>
	/// Looks the prize manager component up on first use and caches it, so bindSlotPrizeManager
	/// must have run before the first call.
	/// </summary>
	protected cs_slot_prize_manager getCsSlotPrizeManager() {
		if (_cs_slot_prize_manager == null) {
			_cs_slot_prize_manager = _slot_prize_manager.GetComponent<cs_slot_prize_manager> ();
		}
		return _cs_slot_prize_manager;
	}

	/// <summary>
	/// Caches the IPayLine component of the bound line layer; every line show and hide in this
	/// class goes through it, so bindLineLayer must run first.
	/// </summary>
	protected IPayLine getCsSlotLineLayer() {
		if (_cs_slot_line_layer == null) {
			_cs_slot_line_layer = _slot_line_layer.GetComponent<IPayLine> ();
		}
		return _cs_slot_line_layer;
	}

	/// <summary>
	/// Write-only; the value is kept in _machineJPWin.
	/// </summary>
	public double MachineJPWin {
		set { _machineJPWin = value; }
	}
	double _machineJPWin = -1.0f;

	/// <summary>
	/// True when this manager's seat is the local player's seat.
	/// </summary>
	public bool isPlayer() {
		return (_seat_id == cs_player_self_data.getInstance.SeatID) ? true : false;
	}

	public override void LoadPatchData() {
		// Loads four prefabs from the game bundle by their ExKey names. It must run before
		// bindLineLayer is called with an empty name and before initPlate, which uses the two
		// collect prefabs.
		cs_g_assetbundle_manager asset = cs_main.getInstance.getCsAM;
		_bundleLine = asset.GameBundle.GetGameObject (Slot107Request.ExKey.lineLayer.ToString ());
		_bundleCollectEmitter = asset.GameBundle.GetGameObject (Slot107Request.ExKey.collectEmitter.ToString ());
		_bundleCollectFlyIcon = asset.GameBundle.GetGameObject (Slot107Request.ExKey.collectFlyIcon.ToString ());
		_bundleFreeSpinEffect = asset.GameBundle.GetGameObject (Slot107Request.ExKey.freeSpinEffect.ToString ());
	}

	/** Bind line layer obj.
	 * @ingroup CommomSlotClass
	 */
	public override void bindLineLayer(string name) {
		GameObject obj;
		// A null or empty name falls back to the line prefab loaded by LoadPatchData.
		if (!string.IsNullOrEmpty (name)) {
			obj = (GameObject)ResourcesBundleLoader.Load(name);
		} else {
			obj = _bundleLine;
		}
		bindLineLayer (obj);
	}

	private void bindLineLayer(GameObject obj) {
		// Instantiates a copy and parents it under this manager, then copies the prefab's local
		// scale and position so the layer sits where the prefab places it, relative to this
		// manager.
		_slot_line_layer = GameObject.Instantiate (obj) as GameObject;
		_slot_line_layer.transform.parent = this.gameObject.transform;
		_slot_line_layer.transform.localScale = obj.transform.localScale;
		_slot_line_layer.transform.localPosition = obj.transform.localPosition;
	}
	/** @name Binding method
	 * @ingroup CommomSlotClass
	 */
	/** Bind prize manager obj. */
	public override void bindSlotPrizeManager() {
		// Transform.Find returns null when no child has this name, and reading .gameObject on that
		// null throws.
		_slot_prize_manager = transform.Find ("slot_prize_manager").gameObject;
	}

	public override void bindSlotVipAnimManager(){
		// Instantiates the VIP show prefab under this manager at local z -25, initialises it with
		// the slot ID, then calls initShow.
		GameObject clone_data = GameObject.Instantiate (cs_main.getInstance.getCsAM.GameBundle.GetGameObject (SlotRequest.Key.vipAnim.ToString())) as GameObject;
		clone_data.transform.parent = this.gameObject.transform;
		clone_data.transform.localScale = Vector3.one;
		clone_data.transform.localPosition = new Vector3(0,0,-25);
		clone_data.transform.name        = "_vipShow_object";
		_vipShow = clone_data.transform.GetComponent<cs_vipShow_base>();
		_vipShow.initData(_slot_id);
		_vipShow.initShow();
		// Copies the local positions of plates 0 to 14 into the show, so initPlate must have
		// filled _slot_plate before this binder runs.
		for (int i = 0; i < 15; ++i) {
			_vipShow._animPos [i] = _slot_plate [i].transform.localPosition;
		}
	}
	/** Bind Slot Animation manager obj. */
	public override void bindSlotAnimationManager(GameObject slotAnim) {
		_slot_animation_manager = slotAnim.GetComponent<cs_slot_animation_manager> ();
		// The UnityEngine.Object bool conversion is false when the component is missing; the field
		// is then left empty and playSlotAnimation skips playback.
		if ((bool)_slot_animation_manager) {
			_slot_animation_manager.init (_slot_id, string.Empty);
		} else {
			UnityEngine.Debug.LogError ("cs_slot_animation_manager script not found!!!");
		}
	}
	/** @} */
	/** @name override UniversalSlotManager.
	 * @ingroup CommomSlotClass
	 */
	/** plate create.
	 * - bin  PlateManager.
	 * - set start plate.
	 */
	public override void initPlate(GameObject obj, int [] start_frame) {

		// The slot ID, the VIP flag (set when isVipSlot returns more than 0), the change-show flag
		// and the show mode all come from config looked up by the current table's bet ID.
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();

		_slot_id = cs_xml_data.getInstance.getSlotID( betID );
		_isVipSlot          = (cs_xml_data.getInstance.isVipSlot(_slot_id) > 0) ? true : false;
		_isChangeShowSlot   = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);
		cs_changeshow_data_xml vipShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
		if( vipShowData != null) _vipMode = vipShowData.getShowType;

		// _affectiveHeight is one less than the plates per column; ColumnCompleted uses it.
		MAX_PLATE = _width * _height;
		_affectiveHeight = _height - 1;
		_slot_plate = new GameObject[MAX_PLATE];
		// With _height 4, the first layout slot of each column (0, 4, 8, 12, 16) maps to IDs 15 to
		// 19, and the other slots map to 0 to 14 in order; column 1's slots 5 to 7 get IDs 3, 4
		// and 5. The table's 20 entries and IDs up to 19 require a grid of exactly 20 plates.
		_plate_id = new int[] { 15, 0, 1, 2, 16, 3, 4, 5, 17, 6, 7, 8, 18, 9, 10, 11, 19, 12, 13, 14 };
		Vector3[] plate_pos = new Vector3[MAX_PLATE];
		for (int count_x = 0; count_x < _width; ++count_x) {
			for (int count_y = 0; count_y < _height; ++count_y) {
				float pos_x = OP_X + OFF_X * count_x;
				float pos_y = OP_Y + OFF_Y * count_y;
				// plate_pos stays in layout order and is later passed to CreateEmitter, while the
				// plate objects are stored by ID.
				plate_pos [count_x * _height + count_y] = new Vector3 (pos_x, pos_y, 0);
				GameObject clone = GameObject.Instantiate (obj) as GameObject;
				cs_slot_plate cs = clone.AddComponent<cs_slot_plate> ();
				clone.transform.parent = this.gameObject.transform;
				clone.transform.localScale = Vector3.one;
				clone.transform.localPosition = plate_pos [count_x * _height + count_y];
				clone.transform.name = "plate_" + _plate_id[count_x * _height + count_y];

				cs.ID = _plate_id [count_x * _height + count_y];
				// Each plate reports its bounce to the virtual OnPlateBounce and receives its
				// column index through addCycleNum.
				cs.OnBounce = OnPlateBounce;
				cs.SetRandomSymbolPool(_symbolPool);
				cs.addCycleNum (count_x);
				_slot_plate [_plate_id [count_x * _height + count_y]] = clone;

				// IDs below 15 show the server start frame, which is 1-based, hence the -1. IDs 15
				// and above show a random symbol, and _final_plate is then reset to -1 after
				// changeFinalEndPlate has applied it.
				if (_plate_id [count_x * _height + count_y] < 15) {
					cs._final_plate = start_frame [_plate_id [count_x * _height + count_y]] - 1;
					cs.changeFinalEndPlate ();
				} else {
					if (_symbolPool != null) {
						//random final plate
						cs._final_plate = (_symbolPool[UnityEngine.Random.Range (0, _symbolPool.Count)]) - 1;
					} else {
						// Random.Range with int arguments excludes the upper bound, so this yields
						// 0 to symbol_type_num - 1, which is already 0-based and needs no -1.
						cs._final_plate = UnityEngine.Random.Range (0, _machineConfig.symbol_type_num);
					}
					cs.changeFinalEndPlate ();
					cs._final_plate = -1;
				}

				// Positions are added in layout order, but with this table the IDs below 15 appear
				// in increasing order, so list index n holds the position of plate n (0 to 14).
				if (_plate_id [count_x * _height + count_y] < 15) {
					getCsSlotPrizeManager()._prize_position.Add (new Vector3 (pos_x, pos_y, 0));
				}
			}
		}

		//collectEmitter
		getCsSlotPrizeManager ().seatID = _seat_id;
		// Only the local player's seat gets a collect emitter, and only when both collect prefabs
		// were loaded.
		if(isPlayer() && _bundleCollectEmitter != null && _bundleCollectFlyIcon != null) {
			CreateEmitter (this.gameObject, _bundleCollectEmitter, MAX_PLATE, _bundleCollectFlyIcon, plate_pos);
		}
	}
	/** @} */
	protected void Awake() {
		// With OP_Y 100, OFF_Y -60 and _height 4, FINAL_Y is 100 - 240 = -140. This uses the
		// serialized values, so it is ready before initPlate runs.
		FINAL_Y = OP_Y + OFF_Y * this._height;
		READY_Y = OP_Y;
		// Hook for subclasses, run at the end of Awake.
		PostAwake ();
	}

	protected virtual void PostAwake() {
		
	}
	// Use this for initialization
	protected void Start () {
	}

	// Update is called once per frame
	protected virtual void Update () {
		// Consumes the one-shot trigger. StartCoroutine with a string needs _animation_name to
		// match an IEnumerator method on this component, and only coroutines started this way can
		// be stopped by name.
		if (_run_prize_animation) {
			_run_prize_animation = false;
			StartCoroutine (_animation_name);
		}

		// Each case starts its coin coroutine once and resets the state to IDLE. The 3.33 s delay
		// passed in holds the coin window back while the prize animation started by afterStop is
		// already running.
		switch (_state) {
		case 2:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 big win");
			StartCoroutine (playBigWinCoin (isPlayer(), 3.3333333f));
			changeState (STATE.IDLE);
			break;
		case 5:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 mega win");
			StartCoroutine (playMegaWinCoin (isPlayer(), 3.3333333f));
			changeState (STATE.IDLE);
			break;
		case 3:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 Jackpot");
			// The jackpot coin uses the long delay for slot IDs 107 and 119 and 0.5 s for every
			// other slot; grand and major use 0.5 s only for slot 119.
			if (_slot_id == 107 || _slot_id == 119) {
				StartCoroutine (playJackpotCoin (isPlayer (), 3.3333333f));
			} else {
				StartCoroutine (playJackpotCoin (isPlayer (), 0.5f));
			}
			changeState (STATE.IDLE);
			break;
		case 6:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 grand win");
			if (_slot_id == 119) {
				StartCoroutine (playGrandCoin (isPlayer (), 0.5f));
			} else {
				StartCoroutine (playGrandCoin (isPlayer (), 3.3333333f));
			}
			changeState (STATE.IDLE);
			break;
		case 7:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 major win");
			if (_slot_id == 119) {
				StartCoroutine (playMajorCoin (isPlayer (), 0.5f));
			} else {
				StartCoroutine (playMajorCoin (isPlayer (), 3.3333333f));
			}
			changeState (STATE.IDLE);
			break;
		case 8:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 minor win");
			StartCoroutine (playMinorCoin (isPlayer (), 3.3333333f));
			changeState (STATE.IDLE);
			break;
		case 9:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 mini win");
			StartCoroutine (playMiniCoin (isPlayer (), 3.3333333f));
			changeState (STATE.IDLE);
			break;
		case 10:
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("顯示 mjp5 win");
			StartCoroutine (playMJP5Coin (isPlayer (), 3.3333333f));
			changeState (STATE.IDLE);
			break;
		}
	}

	/** @name play Plane 
	 * @ingroup GameSlotClass
	 */
	/** Spin performance. */
	protected virtual IEnumerator spinPlatePlane() {
		// Reads fastspin from the current result, so the caller must assign _slots_result_data
		// before starting this coroutine, as the result-driven runSlot does.
		bool fastSpin = _slots_result_data.fastspin;

		for (int count_x = 0; count_x < _width; ++count_x) {
			// count_y covers the layout slots of column count_x. With _height 4, column 2 covers
			// slots 8 to 11, which are IDs 17, 6, 7 and 8.
			for (int count_y = count_x * _height; count_y < _height + count_x * _height; ++count_y) {
				Plate plate = _slot_plate [_plate_id [count_y]].GetComponentInChildren<Plate> ();

				// In change-show mode 2, the column whose index equals the config's special symbol
				// row spins with the second flag true, and every other column spins with it false.
				// The config is looked up again for each plate.
				if (_isChangeShowSlot && _vipMode == 2) {				
					cs_changeshow_data_xml vipShowData = cs_xml_data.getInstance.getVipChangeShowData ("slot_id", _slot_id);
					if (vipShowData != null) {
						if (count_x == vipShowData.getSpSymbolRow) {
							plate.Spin (fastSpin, true);
						} else {
							plate.Spin (fastSpin, false);
						}
					} else {
						plate.Spin (fastSpin, false);
					}
				} else {
					plate.Spin(fastSpin, false);
				}
			}
				
			// Columns start 0.15 s apart; with 5 columns, the last one starts 0.6 s after the
			// first.
			yield return new WaitForSeconds (0.15f);
		}
	}
	/** @} */

	/** @name event performacne
	 * @ingroup GameSlotClass
	 */
	/** full prize animation */
	protected virtual IEnumerator playFullPrizeAnimation() {
		// The reel-prize hide runs as its own coroutine after delayPlayPayoutTime, alongside this
		// animation.
		if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
			StartCoroutine (hideReelEffect (_machineConfig.delayPlayPayoutTime));
		}

		// Collects each win entry's line ID; the index idx keeps win_line[idx] paired with
		// win_line_datas[idx] below.
		int [] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}


		yield return new WaitForSeconds (0.1f);
		// First, all lines flash twice: shown for 0.25 s, then hidden (except in way games, which
		// keep them shown), then a 0.2 s pause.
		for (int count = 0; count < 2; ++count) {
			for (int idx = 0; idx < win_line.Length; idx ++) {
				showPrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
			}
			yield return new WaitForSeconds (0.25f);
			if (!getCsSlotLineLayer ().IsWayGame ()) {
				for (int idx = 0; idx < win_line.Length; idx ++) {
					hidePrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
				}
			}
			yield return new WaitForSeconds (0.2f);
		}
		hideAllLine ();
		yield return new WaitForSeconds (0.2f);

		if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
			getCsSlotPrizeManager().showAllReelPrize ();
			yield return new WaitForSeconds (1.0f);
			getCsSlotPrizeManager().hideAllReelPrize ();
		}

		// Then each win entry in turn: its winning plates are hidden so prize layer idx shows
		// through (unless the symbol is in _dontHideOnPrize), the line flashes three times at 0.8
		// s per cycle, and the plates are shown again.
		for (int idx = 0; idx < win_line.Length; idx ++) {

			SlotsWinLineData line_data = _slots_result_data.win_line_datas [idx];

			for (int i = 0; i < line_data.win_symbol_number; ++i) {
				if(_dontHideOnPrize.Contains(line_data.win_symbol)==false)_slot_plate [line_data.win_locIDs [i]].SetActive (false);
				// In change-show mode 2, for the local seat with a VIP result, the VIP show also
				// re-shows each winning plate by its index.
				if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0) {
					_vipShow.onPlateShowByIndex (line_data.win_locIDs [i]);
				}
			}

			if (isPlayer ()) {
				// Only the local seat passes the result's vipAnim to the prize layer; other seats
				// pass 0.
				getCsSlotPrizeManager ().showPrize (idx, _slots_result_data.vipAnim);
			} else {
				getCsSlotPrizeManager ().showPrize (idx, 0);
			}

			for (int count = 0; count < 3; ++count) {
				showPrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
				yield return new WaitForSeconds (0.3f);
				if (!getCsSlotLineLayer ().IsWayGame ()) {
					hidePrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
				}
				yield return new WaitForSeconds (0.5f);
			}

			hideAllLine ();
			getCsSlotPrizeManager ().hidePrize (idx);

			for (int i = 0; i < line_data.win_symbol_number; ++i) {
				if(_dontHideOnPrize.Contains(line_data.win_symbol)==false)_slot_plate [line_data.win_locIDs [i]].SetActive (true);
			}

			yield return new WaitForSeconds (0.5f);
		}
		// Re-arms the trigger. Because _animation_name still names this coroutine, Update starts
		// it again on the next frame, so the cycle repeats until initSlotState clears the flag and
		// stops all coroutines.
		_run_prize_animation = true;
	}

	IEnumerator playOverlayAnimationThenSend() {
		// Started by afterStop at the same time as playFullPrizeAnimation; it first waits
		// delayPlayPayoutTime.
		yield return new WaitForSeconds ((float)_machineConfig.delayPlayPayoutTime);
		if (isPlayer ()) {
			ArrayList args = new ArrayList ();
			args.Add (_seat_id);
			GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_OVERALL_ANIM, args);
		} else {
			getCsSlotPrizeManager().showOtherOverlay();
		}

		// Mega (special_event 2) is checked before big win. With neither, only the local seat
		// sends the check-bonus action; other seats send nothing.
		if (_slots_result_data.special_event == 2) {
			changeState (STATE.MEGA_WIN);
		} else if (isBigWin ()) {
			changeState (STATE.BIG_WIN);
		} else {
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playOverlayAnimationThenSend 結束準備進入下一個狀態");
			if (isPlayer ()) {
				cs_net_sender_slots.getInstance.sendAction (APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
			}
		}
		// The overlay stays up for 2 s, then the local seat ends its full animation and other
		// seats hide theirs.
		yield return new WaitForSeconds (2.0f);
		if (isPlayer ()) {
            cs_slot_main.getInstance.getNguiSlotOverall.fullAnimEnd();
		} else {
			getCsSlotPrizeManager().hideOtherOverall();
		}
	}

	protected virtual IEnumerator playBonusAnimationThenSend() {

		int [] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}

		if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
			StartCoroutine (hideReelEffect (0.5f));
		}
		// The line flashing is skipped when the result has no win lines.
		if (win_line.Length > 0) {
			yield return new WaitForSeconds (0.1f);
			for (int count = 0; count < 2; ++count) {
				for (int idx = 0; idx < win_line.Length; idx ++) {
					showPrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
				}
				yield return new WaitForSeconds (0.25f);
				if (!getCsSlotLineLayer ().IsWayGame ()) {
					for (int idx = 0; idx < win_line.Length; idx ++) {
						hidePrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
					}
				}
				yield return new WaitForSeconds (0.2f);
			}
			hideAllLine ();
			yield return new WaitForSeconds (0.5f);
		}

		// The bonus locations are plate IDs; those plates are hidden while prize layer 0 is shown
		// for 1.7 s.
		SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;

		for (int i = 0; i < bonus_data.loc.Length; ++i) {
			_slot_plate [bonus_data.loc [i]].SetActive (false);
		}

		getCsSlotPrizeManager().showPrize(0, 0);
		yield return new WaitForSeconds (1.7f);
		getCsSlotPrizeManager().hidePrize (0);

		for (int i = 0; i < bonus_data.loc.Length; ++i) {
			_slot_plate [bonus_data.loc [i]].SetActive (true);
		}

		// After another 1.8 s, the local seat sends the check-bonus action.
		yield return new WaitForSeconds (1.8f);
		if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playBonusAnimationThenSend 結束準備進入下一個狀態");
		if (isPlayer ()) {
			cs_net_sender_slots.getInstance.sendAction (APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
		}
	}

	protected virtual IEnumerator playFreeSpinAnimationThenSend() {

		int [] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}

		if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
			StartCoroutine (hideReelEffect (0.5f));
		}

		if (win_line.Length > 0) {
			yield return new WaitForSeconds (0.1f);
			for (int count = 0; count < 2; ++count) {
				for (int idx = 0; idx < win_line.Length; idx ++) {
					showPrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
				}
				yield return new WaitForSeconds (0.25f);
				if (!getCsSlotLineLayer ().IsWayGame ()) {
					for (int idx = 0; idx < win_line.Length; idx ++) {
						hidePrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
					}
				}
				yield return new WaitForSeconds (0.2f);
			}
			hideAllLine ();
			yield return new WaitForSeconds (0.2f);
		}

		SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;

		// Scatter plates are hidden unless their symbol, looked up through source_symbol_types at
		// the same location, is in _dontHideOnPrize.
		for (int i = 0; i < Scatter_data.loc.Length; ++i) {
			if(_dontHideOnPrize.Contains(_slots_result_data.source_symbol_types[Scatter_data.loc[i]])==false)_slot_plate [Scatter_data.loc [i]].SetActive (false);
		}

		getCsSlotPrizeManager().showPrize (0, 0);
		yield return new WaitForSeconds (1.7f);
		getCsSlotPrizeManager().hidePrize (0);

		for (int i = 0; i < Scatter_data.loc.Length; ++i) {
			if(_dontHideOnPrize.Contains(_slots_result_data.source_symbol_types[Scatter_data.loc[i]])==false)_slot_plate [Scatter_data.loc [i]].SetActive (true);
		}

		// Waits _freespin_delay_send (0.8 s by default) before the local seat asks the server to
		// check the bonus event.
		yield return new WaitForSeconds (_freespin_delay_send);
		if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
		if (isPlayer ()) {
			cs_net_sender_slots.getInstance.sendAction (APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
		}
	}

	protected virtual IEnumerator playLinePrizeAnimationThenSend() {
		int [] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}

		if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize()) {
			StartCoroutine (hideReelEffect (0.5f));
		}

		// Shorter path used for free spins and auto spin: two flashes of all lines, then the
		// check-bonus action goes out at once, with no per-line prize layers.
		yield return new WaitForSeconds (0.1f);
		for (int count = 0; count < 2; ++count) {
			for (int idx = 0; idx < win_line.Length; idx ++) {
				showPrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
			}
			yield return new WaitForSeconds (0.25f);
			if (!getCsSlotLineLayer ().IsWayGame ()) {
				for (int idx = 0; idx < win_line.Length; idx ++) {
					hidePrizelLine (win_line [idx], _slots_result_data.win_line_datas [idx]);
				}
			}
			yield return new WaitForSeconds (0.2f);
		}
		hideAllLine ();
		if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
		if (isPlayer ()) {
			cs_net_sender_slots.getInstance.sendAction (APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
		}
	}

	protected virtual IEnumerator playIconPrizeAnimation() {
		// Empty base hook that subclasses may override.
		yield break;
	}

	/// <summary>
	/// Hides every reel prize after the given delay; the callers start it as a separate coroutine.
	/// </summary>
	protected virtual IEnumerator hideReelEffect(float delayTime) {
		yield return new WaitForSeconds (delayTime);
		getCsSlotPrizeManager().hideAllReelPrize();
	}

	protected virtual IEnumerator playBigWinCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		// Total bet is bet × lines × multiplier; for example 10 × 25 × 2 = 500.
		double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
		cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);

		int coin_type = (int)cs_ngui_message_big_win.Type.Copper;
		float wait_time = 5.0f;
		// The silver threshold is tested first. With a total bet of 500 and a win of 4000, the
		// ratio is 8; with thresholds of 10 for silver and 5 for copper, the result is copper.
		// These thresholds come from the slot XML data, not from _machineConfig as in isBigWin.
		if (_slots_result_data.win_line_value / total_bet >= _data.getSilverBigWinMul) {
			coin_type = (int)cs_ngui_message_big_win.Type.Silver;
			wait_time = 5.0f;
		} else if (_slots_result_data.win_line_value / total_bet >= _data.getCopperBigWinMul) {
			coin_type = (int)cs_ngui_message_big_win.Type.Copper;
		}

		ArrayList args = new ArrayList();
		cs_ngui_message_big_win bigwin = null;
		if (isPlayer) {
			if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning (_slots_result_data.win_line_value);
			args.Add (_slots_result_data.win_line_value);
			if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning (total_bet);
			args.Add (total_bet);
			if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning (_slot_id);
			args.Add (_slot_id);

			// For the local seat, the code queues the message and asks for a rating, then polls
			// every 0.3 s. It goes on only once the message manager's current type is BIG_WIN, and
			// keeps that window so hideCoin can be called later.
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.BIG_WIN, args, MsgUniqueType.NORMAL, null);
			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.BIG_WIN) {
				yield return new WaitForSeconds (0.3f);
			}
			bigwin = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_big_win;

			playSound_winBigWin (coin_type);
		
		}else{
			// Other seats show the coin effect through the prize manager for wait_time × 1.1 = 5.5
			// s.
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		// This notification is sent for both the local seat and other seats.
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_BIGWIN_ANIM, tempArgs);

		// Holds the window for 5.5 s, then hides the coin and stops the sound for the local seat.
		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType().ToString() + " <------------------------");
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("_cs_ngui_message_big_win (2) : " + bigwin.ToString() + " <------------------------");

			if (bigwin != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 big win : (hideCoin now !!)");
				bigwin.hideCoin ();
			} else {
				UnityEngine.Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin (coin_type);
		}
		// A trailing 3 s wait before the coroutine finishes.
		yield return new WaitForSeconds (3.0f);
	}

	protected virtual IEnumerator playMegaWinCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		int coin_type = (int)cs_ngui_message_mega_win.Type.Mega;
		// Mega win has a single coin type and shows for 10 × 1.1 = 11 s.
		float wait_time = 10.0f;

		ArrayList args = new ArrayList();
		cs_ngui_message_mega_win mega_win = null;
		if (isPlayer) {
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playMegaWinCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
			args.Add (_slots_result_data.win_line_value);
			// Same pattern as big win: queue the message, then poll every 0.3 s until the
			// manager's current type is MEGA_WIN before taking the window object.
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.MEGA_WIN, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.MEGA_WIN) {
				yield return new WaitForSeconds (0.3f);
			}
			mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_mega_win;

			playSound_winMegaWin ();
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_MEGAWIN_ANIM, tempArgs);

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (mega_win != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				mega_win.hideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winMegaWin ();
		}
		yield return new WaitForSeconds (3.0f);
	}

	protected virtual IEnumerator playJackpotCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		int coin_type = (int)cs_ngui_message_jackpot.Type.JP;
		// Jackpot shows for 15 × 1.1 = 16.5 s.
		float wait_time = 15.0f;

		ArrayList args = new ArrayList();

		cs_ngui_message_jackpot msgJackpot = null;
		if (isPlayer) {
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
			args.Add (_slots_result_data.win_line_value);
			// Queues the jackpot message and polls every 0.3 s until the manager's current type is
			// JACKPOT, then keeps that window for hideCoin.
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.JACKPOT, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.JACKPOT) {
				yield return new WaitForSeconds (0.3f);
			}
			msgJackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_jackpot;
			playSound_winJackpot_sound ();
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_JP_ANIM, tempArgs);

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (msgJackpot != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				msgJackpot.hideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winJackpot_sound ();
		}
		yield return new WaitForSeconds (3.0f);
	}

	protected virtual IEnumerator playGrandCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		int coin_type = (int)cs_ngui_message_grand_win.Type.Grand;
		// Grand win sends no SLOT_SHOW_*_ANIM notification; other seats call ShowOtherMachineJP in
		// its place.
		float wait_time = 15.0f;

		ArrayList args = new ArrayList();
		cs_ngui_message_grand_win grand_win = null;
		if (isPlayer) {
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
			args.Add (_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.GRAND_WIN, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.GRAND_WIN) {
				yield return new WaitForSeconds (0.3f);
			}
			grand_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_grand_win;

			// The enum value is passed as the coin type: a value above 0 plays the silver big-win
			// track, and 0 or less plays copper.
			playSound_winBigWin (coin_type);
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);

			ShowOtherMachineJP();
		}

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (grand_win != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				grand_win.hideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin (coin_type);
		}
		yield return new WaitForSeconds (3.0f);
	}

	/// <summary>
	/// Tells listeners to show the machine-jackpot display for this seat; other seats call it
	/// during a grand win.
	/// </summary>
	protected virtual void ShowOtherMachineJP(){
		ArrayList machineJPMsg = new ArrayList ();
		machineJPMsg.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SHOW_MACHINE_JP, machineJPMsg);
	}

	protected virtual IEnumerator playMinorCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		int coin_type = (int)cs_ngui_message_minor_win.Type.Minor;
		// Minor win shows for 16.5 s and uses the same queue-then-poll pattern as the other tiers.
		float wait_time = 15.0f;

		ArrayList args = new ArrayList();
		cs_ngui_message_minor_win minor_win = null;
		if (isPlayer) {
			if (GameConfig.DEBUG) UnityEngine.Debug.Log ("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
			args.Add (_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.MINOR_WIN, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.MINOR_WIN) {
				yield return new WaitForSeconds (0.3f);
			}
			minor_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_minor_win;

			playSound_winBigWin (coin_type);
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_MINORWIN_ANIM, tempArgs);

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (minor_win != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				minor_win.hideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin (coin_type);
		}
		yield return new WaitForSeconds (3.0f);
	}

	protected virtual IEnumerator playMajorCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		int coin_type = (int)cs_ngui_message_major_win.Type.Major;
		// Major win shows for 16.5 s and uses the same queue-then-poll pattern as the other tiers.
		float wait_time = 15.0f;

		ArrayList args = new ArrayList();
		cs_ngui_message_major_win major_win = null;
		if (isPlayer) {
			args.Add (_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.MAJOR_WIN, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.MAJOR_WIN) {
				yield return new WaitForSeconds (0.3f);
			}
			major_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_major_win;

			playSound_winBigWin (coin_type);
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_MAJORWIN_ANIM, tempArgs);

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (major_win != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				major_win.hideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin (coin_type);
		}
		yield return new WaitForSeconds (3.0f);
	}

	//+ MJP
	protected virtual IEnumerator playMiniCoin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		// Coin type is the literal 4; being above 0, it makes playSound_winBigWin and
		// stopSound_winBigWin use the silver track.
		int coin_type = 4;
		float wait_time = 15.0f;

		ArrayList args = new ArrayList();
		cs_ngui_message_machine_jp mini_win = null;
		if (isPlayer) {
			args.Add (_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.MJP_MINI, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.MJP_MINI) {
				yield return new WaitForSeconds (0.3f);
			}
			mini_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_machine_jp;

			playSound_winBigWin (coin_type);
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_MINIWIN_ANIM, tempArgs);

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (mini_win != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				// The machine-jackpot window type hides its coins through HideCoin.
				mini_win.HideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin (coin_type);
		}
		yield return new WaitForSeconds (3.0f);
	}

	protected virtual IEnumerator playMJP5Coin(bool isPlayer, float delay = 0f) {
		if (delay > 0f) {
			yield return new WaitForSeconds (delay);
		}
		// Same literal coin type 4 as playMiniCoin, so the silver big-win track is used here too.
		int coin_type = 4;
		float wait_time = 15.0f;

		ArrayList args = new ArrayList();
		cs_ngui_message_machine_jp mjp5_win = null;
		if (isPlayer) {
			args.Add (_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.MsgType.MJP_MJP5, args, MsgUniqueType.NORMAL, null);

			//::> Make the user to give rating.
			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)cs_message_manager.MsgType.MJP_MJP5) {
				yield return new WaitForSeconds (0.3f);
			}
			mjp5_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_machine_jp;

			playSound_winBigWin (coin_type);
		
		}else{
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time * 1.1f);
		}
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify (GameEvent.SLOT_SHOW_MJP5WIN_ANIM, tempArgs);

		yield return new WaitForSeconds (wait_time * 1.1f);
		if (isPlayer) {
			if (mjp5_win != null) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				mjp5_win.HideCoin ();
			} else {
				UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin (coin_type);
		}
		yield return new WaitForSeconds (3.0f);
	}
	//~ MJP

	protected IEnumerator playVipSubAnimation(bool isPlayer) {		
		// Only the local seat plays sub-shows; other seats do nothing here.
		if (isPlayer) {
			// If the previous spin ran mode 1, this spin plays the after-show and clears the flag;
			// otherwise it rolls for a before-show.
			if( _needShowVipEndAnim == true) {
				_needShowVipEndAnim = false;

				((Subject)GameStateSubject.Instance).SubjectNotify(GameEvent.CUSTOM_CUTOM_ANIM,null);
				_vipShow.playSubShow_after(_slots_result_data.fastspin);
			}else {
				// Random.Range(0, 100) yields 0 to 99, so rand < ratetoplay succeeds for
				// ratetoplay of the 100 values; a rate of 25 gives a 25% chance. A positive
				// vipAnim forces the show either way.
				int rand      = UnityEngine.Random.Range(0, 100);
				int ratetoplay= 0;
				cs_changeshow_data_xml vipShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);

				if ( vipShowData != null) {
					ratetoplay = vipShowData.getSubShowRate;
				}

				if ( rand < ratetoplay || _slots_result_data.vipAnim > 0) {
					((Subject)GameStateSubject.Instance).SubjectNotify(GameEvent.CUSTOM_CUTOM_ANIM,null);
					_vipShow.playSubShow_before(_slots_result_data.fastspin);
				}
			}
		}
		yield break;
	}
	protected virtual IEnumerator playVipAction_mode1(bool isPlayer) {
		if (isPlayer) {
			// Flags the next spin to play the after-show in playVipSubAnimation.
			_needShowVipEndAnim = true;
			int [] replaceAry = _vipShow.getReplaceSymbolAry();

			_vipShow.playMainShow ();
			// The waits come from registered VIP show parameters 1 and 2; float.Parse throws a
			// FormatException if a parameter is not a number.
			yield return new WaitForSeconds (float.Parse (_vipShow.GetRegistedVipShowParam (1)));

			// The replace array is indexed by plate ID; any entry other than -1 hides that plate
			// while the VIP plate show plays.
			for (int i = 0; i < replaceAry.Length; i++) {
				int symbol = replaceAry[i];
				if (symbol != -1) {
					_slot_plate [i].SetActive (false);
				}
			}

			_vipShow.playPlateShow (false);
			yield return new WaitForSeconds (float.Parse (_vipShow.GetRegistedVipShowParam (2)));

			_vipShow.showTrueSymbolAnim ();
			yield return new WaitForSeconds (0.8f);
			_vipShow.hideTrueSymbolLayer ();

			// Every plate is shown again and its final symbol re-applied before afterStop runs.
			for (int i = 0; i < _slot_plate.Length; i++) {
				_slot_plate [i].SetActive (true);
				_slot_plate [i].GetComponentInChildren<Plate>().changeFinalEndPlate();
			}
		} else {
			// Other seats run the shared VIP notification sequence instead.
			StartCoroutine( playOtherPlayersVipAction() );
		}

		// Every mode ends in afterStop after a short wait, taking the place of the direct
		// afterStop call in SlotStop.
		yield return new WaitForSeconds (1f);
		afterStop();
	}//

	protected IEnumerator playVipAction_mode2(bool isPlayer) {
		if (isPlayer) {
			int [] replaceAry = _vipShow.getReplaceSymbolAry();

			// The special icon plate is hidden during the 2.7 s main show, then set to the special
			// icon frame through PackedSprite if it has one, or else through IconSprite.
			_slot_plate [_vipShow._specialIconIndex].SetActive (false);
			_vipShow.playMainShow ();
			yield return new WaitForSeconds (2.7f);
			_vipShow.hideMainShowlLayer(); // hide exclimation

			_vipShow.playPlateShow (true);
			yield return new WaitForSeconds (1f);

			PackedSprite PS = _slot_plate[_vipShow._specialIconIndex].GetComponent<PackedSprite>();
			if (PS != null) {
				PS.SetFrame("slot", _vipShow._specialIconID);
			} else {
				IconSprite IP = _slot_plate[_vipShow._specialIconIndex].GetComponent<IconSprite>();
				IP.SetFrame(_vipShow._specialIconID);
			}

			for (int i = 0; i < replaceAry.Length; i++) {
				int symbol = replaceAry[i];
				if (symbol != -1) {
					_slot_plate [i].SetActive (false);
					// Each plate to be replaced has its "word" child enabled and moved to (0, -45,
					// -5); Find returns null when no such child exists.
					_slot_plate [i].transform.Find ("word").gameObject.SetActive (true);
					_slot_plate [i].transform.Find ("word").gameObject.transform.localPosition = new Vector3 (0.0f, -45.0f, -5.0f);
				}
			}

			_vipShow.playPlateShow (false);
			yield return new WaitForSeconds (1f);

			// Plates showing the true symbol are scaled to zero instead of shown again;
			// initSlotState scales every plate back to one for the local seat of a change-show
			// slot.
			int trueSymbol = cs_xml_data.getInstance.getVipShowType2True (_slots_result_data.vipAnim, false);
			for (int i =0; i < _slots_result_data.source_symbol_types.Length; i++) {
				if (_slots_result_data.source_symbol_types[i] != trueSymbol) {
					_slot_plate [i].SetActive (true);
					_slot_plate [i].GetComponentInChildren<Plate> ().changeFinalEndPlate ();
				} else {
					_slot_plate [i].transform.localScale = Vector3.zero;
				}
			}
		} else {
			StartCoroutine( playOtherPlayersVipAction() );
		}

		yield return new WaitForSeconds (1f);
		afterStop();
	}//

	protected IEnumerator playVipAction_mode3(bool isPlayer) {
		// Modes 3 and 4 only wait 0.5 s before afterStop.
		yield return new WaitForSeconds (0.5f);
		afterStop();
	}//

	protected IEnumerator playVipAction_mode4(bool isPlayer) {
		yield return new WaitForSeconds (0.5f);
		afterStop();
	}//

	protected virtual IEnumerator playOtherPlayersVipAction() {
        // Sends VIP_ANIM with [seat, slot, true]. After 3.6 s, the last element is replaced with
        // false and the event is sent again; the plates are restored in between.
        ArrayList args = new ArrayList();
		args.Add (_seat_id);
		args.Add (_slot_id);
		args.Add (true);
		GameStateSubject.Instance.SubjectNotify (GameEvent.VIP_ANIM, args);

		yield return new WaitForSeconds (2.6f);

		for (int i = 0; i < _slot_plate.Length; i++) {
			_slot_plate [i].SetActive (true);
			_slot_plate [i].GetComponentInChildren<Plate>().changeFinalEndPlate();
		}

		yield return new WaitForSeconds (1.0f);

		args.RemoveAt (2);
		args.Add (false);
		GameStateSubject.Instance.SubjectNotify (GameEvent.VIP_ANIM, args);
	}
	/** @} */

	/** @name slot animation trigger
	 *  @ingroup TemplateSlotClass
	 */
	/** play slot animation trigger */
	public override void playSlotAnimation(int reward_type, params object [] param) {
		// Does nothing when no animation manager is bound; otherwise it maps the reward type
		// through getSlotRewardNumber.
		if ((bool)_slot_animation_manager) {
			int reward_number = getSlotRewardNumber (reward_type, param);
			_slot_animation_manager.PlayByReward (reward_number);
		}
	}
	/** @} */

	/** @name override UniversalSlotManager
	 * @ingroup CommomSlotClass
	 */
	/** reset scene. */
	public override void initSlotState() {
		// Runs only while a prize layer is active: it stops the looping prize trigger, shows every
		// plate, and clears the lines and prize layers.
		if (getCsSlotPrizeManager().isPrizeLayer()) {
			_run_prize_animation = false;
			for (int count_x = 0; count_x < MAX_PLATE; ++count_x) {
				_slot_plate [count_x].SetActive (true);
			}
			hideAllLine ();
			getCsSlotPrizeManager().clearPrizeLayer ();
			getCsSlotPrizeManager().clearReelPrizeLayer ();
		}

		// For the local seat of a change-show slot, this undoes the VIP show changes: it resets
		// scale from playVipAction_mode2 and disables each plate's first child.
		if (_isChangeShowSlot && isPlayer()) {
			_vipShow.hideVipAnimLayer ();
			_vipShow.reset();

			for (int count_x = 0; count_x < _slot_plate.Length; count_x++) {
				_slot_plate [count_x].transform.localScale = Vector3.one;
				if( _slot_plate [count_x].transform.childCount > 0) {
					_slot_plate [count_x].transform.GetChild(0).gameObject.SetActive(false);
				}
			}
		}
		// Stops every coroutine on this component, including the self-restarting
		// playFullPrizeAnimation and any coin coroutines, then clears the animation name.
		StopAllCoroutines ();
		_animation_name = string.Empty;
	}

	/** Spin action */
	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin) {
		_preStopFlag = 0;
		// Cleared before initSlotState so nothing reads the previous result while the new one is
		// loaded.
		_slots_result_data = null;
		initSlotState();
		hideAllLine();

		_is_free_spin = free_spin;
		// The callback is chosen by spin type. A normal spin sends the result action, and a free
		// spin sends the free-spin check. The jackpot variants (special_event 1) forward to the
		// same actions.
		if (!_is_free_spin) {
			// 一般 Line 轉動結束動作流程
			_spinEndCallback = new spinEndCallback (onSpinComplete);
			if (slots_result_data.special_event == 1) { // Jackpot style
				_spinEndCallback = new spinEndCallback (onJackpotSpinComplete);
			}
		} else {
			// FreeSpin Line 轉動結束動作流程
			_spinEndCallback = new spinEndCallback (onFreeSpinComplete);
			if (slots_result_data.special_event == 1) { // Jackpot style
				_spinEndCallback = new spinEndCallback (onJackpotFreeSpinComplete);
			}
		}

		// The way-game merge runs before registerPrizeLayer, so the prize manager receives the
		// merged entries.
		MergeWayGamePayLine (slots_result_data);

		getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

		if(_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer()) {
			_vipShow.registerVipShow(slots_result_data);
		}

        // A normal VIP packet also gives each plate the VIP mode and its first-phase symbol.
        // Result symbols are 1-based and plate frames 0-based, hence the -1.
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                Plate p = _slot_plate[i].GetComponentInChildren<Plate>();
                p._vipMode = _vipMode;
                p._final_plate = slots_result_data.source_symbol_types[i] - 1;
                p._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
            }
        }
        else
        {
            // The loop is bounded by the result's symbol count, and index i is the plate ID.
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                Plate p = _slot_plate[i].GetComponentInChildren<Plate>();
                p._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }

        // With applyNow false, the show-type info is only stored on the plates.
        ProcessShowType (slots_result_data, false);

		// Assigned before the spin starts because spinPlatePlane reads fastspin from it; the VIP
		// sub-animation then runs alongside the spin.
		_slots_result_data = slots_result_data;
		StartCoroutine("spinPlatePlane");

		if(_isChangeShowSlot) {
			StartCoroutine ( playVipSubAnimation(isPlayer()) );
		}
	}
	/// <summary>
	/// Way games only. Entries with the same win symbol are folded into the first such entry. For
	/// results with symbols A, B, A, the merged array is [A, B], A's locations become the union of
	/// both, and win_line_number drops from 3 to 2.
	/// </summary>
	protected void MergeWayGamePayLine(cs_slots_result_data slotsResultData) {
		if (!getCsSlotLineLayer().IsWayGame ()) {
			return;
		}
		List<SlotsWinLineData> mergedData = new List<SlotsWinLineData>();
		List<int> mergedSymbol = new List<int> ();
		int dataNum = slotsResultData.win_line_number;

		for (int idx = 0; idx < dataNum; ++idx ) {
			int nowSymbol = slotsResultData.win_line_datas[idx].win_symbol;
				
				if (!mergedSymbol.Contains (nowSymbol)) {
					mergedData.Add (slotsResultData.win_line_datas [idx]);
					mergedSymbol.Add (nowSymbol);

				} else {
					// sumData is the same object held in mergedData, so adding to
					// win_symbol_number updates the merged entry directly; it grows by one for
					// each location not already present.
					SlotsWinLineData sumData = mergedData [mergedSymbol.IndexOf (nowSymbol)];
					SlotsWinLineData nowData = slotsResultData.win_line_datas [idx];

					List<int> sumLoc = new List<int> (sumData.win_locIDs);
					for (int loc_idx = 0; loc_idx < nowData.win_locIDs.Length; ++loc_idx) {
						if (!sumLoc.Contains (nowData.win_locIDs [loc_idx])) {
							sumLoc.Add (nowData.win_locIDs [loc_idx]);
							sumData.win_symbol_number = sumData.win_symbol_number + 1;
						}
					}
					mergedData [mergedSymbol.IndexOf (nowSymbol)].win_locIDs = sumLoc.ToArray ();
					// The merged entry's line ID is overwritten with the current number of merged
					// entries.
					mergedData [mergedSymbol.IndexOf (nowSymbol)].win_line_id = mergedData.Count;
					// One is subtracted for each folded duplicate, so win_line_number matches the
					// length of the merged array.
					slotsResultData.win_line_number = slotsResultData.win_line_number - 1;
				}
		}
		slotsResultData.win_line_datas = mergedData.ToArray ();
	}
    public virtual void ProcessShowType(cs_slots_result_data slots_result_data, bool applyNow)
    {
        // Each ShowType entry i with type 13 or 14 covers plates i × 8 to i × 8 + 7; other types
        // are ignored.
        if (slots_result_data.ShowTypeSize > 0)
        {
            for (int i = 0; i < slots_result_data.ShowTypeSize; i++)
            {
                switch (slots_result_data.ShowType[i])
                {
                    case 13:
                    case 14:
                        for (int k = 0; k < 8; k++)
                        {
                            int plateIndex = i * 8 + k;
                            Plate plate = _slot_plate[plateIndex].GetComponent<Plate>();
                            long Data = (k < 4)
                                ? slots_result_data.ShowDataA[i]
                                : slots_result_data.ShowDataB[i];
                            // Plates k = 0 to 3 read ShowDataA[i] and k = 4 to 7 read
                            // ShowDataB[i], taking the 16 bits at 16 × (k % 4). For k = 6, that is
                            // bits 32 to 47 of ShowDataB[i]; for k = 1, bits 16 to 31 of
                            // ShowDataA[i].
                            int showTypeInfo = (int)((Data >> (16 * (k % 4))) & 0x0000ffff);

                            if (plate != null)
                            {
                                plate.ShowTypeInfo = showTypeInfo;
                            }

                            // When applyNow is true, the value is also applied to the plate
                            // immediately.
                            if (applyNow)
                            {
                                plate.SetShowTypeInt(showTypeInfo, true);
                            }
                        }
                        break;
                }
            }
        }
    }

	/** Spin action with final symbol */
	public override void runSlot(int [] final_plate, int [] prize_line, int [][] prize_pos) {
		initSlotState();
		hideAllLine();

		_prize_line = prize_line;

		_prize_plate_info = new PrizeInfo[_prize_line.Length][];
		getCsSlotPrizeManager().setPrizeLayerNum(_prize_line.Length);
		for (int count_x = 0; count_x < _prize_line.Length; count_x++) {
			PrizeInfo[] tempList = new PrizeInfo[prize_pos [count_x].Length];
			for (int count_y = 0; count_y < prize_pos [count_x].Length; count_y++) {
				PrizeInfo tempInfo;
				// The symbol is taken as given, with no -1, and the plate's _final_plate below
				// uses the same value.
				tempInfo.prize_index = final_plate [prize_pos [count_x] [count_y]];
				tempInfo.pos_index = prize_pos [count_x] [count_y];
				tempList [count_y] = tempInfo;
			}
			_prize_plate_info [count_x] = tempList;
			getCsSlotPrizeManager().setPrizeLayer(count_x, _prize_plate_info [count_x]);
		}

		for (int i = 0; i < final_plate.Length; ++i) {
			Plate plate = _slot_plate [i].GetComponentInChildren<Plate> ();
			plate._final_plate = final_plate [i];
		}

		StartCoroutine("spinPlatePlane");

		if(_isChangeShowSlot) {
			StartCoroutine ( playVipSubAnimation(isPlayer()) );
		}
	}
	/** @} */

	protected virtual void OnPlateBounce(int plateIndex){

	}

	/// <summary>
	/// Sets the bit for plateIndex in flag, then checks whether every bit in that plate's column is
	/// set. With _affectiveHeight 3, plate 4 is in column jj = 1 (since 4 - 3 = 1 lies in 0 to 2).
	/// Bits 3 to 5 are checked there, and completedIndex becomes 1 only when all three are set.
	/// </summary>
	protected bool ColumnCompleted(int plateIndex, ref uint flag, out int completedIndex){
		completedIndex = -1;
		// Indexes outside 0 to 31 cannot be held in the 32-bit flag, so the call returns false
		// without changing it.
		if (plateIndex < 0 || plateIndex >= 32) return false;

		uint bit = (uint)(1 << plateIndex);
		flag |= bit;

		int checkCount = 0;
		for (int jj = 0; jj < _width; jj++) {
			// Only the column whose bit range contains plateIndex passes both checks, so
			// checkCount counts a single column.
			if (plateIndex - jj * _affectiveHeight < 0) continue;
			if (plateIndex - jj * _affectiveHeight >= _affectiveHeight) continue;
			for (int ii = 0; ii < _affectiveHeight; ii++) {
				if (((flag >> (jj * _affectiveHeight + ii)) & 0x01) != 0) checkCount++;
				if (checkCount == _affectiveHeight) {
					completedIndex = jj;
				}
			}		
		}

		if (completedIndex != -1) {
			return true;
		}
		return false;
	}

	public virtual void onChangePlate(int plateID, IconSprite icon_sprite, cs_slot_plate cs) {
    }
	public virtual void onCompletedPlate(int plateID, int iconID, IconSprite icon_sprite, int showType, cs_slot_plate cs) {
	}
	public virtual void onPlateFinishEvent(int plateID, int iconID, IconSprite icon_sprite, int showType, cs_slot_plate cs) {
	}

	/// <summary>
	/// Each plate calls this when it stops; plateIndex -1 only counts the stop.
	/// </summary>
	public virtual void SlotStop(int plateIndex = -1) {
		_stop_conut++;
		// Once the count reaches the plate total (20 for a 5 × 4 grid), listeners are notified.
		// The VIP action for _vipMode then runs, or afterStop directly when there is no VIP result
		// or the mode is not listed.
		if (_stop_conut >= _width * _height) {
            ((Subject)GameStateSubject.Instance).SubjectNotify (GameEvent.NOTIFY_SLOT_STOP, null);
            if (_isChangeShowSlot && _slots_result_data.vipAnim > 0) {
				if(_vipMode == VIPACT_MODE1_ANIM) {                       
					StartCoroutine(playVipAction_mode1(isPlayer()));

				} else if( _vipMode == VIPACT_MODE2_ICON ) {
					StartCoroutine(playVipAction_mode2(isPlayer()));
				}
				else if (_vipMode == VIPACT_MODE3_LUCKYXMAS) {
					StartCoroutine(playVipAction_mode3(isPlayer()));
				} else if (_vipMode == VIPACT_MODE4_RICHDIVA) {
					StartCoroutine(playVipAction_mode4(isPlayer()));
				} else {
					afterStop ();
				}
			} else {
                afterStop();
			}
		}

		if (plateIndex != -1) {
			// Per-plate effects apply only to indexes within the result's symbol count.
			if (_slots_result_data.source_symbol_types.Length > plateIndex) {
				Plate plate = _slot_plate [plateIndex].GetComponent<Plate>();
				if (!_earlyStopSoundEffect) {
					playSound_reelStop(plate._final_plate);
				}
				// _final_plate is 0-based and _collectSymbol 1-based, so collect symbol 5 matches
				// frame 4; the emitter fires from that plate's ID for the local seat.
				if (isPlayer() && _collectSymbol != -1 && plate._final_plate == (_collectSymbol-1)) {
					collectEmitter.Emit(plate.ID);
					cs_main.getInstance.getCsAudioM.playEffectSound("effect_collect_symbol", false);
				}
			}
		}
	}

	public void showGetMultipleCoin() {

		// Shows the pre-multiplier amount: a win of 600 with multiplier 3 shows a base of 200 next
		// to the total.
		if (_slots_result_data.FreeSpinMultiple > 1) {
			double tmp = _slots_result_data.win_line_value / _slots_result_data.FreeSpinMultiple;

            cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinTotalScoreMulti(true, tmp, _slots_result_data.win_line_value, _slots_result_data.FreeSpinMultiple);
		}
	}

	public virtual void ForceShowPrize(GameObject objPlate){
		// Works with the cached prize-manager field directly rather than through
		// getCsSlotPrizeManager.
		int plateIndex = System.Array.IndexOf (_slot_plate, objPlate);
		int prizePlateIndex = _cs_slot_prize_manager.getFinalplateIndex();
		
		// The symbol sound plays only for the local seat, only on the prize manager's final plate,
		// and only when the pay count is above 0 but below the overlay threshold. Resetting the
		// final index stops it repeating for that plate.
		if (isPlayer () && plateIndex == prizePlateIndex && _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < _machineConfig.amountPay1ShowNum) {
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format("slot_icon_{0}", objPlate.GetComponent<Plate> ()._final_plate), false);
			sound_once = false;
			_cs_slot_prize_manager.resetFinalplateIndex ();
		}
		
		_cs_slot_prize_manager.showReelPrizeLayer (plateIndex);
	}

	/// <summary>
	/// Called once per spin after all plates stop, either by SlotStop or by the end of a VIP
	/// action. doBeforeEntering and doBeforeLeaving bracket the whole decision.
	/// </summary>
	protected virtual void afterStop() {
        doBeforeEntering();
		// The callback is cleared after one call, so it sends its server action at most once per
		// spin.
		if (_spinEndCallback != null) {
			_spinEndCallback (_slots_result_data);
			_spinEndCallback = null;
		}

		ArrayList args = new ArrayList ();
		args.Add (_seat_id);
		args.Add (_slots_result_data.win_line_value);
		// Notifies event 999 with the seat and the win amount.
		GameStateSubject.Instance.SubjectNotify (999, args);

		// An AmounPayCount at or above the threshold starts the overlay coroutine and the looping
		// full prize animation together; a threshold of 0 turns this path off.
		if (_slots_result_data.AmounPayCount >= _machineConfig.amountPay1ShowNum && _machineConfig.amountPay1ShowNum != 0) {
			StartCoroutine ("playOverlayAnimationThenSend");
			_animation_name = "playFullPrizeAnimation";
			_run_prize_animation = true;
			playSound_winLine ();
			playSound_winOverall ();
		} else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0) {
			if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter
				|| _slots_result_data.AmounPayCount > 0) {
				// For the local seat, the background music volume is closed before the win sounds
				// play.
				if (isPlayer ()) {
					//+st must close background music before playing this kinds of music
					cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
					//-ed
				}

				if (_slots_result_data.bonus) {
					_animation_name = "playBonusAnimationThenSend";
					playSound_winBonus ();
				} else if (_slots_result_data.scatter) {
					_animation_name = "playFreeSpinAnimationThenSend";
					playSound_winScatter ();
					if (isPlayer ()) {
						playSlotAnimation (800);
					}
				} else if (_slots_result_data.special_event == 1) {//slots_result.special_event == 1 is mean JackPot
					_animation_name = "playFullPrizeAnimation";
					changeState (STATE.JP_WIN);
					playSound_winJackpot ();
					if (isPlayer ()) {
						playSlotAnimation (1300);
					}
				} else if (_slots_result_data.special_event == 2) {//slots_result.special_event == 2 is mean MEGAWIN
                    _animation_name = "playFullPrizeAnimation";
                    changeState(STATE.MEGA_WIN);
					playSound_winLine ();
					if (isPlayer ()) {
						playSlotAnimation (1200);
					}
				} else if (isBigWin ()) {
					_animation_name = "playFullPrizeAnimation";
					changeState (STATE.BIG_WIN);
					playSound_winLine ();
					if (isPlayer ()) {
						playSlotAnimation (1100);
					}
				} else if (_is_free_spin) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine ();
				} else if (isPlayer () && cs_main.getInstance.getCsGc.AutoSpinSwitch) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine ();
				} else {
					// The default case sends the check-bonus action right away for the local seat,
					// because the full prize loop it starts never sends.
					_animation_name = "playFullPrizeAnimation";
					if (isPlayer ()) {
						cs_net_sender_slots.getInstance.sendAction (
							APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
						playSound_winLine ();
						playSlotAnimation (600);
					}
				}
				_run_prize_animation = true;
			} else {
				// A win value or prize layer with no lines, bonus, scatter or pay count only sends
				// the check-bonus action.
				if (isPlayer ()) {
					cs_net_sender_slots.getInstance.sendAction (
						APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
					UnityEngine.Debug.Log(string.Format("無中線 remain {0} 正常結束 free spin", _slots_result_data.remain));
				}
			}
		} else {
			if (isPlayer ()) {
				cs_net_sender_slots.getInstance.sendAction (
					APIProtocol.Value.SUB_ACTION_CHECK_BONUS_EVENT, 0, 0);
			}
		}

		// For the local seat, a free-spin multiplier above 1 on a winning spin also shows the
		// multiplied total.
		if (isPlayer () && _slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0) {
			showGetMultipleCoin ();
		}
		// Resetting the count lets the next spin's SlotStop calls start from zero.
		_stop_conut = 0;
        doBeforeLeaving();
	}

	//改變狀態
	//狀態值 0 等待 1 狀態播放結束 2 BigWin 3 JackPot
	public void changeState(int state) {
		// Values outside 1 to 10 are ignored and leave the state unchanged.
		if (state <= 0 || state >= 11)
			return;
		_state = state;
		_state_frame = 0;
	}
						
	//isBigWin
	public virtual bool isBigWin() {
		// With a total bet of 250 (10 × 25 × 1) and a win of 2500, the multiple is 10, which
		// counts as a big win when copper_big_win_mul is 10 or lower. With a total bet of 0, a
		// positive win gives +Infinity (true) and 0 / 0 gives NaN (false).
		double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
		double multiple = _slots_result_data.win_line_value / total_bet;

		if (multiple >= _machineConfig.copper_big_win_mul) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the win entry when one is given, or else the line number.
	/// </summary>
	public void showPrizelLine(int prize_line, SlotsWinLineData winLineData = null) {
		if (winLineData == null) {
			getCsSlotLineLayer ().Show (prize_line);
		} else {
			getCsSlotLineLayer ().Show (winLineData);
		}
	}

	public void hidePrizelLine(int prize_line, SlotsWinLineData winLineData = null) {
		if (winLineData == null) {
			getCsSlotLineLayer ().Hide (prize_line);
		} else {
			getCsSlotLineLayer ().Hide (winLineData);
		}
	}

	public override void setBetLight(int num, bool isLower = false) {

		getCsSlotLineLayer ().ShowRange (0, num-1);
	}

	public virtual void hideAllLine() {
		// Hides every pay line in the bound line layer.
		getCsSlotLineLayer ().HideAll ();
	}

	public override void showAllPrizelLine() {
		getCsSlotLineLayer ().ShowAll ();
	}
	/** @} */

	/** @name send message, control next state.
	 * @ingroup GameSlotClass
	 */
	/** spin end trigger */
	public void onSpinComplete (cs_slots_result_data spin_result){
		// Only the local seat reports the finished spin to the server; other seats' managers send
		// nothing.
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(APIProtocol.Value.SUB_ACTION_RESULT, 0, 0);
		}
	}
	public void onJackpotSpinComplete (cs_slots_result_data spin_result){
		// Forwards the stored result, which is the same object afterStop passes in.
		onSpinComplete (_slots_result_data);
	}
	/** spin end trigger */
	public void onFreeSpinComplete (cs_slots_result_data spin_result){
		// Only the local seat asks the server to check the free-spin result.
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction (APIProtocol.Value.SUB_ACTION_CHECK_FREE_SPIN_RESULT,  0, 0);
		}
	}
	public void onJackpotFreeSpinComplete (cs_slots_result_data spin_result){
		onFreeSpinComplete (_slots_result_data);
	}
	/** spin end trigger */
	public void onFullplateSpinComplete (cs_slots_result_data spin_result){
		// Has no effect for either seat.
		if (isPlayer()) {
		}
	}
	/** @} */

	/** @name control audio context.
	 * @ingroup GameSlotClass
	 */
	/** spin stop audio play */
	public virtual void playSound_reelStop(int finalPlate = -1){
		// Plays effect_reel_stop_N for the stopped symbol N when that track exists, or else the
		// generic stop sound; nothing plays for other seats.
		if (isPlayer()) {
			cs_audio_manager csAM = cs_main.getInstance.getCsAudioM;
			string trackName = string.Format("effect_reel_stop_{0}", finalPlate);
			if (csAM.hasSound(trackName)) {
				csAM.playEffectSound(trackName, false);
			} else {
				csAM.playEffectSound("slot_stop", false);
			}
		}
	}
	/** Line play line audio play */
	public virtual void playSound_winLine() {
		if (isPlayer()) {
			double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
			// Way games play the many-line sound for a win of at least 5 × the total bet (500 on a
			// 100 bet). Otherwise it plays when there are 5 or more win entries; any smaller win
			// gets the plain win sound.
			if(getCsSlotLineLayer().IsWayGame() && _slots_result_data.win_line_value >= total_bet*5 ) {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
			} else if (_slots_result_data.win_line_number >= 5){
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
			} else {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
			}
		}
	}
	/** Jackpot line audio play */
	public void playSound_winJackpot() {
		if (isPlayer()) {
            // Sound played when afterStop picks the jackpot path; playSound_winJackpot_sound is
            // the one the jackpot coin window uses.
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_jp", false);
		}
	}
    /** Jackpot line audio play */
    public void playSound_winJackpot_sound() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
		}
	}
	/** Bonus line audio play */
	public void playSound_winBonus() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_bonus", false);
		}
	}
	/** Scatter line audio play */
	public virtual void playSound_winScatter() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_free", false);
		}
	}
	/** Big windows audio play */
	public void playSound_winBigWin(int coinType = 0) {
		if (isPlayer()) {
			// Any coin type above 0 uses the silver track, and 0 or below uses copper; the stop
			// method below uses the same rule, so a play and its stop pair up.
			if (coinType > 0) {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
			} else {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
			}
		}
	}
	public void stopSound_winBigWin(int coinType = 0) {
		if (isPlayer()) {
			if (coinType > 0) {
                cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
			} else {
                cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
			}
		}
	}
	/** Mega Win audio play */
	public void playSound_winMegaWin() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
		}
	}
	/** Mega Win audio play */
	public void stopSound_winMegaWin() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		}
	}
	/** Overall animation with Big Win audio play */
	public void playSound_winOverall() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall", false);
		}
	}
	public void stopSound_winJackpot_sound() {
		if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
		}
	}
	/** @} */

	public int getSlotRewardNumber(int reward_type, params object[] param) {

		// Maps a reward type to the event number given to the animation manager. Tiers that do not
		// match the current result fall through to return reward_type unchanged.
		switch (reward_type) {

		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_PLATE_BONUS:
			int symbol_num = -1;
			if (param != null && param.Length == 1) {
				symbol_num = (int)param [0];
				//since we have to pass event by bonus symbol number, we have to generate new event number as below
				int reward_no = (int)Boss_cs_reward_manager.REWARD_ID.REWARD_PLATE_BONUS + symbol_num;
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_PLATE_BONUS");
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("bonus reward_no = " + reward_no);
				return reward_no;
			}
			break;
		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_PLATE_SCATTER:
			//since we have to pass event by scatter symbol number, we have to generate new event number as below
			if (_slots_result_data == null){
				UnityEngine.Debug.LogWarning("_slots_result_data is Null!!!");
				return reward_type;
			}
			SlotsWinScatterData scatter_data = _slots_result_data.win_scatter_data;
			if (scatter_data != null) {
				// Offsets the scatter reward ID by the number of scatter locations, so three
				// scatters give REWARD_PLATE_SCATTER + 3.
				int symbol_number = scatter_data.loc.Length;
				int reward_no = (int)Boss_cs_reward_manager.REWARD_ID.REWARD_PLATE_SCATTER + symbol_number;
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_PLATE_SCATTER");
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("scatter symbol num = " + symbol_number);
				return reward_no;
			}
			break;
		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_BIGWIN:
			if (_slots_result_data == null){
				UnityEngine.Debug.LogWarning("_slots_result_data is Null!!!");
				return reward_type;
			}

			double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
			double multiple = _slots_result_data.win_line_value / total_bet;
			// Uses _machineConfig thresholds. With silver 10 and copper 5, a multiple of 7 gives
			// REWARD_BIGWIN_COPPER, and a multiple below 5 falls through.
			if (multiple >= _machineConfig.silver_big_win_mul) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_BIGWIN_SILVER");
				return (int)Boss_cs_reward_manager.REWARD_ID.REWARD_BIGWIN_SILVER;
			} else if (multiple >= _machineConfig.copper_big_win_mul) {
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_BIGWIN_COPPER");
				return (int)Boss_cs_reward_manager.REWARD_ID.REWARD_BIGWIN_COPPER;
			}
			break;
		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_MEGAWIN:
			if (_slots_result_data == null){
				UnityEngine.Debug.LogWarning("_slots_result_data is Null!!!");
				return reward_type;
			}

			if(_slots_result_data.special_event == 2){
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_MEGAWIN");
				return (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_MEGAWIN;
			}
			break;
		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_JACKPOT:
			if (_slots_result_data == null){
				UnityEngine.Debug.LogWarning("_slots_result_data is Null!!!");
				return reward_type;
			}

			if(_slots_result_data.special_event == 1){
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_JACKPOT");
				return (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_JACKPOT;
			}
			break;
		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_GRANDWIN:
			if (_slots_result_data == null){
				UnityEngine.Debug.LogWarning("_slots_result_data is Null!!!");
				return reward_type;
			}

			// Grand maps to special_event 5 and minor to special_event 6; the reward ID is
			// returned only when the result's event matches.
			if(_slots_result_data.special_event == 5){
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_GRANDWIN");
				return (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_GRANDWIN;
			}
			break;
		case (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_MINORWIN:
			if (_slots_result_data == null){
				UnityEngine.Debug.LogWarning("_slots_result_data is Null!!!");
				return reward_type;
			}

			if(_slots_result_data.special_event == 6){
				if (GameConfig.DEBUG) UnityEngine.Debug.Log("REWARD_MINORWIN");
				return (int)Boss_cs_reward_manager.REWARD_ID.REWARD_SLOT_MINORWIN;
			}
			break;
		}

		// The fallback for unknown types, null results and unmatched tiers is the reward type
		// itself.
		return reward_type;
	}

	public virtual void setSpecialShow(){
	}

	public virtual void closeEffect (){
	}

	public virtual void doOtherPlayerLeave(){
	}

	public virtual void doAfterWinMessage(){
	}

    /// <summary>
    /// Hook run as the first step of afterStop.
    /// </summary>
    public virtual void doBeforeEntering() {

    }

    /// <summary>
    /// Hook run as the last step of afterStop, after the stop count has been reset.
    /// </summary>
    public virtual void doBeforeLeaving() {

    }
}
