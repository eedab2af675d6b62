/*
 * Plays a fever clip for types 1 and 2: a copy of the prize's bell or star child grows, plays its
 * sprite animation and then ends the fever. The steps chain through callbacks: a scale tween, then
 * a PackedSprite animation, then a 0.5 s tween on the parent, then hiding and cb_feverFinish.
 * create must run first, since the chain uses _sm2ObjParent. A type other than 1 or 2 only
 * activates the object, and nothing here calls cb_feverFinish.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ns_fever_mahjong : cs_ns_fever_base
{
	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find("scale/Obj_anim").gameObject;
		_sm2ObjParent.SetActive(true);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_mahjong create ==");
		}
	}
	
	public override void init()
	{
		gameObject.SetActive(false);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_mahjong init ==");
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
			_aniObj.transform.parent = _sm2ObjParent.transform;
			_aniObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			_aniObj.transform.localPosition = new Vector3(0, -90, 0);
			_aniObj.layer = 30;
			
			GMethod.SM2AdjustRenderQueue(_aniObj, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			
			// These type-specific positions replace the one set above; type 1 sits at the centre
			// and type 2 at y -70.
			if ( fever_type == 1 )
			{
				_aniObj.transform.localPosition = new Vector3(0, 0, -5);
			}
			if ( fever_type == 2 )
			{
				_aniObj.transform.localPosition = new Vector3(0, -70, -5);
			}
			
			// The clone waits 0.2 s, then grows from 0.01 to 1.3 over 0.15 s before its animation
			// starts.
			TweenParms _t = new TweenParms().Prop( "localScale",new Vector3(1.3f, 1.3f, 1.3f)).Delay(0.2f)
					.OnComplete(playFeverAnim);
		
			HOTween.To( _aniObj.gameObject.transform, 0.15f, _t );
		}
	}
	
	private void playFeverAnim()
	{
		if ( _sm2ObjParent.transform.childCount > 0 )
		{
			// Takes the first child of the parent. That child is the clone from playFever only
			// when the parent held no other children at that time.
			GameObject _v_obj = _sm2ObjParent.transform.GetChild(0).gameObject;
			PackedSprite _v_packedSprite = _v_obj.GetComponent<PackedSprite>();
			_v_packedSprite.PlayAnim(0);
			// When animation 0 finishes, feverEndDelay starts the closing tween.
			_v_packedSprite.SetAnimCompleteDelegate(feverEndDelay);
		}
	}
	
	private void feverEndDelay(SpriteBase sb)
	{
		// The tween ends 0.5 s later, and its completion hides the object and reports the end.
		HOTween.To(_sm2ObjParent.transform, 0.5f, new TweenParms().Prop( "localScale",new Vector3(1, 1, 1))
			.OnComplete(feverAnimEnd));
	}
	
	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_mahjong feverAnimEnd ==");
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
