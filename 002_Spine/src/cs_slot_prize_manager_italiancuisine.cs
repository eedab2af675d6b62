/*
 * Manages this machine's win highlights plus its scatter and big icon effects. Start gathers prize
 * prefabs from the scene's prize_object node into a fixed buffer and a common dictionary, loads
 * the big win effect, then calls saveOtherShow to collect the big icon plates from the same node.
 * creatPrizeLayer builds hidden layers in which every cell gets a generic frame prize, and cells
 * with symbol 0 or 1 also get their own prize; showPrize turns a layer on and starts its sprites.
 * Scatter and big icon clones are kept in lists, so each hide method destroys only what the
 * matching show method created. showPrize and showScatterShow read the slot ID that
 * creatPrizeLayer last stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_slot_prize_manager_italiancuisine : cs_slot_prize_manager
{
	/// <summary>
	/// Refreshed on each creatPrizeLayer call from the current table's bet ID; the value 93 selects
	/// different offsets in several methods.
	/// </summary>
	private int _slotID;
	
	private List<GameObject> _bigiconlist1 = new List<GameObject>() ;
	private List<GameObject> _bigiconlist2 = new List<GameObject>() ;
	private List<GameObject> _scattershow = new List<GameObject>() ;
	/// <summary>
	/// Prize objects already moved for slot 93, so repeated showPrize calls on the same layer shift
	/// each object only once.
	/// </summary>
	private HashSet<GameObject> _shiftedPrizes = new HashSet<GameObject>() ;
    /// <summary>
    /// Plates for 2x2, 3x3 and 4x4 big icons, in that order, filled by saveOtherShow.
    /// </summary>
    private GameObject[] _bigicon_buffer = new GameObject[3];
    
    void Start()
    {
    	int prize_type_num = 6;
    	_prize_buffer = new GameObject[prize_type_num];

		GameObject obj_prize = GameObject.Find("prize_object");
		if( obj_prize == null ){
			Debug.LogError("prize_object is null");
			return;
		}
		
		_prize_buffer_common = new Dictionary<int, GameObject>();
		for(int i = 0; i < prize_type_num; i++) {
			GameObject temp_prize_buffer = null;
			// Entries 0 to 5 come from children named prize0 to prize5.
			temp_prize_buffer = obj_prize.transform.Find(string.Format("prize{0}", i)).gameObject;
			_prize_buffer[i] 	 = temp_prize_buffer;

			if( temp_prize_buffer == null )
				Debug.LogError( string.Format("prize {0} is null : {1} ", (i < 3 ? string.Empty : "generic"), i) );

		}
		
		int childCount = obj_prize.transform.childCount;
		for(int i = 0; i < childCount ; i++) {
			Transform showObj = obj_prize.transform.GetChild(i);
			
			int temp;
			// Children named "prize" plus a number above 3 are also keyed by that number minus
			// one, so prize5 becomes key 4; names whose rest is not a number, such as the plates,
			// fail the parse and are skipped.
			if( int.TryParse( showObj.name.Substring("prize".Length), out temp ) && temp > 3 ) {
				_prize_buffer_common.Add(temp-1, showObj.gameObject);
			}
		}
		
		string objPath = "_prefab/sm2/inGame/other_game_big_win";
			
		_effect_coin_org = ResourcesBundleLoader.Load(objPath, typeof(GameObject)) as GameObject;
		
		// Runs after the prize buffers are filled and reads the same prize_object node.
		saveOtherShow();
    }

	protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types=null, bool isMatch3=false, List<int> hideIconIds=null) {
		_slotID = cs_xml_data.getInstance.getSlotID( (int)cs_player_self_data.getInstance.table_Info.getBetID() );
		GameObject prize_layer = new GameObject();
		
		prize_layer.transform.parent 		= gameObject.transform;
		prize_layer.transform.localScale 	= new Vector3(1, 1, 1);
		prize_layer.transform.localPosition = new Vector3(0, 0, -20);
		
		for(int i = 0; i < symbol_number ; i++) {
			
			if( hideIconIds != null && hideIconIds.Contains(locIDs[i]) )
				continue;
			
			GameObject tempPrize = null;
			
			int symbolIndex = 0;
			
			// Symbols above 2 all fall to buffer entry 3, so only indices 0, 1 and 3 reach the
			// branch below.
			if (source_symbol_types==null) {
				if (symbol>2) {
					symbolIndex = 3;
				} else {
					symbolIndex = symbol;
				}
			} else {
				symbolIndex = source_symbol_types [locIDs[i]] - 1;
				if(symbolIndex > 2) symbolIndex = 3;//全部使用symbol4
			}
			if (_prize_buffer != null)
			{
				// Symbol 0 places its own prize 15 units lower in z and then switches to entry 3;
				// symbol 1 does the same and switches to entry 4. The frame prize cloned after the
				// branches is therefore a second object in the same cell, and a symbol above 2
				// gets only the entry 3 frame.
				if (symbolIndex == 0)
				{
					tempPrize = Object.Instantiate(_prize_buffer[symbolIndex]) as GameObject;
					if(tempPrize == null){
						Debug.LogError("plate is Null");
						return null;
					}

					tempPrize.transform.parent 			= prize_layer.transform;
					tempPrize.transform.localScale 		= new Vector3(1, 1, 1);
					tempPrize.transform.localPosition 	= new Vector3(_prize_position[locIDs[i]].x, _prize_position[locIDs[i]].y,_prize_position[locIDs[i]].z-15);
					tempPrize.SetActive(true);

					symbolIndex = 3;
				}
				else if (symbolIndex == 1)
				{
					tempPrize = Object.Instantiate(_prize_buffer[symbolIndex]) as GameObject;
					if(tempPrize == null){
						Debug.LogError("plate is Null");
						return null;
					}
					tempPrize.transform.parent 			= prize_layer.transform;
					tempPrize.transform.localScale 		= new Vector3(1, 1, 1);
					tempPrize.transform.localPosition 	= new Vector3(_prize_position[locIDs[i]].x, _prize_position[locIDs[i]].y,_prize_position[locIDs[i]].z-15);
					tempPrize.SetActive(true);
					symbolIndex = 4;
				}
				tempPrize = Object.Instantiate(_prize_buffer[symbolIndex]) as GameObject;
			}
			if(tempPrize == null){
				Debug.LogError("plate is Null");
				return null;
			}

			tempPrize.transform.parent 			= prize_layer.transform;
			tempPrize.transform.localScale 		= new Vector3(1, 1, 1);
			// The frame prize is shifted 10 units left and down; slot 93 puts it at z-17, other
			// slots at z-10.
			if (_slotID == 93)
			{
				tempPrize.transform.localPosition 	= new Vector3(_prize_position[locIDs[i]].x - 10, _prize_position[locIDs[i]].y - 10,_prize_position[locIDs[i]].z-17);
			}
			else
			{
				tempPrize.transform.localPosition 	= new Vector3(_prize_position[locIDs[i]].x - 10, _prize_position[locIDs[i]].y - 10,_prize_position[locIDs[i]].z-10);
			}
			tempPrize.SetActive(true);
			

		}
		
		prize_layer.SetActive(false);
		return prize_layer;
	}
	
	public override void showPrize(int index, int vipAnim=0) {
		_prize_layer[index].SetActive(true);

		for(int i=0 ; i<_prize_layer[index].transform.childCount ; ++i) {
			GameObject prize_now = (_prize_layer[index].transform.GetChild(i) as Transform).gameObject;
			PackedSprite pSprite = prize_now.GetComponent("PackedSprite") as PackedSprite;
			// Clones of prize4 play animation 1 and every other prize plays 0. On slot 93 a prize4
			// clone is also moved 22 left, 11 down and to z -10 the first time it is shown, and
			// the set stops later calls from moving it again.
			if (prize_now.name == "prize4(Clone)") {
				if (_slotID == 93 && _shiftedPrizes.Add(prize_now))
					prize_now.transform.localPosition = new Vector3(prize_now.transform.localPosition.x -22, prize_now.transform.localPosition.y - 11, -10);
				pSprite.PlayAnim(1);
			} else {
				pSprite.PlayAnim(0);
			}
		}
		
	}
	
	public override void showScatterShow(GameObject[] obj = null){
		// Entry 5 is placed once under this manager at a fixed spot, stretched 1.2 times
		// vertically; each object in obj then gets an entry 4 clone as its child, with scale and
		// offset set by whether the slot is 93.
		GameObject obj1 = Object.Instantiate(_prize_buffer[5]) as GameObject;
		obj1.transform.parent = gameObject.transform;
		obj1.transform.localScale 		= new Vector3(1, 1.2f, 1);
		obj1.transform.localPosition 	= new Vector3(385, -5, -5);
		obj1.SetActive(true);
		_scattershow.Add(obj1);
		for(int i=0; i<obj.Length;i++){
			obj1 = Object.Instantiate(_prize_buffer[4]) as GameObject;
			obj1.transform.parent 			= obj[i].transform;
			if (_slotID != 93)
			{
				obj1.transform.localScale 		= new Vector3(1.1f, 1.1f, 1.1f);
				obj1.transform.localPosition 	= new Vector3(-15, -15, -10);
			}
			else
			{
				obj1.transform.localScale 		= new Vector3(1, 1, 1);
				obj1.transform.localPosition 	= new Vector3(-34, -21, -10);
			}
			obj1.SetActive(true);
			obj1.GetComponent<PackedSprite>().PlayAnim(0);
			_scattershow.Add(obj1);

		}
	}
	
	public override void hideScatterShow(){
		for(int i = 0; i < _scattershow.Count ; i++){
			Object.Destroy(_scattershow[i]);
		}
		// Clearing after Destroy lets the next scatter show start from an empty list.
		_scattershow.Clear();
	}
	
	public override void showOtherShow(int shape, int Param=0, GameObject obj=null){
		// The shape picks the plate: above 40 gives index 2 (4x4), 31 to 40 gives index 1 (3x3),
		// and anything else gives index 0 (2x2); e.g. shape 35 gives index 1.
		int lIframe = 0;
		if(shape > 40){
			lIframe = 2;
		}else if(shape > 30){
			lIframe = 1;
		}
		
		GameObject obj1 = Object.Instantiate(_bigicon_buffer[lIframe]) as GameObject;
		obj1.transform.parent 			= obj.transform;
		obj1.transform.localScale 		= new Vector3(1, 1, 1);
		obj1.transform.localPosition 	= new Vector3(0, 0, -2);
		obj1.SetActive(true);
		
		// Even Param values go to the first list and odd ones to the second, so hideOtherShow with
		// the same parity removes only that group; Param 3 and 5 share a list.
		if(Param%2 == 0){
			_bigiconlist1.Add(obj1);
		}else{
			_bigiconlist2.Add(obj1);
		}
	}
	
	public override void hideOtherShow(int Param){
		if(Param%2 == 0){
			for(int i = 0; i < _bigiconlist1.Count ; i++){
				Object.Destroy(_bigiconlist1[i]);
			}
			_bigiconlist1.Clear();
		}else{
			for(int i = 0; i < _bigiconlist2.Count ; i++){
				Object.Destroy(_bigiconlist2[i]);
			}
			_bigiconlist2.Clear();
		}
	}
	
	public override void saveOtherShow(){
		GameObject o = GameObject.Find("prize_object");
		for(int i=2 ; i<5 ; ++i) {
			// Loop values 2 to 4 read plate2x2, plate3x3 and plate4x4 into slots 0 to 2.
			GameObject prize_now = o.transform.Find(string.Format("plate{0}x{0}", i)).gameObject;
			_bigicon_buffer[i-2] = prize_now;
		}
	}
}
