/*
 * Drives the win presentation of one seat's nine-cell board: highlight frames on winning cells, a
 * big-win particle burst picked by coin tier, a tiered banner that pops in with a HOTween scale
 * sequence, jackpot animations on up to five anchors, and per-prize layers built from copies of
 * the frames. Start must run first, because it collects the nine frames, loads the effect and
 * banner prefabs and builds the jackpot anchors that the other methods clone or toggle. showCoin
 * with a positive time runs hideCoin and then destroyCoin through a coroutine, and hideEffect
 * cancels that and tears everything down at once. The empty virtual members do nothing here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_nineSquare_prize_manager : MonoBehaviour, INineSquarePrizeManager
{
    // Symbols of the plates (index = symbol - 1); those above JACKPORT_2 are the bonus symbols.
    public enum PLATE_KIND
    {
        MATCH3_SILVER = 7,
        MATCH3_GOLDEN = 8,
        JACKPORT_2 = 9,
    }

	/// <summary>
	/// Nine frame templates taken from children "frame0" to "frame8", indexed by cell 0..8; they
	/// are toggled directly and also serve as clone sources for prize layers.
	/// </summary>
	protected GameObject[] _prize_buffer;
	/// <summary>
	/// Prefab loaded once in Start; each showCoin call clones it into _effect_coin.
	/// </summary>
	protected GameObject _effect_coin_org;

	protected GameObject _effect_coin;
	protected GameObject _effect_firework;
	protected GameObject _effect_diamond;
	protected GameObject _effect_coin_gold;
	protected GameObject _effect_coin_silver;
	protected GameObject _effect_coin_copper;
	/// <summary>
	/// The one or two particle objects that showCoin switched on, kept so hideCoin can stop their
	/// looping; null when the tier enabled nothing.
	/// </summary>
	protected GameObject _effect_coin_now_1;
	protected GameObject _effect_coin_now_2;
	protected GameObject _effect_special;
	protected SpecialParticle _scSpecialParticle;
	protected float _effect_coin_posY = 73.333336f;
	protected float _effect_coin_posZ = -200;
	/// <summary>
	/// -1 means no coin effect is showing; showCoin ignores -1 and hideCoin resets to it.
	/// </summary>
	protected int _coin_type = -1;
	protected int _seat_id = -1;

	protected GameObject _obj_overall_org;
	protected GameObject _obj_overall;
	protected GameObject _obj_img;
	protected GameObject _obj_imgBg;

	protected GameObject _obj_jp_anim;
	/// <summary>
	/// Parallel to _ps_jpAnimList: entry i of each belongs to the same anchor, because Start adds
	/// to both together.
	/// </summary>
	protected List<GameObject> _obj_jpAnchorList;
	protected List<PackedSprite> _ps_jpAnimList;

	/// <summary>
	/// setPrizeLayer writes into this array by index, so it must already exist and hold at least
	/// index+1 slots; clearPrizeLayer sets it back to null.
	/// </summary>
	protected GameObject[] _prize_layer;

	protected GameObject _reel_prize_main;
	/// <summary>
	/// One slot per plate, null where the plate holds no special icon; each show/stop method skips
	/// null slots.
	/// </summary>
	protected GameObject[] _reel_prize_list;

	public List<Vector3> _prize_position = new List<Vector3>();

	/// <summary>
	/// Plate index of the last special icon that creatReelPrizeLayer matched; 0 after reset.
	/// </summary>
	protected int _final_prize_index;

	public int nowRandom;

	protected int _sprcial_icon_number;

	/// <summary>
	/// Special icon symbols in order; a match at position j selects frame template 7 + j.
	/// </summary>
	protected int[] _sprcial_icon_order;

	public int seatID {
		get{ return _seat_id; }
		set{ _seat_id = value; }
	}

	protected virtual void Start () {
		// All nine frames start hidden, so no cell is highlighted until showPrize_frame is called.
		int loop = 9;
		_prize_buffer = new GameObject[loop];
		for (int i = 0; i < loop; i++) {
			_prize_buffer [i] = this.transform.Find ("frame" + i).gameObject;
			_prize_buffer [i].SetActive (false);
		}
		string path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load (path, typeof(GameObject)) as GameObject;

		path = "_prefab/sm2/inGame/panel_nineSquare_overall";
		_obj_overall_org = ResourcesBundleLoader.Load (path, typeof(GameObject)) as GameObject;

		GameObject getAnchor = GameObject.Find ("prize_object");
		if (getAnchor == null) {
			Debug.LogError ("ninesquare prize_object = null");
			// Returning here skips the jackpot setup and leaves _obj_jp_anim null, which makes
			// both jackpot methods return at once.
			return;
		}

		if (GMethod.CheckChildInParent ("anim_jp", getAnchor.transform)) {

			_obj_jpAnchorList = new List<GameObject> ();
			_ps_jpAnimList = new List<PackedSprite> ();
			_obj_jp_anim = getAnchor.transform.Find ("anim_jp").gameObject;

			// Anchors "anchor0" to "anchor4" that do not exist are skipped, so the two lists can
			// hold fewer than five entries but stay aligned.
			for (int i = 0; i < 5; i++) {

				if (GMethod.CheckChildInParent ("anchor" + i, this.transform.transform.Find ("jp_anim_anchor").transform)) {

					GameObject node = this.transform.transform.Find ("jp_anim_anchor/anchor" + i).gameObject;
					node.SetActive (false);
					_obj_jpAnchorList.Add (node);

					// Each anchor gets its own copy of the shared template, reset to unit scale
					// and zero offset so it sits exactly on the anchor, hidden with it until
					// showJpIconAnim.
					GameObject anim = (GameObject)GameObject.Instantiate (_obj_jp_anim);
					anim.transform.parent = node.transform;

					anim.transform.localScale = Vector3.one;
					anim.transform.localPosition = Vector3.zero;

					_ps_jpAnimList.Add (anim.transform.GetComponent<PackedSprite> ());
				}
			}
		}
	}


	public virtual void showPrize_frame (int[] lind_id)
	{
		if (lind_id == null)
			return;

		// Each entry is a cell index 0..8 into _prize_buffer; any other value throws.
		for (int i = 0; i < lind_id.Length; i++) {
			_prize_buffer [lind_id [i]].SetActive (true);
		}
	}

	public virtual void hiddenAllPrize_frame ()
	{
		for (int i = 0; i < _prize_buffer.Length; i++) {
			_prize_buffer [i].SetActive (false);
		}
	}

	/// <summary>
	/// 顯示 coin (huge ,mega ,super)
	/// </summary>
	public virtual void showCoin (int coinType, float coinTime = 0)
	{
		if (GameConfig.DEBUG)
			Debug.Log ("showCoin : " + coinType + " (coinType)");

		if (coinType == -1)
			return;

		if (_effect_coin_org == null)
			return;

		_coin_type = coinType;
		bool changeCoin = false;

		// 產生此次將要使用的 effect coin
		_effect_coin = (GameObject)GameObject.Instantiate (_effect_coin_org);
		// The clone is parented to this object and placed at the fixed local offset (0, 73.33,
		// -200).
		_effect_coin.transform.parent = this.gameObject.transform;
		_effect_coin.transform.localPosition = new Vector3 (0, _effect_coin_posY, _effect_coin_posZ);
		_effect_coin.transform.localEulerAngles = Vector3.zero;
		_effect_coin.transform.localScale = Vector3.one;

		// effect coin 內可使用的特效
		_effect_firework = _effect_coin.transform.Find ("Particle_Firework").gameObject;
		_effect_diamond = _effect_coin.transform.Find ("Particle_Diamond").gameObject;
		_effect_coin_gold = _effect_coin.transform.Find ("Particle_CoinGold").gameObject;
		_effect_coin_silver = _effect_coin.transform.Find ("Particle_CoinSilver").gameObject;
		_effect_coin_copper = _effect_coin.transform.Find ("Particle_CoinCopper").gameObject;

		if (GMethod.CheckChildInParent ("Particle_Special", _effect_coin.transform)) {
			//Particle_Special底下可能會有很多個SPECIAL_icon，可以用此方法去擷取其屬性做切換
			var structIcon = _effect_coin.transform.Find ("Particle_Special").gameObject;
			int iconNumber = structIcon.transform.childCount;
			if (iconNumber > 0) {
				// The inner break ends only the scan of one component's list, so if several
				// SpecialParticle components match, the last one wins and its ParticleName child
				// becomes the special effect.
				foreach (SpecialParticle sp in structIcon.GetComponents<SpecialParticle> ()) {
					if (sp.PlaceOtherCoinType != null) {
						for (int i = 0; i < sp.PlaceOtherCoinType.Length; i++) {
							//如果SpecialParticle屬性裡有與coinType相符合的，則修改為其使用的特效，並作為當次apply everywhere無腳本功能的補救。
							if (sp.PlaceOtherCoinType [i] == _coin_type) {
								_scSpecialParticle = sp;
								_scSpecialParticle.SetLight ();
								_effect_special = structIcon.transform.Find (sp.ParticleName).gameObject;
								changeCoin = true;
								break;
							}
						}
					}
				}
			}
		}
		// 全部特效先隱藏
		_effect_firework.SetActive (false);
		_effect_diamond.SetActive (false);
		_effect_coin_gold.SetActive (false);
		_effect_coin_silver.SetActive (false);
		_effect_coin_copper.SetActive (false);
		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;

		// 例如\比對使用再開啟
		if (_coin_type == 0) {
			_effect_coin_copper.SetActive (true);
			_effect_coin_now_1 = _effect_coin_copper;
		} else if (_coin_type == 1) {
			_effect_coin_silver.SetActive (true);
			_effect_coin_now_1 = _effect_coin_silver;
		}
        else if (_coin_type == 2)
        {
            _effect_coin_gold.SetActive(true);
			_effect_firework.SetActive (true);
			_effect_coin_now_1 = _effect_coin_gold;
			_effect_coin_now_2 = _effect_firework;
		} 
		else
            if (_coin_type == 3)
        {
			// changeCoin keeps a special effect left over from an earlier call from being reused
			// when this call found no match.
			if (changeCoin == true && _effect_special != null) {
				_effect_special.SetActive (true);
				_effect_coin_now_1 = _effect_special;
			} else {
				_effect_diamond.SetActive (true);
				_effect_coin_now_1 = _effect_diamond;
			}
            _effect_firework.SetActive(true);
			_effect_coin_now_2 = _effect_firework;
		} else if (_coin_type == 4) {
			if (changeCoin == true && _effect_special != null) {
				_effect_special.SetActive (true);
				_effect_coin_now_1 = _effect_special;
			} else {
				_effect_diamond.SetActive (true);
				_effect_coin_now_1 = _effect_diamond;
			}
		}

		// With coinTime 0 the effect keeps playing until something else calls hideCoin or
		// destroyCoin.
		if (coinTime > 0) {
			StartCoroutine (IEnumeratorCoin (coinTime));
		}
	}

	/// <summary>
	/// 隱藏 coin (huge ,mega ,super)
	/// </summary>
	public virtual void hideCoin ()
	{
		if (_effect_coin == null)
			return;

		if (_effect_coin_now_1 == null)
			return;

		// Turning looping off instead of deactivating lets particles already emitted play out;
		// IEnumeratorCoin waits three more seconds before destroying the clone.
		ParticleSystem[] particlesMain = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem> ();
		for (int i = 0; i < particlesMain.Length; i++) {
			ParticleSystem.MainModule mm = particlesMain [i].main;
			mm.loop=false;
		}
		if (_effect_coin_now_2 != null)
		{
			ParticleSystem[] particlesSub = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem> ();
			for (int i = 0; i < particlesSub.Length; i++) {
				ParticleSystem.MainModule mm = particlesSub [i].main;
				mm.loop=false;
			}
		}

		_coin_type = -1;
	}

	/// <summary>
	/// 銷毀 huge ,mega ,super 全部特效
	/// </summary>
	public virtual void destroyCoin ()
	{
		// Finds every copy showCoin made by its clone name, "other_game_big_win(Clone)".
		// Destroy is deferred, so counting children inside the loop stays valid.
		if (GMethod.CheckChildInParent ("other_game_big_win(Clone)", this.transform)) {
			for (int i = 0; i < this.transform.childCount; i++) {
				GameObject newObj = this.transform.GetChild (i).gameObject;
				if (newObj.name == "other_game_big_win(Clone)") {
					GameObject.Destroy (newObj);
				}
			}
			_effect_coin = null;
		}

		if (_effect_firework != null)
		{
			_effect_firework.SetActive(false);
		}
	}

	protected IEnumerator IEnumeratorCoin (float coinTime)
	{
		// Example: coinTime 2 stops looping at 2 s and destroys the clone at 5 s; hideEffect's
		// StopAllCoroutines cancels whatever remains.
		yield return new WaitForSeconds (coinTime);
		hideCoin ();
		yield return new WaitForSeconds (3);
		destroyCoin ();
	}

	/// <summary>
	/// 顯示 overall
	/// </summary>
	/// <param name="overall_type">Overall type.</param>
	/// obj: 繪畫imageBg的dtbl預置物
	public virtual void showOverall (int overall_type, GameObject obj)
	{
		if (GameConfig.DEBUG)
			Debug.Log ("showOvarall : " + overall_type + " (Type)");

		// Valid types are 1 to 13; anything else shows nothing.
		if (overall_type < 1 || overall_type >= 14)
			return;

		if (_obj_overall_org == null)
			return;

		// 特殊檢查
		bool normal = true;
		// For the four slot IDs tested below, tiers 7 to 13 keep the background image hidden.
		int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID ();
		int slodId = cs_xml_data.getInstance.getSlotID (betId);
		if (slodId == 33 || slodId == 118) {
			normal = false;
		}
		if (slodId == 85 || slodId == 87) {
			normal = false;
		}

		// 產生
		_obj_overall = (GameObject)GameObject.Instantiate (_obj_overall_org);
		// The seat id in the name tells apart the banners of different seats under the same
		// parent.
		_obj_overall.transform.name = "overall_obj_" + _seat_id;
		_obj_overall.transform.parent = this.gameObject.transform;
		if (GameConfig.DEBUG)
			Debug.Log (_obj_overall.transform.parent);
		_obj_overall.transform.localPosition = new Vector3 (0, 0, -200);
		_obj_overall.transform.localEulerAngles = Vector3.zero;
		_obj_overall.transform.localScale = Vector3.one;
		_obj_img = _obj_overall.transform.Find ("scale/sprite_image").gameObject;
		_obj_imgBg = _obj_overall.transform.Find ("scale/sprite_imageBg").gameObject;
		_obj_imgBg.SetActive (false);

		GameObject node;

		GameObject gObj;

		// Type 1 clones obj's "normal_fruit" child without choosing an animation; types 2 to 13
		// clone its "normal" child and play animation overall_type - 2, e.g. type 9 plays 7 and
		// also shows the background when normal is true.
		if (overall_type == 1) {

			gObj = obj.transform.Find ("normal_fruit").gameObject;

			node = (GameObject)GameObject.Instantiate (gObj);

		} else {

			gObj = obj.transform.Find ("normal").gameObject;
			
			node = (GameObject)GameObject.Instantiate (gObj);

			PackedSprite node_ps = node.GetComponent<PackedSprite> ();

			switch (overall_type) {
			case 2:
				node_ps.PlayAnim (0, 0);
				break;
			case 3:
				node_ps.PlayAnim (0, 1);
				break;
			case 4:
				node_ps.PlayAnim (0, 2);
				break;
			case 5:
				node_ps.PlayAnim (0, 3);
				break;
			case 6:
				node_ps.PlayAnim (0, 4);
				break;
			case 7:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 5);
				break;
			case 8:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 6);
				break;
			case 9:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 7);
				break;
			case 10:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 8);
				break;
			case 11:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 9);
				break;
			case 12:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 10);
				break;
			case 13:
				if (normal)
					_obj_imgBg.SetActive (true);
				node_ps.PlayAnim (0, 11);
				break;

			default:
					
				break;
			}
		}
		node.transform.parent = _obj_img.transform;
		// Starting at one tenth of full size lets the tween below grow the banner into view.
		node.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		node.transform.localPosition = Vector3.zero;

		// hotween 彈一下
		Sequence sequence = new Sequence (new SequenceParms ());
		sequence.Append (HOTween.To (node.gameObject.transform, 0.25f, new TweenParms ().Prop ("localScale", new Vector3 (1.2f, 1.2f, 1.2f)).Ease (EaseType.EaseOutCubic)));
		sequence.Append (HOTween.To (node.gameObject.transform, 0.1f, new TweenParms ().Prop ("localScale", new Vector3 (0.89f, 0.89f, 0.89f)).Ease (EaseType.EaseOutBack)));
		sequence.Play ();
	}

	/// <summary>
	/// 隱藏 overall
	/// </summary>
	public virtual void hideOverall ()
	{
		if (_obj_overall == null)
			return;
	
		// Destroys only the banner that _obj_overall currently refers to.
		GameObject.Destroy (_obj_overall);
		_obj_overall = null;
	}

	public virtual void hideEffect ()
	{
		// Stopping the coroutine first keeps a pending IEnumeratorCoin from running destroyCoin
		// later on an effect created after this teardown.
		StopAllCoroutines ();
		hideOverall ();
		hideCoin ();
		destroyCoin ();
	}

	public virtual void showJpIconAnim ()
	{
		if (_obj_jp_anim == null) {
			return;
		}

		for (int i = 0; i < _obj_jpAnchorList.Count; i++) {
			GameObject node = _obj_jpAnchorList [i];
			node.SetActive (true);
			PackedSprite ps = _ps_jpAnimList [i];
			ps.PlayAnim (0);
			// Every sprite calls back into hideJpIconAnim, which hides all anchors, so the first
			// animation to finish ends them all.
			ps.SetAnimCompleteDelegate (hideJpIconAnim);
		}
	}

	/// <summary>
	/// The sprite argument is ignored; the default lets the method also be called directly.
	/// </summary>
	public virtual void hideJpIconAnim (SpriteBase sp = null)
	{
		if (_obj_jp_anim == null) {
			return;
		}
		for (int i = 0; i < _obj_jpAnchorList.Count; i++) {
			GameObject node = _obj_jpAnchorList [i];
			node.SetActive (false);
			PackedSprite ps = _ps_jpAnimList [i];
			ps.StopAnim ();
		}
	}
		

	/// <summary>
	/// 顯示 icon anim
	/// </summary>
	/// <param name="index">Index.</param>
	public virtual void showIconAnim (int index, GameObject obj)
	{
	}

	public virtual void showSpecialFrame (int[] lind_id)
	{
	}

	public virtual void hiddenAllSpecailFrame ()
	{
	}

	public virtual void showExtraFrame (int id)
	{
	}

	public virtual void hiddenAllExtraFrame ()
	{
	}

	public virtual void registerPrizeLayer (cs_slots_result_data slots_result_data, int seatId)
	{
	}

	protected virtual GameObject creatPrizeLayer (int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null)
	{
		return new GameObject ();
	}

	private GameObject[] creatReelPrizeLayer (int[] plate_list)
	{
		// Any previous container is destroyed first, so only one "ReelPrizeLayer" exists at a
		// time.
		int leng = plate_list.Length;
		GameObject[] goArr = new GameObject[leng];

		if (_reel_prize_main != null)
			GameObject.Destroy (_reel_prize_main);

		_reel_prize_main = new GameObject ();
		_reel_prize_main.name = "ReelPrizeLayer";
		_reel_prize_main.transform.parent = this.gameObject.transform;
		_reel_prize_main.transform.localScale = new Vector3 (1, 1, 1);
		_reel_prize_main.transform.localPosition = new Vector3 (0, 0, -20);

		for (int i = 0; i < leng; i++) {
			GameObject instance;
			int[] iconOrder = _sprcial_icon_order;
			// For each plate the icon order is scanned; a non-matching j writes null, and the
			// first match clones frame 7 + j, places it at that plate's position hidden and
			// breaks. Example: order {8, 9} and plate 9 give j = 1 and frame 8.
			for (int j = 0; j < iconOrder.Length; j++) {
				if (plate_list [i] == iconOrder [j]) {
					instance = (GameObject)GameObject.Instantiate (_prize_buffer [(7 + j)]);
					_final_prize_index = i;					
				} else {
					instance = null;
				}	
				goArr [i] = instance;

				if (instance != null) {
					instance.transform.parent = _reel_prize_main.transform;
					instance.transform.localScale = new Vector3 (1, 1, 1);
					instance.transform.localPosition = _prize_position [i];
					instance.SetActive (false);
					break;
				}
			}
		}

		return goArr;
	}

	public void setPrizeLayer (int index, PrizeInfo[] prize_buf)
	{
		// Each PrizeInfo names a frame template (prize_index) and a cell position (pos_index); the
		// copies start active but sit inside a hidden layer until showPrize(index).
		GameObject layer = new GameObject ();
		layer.transform.parent = this.gameObject.transform;
		layer.transform.localScale = new Vector3 (1, 1, 1);
		layer.transform.localPosition = new Vector3 (0, 0, -20);

		for (int i = 0; i < prize_buf.Length; i++) {

			GameObject instance = (GameObject)GameObject.Instantiate (_prize_buffer [prize_buf [i].prize_index]);
			instance.transform.parent = layer.transform;
			instance.transform.localScale = new Vector3 (1, 1, 1);
			instance.transform.localPosition = _prize_position [prize_buf [i].pos_index];
			instance.SetActive (true);
		}
		layer.SetActive (false);

		_prize_layer [index] = layer;
	}

	public void clearPrizeLayer ()
	{
		if (isPrizeLayer ()) {
			for (int i = 0; i < _prize_layer.Length; i++) {
				GameObject.Destroy (_prize_layer [i]);
			}
			// Nulling makes isPrizeLayer false, so a second call destroys nothing twice; the coin
			// effect is always destroyed as well.
			_prize_layer = null;
		}
		destroyCoin ();
	}

	public void clearReelPrizeLayer ()
	{
		// Slots are hidden and their animations stopped before destruction.
		hideAllReelPrize ();
		if (_reel_prize_list != null) {
			for (int i = 0; i < _reel_prize_list.Length; i++) {
				GameObject.Destroy (_reel_prize_list [i]);
			}
		}
		if (_reel_prize_main != null)
			GameObject.Destroy (_reel_prize_main);
	}

	public virtual void showPrize (int index, int vipAnim = 0)
	{
		_prize_layer [index].SetActive (true);
		for (int i = 0; i < _prize_layer[index].transform.childCount; i++) {
			GameObject node = _prize_layer[index].transform.GetChild(i).gameObject;
			// Every child must carry a PackedSprite; animation 0 starts on each.
			PackedSprite node_packed = node.GetComponent("PackedSprite") as PackedSprite;
			node_packed.PlayAnim (0);

			// Reads the single character at position 5 of the clone's name, the digit after the
			// five-letter prefix, e.g. "frame3(Clone)" gives 3; only cells 0..9 parse this way.
			int nn = int.Parse(node.name.Substring("prize".Length, 1)); 
			if (vipAnim != 0) {
				cs_changeshow_data_xml xmlData = cs_xml_data.getInstance.getVipChangeShowData ("xml_id", vipAnim);
				// For VIP show type 2 the cell whose digit equals num - 1 is hidden and skipped,
				// e.g. num 5 hides cell 4.
				if (xmlData != null && xmlData.getShowType == 2) {
					int num = cs_xml_data.getInstance.getVipShowType2True (vipAnim);
					if (nn == num - 1) {
						node.SetActive (false);
						continue;
					}
				}
			}
			if (node.transform.Find ("ani") != null) {
				GameObject ani = node.transform.Find ("ani").gameObject;
				// The "prize{nn}_ani" clip is stopped and rewound to 0 so every show replays it
				// from the start.
				ani.GetComponent<Animation> ().Stop ();
				ani.GetComponent<Animation> () ["prize" + nn + "_ani"].time = 0.0f;
				ani.GetComponent<Animation> ().Play ("prize" + nn + "_ani");
			}
		}
	}

	public void showReelPrizeLayer (int index)
	{
		// Only the upper bound is checked; a negative index throws, as does a null list.
		if (index >= _reel_prize_list.Length)
			return;

		if (_reel_prize_list [index] != null) {
			_reel_prize_list [index].SetActive (true);
			PackedSprite ps = _reel_prize_list [index].GetComponent<PackedSprite> ();
			ps.PlayAnim (0);
		}
	}

	public void stopReelPrizeLayer (int index)
	{
		if (index >= _reel_prize_list.Length)
			return;

		if (_reel_prize_list [index] != null) {
			PackedSprite ps = _reel_prize_list [index].GetComponent<PackedSprite> ();
			ps.StopAnim ();
			_reel_prize_list [index].SetActive (false);
		}
	}

	public  void showAllReelPrize ()
	{
		for (int i = 0; i < _reel_prize_list.Length; i++) {
			if (_reel_prize_list [i] != null) {
				_reel_prize_list [i].SetActive (true);
				_reel_prize_list [i].GetComponent<PackedSprite> ().PlayAnim (0);
			}
		}
	}

	public void changeAllReelPrize ()
	{
		for (int i = 0; i < _reel_prize_list.Length; i++) {
			if (_reel_prize_list [i] != null) {
				// Switches to animation 1 without changing which slots are active.
				_reel_prize_list [i].GetComponent<PackedSprite> ().PlayAnim (1);
			}
		}
	}

	public void hideAllReelPrize ()
	{
		if (_reel_prize_list == null)
			return;

		for (int i = 0; i < _reel_prize_list.Length; i++) {
			if (_reel_prize_list [i] != null) {
				_reel_prize_list [i].GetComponent<PackedSprite> ().StopAnim ();
				_reel_prize_list [i].SetActive (false);
			}
		}
	}

	public int getFinalplateIndex ()
	{
		return _final_prize_index;
	}

	public void resetFinalplateIndex ()
	{
		_final_prize_index = 0;
	}

	public virtual bool isAllReelPrize ()
	{
		// True while both the list and its container are set.
		if (_reel_prize_list != null && _reel_prize_main != null)
			return true;

		return false;
	}

	public void hidePrize (int index)
	{
		// Hides the layer but keeps it for a later showPrize; clearPrizeLayer destroys it.
		_prize_layer [index].SetActive (false);
	}

	public bool isPrizeLayer ()
	{
		if (_prize_layer != null)
			return true;

		return false;
	}

	public virtual void showPrize (int lindId, GameObject plateIcon)
	{
		
	}

	public virtual void hiddenPrize (int lindId)
	{
		
	}
}
