/*
 * A two-button message box built from a content list. The content is shown through loadMsgContent,
 * and OK or No passes the same list to the confirm or cancel callback before the message is
 * cleared.
 */
using UnityEngine;
using System.Collections;

public sealed class cs_ngui_message_0 : cs_ngui_base
{
	private GameObject _btn_ok;
	
	private GameObject _btn_no;
	
	private UILabel _label_title;
	
	private ArrayList _content;
	
	public cs_ngui_message_0( ArrayList content ) : base( true, false, null )
	{
		_prefabName = "message/panel_message_0";
		
		_pixelPerfect = false;
		
		_content = content;
		
	}
	
	override protected void V_Create()
	{
		_btn_ok = bindGameObject( "button_ok" );
		_btn_no = bindGameObject( "button_no" );
		_label_title = bindLabel( "obj_title/label_title" );
		
		_label_title.gameObject.SetActive(false);
		
		if( _content != null )
		{
			loadMsgContent( _content );
			
			// content[0] picks a variant. Only variant 1 with content[1] equal to 7015 shows the
			// title, filled from string id 7018; other variants leave it hidden.
			switch( (int)_content[0] )
			{
			case 2:
				break;
				
			case 0:
				break;
				
			case 1:
				int s_id = (int)_content[1];
				if( s_id == 7015 )
				{
					_label_title.gameObject.SetActive(true);
					_label_title.text = cs_xml_data.getInstance.getStr(7018);
				}
				break;
			}
		}	
		
		setOrder( DefNguiOrder.MESSAGE );
	}
	
	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btn_ok ) == true )
			{
				enterMsgCallback( _content );
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals( _btn_no ) == true )
			{
				EscapeHandle();
			}
			
			// Any click is reported as handled, even one on neither button.
			return true;
		}
		
		return false;
	}
	
	override protected void V_postVisible( bool isVisible )
	{
	}
	
	override protected void V_Destroy()
	{
		
	}
	
	public override void EscapeHandle()
	{
		cancelMsgCallback( _content );
		
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
