/*
 * Controls a reel cell that tweens its own position and scale with HOTween for drop and vanish
 * effects. Start caches the diamondstardust manager two levels up, along with the rest, final and
 * ready positions and the distances between them.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_slot_plate_diamondstardust : cs_slot_plate
{
	// Use this for initialization
	void Start ()
	{
		_slot_manager = this.transform.parent.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager_diamondstardust> ();
		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3 (_original_position.x, _cs_slot_manager.FINAL_Y, 0f);
		_ready_position = new Vector3 (_original_position.x, _cs_slot_manager.READY_Y, 0f);
		_oTof = Vector3.Distance (_original_position, _final_position);
		_rToo = Vector3.Distance (_ready_position, _original_position);
		_cs_PackedSprite = this.gameObject.GetComponent<PackedSprite> ();
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
	}
	
	public void moveDown(float offY ,float time)
	{
		TweenParms t = new TweenParms();
        // This is a relative tween: the cell moves by offY from where it is and speeds up as it
        // goes.
        t.Prop("localPosition", new Vector3(0f, offY, 0f), true);
		t.Ease(EaseType.EaseInQuart);
		HOTween.To(gameObject.transform, time , t);
	}

	public void moveDown(Vector3 newPos ,float time)
	{
		TweenParms t = new TweenParms();
		// The target here is an absolute position, unlike the offset overload above.
		t.Prop("localPosition", newPos);
		t.Ease(EaseType.EaseInQuart);
		float rn = UnityEngine.Random.Range (0.5f, 0.6f);
		HOTween.To(gameObject.transform, time , t);
	}

	public void scaleToZero(float time)
	{
		TweenParms t = new TweenParms();
		t.Prop("localScale", Vector3.zero);
		t.Ease(EaseType.EaseInQuart);
		// When the shrink ends the object is deactivated, so showing it again needs both SetActive
		// and a reset of its scale.
		t.OnComplete (cbHideSelf);
		HOTween.To(gameObject.transform, time , t);
	}

	private void cbHideSelf()
	{
		gameObject.SetActive (false);
	}
}
