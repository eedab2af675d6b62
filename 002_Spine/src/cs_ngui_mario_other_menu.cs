/*
 * Shows the seat panels for the other players at the table. Each seat id is bound to one info_N
 * group of the loaded prefab. A menu_info holds that group's face button, level and gold labels,
 * floating-label anchor and win badges. Notifications from the player-info, table and game-state
 * subjects arrive in V_OnNguiBridge, which maps each one to a seat and updates that seat's
 * menu_info. bindFromSeatID must run for a seat before its notifications can reach it; otherwise
 * isContainsKey logs an error and the update is dropped. Events about the local player's own net
 * id or seat are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public sealed class cs_ngui_mario_other_menu : cs_ngui_base
{
	private GameObject _btn_auto;
	private UILabel _label_bet;
	private int _mario_type;
	/// <summary>
	/// Keyed by seat id. Entries are added only by bindFromSeatID and never removed, so a seat's
	/// widgets stay bound for the life of the panel.
	/// </summary>
	private Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();
	
	/// <summary>
	/// type picks the prefab variant (1, 2 or 3) and is kept in _mario_type, which later decides
	/// the draw order and whether a double badge is bound.
	/// </summary>
	public cs_ngui_mario_other_menu(int type) : base( false, false, null )
	{
		_mario_type = type;
		
		if (type == 1)
			_prefabName = "inGameMario/panel_mario_other_menu";
		
		if (type == 2)
			_prefabName = "inGameMario/panel_mario2_other_menu";

		if (type == 3)
			_prefabName = "inGameMario/panel_mario3_other_menu";
		
		_pixelPerfect = false;
		
		// Registers with the three subjects whose notifications V_OnNguiBridge sorts by subject
		// kind.
		attachObesrvCb (InGameTableObs.Instance);
		attachObesrvCb (PlayInfoObs.Instance);
		attachObesrvCb (GameStateObs.Instance);
	}
	
	
	override protected void V_Create()
	{
		// Type 3 gets its own order; types 1 and 2 share the MARIO2 order.
		if(_mario_type == 3)
			setOrder( DefNguiOrder.MARIO3_OTHER_MENU );
		else
			setOrder( DefNguiOrder.MARIO2_OTHER_MENU );
	}
	
	
	
	
	
	/// <summary>
	/// Routes each notification to one seat's menu_info. args is an untyped ArrayList, so each case
	/// casts its items by position, and a wrong type at a position throws InvalidCastException.
	/// </summary>
	override protected void V_OnNguiBridge( Subject suject, int notify_kind, ArrayList args )
	{
		if( suject.getSubjectKind() == SubjectKind.PLAYER_INFO )
		{
			switch( notify_kind )
			{
			// args holds net id, new level and added XP. The net id is turned into a seat id, and
			// -1 from that lookup means no seat, so nothing is updated.
			case 1000:
			{
				uint net_id = (uint)args[ 0 ];
				
				if( net_id != cs_player_self_data.getInstance.net_id )
				{
					int seat_id = cs_main.getInstance.getCsMc.getSeatIdFromNetId( net_id );
					
					if( seat_id != -1 && isContainsKey( seat_id ) )
					{
						_info_buf[ seat_id ].setLevel( (uint)args[ 1 ], (int)args[ 2 ] );
					}
				}
			}		
			break;
			
			// Same net-id-to-seat path as the case above, with args[1] as the new gold amount.
			case 1001:
			{
				uint net_id = (uint)args[ 0 ];
				
				if( net_id != cs_player_self_data.getInstance.net_id )
				{
					int seat_id = cs_main.getInstance.getCsMc.getSeatIdFromNetId( net_id );
					
					if( seat_id != -1 && isContainsKey( seat_id ) )
					{
						_info_buf[ seat_id ].setGold( (double)args[ 1 ] );
					}
				}
			}		
			break;
			}
		}
		
		else if( suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE )
		{
			switch( notify_kind )
			{
			// args holds net id and seat id. Gold, level and face come from the stored player
			// data, and the level is set with 0 added XP so no floating label is spawned.
			case 1000:
			{
				uint net_id = (uint)args[ 0 ];
				int seat_id = (int)args[ 1 ];
				
				cs_player_data player_data = cs_main.getInstance.getCsMc.getMarioPlayerData( net_id );
				
				if( player_data != null && isContainsKey( seat_id ) )
				{
					_info_buf[ seat_id ].setGold( player_data.full_show_info.money );
					 _info_buf[ seat_id ].setLevel( player_data.full_show_info.main_level, 0 );
					_info_buf[ seat_id ].showFace( player_data.full_show_info );
				}			
			}		
			break;
			
			// init returns the seat to its empty state and hides the face button, which also stops
			// the game-state badge updates for that seat.
			case 1001:
			{
				int seat_id = (int)args[ 0 ];
				
				if( isContainsKey( seat_id ) )
				{
					_info_buf[ seat_id ].init();
				}
			}		
			break;
			}
		}
		
		else if( suject.getSubjectKind() == SubjectKind.GAME_STATE )
		{
			switch( notify_kind )
			{
			// Every game-state case checks that the face button is active, so seats left empty by
			// init or never shown are skipped. This case hides all six badges.
			case 1001:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showMegaWin( false );
					_info_buf[ seat_id ].showTrain( false );
					_info_buf[ seat_id ].showWinExtra( false );
					_info_buf[ seat_id ].showDouble( false );
				}	
			}
			break;
			
			// args[1] is the gold change; showAddGold itself ignores a change of 0.
			case 999:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID )
				{
					double num_chg = (double)args[ 1 ];
					
					if( isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
					{
						_info_buf[ seat_id ].showAddGold( num_chg );
					}
				}
			}		
			break;
			
			// Cases 1007 to 1023 each show one badge and hide the other five, so after any of them
			// at most one of these badges is visible for the seat.
			case 1007:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showBigWin( true );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showMegaWin( false );
					_info_buf[ seat_id ].showTrain( false );
					_info_buf[ seat_id ].showWinExtra( false );
					_info_buf[ seat_id ].showDouble( false );
				}
			}
			break;
			
			case 1008:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showJackpot( true );
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showMegaWin( false );
					_info_buf[ seat_id ].showTrain( false );
					_info_buf[ seat_id ].showWinExtra( false );
					_info_buf[ seat_id ].showDouble( false );
				}
			}
			 break;
			
			case 1009:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showMegaWin( true );
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showTrain( false );
					_info_buf[ seat_id ].showWinExtra( false );
					_info_buf[ seat_id ].showDouble( false );
				}
			}
			break;
			
			case 1020:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showWinExtra( true );
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showMegaWin( false );
					_info_buf[ seat_id ].showTrain( false );
					_info_buf[ seat_id ].showDouble( false );
				}
			}
			break;
			
			case 1021:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showTrain( true );
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showMegaWin( false );
					_info_buf[ seat_id ].showWinExtra( false );
					_info_buf[ seat_id ].showDouble( false );
				}
			}
			break;
			
			case 1023:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showDouble( true );
					_info_buf[ seat_id ].showTrain( false );
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showMegaWin( false );
					_info_buf[ seat_id ].showWinExtra( false );
				}
			}
			break;
			
			// Hides the big win, jackpot, mega win and double badges. The win-extra badge is
			// hidden only when args[1] is true, and the train badge is left as it is.
			case 1150:
			{
				int seat_id = (int)args[ 0 ];
				
				if( seat_id != cs_player_self_data.getInstance.SeatID && isContainsKey( seat_id ) && _info_buf[ seat_id ]._btn_face.activeSelf == true )
				{
					_info_buf[ seat_id ].showBigWin( false );
					_info_buf[ seat_id ].showJackpot( false );
					_info_buf[ seat_id ].showMegaWin( false );
					
					bool finish = (bool)args[ 1 ];
					
					
					if( finish == true )
						_info_buf[ seat_id ].showWinExtra( false );
					 	
					_info_buf[ seat_id ].showDouble( false );
				}
			}		
			break;
			}
		}
	}
	
	override protected void V_postVisible( bool isVisible )
	{
		// Visibility toggles the whole panel object, so all seats hide and show together.
		_panelGameObj.SetActive( isVisible );
	}
	
	override protected void V_Destroy()
	{
		
	}
	
	/// <summary>
	/// Binds the widgets under child info_{ui_index} to seat_id; for example, seat 4 with ui_index
	/// 2 uses info_2/button_face and its siblings. Dictionary.Add throws ArgumentException if
	/// seat_id is already bound. The double badge is bound only for type 2; other types pass null,
	/// which init and showDouble check for.
	/// </summary>
	public void bindFromSeatID( int seat_id, int ui_index )
	{
		_info_buf.Add( seat_id, new menu_info( bindGameObject( string.Format( "info_{0}/button_face", ui_index ) ),
											bindLabel( string.Format( "info_{0}/label_level_num", ui_index ) ),
											bindLabel( string.Format( "info_{0}/label_gold_num", ui_index ) ),
											bindGameObject( string.Format( "info_{0}/anim_root", ui_index ) ),
											bindGameObject( string.Format( "info_{0}/bigwin_obj", ui_index ) ),
											bindGameObject( string.Format( "info_{0}/jackpot_obj", ui_index ) ),
											bindGameObject( string.Format( "info_{0}/megawin_obj", ui_index ) ),
											bindGameObject( string.Format( "info_{0}/train_obj", ui_index ) ),
											bindGameObject( string.Format( "info_{0}/winextra_obj", ui_index ) ),
												_mario_type == 2 ? bindGameObject( string.Format( "info_{0}/double_obj", ui_index ) ) : null ) );
	}
	
	/// <summary>
	/// Guards every dictionary lookup in V_OnNguiBridge. An unbound seat is logged as an error and
	/// reported false instead of letting the indexer throw KeyNotFoundException.
	/// </summary>
	private bool isContainsKey( int seat_id )
	{
		if( _info_buf.ContainsKey( seat_id ) == true )
		{
			return true;
		}
		else
		{
			Debug.LogError( "_info_buf overflow : " + seat_id );
			return false;
		}
	}
	
	/// <summary>
	/// isFull true moves the panel to y = -1000; false returns it to the local origin.
	/// </summary>
	public void changeMode( bool isFull )
	{
		if( isFull == true )
		{
			_panelGameObj.transform.localPosition = new Vector3( 0, -1000, 0 );
		}
		else
		{
			_panelGameObj.transform.localPosition = new Vector3( 0, 0, 0 );
		}
	}
	
	/// <summary>
	/// Widgets of one seat. The face control is created once in the constructor and reused when the
	/// seat empties and fills again.
	/// </summary>
	private class menu_info
	{
		public GameObject _btn_face;
		
		private ObjectFaceControl _face;

		public UILabel _label_level;
		
		public UILabel _label_gold;
		
		public GameObject _anim_obj;

		private GameObject _bigwin_obj;

		private GameObject _jackpot_obj;

		private GameObject _megawin_obj;

		private GameObject _train_obj;

		private GameObject _winextra_obj;

		private GameObject _slotdouble_obj;
		
		public menu_info( GameObject btn_face, UILabel label_level, UILabel label_gold, GameObject anim_obj,
		                 GameObject bigwin_obj,	GameObject jackpot_obj, GameObject megawin_obj,
		                 GameObject train_obj, GameObject winextra_obj, GameObject slotdouble_obj )
		{
		    _btn_face = btn_face;
			_face = new ObjectFaceControl( _btn_face, ObjectFaceControl.GotoType.GoToProfile );
			_face.Create();
			_label_level = label_level;
			_label_gold = label_gold;
			_anim_obj = anim_obj;
			_bigwin_obj = bigwin_obj;
			_jackpot_obj = jackpot_obj;
			_megawin_obj = megawin_obj;
			_train_obj = train_obj;
			_winextra_obj = winextra_obj;
			_slotdouble_obj = slotdouble_obj;

			// Every seat starts in the empty state: labels at 0, face and all badges hidden.
			init();
		}
		
		public void init()
		{
		    _label_level.text = "0";
			_label_gold.text = "0";
			
			_btn_face.SetActive( false );
			_face.Hide(false,null);

			_bigwin_obj.SetActive( false );
			_jackpot_obj.SetActive( false );
			_megawin_obj.SetActive( false );
			_train_obj.SetActive( false );
			_winextra_obj.SetActive( false );

			if(_slotdouble_obj != null) {
				_slotdouble_obj.SetActive( false );
			}
		}
		
		public void setGold( double num )
		{
			_label_gold.text = GMethod.conversionCash( num, 0 );
		}
		
		/// <summary>
		/// Always rewrites the level label. A non-zero add_num also spawns a floating label; for
		/// example, add_num 5 shows "+ 5 XP".
		/// </summary>
		public void setLevel( uint num, int add_num )
		{
		    _label_level.text = string.Empty+num;

			if(0 != add_num) {
				string path = "_prefab/jump_label";
				GameObject original = ResourcesBundleLoader.Load( path, typeof(GameObject) ) as GameObject;
				if( original == null ) Debug.LogError( string.Format( "missing prefab: {0}", path ) );
				
				GameObject jump_label = MonoBehaviour.Instantiate( original ) as GameObject;
				// In Unity, setting the parent keeps the world transform. The prefab's local
				// scale, position and rotation are copied back afterwards to place the label
				// relative to _anim_obj.
				jump_label.transform.parent = _anim_obj.transform;
				jump_label.transform.localScale = original.transform.localScale;
				jump_label.transform.localPosition = original.transform.localPosition;
				jump_label.transform.localRotation = original.transform.localRotation;
				UILabel upAndDown_label = jump_label.transform.Find( "Label" ).GetComponent<UILabel>();
				upAndDown_label.text = "+ "+add_num+" XP";
			}
		}

		/// <summary>
		/// Only spawns a yellow floating label and leaves the gold label unchanged. A change of
		/// 1500 shows "+ 1500"; 0 spawns nothing.
		/// </summary>
		public void showAddGold( double num )
		{
			if(num != 0 ) {
				string path = "_prefab/jump_label";
				GameObject original = ResourcesBundleLoader.Load( path, typeof(GameObject) ) as GameObject;
				if( original == null ) Debug.LogError( string.Format( "missing prefab: {0}", path ) );
				
				GameObject jump_label = MonoBehaviour.Instantiate( original ) as GameObject;
				jump_label.transform.parent = _anim_obj.transform;
				jump_label.transform.localScale = original.transform.localScale;
				jump_label.transform.localPosition = original.transform.localPosition;
				jump_label.transform.localRotation = original.transform.localRotation;
				UILabel upAndDown_label = jump_label.transform.Find( "Label" ).GetComponent<UILabel>();
				upAndDown_label.color = Color.yellow;
				upAndDown_label.text = "+ "+num;
			}
		}

		/// <summary>
		/// Shows the face control with the player's data, then activates the button. V_OnNguiBridge
		/// checks that button before touching the seat's badges.
		/// </summary>
		public void showFace(cs_player_full_show_info fullInfo)
		{
			_face.Show(null);
			_face.SetData(fullInfo);
			
			_btn_face.SetActive( true );
		}

		public void showBigWin( bool show )
		{
			_bigwin_obj.SetActive( show );
		}
		
		public void showJackpot( bool show )
		{
			_jackpot_obj.SetActive( show );
		}
		
		public void showMegaWin( bool show )
		{
			_megawin_obj.SetActive( show );
		}
		
		public void showTrain( bool show )
		{
			_train_obj.SetActive( show );
		}

		public void showWinExtra( bool show )
		{
			_winextra_obj.SetActive( show );
		}

		/// <summary>
		/// Does nothing for prefab types without a double badge, where the field is null.
		/// </summary>
		public void showDouble( bool show )
		{
			if(_slotdouble_obj == null) {
				return;
			}
			_slotdouble_obj.SetActive( show );
		}
	}
}
