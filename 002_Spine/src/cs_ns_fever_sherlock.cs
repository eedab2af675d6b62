/*
 * For the fever, moves a magnifier across a newspaper in the main game scene and shows a live
 * camera view on the magnifier's material. The fever object itself stays hidden throughout.
 * playFever borrows a temporary render texture, connects it between the camera and the material,
 * and starts a 0.7 s move. A 1.5 s tween on the stage object then calls feverAnimEnd, which
 * reverses each step and returns the texture. create must run first, because the timer uses the
 * stage object.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ns_fever_sherlock : cs_ns_fever_base
{
	private GameObject _obj_fever_stage;
	private GameObject _obj_fever_blueCircle;
	private GameObject _obj_fever_feverImg;
	private GameObject _obj_fever_label;
	
	private GameObject _obj_newspaper;
	private GameObject _obj_magnifier;
	private Camera _3d_camera;
	private RenderTexture _rt_effect;
	private Material _mat_effect;
	
	public override void create()
	{
		_obj_fever_stage = gameObject.transform.Find("scale/bg_stage").gameObject;
		_obj_fever_blueCircle = gameObject.transform.Find("scale/bg_circle").gameObject;
		_obj_fever_feverImg = gameObject.transform.Find("scale/sprite_fever").gameObject;
		_obj_fever_label = gameObject.transform.Find("scale/obj_label").gameObject;
		
		_sm2ObjParent = gameObject.transform.Find("scale/obj_sm2Anchor").gameObject;
        _sm2ObjParent.SetActive(true);
        
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_sherlock create ==");
		}
	}
	
	public override void init()
	{
		gameObject.SetActive(false);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_fruit init ==");
		}
	}
	
	public override void playFever(int fever_type, GameObject prize_object)
	{
		// This temporary texture has to be released in feverAnimEnd, where it is returned after
		// being unhooked.
		_rt_effect = RenderTexture.GetTemporary(128, 128);
		
		// Both lookups use full scene paths, so they find these objects only while that exact
		// hierarchy exists.
		_obj_newspaper = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/nineSquare_main_game/slot_game_0/panel_sherlock_kind(Clone)/newspaper");
		_obj_magnifier = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/nineSquare_main_game/slot_game_0/panel_sherlock_kind(Clone)/Magnifier_sm2");
		
		_3d_camera = _obj_magnifier.transform.Find("Camera").GetComponent<Camera>();
		// The camera renders into the texture, and the material shows that texture, which produces
		// the magnified view.
		_3d_camera.targetTexture = _rt_effect;
		
		_mat_effect = _obj_magnifier.GetComponent<MeshRenderer>().sharedMaterial;
		_mat_effect.mainTexture = _rt_effect;
		
		gameObject.SetActive(false);
		_obj_newspaper.SetActive(true);
		
		_obj_magnifier.SetActive(true);
		// Moves the magnifier by (+90, +224) from where it stands. feverAnimEnd subtracts the same
		// amounts, so the two offsets must stay equal.
		Vector3 _v3 = new Vector3(_obj_magnifier.transform.localPosition.x + 90, 
                                    _obj_magnifier.transform.localPosition.y + 224, 
                                    _obj_magnifier.transform.localPosition.z);
		
		TweenParms _tp = new TweenParms();
		_tp.Prop( "localPosition", _v3);
		_tp.Ease( EaseType.Linear );
		HOTween.To(_obj_magnifier.transform, 0.7f, _tp);
		
		// This tween acts as the 1.5 s timer for the end. Because it outlasts the 0.7 s move, the
		// move is complete before feverAnimEnd restores the position.
		HOTween.To(_obj_fever_stage.transform, 1.5f, new TweenParms().Prop( "localScale",new Vector3(1, 1, 1))
			.OnComplete(feverAnimEnd));
	}
	
	private void playFeverAnim()
	{
		if ( _sm2ObjParent.transform.childCount > 0 )
		{
			GameObject _v_obj = _sm2ObjParent.transform.GetChild(0).gameObject;
			PackedSprite _v_packedSprite = _v_obj.GetComponent<PackedSprite>();
			_v_packedSprite.PlayAnim(0);
			_v_packedSprite.SetAnimCompleteDelegate(feverEndDelay);
		}
	}
	
	private void feverEndDelay(SpriteBase sb)
	{
		HOTween.To(_obj_fever_stage.transform, 1f, new TweenParms().Prop( "localScale",new Vector3(1, 1, 1))
			.OnComplete(feverAnimEnd));
	}
	
	private void feverAnimEnd()
	{
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_fruit feverAnimEnd ==");
		}
		
		// Removes the first label child from its parent before destroying it, so the label is off
		// the hierarchy right away instead of at the end of the frame.
		if ( _obj_fever_label.transform.childCount > 0 )
		{
			GameObject _obj_label = _obj_fever_label.transform.GetChild(0).gameObject;
			
			_obj_label.transform.parent = null;
            Destroy( _obj_label.gameObject);
		}
		
		gameObject.SetActive(false);
		
		_obj_newspaper.SetActive(false);
		_obj_magnifier.SetActive(false);
		
		Vector3 _v3 = new Vector3(_obj_magnifier.transform.localPosition.x - 90, 
                                    _obj_magnifier.transform.localPosition.y - 224, 
                                    _obj_magnifier.transform.localPosition.z);
		// For example, a magnifier that started at (10, 20) ends its move at (100, 244), and this
		// step returns it to (10, 20).
		_obj_magnifier.transform.localPosition = _v3;
		
		if (cb_feverFinish != null)
			cb_feverFinish();
		
		// The camera and material are unhooked before the texture is released, so neither one
		// keeps using the returned texture.
		if ( _3d_camera != null )
		{
        	_3d_camera.targetTexture = null;
        }
		
		_mat_effect.mainTexture = null;
		
		RenderTexture.ReleaseTemporary( _rt_effect );
		_rt_effect = null;
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		// The flag is cleared before the base call runs.
		_isShowFullBg = false;
		
		base.playFull(full_type, prize_object);
	}
}
