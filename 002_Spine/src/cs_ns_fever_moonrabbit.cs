/*
 * Shows a full-prize display with a rate panel, and does nothing on the fever path. fullInit
 * builds the display once under an anchor from the bundle's fever prefab, then caches its rate,
 * word and light children with all of them hidden. playFull then shows the anchor, picks a light
 * and frames from full_type, and pops in a copy of the prize's normal sprite. Its children are
 * protected, so subclasses can reach them.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 中秋玉兔
/// </summary>
public class cs_ns_fever_moonrabbit : cs_ns_fever_base
{
	protected GameObject _objFullPigRate;
	protected IconSprite _scFullPigRateNum;
	protected IconSprite _scFullPigWord;

	protected GameObject _objLightPig;
	protected GameObject _objLightNormal;
	
	public override void create()
	{
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_goldenpig create ==");
		}
	}
	
	public override void init()
	{
		gameObject.SetActive(false);
		
		if (GameConfig.DEBUG )
		{
			Debug.LogError("== cs_ns_fever_goldenpig init ==");
		}
	}
	
//	Full
	public override void fullInit(GameObject obj_parent)
	{	
		// Resets the anchor and its parent to unit scale, so the prefab placed at scale one keeps
		// its authored size.
		obj_parent.transform.parent.transform.localScale = Vector3.one;
		obj_parent.transform.localScale = Vector3.one;
		
		_obj_fullAnchor = obj_parent;
		
		cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
		
		// If the asset manager is null, none of the cached children are set, and playFull's calls
		// on them would fail.
		if ( csAM != null )
		{
			GameObject _obj_full = (GameObject)GameObject.Instantiate(csAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));
			_obj_full.transform.parent = _obj_fullAnchor.transform;
			_obj_full.transform.localPosition = Vector3.zero;
			_obj_full.transform.localScale = Vector3.one;
			
			_objFullPigRate = _obj_full.transform.Find("scale/ObjPigWord").gameObject;
			_scFullPigRateNum = _obj_full.transform.Find("scale/ObjPigWord/RateNum").gameObject.GetComponent<IconSprite>();
			_scFullPigWord = _obj_full.transform.Find("scale/ObjPigWord/Word").gameObject.GetComponent<IconSprite>();
			_objLightPig = _obj_full.transform.Find("scale/sprite_bg_light_pig").gameObject;
			_objLightNormal = _obj_full.transform.Find("scale/sprite_bg_light_normal").gameObject;
			
			
			_objFullPigRate.SetActive(false);
			_objLightPig.SetActive(false);
			_objLightNormal.SetActive(false);
			
			_sm2ObjParent_full = _obj_full.transform.Find("scale/sprite_image").gameObject;
		}
		
		// The anchor stays hidden until playFull shows it.
		_obj_fullAnchor.SetActive(false);
	}
	
	/// <summary>
	/// This method is empty, so on the fever path nothing here ever calls cb_feverFinish.
	/// </summary>
	public override void playFever(int fever_type, GameObject prize_object)
	{
	}
	
	public override void playFull(int full_type, GameObject prize_object)
	{
		GameObject obj_normal = prize_object.transform.Find("normal").gameObject;
		GameObject _full = (GameObject)GameObject.Instantiate(obj_normal);
		IconSprite _sp = _full.GetComponent<IconSprite>();
		
		_obj_fullAnchor.SetActive(true);
		// Hides the panel first, so a type outside 1 to 6 never keeps the panel from an earlier
		// call.
		_objFullPigRate.SetActive(false);
		
		// For example, full_type 4 sets rate frame 4, with word frame 1 in Chinese or frame 0
		// otherwise; unlike the rate, the word frame does not follow the type. A full_type of 0 or
		// 7 gets the normal light and no panel.
		if ( full_type >=1 && full_type <= 6 )
		{
			_objFullPigRate.SetActive(true);
			_objLightPig.SetActive(true);
			_objLightNormal.SetActive(false);
			
			_scFullPigRateNum.SetFrame(full_type);
			
			if ( GMethod.IsLangChinese() )
            {
            	_scFullPigWord.SetFrame(1);
            }
			else 
            {
            	_scFullPigWord.SetFrame(0);
            }
		} else
		{
			_objLightPig.SetActive(false);
			_objLightNormal.SetActive(true);
		}
		
		_sp.SetFrame(full_type);
		
		_full.transform.parent = _sm2ObjParent_full.transform;
		_full.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		// The copy starts at a tenth of its size at the source's local position, so the pop
		// happens in place.
		_full.transform.localPosition = obj_normal.transform.localPosition;
		
		TweenParms sModify = new TweenParms()
					.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic);
		
		TweenParms sModify1 = new TweenParms()
					.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseOutBack);
		
		// The two tweens run back to back: 0.1 to 1.2 over 0.25 s, then 1.2 to 1.0 over 0.1 s,
		// 0.35 s in all.
		Sequence _sequenceNew = new Sequence(new SequenceParms());
		_sequenceNew.Append(HOTween.To(_full.gameObject.transform, 0.25f, sModify ));
		_sequenceNew.Append(HOTween.To(_full.gameObject.transform, 0.1f, sModify1));

		_sequenceNew.Play();
		
		setFullSM2ToNgui();
	}
	
}
