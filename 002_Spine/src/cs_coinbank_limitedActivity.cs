/*
 * Limited activity coin bank variant. It logs under GameConfig.DEBUG and forwards lifecycle,
 * money, texture and element calls to a cs_ngui_coinbank_normal created in the constructor, which
 * is the same UI class the normal variant uses. Window events and subject notifications are
 * accepted but ignored.
 */
using UnityEngine;
using System.Collections;

public class cs_coinbank_limitedActivity : cs_coinbank_base,Icoinbank_limitedActivity{
	private cs_ngui_coinbank_normal _ngui_coinbank_limitedActivity;

	public cs_coinbank_limitedActivity()
	{
		_ngui_coinbank_limitedActivity = new cs_ngui_coinbank_normal("lobby_main");
	}

	/// <summary>
	/// Exposes the NGUI object so callers can reach the underlying UI directly.
	/// </summary>
	public cs_ngui_coinbank_normal getNguiCoinBankA{
		get{
			return _ngui_coinbank_limitedActivity;
		}
	}

	public override void createUI ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("創立UI介面(活動)");
		}
		
		_ngui_coinbank_limitedActivity.create(DefNguiNameID.COINBANK);
	}

	public override void  destoryUI ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("移除UI介面(活動)");
		}
		
		_ngui_coinbank_limitedActivity.destroy();
	}

	public override void  setCoinMoney(string _coin)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("目前小豬撲滿內的錢(活動)");
		}
		
		_ngui_coinbank_limitedActivity.setCoinMoney(_coin);
	}

	public override void  updateData ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("更新目前小豬撲滿資料(活動)");
		}
		
		_ngui_coinbank_limitedActivity.updateData();
	}

	public override void  hitBroken ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("打破小豬撲滿(活動)");
		}
		
		_ngui_coinbank_limitedActivity.hitBroken();
	}

	public override void  changeTexture (string _texID)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿換圖(活動)");
		}
		
		_ngui_coinbank_limitedActivity.changeTexture(_texID);
	}

	public override void updateVipTexture(){

		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿VIP換圖(活動)");
		}
		
		_ngui_coinbank_limitedActivity.updateVipTexture();
	}

	public override void setUiElement(Transform t){
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定原件(活動)");
		}
		
		_ngui_coinbank_limitedActivity.setUiElement(t);
	}

	/// <summary>
	/// Left empty, so the view's broadcast of window events to every bank has no effect on this
	/// variant.
	/// </summary>
	public override void V_OnNguiWndEvent (aNguiEvent e)
	{
	}
	
	public override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
	}

	/// <summary>
	/// Only logs; the manager reaches it through doTestLimit when its current bank is this type.
	/// </summary>
	public virtual void test()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿測試獨有的功能(活動)");
		}
	}
}
