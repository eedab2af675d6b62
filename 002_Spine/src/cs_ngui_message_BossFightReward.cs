/*
 * Boss fight reward message. content gives the reward type, coin amount and rank, and V_Create
 * fills the prize text from a string template for type 1 or 2. The share button starts hidden. A
 * HOTween sequence captures a screenshot after 1.5 s and shows the button 1.0 s later, so sharing
 * is offered only after an image has been taken.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_ngui_message_BossFightReward : cs_ngui_base
{
	private GameObject _btnClose;
	private GameObject _btnShare;
	private GameObject _title;
	private UILabel _labPrize;
	
	private int _rewardType;
	private double _coin;
	private int _rank;
	
	
	public cs_ngui_message_BossFightReward( ArrayList content ) : base( true, false, null )
	{
		_prefabName = "message/panel_message_BossFightReward";
		
		_pixelPerfect = false;

		// content must hold an int, a double and an int at positions 0 to 2, or these casts throw.
		_rewardType = (int)content[0];
		_coin = (double)content[1];
		_rank = (int)content[2];
	}
	
	override protected void V_Create()
	{
		_title = bindGameObject("message/Title");
		_btnClose = bindGameObject( "message/Close" );
		_btnShare = bindGameObject( "message/Share" );
		_labPrize = bindLabel( "message/Label" );
		_btnShare.SetActive(false);
		
		string message = string.Empty;
		// "#n" markers in the template become line breaks. Type 1 fills only the coin amount; type
		// 2 fills the rank and then the coin amount. Other types leave the label as the prefab set
		// it.
		if(_rewardType == 1) {
			message = cs_xml_data.getInstance.getStr(10534).Replace("#n","\n");
			_labPrize.text = string.Format(message,GMethod.conversionCashPoint(_coin,3,","));
		} else if(_rewardType == 2) {
			message = cs_xml_data.getInstance.getStr(10546).Replace("#n","\n");
			_labPrize.text = string.Format(message,_rank,GMethod.conversionCashPoint(_coin,3,","));
			// Type 2 drops the title and moves the close button to (300, 132).
			_title.SetActive(false);
			_btnClose.transform.localPosition = new Vector3(300,132,0);
		}
		Debug.LogWarning("_rewardType = "+_rewardType+", _labPrize = "+_labPrize.text);

		takeScreenshot();
	}
	
	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btnClose ) == true )
			{
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals( _btnShare ) == true )
			{
				cs_game_social gameSocial = cs_main.getInstance.getCsGs;
				
				// Without a Facebook login, a Share click just closes the message.
				if( gameSocial.isFacebookLogin() == false )
				{
					cs_main.getInstance.getCsMM.clearMessage();
					
					return true;
				}
				
				if( gameSocial.checkPublishPermissions() == true )
				{
					gameSocial.postImageToSN();
					cs_main.getInstance.getCsMM.clearMessage();
				}
				else
				{
					// Without publish permission, a login that asks for it is started and the
					// message stays open, so a later Share click can post.
					gameSocial.LogInWithPublishPermissions();
				}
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
	
	private void takeScreenshot()
	{
		// AutoKill disposes the sequence once it completes; total run time is 2.5 s.
		Sequence sequence = new Sequence( new SequenceParms().AutoKill( true ) );
		sequence.AppendInterval( 1.5f );
		sequence.AppendCallback( cbPostImage );
		sequence.AppendInterval( 1.0f );
		sequence.AppendCallback( cbShareBtn );
		
		sequence.Play();
	}
	
	private void cbPostImage()
	{
		cs_main.getInstance.getCsGs.screenPostImage();
		
		if( GameConfig.DEBUG )
			Debug.Log( "截圖" );
	}
	
	private void cbShareBtn()
	{
		_btnShare.SetActive( true );
	}
}
