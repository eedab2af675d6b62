/*
 * Builds and shows the win highlight layers for the luckyXmas machine. Start gathers plate
 * templates into _prize_buffer and into _prize_buffer_common. Slots 0–2 of _prize_buffer come from
 * prize_object, slots 3–6 from prize_generic_object, and one slot is added per earlyPlaySymbol
 * entry. _prize_buffer_common holds the prize_object children numbered above 3, keyed by that
 * number. registerPrizeLayer turns a spin result into hidden layers through creatPrizeLayer,
 * creatBellPrizeLayer or creatMachine7PrizeLayer, and showPrize and hidePrize later toggle those
 * layers by index, so registerPrizeLayer must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_prize_manager_luckyXmas : cs_slot_prize_manager
{
	// Use this for initialization
	private void Start ()
	{

		GameObject prize_generic_object = null;
		int prizeCount = 7;
		prize_generic_object = GameObject.Find ("prize_generic_object");
		if (prize_generic_object == null) {
			Debug.LogError ("prize_generic_object is null");
			return;
		}
		
		// earlyPlaySymbol lists symbol numbers whose plates are appended after the seven fixed
		// slots; with two entries the buffer holds 9 slots, the extra ones at indices 7 and 8.
		this._sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
		if (this._sprcial_icon_order != null) {
			this._sprcial_icon_number = this._sprcial_icon_order.Length > 0 ? this._sprcial_icon_order.Length : 0;
		}
		this._prize_buffer = new GameObject[prizeCount + this._sprcial_icon_number];

		GameObject prize_object = GameObject.Find ("prize_object");
		if (prize_object == null) {
			Debug.LogError ("prize_object is null");
			return;
		}
		this._prize_buffer_common = new Dictionary<int, GameObject> ();
		// Find(...).gameObject needs every child prize0 to prize6 to exist under the parent chosen
		// here.
		for (int i = 0; i < prizeCount; i++) {
			GameObject plate = null;
			if (i < 3) {
				plate = prize_object.transform.Find (string.Format ("prize{0}",i)).gameObject;
			} else {
				plate = prize_generic_object.transform.Find (string.Format ("prize{0}",i)).gameObject;
			}
			this._prize_buffer [i] = plate;
			if (plate == null) {
				Debug.LogError (string.Format ("prize {0} is null : {1} ", (i<3?string.Empty:"generic"), i));
			}
		}
		
		// A child whose name after "prize" parses to a number above 3 is stored under that number,
		// so "prize15" becomes key 15 for the bell layer and "prize14" key 14; Dictionary.Add
		// throws if two children share a number.
		int totalChild=prize_object.transform.childCount;
		for(int i=0;i<totalChild;i++){
			int outInt;
			Transform t=prize_object.transform.GetChild(i);
			if(int.TryParse(t.name.Substring("prize".Length),out outInt)&& outInt>3){
				this._prize_buffer_common.Add(outInt,t.gameObject);
			}
		}
		for (int i = 0; i < this._sprcial_icon_number; i++) {
			this._prize_buffer[i+prizeCount] = prize_object.transform.Find (string.Format ("prize{0}", this._sprcial_icon_order [i])).gameObject;
		}

		string path = GoogleABTestManager.ChooseWelletorPath(cs_xml_file_path.effect_coin);
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

		saveOtherShow ();
	}

	/// <summary>
	/// Builds the hidden layer for five or more symbol 15 cells. Each listed location not in
	/// hideIconIds gets a copy of _prize_buffer_common[15], so that key must exist or the indexer
	/// throws.
	/// </summary>
	protected GameObject creatBellPrizeLayer (int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false,List<int> hideIconIds=null)
	{
		GameObject obj_prize_layer = new GameObject ();
		obj_prize_layer.transform.parent = this.gameObject.transform;
		obj_prize_layer.transform.localScale = new Vector3 (1, 1, 1);
		obj_prize_layer.transform.localPosition = new Vector3 (0f, 0f, -20f);
		
		for (int i = 0; i < symbol_number; i++) {

			if(hideIconIds!=null && hideIconIds.Contains(locIDs[i])){
				continue;
			}

			GameObject plate = null;

			plate = (GameObject)Instantiate (this._prize_buffer_common[15]);

			if (plate == null) {
				Debug.LogError ("plate is Null");
				return null;
			}

			plate.transform.parent = obj_prize_layer.transform;
			plate.transform.localScale = new Vector3 (1, 1, 1);
			plate.transform.localPosition = this._prize_position [locIDs [i]];
			plate.SetActive (true);

			// For symbols above 2, the IconSprite on the plate's grandchild is switched to frame
			// number symbol; a plate without children keeps its template frame.
			if (symbol > 2 && plate.transform.childCount>0 && plate.transform.GetChild (0) != null) {
				GameObject prefab = plate.transform.GetChild (0).gameObject;
				if(prefab.transform.GetChild (0) != null){
					GameObject sub = prefab.transform.GetChild (0).gameObject;
					IconSprite tIconSprite = sub.GetComponent<IconSprite> ();
					if (tIconSprite != null) {
						tIconSprite.SetFrame (symbol);
					}
				}
			}
		}
		obj_prize_layer.SetActive (false);
		return obj_prize_layer;
	}

	/// <summary>
	/// Same steps as creatBellPrizeLayer but copies _prize_buffer_common[14], for three or more
	/// symbol 14 cells.
	/// </summary>
	protected GameObject creatMachine7PrizeLayer (int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false,List<int> hideIconIds=null)
	{
		GameObject obj_prize_layer = new GameObject ();
		obj_prize_layer.transform.parent = this.gameObject.transform;
		obj_prize_layer.transform.localScale = new Vector3 (1, 1, 1);
		obj_prize_layer.transform.localPosition = new Vector3 (0f, 0f, -20f);
		
		for (int i = 0; i < symbol_number; i++) {

			if(hideIconIds!=null && hideIconIds.Contains(locIDs[i])){
				continue;
			}

			GameObject plate = null;
			
			plate = (GameObject)Instantiate (this._prize_buffer_common[14]);
			
			if (plate == null) {
				Debug.LogError ("plate is Null");
				return null;
			}

			plate.transform.parent = obj_prize_layer.transform;
			plate.transform.localScale = new Vector3 (1, 1, 1);
			plate.transform.localPosition = this._prize_position [locIDs [i]];
			plate.SetActive (true);
			
			if (symbol > 2 && plate.transform.childCount>0 && plate.transform.GetChild (0) != null) {
				GameObject prefab = plate.transform.GetChild (0).gameObject;
				if(prefab.transform.GetChild (0) != null){
					GameObject sub = prefab.transform.GetChild (0).gameObject;
					IconSprite tIconSprite = sub.GetComponent<IconSprite> ();
					if (tIconSprite != null) {
						tIconSprite.SetFrame (symbol);
					}
				}
			}
		}
		obj_prize_layer.SetActive (false);
		return obj_prize_layer;
	}

	/// <summary>
	//当出现大中小奖时调用，显示大中小奖的画面
	/// </summary>
	public override void showPrize (int index,int vipAnim=0)
	{
		// These checks turn a call made before registerPrizeLayer, or for a slot holding a null
		// layer, into a no-op.
		if (this._prize_layer == null)
			return;
		if (this._prize_layer [index] == null)
			return;
		
		this._prize_layer [index].SetActive (true);
		
		for (int i = 0; i < this._prize_layer [index].transform.childCount; i++) {
			GameObject tChild = this._prize_layer [index].transform.GetChild (i).gameObject;
			PackedSprite tPackedSprite = tChild.GetComponent ("PackedSprite") as PackedSprite;
			if (tPackedSprite != null) {
				tPackedSprite.PlayAnim (0);
			}

			// Only the one character after "prize" is read, so a clone named "prize4(Clone)" gives
			// 4 but one made from "prize15" gives 1; that digit names the clip "prize{digit}_ani".
			int prizeType=int.Parse(tChild.name.Substring("prize".Length,1));
		

			// With VIP show type 2, a plate whose digit equals the VIP replacement index minus one
			// is hidden and skips its animation; a replacement index of 3 hides plates with digit
			// 2.
			if(vipAnim!=0){

				cs_changeshow_data_xml tVipData = cs_xml_data.getInstance.getVipChangeShowData("xml_id", vipAnim);
				
				if (tVipData != null) {
					if (tVipData.getShowType == 2) {
						int tReplaceIndex2=cs_xml_data.getInstance.getVipShowType2True(vipAnim,true);
						if (prizeType == (tReplaceIndex2 - 1)) {
							tChild.SetActive(false);
							continue;
						}
					}
				}
			}
			// Stopping and rewinding to time 0 before Play makes a repeated showPrize restart the
			// clip from the start.
			if(tChild.transform.Find("ani")!=null){
				GameObject anmiObj = tChild.transform.Find("ani").gameObject;
				anmiObj.GetComponent<Animation>().Stop();
				anmiObj.GetComponent<Animation>()["prize"+prizeType+"_ani"].time=0;
				anmiObj.GetComponent<Animation>().Play("prize"+prizeType+"_ani");
			}

		}
	}
	
	public override void hidePrize (int index)
	{
		if (this._prize_layer == null)
			return;
		if (this._prize_layer [index] == null)
			return;
		
		this._prize_layer [index].SetActive (false);
	}

	protected override GameObject creatPrizeLayer (int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false,List<int> hideIconIds=null)
	{

		// A symbol 15 line gets a null slot, which showPrize and hidePrize skip; bells are drawn
		// only by creatBellPrizeLayer.
		if (symbol == 15) {
			return null;
		}

		GameObject prize_layer = new GameObject ();
		prize_layer.transform.parent = this.gameObject.transform;
		prize_layer.transform.localScale = new Vector3 (1, 1, 1);
		prize_layer.transform.localPosition = new Vector3 (0f, 0f, -20f);
		
		for (int i = 0; i < symbol_number; i++) {

			if(hideIconIds!=null && hideIconIds.Contains(locIDs[i])){
				continue;
			}

			GameObject plate = null;

			bool isSpecial=false;

			int prizeIndex=0;
			
			// Without per-cell types, symbols 0–2 use their own plate and higher ones a generic
			// slot 3–6, e.g. nowRandom 9 gives 3 + 9 % 4 = 4. With per-cell types, a cell above 2
			// uses its numbered common plate when one exists, otherwise the same generic pick.
			// nowRandom is fixed within a call, so all generic plates in one layer match.
			if (source_symbol_types == null) {
				if (symbol > 2) {
					prizeIndex = 3 + this.nowRandom % 4;
				} else {
					prizeIndex = symbol;
				}
				
			} else {
				prizeIndex=source_symbol_types [locIDs [i]];
				if (prizeIndex > 2) {
					if(this._prize_buffer_common!=null&&this._prize_buffer_common.ContainsKey(prizeIndex)){
						isSpecial=true;
					}
					else{
						prizeIndex = 3 + this.nowRandom % 4;
					}
				}
			}
			if (isSpecial) {
				plate = (GameObject)Instantiate (this._prize_buffer_common[prizeIndex]);
			} else {
				plate = (GameObject)Instantiate (this._prize_buffer [prizeIndex]);
			}
			
			if (plate == null) {
				Debug.LogError ("plate is Null");
				return null;
			}

			plate.transform.parent = prize_layer.transform;
			plate.transform.localScale = new Vector3 (1, 1, 1);
			plate.transform.localPosition = this._prize_position [locIDs [i]];
			plate.SetActive (true);

			if (symbol > 2 && plate.transform.childCount>0 && plate.transform.GetChild (0) != null) {
				GameObject prefab = plate.transform.GetChild (0).gameObject;
				if(prefab.transform.GetChild (0) != null){
					GameObject sub = prefab.transform.GetChild (0).gameObject;
					IconSprite tIconSprite = sub.GetComponent<IconSprite> ();
					if (tIconSprite != null) {
						tIconSprite.SetFrame (symbol);
					}
				}
			}
		}
		prize_layer.SetActive (false);
		return prize_layer;
	}
	
	public override void registerPrizeLayer (cs_slots_result_data slots_result_data,int seatId)
	{
		// 機台特別角色順序
		if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null) {
			// With early-play symbols configured, _reel_prize_list is rebuilt from the raw symbol
			// grid, separately from the win layers.
			this._reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
			this._reel_prize_list=creatReelPrizeLayer (slots_result_data.source_symbol_types);
		}

		if (slots_result_data.scatter) {
			SlotsWinScatterData tWinScatterData = slots_result_data.win_scatter_data;
			this._prize_layer = new GameObject[1];
			// Passing no symbol types makes every scatter cell use plate 2.
			this._prize_layer [0] = this.creatPrizeLayer (tWinScatterData.loc.Length, 2, tWinScatterData.loc);
		} else if (slots_result_data.win_line_number >= 0) {

			int totalBell=0;
			int totalSeven=0;
			for(int i=0;i<slots_result_data.source_symbol_types.Length;i++){
				if(slots_result_data.source_symbol_types[i]==15){
					totalBell++;
				}
				if(slots_result_data.source_symbol_types[i]==14){
					totalSeven++;
				}
			}

			int[] tBellLocationID=new int[totalBell];
			int[] tSevenLocationID=new int[totalSeven];

			// Five or more 15s anywhere on the grid win over three or more 14s. Either case
			// records those cell indexes and reserves one extra last slot, e.g. 2 win lines plus 5
			// bells give 3 slots with the bell layer at index 2.
			if(totalBell>=5){
				int tReplace=0;
				for(int i=0;i<slots_result_data.source_symbol_types.Length;i++){
					if(slots_result_data.source_symbol_types[i]==15){
						tBellLocationID[tReplace]=i;
						tReplace++;
					}
				}
				this._prize_layer = new GameObject[slots_result_data.win_line_number+1];
			}
			else if(totalSeven>=3){
				int tReplace=0;
				for(int i=0;i<slots_result_data.source_symbol_types.Length;i++){
					if(slots_result_data.source_symbol_types[i]==14){
						tSevenLocationID[tReplace]=i;
						tReplace++;
					}
				}
				this._prize_layer = new GameObject[slots_result_data.win_line_number+1];
			}
			else{
				if (slots_result_data.win_line_number == 0)
					return;
				else
					this._prize_layer = new GameObject[slots_result_data.win_line_number];
			}

			List<int> hideIconIds=null;
			// For the local player's own seat during a VIP reel change, each cell of every changed
			// reel is hidden from the line layers. Reel index r covers cells (r-1)*3 to (r-1)*3+2,
			// so reel 2 hides cells 3, 4 and 5. The bell and seven layers do not get this list.
			if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && slots_result_data.reelChangeInfo != null) {
				if(seatId== cs_player_self_data.getInstance.SeatID){
					hideIconIds=new List<int>();
					
					int[] singleReelCollectionArray=SlotsVIPReelChange.GetSingleReelCollection();
					for (int i = 0; i < singleReelCollectionArray.Length; i++) {
						if(SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, singleReelCollectionArray[i])){
							for (int j = 0; j < 3; j++) {
								hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex (singleReelCollectionArray [i])-1) * 3 + j);
							}
						}

					}
				}
			}

			for (int i = 0; i < slots_result_data.win_line_number; i++) {
				// nowRandom steps forward by a random amount, usually 1 to 3, before each line, so
				// consecutive lines tend to draw different generic plates.
				this.nowRandom = this.nowRandom + Mathf.FloorToInt (UnityEngine.Random.value * 3) + 1;
				SlotsWinLineData tWinLineData = slots_result_data.win_line_datas [i];
				this._prize_layer [i] = this.creatPrizeLayer (tWinLineData.win_symbol_number, tWinLineData.win_symbol, tWinLineData.win_locIDs, slots_result_data.source_symbol_types,false,hideIconIds);
			}
			if (totalBell >= 5) {
				this._prize_layer [this._prize_layer.Length-1] = this.creatBellPrizeLayer (totalBell, 15, tBellLocationID);
			}
			else if (totalSeven >= 3) {
				this._prize_layer [this._prize_layer.Length-1] = this.creatMachine7PrizeLayer (totalSeven, 14, tSevenLocationID);
			}
		}

	}
}
