/*
 * Moves one reel plate's sprite with HOTween sequences between positions that Start builds from
 * the parent cs_slot_manager's FINAL_Y and READY_Y, so Start must run before any motion call.
 * Clearplane drops the plate to the final position and parks it at a holding spot above the ready
 * line. Respin and Spin bring it back through the ready line to its original position. Frame
 * changes run from OnStepComplete on zero-length or holding tweens. spinFinish clears the per-spin
 * choices, including _final_plate_fake, and reports the stop to the manager.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_italiancuisine : cs_slot_plate {

	/// <summary>
	/// When set, the plate starts parked at _temp_position instead of its layout position.
	/// </summary>
	public bool isback = false;
	/// <summary>
	/// Frame for the "slot" sprite. -1 means none, so Spin shows the first end plate; any other
	/// value makes Spin show it through changeFakePlate.
	/// </summary>
	public int _final_plate_fake = 0;
	public Vector3 _temp_position;
	
	void Start() {	
		_slot_manager = this.gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		_original_position = this.gameObject.transform.localPosition;		
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);		
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);
		// Holding spot 200 units above the ready line, where Clearplane leaves the plate.
		_temp_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y + 200, 0);		
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();
		_final_plate = -1;
		_final_plate_first = -1;
		_final_plate_fake = -1;
		_vipMode = -1;
		if(isback)
		{
			this.gameObject.transform.localPosition = _temp_position;
		}
	}

	public void Clearplane(bool isFastSpin)
	{
		float timerate = isFastSpin ? ath : TIMER;
		Sequence _sequence = new Sequence(new SequenceParms());
		
		Transform tempTransform = this.gameObject.transform;
		// Durations scale with distance: a 500-unit drop at a rate of 0.001 per unit takes 0.5 s.
		_sequence.Append(HOTween.To(tempTransform, _oTof*timerate, new TweenParms().Prop("localPosition", _final_position).
		                           Ease(EaseType.EaseInCubic) ) );
		_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _temp_position).
		                            Ease(EaseType.Linear)));
				_sequence.Play();
	}
	
	public void Respin() {
		float timerate = TIMER;
		Sequence _sequence = new Sequence(new SequenceParms());
		
		Transform tempTransform = this.gameObject.transform;
		
		_sequence.Append(HOTween.To(tempTransform, _oTof*timerate, new TweenParms().Prop("localPosition", _final_position).
		                            Ease(EaseType.EaseInCubic) ) );
		
		// Passes 0 and 1 jump to the ready line, swap in a new plate and fall the whole column.
		// Pass 2 jumps, sets the first end plate and settles at the original position.
		for (int i=0; i<3; i++) {
			if (i == 2) {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                            Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
				_sequence.Append(HOTween.To(tempTransform, _rToo*timerate, new TweenParms().Prop("localPosition", _original_position).
				                            Ease(EaseType.Linear)));
			}
			else {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                            Ease(EaseType.Linear).OnStepComplete(changePlate)));
				_sequence.Append(HOTween.To(tempTransform, (_oTof + _rToo) *timerate, new TweenParms().Prop("localPosition", _final_position).
				                            Ease(EaseType.Linear)));
			}
		}
		
		_sequence.Play();
	}

	public override void Spin(bool isFastSpin, bool specialIcon=false) {
		float timerate = isFastSpin ? ath : TIMER;
		Sequence _sequence = new Sequence(new SequenceParms());
		
		Transform tempTransform = this.gameObject.transform;

		if (_final_plate_fake == -1) {
			// A 0.2 s tween to the current position acts as a pause, and its completion sets the
			// frame.
			_sequence.Append(HOTween.To(tempTransform, 0.2f, new TweenParms().Prop("localPosition", tempTransform.localPosition).
			                            Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
		}
		else {
			_sequence.Append(HOTween.To(tempTransform, 0.2f, new TweenParms().Prop("localPosition", tempTransform.localPosition).
			                            Ease(EaseType.Linear).OnStepComplete(changeFakePlate)));
		}
		_sequence.Append(HOTween.To(tempTransform, _rToo*timerate, new TweenParms().Prop("localPosition", _original_position).
		                            Ease(EaseType.EaseOutCubic).OnStepComplete(spinFinish)));
		_sequence.Play();
	}
	public void changeFakePlate() {
		_cs_PackedSprite.SetFrame("slot", _final_plate_fake);
	}
	
	protected override void spinFinish() {
		_vipMode = -1;		
		_final_plate_first = -1;
		_final_plate_fake = -1;
		// Snaps to the exact layout position before the manager is told the reel stopped.
		this.gameObject.transform.localPosition = _original_position;
		cs_slot_manager csSlotManager = _slot_manager.GetComponent<cs_slot_manager>();
		csSlotManager.SlotStop(-1);

		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			csSlotManager.ForceShowPrize(this.gameObject);
		}
	}
}
