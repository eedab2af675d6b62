/*
 * Reel plate whose drop distance grows with its column. FINAL_Y is READY_Y plus the manager's
 * OFF_Y times _col, and turnPlate rebuilds the positions from wherever the plate now sits.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_medusa : cs_slot_plate {

	public int _col;
	public float FINAL_Y;
	public float READY_Y;
	// Use this for initialization
	void Start () {
		_slot_manager = this.gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		// Example: READY_Y 100, OFF_Y -40 and _col 3 give FINAL_Y -20.
		FINAL_Y = READY_Y + _cs_slot_manager.OFF_Y * _col;
		_original_position = this.gameObject.transform.localPosition;		
		_final_position = new Vector3(_original_position.x, FINAL_Y, _original_position.z);		
		_ready_position = new Vector3(_original_position.x, READY_Y, _original_position.z);
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
	}

	public void turnPlate(){
		// Call this after moving the plate, since its current position becomes the new original.
		// It also sets CYCLE_NORMAL to 2.
		CYCLE_NORMAL = 2;
		FINAL_Y = READY_Y + _cs_slot_manager.OFF_Y * _col;
		_original_position = this.gameObject.transform.localPosition;		
		_final_position = new Vector3(_original_position.x, FINAL_Y, _original_position.z);		
		_ready_position = new Vector3(_original_position.x, READY_Y, _original_position.z);
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
	}

}
