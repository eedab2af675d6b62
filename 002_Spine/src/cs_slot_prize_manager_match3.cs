/*
 * Shows the match-3 style highlight by spawning plates into one shared container,
 * _matchPrizeLayer, instead of one layer per line. Start creates the container and loads six
 * templates: three numbered plates, a bomb and two lightning variants. registerMatchPrizeLayer and
 * the playMatchBonus methods add plates by location, and showMatchPrize reveals them and restarts
 * their animations. clearMatchPrizeLayer destroys the plates and empties _prizeDic, which records
 * the cells already filled so that later spawners skip them.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_prize_manager_match3 : cs_slot_prize_manager
{
	private GameObject _matchPrizeLayer;
	/// <summary>
	/// Maps a location ID to the plate creatMatchPrizeLayer placed there; only that method adds
	/// entries, while the playMatchBonus methods just check them.
	/// </summary>
	private Dictionary<int,GameObject> _prizeDic=new Dictionary<int, GameObject>();
	// Use this for initialization
	void Start ()
	{
		int prizeCount = 6;
		GameObject plate = null;
		this._matchPrizeLayer = new GameObject ();
		this._matchPrizeLayer.transform.parent = this.gameObject.transform;
		this._matchPrizeLayer.transform.localScale = new Vector3 (1, 1, 1);
		this._matchPrizeLayer.transform.localPosition = new Vector3 (0f, 0f, -20f);
		this._matchPrizeLayer.name = "matchPrizeLayer";
		this._prize_buffer = new GameObject[prizeCount];
		GameObject prize_object = GameObject.Find ("prize_object");
		if (prize_object == null) {
			Debug.LogError ("prize_object is null");
			return;
		}

		// Buffer slots: 0–2 numbered plates, 3 bomb, 4 the per-icon lightning, 5 the larger
		// lightning.
		for (int i = 0; i < prizeCount; i++) {
			plate = null;
			if (i < 3) {
				plate = prize_object.transform.Find (string.Format ("prize{0}",i)).gameObject;
			}else if(i==3){
				plate = prize_object.transform.Find ("prize_bomb").gameObject;
			}else if(i==4){
				plate = prize_object.transform.Find ("prize_lightning").gameObject;
			}else if(i==5){
				plate = prize_object.transform.Find ("prize_lightning2").gameObject;
			}
			
			this._prize_buffer [i] = plate;
			if (plate == null) {
				Debug.LogError (string.Format ("prize {0} is null : {1} ", (i<3?string.Empty:"generic"), i));
			}
		}
		string path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
	}

	/// <summary>
	///機台盤面上全為10-13,Bonus 機台行為模仿
	/// </summary>
	/// <param name="slots_result_data">Slots result data.</param>
	public void registerMatchPrizeLayer (cs_slots_result_data slots_result_data)
	{
		//創建 bonus or 爆炸icon 放置位置(結果可以是多個串連)
		if (slots_result_data.special_event == 1) { //bonus icon出現
			// Only the first win line whose win_symbol is 1 is drawn, using plate 0.
			for (int i = 0; i < slots_result_data.win_line_number; i++) {
				SlotsWinLineData tMatchWinLineData = slots_result_data.win_line_datas [i];

				if (tMatchWinLineData.win_symbol - 1 == 0) {//Bonus icon(bomb or lightning or normal)
					this.creatMatchPrizeLayer (tMatchWinLineData.win_symbol_number, 0, tMatchWinLineData.win_locIDs);
					break;
				}
			}
		}
		else if (slots_result_data.scatter) {
			SlotsWinScatterData tWinScatterData = slots_result_data.win_scatter_data;
			this.creatMatchPrizeLayer (tWinScatterData.loc.Length, 1, tWinScatterData.loc);
		} else if (slots_result_data.win_line_number > 0) {
			for (int i = 0; i < slots_result_data.win_line_number; i++) {
				SlotsWinLineData tWinLineData = slots_result_data.win_line_datas [i];
				// win_symbol is shifted down by one: 1 and 2 map to plates 0 and 1, 3 makes
				// creatMatchPrizeLayer stop, and 4 or more gives the bomb.
				this.creatMatchPrizeLayer (tWinLineData.win_symbol_number, tWinLineData.win_symbol-1, tWinLineData.win_locIDs);
			}
		}
	}

	/// <summary>
	///獎勵icon位置(目前為bonus icon)因为此位置不屬於盤面上,所以另外創建
	/// </summary>
	public void playMatchBonusPrize(int locID){
		if (GameConfig.DEBUG) {
			Debug.Log ("playMatchBonusPrize___locID : " + locID);
		}

		if (!this._prizeDic.ContainsKey (locID)) {
			// The plate is not added to _prizeDic and shows only while the container is active;
			// the template must carry a PackedSprite.
			GameObject plate = (GameObject)Instantiate (this._prize_buffer [2]);
			plate.transform.parent = this._matchPrizeLayer.transform;
			plate.transform.localScale = new Vector3 (1, 1, 1);
			plate.transform.localPosition = this._prize_position [locID];
			plate.SetActive (true);
			PackedSprite tPackedSprite = plate.GetComponent<PackedSprite> ();
			tPackedSprite.PlayAnim (0);

		} else {
			Debug.LogError ("(playMatchBonusPrize)不適合的bonus位置:"+locID);
		}

	}
	/// <summary>
	/// 一般icon	+ bonus icon 爆炸閃電
	/// </summary>
	public void playMatchBonusLightning(int locID){
		if (GameConfig.DEBUG) {
			Debug.Log ("bonus爆炸閃電___locID : " + locID);
		}

		if (!this._prizeDic.ContainsKey (locID)) {
			GameObject plate =null;
			plate = (GameObject)Instantiate (this._prize_buffer [5]);
			
			plate.transform.parent = this._matchPrizeLayer.transform;
			plate.transform.localScale = Vector3.one;
			// Placed 18 units left of the cell, it grows to 1.5x over 0.8 s and is then hidden by
			// cbScaleFinish, staying a child until clearMatchPrizeLayer.
			plate.transform.localPosition =new Vector3(this._prize_position [locID].x-18f,this._prize_position [locID].y,this._prize_position [locID].z);
			plate.SetActive (true);
			PackedSprite tPackedSprite = plate.GetComponent<PackedSprite> ();
			tPackedSprite.PlayAnim (0);
			TweenParms pram = new TweenParms ();
			
			pram.Prop ("localScale", new Vector3 (1.5f, 1.5f, 1.5f));
			pram.Ease (EaseType.EaseOutCirc);
			pram.OnComplete (this.cbScaleFinish, plate);
			HOTween.To (plate.gameObject.transform, 0.8f, pram);

		} else {
			Debug.LogError ("(playMatchBonusLightning)不適合的bonus位置:"+locID);
		}
	}

	/// <summary>
	///一般Icon + Sub Icon 位置(判斷是否存在Sub Icon)
	/// </summary>
	public void playMatchBonusLightningOnEachIcon(List<int> locList){
		for (int i = 0; i < locList.Count; i++) {
			int tLocId=locList[i];
			if (!this._prizeDic.ContainsKey (tLocId)) {
				if (GameConfig.DEBUG) {
					Debug.Log ("bonus sub icon爆炸閃電___locID : " + tLocId);
				}
				GameObject plate =null;
				plate = (GameObject)Instantiate (this._prize_buffer [4]);

				plate.transform.parent = this._matchPrizeLayer.transform;
				plate.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
				plate.transform.localPosition =new Vector3(this._prize_position [tLocId].x,this._prize_position [tLocId].y-20f,this._prize_position [tLocId].z);
				plate.SetActive (true);
				PackedSprite tPackedSprite = plate.GetComponent<PackedSprite> ();
				tPackedSprite.PlayAnim (0);
				TweenParms pram = new TweenParms ();

				// Shown at 0.8 scale 20 units below the cell, held 0.6 s, shrunk to zero in 0.1 s,
				// then hidden; cells already in _prizeDic are skipped without a log.
				pram.Prop ("localScale",Vector3.zero);
				pram.Ease (EaseType.EaseInBounce);
				pram.Delay(0.6f);
				pram.OnComplete (this.cbScaleFinish, plate);
				HOTween.To (plate.gameObject.transform, 0.1f, pram);
			}
		}

	}

	/// <summary>
	/// bonus tween回傳callback
	/// </summary>
	/// <param name="data">Data.</param>
	private void cbScaleFinish(TweenEvent data){
		// OnComplete was given the plate as its only extra argument, so parms[0] is that plate; it
		// is deactivated, not destroyed.
		GameObject tPlate=(GameObject)((object[])data.parms) [0];
		tPlate.SetActive(false);
	}

	/// <summary>
	///獎勵icon位置(目前為爆炸)
	/// </summary>
	public void playMatchBonusBombPrize(int locID){
		if (GameConfig.DEBUG) {
			Debug.Log ("playMatchBonusBombPrize___locID : " + locID);
		}

		if (!this._prizeDic.ContainsKey (locID)) {
			GameObject plate =null;
			plate = (GameObject)Instantiate (this._prize_buffer [3]);

			plate.transform.parent = this._matchPrizeLayer.transform;
			plate.transform.localScale = new Vector3 (1, 1, 1);
			plate.transform.localPosition = this._prize_position [locID];
			plate.SetActive (true);
			PackedSprite tPackedSprite = plate.GetComponent<PackedSprite> ();
			tPackedSprite.PlayAnim (0);
			
		}

	}


	/// <summary>
	/// 創料消除模仿Icon prize layer
	/// </summary>
	private void creatMatchPrizeLayer (int symbol_number, int symbol, int[] locIDs)
	{

		for (int i = 0; i < symbol_number; i++) {

			if (!this._prizeDic.ContainsKey (locIDs [i])) {
				GameObject plate = null;
				int plateID=0;
				// Symbol 0 or 1 picks that plate index, 2 returns at once and drops the rest of
				// this call, and 3 or more uses the bomb, e.g. symbol 4 gives plate 3.
				if(symbol<2){
					plateID=symbol;
				}else if(symbol==2){
					return;
				}else{
					plateID=3;
				}
				plate = (GameObject)Instantiate (this._prize_buffer [plateID]);

				if (plate == null) {
					Debug.LogError ("plate is Null");
					return;
				}

				plate.transform.parent = this._matchPrizeLayer.transform;
				plate.transform.localScale = new Vector3 (1, 1, 1);
				plate.transform.localPosition = this._prize_position [locIDs [i]];
				plate.SetActive (true);
				// Recording the cell keeps later lines and the bonus spawners from stacking a
				// second plate there.
				this._prizeDic.Add (locIDs [i], plate);

			}

		}

		this._matchPrizeLayer.SetActive (false);

	}

	/// <summary>
	///移除模仿prize物件
	/// </summary>
	public void clearMatchPrizeLayer ()
	{
		// _prizeDic is cleared only together with the children, keeping it in step with the
		// container.
		if (this._matchPrizeLayer.transform.childCount != 0) {
			NGUITools.DestroyChildren (this._matchPrizeLayer.transform);
			this._prizeDic.Clear ();
		}
		this._matchPrizeLayer.SetActive (false);
		destroyCoin ();
	}
	public void showMatchPrize(){
		// The container is activated first because GetComponentsInChildren without includeInactive
		// ignores inactive objects; plates hidden by cbScaleFinish are still skipped.
		this._matchPrizeLayer.SetActive (true);
		PackedSprite[] tPackedSprites=null;
		tPackedSprites = this._matchPrizeLayer.GetComponentsInChildren<PackedSprite> ();
		if (tPackedSprites != null) {
			foreach (PackedSprite p in tPackedSprites) {
				p.PlayAnim (0);
			}
		}
	}
	public void hideMatchPrizeLayer(){
		this._matchPrizeLayer.SetActive (false);
	}
	public bool isMatchPrizeLayer(){
		// Hidden children count too, so lightning plates that have tweened out keep this true
		// until clearMatchPrizeLayer.
		if (this._matchPrizeLayer.transform.childCount > 0) {
			return true;
		}
		else {
			return false;
		}
	}


}
