/*
 * Builds, shows and hides this machine's win highlight layers. registerPrizeLayer creates one
 * hidden layer per winning line, or a single layer for a scatter win, through creatPrizeLayer;
 * showPrize later turns a layer on and restarts its sprite and per-frame animations. saveOtherShow
 * must run before creatPrizeLayer meets a mid icon cell, because it fills the buffer those cells
 * are cloned from. Symbol codes from the result data are reduced by one before any lookup, so the
 * prize buffers and isMidIcon work on zero-based indices.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_prize_manager_frankenstein : cs_slot_prize_manager {
	private GameObject[] _mid_icon_buffer;
	/// <summary>
	/// Zero-based symbol indices that isMidIcon treats as mid icons; the array's length also sets
	/// how many children saveOtherShow collects.
	/// </summary>
	private int[] _mid_icon_index = {3, 4, 5, 6, 7};
	
	public override void saveOtherShow(){
		// The buffer is allocated before the scene lookup, so if the effect root is missing it
		// holds nulls rather than being null itself.
		_mid_icon_buffer = new GameObject[_mid_icon_index.Length];
		
		GameObject obj_prize_other_effect = GameObject.Find("prize_other_effect");
		if( obj_prize_other_effect == null ){
			Debug.LogError("prize_other_effect is null");
			return;
		}
		
		// Children are found by loop position, symbol_s0 to symbol_s4, not by the values stored in
		// _mid_icon_index.
		for(int i=0 ; i<_mid_icon_index.Length ; ++i){
			_mid_icon_buffer[i] = obj_prize_other_effect.transform.Find("symbol_s" + i).gameObject;
		}
	}

	public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId){
		// Reel prize objects are built only when the machine config defines earlyPlaySymbol; the
		// array allocated first is replaced by creatReelPrizeLayer's result.
		if( cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null ){
			_reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
		}

		if(slots_result_data.scatter == true) {
			SlotsWinScatterData totalScatterData = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			// Every scatter location goes into one layer with symbol 1 and no source types, so
			// each cell clones prize buffer entry 1.
			_prize_layer[0] = creatPrizeLayer(totalScatterData.loc.Length, 1, totalScatterData.loc);
		} else {
			if(slots_result_data.win_line_number > 0) {
				_prize_layer = new GameObject[slots_result_data.win_line_number];

				List<int> hideIds = null;
				// The hide list is built only for the local player's seat on a reel change VIP
				// result. Each changed single reel hides its three cells: reel index n gives ids
				// (n-1)*3 to (n-1)*3+2, so reel 2 hides 3, 4 and 5, and those cells get no prize
				// object.
				if( slots_result_data.vipAnim > 0 && 
				    slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && 
				    slots_result_data.reelChangeInfo != null && 
				    seatId == cs_player_self_data.getInstance.SeatID )
				{
					hideIds = new List<int>();
					int[] reels = SlotsVIPReelChange.GetSingleReelCollection();
					for(int r=0 ; r<reels.Length ; ++r)
						if( SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, reels[r]) )
							for(int h=0 ; h<3 ; ++h)
								hideIds.Add((SlotsVIPReelChange.GetSingleReelIndex(reels[r])-1)*3+h);
				}
				
				for(int i = 0; i < slots_result_data.win_line_number; i++) {
					// nowRandom grows by 1 to 3 per line, so the generic prize picked by
					// nowRandom%4 can differ from line to line.
					nowRandom += Mathf.FloorToInt(UnityEngine.Random.value*3)+1;
					SlotsWinLineData data = slots_result_data.win_line_datas[i];
					// win_symbol is lowered by one so it matches the zero-based source symbol
					// indices.
					_prize_layer[i] = creatPrizeLayer(data.win_symbol_number, data.win_symbol - 1, data.win_locIDs, slots_result_data.source_symbol_types, false, hideIds);
				}
			}
		}
	}
	

	protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types=null, bool isMatch3=false, List<int> hideIconIds=null) {
		GameObject prize_layer = new GameObject();
		
		prize_layer.transform.parent 		= gameObject.transform;
		prize_layer.transform.localScale 	= new Vector3(1, 1, 1);
		prize_layer.transform.localPosition = new Vector3(0, 0, -20);
		
		for(int i = 0; i < symbol_number ; i++) {
			
			if( hideIconIds != null && hideIconIds.Contains(locIDs[i]) )
				continue;
			
			GameObject tempPrize = null;
			
			bool isUseCommon = false;
			int symbolIndex = 0;
			
			// Without source types only the line symbol counts: 0 to 2 map straight to buffer
			// entries, and higher values take one of entries 3 to 6, e.g. nowRandom 6 gives 3+2=5.
			if (source_symbol_types==null) {
				if (symbol>2) {
					symbolIndex = 3 + (nowRandom%4);
				} else {
					symbolIndex = symbol;
				}
			} else {
				// With source types each cell's own symbol decides; above 2 it uses the matching
				// common prefab when one exists, else a random generic entry.
				symbolIndex = source_symbol_types [locIDs[i]] - 1;
				if(symbolIndex > 2) {
					if( _prize_buffer_common != null && _prize_buffer_common.ContainsKey(symbolIndex) ){
						isUseCommon = true;
					}else{
						symbolIndex = 3 + (nowRandom%4);
					}
				}
			}
			
			if(isUseCommon){
				tempPrize = Object.Instantiate(_prize_buffer_common[symbolIndex]) as GameObject;
				
			}else if (_prize_buffer!=null && symbolIndex < _prize_buffer.Length) {
				tempPrize = Object.Instantiate(_prize_buffer[symbolIndex]) as GameObject;
			}
			
			// Any cell without a prefab makes the method return null for the whole layer.
			if(tempPrize == null){
				Debug.LogError("plate is Null");
				return null;
			}
			
			// Mid icon cells swap the chosen prefab for a mid icon effect, picked by the line
			// symbol minus 3 rather than by the cell's own symbol.
			if(source_symbol_types!=null && isMidIcon(source_symbol_types[locIDs[i]]-1)){
				Object.Destroy(tempPrize);
				tempPrize = null;
				tempPrize = Object.Instantiate(_mid_icon_buffer[symbol-3]) as GameObject;
			}

			tempPrize.transform.parent 			= prize_layer.transform;
			tempPrize.transform.localScale 		= new Vector3(1, 1, 1);
			tempPrize.transform.localPosition 	= _prize_position[locIDs[i]];
			tempPrize.SetActive(true);
			
			// For non-mid symbols above 2, the IconSprite under the first grandchild is set to the
			// cell's zero-based symbol, so one shared prefab can show the right face.
			if(symbol > 2 && tempPrize.transform.childCount > 0 && !isMidIcon(source_symbol_types[locIDs[i]]-1) && tempPrize.transform.GetChild(0) != null ) {
				
				GameObject layer = tempPrize.transform.GetChild(0).gameObject;
				
				if (layer.transform.GetChild(0) != null) {
					GameObject chara = layer.transform.GetChild(0).gameObject;
					
					IconSprite icon = chara.GetComponentInChildren<IconSprite>();
					if( icon != null )
					{
						icon.SetFrame(source_symbol_types[locIDs[i]]-1);
					}
				}
			}
		}
		
		// Layers start hidden; showPrize turns them on.
		prize_layer.SetActive(false);
		return prize_layer;
	}
	
	public override void showPrize(int index, int vipAnim=0) {
		if(index < 0 || index >= _prize_layer.Length)
			Debug.LogError("showPrize out of bound. seatid: "+seatID+" index: "+index);
		else if(_prize_layer[index] == null)
			Debug.LogError("showPrize null ref. seatid: "+seatID+" index: "+index);
		
		if(_prize_layer[index] != null){
			_prize_layer[index].SetActive(true);

			for(int i=0 ; i<_prize_layer[index].transform.childCount ; ++i) {
				GameObject prize_now = (_prize_layer[index].transform.GetChild(i) as Transform).gameObject;
				PackedSprite pSprite = prize_now.GetComponent("PackedSprite") as PackedSprite;
				if( pSprite != null ) {
					pSprite.PlayAnim(0);
				}

				// Mid icon clones have names starting with "symbol" and skip the frame logic
				// below, which expects "prize" plus one digit, e.g. "prize3(Clone)" gives frame 3.
				string[] n = prize_now.name.Split('_');
				if( n[0].Equals("symbol") )
					continue;
				
				int frame = int.Parse( prize_now.name.Substring("prize".Length, 1) );
				// For VIP show type 2, the cell whose frame is one below the configured id is
				// hidden instead of animated.
				if( vipAnim != 0 ) {
					cs_changeshow_data_xml data = cs_xml_data.getInstance.getVipChangeShowData( "xml_id", vipAnim );
					if( data != null && data.getShowType == 2 ) {
						int hideId = cs_xml_data.getInstance.getVipShowType2True(vipAnim, true);
						if( frame == hideId-1 ) {
							prize_now.SetActive(false);
							continue;
						}
					}
				}
				
				if( prize_now.transform.Find("ani") != null ) {
					GameObject ani = prize_now.transform.Find("ani").gameObject;
					ani.GetComponent<Animation>().Stop();
					// Setting the clip time to 0 before Play restarts the animation from its start
					// even if it was already running.
					ani.GetComponent<Animation>()["prize"+frame+"_ani"].time = 0;
					ani.GetComponent<Animation>().Play("prize"+frame+"_ani");
				}
			}
		}
	}
	
	public override void hidePrize(int index) {
		if (_prize_layer != null) {
			// Only deactivates; the layer object is kept for later showPrize calls.
			_prize_layer[index].SetActive(false);
		}
	}

	/// <summary>
	/// Takes a zero-based symbol index and reports whether it is listed in _mid_icon_index.
	/// </summary>
	public bool isMidIcon(int icon){
		for ( int i = 0 ; i < _mid_icon_index.Length ; ++i ) {
			if (icon ==  _mid_icon_index[i]) {
				return true;
			}
		}
		return false;
	}
}
