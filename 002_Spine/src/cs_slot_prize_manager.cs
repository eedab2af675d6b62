/*
 * Builds, shows and hides per-seat win highlights over a slot reel grid, plus a coin particle
 * effect and a full-panel overlay. Start copies prize template objects from the scene into an
 * indexed buffer and a map of extra templates keyed by symbol id. The register methods then clone
 * templates into one hidden parent per bonus, scatter or win line, placing each clone with
 * _prize_position by grid location, and showPrize and hidePrize toggle those parents by index. A
 * separate reel-prize layer clones configured early-play symbols wherever they sit on the board.
 * Registration needs the buffers that Start fills, and IsPrizeBufferPrepare becomes true only when
 * Start runs to its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System;

//盤面圖示獎勵元件(ex.Scatter或特定盤面獎勵)
public class cs_slot_prize_manager : MonoBehaviour {

	/// <summary>
	/// Template slots 0-2 come from prize_object and 3-6 from prize_generic_object; slots 7 and up
	/// hold early-play symbol templates in config order.
	/// </summary>
	protected GameObject[] _prize_buffer = null;
	/// <summary>
	/// Extra templates keyed by the number in the child name minus one, e.g. child "prize5" is
	/// stored under key 4; only names numbered above 3 are stored.
	/// </summary>
	protected Dictionary<int, GameObject> _prize_buffer_common = null;
	/// <summary>
	/// Running offset that picks among templates 3-6 through 3 + nowRandom % 4; every win line adds
	/// a random step to it, and it is not reset here.
	/// </summary>
	public int nowRandom;
	/// <summary>
	/// One hidden parent per win line, or a single parent for a bonus or scatter; showPrize and
	/// hidePrize index into it, and clearPrizeLayer destroys it and sets it to null.
	/// </summary>
	protected GameObject[] _prize_layer = null;
	protected GameObject _reel_prize_main = null;
	/// <summary>
	/// Indexed by board position, with a null entry wherever that position holds no early-play
	/// symbol.
	/// </summary>
	protected GameObject[] _reel_prize_list = null;
	/// <summary>
	/// Board position of the last early-play match found by the most recent creatReelPrizeLayer
	/// call.
	/// </summary>
	protected int _final_prize_index = 0;
	protected GameObject _effect_coin_org = null;
	private GameObject _effect_coin = null;
	private GameObject _effect_firework = null;
	private GameObject _effect_diamond = null;
	private GameObject _effect_coin_gold = null;
	private GameObject _effect_coin_silver = null;
	private GameObject _effect_coin_copper = null;
	/// <summary>
	/// The effects currently shown by showCoin; hideCoin stops these from looping.
	/// </summary>
	private GameObject _effect_coin_now_1 = null;
	private GameObject _effect_coin_now_2 = null;
	protected GameObject _effect_special = null;

	/// <summary>
	/// -1 while no coin effect is shown; showCoin sets it and hideCoin resets it.
	/// </summary>
	protected int _coin_type = -1;
	/// <summary>
	/// Every coin effect instance made by showCoin, so destroyCoin can remove all of them,
	/// including ones from earlier calls.
	/// </summary>
	private Queue<GameObject> _other_particle_objs = new Queue<GameObject>();

	protected int _sprcial_icon_number;
	protected int[] _sprcial_icon_order;

	private GameObject _obj_overall_org = null;
	public GameObject _obj_overall = null;
	private GameObject _obj_img = null;
	private GameObject _obj_imgBg = null;

	/// <summary>
	/// Used only in log text and in the overlay instance name.
	/// </summary>
	private int _seat_id = -1;
	private bool _isPrizeBufferPrepare = false;

	public List<Vector3> _prize_position = new List<Vector3>();

	/// <summary>
	/// Local position given to each new coin effect; it stays zero until SetFixCounEffectPosition
	/// is called.
	/// </summary>
	private Vector3 fixCoinEffectPosition = Vector3.zero;

	public GameObject[] getPrizeLayer
	{
		get { return _prize_layer; }
	}
	
	public int seatID 
	{
		get { return _seat_id; }
		set { _seat_id = value; }
	}
	
	public bool IsPrizeBufferPrepare
	{
		get { return _isPrizeBufferPrepare;}
	}

	void Start () {
		GameObject prize_generic_object = null;
		// Must match the fixed 7 that creatReelPrizeLayer adds to reach the early-play template
		// slots.
		int common_prize_count = 7;
		prize_generic_object = GameObject.Find ("prize_generic_object");
        // Without the generic holder, Start exits before any buffer is built, so the buffers stay
        // null and IsPrizeBufferPrepare stays false.
        if (prize_generic_object == null)
        {
            return;
        }
		_sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
		if(_sprcial_icon_order != null)
		{
			// When the config has no early-play list, the count stays 0 and the buffer holds just
			// the seven common slots.
			_sprcial_icon_number = _sprcial_icon_order.Length > 0 ? _sprcial_icon_order.Length : 0;
		}
		_prize_buffer = new GameObject[common_prize_count + _sprcial_icon_number];
        GameObject _obj_prize_dependent_object = GameObject.Find("prize_object");
        if (_obj_prize_dependent_object == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }

        _prize_buffer_common = new Dictionary<int, GameObject>();

        for (int i = 0; i < common_prize_count; i++) {
			GameObject bufferObj = null;
			if ( i < 3 ) {
                bufferObj = _obj_prize_dependent_object.transform.Find (string.Format ("prize{0}", i)).gameObject;
			} else {
                bufferObj = prize_generic_object.transform.Find (string.Format ("prize{0}", i)).gameObject;
			}
			_prize_buffer [i] = bufferObj;
			if(bufferObj == null)
			{
				Debug.LogError(string.Format("prize {0} is null : {1} ", i < 3 ? string.Empty : "generic", i));
			}
		}

        // Every child name must be at least "prize".Length characters long, or Substring throws.
        // Names whose remainder does not parse are skipped. Two children that parse to the same
        // number would make Dictionary.Add throw.
        int childCount = _obj_prize_dependent_object.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            int resultInt;
            Transform child = _obj_prize_dependent_object.transform.GetChild(i);

            if(int.TryParse(child.name.Substring("prize".Length), out resultInt) == true
                && resultInt > 3)
            {
                _prize_buffer_common.Add(resultInt - 1, child.gameObject);
            }
        }

		// Early-play template j is the child named "prize" plus the configured symbol number,
		// stored at slot 7 + j; e.g. an order of [10, 12] fills slot 7 from "prize10" and slot 8
		// from "prize12".
		for (int i = 0; i < _sprcial_icon_number; i++){
			_prize_buffer[i + common_prize_count] = _obj_prize_dependent_object.transform.Find (string.Format ("prize{0}", _sprcial_icon_order[i])).gameObject;
		}

		// The coin template is loaded only when none is set yet.
		if(_effect_coin_org == null) {
			string resource = "_prefab/sm2" + 
							  "/inGame"									   + 
							  "/other_game_big_win"						   ;
			
			_effect_coin_org = ResourcesBundleLoader.Load(resource, typeof(GameObject)) as GameObject;
		}

		string other_overall_prefabs = "_prefab/sm2" + 
				   				 	   "/inGame"																			 		 + 
				   				 	   "/panel_nineSquare_overall"															 		 ;

        
        _obj_overall_org = ResourcesBundleLoader.Load(other_overall_prefabs, typeof(GameObject)) as GameObject;

		// The subclass hook runs after all templates are loaded and before the ready flag is set.
		saveOtherShow ();

		_isPrizeBufferPrepare = true;
	}

	public virtual void saveOtherShow () {}
	
	public void setPrizeLayerNum(int num){}
	//註冊當輸贏產生時所需要讀取的圖案或背景
	public virtual void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId){
		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			// The early-play layer is rebuilt from the current board on every registration while
			// the config has an early-play list.
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
		}

		if(slots_result_data.bonus){
			SlotsWinBonusData win_bonus_data = slots_result_data.win_bonus_data;
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_bonus_data.loc.Length, 
				                                  2,  // do not care about bonus symbol ids
				                                  win_bonus_data.loc);
			}
		}
		else if(slots_result_data.scatter){
			SlotsWinScatterData win_scatter_data = slots_result_data.win_scatter_data;
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_scatter_data.loc.Length, 
				                                  1,  // do not care about bonus symbol ids
				                                  win_scatter_data.loc);	
			}
		}
		else if(slots_result_data.win_line_number > 0){
			_prize_layer = new GameObject[slots_result_data.win_line_number];
			// Stays null unless a VIP reel change applies to the local player's seat; if it is
			// null, no cell is skipped.
			List<int> hideIconIndexes = null;

			// suport VIP hand dirac
			if (slots_result_data.vipAnim > 0 && 
				slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && 
				slots_result_data.reelChangeInfo != null && 
				seatId == cs_player_self_data.getInstance.SeatID)
			{
				hideIconIndexes = new List<int>();
				var changeReels = SlotsVIPReelChange.GetSingleReelCollection();
				for (int reelChangeIndex = 0; reelChangeIndex < changeReels.Length; ++reelChangeIndex) {
					if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, changeReels[reelChangeIndex])) {
						for(int reelRow = 0; reelRow < 3; ++reelRow){
							// Assumes three rows per reel with cells numbered reel by reel; e.g. a
							// changed reel with index 2 hides cells 3, 4 and 5.
							hideIconIndexes.Add((SlotsVIPReelChange.GetSingleReelIndex(changeReels[reelChangeIndex]) - 1) * 3 + reelRow);
						}
					}
				}
			}


			for(int i = 0; i < slots_result_data.win_line_number; i++) {
				// Random.value * 3 floored gives 0-2, so each line usually adds 1 to 3, which
				// varies the fallback template from line to line.
				nowRandom += Mathf.FloorToInt(UnityEngine.Random.value * 3)+1;
				SlotsWinLineData win_line_data = slots_result_data.win_line_datas[i];
				
				_prize_layer[i] = creatPrizeLayer(win_line_data.win_symbol_number, 
				                                  win_line_data.win_symbol - 1, 
				                                  win_line_data.win_locIDs, 
				                                  slots_result_data.source_symbol_types, 
				                                  false,
				                                  hideIconIndexes);
			}
		}
	}

	/// <summary>
	/// Same as registerPrizeLayer, but it reads the per-board data selected by multiID. A bonus or
	/// scatter registers a layer only when its multiLoc has that id; otherwise _prize_layer keeps
	/// whatever it held before.
	/// </summary>
	public virtual void registerMultiPrizeLayer(cs_slots_result_data slots_result_data, int seatId, int multiID){
		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.multi_source_symbol_types[multiID]);
		}

		if(slots_result_data.bonus){
			SlotsWinBonusData win_bonus_data = slots_result_data.win_bonus_data;
			if(win_bonus_data.multiLoc.ContainsKey(multiID))
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_bonus_data.multiLoc[multiID].Count, 
				                                  2,  // do not care about bonus symbol ids
				                                  win_bonus_data.multiLoc[multiID].ToArray());
			}
		}
		else if(slots_result_data.scatter){
			SlotsWinScatterData win_scatter_data = slots_result_data.win_scatter_data;
			if(win_scatter_data.multiLoc.ContainsKey(multiID))
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_scatter_data.multiLoc[multiID].Count, 
				                                  1,  // do not care about bonus symbol ids
				                                  win_scatter_data.multiLoc[multiID].ToArray());
			}
		}
		else if(slots_result_data.multi_win_line_number[multiID] > 0){
			_prize_layer = new GameObject[slots_result_data.multi_win_line_number[multiID]];
			List<int> hideIconIndexes = null;

			// suport VIP hand dirac
			if (slots_result_data.vipAnim > 0 && 
				slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && 
				slots_result_data.reelChangeInfo != null && 
				seatId == cs_player_self_data.getInstance.SeatID)
			{
				hideIconIndexes = new List<int>();
				var changeReels = SlotsVIPReelChange.GetSingleReelCollection();
				for (int reelChangeIndex = 0; reelChangeIndex < changeReels.Length; ++reelChangeIndex) {
					if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, changeReels[reelChangeIndex])) {
						for(int reelRow = 0; reelRow < 3; ++reelRow){
							hideIconIndexes.Add((SlotsVIPReelChange.GetSingleReelIndex(changeReels[reelChangeIndex]) - 1) * 3 + reelRow);
						}
					}
				}
			}

			for(int i = 0; i < slots_result_data.multi_win_line_number[multiID]; i++) {
				nowRandom += Mathf.FloorToInt(UnityEngine.Random.value * 3)+1;
				SlotsWinLineData win_line_data = slots_result_data.multi_win_line_datas[multiID][i];
				
				_prize_layer[i] = creatPrizeLayer(win_line_data.win_symbol_number, 
				                                  win_line_data.win_symbol - 1, 
				                                  win_line_data.win_locIDs, 
				                                  slots_result_data.multi_source_symbol_types[multiID], 
				                                  false,
				                                  hideIconIndexes);
			}
		}
	}

	/// <summary>
	/// The line branch creates only empty, hidden placeholders; creatSinglePrizeLayer fills one
	/// later by its index.
	/// </summary>
	public virtual void registerSinglePrizeLayer(cs_slots_result_data slots_result_data, int seatId){
		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
		}

		if(slots_result_data.bonus){
			SlotsWinBonusData win_bonus_data = slots_result_data.win_bonus_data;
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_bonus_data.loc.Length, 
				                                  2,  // do not care about bonus symbol ids
				                                  win_bonus_data.loc);
			}
		}
		else if(slots_result_data.scatter){
			SlotsWinScatterData win_scatter_data = slots_result_data.win_scatter_data;
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_scatter_data.loc.Length, 
				                                  1,  // do not care about bonus symbol ids
				                                  win_scatter_data.loc);	
			}
		}
		else if(slots_result_data.win_line_number > 0){
			_prize_layer = new GameObject[slots_result_data.win_line_number];
			for(int i = 0; i < _prize_layer.Length; i++) {
				GameObject obj = new GameObject();
				obj.transform.parent = gameObject.transform;
				obj.transform.localScale = new Vector3(1, 1, 1);
				obj.transform.localPosition = new Vector3(0, 0, -20);
				obj.SetActive(false);
				_prize_layer[i] = obj;
			}
		}
	}

	/// <summary>
	/// Requires registerSinglePrizeLayer to have sized _prize_layer first. It returns false when
	/// that placeholder already has children or when a template is missing.
	/// </summary>
	public virtual bool creatSinglePrizeLayer(int seatId, cs_slots_result_data slots_result_data, int index)
	{
		List<int> hideIconIndexes = null;
		
		// suport VIP hand dirac
		if (slots_result_data.vipAnim > 0 && 
			slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && 
			slots_result_data.reelChangeInfo != null && 
			seatId == cs_player_self_data.getInstance.SeatID)
		{
			hideIconIndexes = new List<int>();
			var changeReels = SlotsVIPReelChange.GetSingleReelCollection();
			for (int reelChangeIndex = 0; reelChangeIndex < changeReels.Length; ++reelChangeIndex) {
				if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, changeReels[reelChangeIndex])) {
					for(int reelRow = 0; reelRow < 3; ++reelRow){
						hideIconIndexes.Add((SlotsVIPReelChange.GetSingleReelIndex(changeReels[reelChangeIndex]) - 1) * 3 + reelRow);
					}
				}
			}
		}

		nowRandom += Mathf.FloorToInt(UnityEngine.Random.value * 3)+1;
		SlotsWinLineData win_line_data = slots_result_data.win_line_datas[index];
		
		return setObjPrizeAndCreatPrizeLayer(_prize_layer[index], 
		                                     win_line_data.win_symbol_number, 
		                                     win_line_data.win_symbol - 1, 
		                                     win_line_data.win_locIDs, 
		                                     slots_result_data.source_symbol_types, 
		                                     false,
		                                     hideIconIndexes);
	}

	/// <summary>
	/// Fills an existing placeholder with the same template choice as creatPrizeLayer. A
	/// placeholder that already has children is left as is, so each one is filled once. Clones
	/// added before a template failure stay attached, so the same placeholder then reports false on
	/// a retry.
	/// </summary>
	protected virtual bool setObjPrizeAndCreatPrizeLayer(GameObject empty_object, int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null){
		if(empty_object.transform.childCount > 0)
		{
			return false;
		}

		for(int i = 0; i < symbol_number; i++) {
			if(hideIconIds != null && hideIconIds.Contains(locIDs[i]))
			{
				continue;
			}

			GameObject obj = null;

			bool useOtherCommon = false;
			int symbol_id = 0;
			// Without source types: symbol 1 uses template 1, and a symbol above 2 uses a random
			// generic template, e.g. nowRandom 9 gives 3 + 1 = 4.
			if(source_symbol_types == null) {
				if(symbol > 2) {
					symbol_id = 3 + (nowRandom % 4);
				}
				else {
					symbol_id = symbol;
				}
			}
			else {

				// With source types, the board cell's type minus one is used; e.g. type 6 gives id
				// 5, which uses the extra template under key 5 if one exists, or else falls back
				// to a random template among 3-6.
				symbol_id = source_symbol_types[locIDs[i]]-1;

				if(symbol_id > 2) {
					if(_prize_buffer_common != null && _prize_buffer_common.ContainsKey(symbol_id))
					{
						useOtherCommon = true;
					}
					else
					{
						symbol_id = 3 + (nowRandom % 4);
					}
				}
			}

			if(useOtherCommon)
			{
				obj = GameObject.Instantiate (_prize_buffer_common [symbol_id]) as GameObject;
			}
			else if(_prize_buffer != null && symbol_id < _prize_buffer.Length)
			{
				obj = GameObject.Instantiate (_prize_buffer [symbol_id]) as GameObject;
			}
			
			if(obj == null) {
				Debug.LogError("prize is Null");
				return false;
			}
			obj.transform.parent = empty_object.transform;
			obj.transform.localScale = new Vector3(1, 1,1);
			// _prize_position needs an entry for every location id that appears in locIDs.
			obj.transform.localPosition = _prize_position[locIDs[i]];
			obj.SetActive(true);
				
			// For a win symbol above 2, the clone's grandchild sprite is set to show the actual
			// board symbol: the PackedSprite animation frame, the IconSprite frame and a UISprite
			// named "icon" plus the id. This path indexes source_symbol_types.
			if(symbol > 2) {
				if(obj.transform.childCount > 0 && obj.transform.GetChild(0) != null) {
					GameObject sybObj = obj.transform.GetChild(0).gameObject;
					if (sybObj.transform.GetChild(0) != null) {
						GameObject groupObj = sybObj.transform.GetChild(0).gameObject;
						PackedSprite packedSprite = groupObj.GetComponent("PackedSprite")  as PackedSprite;
						if(packedSprite != null){
							packedSprite.PlayAnim(0,source_symbol_types[locIDs[i]]-1);
						}
						IconSprite iconSprite = groupObj.GetComponentInChildren<IconSprite>();
						if(iconSprite != null)
						{
							iconSprite.SetFrame( source_symbol_types[locIDs[i]]-1);	
						}

                        UISprite uiSprite = groupObj.GetComponentInChildren<UISprite>();
                        if (uiSprite != null)
                        {
                            uiSprite.spriteName = string.Format("icon{0}", source_symbol_types[locIDs[i]]-1);	
                        }
					}
				}
			}
		}
		// Left hidden until showPrize activates it.
		empty_object.SetActive(false);
		return true;
	}

	//建立中獎背景
	protected virtual GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null){
		GameObject empty_object = new GameObject();
		empty_object.transform.parent = gameObject.transform;
		empty_object.transform.localScale = new Vector3(1, 1, 1);
		empty_object.transform.localPosition = new Vector3(0, 0, -20);
		for(int i = 0; i < symbol_number; i++) {
			
			if(hideIconIds != null && hideIconIds.Contains(locIDs[i]))
			{
				continue;
			}
			
			GameObject obj = null;
			
			bool useOtherCommon = false;
			int symbol_id = 0;
			if(source_symbol_types == null) {
				if(symbol > 2) {
					symbol_id = 3 + (nowRandom % 4);
				}
				else {
					symbol_id = symbol;
				}
			}
			else {
				
				symbol_id = source_symbol_types[locIDs[i]]-1;
				
				if(symbol_id > 2) {
					if(_prize_buffer_common != null && _prize_buffer_common.ContainsKey(symbol_id))
					{
						useOtherCommon = true;
					}
					else
					{
						symbol_id = 3 + (nowRandom % 4);
					}
				}
			}
			
			if(useOtherCommon)
			{
				obj = GameObject.Instantiate (_prize_buffer_common [symbol_id]) as GameObject;
			}
			else if(_prize_buffer != null && symbol_id < _prize_buffer.Length)
			{
				obj = GameObject.Instantiate (_prize_buffer [symbol_id]) as GameObject;
			}
			
			if(obj == null) {
				Debug.LogError("prize is Null");
				return null;
			}
			obj.transform.parent = empty_object.transform;
			obj.transform.localScale = new Vector3(1, 1,1);
			obj.transform.localPosition = _prize_position[locIDs[i]];
			obj.SetActive(true);
			
			if(symbol > 2) {
				if(obj.transform.childCount > 0 && obj.transform.GetChild(0) != null) {
					GameObject sybObj = obj.transform.GetChild(0).gameObject;
					if (sybObj.transform.GetChild(0) != null) {
						GameObject groupObj = sybObj.transform.GetChild(0).gameObject;
						PackedSprite packedSprite = groupObj.GetComponent("PackedSprite")  as PackedSprite;
						if(packedSprite != null){
							packedSprite.PlayAnim(0,source_symbol_types[locIDs[i]]-1);
						}
						IconSprite iconSprite = groupObj.GetComponentInChildren<IconSprite>();
						if(iconSprite != null)
						{
							iconSprite.SetFrame( source_symbol_types[locIDs[i]]-1);	
						}
						
						UISprite uiSprite = groupObj.GetComponentInChildren<UISprite>();
						if (uiSprite != null)
						{
							uiSprite.spriteName = string.Format("icon{0}", source_symbol_types[locIDs[i]]-1);	
						}
					}
				}
			}
		}
		empty_object.SetActive(false);
		return empty_object;
	}

	//建立固定盤面圖示背景為啟動狀態
	protected GameObject[] creatReelPrizeLayer(int[] plate_list)
	{
		int length = plate_list.Length;
		GameObject[] empty_object_array = new GameObject[length];

		if(_reel_prize_main != null)
		{
			Destroy(_reel_prize_main);
		}
		_reel_prize_main = new GameObject();
		_reel_prize_main.name = "ReelPrizeLayer";
		_reel_prize_main.transform.parent = gameObject.transform;
		_reel_prize_main.transform.localScale = new Vector3(1, 1, 1);
		_reel_prize_main.transform.localPosition = new Vector3(0, 0, -20);
		for(int i = 0; i < length; i++) {
			if(_sprcial_icon_order == null)
			{
				// The order is read lazily when Start has not set it.
				_sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
			}

			for (int j = 0; j < _sprcial_icon_order.Length; j++) 
			{
				int item = _sprcial_icon_order[j];
				GameObject obj;
				if(plate_list[i] == item && _prize_buffer != null)
				{
					obj = GameObject.Instantiate (_prize_buffer [7 + j]) as GameObject;
					_final_prize_index = i;
				}
				else
				{
					obj = null;
				}
				if(obj != null) {
					empty_object_array[i] = obj;
					obj.transform.parent = _reel_prize_main.transform;
					obj.transform.localScale = new Vector3(1, 1,1);
					obj.transform.localPosition = _prize_position[i];
					obj.SetActive(false);
				}
			}
		}
		return empty_object_array;
	}

	/// <summary>
	/// Builds the layer from explicit template and position pairs; _prize_layer must already be
	/// sized so that index is in range.
	/// </summary>
	public void setPrizeLayer(int index, PrizeInfo[] prize_buf) {
		GameObject empty_object = new GameObject();
		empty_object.transform.parent = gameObject.transform;
		empty_object.transform.localScale = new Vector3(1, 1,1);
		empty_object.transform.localPosition = new Vector3(0, 0, -20);

		for(int i = 0; i < prize_buf.Length; i++) {
			GameObject obj = GameObject.Instantiate (_prize_buffer[prize_buf[i].prize_index]) as GameObject;
			obj.transform.parent = empty_object.transform;
			obj.transform.localScale = new Vector3(1, 1,1);
			obj.transform.localPosition = _prize_position[prize_buf[i].pos_index];
			obj.SetActive(true);
		}
		empty_object.SetActive(false);
		_prize_layer[index] = empty_object;
	}

	//清除中盤面獎勵
	public void clearPrizeLayer() {
		if(isPrizeLayer()) {
			for(int i = 0; i < _prize_layer.Length; i ++) {
				Destroy(_prize_layer[i]);
			}
			_prize_layer = null;
		}

		destroyCoin();
		
	}

	/// <summary>
	/// The array itself is kept; destroyed entries compare equal to null in Unity, so the show and
	/// stop methods skip them afterwards.
	/// </summary>
	public void clearReelPrizeLayer()
	{
		hideAllReelPrize();
		if(_reel_prize_list != null)
		{
			for(int i = 0; i < _reel_prize_list.Length; i ++) {
				Destroy(_reel_prize_list[i]);
			}
		}

		if(_reel_prize_main != null)
		{
			Destroy(_reel_prize_main);
		}
	}

	//用於展示一般盤面上的中獎獎勵
	public virtual void showPrize(int index, int vipAnim = 0) {
		if( index < 0 || 
		    index >= _prize_layer.Length)
		{
			Debug.LogError ("showPrize out of bound. seatid: " + seatID.ToString () + " index: " + index.ToString ());
		}
		else if(_prize_layer[index] == null)
		{
			Debug.LogError ("showPrize null ref. seatid: " + seatID.ToString () + " index: " + index.ToString ());
		}

		if(_prize_layer[index] != null)
		{
			_prize_layer[index].SetActive(true);
			
			GameObject child;
			PackedSprite packedSprite;
			for(int i = 0; i < _prize_layer[index].transform.childCount; i++) {
				child = _prize_layer[index].transform.GetChild(i).gameObject;
				packedSprite = child.GetComponent("PackedSprite") as PackedSprite;
				if(packedSprite != null){
					packedSprite.PlayAnim(0);
				}
				
				// Reads only the single character after "prize" in the clone's name, e.g.
				// "prize5(Clone)" gives 5, while "prize12(Clone)" gives 1.
				int posId = int.Parse(child.name.Substring("prize".Length, 1));

				if(vipAnim!=0)
				{
					var s = cs_xml_data.getInstance.getVipChangeShowData("xml_id",vipAnim);
					if(s != null && s.getShowType == 2)
					{
						int n = cs_xml_data.getInstance.getVipShowType2True(vipAnim, true);
						if(posId == n-1)
						{
							child.SetActive(false);
							continue;
						}
					}
				}
				
				if(child.transform.Find("ani") != null)
				{
					GameObject aniObj = child.transform.Find("ani").gameObject;
					// Stops the legacy animation and rewinds it so it replays from the start.
					aniObj.GetComponent<Animation>().Stop();
					aniObj.GetComponent<Animation>()["prize"+posId+"_ani"].time = 0.0f;
					aniObj.GetComponent<Animation>().Play("prize"+posId+"_ani");
				}
				
				Spine.Unity.SkeletonAnimation skeletonAnimation = child.GetComponent("SkeletonAnimation") as Spine.Unity.SkeletonAnimation;
				if(skeletonAnimation != null){
					// Loops the Spine "idle" animation on track 0.
					skeletonAnimation.AnimationState.SetAnimation(0,"idle",true);
				}
			}
		}
	}

	public virtual void showReelPrizeLayer(int index)
	{
		// An index past the end is ignored; _reel_prize_list must already be built.
		if(index >= _reel_prize_list.Length)
		{
			return;
		}

		if(_reel_prize_list[index] != null) {
			_reel_prize_list[index].SetActive(true);
			PackedSprite packedSprite = _reel_prize_list[index].GetComponent<PackedSprite>();
			if(packedSprite != null){
				packedSprite.PlayAnim(0);
			}
		}
	}

	public virtual void stopReelPrizeLayer(int index)
	{
		if(index >= _reel_prize_list.Length)
		{
			return;
		}
		
		if(_reel_prize_list[index] != null) {
			PackedSprite packedSprite = _reel_prize_list[index].GetComponent<PackedSprite>();
			if(packedSprite != null){
				packedSprite.StopAnim();
			}
			_reel_prize_list[index].SetActive(false);
		}
	}

	public virtual void showAllReelPrize()
	{
		for(int i = 0; i < _reel_prize_list.Length; i ++) {
			if(_reel_prize_list[i] != null) {
				_reel_prize_list[i].SetActive(true);
				PackedSprite packedSprite = _reel_prize_list[i].GetComponent<PackedSprite>();
				if(packedSprite != null){
					packedSprite.PlayAnim(0);
				}
			}
		}
	}

	/// <summary>
	/// Switches each clone to animation 1 without changing whether it is active.
	/// </summary>
	public virtual void changeAllReelPrize()
	{
		for(int i = 0; i < _reel_prize_list.Length; i ++) {
			if(_reel_prize_list[i] != null) {
				PackedSprite packedSprite = _reel_prize_list[i].GetComponent<PackedSprite>();
				if(packedSprite != null){
					packedSprite.PlayAnim(1);
				}
			}
		}
	}

	public virtual void hideAllReelPrize(){
		if(_reel_prize_list == null)
		{
			return;
		}
		for(int i = 0; i < _reel_prize_list.Length; i ++) {
			if(_reel_prize_list[i] != null) {
				PackedSprite packedSprite = _reel_prize_list[i].GetComponent<PackedSprite>();
				if(packedSprite != null){
					packedSprite.StopAnim();
				}
				_reel_prize_list[i].SetActive(false);
			}
		}
	}

	public int getFinalplateIndex()
	{
		return _final_prize_index;
	}

	public void resetFinalplateIndex()
	{
		_final_prize_index = 0;
	}

	public bool isReelPrizeSystemAndisReelPrize()
	{
		// True only when early-play clones exist under the current parent.
		if(_reel_prize_list != null && _reel_prize_main != null && _reel_prize_main.transform.childCount != 0)
		{
			return true;
		}
		
		return false;
	}

	//用於關閉一般盤面上的中獎獎勵
	public virtual void hidePrize(int index) {
		_prize_layer[index].SetActive(false);
		
		GameObject child;
		for(int i = 0; i < _prize_layer[index].transform.childCount; i++) {
			child = _prize_layer[index].transform.GetChild(i).gameObject;
			Spine.Unity.SkeletonAnimation skeletonAnimation = child.GetComponent("SkeletonAnimation") as Spine.Unity.SkeletonAnimation;
			if(skeletonAnimation != null){
				skeletonAnimation.ClearState();
			}
			
		}
	}
	
	
	//檢查是否存在 _prize_layer
	public bool isPrizeLayer() {
		if(_prize_layer != null) {
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Spawns the overlay at z -200 in front of the reels and adds a fever effect that tweens from
	/// 0.1 up to 1.0 scale in 0.25 s, then settles to 0.76 in 0.1 s. Each call makes a new
	/// instance, and only the latest one is tracked for hideOtherOverall.
	/// </summary>
	public virtual void showOtherOverlay (){
		if(_obj_overall_org == null){
			return;
		}

		int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotMachineID = cs_xml_data.getInstance.getSlotID(betId);
	
		//遮罩
		_obj_overall = GameObject.Instantiate (_obj_overall_org) as GameObject;
		_obj_overall.name = "overall_obj_" + _seat_id;
		_obj_overall.transform.parent = gameObject.transform;
		
		if (GameConfig.DEBUG) {
			Debug.Log (_obj_overall.transform.parent);
		}
		
		_obj_overall.transform.localPosition = new Vector3 (0, 0, -200);
		_obj_overall.transform.localEulerAngles = Vector3.zero;
		_obj_overall.transform.localScale = Vector3.one;
		
		_obj_img = _obj_overall.transform.Find ("scale/sprite_image").gameObject;
		_obj_imgBg = _obj_overall.transform.Find ("scale/sprite_imageBg").gameObject;
		
		_obj_imgBg.SetActive(false);
		
		cs_g_assetbundle_manager bundleManager = cs_main.getInstance.getCsAM;
		GameObject fever_effect = GameObject.Instantiate(cs_slot_main.getInstance.feverObject) as GameObject;
		fever_effect.transform.parent = _obj_img.transform;
		fever_effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		fever_effect.transform.localPosition = Vector3.zero;
		
		Sequence seq = new Sequence(new SequenceParms());
		seq.Append(
			HOTween.To(fever_effect.gameObject.transform,
				0.25f,
				new TweenParms().Prop("localScale",
					new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseOutCubic)
				)
			);
		seq.Append(
			HOTween.To(fever_effect.gameObject.transform,
				0.1f,
				new TweenParms().Prop("localScale",
					new Vector3(0.76f, 0.76f, 0.76f)).Ease(EaseType.EaseOutBack)
				)
			);					  
		seq.Play();
		
		_obj_overall.SetActive(true);

	}

	public virtual void hideOtherOverall ()
	{
		if (_obj_overall == null) {
			return;
		}

		GameObject.Destroy (_obj_overall);
		_obj_overall = null;
	}

	public virtual void showScatterShow ( GameObject[] obj = null )
	{
	}

	public virtual void hideScatterShow ()
	{
	}

	public virtual void showOtherShow (int Param1 = 0, int Param2 = 0, GameObject obj = null)
	{
	}

	public virtual void hideOtherShow (int Param = 0)
	{
	}

	public virtual void showOtherShow (int col, int shownumber, bool isplayer = false)
	{
	}
	
	public virtual void showOtherShow (float col, int shownumber)
	{
	}

	public virtual void hideOtherShow ()
	{
	}
	
	public virtual void showBigWinTrailer()
	{
	}
	public virtual void hideBigWinTrailer()
	{
	}

	
	public virtual void addSpecailIcon(GameObject obj)
	{
	}
	
	public virtual void ShowSpecailIcon(GameObject obj, bool isPlayer)
	{
	}

	//---------------------------------------------
	public void showCoin(int coinType, float coinTime = 0.0f) {
		if (GameConfig.DEBUG) {
			Debug.Log ("showCoin : " + coinType + " (coinType)");
		}

		//特殊處理，-1 不需要示粒子狀態機
		if (coinType == -1) {
			return;
		}

		//檢查是否存在_effect_coin_org
		if (_effect_coin_org == null) {
			return;
		}

		//設定為正在顯示 type
		_coin_type = coinType;

		//客製 bool and componoet
		bool br_spcailCoin = false;
		SpecialParticle sp_coinLight = null;

		// A registered skin replaces the default coin template.
		if(cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleOtherCoin))
		{
			_effect_coin = GameObject.Instantiate(cs_g_message_manager.GetSkin(MsgSkin.ParticleOtherCoin)) as GameObject;
		}
		else{
			_effect_coin = GameObject.Instantiate (_effect_coin_org) as GameObject;
		}

		// The effect is queued right after it is created, so destroyCoin removes it whatever
		// happens in the later setup.
		_other_particle_objs.Enqueue(_effect_coin);
		_effect_coin.transform.parent = gameObject.transform;
		if(GameConfig.DEBUG)
		{
			Debug.Log(_effect_coin.transform.parent);
		}
		_effect_coin.transform.localPosition = Vector3.zero;
		_effect_coin.transform.localEulerAngles = Vector3.zero;
		_effect_coin.transform.localScale = Vector3.one;
		
		_effect_firework = _effect_coin.transform.Find ("Particle_Firework").gameObject;
		
		_effect_diamond = _effect_coin.transform.Find ("Particle_Diamond").gameObject;
		
		_effect_coin_gold = _effect_coin.transform.Find ("Particle_CoinGold").gameObject;
		_effect_coin_silver = _effect_coin.transform.Find ("Particle_CoinSilver").gameObject;
		_effect_coin_copper = _effect_coin.transform.Find ("Particle_CoinCopper").gameObject;

        //客製粒子狀態更換
        if (GMethod.CheckChildInParent("Particle_Special", _effect_coin.transform))
        {
            GameObject Particle_Special = _effect_coin.transform.Find("Particle_Special").gameObject;

            int childCount = Particle_Special.transform.childCount;

			if(childCount > 0)
			{
	            // The components come from Particle_Special itself, not from its children. The
	            // break leaves only the inner loop, so a later component that also matches
	            // replaces _effect_special.
	            SpecialParticle[] childcomponents = Particle_Special.GetComponents<SpecialParticle>();
	            foreach (var target in childcomponents)
	            {
					if(target.PlaceOtherCoinType != null)
					{
			            for (int i = 0; i < target.PlaceOtherCoinType.Length; i++)
			            {
			                //客製粒子狀態更
							if(target.PlaceOtherCoinType[i] == _coin_type)
							{
								target.SetLight();
								_effect_special = Particle_Special.transform.Find(target.ParticleName).gameObject;
								
								sp_coinLight = target;
			                    br_spcailCoin = true;
			                    break;
			                }	
			            }
					}
	            }
			}
           
        }

		// Replaces the zero position set above with the configured fixed position.
		SetEffectCoinPosition();

		// Every variant starts hidden so that only the chosen one plays.
		_effect_firework.SetActive (false);
		_effect_diamond.SetActive (false);
		_effect_coin_gold.SetActive (false);
		_effect_coin_silver.SetActive (false);
		_effect_coin_copper.SetActive (false);

		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;




		GameObject effectCoinShow = null;

		if (br_spcailCoin && _effect_special != null) {
			effectCoinShow = _effect_special;
		} else if (_coin_type == 0) {
			effectCoinShow = _effect_coin_copper;
		} else if (_coin_type == 1) {
			effectCoinShow = _effect_coin_silver;
		} else if (_coin_type == 2) {
			effectCoinShow = _effect_coin_gold;
		} else if (_coin_type == 3) {
			effectCoinShow = _effect_diamond;
		} else if (_coin_type == 4) {
			effectCoinShow = _effect_coin_gold;
		}

		effectCoinShow.SetActive (true);

		_effect_coin_now_1 = effectCoinShow;

		if (_coin_type == 2 || _coin_type == 3) {
			_effect_firework.SetActive (true);
			_effect_coin_now_2 = _effect_firework;
		}

		// With a positive time, the coroutine hides the effect and later destroys it; with zero,
		// the caller must call hideCoin and destroyCoin.
		if(coinTime > 0.0f) {
			StartCoroutine(IEnumeratorCoin(coinTime));
		}
	}

	/// <summary>
	/// Turns off looping instead of deactivating, so the particles already emitted finish
	/// naturally.
	/// </summary>
	public void hideCoin() {
		if(_effect_coin == null) {
			Debug.LogError("hideCoin() can not find _effect_coin");
			return;
		}
		if(_effect_coin_now_1 == null) {
			return;
		}

		//客製粒子狀態更換 most 1
		ParticleSystem[] ps_arr = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
		for(int i = 0; i < ps_arr.Length; i++){
			ParticleSystem.MainModule s = ps_arr[i].main;
			s.loop = false;
		}

		if (_effect_coin_now_2 != null) {
			//客製粒子狀態更換
			ps_arr = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < ps_arr.Length; i++){
				ParticleSystem.MainModule s = ps_arr[i].main;
				s.loop = false;
			}
		}

		_coin_type = -1;
	}

	/// <summary>
	/// Destroys every queued effect and clears the current reference; entries already destroyed are
	/// skipped.
	/// </summary>
	public void destroyCoin()
	{
		while(_other_particle_objs.Count > 0)
		{
			var go = _other_particle_objs.Dequeue();
			if(go != null)
			{
				GameObject.Destroy(go);	
			}
		}

		_effect_coin = null;
	}

	//coin delay
	IEnumerator IEnumeratorCoin(float coinTime) {
		yield return new UnityEngine.WaitForSeconds(coinTime);
		hideCoin();
		yield return new UnityEngine.WaitForSeconds(3.0f);
		destroyCoin();
	}
	//-------------------------------------------------
	
	
	
	//遊戲中播放中獎動畫後修改位置
	public virtual void alignPosition ()
	{
	}
	//新增免費遊戲次數
	public virtual void addFreeSpinTimes ()
	{
	}

	/// <summary>
	/// Runs after each new coin effect is created and positioned at zero.
	/// </summary>
	private void SetEffectCoinPosition()
	{
		if(_effect_coin != null)
		{
			_effect_coin.transform.localPosition = fixCoinEffectPosition;
		}
	}

	/// <summary>
	/// Applies only to coin effects created after this call.
	/// </summary>
	public void SetFixCounEffectPosition(Vector3 fixPosition)
	{
		fixCoinEffectPosition = fixPosition;
	}
}
