/*
 * Crazy-farm full-prize setup: it builds the full display from the fever prefab in the game asset
 * bundle, adding the pig-rate word and two background lights, all hidden until used.
 */
using UnityEngine;
public class cs_ns_fever_crazyfarm : cs_ns_fever_moonrabbit {
	public override void fullInit(GameObject obj_parent)
	{
		// Resets the anchor and its parent to unit scale, so obj_parent must have a parent.
		obj_parent.transform.parent.transform.localScale = Vector3.one;
		obj_parent.transform.localScale = Vector3.one;
		_obj_fullAnchor = obj_parent;

		cs_g_assetbundle_manager cs = cs_main.getInstance.getCsAM;
		// With no asset-bundle manager nothing is built and _sm2ObjParent_full keeps its previous
		// value. The anchor is still hidden below in either case.
		if(cs != null)
		{
			GameObject new_gameObj = (GameObject)MonoBehaviour.Instantiate((GameObject)cs.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));
			new_gameObj.transform.parent = _obj_fullAnchor.transform;
			new_gameObj.transform.localPosition = Vector3.zero;
			new_gameObj.transform.localScale = Vector3.one;
			
			//瘋狂農場中有 feverPigNum
			_objFullPigRate = new_gameObj.transform.Find("scale/ObjPigWord").gameObject;
			_scFullPigRateNum = new_gameObj.transform.Find("scale/ObjPigWord/RateNum").gameObject.GetComponent<IconSprite>();
			// For Chinese or Simplified, the rate number moves 30 units left.
			if(Localization.language == "Chinese" || Localization.language == "Simplified")
			{
				Vector3 pos = _scFullPigRateNum.transform.localPosition;
				_scFullPigRateNum.transform.localPosition = new Vector3(pos.x - 30, pos.y, pos.z);
			}
			_scFullPigWord = new_gameObj.transform.Find("scale/ObjPigWord/Word").gameObject.GetComponent<IconSprite>();
			_objLightPig = new_gameObj.transform.Find("scale/sprite_bg_light_pig").gameObject;
			_objLightNormal = new_gameObj.transform.Find("scale/sprite_bg_light_normal").gameObject;
			_objFullPigRate.SetActive(false);
			_objLightPig.SetActive(false);
			_objLightNormal.SetActive(false);
			_sm2ObjParent_full = new_gameObj.transform.Find("scale/sprite_image").gameObject;
		}
		_obj_fullAnchor.SetActive(false);
	}
}
