/*
 * Shows an OK-only horse racing notice, with the subject id choosing the prefab. EscapeHandle runs
 * for both the OK button and escape. It clears the message, and for the logout notice while
 * connected it sends CS_HORSERACING_UPDATE and loads the lobby.
 */
using UnityEngine;
using System.Collections;

public sealed class cs_ngui_message_racing : cs_ngui_base {
	GameObject _btn_ok;
	UILabel _label_title;
	ArrayList _content;
	int id;

	public cs_ngui_message_racing(int _id) : base(true, false) {
		
		id = _id;

		// Any other id leaves this empty, making _prefabName "message/".
		string prefabName = string.Empty;

		if(id == (int)DefSubject.SUBJ_MSG_RACING_FIRSTLOGIN)
		{
			prefabName = "panel_message_racing_firstlogin_OK";
		}
		else if(id == (int)DefSubject.SUBJ_MSG_RACING_LOGOUT)
		{
			prefabName = "panel_message_racing_logout_OK";
		}

		_prefabName = "message/" + prefabName;
		_pixelPerfect	= false;
    }

	protected override void	V_Create()
	{
		_btn_ok	= bindGameObject("button_ok");
		_label_title = bindLabel("obj_title/label_title");
		_label_title.gameObject.SetActive(true);

		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_ok))
			{
				EscapeHandle();
			}
			// Every click is consumed, even one that is not on OK.
			return true;
		}
		
		return false;
	}

	protected override void	V_postVisible(bool isVisible)
	{
		if (!isVisible)
		{

		}
	}
	
	protected override void V_Destroy()
	{
	}

	public override void EscapeHandle ()
	{
		// Cleared first, so the notice closes even when offline.
		cs_main.getInstance.getCsMM.clearMessage();		

		if(id == (int)DefSubject.SUBJ_MSG_RACING_LOGOUT )
		{
            
			//有連線的時候才做登出界註
			if(cs_net_sender.getInstance.isNetConnected())
			{
                cs_net_sender.getInstance.sendClientAction(
						(uint)cs_net_message_HorseRacing.CS_HORSERACING_UPDATE,
						cs_main.getInstance.getCsHorseRacing.tableType, 
						0);

				Debug.Log("// 回大廳");
				cs_main.getInstance.getPM.next_scene = NextSceneName.LOBBY;

				// Table and game ids are zeroed and next_scene is set to the lobby before runScene
				// starts loadScene.
				cs_player_self_data.getInstance.table_Info.game_table_id = 0;
				cs_player_self_data.getInstance.table_Info.game_id = 0;
				cs_main.getInstance.getPM.runScene("loadScene");
				cs_player_self_data.getInstance.LastGameIndex = (int)DefGobal.TOTAL_LOBBY_INDEX.HORSE_RACING_UN_LOGIN;
			}
		}
	}

}
