/*
 * Builds and owns the hidden prize overlays for a slot machine's spin results. Start caches
 * template plates once, and registerPrizeLayer then turns each spin into GameObject layers for a
 * scatter, fever coins or win lines, plus a separate layer of special-icon plates. Templates 0 to
 * 6 live in _prize_buffer, special icons from index 7 on, and extra coin and symbol plates in
 * _prize_buffer_common. During fever, the previous spin's symbol array in _pervPlate decides which
 * coin cells count as newly landed, so registerPrizeLayer must run once per spin, in order.
 * Special icons found on the reels add up free spins, which addFreeSpinTimes later reports and
 * clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
// === Slots vip


public class cs_slot_prize_manager_angelheart : cs_slot_prize_manager {
	/// <summary>
	/// Values of registerPrizeLayer's feverState argument; a bonus result with any other value is
	/// handled by the later branches.
	/// </summary>
	private const int FEVER_NONE = 0;
	private const int FEVER_RUN = 1;

	public int AddFreeSpinSeatID = 0;
	public int AddFreeSpinTimes = 0;
	/// <summary>
	/// Symbol types of the previously registered spin, indexed by reel cell; it starts as zeros,
	/// and coin types are 16 or more, so on the first fever spin every coin counts as new.
	/// </summary>
	int[] _pervPlate = new int[20];
	/// <summary>
	/// Free spins per special icon, matched by position to _sprcial_icon_order: the first
	/// configured icon adds 1, the second 2, the third 3.
	/// </summary>
	int[] ADD_FREE_SPIN_TIMES = new int[]{
		1,
		2,
		3
	};

	/// <summary>
	/// Must run before any registerPrizeLayer call; if either root object is missing it logs and
	/// returns early, and the later buffers stay unset.
	/// </summary>
	void Start() {
		GameObject generic_obj = null;
		int PRIZE_COUNT = 7;

		generic_obj = GameObject.Find("prize_generic_object");
		if (generic_obj == null) {
			Debug.LogError("prize_generic_object is null");
			return;
		}

		// === 加英雄符號
        _sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
        if (_sprcial_icon_order != null)
        {
            // With no special icons configured the count stays zero, and _prize_buffer then holds
            // only the seven fixed templates.
            _sprcial_icon_number = (_sprcial_icon_order.Length > 0) ? _sprcial_icon_order.Length : 0;
        }

		_prize_buffer = new GameObject[PRIZE_COUNT + _sprcial_icon_number];

		GameObject common_prize = GameObject.Find("prize_object");
		if (common_prize == null) {
			Debug.LogError("prize_object is null");
			return;
		}

		_prize_buffer_common = new Dictionary<int, GameObject>();
		for (int i = 0; i < PRIZE_COUNT; i++) {

			GameObject prize = null;
			// Templates 0 to 2 come from the machine's own prize_object and 3 to 6 from the shared
			// generic object; 3 to 6 are the pool that creatPrizeLayer picks from at random.
			if (i < 3) {
				prize = common_prize.transform.Find(string.Format("prize{0}", i)).gameObject;
			} else {
				prize = generic_obj.transform.Find(string.Format("prize{0}", i)).gameObject;
			}
			_prize_buffer[i] = prize;
			
			if (prize == null) {
				Debug.LogError(string.Format("prize {0} is null : {1} ", ((i < 3) ? string.Empty : "generic" ), i));
			}
		}

		// Each child of prize_object named prize plus a number above 3 is also indexed under that
		// number, so prize16 becomes key 16 and serves type 17 after the minus-one shift in the
		// creat methods.
		int childCount = common_prize.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			int value = 0;
			Transform child = common_prize.transform.GetChild(i);
			if (int.TryParse(child.name.Substring("prize".Length), out value)) {
				if (value > 3) {
					_prize_buffer_common.Add(value, child.gameObject);
				}
			}
		}
								
		//加英雄符號		
        for (int i = 0; i < _sprcial_icon_number; i++)
        {
            // Special icon j is stored at index 7 + j, which creatReelPrizeLayer relies on when it
            // reads _prize_buffer[7 + j].
            _prize_buffer[i + PRIZE_COUNT] = common_prize.transform.Find(string.Format("prize{0}", _sprcial_icon_order[i])).gameObject;
        }

        string game_effect_path = "_prefab/sm2/inGame/other_game_big_win";
        _effect_coin_org = ResourcesBundleLoader.Load(game_effect_path, typeof(GameObject)) as GameObject;
		SetFixCounEffectPosition(new Vector3(-182, 0, 0));
		saveOtherShow();
	}

	//注冊得分圖層＋特殊圖標＋贏線框
	public int registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId, int feverState) {

		// Stays zero unless a bonus spin arrives while fever is already running.
		int countCharacterNumber = 0;

		//-- New Prize
        if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
        {
            // The reel layer is rebuilt before the branches below, so special icons are tallied on
            // every spin, whether it is a scatter, bonus or no win.
            _reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
            _reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types, seatId);
        }

		// Only one branch runs: scatter first, then the three bonus and fever cases, and win lines
		// only when none of these matched.
		if (slots_result_data.scatter) {
			//-- Scatter
			SlotsWinScatterData scatter_data = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			// Passing symbol 1 without source types makes every scatter cell use template 1.
			_prize_layer[0] = creatPrizeLayer(scatter_data.loc.Length, 1, scatter_data.loc);
		} else if (slots_result_data.bonus && feverState == FEVER_NONE) {
			//-- Bonus
			SlotsWinBonusData jack_bonus_data = slots_result_data.win_bonus_data;
			_prize_layer = new GameObject[1];
			// A bonus that starts fever shows every coin on the plate.
			_prize_layer[0] = creatFeverPrize(slots_result_data.source_symbol_types, true);

		} else if (slots_result_data.bonus && feverState == FEVER_RUN) {
			//-- Bonus
			_prize_layer = new GameObject[1];
			// While fever is running, only coins that changed since the last spin are drawn, and
			// the same rule counts them below.
			_prize_layer[0] = creatFeverPrize( slots_result_data.source_symbol_types, false );

			countCharacterNumber = countFeverPrize(slots_result_data.source_symbol_types);

		} else if (!slots_result_data.bonus && feverState == FEVER_RUN) {
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatFeverPrize( slots_result_data.source_symbol_types, true );

		} else if (slots_result_data.win_line_number > 0) { 

			_prize_layer = new GameObject[slots_result_data.win_line_number];

			// === 飛彈移動模式下，過濾被飛彈擊中的符號，響應VIP的棄牌功能
			List<int> hideIconIds = null;
			// For a VIP reel change on the local player's own seat, each affected reel hides its
			// three cells; reel index 2, for example, hides cells 3, 4 and 5.
			if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE
				&& slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID)
			{
				hideIconIds = new List<int>();
				int[] singleReelCollection = SlotsVIPReelChange.GetSingleReelCollection();
				for (int i = 0; i < singleReelCollection.Length; i++)
				{

					if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, singleReelCollection[i]))
					{
						for (int j = 0; j < 3; j++)
						{
							hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(singleReelCollection[i]) - 1) * 3 + j);
						}
					}
				}
			}

			for (int i = 0; i < slots_result_data.win_line_number; i++) {

				// Advancing nowRandom by a small random step before each line varies which generic
				// template (3 + nowRandom % 4) that line gets.
				nowRandom = nowRandom + Mathf.FloorToInt( Random.value * 3 ) + 1;
				SlotsWinLineData win_data = slots_result_data.win_line_datas[i];
				_prize_layer[i] = creatPrizeLayer(win_data.win_symbol_number, win_data.win_symbol - 1, win_data.win_locIDs, slots_result_data.source_symbol_types, false, hideIconIds);
			}
		}

		// Must come after the fever helpers above, which compare against the previous spin; the
		// array reference itself is kept, not a copy.
		_pervPlate = slots_result_data.source_symbol_types;
		return countCharacterNumber;
	}
	// === 計算收集到金幣p的數量
	int countFeverPrize( int[] sourceSymbolTypes ) {

		// GetCoinTotal and GetCoinLoc test the same condition in the same order, so coins equals
		// coin_loc.Count and both loops stay in range.
		int coins = GetCoinTotal( sourceSymbolTypes );
		ArrayList coin_loc = GetCoinLoc( sourceSymbolTypes );
		int result = 0;

		for ( int i = 0; i < coins; i++ ) {
			// Example: the previous plate had 17 at cell 4 and 2 at cell 9, and the current one
			// has 17 at both cells; only cell 9 differs, so the result is 1.
			if ( sourceSymbolTypes[(int)coin_loc[i]] != _pervPlate[(int)coin_loc[i]] ) {
				result++;
				
			}
			else continue;
		}

		return result;
	}
	// === Fever Bonus
	GameObject creatFeverPrize( int[] sourceSymbolTypes, bool isFeverAllPrize) {
		// The container hangs under this manager at z -20 and is returned inactive, so the caller
		// decides when to show it.
		GameObject ack = new GameObject();
		ack.transform.parent = gameObject.transform;
		ack.transform.localScale = new Vector3 ( 1f, 1f, 1f );
		ack.transform.localPosition = new Vector3 ( 0f, 0f, -20f );

		int coins = GetCoinTotal( sourceSymbolTypes );
		ArrayList coin_loc = GetCoinLoc( sourceSymbolTypes );
		int prize_idx = 0;

		for (int i = 0; i < coins; ++i ) { 
			if ( !isFeverAllPrize && sourceSymbolTypes[(int)coin_loc[i]] == _pervPlate[(int)coin_loc[i]] ) {
				continue;
			}

			GameObject plate = null;	
			
			// Coin type 17 gives key 16, which is the prize16 child cached in Start.
			prize_idx = sourceSymbolTypes[(int)coin_loc[i]] - 1;
			plate = Instantiate(_prize_buffer_common[prize_idx]) as GameObject;

			plate.transform.parent = ack.transform;
			plate.transform.localScale = new Vector3 ( 1f, 1f, 1f );
			plate.transform.localPosition = _prize_position[(int)coin_loc[i]];
			plate.SetActive(true);
		}

		ack.SetActive(false);

		return ack;
	}
    /// <summary>
    /// For each winning cell that is not hidden, picks a template and places a copy at that cell
    /// inside an inactive container; if any template cannot be found it logs and returns null.
    /// </summary>
    protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null)
    {
		GameObject ack = new GameObject();
		ack.transform.parent = gameObject.transform;
		ack.transform.localScale = new Vector3 ( 1f, 1f, 1f );
		ack.transform.localPosition = new Vector3 ( 0f, 0f, -20f );

		for (int i = 0; i < symbol_number; i++) {

            //! 實例隱藏被清除的圖標！！！
            if (hideIconIds != null && hideIconIds.Contains(locIDs[i]))
            {
                continue;
            }

			GameObject plate = null;	
			bool isCommon = false;
			int prize_idx = 0;

			if (source_symbol_types == null) {
				if (symbol > 2) {
					// With no source types, symbols 0 to 2 use their own template and higher ones
					// a random generic template; nowRandom 7, for example, gives 3 + 3 = 6.
					prize_idx = 3 + (nowRandom % 4); //random plate
				} else {
					prize_idx = symbol;
				}
			}

			else {
				// With source types, the cell's own type minus one is used; above 2 it prefers a
				// cached prize_object child and otherwise falls back to a random generic template.
				prize_idx = source_symbol_types[locIDs[i]] - 1;
				if (prize_idx > 2) {
					if (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(prize_idx)) {
						isCommon = true;
					} else {
						prize_idx = 3 + (nowRandom % 4); //random plate
					}
				}
			}

			if (isCommon) {
				plate = Instantiate(_prize_buffer_common[prize_idx]) as GameObject;
			} else if(_prize_buffer != null && prize_idx < _prize_buffer.Length){
				plate = Instantiate(_prize_buffer[prize_idx]) as GameObject;
			}

			if (plate == null) {
				Debug.LogError("plate is Null");
				return null;
			}

			plate.transform.parent = ack.transform;
			plate.transform.localScale = new Vector3 ( 1f, 1f, 1f );
			plate.transform.localPosition = _prize_position[locIDs[i]];
			plate.SetActive(true);
			
			//!! 設定英雄符號幀序列
            if (symbol > 2 && plate.transform.childCount > 0 && plate.transform.GetChild(0) != null)
            {
                GameObject sprite_container = plate.transform.GetChild(0).gameObject;
                if (sprite_container.transform.GetChild(0) != null)
                {
                    GameObject iconsprite = sprite_container.transform.GetChild(0).gameObject;
                    PackedSprite ps = iconsprite.GetComponent("PackedSprite") as PackedSprite;
                    if (ps != null)
                    {
                        ps.PlayAnim(0, source_symbol_types[locIDs[i]] - 1);
                    }

                    IconSprite iconSprite = iconsprite.GetComponentInChildren<IconSprite>();   //進階圖欉
                    if (iconSprite != null)
                    {
                        iconSprite.SetFrame(source_symbol_types[locIDs[i]] - 1);
                    }
                }
            }
		} //for (int i = 0; i < symbol_number; i++) {

		ack.SetActive(false);

		return ack;
	}


	// === 計算收集到金幣p的數量

	int GetCoinTotal( int[] source )
	{
		int result = 0;
		for ( int i = 0; i < source.Length; i++ ) { 
			// A cell is a coin when its type is 16 or more, that is, type minus one is at least
			// 15.
			if ( source[i] - 1 >= 15 ) result++;
		}

		return result;
	}

	ArrayList GetCoinLoc ( int[] source ) {
		ArrayList result = new ArrayList ();

		for (int i = 0; i < source.Length; i++) {
			// Positions come out in ascending order, one for each coin counted by GetCoinTotal.
			if ( source[i] - 1 >= 15 ) result.Add ( i );
		}

		return result;
	}

	//Area of Character initial
    GameObject[] creatReelPrizeLayer(int[] plate_list, int seatId)
    {
		// Returns one entry per reel cell: the first special-icon plate found there, or null. All
		// plates sit hidden under a fresh ReelPrizeLayer object that replaces the previous spin's.
		int row = plate_list.Length;
		GameObject[] prize = new GameObject[row];
		// Reset so each spin's free-spin total covers only that spin's special icons.
		AddFreeSpinTimes = 0;

		if (_reel_prize_main != null) {
			Destroy(_reel_prize_main);
		}

		_reel_prize_main = new GameObject();
		_reel_prize_main.name = "ReelPrizeLayer";
		_reel_prize_main.transform.parent = gameObject.transform;
		_reel_prize_main.transform.localScale = new Vector3 ( 1f, 1f, 1f );
		_reel_prize_main.transform.localPosition = new Vector3 ( 0f, 0f, -20f );

        for (int i = 0; i < row; i++)
        {
			GameObject plate;
            for (int j = 0; j < _sprcial_icon_order.Length; j++)
            {
                int icon_bmp_idx = _sprcial_icon_order[j];
                if (plate_list[i] == icon_bmp_idx && (_prize_buffer != null))
                {
                    // Example: two cells with the first configured icon and one with the third add
                    // 1 + 1 + 3 = 5 free spins.
                    plate = Instantiate(_prize_buffer[7 + j]) as GameObject;
					// Holds the last cell with a special icon; the free spin grants of all
					// special icons add up.
					_final_prize_index = i;

					AddFreeSpinSeatID = seatId;
					AddFreeSpinTimes += ADD_FREE_SPIN_TIMES[j];
                }
                else
                {
                    plate = null;
                }

                if (prize[i] == null && plate != null)
                {
                    prize[i] = plate;
                }

                if (plate != null)
                {
                    plate.transform.parent = _reel_prize_main.transform;
                    plate.transform.localScale = new Vector3(1f, 1f, 1f);
                    plate.transform.localPosition = _prize_position[i];
                    plate.SetActive(false);
                }
            } //for (int j = 0; j < _sprcial_icon_order.Length; j++)

        } //for (int i = 0; i < row; i++)

		return prize;
	}
	public override void addFreeSpinTimes() {

		// Sends the seat and the total as one notification with id 1113, then clears the total so
		// the same spins are not reported twice.
		if (AddFreeSpinTimes > 0) {

			ArrayList tmpArray = new ArrayList();
			tmpArray.Add(AddFreeSpinSeatID);
			tmpArray.Add(AddFreeSpinTimes);
			GameStateSubject.Instance.SubjectNotify(1113, tmpArray);
			AddFreeSpinTimes = 0;
		}
	}
}
