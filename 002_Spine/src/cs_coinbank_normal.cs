/*
 * Normal coin bank variant. Each override logs under GameConfig.DEBUG, then passes the call
 * unchanged to a cs_ngui_coinbank_normal built in the constructor, which owns the widgets. Both
 * NGUI window events and subject notifications are forwarded, so this variant reacts to the view's
 * broadcasts.
 */
using UnityEngine;
using System.Collections;

public class cs_coinbank_normal : cs_coinbank_base,Icoinbank_normal{
	private cs_ngui_coinbank_normal _ngui_coinBank_normal;

	public cs_coinbank_normal()
	{
		// Constructed eagerly with the lobby_main argument, so forwarding never hits a null UI
		// object.
		_ngui_coinBank_normal = new cs_ngui_coinbank_normal("lobby_main");
	}

	public cs_ngui_coinbank_normal getNguiCoinBank{
		get{
			return _ngui_coinBank_normal;
		}
	}

	public override void createUI ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("創立UI介面(一般)");
		}
		
		_ngui_coinBank_normal.create(DefNguiNameID.COINBANK);
	}

	/// <summary>
	/// Destroys the NGUI widgets but keeps this wrapper; the manager drops its own reference
	/// afterwards in doDestory.
	/// </summary>
	public override void  destoryUI ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("移除UI介面(一般)");
		}

		_ngui_coinBank_normal.destroy();
	}

	public override void  setCoinMoney(string _coin)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("目前小豬撲滿內的錢(一般)");
		}

		_ngui_coinBank_normal.setCoinMoney(_coin);
	}

	public override void  updateData ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("更新小豬撲資料(一般)");
		}

		_ngui_coinBank_normal.updateData();
	}

	public override void  hitBroken ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("打破小豬撲滿(一般)");
		}

		_ngui_coinBank_normal.hitBroken();
	}

	public override void  changeTexture (string _texID)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿換圖(一般)");
		}

		_ngui_coinBank_normal.changeTexture(_texID);
	}

	public override void updateVipTexture(){

		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿VIP換圖(一般)");
		}

		_ngui_coinBank_normal.updateVipTexture();
	}

	public override void setUiElement(Transform t){
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定ui元件(一般)");
		}

		_ngui_coinBank_normal.setUiElement(t);
	}

	public override void V_OnNguiWndEvent (aNguiEvent e)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定ui元件事件(一般)");
		}

		_ngui_coinBank_normal.v_OnNguiWndEvent(e);
	}
	
	public override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定ui觀察者接收(發財樹)");
		}

		_ngui_coinBank_normal.v_OnNguiBridge(suject, notify_kind, args);
	}

	/// <summary>
	/// Only logs; it is reached through cs_coinbank_manager.doTestNormal when the current bank is a
	/// normal one.
	/// </summary>
	public virtual void test()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿測試獨有的功能(一般)");
		}
	}
}
