/*
 * Message that shows a bonus win amount with two buttons. Each button sends that amount to the
 * server in a different request.
 */
using UnityEngine;

public class cs_ngui_message_BonusTest : cs_ngui_base
{
	private GameObject _btn_enter1;
	
	private GameObject _btn_enter2;
	
	private UILabel _label_win;
	
	private int _num;
	
	private double _win;
	
	public cs_ngui_message_BonusTest( double win ) : base( true, false, null )
	{
		_prefabName = "message/panel_message_BonusTest";
		
		_pixelPerfect = false;
		
		_win = win;
	}
	
	override protected void V_Create()
	{
		_btn_enter1 = bindGameObject( "button_enter1" );
		_btn_enter2 = bindGameObject( "button_enter2" );
		_label_win = bindLabel( "label_win" );
		
		// The amount is shown with plain double ToString, without cash formatting.
		_label_win.text = _win.ToString();
		
		setOrder( DefNguiOrder.MESSAGE );
	}
	
	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btn_enter1 ) == true )
			{
				// This button also closes the message after sending.
				cs_net_sender_slots.getInstance.sendLeaveBonusGame( _win );
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals( _btn_enter2 ) == true )
			{
				// Unlike the first button, this one leaves the message open after sending.
				cs_net_sender_slots.getInstance.sendCollectBonusGame( _win );
			}
			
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
}
