/*
 * Fortune tree coin bank variant. Each override writes a debug log when GameConfig.DEBUG is set,
 * then passes the same call and arguments to one cs_ngui_coinbank_fortuneTree built in the
 * constructor, which does the actual UI work. Unlike the limited activity variant, it also
 * forwards window events and subject notifications.
 */
using UnityEngine;
using System.Collections;

public class cs_coinbank_fortunetree : cs_coinbank_base {
	private cs_ngui_coinbank_fortuneTree _ngui_coinBank_fortuneTree;

	/// <summary>
	/// The NGUI object is created eagerly, so every forwarding call below has a target even before
	/// createUI runs.
	/// </summary>
	public cs_coinbank_fortunetree()
	{
		_ngui_coinBank_fortuneTree = new cs_ngui_coinbank_fortuneTree("lobby_main");
	}

	public cs_ngui_coinbank_fortuneTree getNguiCoinBankForTuneTree{
		get{
			return _ngui_coinBank_fortuneTree;
		}
	}

	public override void createUI ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("創立UI介面(發財樹)");
		}
		
		// Builds the UI under the shared COINBANK NGUI name id, the same id the normal and limited
		// variants use.
		_ngui_coinBank_fortuneTree.create(DefNguiNameID.COINBANK);
	}

	public override void  destoryUI ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("移除UI介面(發財樹)");
		}

		_ngui_coinBank_fortuneTree.destroy();
	}

	public override void  setCoinMoney(string _coin)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("目前小豬撲滿內的錢(發財樹)");
		}

		_ngui_coinBank_fortuneTree.setCoinMoney(_coin);
	}

	public override void  updateData ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("更新小豬撲資料(發財樹)");
		}

		_ngui_coinBank_fortuneTree.updateData();
	}

	public override void  hitBroken ()
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("打破小豬撲滿(發財樹)");
		}

		_ngui_coinBank_fortuneTree.hitBroken();
	}

	public override void  changeTexture (string _texID)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿換圖(發財樹)");
		}
		
		_ngui_coinBank_fortuneTree.changeTexture(_texID);
	}

	public override void updateVipTexture(){
		
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿VIP換圖(發財樹)");
		}
		
		_ngui_coinBank_fortuneTree.updateVipTexture();
	}

	public override void setUiElement(Transform t){
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定ui元件(發財樹)");
		}
		
		_ngui_coinBank_fortuneTree.setUiElement(t);
	}
	
	public override void V_OnNguiWndEvent (aNguiEvent e)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定ui元件事件(發財樹)");
		}
		
		_ngui_coinBank_fortuneTree.v_OnNguiWndEvent(e);
	}
	
	/// <summary>
	/// Receives the subject notifications that cs_coinbank_view broadcasts to every bank it holds.
	/// </summary>
	public override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("小豬撲滿設定ui觀察者接收(發財樹)");
		}
		
		_ngui_coinBank_fortuneTree.v_OnNguiBridge(suject, notify_kind, args);
	}

}
