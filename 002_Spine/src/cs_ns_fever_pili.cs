/*
 * Plays a fever clip for types 1 and 2: a copy of the prize's bell or star child is enlarged,
 * animated and then closed out through callbacks. The chain runs from a scale tween to a
 * PackedSprite animation, then to a 0.5 s tween on the animation parent, and finally to hiding and
 * cb_feverFinish. create must run first, because the chain uses _sm2ObjParent. Other types only
 * activate the object, and nothing then calls cb_feverFinish.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ns_fever_pili : cs_ns_fever_base
{
	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find("scale/obj_sm2Anchor ").gameObject;
		_sm2ObjParent.SetActive(true);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_pili create ==");
		}
	}
	
	public override void init()
	{
		gameObject.SetActive(false);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_pili init ==");
		}
	}
	
	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive(true);
		
		GameObject _aniObj = null;
		
		if ( fever_type == 1 )
		{
			_aniObj = (GameObject)GameObject.Instantiate( prize_object.transform.Find("fever_bell").gameObject );
		} else if ( fever_type == 2 )
		{
			_aniObj = (GameObject)GameObject.Instantiate( prize_object.transform.Find("fever_star").gameObject );
		}
		
		if (_aniObj != null)
		{
			// Sets the parent of the anchor to 1.5 scale, so the clone's target scale of 1 shows
			// at 1.5 times its size.
			_sm2ObjParent.transform.parent.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			_aniObj.transform.parent = _sm2ObjParent.transform;
			_aniObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			_aniObj.transform.localPosition = new Vector3(20, 0, -5);
			_aniObj.layer = 30;
			
			GMethod.SM2AdjustRenderQueue(_aniObj, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			
			float _scale = 1;
			
			// The clone waits 0.2 s, then grows from 0.01 to 1 over 0.15 s, and then its animation
			// starts.
			TweenParms _t = new TweenParms().Prop( "localScale",new Vector3(_scale, _scale, _scale)).Delay(0.2f)
					.OnComplete(playFeverAnim);
		
			HOTween.To( _aniObj.gameObject.transform, 0.15f, _t );
		}
	}
	
	private void playFeverAnim()
	{
		if ( _sm2ObjParent.transform.childCount > 0 )
		{
			// Takes the first child of the anchor. That child is the clone from playFever only
			// when the anchor held no other children at that time.
			GameObject _v_obj = _sm2ObjParent.transform.GetChild(0).gameObject;
			PackedSprite _v_packedSprite = _v_obj.GetComponent<PackedSprite>();
			_v_packedSprite.PlayAnim(0);
			// When animation 0 finishes, the closing tween starts.
			_v_packedSprite.SetAnimCompleteDelegate(feverEndDelay);
		}
	}
	
	private void feverEndDelay(SpriteBase sb)
	{
		// Tweens the anchor to unit scale over 0.5 s, and its completion hides the object and
		// reports the end.
		HOTween.To(_sm2ObjParent.transform, 0.5f, new TweenParms().Prop( "localScale",new Vector3(1, 1, 1))
			.OnComplete(feverAnimEnd));
	}
	
	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_pili feverAnimEnd ==");
		}
		
		gameObject.SetActive(false);
		
		if (cb_feverFinish != null)
			cb_feverFinish();
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		base.playFull(full_type, prize_object);
	}
}
