/*
 * Abstract contract every coin bank variant implements, so the manager and view can drive UI
 * lifecycle, money, textures, element binding and NGUI events without knowing the concrete class.
 */
using UnityEngine;
using System.Collections;
public abstract class cs_coinbank_base  {

	public abstract void createUI ();
	public abstract void destoryUI ();
	public abstract void setCoinMoney(string str);
	public abstract void updateData ();
	public abstract void hitBroken ();
	public abstract void changeTexture (string str);

	public abstract void updateVipTexture();
	
	public abstract void setUiElement(Transform t);
	public abstract void V_OnNguiWndEvent (aNguiEvent e);
	public abstract void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args);	
}
