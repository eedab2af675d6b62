/*
 * Match-3 board tile that finds its manager two levels up the hierarchy and offers drop and shrink
 * tweens with EaseInQuart.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_match3 : cs_slot_plate {

	void Start() {	
		_slot_manager = this.gameObject.transform.parent.transform.parent.gameObject; 

		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		_original_position = this.gameObject.transform.localPosition;		
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);		
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
	}

	public void moveDown(float offY, float time){
		TweenParms parms = new TweenParms();
		// The true flag makes the value relative, so offY is added to the current position; y 300
		// with offY -100 ends at 200.
		parms.Prop("localPosition", new Vector3(0,offY,0), true);
		parms.Ease(EaseType.EaseInQuart);
		HOTween.To(this.gameObject.transform, time, parms);
	}

	public void moveDown(Vector3 newPos, float time)
	{
		TweenParms parms = new TweenParms();
		// Absolute target: the tile ends exactly at newPos wherever it starts.
		parms.Prop("localPosition", newPos);
		parms.Ease(EaseType.EaseInQuart);
		float timerate = UnityEngine.Random.Range(0.5f, 0.6f);
		HOTween.To(this.gameObject.transform, time, parms);
	}
	
	public void scaleToZero(float time){
		TweenParms parms = new TweenParms();
		parms.Prop("localScale", Vector3.zero);
		parms.Ease(EaseType.EaseInQuart);
		// Once shrunk to zero the tile is deactivated, and its scale stays zero if it is
		// reactivated.
		parms.OnComplete(cbHideSelf);
		HOTween.To(this.gameObject.transform, time, parms);

	}

	void cbHideSelf(){
		this.gameObject.SetActive(false);
	}

	

	
}
