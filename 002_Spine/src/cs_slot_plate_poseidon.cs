/*
 * Reel plate that spins CYCLE passes from the ready line down to the final line, then dips below
 * its resting spot and bounces back before spinFinish reports the stop. Frames change at each wrap
 * through OnStepComplete, with a special-icon variant. Plates with hideicon set go inactive once
 * their final frame is set and become active again at spinFinish.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_poseidon : cs_slot_plate {

	public int _col;
	/// <summary>
	/// Per-unit time for fast spins, so a 500-unit drop takes 0.1 s.
	/// </summary>
	protected const float TIMER_FAST  = 0.0002f;

	void Start() {	
		_slot_manager = this.gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		_original_position = this.gameObject.transform.localPosition;		
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, _original_position.z);		
		if (_col>0 && _col<4) {
			_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y + 65, _original_position.z);
		}				   
		else {
			_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, _original_position.z);
		}

		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
	}

	public override void Spin(bool isFastSpin, bool specialIcon=false) {
		CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
		float timerate = isFastSpin ? TIMER_FAST : TIMER;
		if(!hideicon)
		{
			this.gameObject.SetActive(true);
		}
		
		Sequence _sequence = new Sequence(new SequenceParms());
		
		Transform tempTransform = this.gameObject.transform;
		for (int i=0; i<CYCLE; i++) {
			_sequence.Append(HOTween.To(tempTransform, _oTof*timerate, new TweenParms().Prop("localPosition", _final_position).
			                            Ease(EaseType.Linear) ) );
			// The last pass sets the end plate. Earlier passes use changePlateWithSpecialIcon when
			// specialIcon is set, and changePlate otherwise.
			if (i == CYCLE -1) {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                           	Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}else if(specialIcon) {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                            Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));
			} else {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                            Ease(EaseType.Linear).OnStepComplete(changePlate)));
			}
			_sequence.Append(HOTween.To(tempTransform, _rToo*timerate, new TweenParms().Prop("localPosition", _original_position).
			                            Ease(EaseType.Linear)));
		}
		
		// Bounce: 0.1 s to 60 units below the original position, with z set to 0, then 0.1 s back.
		_sequence.Append(HOTween.To(tempTransform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(tempTransform.localPosition.x, _original_position.y-60, 0)).
		                            Ease(EaseType.Linear)));
		_sequence.Append(HOTween.To(tempTransform, 0.1f, new TweenParms().Prop("localPosition", _original_position).
		                            Ease(EaseType.Linear).OnStepComplete(spinFinish)));
		_sequence.Play();
	}

	public override void changeFinalEndPlate() {
		int index;
		// -1 means no result was set, so a random symbol below symbol_type_num is shown.
		if (_final_plate == -1) {
			index = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
		}
		else {
			index = _final_plate;
		}
		_cs_PackedSprite.SetFrame("slot", index);
		// Hidden plates stay inactive until spinFinish turns them on again.
		if(hideicon)
			this.gameObject.SetActive(false);
	}
	
	protected override void spinFinish() {
		_vipMode = -1;
		_final_plate_first = -1;
		this.gameObject.transform.localPosition = _original_position;
		cs_slot_manager csSlotManager = _slot_manager.GetComponent<cs_slot_manager>();
		csSlotManager.SlotStop(-1);
		if(hideicon)
			this.gameObject.SetActive(true);

		// With earlyPlaySymbol configured, the manager is asked to show this plate's prize at
		// once.
		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			csSlotManager.ForceShowPrize(this.gameObject);
		}
	}
}
