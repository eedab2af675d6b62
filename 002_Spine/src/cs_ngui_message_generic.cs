/*
 * Shows a confirm-style message panel whose main text is built from the content list, with
 * optional icon, number and button-label overrides. The constructor only stores its arguments;
 * V_Create binds the prefab widgets and fills them, calling ComposeMainText only when content has
 * at least two entries. The green button's click runs the callback once with CONFIRM and then
 * clears the message through the message manager.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 用來處理一般的訊息勸示跳出，
/// 此處會混用 Wing 的 string table 來處理 Content 中途有參數需要置入的狀況
/// content 的組成方式
/// "0" :Wing 的 string table 中的 0 欄
/// "1" :string
/// </summary>
public class cs_ngui_message_generic : cs_ngui_base
{
	//==================================================================
	//	public method
	//==================================================================
	/// <param name="content">會被這樣解析
	/// 0: int, (0:id,1:string)
	/// if "0", 1: id and 2: pargram true
	/// if "1", 1: string
	/// </param>
	public cs_ngui_message_generic( System.Collections.ArrayList content, string numberText, DelegateMsgCallback callback, string bigIconName, string numberIconName, string buttonGText )
		: base( true, false, null ) // 這個 msg 沒有自動關閉畫面的功能
	{
		_prefabName = "message/panel_message_generic";
		_pixelPerfect = false;

		// Entry 0 selects the text source (0, 1 or 2); the rest is read by ComposeMainText
		// according to that value.
		_content = content;
		_callback = callback;
		_numberText = numberText;

		_bigIconName = bigIconName;
		_numberIconName = numberIconName;

		_buttonGText = buttonGText;
	}

	//==================================================================
	//	protected method
	//==================================================================
	protected override void V_Create()
	{
		_buttonGreen = bindGameObject( "ButtonGreen" );
		_localizeMainText = bindGameObject( "MainText" ).GetComponent<UILocalize>();

		_spriteBigIcon = bindSprite( "BigIcon/Sprite" );
		_spriteNumberIcon = bindSprite( "Quantity/NumberIcon" );

		_labelMainText = bindLabel( "MainText" );
		_labelNumber = bindLabel( "Quantity/Number" );
		_labelButtonG = bindLabel( "ButtonGreen/Label" );

		_tableNumber = bindGameObject( "Quantity" ).GetComponent<UITable>();

		// Fewer than two entries leaves the prefab's own main text untouched.
		if( _content != null && _content.Count >= 2 )
		{
			ComposeMainText();
		}

		// Each override below applies only when non-empty, so null or "" keeps the sprite or label
		// set in the prefab.
		if( string.IsNullOrEmpty( _bigIconName ) == false )
		{
			_spriteBigIcon.spriteName = _bigIconName;
		}

		if( string.IsNullOrEmpty( _numberIconName ) == false )
		{
			_spriteNumberIcon.spriteName = _numberIconName;
		}

		if( string.IsNullOrEmpty( _buttonGText ) == false )
		{
			_labelButtonG.text = _buttonGText;
		}

		// The number text is set unconditionally, so a null numberText is passed straight to the
		// label.
		_labelNumber.text = _numberText;

		// 這時候 Repostion，可以讓數字正確的落在正中央
		_tableNumber.Reposition();
	}

	protected override bool V_OnNguiWndEvent( aNguiEvent e )
	{
		// Every click is consumed (returns true), but only the green button acts; non-click events
		// return false.
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _buttonGreen ) )
			{
				if( _callback != null )
				{
					_callback( MsgUserResponse.CONFIRM );
					// Clearing the field makes the callback fire at most once even if the button
					// is clicked again before the panel is gone.
					_callback = null;
				}

				cs_main.getInstance.getCsMM.clearMessage();
			}
			return true;
		}

		return false;
	}

	//==================================================================
	//	private method
	//==================================================================
	// 使用 content 資料組成 Main Text
	// content 的形式
	// content "0"
	// content[ 1 ] :int -> string table 中的 0 欄位，
	// if "1" content[ 1 ] -> (int)string ID of Wing
	// if "2" content[ 1 ] -> string
	private void ComposeMainText()
	{
		// Entry 0 must be a boxed int; any value other than 0, 1 or 2 leaves the label text as it
		// was.
		int iTextType = ( int )_content[ 0 ];

		if( iTextType == 0 )
		{
			string sLocalizeId = string.Empty + ( int )_content[ 1 ];
			string sText = GMethod.getLocalizeString( sLocalizeId );
			int i = 0;
			
			// Fills {0}, {1}, ... in order from content[2], content[3], ...; it stops at the first
			// index missing from the text or when content runs out. Example: text "Win {0} of {1}"
			// with content [0, 17, "3", "5"] gives "Win 3 of 5".
			while( sText.Contains( string.Format( "{{{0}}}", i ) ) && ( _content.Count > ( i + 2 ) ) )
			{
				sText = sText.Replace( string.Format( "{{{0}}}", i ), _content[ i + 2 ].ToString() );
				i++;
			}

			_labelMainText.text = sText;
		}
		else if( iTextType == 1 )
		{
			// 使用 String ID 來取得 String 
			int iStringID = ( int )_content[ 1 ];
			string sMsgContent = cs_xml_data.getInstance.getStr( iStringID );

			#region debug msg
			// An unknown id is shown as the bare number so the panel still displays something.
			if( string.IsNullOrEmpty( sMsgContent ) )
			{
				Debug.LogError( "未知的string id " + iStringID );
				_labelMainText.text = string.Empty + iStringID;
			}
			else // ( string.IsNullOrEmpty( sMsgContent ) )
			{
				sMsgContent = sMsgContent.Replace( "\\n", string.Empty );
				sMsgContent = sMsgContent.Replace( "\n", string.Empty );
				// "%s1" and "%s2" must be replaced before plain "%s"; otherwise "%s1" would become
				// "{0}1". Real line breaks are stripped first, so "#n" is the only thing that
				// produces a newline.
				sMsgContent = sMsgContent.Replace( "%s1", "{0}" );
				sMsgContent = sMsgContent.Replace( "%s2", "{1}" );
				sMsgContent = sMsgContent.Replace( "%s", "{0}" );
				sMsgContent = sMsgContent.Replace( "#n", "\n" );
				_labelMainText.text = sMsgContent;
			} // ( string.IsNullOrEmpty( sMsgContent ) )
			#endregion debug msg

			// When entry 2 is true, entry 3 must be an object[] of arguments; they fill the
			// {0}/{1} slots made above.
			if( ( bool )_content[ 2 ] == true )			// 1: yes => need param to compose the text
			{
				object[] containParams = postProcessParam( iStringID, ( object[] )_content[ 3 ] );
				_labelMainText.text = string.Format( _labelMainText.text, containParams );
			}
		}
		else if( iTextType == 2 )
		{
			// 直接使用 String
			_labelMainText.text = ( string )_content[ 1 ];
		}

		if( GameConfig.DEBUG == true )
		{
			Debug.Log( _labelMainText.text );
		}

	}

	//==================================================================
	//	private property
	//==================================================================
	private DelegateMsgCallback _callback;
	private System.Collections.ArrayList _content;
	private string _numberText;
	private string _bigIconName;
	private string _numberIconName;
	private string _buttonGText;

	private UILocalize _localizeMainText;

	private GameObject _buttonGreen;

	private UISprite _spriteBigIcon;
	private UISprite _spriteNumberIcon;

	private UILabel _labelMainText;
	private UILabel _labelNumber;
	private UILabel _labelButtonG;

	private UITable _tableNumber;
}
