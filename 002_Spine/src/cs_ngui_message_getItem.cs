/*
 * Shows the message panel for a received item card and hands the content list to loadMsgContent
 * when it is non-null. Clicking the open-bag button opens the local player's bag, notifies
 * SHOW_PLAYER_INFO_CALLBACK with a list holding that player's account id, and clears the message.
 * Any click is consumed, and the panel is drawn at the MESSAGE order.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 用來處理一般的訊息勸示跳出
/// </summary>
public class cs_ngui_message_getItem : cs_ngui_base
{
	//==================================================================
	//	public method
	//==================================================================
	public cs_ngui_message_getItem( System.Collections.ArrayList content )
		: base( true, false, null ) // 這個 msg 沒有自動關閉畫面的功能
	{
		_prefabName = "message/panel_message_getItemCard";

		_pixelPerfect = false;

		_content = content;
	}

	//==================================================================
	//	protected method
	//==================================================================
	protected override void V_Create()
	{
		_btn_openbag = bindGameObject("button_openbag");

		if( _content != null )
		{
			loadMsgContent( _content );
		}

		setOrder(DefNguiOrder.MESSAGE);
	}
	protected override bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btn_openbag ) )
			{
				// The bag and the notification both use the local player's own account id, not
				// anything from the message content.
				PanelPlayerInfoControl.ShowBag((int)cs_player_self_data.getInstance.full_show_info.accID);

				ArrayList _content = new ArrayList();
				_content.Add(cs_player_self_data.getInstance.full_show_info.accID);
				CommonSubject.Instance.SubjectNotify(CommonSubjectEnum.SHOW_PLAYER_INFO_CALLBACK, _content);

				cs_main.getInstance.getCsMM.clearMessage();
			}
			return true;
		}

		return false;
	}

	protected override void V_postVisible( bool isVisible )
	{
	}

	protected override void V_Destroy()
	{
	}

	//==================================================================
	//	private property
	//==================================================================
	private GameObject _btn_openbag;

	private System.Collections.ArrayList _content;
	private UILabel _label_content;

}
