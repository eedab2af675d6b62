/*
 * Builds the hidden prize overlays for a slot machine that has no fever mode. Start caches the
 * templates; registerPrizeLayer makes one layer for a bonus or scatter, or one per winning line;
 * creatReelPrizeLayer lays out special-icon plates and totals their free spins. For win lines,
 * wild cells (type 1) found in any winning line are gathered in wild_loc, and each block of four
 * cells that is entirely wild is recorded in big_wild_loc. creatPrizeLayer then draws only those
 * wilds, moved to their block's first cell. showReelPrizeLayer and stopReelPrizeLayer play and
 * stop the special-icon plates, and addFreeSpinTimes reports the free-spin total once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
// === Slots vip

public class cs_slot_prize_manager_beergirl : cs_slot_prize_manager {

	/// <summary>
	/// Free spins per special icon, matched by position to _sprcial_icon_order: the first icon adds
	/// 1, the second 2, the third 5.
	/// </summary>
	int[] _freespin_times = {
		1,
		2,
		5
	};

	GameObject	_obj_overall_org;
	int			_seat_id;
	/// <summary>
	/// Free-spin total for the last spin's special icons; it is reset on each reel-layer rebuild
	/// and again after it is reported.
	/// </summary>
	int			_freespin_add = 0;		//免費轉動替換加成

	/// <summary>
	/// Filled by registerPrizeLayer and read by creatPrizeLayer, so both lists describe the spin
	/// currently being registered.
	/// </summary>
	List<int>	wild_loc = new List<int>();
	List<int>	big_wild_loc = new List<int>();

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

		int childCount = common_prize.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			int value = 0;
			Transform child = common_prize.transform.GetChild(i);
			if (int.TryParse(child.name.Substring("prize".Length), out value)) {
				if (value > 3) {
					// A child named prize5 is stored under key 4, which is type 5 minus one, so a
					// cell's type minus one finds its template directly.
					_prize_buffer_common.Add(value - 1, child.gameObject);
				}
			}
		}
								
		//加英雄符號		
        for (int i = 0; i < _sprcial_icon_number; i++)
        {
            // Special icon j goes to index 7 + j, the slot that creatReelPrizeLayer instantiates.
            _prize_buffer[i + PRIZE_COUNT] = common_prize.transform.Find(string.Format("prize{0}", _sprcial_icon_order[i])).gameObject;
        }

        string game_effect_path = "_prefab/sm2/inGame/other_game_big_win";
        _effect_coin_org = ResourcesBundleLoader.Load(game_effect_path, typeof(GameObject)) as GameObject;
		
		string overall_effect_path = "_prefab/sm2/inGame/panel_nineSquare_overall";
        // Loaded together with the big-win effect and kept in _obj_overall_org.
        _obj_overall_org = ResourcesBundleLoader.Load(overall_effect_path, typeof(GameObject)) as GameObject;

		saveOtherShow();
	}

	//注冊得分圖層＋特殊圖標＋贏線框
	public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId) {
        if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
        {
            _reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
            _reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types, seatId);
        }

		// Bonus is tested before scatter here, and a bonus puts template 2 on every bonus cell.
		if (slots_result_data.bonus) {
			//-- Bonus
			SlotsWinBonusData jack_bonus_data = slots_result_data.win_bonus_data;
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer(jack_bonus_data.loc.Length, 2, jack_bonus_data.loc);
		} else if (slots_result_data.scatter) {
			//-- Scatter
			SlotsWinScatterData scatter_data = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer(scatter_data.loc.Length, 1, scatter_data.loc);
		} else if (slots_result_data.win_line_number > 0) {

			// Cleared only on win-line spins; bonus and scatter spins leave the previous lists in
			// place.
			wild_loc.Clear();
			big_wild_loc.Clear();

			for (int i = 0; i < slots_result_data.win_line_number; i++) {
				SlotsWinLineData win_data = slots_result_data.win_line_datas[i];

				for (int k = 0; k < win_data.win_locIDs.Length; k++ ) {
					// A cell is recorded once, even when several lines share it.
					if ( slots_result_data.source_symbol_types[win_data.win_locIDs[k]] == 1 && !wild_loc.Contains(win_data.win_locIDs[k]) ) {
						wild_loc.Add(win_data.win_locIDs[k]);
					}
				}
			}

			// Blocks are cells 0-3, 4-7, 8-11, 12-15 and 16-19; a block counts only when all four
			// of its cells are wild in some winning line, so wilds at 4, 5, 6 and 7 add 4.
			if ( wild_loc.Contains(0) && wild_loc.Contains(1) && wild_loc.Contains(2) && wild_loc.Contains(3) ) {
				big_wild_loc.Add(0);
			}
			if ( wild_loc.Contains(4) && wild_loc.Contains(5) && wild_loc.Contains(6) && wild_loc.Contains(7) ) {
				big_wild_loc.Add(4);
			}
			if ( wild_loc.Contains(8) && wild_loc.Contains(9) && wild_loc.Contains(10) && wild_loc.Contains(11) ) {
				big_wild_loc.Add(8);
			}
			if ( wild_loc.Contains(12) && wild_loc.Contains(13) && wild_loc.Contains(14) && wild_loc.Contains(15) ) {
				big_wild_loc.Add(12);
			}
			if ( wild_loc.Contains(16) && wild_loc.Contains(17) && wild_loc.Contains(18) && wild_loc.Contains(19) ) {
				big_wild_loc.Add(16);
			}

			_prize_layer = new GameObject[slots_result_data.win_line_number];

			// === 飛彈移動模式下，過濾被飛彈擊中的符號，響應VIP的棄牌功能
			List<int> hideIconIds = null;
			// For a VIP reel change on the local player's own seat, each affected reel hides its
			// three cells, computed as (reel index - 1) * 3 + j.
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

			if ( _prize_layer.Length > slots_result_data.win_line_number ) {
				//create big wild
				for ( int i = 0; i < big_wild_loc.Count; i++ ) {
					//add to wildprize
					_prize_layer[slots_result_data.win_line_number + i] = creatPrizeLayer(big_wild_loc[i]);
				}
			}
		}
	}

	//Area of Character initial
    GameObject[] creatReelPrizeLayer(int[] plate_list, int seatId)
    {

		int row = plate_list.Length;
		GameObject[] prize = new GameObject[row];
		// Reset so the total covers only this spin's special icons; the previous ReelPrizeLayer is
		// destroyed and rebuilt below.
		_freespin_add = 0;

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
                    // Example: two cells with the third icon add 5 + 5 = 10 free spins.
                    plate = Instantiate(_prize_buffer[7 + j]) as GameObject;
					// Keeps the last cell that holds a special icon.
					_final_prize_index = i;

					_seat_id = seatId;
					_freespin_add += _freespin_times[j];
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
    /// <summary>
    /// For each winning cell that is not hidden, picks a template and places a copy inside an
    /// inactive container; a wild cell is drawn only when its four-cell block is a full big wild.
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
			int prize_idx;
			// First cell of this cell's four-cell block; cell 9, for example, gives 8.
			int big_wild_loc_idx = (locIDs[i] / 4) * 4;

			if (source_symbol_types == null) {
				if (symbol > 2) {
					prize_idx = 3 + (nowRandom % 4); //random plate
				} else {
					prize_idx = symbol;
				}

			}

			else {
				prize_idx = source_symbol_types[locIDs[i]] - 1;
				// A wild outside a full block is skipped, so ordinary wilds get no plate in the
				// line's layer.
				if ( prize_idx == 0 && !big_wild_loc.Contains(big_wild_loc_idx) ) {
					continue;
				}
				
				if (prize_idx > 2) {
					// Keys match type minus one because of the shift applied in Start.
					if (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(prize_idx)) {
						isCommon = true;
					} else {
						prize_idx = 3 + (nowRandom % 4); //random plate
					}
				}
			}

			if (isCommon) {
				plate = Instantiate(_prize_buffer_common[prize_idx]) as GameObject;
			} else {
				plate = Instantiate(_prize_buffer[prize_idx]) as GameObject;
			}

			if (plate == null) {
				Debug.LogError("plate is Null");
				return null;
			}

			plate.transform.parent = ack.transform;
			plate.transform.localScale = new Vector3 ( 1f, 1f, 1f );
			
			// === 將中獎圖標設為兩倍大
			if ( prize_idx == 0 && big_wild_loc.Contains(big_wild_loc_idx)) {
				// Each wild of a full block is placed at the block's first cell, raised by 67
				// units, so its four plates share one spot.
				plate.transform.localPosition = _prize_position[big_wild_loc_idx] + new Vector3(0, 67, 0);

			} else {
				plate.transform.localPosition = _prize_position[locIDs[i]];
			}

			plate.SetActive(true);
					
			//!! Upgrade NEW!!! 設定英雄符號幀序列/////////////////////////////////////////////		
			if (symbol > 2 && plate.transform.childCount > 0 && plate.transform.GetChild(0) != null) {

				GameObject sprite_container = plate.transform.GetChild(0).gameObject;
                if (sprite_container.transform.GetChild(0) != null)
                {
                    GameObject iconsprite = sprite_container.transform.GetChild(0).gameObject;
                    PackedSprite ps = iconsprite.GetComponent("PackedSprite") as PackedSprite;
                    ps.PlayAnim(0, symbol);
                }
			}
		} //for (int i = 0; i < symbol_number; i++) {

		ack.SetActive(false);

		return ack;
	}

	/// <summary>
	/// Places one copy of template 0 at cell loc inside an inactive container.
	/// </summary>
	GameObject creatPrizeLayer ( int loc ) {
		GameObject ack = new GameObject();
		ack.transform.parent = gameObject.transform;
		ack.transform.localScale = new Vector3 ( 1f, 1f, 1f );
		ack.transform.localPosition = new Vector3 ( 0f, 0f, -20f );
		
		GameObject plate = null;	

		plate = Instantiate(_prize_buffer[0]) as GameObject;

		if (plate == null) {
			Debug.LogError("plate is Null");
			return null;
		}
		
		plate.transform.parent = ack.transform;
		plate.transform.localScale = new Vector3 ( 1f, 1f, 1f );
		plate.transform.localPosition = _prize_position[loc];
		plate.SetActive(true);

		ack.SetActive(false);

		return ack;
	}

	//播放英雄動畫
	public override void showReelPrizeLayer(int index)
    {

		// Only the upper bound is checked; cells without a special icon hold null and are skipped
		// below.
		if (index >= _reel_prize_list.Length) {
			return;
		}

		// Activates the plate and starts its PackedSprite animation 0; stopReelPrizeLayer undoes
		// this by stopping the animation and hiding the plate.
		if (_reel_prize_list[index] != null) {
			_reel_prize_list[index].SetActive(true);
			PackedSprite ps = _reel_prize_list[index].GetComponent<PackedSprite>();
			ps.PlayAnim(0);
		}
	}

	//提前關閉英雄圖層？
	public override void stopReelPrizeLayer(int index)
    {
		
		if (index >= _reel_prize_list.Length) {
			return;
		}

		if (_reel_prize_list[index] != null) {
			PackedSprite ps = _reel_prize_list[index].GetComponent<PackedSprite>();
			ps.StopAnim();
			_reel_prize_list[index].SetActive(false);
		}
	}

	public override void addFreeSpinTimes() {

		// Sends the seat and the total as one notification with id 1113, then clears the total so
		// the same spins are not reported twice.
		if (_freespin_add > 0) {

			ArrayList tmpArray = new ArrayList();
			tmpArray.Add(_seat_id);
			tmpArray.Add(_freespin_add);
			GameStateSubject.Instance.SubjectNotify(1113, tmpArray);
			_freespin_add = 0;
		}
	}
}
