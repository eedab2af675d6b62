/*
 * Animates one cell of a slot-machine reel. Each plate tweens its own sprite down the reel, snaps
 * back to the top and swaps its symbol on each pass, then lands on a result symbol handed in
 * through inherited fields. A spin is one HOTween sequence built in Spin. Its zero-length snap
 * tweens fire changePlate, changePlateWithSpecialIcon or changeFirstEndPlate, and the sequence
 * ends with spinFinish, which clears the one-spin VIP state and tells the parent manager the reel
 * stopped. Positions come from the manager's FINAL_Y and READY_Y, read in Start and resetPosition.
 * Three subclasses replace symbol choice, timing and stop handling, and the beergirl one draws
 * from per-column counters kept on the manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_plate : Plate
{
	/// <summary>
	/// Raised from the Bounce callback with the plate's ID, midway through the landing dip at the
	/// end of a base Spin.
	/// </summary>
	public delegate void DelegateBounce(int plateIndex);
	public DelegateBounce OnBounce;
	/// <summary>
	/// Symbol codes compared one-based: changeFirstEndPlate tests _final_plate_first + 1 against
	/// the first of these.
	/// </summary>
	protected const int SLOTS_SYMBOL_CHANGE_1 = 110;
	protected const int SLOTS_SYMBOL_CHANGE_2 = 111;
	protected const int SLOTS_SYMBOL_CHANGE_3 = 112;

	/// <summary>
	/// Pass count of the current spin, copied from CYCLE_NORMAL or CYCLE_FASTSPIN at the start of
	/// Spin; each pass is one fall, one snap back up and one symbol swap.
	/// </summary>
	protected int CYCLE = 0;
	protected int CYCLE_NORMAL = 2;
	protected int CYCLE_FASTSPIN = 2;

	/// <summary>
	/// Seconds per unit of distance for normal spins. Tween durations are distance times this, so
	/// the speed stays the same whatever the reel height. Example: with _oTof of 1000 a fall lasts
	/// 0.45 s, or 0.35 s at the default fast value.
	/// </summary>
	protected const float TIMER = 0.00045f;
	protected float ath = 0.00035f;	//ath == addToHigh

	public GameObject _slot_manager;
	protected cs_slot_manager _cs_slot_manager;

	/// <summary>
	/// Rest, final (bottom of a fall) and ready (top after the snap) share the same x; only y comes
	/// from the manager.
	/// </summary>
	protected Vector3 _original_position;
	protected Vector3 _final_position;
	protected Vector3 _ready_position;
	protected float _oTof;//origng to final的距離
	protected float _rToo;//ready to originl的距離	
	
	public bool hideicon = false;	

	protected PackedSprite _cs_PackedSprite;
	protected IconSprite _cs_IconSprite;

	public bool fake_data = false;	//for low 10 fake machine data
	public bool stock_icon = false;	//for low 10 ,turn off effect
	public int _now_plate	=	1;	
	#region for symbol pooling trick stuffs
	/// <summary>
	/// When non-null, filler symbols are drawn from this list instead of the machine's symbolList.
	/// Entries are one-based like symbolList, since one is subtracted on use.
	/// </summary>
	protected List<int> _symbolPool;
	#endregion

	#region Offside
	/// <summary>
	/// Registers each child named Effect0 to Effect29 that has an Animator, keyed by the number in
	/// its name, so spinFinish can play the effect matching the landed symbol index. Duplicate keys
	/// are skipped by the ContainsKey check.
	/// </summary>
	private void Awake()
	{
		_cs_PackedSprite = gameObject.GetComponent<PackedSprite>();
		_cs_IconSprite = gameObject.GetComponent<IconSprite>();
		BindShowTypeText("Normal");

		for (int i = 0 ; i < 30 ; i++)
		{
			Transform child = transform.Find(string.Format("Effect{0}", i));
			if (child != null)
			{
				Animator childEffect = child.GetComponent<Animator>();
				if (childEffect != null && !_stopEffects.ContainsKey(i))
				{
					_stopEffects.Add(i, childEffect);
				}
			}
		}
	}

	void Start()
	{

		// The plate must sit directly under the GameObject carrying the manager, because all three
		// positions below depend on the manager's Y values.
		_slot_manager = gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager> ();
		
        _original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0f);
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0f);
		// Both distances feed Spin's tween durations.
		_oTof = Vector3.Distance (_original_position, _final_position);
		_rToo = Vector3.Distance (_ready_position, _original_position);

		if(_cs_slot_manager != null)
		{
			// Reports the plate's starting symbol (_now_plate, initially 1) to the manager once.
			_cs_slot_manager.onPlateFinishEvent(ID,_now_plate,_cs_IconSprite,ShowTypeInfo,this);
		}
	}
	void OnDisable()
	{
		// Hides the renderer of the stop effect keyed by the last result symbol, if one was
		// registered.
		if (_stopEffects.ContainsKey(_final_plate))
		{
			_stopEffects[_final_plate].GetComponent<Renderer>().enabled = false;
		}
	}
	#endregion

	/// <summary>
	/// Adds to the normal pass count rather than replacing it, so repeated calls accumulate until
	/// setNormalCycle sets it outright.
	/// </summary>
	public override void addCycleNum (int num)
	{
		this.CYCLE_NORMAL += num;
	}
	public int getNormalCycle()
	{
		return CYCLE_NORMAL;
	}
	public void setNormalCycle(int num)
	{
		CYCLE_NORMAL = num;
	}
	/// <summary>
	/// Sets the per-distance timing factor, which is used only when Spin runs in fast mode.
	/// </summary>
	public void setTimerFast(float timer)
	{
		ath = timer;
	}
	public void setFastCycle(int num)
	{
		CYCLE_FASTSPIN = num;
	}

	#region Spin()
	/// <summary>
	/// Builds and plays one sequence per spin. Each pass falls to _final_position, snaps instantly
	/// to _ready_position (the zero-length tween whose completion swaps the symbol), then slides
	/// back to _original_position. Only the last pass's snap calls changeFirstEndPlate, so the
	/// result appears just before the final slide. With CYCLE 2, pass 0 shows a filler and pass 1
	/// shows the result. With CYCLE 0 no pass runs and the symbol is left unchanged.
	/// </summary>
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
		float _correct_ath	=	isFastSpin ? ath :	TIMER;
		Holoville.HOTween.Sequence _seq	=	new Holoville.HOTween.Sequence (new SequenceParms ());
		
		Transform trans = gameObject.transform;
		
		for(int i = 0; i < CYCLE; i++)
		{
			_seq.Append(HOTween.To(trans, _oTof * _correct_ath, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));
			if( i == CYCLE - 1 )
			{
				_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}
            else
            {
				if( specialIcon )
				{
	                _seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));
				}
				else
				{
	                _seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
				}
            }
			_seq.Append(HOTween.To(trans, _rToo * _correct_ath, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		}
		// Landing dip: the plate drops 60 units below rest over 0.1 s, OnBounce fires at the
		// bottom, then it rises back over 0.1 s before spinFinish.
		_seq.Append(HOTween.To(trans, 0.1f, new TweenParms().Prop("localPosition", new Vector3(trans.localPosition.x, _original_position.y - 60, 0f)).Ease(EaseType.Linear)));
		_seq.AppendCallback(Bounce);
		_seq.Append(HOTween.To(trans, 0.1f, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		_seq.AppendCallback(spinFinish);
		_seq.Play();
	}
	#endregion

	/// <summary>
	/// Picks a filler symbol for a non-final pass. symbolList holds one-based codes, so a drawn
	/// value of 3 becomes frame 2. Random.Range with ints excludes its upper bound, so every index
	/// of the list or pool can be drawn. A pool must hold at least one entry.
	/// </summary>
	protected virtual void changePlate()
	{
		int _symbol = 0;
		if (_symbolPool == null) {
			int _symbolListLength = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
			int _symbolIdx = Random.Range (0, _symbolListLength);
			_symbol = cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_symbolIdx] - 1;
		} else {
			_symbol = _symbolPool[Random.Range(0,_symbolPool.Count)]-1;
		}

		if (_cs_PackedSprite != null)
		{
			_cs_PackedSprite.SetFrame("slot", _symbol);
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}
		// Fillers always clear the show type and are reported to the manager as a changed plate.
		SetShowTypeInt(0);
		if(_cs_slot_manager != null)
		{
			_cs_slot_manager.onChangePlate (ID,_cs_IconSprite,this);
		}
	}
	/// <summary>
	/// Draws a frame directly from 0 to symbol_type_num inclusive (the +1 offsets the exclusive
	/// upper bound), with no one-based adjustment. Unlike changePlate, it leaves the show type
	/// alone and does not notify the manager.
	/// </summary>
	protected void changePlateWithSpecialIcon()
	{
		//Stupid but simplest way to get Special Icon
		int _symbolListLength = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num+1;
		int _symbolIdx = Random.Range (0, _symbolListLength);
		int _symbol = _symbolIdx;
		if (_cs_PackedSprite != null)
		{
			_cs_PackedSprite.SetFrame("slot", _symbol);
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}
	}
	
	/// <summary>
	/// Called at the snap of the last pass. A first-stop value of -1 means none was set, so the
	/// regular result is shown. Otherwise that symbol is shown instead, and changeFinalEndPlate is
	/// not called in this spin.
	/// </summary>
	public virtual void changeFirstEndPlate()
	{
		if (_final_plate_first == -1)
		{
			//mean it is spin normal,  
			changeFinalEndPlate();
			return;
		}

		// In Danger mode a first-stop value of 109 (109 + 1 equals SLOTS_SYMBOL_CHANGE_1) is
		// replaced by symbol_type_num before display.
		if (_vipMode == (int)eSlot_VIP_Mode.Danger) //it should be 2
		{
			//symbol 110 is for danger, if EditorSetting/customSetting/dangerSetting/first icon of stop was setting it , we will change it to limit (base_symbol zone)
			if (_final_plate_first + 1 == SLOTS_SYMBOL_CHANGE_1)
			{
				//symbol number is from 0 to n , so we minus one.
				_final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
			}
		}

		if (_cs_PackedSprite != null)
		{
			_cs_PackedSprite.SetFrame("slot", _final_plate_first);
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_final_plate_first);
		}

		// Only _now_plate is updated here; unlike changeFinalEndPlate, the manager is not
		// notified.
		_now_plate	=	_final_plate_first;
	}
	
	/// <summary>
	/// Shows the spin result. A _final_plate of -1 means no result was set, so a random zero-based
	/// frame below symbol_type_num (or a pool entry minus one) is shown with show type 0. Otherwise
	/// the given index is shown with the stored ShowTypeInfo and the matching material.
	/// </summary>
	public override void changeFinalEndPlate()
	{
		int _symbol;
		if (_final_plate == -1)
		{
			//symbol pooling logic
			if( _symbolPool==null ) {
				_symbol = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
			} else {
				_symbol = _symbolPool[Random.Range(0,_symbolPool.Count)]-1;
			}
			SetShowTypeInt(0,true);
		}
		else
		{
			//this will cause insert frame first
			//we can insert spin result by don't set _symbol
			_symbol = _final_plate;

            SetShowTypeInt(ShowTypeInfo,true);
			SetShowTypeMaterial(_final_plate);
		}
		if (_cs_PackedSprite != null)
		{
			_cs_PackedSprite.SetFrame("slot", _symbol);
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}

		// The shown frame is recorded and passed to the manager with the show type, after the
		// sprites are updated.
		_now_plate	=	_symbol;
		
		if(_cs_slot_manager != null)
		{
			_cs_slot_manager.onCompletedPlate(ID,_symbol,_cs_IconSprite,ShowTypeInfo,this);
		}

	}

	protected void Bounce()
	{
		// OnBounce is a public delegate field that may have no subscribers, hence the null check.
		if (OnBounce != null) {
			OnBounce(ID);
		}
	}

	/// <summary>
	/// Runs once at the end of the sequence. The first-stop and VIP state are cleared here so they
	/// apply to at most one spin, and the position is set exactly to rest.
	/// </summary>
	protected virtual void spinFinish()
	{
		//in a spin, we will changeFirstEndPlate once at most, so reset mode after stop
		_vipMode = -1;
		_final_plate_first = -1;

		gameObject.transform.localPosition = _original_position;
		// Looks the manager up again from _slot_manager rather than using the cached field;
		// SlotStop receives this plate's ID.
		cs_slot_manager _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager> ();
		
		if (_cs_slot_manager != null)
		{
			_cs_slot_manager.SlotStop(ID);
			// When the machine config has earlyPlaySymbol set, the prize display is triggered for
			// each plate as it stops.
			if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
			{
				_cs_slot_manager.ForceShowPrize(this.gameObject);
			}
		}

		// Plays the Animator state named after the result index, e.g. state Effect7 on child
		// Effect7 for _final_plate 7. Nothing plays when _final_plate is -1 or has no registered
		// child.
		if(_stopEffects.ContainsKey(_final_plate))
		{
			_stopEffects[_final_plate].Play(string.Format("Effect{0}",_final_plate));
		}
	}

	/// <summary>
	/// Recomputes the same three positions and distances as Start from the current localPosition,
	/// so it must be called while the plate sits at rest. Called mid-spin, it would take a tweened
	/// position as the new rest point.
	/// </summary>
	public void resetPosition()
	{
		//this is for reset size,
		//we should recalculate plate postion by resized slotManager
		if (_cs_slot_manager == null)
		{
			return ;
		}

		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0f);
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0f);
		_oTof = Vector3.Distance (_original_position, _final_position);
		_rToo = Vector3.Distance (_ready_position, _original_position);
	}



	#region for symbol pooling
	/// <summary>
	/// The list is stored by reference, so later edits by the caller change what is drawn. Passing
	/// null returns to drawing from symbolList.
	/// </summary>
	public void SetRandomSymbolPool(List<int> symbols)
	{
		_symbolPool	=	symbols;
	}
	#endregion
}
// 應該跟cs_Plate 一起
//for LuckyXmas 1071101
public class cs_slot_plate_LuckyXmas : cs_slot_plate
{
	public bool iswild = false;	//for LuckyXmas
	/// <summary>
	/// Fillers skip the first two symbolList entries (the index is drawn from 2 up to Length - 1)
	/// and ignore any symbol pool. Show type and manager are not touched.
	/// </summary>
	protected override void changePlate()
	{
		cs_player_self_data _csd = cs_player_self_data.getInstance;
		int bet_id = (int)_csd.table_Info.getBetID();
		int idx = cs_xml_data.getInstance.getSlotID(bet_id);

		int _symbolListLength = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		//LuckyXmas Idx for A starts at 2, uninsert symbol uses 2 and 3 there, so add 1 at A's range		
		int _symbolIdx = Random.Range (2, _symbolListLength);
		int _symbol = cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_symbolIdx] - 1;

		if (_cs_PackedSprite != null)
		{
			_cs_PackedSprite.SetFrame("slot", _symbol);
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}
	}

	/// <summary>
	/// Ignores isFastSpin: passes are always CYCLE_FASTSPIN + 2 and the timing factor is fixed at
	/// 0.0002, e.g. 0.2 s for a fall of 1000 units. A special-icon spin shows frame 0 on every
	/// filler pass.
	/// </summary>
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		//LuckyXmas add 2 base on fast spin mode
		CYCLE = CYCLE_FASTSPIN+2;
		float _correct_ath	=	0.0002f;
		Holoville.HOTween.Sequence _seq	=	new Holoville.HOTween.Sequence (new SequenceParms ());
		
		Transform trans = gameObject.transform;

		for(int i = 0; i < CYCLE; i++)
		{
			_seq.Append(HOTween.To(trans, _oTof * _correct_ath, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));
			if( i == CYCLE - 1 )
			{
				_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}
            else
            {
				if( specialIcon )
				{
					//LuckyXmas change wild 
					_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWild)));
				}
				else
				{
					_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
				}
            }
			_seq.Append(HOTween.To(trans, _rToo * _correct_ath, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		}

		// Same 60-unit landing dip as the base Spin, but with no Bounce callback, so OnBounce is
		// not raised by this class.
		_seq.Append(HOTween.To(trans, 0.1f, new TweenParms().Prop("localPosition", new Vector3(trans.localPosition.x, _original_position.y - 60, 0f)).Ease(EaseType.Linear)));
		_seq.Append(HOTween.To(trans, 0.1f, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		_seq.AppendCallback(spinFinish);
		_seq.Play();
	}

	/// <summary>
	/// Picks the landing frame in priority order: iswild forces frame 0, a missing result (-1)
	/// shows frame 5, otherwise the result index is used. Only the IconSprite changes; _now_plate
	/// and the manager are not updated.
	/// </summary>
	public override void changeFinalEndPlate()
	{
		int _symbol;
		if (iswild == true )
		{
			_symbol = 0;
		}
		else if(_final_plate == -1)
		{
			_symbol = 5;
		}
		else
		{
			_symbol = _final_plate;
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}
	}

	protected void changePlateWild()
	{
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(0);
		}
	}

	/// <summary>
	/// Same first-stop handling as the base, minus the _now_plate update.
	/// </summary>
	public override void changeFirstEndPlate()
	{
		if (_final_plate_first == -1)
		{
			changeFinalEndPlate();
			return;
		}
		
		if (_vipMode == (int)eSlot_VIP_Mode.Danger)
		{
			if (_final_plate_first + 1 == SLOTS_SYMBOL_CHANGE_1)
			{
				//symbol number is from 0 to n , so we minus one.
				_final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
			}
		}
		
		if (_cs_PackedSprite != null)
		{
			_cs_PackedSprite.SetFrame("slot", _final_plate_first);
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_final_plate_first);
		}
	}

	/// <summary>
	/// Uses the cs_slot_manager_luckyXmas component, which must be present on the parent, and
	/// reports the stop with -1 instead of the ID. No stop effect is played.
	/// </summary>
	protected override void spinFinish()
	{
		//in a spin, we will changeFirstEndPlate once at most, so reset mode after stop
		_vipMode = -1;
		_final_plate_first = -1;
		gameObject.transform.localPosition = _original_position;
		cs_slot_manager_luckyXmas _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager_luckyXmas> ();
		_cs_slot_manager.SlotStop (-1);//-1 means common plate
		if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_cs_slot_manager.ForceShowPrize(this.gameObject);
		}
	}

	/// <summary>
	/// Declared without override, so it hides the base method; both versions add to CYCLE_NORMAL.
	/// </summary>
	public void addCycleNum (int num)
	{
		this.CYCLE_NORMAL += num;
	}
}
// 應該跟cs_Plate 一起
//for angelheart 1051403
public class cs_slot_plate_angelheart : cs_slot_plate
{
	public bool iswild = false;	//for angelheart
	/// <summary>
	/// Replaces the base Start. It does the same position setup, but also fetches the sprite
	/// components and never calls onPlateFinishEvent. It starts every result and mode field at -1,
	/// so a spin before any result is set lands randomly.
	/// </summary>
	void Start()
	{
		_slot_manager = gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager> ();

		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0f);
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0f);
		_oTof = Vector3.Distance (_original_position, _final_position);
		_rToo = Vector3.Distance (_ready_position, _original_position);

		_cs_PackedSprite = gameObject.GetComponent<PackedSprite>();
		_cs_IconSprite = gameObject.GetComponent<IconSprite>();
		//start normal not -1
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
		_now_plate	=	-1;
	}
	
	/// <summary>
	/// Fillers draw symbolList indexes 2 to 14 (Random.Range(2, 15)), so symbolList needs at least
	/// 15 entries. Only the IconSprite changes.
	/// </summary>
	protected override void changePlate()
	{
		cs_player_self_data _csd = cs_player_self_data.getInstance;
		int bet_id = (int)_csd.table_Info.getBetID();
		int idx = cs_xml_data.getInstance.getSlotID(bet_id);
		
		int _symbolListLength = 2 + 13; //we want to skip some icons, so we use these steps error -5
		//angelheart Idx for A starts at 2,,so add 1 at A's range		
		int _symbolIdx = Random.Range (2, _symbolListLength);
		int _symbol = cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_symbolIdx] - 1;
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}
	}

	/// <summary>
	/// Always uses CYCLE_FASTSPIN passes and a fixed 0.00035 factor, whatever isFastSpin says;
	/// specialIcon still selects changePlateWithSpecialIcon. As in the LuckyXmas version, the dip
	/// has no Bounce callback.
	/// </summary>
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		//angelheart use fast only, too fast for A
		CYCLE = CYCLE_FASTSPIN;
		float _correct_ath	=	0.00035f;
		Holoville.HOTween.Sequence _seq	=	new Holoville.HOTween.Sequence (new SequenceParms ());
		
		Transform trans = gameObject.transform;
		
		for(int i = 0; i < CYCLE; i++)
		{
			_seq.Append(HOTween.To(trans, _oTof * _correct_ath, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));
			if( i == CYCLE - 1 )
			{
				_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}
            else
            {
				if( specialIcon )
				{
					_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));
				}
				else
				{
					_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
				}
            }
			_seq.Append(HOTween.To(trans, _rToo * _correct_ath, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		}
		
		_seq.Append(HOTween.To(trans, 0.1f, new TweenParms().Prop("localPosition", new Vector3(trans.localPosition.x, _original_position.y - 60, 0f)).Ease(EaseType.Linear)));
		_seq.Append(HOTween.To(trans, 0.1f, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		_seq.AppendCallback(spinFinish);
		_seq.Play();
	}

//angelheart always change icon, we need to know what are top,bottom...., put here instead of using onchagePlate()
	public override void changeFinalEndPlate()
	{
		int _symbol;
		// Without a result, a frame from 2 up to symbol_type_num - 4 is drawn; e.g.
		// symbol_type_num 12 gives Random.Range(2, 9), frames 2 to 8. _now_plate is updated but
		// the manager is not notified.
		if (_final_plate == -1)
		{
			_symbol = Random.Range(2, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num-3); //2 is base, problem ion slot_4
		}
		else
		{
			_symbol = _final_plate;
		}
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(_symbol);
		}

		_now_plate = _symbol;
	}
}

//for BeerGril 1071701
public class cs_slot_plate_beergirl : cs_slot_plate
{
	
	/// <summary>
	/// Stores the cs_slot_manager_beergirl component in the base-typed field, so GetIconRealIndex's
	/// per-column arrays come from it. Only the PackedSprite is fetched, and every PackedSprite
	/// call in this class assumes it exists.
	/// </summary>
	void Start()
	{
		_slot_manager = gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager_beergirl> ();
		
		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0f);
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0f);
		_oTof = Vector3.Distance (_original_position, _final_position);
		_rToo = Vector3.Distance (_ready_position, _original_position);
		
		_cs_PackedSprite = gameObject.GetComponent<PackedSprite>();
		//start normal not -1
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
	}
	
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
		float _correct_ath	=	isFastSpin ? ath :	TIMER;	
		
		// Plates named plate_20 to plate_24 set their first frame for columns 0 to 4 before
		// moving, through GetIconRealIndex with firstspin true. This also advances that column's
		// counters. Other plates start from their current frame.
		switch(gameObject.name)
		{
			case "plate_20":
				_cs_PackedSprite.SetFrame("slot",GetIconRealIndex(0,true));
				break;
			case "plate_21":
				_cs_PackedSprite.SetFrame("slot",GetIconRealIndex(1,true));
				break;
			case "plate_22":
				_cs_PackedSprite.SetFrame("slot", GetIconRealIndex(2,true));
				break;
			case "plate_23":
				_cs_PackedSprite.SetFrame("slot", GetIconRealIndex(3,true));
				break;
			case "plate_24":
				_cs_PackedSprite.SetFrame("slot", GetIconRealIndex(4,true));
				break;
		}
		Holoville.HOTween.Sequence _seq	=	new Holoville.HOTween.Sequence (new SequenceParms ());
		
		Transform trans = gameObject.transform;
		
		for(int i = 0; i < CYCLE; i++)
		{
			_seq.Append(HOTween.To(trans, _oTof * _correct_ath, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));
			if( i == CYCLE - 1 )
			{
				_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}
			else
			{
				if( specialIcon )
				{
					_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));
				}
				else
				{
					_seq.Append(HOTween.To(trans, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
				}
			}
			_seq.Append(HOTween.To(trans, _rToo * _correct_ath, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		}
		// This variant has no landing dip: the sequence ends at rest and goes straight to
		// spinFinish.
		_seq.AppendCallback(spinFinish);
		_seq.Play();
	}
	
	
	/// <summary>
	/// Maps the plate's x to a column: -450, -225, 0, 225 and 450 give columns 0 to 4. The cast
	/// truncates, so x must land on those values; any other x leaves frame 0. The tweens move only
	/// y, so the mapping holds mid-spin.
	/// </summary>
	protected override void changePlate()
	{
		cs_player_self_data _csd = cs_player_self_data.getInstance;
		int bet_id = (int)_csd.table_Info.getBetID();
		int idx = cs_xml_data.getInstance.getSlotID(bet_id);
		
		int _symbolListLength = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		int _symbolIdx = Random.Range (1, _symbolListLength);
		int _symbol = 0;
	
		switch((int)gameObject.transform.localPosition.x)
		{
			case -450:
				_symbol = GetIconRealIndex(0);
				break;
			case -225:
				_symbol = GetIconRealIndex(1);
				break;
			case 0:
				_symbol = GetIconRealIndex(2);
				break;
			case 225:
				_symbol = GetIconRealIndex(3);
				break;
			case 450:
				_symbol = GetIconRealIndex(4);
				break;
		}
		_cs_PackedSprite.SetFrame("slot", _symbol);
		
	}

	/// <summary>
	/// Same as the base first-stop handling, but only on the PackedSprite and without updating
	/// _now_plate.
	/// </summary>
	public override void changeFirstEndPlate()
	{
		if (_final_plate_first == -1)
		{
			changeFinalEndPlate();
			return;
		}
		
		if (_vipMode == (int)eSlot_VIP_Mode.Danger)
		{
			if (_final_plate_first + 1 == SLOTS_SYMBOL_CHANGE_1)
			{
				//symbol number is from 0 to n , so we minus one.
				_final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
			}
		}
		
		_cs_PackedSprite.SetFrame("slot", _final_plate_first);
		
	}

	/// <summary>
	/// Draws the next frame for a column from counters shared on the manager. Every call, for
	/// fillers and first frames alike, decrements previous_count[line], so call order across the
	/// column's plates matters.
	/// </summary>
	private int GetIconRealIndex(int line ,bool firstspin = false)
	{
		_cs_slot_manager.previous_count[line] --;
		int _symbol	=	0;
		int _symbolListLength = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		int _symbolIdx = UnityEngine.Random.Range (1, _symbolListLength);

		//前一個盤面沒有變大icon，此盤停的位子是大icon，所以可以確定狀態為【大icon---normal icon】 
		if( ( _cs_slot_manager.last_icon[line]!=0 && _cs_slot_manager.previous_icon[line]!=0 ) || 
		    ( _cs_slot_manager.last_icon[line]!=0 && _cs_slot_manager.previous_icon[line]==0 ) )
		{
			// Reached whenever last_icon[line] is non-zero, since the two tests differ only in
			// previous_icon. Values 1, 2 and 3 give frames 17, 18 and 19 and count down by one
			// each call: 3 yields 19, then 18, then 17. Any other value returns frame 0 without
			// change.
			switch( _cs_slot_manager.last_icon[line])
			{
				case 1: _symbol = 17;	_cs_slot_manager.last_icon[line] -- ; break;
				case 2: _symbol = 18;	_cs_slot_manager.last_icon[line] -- ; break;
				case 3: _symbol = 19;	_cs_slot_manager.last_icon[line] -- ; break;
			}
			return	_symbol;
		}
		
		// Frames 20, 19 and 18 are returned when previous_count equals previous_icon, is one below
		// it, or is two below it.
		if( _cs_slot_manager.previous_count[line] == _cs_slot_manager.previous_icon[line] )
		{
			_symbol = 20;
		}
		else if( _cs_slot_manager.previous_count[line] - _cs_slot_manager.previous_icon[line] == -1)
		{
			_symbol = 19;
		}
		else if( _cs_slot_manager.previous_count[line] - _cs_slot_manager.previous_icon[line] == -2)
		{
			_symbol = 18;
		}
		else if( _cs_slot_manager.ramdon_icon[line] != 0 )
		{
			// While ramdon_icon is set, the result is 16 plus its value and the value counts down:
			// 4 gives 20, then 19, 18 and 17, after which normal draws resume.
			_symbol = 16+ _cs_slot_manager.ramdon_icon[line];
			_cs_slot_manager.ramdon_icon[line] -- ;
		}
		else if( ( _cs_slot_manager.previous_count[line] > 7 ) && (_cs_slot_manager.previous_count[line] < 7 + line *4 ) && (firstspin==false))
		{
			if(_cs_slot_manager.ramdon_icon[line] == 0)
			{
				if(UnityEngine.Random.Range(1, 10 ) > 7 )
				{
				    _cs_slot_manager.ramdon_icon[line] = 4 ;
				}
				_symbol = cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_symbolIdx] - 1;	
			}
		
		}
		else
		{
			// Ordinary case: a random symbolList entry from index 1 up, converted to a zero-based
			// frame.
			_symbol = cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_symbolIdx] - 1;	
		}
		return _symbol;
	}
	
	public override void changeFinalEndPlate()
	{
		int _symbol = 0;
		
		if(_final_plate == -1)
		{
			// Without a result, a frame from 1 to symbol_type_num - 1 is drawn.
			_symbol = UnityEngine.Random.Range(1, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
		}
		else
		{
			_symbol = _final_plate;
		} 
		
		_cs_PackedSprite.SetFrame("slot", _symbol);
	}

	/// <summary>
	/// Reports the stop with -1 like the LuckyXmas plate and plays no stop effect. A plate flagged
	/// hideicon is reactivated here.
	/// </summary>
	protected override void spinFinish()
	{
		//in a spin, we will changeFirstEndPlate once at most, so reset mode after stop
		_vipMode = -1;
		_final_plate_first = -1;
		
		gameObject.transform.localPosition = _original_position;
		cs_slot_manager _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager> ();
		_cs_slot_manager.SlotStop(-1);
		if(hideicon == true)
		{
			gameObject.SetActive(true);
		}
		if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_cs_slot_manager.ForceShowPrize(this.gameObject);
		}
	}
}
