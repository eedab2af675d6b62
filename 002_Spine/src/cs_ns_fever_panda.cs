/*
 * Handles the fever and full-prize displays for this slot. create caches the animation parent and
 * the background light, and init hides the object. For fever type 2, playFever only activates the
 * object, waits 2 s and then ends the fever. playFull hands the prize's normal child to the base's
 * playFull_SM2Anim.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ns_fever_panda : cs_ns_fever_base
{
	private GameObject _obj_bg_light;
	
	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find("scale/Obj_anim").gameObject;
		_sm2ObjParent.SetActive(true);
		
		_obj_bg_light = gameObject.transform.Find("scale/sprite_bg_light").gameObject;
		_obj_bg_light.SetActive(false);
		
		// Adjusts the render queue of every light child once here, because the light is only
		// toggled later.
		for ( int _i = 0 ; _i < _obj_bg_light.transform.childCount; _i++)
		{
			GameObject _childObj = _obj_bg_light.transform.GetChild(_i).gameObject;
			GMethod.SM2AdjustRenderQueue(_childObj, DefNguiOrder.NINESQUARE_FEVERGET, 1);
		}
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_panda create ==");
		}
	}
	
	public override void init()
	{
		gameObject.SetActive(false);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_panda init ==");
		}
	}
	
	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive(true);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_panda playFever ==");
		}
		
		GameObject _aniObj = null;
		
		// Only type 2 schedules the end. For any other type the object stays active and nothing
		// here calls cb_feverFinish.
		if ( fever_type == 2 )
		{
			// With AutoKill, the sequence is disposed of after it completes, so each call builds a
			// new one.
			Sequence _s = new Sequence(new SequenceParms().AutoKill(true));
			_s.AppendInterval(2f);
			_s.AppendCallback(feverAnimEnd);
			_s.Play();
		}
	}
	
	private void showLight()
	{
		_obj_bg_light.SetActive(true);
		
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
			Debug.LogError("== cs_ns_fever_panda feverAnimEnd ==");
		}
		
		// Hides both the light and the object before cb_feverFinish fires.
		_obj_bg_light.SetActive(false);
		gameObject.SetActive(false);
		
		if (cb_feverFinish != null)
			cb_feverFinish();
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		playFull_SM2Anim((GameObject)prize_object.transform.Find("normal").gameObject);
	}
}
