/*
 * Shows a large VIP icon and name. ObjectBigVip holds the two NGUI sprites; the control casts the
 * created UI object to that type in V_Create, and SetData then points both sprites at a per-id
 * atlas. SetData needs V_Create to have run first, since it reads _objItem.
 */
using UnityEngine;
public class ObjectBigVip : UIBaseObject
{
	public UISprite SpriteIcon;

	public UISprite SpriteName;
}
public class ObjectBigVipControl : UIBaseObjectControl
{
	private ObjectBigVip _objItem;

	protected override string PrefabName
	{
		get
		{
			return "share/Vip/ObjectBigVip";
		}
	}

	public ObjectBigVipControl(GameObject parnet) : base(parnet, false, null)
	{
	}

	protected override void V_Create()
	{
		base.V_Create();
		this._objItem = (ObjectBigVip)this._uiObj;
	}

	public void SetData(int id)
	{
		string atlasName = string.Format("vip_icon_big_{0}_2dui", id);
		UIAtlas uIAtlas = ResourcesBundleLoader.Load("_atlas/vipIcon/" + atlasName, typeof(UIAtlas)) as UIAtlas;
		// If the atlas for the id doesn't load, the sprites keep their previous atlas and sprite
		// names. For example, id 3 loads vip_icon_big_3_2dui and picks vip_icon_big_3 and
		// vip_name_big_3.
		if (uIAtlas != null)
		{
			this._objItem.SpriteIcon.atlas = uIAtlas;
			this._objItem.SpriteName.atlas = uIAtlas;
			this._objItem.SpriteIcon.spriteName = "vip_icon_big_" + id;
			this._objItem.SpriteName.spriteName = "vip_name_big_" + id;
		}
	}
}
