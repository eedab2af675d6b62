/*
 * Casino-tycoon panel with no fever animation; it uses its own Obj_anim node as both the fever
 * parent and the full-prize parent. create sizes a black_bg node found two levels up, fullInit
 * ignores its argument, and playFull clones the prize's normal child at unit size.
 */
using UnityEngine;

/// <summary>
/// Class cs_ns_fever_casinoTycoon.
/// </summary>
public class cs_ns_fever_casinoTycoon : cs_ns_fever_base
{
	public cs_ns_fever_casinoTycoon()
	{
	}

	public override void create()
	{
		_sm2ObjParent = gameObject.transform.Find("scale/Obj_anim").gameObject;
		_sm2ObjParent.SetActive(true);

		// This lookup needs at least two ancestors. When black_bg exists, it is centred and
		// stretched to 1450 by 900.
		Transform blackBg = this.transform.parent.parent.Find("black_bg");
		if(blackBg != null)
		{
			blackBg.localPosition = Vector3.zero;
			UISprite blackBgSprite =((UISprite)blackBg.GetComponent(typeof(UISprite)));
			blackBgSprite.width = 1450;
			blackBgSprite.height = 900;
		}
	}

	public override void init()
	{
		gameObject.SetActive(false);
		if(GameConfig.DEBUG) {Debug.LogError("== cs_ns_fever_panda init ==");}
	}
	
	public override void playFever(int fever_type, GameObject prize_object)
	{
	}

	/// <summary>
	/// Fulls the init.
	/// </summary>
	public override void fullInit(GameObject obj_parent)
	{
		_obj_fullAnchor = gameObject;
		_sm2ObjParent_full = gameObject.transform.Find("scale/Obj_anim").gameObject;
	}
	
	/// <summary>
	/// full 獎效果
	/// </summary>
	/// <param name="full_type">Full_type.</param>
	/// <param name="prize_object">Prize_object.</param>
	public override void playFull(int full_type, GameObject prize_object)
	{
		_obj_fullAnchor.SetActive(true);
		GameObject prefab_object = prize_object.transform.Find("normal").gameObject;
		// There is no pop-in tween or render-queue pass here. Only the clone's root goes to layer
		// 30, and full_type is ignored.
		GameObject temp_object = GameObject.Instantiate(prefab_object, _sm2ObjParent_full.transform) as GameObject;
		temp_object.transform.localScale = Vector3.one;
		temp_object.transform.localPosition = Vector3.zero;
		temp_object.gameObject.layer = 30;
	}

}
