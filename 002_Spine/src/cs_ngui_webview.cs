/*
 * Wraps the web-view panel prefab: on creation it binds a close button and sets its draw order.
 * Clicking that button asks the main object's web-service component to destroy the web view.
 */
using System;


using UnityEngine;



public sealed class cs_ngui_webview : cs_ngui_base
{
	GameObject _btn_close;
	
	public cs_ngui_webview() :
		base(true, false, null)
	{
		_prefabName = "share/panel_webview";
		_pixelPerfect = false;
	}

	override protected void V_Create()
	{
		_btn_close = this.bindGameObject("button_close");		
		this.setOrder(DefNguiOrder.WEB_VIEW);
	}

	override protected bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
			if(e.fromGameObj.Equals(_btn_close))
			{
				
				cs_main.getInstance.getCsWS.destroyWebView();				
			}

			return true;
		}//if (e.evnetType == NguiEventType.onClick)

		return false;
	}
	override protected void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	override protected void V_Destroy()
	{
	}

	/// <summary>
	/// Public entry that tears the panel down through the base destroy.
	/// </summary>
	public void clearWebView()
	{		
		destroy();
	}

}
