/*
 * Plays a fever clip for types 1 and 2 by growing and sliding a copy of a child of the prize
 * object. When that slide ends, a background light shows, and after a 0.8 s tween everything is
 * hidden and cb_feverFinish fires. Any other type leaves the object active with no tween started,
 * so no callback comes from this path. playFull sets _isShowFullBg and then defers to the base.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ns_fever_luckydiner : cs_ns_fever_base
{
	private GameObject _obj_bg_light;
	
	public override void create()
	{
		// create must run before playFever, because playFever parents its clone under this object
		// and showLight uses the light.
		_sm2ObjParent = gameObject.transform.Find("scale/Obj_anim").gameObject;
		_sm2ObjParent.SetActive(true);
		
		_obj_bg_light = gameObject.transform.Find("scale/sprite_bg_light").gameObject;
		_obj_bg_light.SetActive(false);
		
		// Adjusts every light child's render queue here once, because the light is only toggled
		// later and never rebuilt.
		for ( int _i = 0 ; _i < _obj_bg_light.transform.childCount; _i++)
		{
			GameObject _childObj = _obj_bg_light.transform.GetChild(_i).gameObject;
			GMethod.SM2AdjustRenderQueue(_childObj, DefNguiOrder.NINESQUARE_FEVERGET, 1);
		}
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_luckydiner create ==");
		}
	}
	
	public override void init()
	{
		gameObject.SetActive(false);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_luckydiner init ==");
		}
	}
	
	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive(true);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_luckydiner playFever ==");
		}
		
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
			// The scale tween (0.4 s) and the move tween (0.5 s) start together. The move ends
			// last, so its OnComplete starts showLight once the clone has reached scale 1 and y
			// -10.
			_aniObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			_aniObj.transform.localPosition = new Vector3(0, -100, 0);
			_aniObj.layer = 30;
			
			GMethod.SM2AdjustRenderQueue(_aniObj, DefNguiOrder.NINESQUARE_FEVERGET, 2);
			
			HOTween.To( _aniObj.gameObject.transform, 0.4f, new TweenParms()
				.Prop( "localScale",new Vector3(1, 1, 1)));
				
			HOTween.To( _aniObj.gameObject.transform, 0.5f, new TweenParms()
				.Prop( "localPosition",new Vector3(0, -10, 0))
				.Ease(EaseType.EaseInOutBack)
				.OnComplete(showLight));
		}
	}
	
	private void showLight()
	{
		_obj_bg_light.SetActive(true);
		
		// The chain from playFever's start to cb_feverFinish takes 0.5 s, then 0.8 s, about 1.3 s
		// in all.
		feverEndDelay();
	}
	
	private void feverEndDelay(SpriteBase sb = null)
	{
		HOTween.To(_obj_bg_light.transform, 0.8f, new TweenParms().Prop( "localScale",new Vector3(1, 1, 1))
			.OnComplete(feverAnimEnd));
	}
	
	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_luckydiner feverAnimEnd ==");
		}
		
		_obj_bg_light.SetActive(false);
		gameObject.SetActive(false);
		
		if (cb_feverFinish != null)
			cb_feverFinish();
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		// The flag is set before the base call runs.
		_isShowFullBg = true;
		base.playFull(full_type, prize_object);
	}
}
