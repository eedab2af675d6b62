/*
 * Message that shows an amount formatted by GMethod.conversionCashPoint, with a single button that
 * sends client action 18 and closes the message.
 */
using UnityEngine;

public sealed class cs_ngui_message_CoinsToWinBack : cs_ngui_base
{
	private GameObject _btn_get_coins;
	
	private UILabel _label_num;
	
	private double _win;
	
	public cs_ngui_message_CoinsToWinBack( double win ) : base( true, false, null )
	{
		_prefabName = "message/panel_message_CoinsToWinBack";
		
		_pixelPerfect = false;
		
		_win = win;
	}
	
	override protected void V_Create()
	{
		_btn_get_coins = bindGameObject( "button_get_coins" );
		_label_num = bindLabel( "label_num" );
		
		_label_num.text = GMethod.conversionCashPoint( _win, 3, "," );
		
		setOrder( DefNguiOrder.MESSAGE );
	}
	
	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btn_get_coins ) == true )
			{
				// The two trailing arguments are sent as 0.
				cs_net_sender.getInstance.sendClientAction( 18u, 0, 0 );
				
				cs_main.getInstance.getCsMM.clearMessage();
			}
			
			// Any click is consumed, whichever object was clicked.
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
