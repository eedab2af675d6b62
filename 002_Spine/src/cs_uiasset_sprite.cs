/*
 * At start, gives this object's UISprite the atlas from the asset bundle named in atlas_name, then
 * applies the set type and fill options and optional pixel-perfect sizing. It stops without
 * changes when the name is empty, cs_main has no instance or the object lacks a UIAtlas, and logs
 * when the lookup returns null.
 */
using UnityEngine;

public class cs_uiasset_sprite : MonoBehaviour {
    public string atlas_name = string.Empty;
	public UIBasicSprite.Type sprite_type;
	public float fill_amount = 1.0f;
	public UIBasicSprite.FillDirection fill_direction = UIBasicSprite.FillDirection.Radial360;
	public bool fill_invert = false;
	public bool isMakePixelPerfect = true;

	void Start () {
        if (string.IsNullOrEmpty(this.atlas_name))
        {
            return;
        }
		if(cs_main.getInstance == null)
		{
			return; 
		}
		GameObject obj = cs_main.getInstance.getCsAM.getUIAssetbundle(this.atlas_name);
		if(obj == null)
		{
			Debug.LogError("未知的UI : " + this.atlas_name);
			return; 
		}
		UIAtlas u = obj.GetComponent<UIAtlas>();
        if (u == null)
        {
            return;
        }

        UISprite sp = this.gameObject.GetComponent<UISprite>();
        sp.atlas = u;
		sp.type = this.sprite_type;
		// The center type is set to Sliced whatever sprite_type is.
		sp.centerType = UIBasicSprite.AdvancedType.Sliced;
		sp.fillAmount = this.fill_amount;
		sp.fillDirection = this.fill_direction;
		sp.invert = this.fill_invert;
        if (isMakePixelPerfect)
        {
            sp.MakePixelPerfect();
        }
    }
}
