/*
 * Base component for slot VIP animations. Awake finds the main, sub, plate and symbol layer
 * children and hides them, initData maps the slot's fake symbol ids to plate-animation templates,
 * and registerVipShow reads each spin result. For a normal VIP packet it compares each cell's
 * first and final symbol, records in _replaceSymbol which template (if any) replaces that cell,
 * then clones plate animations and placeholder symbols into the plate and symbol layers.
 * Subclasses supply initShow, the main, plate and sub shows, and reset; showTrueSymbolAnim, the
 * hide methods and hideVipAnimLayer switch on, hide or destroy what registration built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public abstract class cs_vipShow_base : MonoBehaviour
{
	protected GameObject _mainShowLayer;

	protected GameObject _subShowLayer;

	protected GameObject _plateShowLayer;

	protected GameObject _symbolLayer;

	/// <summary>
	/// Local positions of the 15 symbol cells, indexed like the result's symbol arrays;
	/// createSymbolAnimObj and the show-type-2 branch of registerVipShow read it by cell index.
	/// </summary>
	public Vector3[] _animPos = new Vector3[15];

	protected List<GameObject> _trueSymbolList = new List<GameObject>();

	protected GameObject _plateAnimObj;

	/// <summary>
	/// initData fills this list and _symbolIndexList in step, so entry k of one pairs with entry k
	/// of the other: a template and its zero-based symbol id (fake id minus one).
	/// </summary>
	protected List<GameObject> _plateAnimList = new List<GameObject>();

	protected List<int> _symbolIndexList = new List<int>();

	protected int[] _replaceSymbol;

	protected cs_slots_result_data slot_result;

	protected int _slotId;

	/// <summary>
	/// Stays -1 until registerVipShow sees a changed symbol in a show-type-2 slot; nothing shown
	/// here resets these two fields, so their values carry over between spins.
	/// </summary>
	public int _specialIconID = -1;

	public int _specialIconIndex = -1;

	protected List<cs_changeshow_data_xml> changeShowData;

	/// <summary>
	/// Zero until a show-type-2 change with a symbol id of 100 or more sets it to that cell's
	/// _animPos; subclasses can place their main animation there.
	/// </summary>
	protected Vector3 _mainShowPos = Vector3.zero;

	protected bool _hideSymbolLayer = true;

	public int CurrentVIPAnimID
	{
		get;
		protected set;
	}

	public abstract void initShow();

	public abstract void playMainShow();

	public abstract void playPlateShow(bool isSpecialSymbol = false);

	public abstract void playSubShow_before(bool isFastspin = false);

	public abstract void playSubShow_after(bool isFastspin = false);

	public abstract void reset();

	/// <summary>
	/// Each of the five child paths must exist, because .gameObject is read without a null check.
	/// </summary>
	private void Awake()
	{
		this._mainShowLayer = this.transform.Find("MainShowLayer").gameObject;
		this._subShowLayer = this.transform.Find("SubShowLayer").gameObject;
		this._plateShowLayer = this.transform.Find("PlateShowLayer").gameObject;
		this._symbolLayer = this.transform.Find("SymbolLayer").gameObject;
		this._plateAnimObj = this.transform.Find("BaseGameObject/plateObject").gameObject;
		this._mainShowLayer.SetActive(false);
		this._subShowLayer.SetActive(false);
		this._plateShowLayer.SetActive(false);
		this._symbolLayer.SetActive(false);
	}

	public virtual void initData(int slotID)
	{
		this._slotId = slotID;
		// Only fake ids that have a matching anim_symbol_N child are kept, so both lists can be
		// shorter than the XML list; for example, finding fake id 5 adds that object and symbol
		// index 4.
		int[] _allFakeId = cs_xml_data.getInstance.getVipShowAllFake(this._slotId);
		foreach (int _fakeId in _allFakeId)
		{
			string _path = string.Format("BaseGameObject/plateObject/anim_symbol_{0}", _fakeId);
			if (this.transform.Find(_path) != null)
			{
				GameObject _plateObj = this.transform.Find(_path).gameObject;
				this._plateAnimList.Add(_plateObj);
				this._symbolIndexList.Add(_fakeId - 1);
			}
		}
		this.changeShowData = cs_xml_data.getInstance.getVipShowDataBySlot(slotID);
	}

	public string GetRegistedVipShowParam(int paramId)
	{
		// A zero animation id means no registered show, so every parameter is empty.
		if (this.CurrentVIPAnimID == 0)
		{
			return string.Empty;
		}
		cs_changeshow_data_xml _showData = this.changeShowData.Find((cs_changeshow_data_xml d) => d.getId == this.CurrentVIPAnimID);
		// paramId 1 to 5 selects getShowParam1 to getShowParam5 of the entry whose id equals
		// CurrentVIPAnimID; any other paramId, or no matching entry, gives an empty string.
		return (_showData != null) ? ((paramId != 1) ? ((paramId != 2) ? ((paramId != 3) ? ((paramId != 4) ? ((paramId != 5) ? string.Empty : _showData.getShowParam5) : _showData.getShowParam4) : _showData.getShowParam3) : _showData.getShowParam2) : _showData.getShowParam1) : string.Empty;
	}

	public int[] getReplaceSymbolAry()
	{
		return this._replaceSymbol;
	}

	public virtual void registerVipShow(cs_slots_result_data slots_result_data)
	{
		// The id is stored before the check, so a result without an animation still clears
		// slot_result and leaves CurrentVIPAnimID at zero or a negative id.
		this.CurrentVIPAnimID = slots_result_data.vipAnim;
		this.slot_result = null;
		if (slots_result_data.vipAnim <= 0)
		{
			return;
		}
		this.slot_result = slots_result_data;
		// Other packet types keep the previous _replaceSymbol array and build no plate or symbol
		// objects.
		if (slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
		{
			// The local copies let the show-type-2 substitution below rewrite only n_reels_first
			// and not the result. The first-symbol array must be at least as long as
			// source_symbol_types.
			int[] n_reels_first = new int[slots_result_data.source_symbol_types_first.Length];
			int[] n_reels_last = new int[slots_result_data.source_symbol_types.Length];
			this._replaceSymbol = new int[slots_result_data.source_symbol_types.Length];
			for (int idx = 0; idx < slots_result_data.source_symbol_types.Length; idx++)
			{
				n_reels_first[idx] = slots_result_data.source_symbol_types_first[idx];
				n_reels_last[idx] = slots_result_data.source_symbol_types[idx];
				int replaceSymbol = -1;
				// Subtracting one on both sides leaves a plain inequality, so only cells whose
				// symbol changed can get a replacement; unchanged cells stay -1.
				if (n_reels_first[idx] - 1 != n_reels_last[idx] - 1)
				{
					// In show type 2, a first symbol id below 100 (after subtracting one) is
					// recorded as the special icon id. A larger id records the cell instead and
					// swaps in a fake id from XML before matching.
					cs_changeshow_data_xml vipShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", this._slotId);
					if (vipShowData != null && vipShowData.getShowType == 2)
					{
						if (n_reels_first[idx] - 1 < 100)
						{
							this._specialIconID = n_reels_first[idx] - 1;
						}
						else
						{
							this._mainShowPos = this._animPos[idx];
							this._specialIconIndex = idx;
							n_reels_first[idx] = cs_xml_data.getInstance.getVipShowType2Fake(slots_result_data.vipAnim, false);
						}
					}
					// The scan never breaks, so if a symbol index appears twice, the last matching
					// list position wins; for example, a first symbol of 9 gives index 8 and
					// matches the entry holding 8.
					int countIndex = 0;
					foreach (int animIndex in this._symbolIndexList)
					{
						if (n_reels_first[idx] - 1 == animIndex)
						{
							replaceSymbol = countIndex;
						}
						countIndex++;
					}
				}
				this._replaceSymbol[idx] = replaceSymbol;
				if (GameConfig.DEBUG)
				{
					Debug.Log("_replace_symbol[i] = " + this._replaceSymbol[idx]);
				}
			}
			// Both builders must run after the array is complete and in this order, because
			// createGenericPrize attaches to the plate clones created first.
			this.createSymbolAnimObj();
			this.createGenericPrize();
		}
	}

	protected virtual void createSymbolAnimObj()
	{
		GameObject symbolPrizeObj = GameObject.Find("prize_object");
		int _reelIdx = 1;
		// _reelIdx is fixed at 1, so the template is always prize0 under the scene object named
		// prize_object, and every placeholder symbol is a copy of it.
		GameObject symbolPrizeOue = symbolPrizeObj.transform.Find("prize" + (_reelIdx - 1)).gameObject;
		for (int i = 0; i < this._replaceSymbol.Length; i++)
		{
			int replaceIndex = this._replaceSymbol[i];
			if (replaceIndex != -1)
			{
				// Clones are named symbolLoc_<cell index> so subclasses can find them; for
				// example, a replacement at cell 7 yields symbolLoc_7, placed at _animPos[7] and
				// kept inactive until a plate show turns it on.
				GameObject plateAnim = UnityEngine.Object.Instantiate<GameObject>(this._plateAnimList[replaceIndex]);
				if (plateAnim == null)
				{
					Debug.LogError("anim is Null");
					return;
				}
				plateAnim.name = "symbolLoc_" + i;
				plateAnim.transform.parent = this._plateShowLayer.transform;
				plateAnim.transform.localScale = new Vector3(1f, 1f, 1f);
				plateAnim.transform.localPosition = this._animPos[i];
				plateAnim.SetActive(false);
				GameObject trueSymbol = UnityEngine.Object.Instantiate<GameObject>(symbolPrizeOue);
				trueSymbol.transform.parent = this._symbolLayer.transform;
				trueSymbol.transform.localScale = new Vector3(1f, 1f, 1f);
				trueSymbol.transform.localPosition = this._animPos[i];
				// Unlike the plate clones, the placeholders are tracked in _trueSymbolList for
				// showTrueSymbolAnim.
				this._trueSymbolList.Add(trueSymbol);
			}
		}
	}

	protected void createGenericPrize()
	{
		GameObject prizeObj = null;
		// Every current plate-layer child, including any left from earlier registrations, gets its
		// own prize6 copy named prize at its origin.
		GameObject resGeneric = ResourcesBundleLoader.Load("_prefab/prize_generic") as GameObject;
		prizeObj = resGeneric.transform.Find("prize6").gameObject;
		if (prizeObj == null)
		{
			Debug.LogError("prizeObj is null");
		}
		for (int i = 0; i < this._plateShowLayer.transform.childCount; i++)
		{
			GameObject symbol_ref_gameobject = this._plateShowLayer.transform.GetChild(i).gameObject;
			GameObject targetPrize = UnityEngine.Object.Instantiate<GameObject>(prizeObj);
			targetPrize.transform.parent = symbol_ref_gameobject.transform;
			targetPrize.transform.localScale = Vector3.one;
			targetPrize.transform.localPosition = Vector3.zero;
			targetPrize.name = "prize";
		}
	}

	public virtual void showTrueSymbolAnim()
	{
		// With _hideSymbolLayer true, the plate animations are hidden as the placeholders appear,
		// swapping one layer for the other.
		if (this._hideSymbolLayer)
		{
			this._plateShowLayer.SetActive(false);
		}
		this._symbolLayer.SetActive(true);
		for (int i = 0; i < this._trueSymbolList.Count; i++)
		{
			GameObject _likeSelectGo = this._trueSymbolList[i];
			// Entries destroyed by hideVipAnimLayer compare equal to null under Unity's object
			// equality, so they are skipped.
			if (_likeSelectGo != null)
			{
				_likeSelectGo.SetActive(true);
				PackedSprite _likeSelectAnimPS = _likeSelectGo.GetComponent<PackedSprite>();
				_likeSelectAnimPS.PlayAnim(0);
			}
		}
	}

	public virtual void hideTrueSymbolLayer()
	{
		if (this._symbolLayer.activeSelf)
		{
			this._symbolLayer.SetActive(false);
		}
		if (this._plateShowLayer.activeSelf)
		{
			this._plateShowLayer.SetActive(false);
		}
		if (this._mainShowLayer.activeSelf)
		{
			this._mainShowLayer.SetActive(false);
		}
	}

	public void hideMainShowlLayer()
	{
		if (this._mainShowLayer.activeSelf)
		{
			this._mainShowLayer.SetActive(false);
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so childCount does not shrink during these
	/// loops and every child is visited by index.
	/// </summary>
	public void hideVipAnimLayer()
	{
		for (int i = 0; i < this._plateShowLayer.transform.childCount; i++)
		{
			GameObject childObj = this._plateShowLayer.transform.GetChild(i).gameObject;
			if (childObj != null)
			{
				UnityEngine.Object.Destroy(childObj);
			}
		}
		for (int j = 0; j < this._symbolLayer.transform.childCount; j++)
		{
			GameObject childObj2 = this._symbolLayer.transform.GetChild(j).gameObject;
			if (childObj2 != null)
			{
				UnityEngine.Object.Destroy(childObj2);
			}
		}
		if (this._mainShowLayer.activeSelf)
		{
			this._mainShowLayer.SetActive(false);
		}
		if (this._subShowLayer.activeSelf)
		{
			this._subShowLayer.SetActive(false);
		}
		if (this._plateShowLayer.activeSelf)
		{
			this._plateShowLayer.SetActive(false);
		}
		if (this._symbolLayer.activeSelf)
		{
			this._symbolLayer.SetActive(false);
		}
	}

	public virtual void TouchAction(cs_TouchBoxParam param)
	{
	}

	public virtual void TriggerAction(cs_TriggerBoxParam param)
	{
	}

	public virtual void onPlateShowByIndex(int index)
	{
	}
}
