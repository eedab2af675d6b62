/*
 * Animates a fever-mode symbol as a four-faced block that turns about its y axis in 90° steps,
 * giving its faces new random icons on each step, then lands on the result face with a short
 * wobble. The faces live in atc, which initSlotPlateIdem builds from the UnitGroup/UnitPlate
 * children, and index 1 is the front face that holds the result. spin builds the whole HOTween
 * Sequence. updatePlate advances face positions on each step, SetFinalPlate loads the result as
 * the last turn starts, and aniStop resets orientation and positions, then tells the universal
 * manager to stop. SetRange must run before initSlot for its range to reach the faces.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class cs_slot_plate_cabaretgirl_fever : cs_nineSquare_plate {

	public int prevPlate;

	private int _min;
	private int _max;

	public override UniversalSlotManager getUniversalManager {
		get {
			if (_cs_universal_manager == null) {
				// The manager is found on the great-grandparent the first time and cached; later
				// reads return the cached component.
				_cs_universal_manager = transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UniversalSlotManager>();
			}
			return _cs_universal_manager;
		}
	}

	void Awake(){
		RUN_TIME = 0.06f;
	}

	public override void spin () {
		spin(CYCLE);
	}

	override protected void FastSpin () {
		spin (4);
	}

	void spin(int cycle){
		// A repeated result of 15 or more skips the animation and goes straight to aniStop.
		if (prevPlate >= 15 && prevPlate == _final_plate) {
			aniStop ();
			return;
		}
		ShowAllIcons ();
		// Four 90° steps make a full turn, so a cycle of 4 gives 14 + EXTRA_ANGLE quarter turns;
		// with RUN_TIME at 0.06 the landing half turn lasts 0.48 s.
		MAX_TURN = cycle * 4 + EXTRA_ANGLE - 2;
		LAST_TIME = RUN_TIME * 8f;
		_sequence = new Sequence (new SequenceParms ());
		for (int i = 0; i < MAX_TURN; i++) {
			_sequence.Append(HOTween.To(transform, RUN_TIME, new TweenParms()
			                            .Prop("localEulerAngles", new Vector3(0f, 90f, 0f), true)
			                            .Ease(EaseType.Linear)
			                            .OnStepComplete(updatePlate)));
		}
		_sequence.Append (HOTween.To (transform, 0f, new TweenParms()
		                              .Prop("localScale", new Vector3(1f, 1f, 1f))));
		// The last half turn loads the result at its start. The four relative nudges that follow
		// (-6, +8, -5, +3) add up to zero, so the block ends where the half turn left it.
		_sequence.Append(HOTween.To(transform, LAST_TIME, new TweenParms()
		                            .Prop("localEulerAngles", new Vector3(0f, 180f, 0f), true)
		                            .Ease(EaseType.Linear)
		                            .OnStart(SetFinalPlate)));
		_sequence.AppendCallback (HideNonFrontFaceIcons);
		
		_sequence.Append(HOTween.To(transform, 0.05f, new TweenParms()
		                            .Prop("localEulerAngles", new Vector3(0f, -6f, 0f), true)
		                            .Ease(EaseType.Linear)));
		_sequence.Append(HOTween.To(transform, 0.1f, new TweenParms()
		                            .Prop("localEulerAngles", new Vector3(0f, 8f, 0f), true)
		                            .Ease(EaseType.Linear)));
		_sequence.Append(HOTween.To(transform, 0.1f, new TweenParms()
		                            .Prop("localEulerAngles", new Vector3(0f, -5f, 0f), true)
		                            .Ease(EaseType.Linear)));
		_sequence.Append(HOTween.To(transform, 0.05f, new TweenParms()
		                            .Prop("localEulerAngles", new Vector3(0f, 3f, 0f), true)
		                            .Ease(EaseType.Linear)
		                            .OnComplete(aniStop)));
		_sequence.Play ();
	}

	public void SetFinalPlate(){
		atc[1].setPlate (_slotType, _final_plate);
		atc[1].SetActive(true);
		// Results of 15 or more gray every face until aniStop clears it.
		if(_final_plate >= 15){
			SetAllGray(true);
		}
		prevPlate = _final_plate;
	}
	
	protected override void aniStop(){
		// Snaps the rotation to (0, 0, -90) at once and resets each face's position to its own
		// index, undoing the shifts made by updatePlate.
		HOTween.To(transform, 0f, new TweenParms()
		           .Prop("localEulerAngles", new Vector3(0f, 0f, -90f)));
		atc[1].setPlate(_slotType, _final_plate);
		for(int i = 0; i < 4; i++){
			atc[i].plate_position = i;
		}
		if(_final_plate >= 15){
			SetAllGray(false);
		}
		_cs_universal_manager.stop();
	}

	void HideNonFrontFaceIcons(){
		for (int i = 0; i < 4; i++) {
			if(i != 1)
				atc[i].SetActive(false);
		}
	}

	public void HideAllIcon(){
		for (int i = 0; i < 4; i++) {
			atc[i].SetActive(false);
		}
	}

	private void ShowAllIcons(){
		for (int i = 0; i < 4; i++) {
			atc[i].SetActive(true);
		}
	}

	protected override void updatePlate(){
		// _runState goes from 0 to 1 on the first step and to 2 once _curTrun reaches MAX_TURN;
		// after that, later step callbacks do nothing.
		if (_runState == 0)
			_runState = 1;
		else if (_runState == 2)
			return;
		_curTrun++;
		for (int i = 0; i < 4; i++) {
			int plate_position = atc [i].plate_position;
			plate_position++;
			// Positions cycle 0, 1, 2, 3, 0. On the final turn, positions and icons are left
			// unchanged.
			if (plate_position >= 4)
				plate_position = 0;
			if (_curTrun < MAX_TURN) {
				atc [i].plate_position = plate_position;
				atc [i].setPlateRandom (_slotType, _hasFuzzy);
			} else {
				_runState = 2;
			}
			
			_lastEulerAngle = Mathf.Round (base.transform.localEulerAngles.y);
		}
	}

	public override void initSlot(int startFrame, int index, bool hasFuzzy = false){
		HOTween.Init (true, true, true);
		setInitValue (4 + index, 0);
		initSlotPlateIdem(startFrame);
	}

	public void SetRange(int min, int max){
		_min = min;
		_max = max;
	}

	public void SetAllGray(bool isGray){
		for (int i = 0; i < atc.Length; i++) {
			atc[i].SetGray(isGray);
		};
	}

	override protected void initSlotPlateIdem(int startFrame)
	{
		atc = new cs_superEight_plate_Idem[4];
		for(int i = 0; i < 4; i++)
		{
			GameObject item_id = transform.Find("UnitGroup/UnitPlate" + i.ToString()).gameObject;
			cs_superEight_plate_Idem item = new cs_superEight_plate_Idem();
			item.setRange(_min, _max);
			item.Create(item_id, i);
			atc[i] = item;
			// Face 1 starts on the given frame, and the other three show random icons.
			if (i == 1) {
				atc[i].setPlate(_slotType, startFrame);
			}
			else{
				atc[i].setPlateRandom(_slotType, false);
			}
		}
	}
}
