/*
 * Builds win highlight layers for the medusa machine from nine templates, prize0 to prize8 under
 * prize_object. registerPrizeLayer creates one hidden layer for a bonus (plate 2), one for a
 * scatter (plate 1), or one for each win line. Every plate spawned by this class's creatPrizeLayer
 * is recorded with its location in two parallel lists, which alignPosition uses to move the plates
 * back to their _prize_position entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_prize_manager_medusa : cs_slot_prize_manager
{

	/// <summary>
	/// _prize_obj[i] sits at location _prize_locid[i]; both are cleared at the start of
	/// registerPrizeLayer and filled together.
	/// </summary>
	private System.Collections.Generic.List<GameObject> _prize_obj = new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<int> _prize_locid = new System.Collections.Generic.List<int>();

	// Use this for initialization
	void Start ()
	{
		int prizeCount = 9;
		this._prize_buffer = new GameObject[prizeCount];
		GameObject prize_object = GameObject.Find ("prize_object");
		if (prize_object == null) {
			Debug.LogError ("prize_object is null");
			return;
		}
		for (int i = 0; i < prizeCount; i++) {
			GameObject plate = null;
			plate = prize_object.transform.Find (string.Format ("prize{0}",i)).gameObject;
			this._prize_buffer [i] = plate;
			if (plate == null) {
				Debug.LogError (string.Format ("prize {0} is null : {1} ", (i<3?string.Empty:"generic"), i));
			}
		}
		string path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
	}

	public override void registerPrizeLayer (cs_slots_result_data slots_result_data, int seatId)
	{
		this._prize_obj.Clear ();
		this._prize_locid.Clear ();
		if (slots_result_data.bonus) {
			SlotsWinBonusData tWinBonusData = slots_result_data.win_bonus_data;
			this._prize_layer = new GameObject[1];
			this._prize_layer [0] = this.creatPrizeLayer (tWinBonusData.loc.Length, 2, tWinBonusData.loc);
		} else if (slots_result_data.scatter) {
			SlotsWinScatterData tWinScatterData = slots_result_data.win_scatter_data;
			this._prize_layer = new GameObject[1];
			this._prize_layer [0] = this.creatPrizeLayer (tWinScatterData.loc.Length, 1, tWinScatterData.loc);
		} else if (slots_result_data.win_line_number > 0) {
			this._prize_layer = new GameObject[slots_result_data.win_line_number];
			for (int i = 0; i < slots_result_data.win_line_number; i++) {
				// nowRandom moves before each line, so the generic plate, 4 or 5 by parity, tends
				// to vary from line to line.
				this.nowRandom = this.nowRandom + Mathf.FloorToInt (UnityEngine.Random.value * 3) + 1;
				SlotsWinLineData tWinLineData = slots_result_data.win_line_datas [i];
				this._prize_layer [i] = this.creatPrizeLayer (tWinLineData.win_symbol_number, tWinLineData.win_symbol - 1, tWinLineData.win_locIDs, slots_result_data.source_symbol_types,false);
			}
		}
	}
	
	private GameObject creatPrizeLayer (int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false)
	{
		GameObject prize_layer = new GameObject ();
		prize_layer.transform.parent = this.gameObject.transform;
		prize_layer.transform.localScale = new Vector3 (1, 1, 1);
		prize_layer.transform.localPosition = new Vector3 (0f, 0f, 0f);
		
		for (int i = 0; i < symbol_number; i++) {
			GameObject plate = null;
			
			int prizeIndex;
			// Without per-cell types, symbols up to 3 use their own plate and higher ones plate 4
			// or 5 by nowRandom parity. With per-cell types the index is type minus one: type 14
			// gives 13 and maps to plate 2, while other results above 3 become 4 + nowRandom % 2,
			// e.g. type 9 gives 8 and then plate 4 or 5.
			if (source_symbol_types == null) {
				if (symbol > 3) {
					prizeIndex = 4 + this.nowRandom % 2;
				} else {
					prizeIndex = symbol;
				}
				
			} else {
				prizeIndex=source_symbol_types [locIDs [i]]-1;
				if (prizeIndex > 3) {
					if(prizeIndex==13){
						prizeIndex=2;
					}
					else{
						prizeIndex = 4 + this.nowRandom % 2;
					}
				}
			}
			plate = (GameObject)Instantiate (this._prize_buffer [prizeIndex]);
			
			if (plate == null) {
				Debug.LogError ("plate is Null");
				return null;
			}
			plate.transform.parent = prize_layer.transform;
			plate.transform.localScale = new Vector3 (1, 1, 1);
			plate.transform.localPosition = this._prize_position [locIDs [i]];
			this._prize_obj.Add(plate);
			this._prize_locid.Add(locIDs[i]);
			plate.SetActive (true);
			
			// For symbols above 3, the grandchild's PackedSprite plays animation 0 with symbol as
			// its second argument.
			if (symbol > 3 && plate.transform.childCount>0 && plate.transform.GetChild (0) != null) {
				GameObject prefab = plate.transform.GetChild (0).gameObject;
				if(prefab.transform.GetChild (0) != null){
					GameObject sub = prefab.transform.GetChild (0).gameObject;
					PackedSprite tPackedSprite = sub.GetComponent ("PackedSprite") as PackedSprite;
					tPackedSprite.PlayAnim (0, symbol);
				}
			}
		}
		prize_layer.SetActive (false);
		return prize_layer;
	}

	/// <summary>
	/// Reapplies each plate's position from _prize_position, so plates built earlier follow later
	/// changes to those positions.
	/// </summary>
	public override void alignPosition ()
	{
		for(int i=0;i<this._prize_obj.Count;i++){
			this._prize_obj[i].transform.localPosition = this._prize_position [this._prize_locid[i]];
		}
	}
}
