/*
 * Builds the lobby game list and switches it between the main, slot and other-game views. Switch
 * collects table data from the XML for the chosen view. SetAllTableDatas sorts that data by SortId
 * and packs it into columns that each hold one big table or two small ones. The scroll view then
 * creates ObjectMixedMainTable columns through CreateTable and fills them through UpdateTableData.
 * V_OnNguiBridge reacts to lobby notifications: it sets the current house, music and visibility,
 * or it loads a game scene after the player leaves a game.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

public class PanelMainSelectTableControl : UIBasePanelControl
{
	public enum Type
	{
		Main,
		Slot,
		OtherGame,
	}

	private PanelMainSelectTable _panelTable;
	/// <summary>
	/// Each inner list is one scroll column: either a single big table, or two small tables with an
	/// empty placeholder as the second when no partner exists.
	/// </summary>
	private List<List<ITableData>> _allTableDatas = new List<List<ITableData>>();

	public PanelMainSelectTableControl() : base( false, false )
	{
		// Observers are attached in the constructor so lobby notifications reach V_OnNguiBridge
		// even before the panel is shown.
		AttachObesrvCb( LobbyTableObs.Instance );
		AttachObesrvCb( CommonObs.Instance );
		AttachObesrvCb( MonopolyObs.Instance );
	}

	protected override string PrefabName { get { return "lobby/SelectTable/PanelMainSelectTable"; } }

	public Type CurrentType { get; private set; }

	protected override void V_Create()
	{
		_panelTable = ( PanelMainSelectTable )_uiObj;
		// The item factory is set here, before any Switch call hands the scroll view its content.
		_panelTable.ScrollView.onItemCreate = CreateTable;

		_panelTable.ButtonSlotGame.AddEvent( OnClickSlotGame );
		_panelTable.ButtonOtherGame.AddEvent( OnClickOtherGame );
		_panelTable.SetOrder( DefNguiOrder.BASE );
	}

	public void Switch( Type type, int gameIndex = 0 )
	{
		CurrentType = type;

		// The main view keeps both category buttons and a 1048-wide panel. The slot and other-game
		// views hide the buttons and widen the panel to 1600. The height is always 600.
		float width = 1048f;
		switch( CurrentType )
		{
			case Type.Main:
				_panelTable.ButtonSlotGame.gameObject.SetActive( true );
				_panelTable.ButtonOtherGame.gameObject.SetActive( true );
				width = 1048f;

				AddLobbyTableData();
				break;
			case Type.Slot:
				_panelTable.ButtonSlotGame.gameObject.SetActive( false );
				_panelTable.ButtonOtherGame.gameObject.SetActive( false );
				width = 1600f;

				AddSlotTableData();
				break;
			case Type.OtherGame:
				_panelTable.ButtonSlotGame.gameObject.SetActive( false );
				_panelTable.ButtonOtherGame.gameObject.SetActive( false );
				width = 1600f;

				AddOtherTableData();
				break;
			default:

				break;
		}

		// The panel is resized before repositioning. The content count is the number of columns,
		// not the number of tables.
		_panelTable.ScrollView.GetComponent<UIPanel>().SetRect( 0, 0, width, 600 );
		_panelTable.ScrollView.Reposition();
		_panelTable.ScrollView.SetContent<ObjectMixedMainTable>( _allTableDatas.Count, UpdateTableData, false );
	}
	
	private IEnumerator DelayTurnPage( int turnNumber )
	{
		yield return null;

		_panelTable.ScrollView.TurnPage( turnNumber );
	}

	/// <summary>
	/// Maps each lobby XML entry by its machine type. House entries become entrance tiles and
	/// unknown types become empty placeholders. Entries whose lookup returns null are dropped.
	/// </summary>
	private void AddLobbyTableData()
	{
		List<ITableData> list = new List<ITableData>();

		foreach( KeyValuePair<int, cs_lobby_data_xml> element in cs_xml_data.getInstance.XmlLobbyDataDic )
		{
			cs_lobby_data_xml xmlData = element.Value;
			ITableData tableData = null;
			switch( xmlData.Type )
			{
				case cs_lobby_data_xml.MachineType.Slot:
					tableData = DatasManager.Get<GameTableDatas>().GetDataBySlotId( xmlData.getGame_id );
					break;
				case cs_lobby_data_xml.MachineType.Scratch:
					tableData = DatasManager.Get<GameTableDatas>().GetDataByScratchId( xmlData.getGame_id );
					break;
				case cs_lobby_data_xml.MachineType.Other:
					tableData = DatasManager.Get<GameTableDatas>().GetDataByThemeName( xmlData.Theme );
					break;
				case cs_lobby_data_xml.MachineType.House:
					tableData = new EntranceTableData( xmlData.Theme );
					break;
				default:
					tableData = new EmptyTableData( 9999 );
					break;
			}
			
			if( tableData != null )
			{
				tableData.SortId = xmlData.getSort_id;
				tableData.IsBig = xmlData.IsBig;
                // Top label 1 gives the New badge, 2 gives Activities, and any other value gives
                // no badge.
                switch (xmlData.getTop_label)
                {
                    case 1:
                        tableData.TopType = DefSlot.TableTopType.New;
                        break;
                    case 2:
                        tableData.TopType = DefSlot.TableTopType.Activities;
                        break;
                    default:
                        tableData.TopType = DefSlot.TableTopType.Delete;
                        break;
                }

				list.Add( tableData );
			}
		}
		SetAllTableDatas( list );
	}

	private void AddSlotTableData()
	{
		List<ITableData> list = new List<ITableData>();

		// SortId bands: activity slots use their own ActivitySortID, favourites use 10000 plus
		// order, and others use 20000 plus order. For example, a favourite with order 5 gets 10005
		// and sorts ahead of a non-favourite with order 1, which gets 20001.
		int SortPad_1 = 10000;
		int SortPad_2 = 20000;

		foreach( KeyValuePair<int, cs_slots_data_xml> element in cs_xml_data.getInstance.XmlSlotDataDic )
		{
			int id = element.Key;

			// Ids listed in OTHER_GAME_NAME are left out of the slot view.
			if( DefOtherGame.OTHER_GAME_NAME.ContainsKey( id ) )
				continue;

			SlotTableData data = ( SlotTableData )DatasManager.Get<GameTableDatas>().GetDataBySlotId( id );
            if (data.IsActivities)
            {
                data.SortId = data.ActivitySortID;
            }
            else if (data.IsFavorite == true)
            {
                data.SortId = SortPad_1 + element.Value.getOrder;
            }
            else
            {
                data.SortId = SortPad_2 + element.Value.getOrder;
            }
            

			data.IsBig = element.Value.IsBig;

            // Activities takes precedence over New when a slot is both.
            if (data.IsActivities)
            {
                data.TopType = DefSlot.TableTopType.Activities;
            }
            else if (data.IsNewSlot)
            {
                data.TopType = DefSlot.TableTopType.New;
            }
            else
            {
                data.TopType = DefSlot.TableTopType.Delete;
            }

			list.Add( data );
		}

		SetAllTableDatas( list );
	}

	private void AddOtherTableData()
	{
		List<ITableData> list = new List<ITableData>();
		foreach( KeyValuePair<int, cs_othergame_lobby_xml> element in cs_xml_data.getInstance.XmlOthergameLobbyDic )
		{
			// Themes with no matching table data are skipped.
			GameTableData data = DatasManager.Get<GameTableDatas>().GetDataByThemeName( element.Value.Theme );
			if( data != null )
			{
				data.SortId = element.Value.Order;
				data.IsBig = element.Value.IsBig;
				switch( element.Value.TopLabel )
				{
					case 1:
						data.TopType = DefSlot.TableTopType.New;
						break;
					case 2:
						data.TopType = DefSlot.TableTopType.Activities;
						break;
					default:
                        data.TopType = DefSlot.TableTopType.Delete;
						break;
				}
				list.Add( data );
			}
		}
		SetAllTableDatas( list );
	}
    /// <summary>
    /// 分類
    /// </summary>
    private void SetAllTableDatas( List<ITableData> datas )
	{
		// The column list is rebuilt from scratch, and the input list is sorted in place.
		_allTableDatas.Clear();

		datas.Sort( ( x, y ) => { return x.SortId.CompareTo( y.SortId ); } );

		List<ITableData> sameDatas = null;
		// Example: sorted small A, big B, small C, small D, small E become [A, empty], [B], [C,
		// D], [E, empty].
		for( int i = 0, cnt = datas.Count; i < cnt; i++ )
		{
			ITableData data = datas[i];
			// A big table first closes any pending small one by padding it with an empty
			// placeholder, then takes a column of its own.
			if( data.IsBig )
			{
				if( sameDatas != null )
				{
					sameDatas.Add( new EmptyTableData( 9999 ) );
					_allTableDatas.Add( sameDatas );
					sameDatas = null;
				}
				_allTableDatas.Add( new List<ITableData> { data } );
			}
			else
			{
				if( sameDatas == null )
				{
					sameDatas = new List<ITableData> { data };
					// A small table that is last in the list and has no partner is padded at once,
					// because the loop ends here.
					if( i == cnt - 1 )
					{
						sameDatas.Add( new EmptyTableData( 9999 ) );
						_allTableDatas.Add( sameDatas );
						sameDatas = null;
					}
				}
				else
				{
					sameDatas.Add( data );
					_allTableDatas.Add( sameDatas );
					sameDatas = null;
				}
			}
		}
	}

	/// <summary>
	/// Returns the index of the last column that holds a game table whose Id equals gameIndex. It
	/// returns 0 when gameIndex is 0 or less, or when nothing matches.
	/// </summary>
	private int FindTurnNumber( int gameIndex )
	{
		int turnNumber = 0;
		if( gameIndex > 0 )
		{
			for( int i = 0, cnt = _allTableDatas.Count; i < cnt; i++ )
			{
				foreach( ITableData data in _allTableDatas[i] )
				{
                    //以index服用當找開的game ID
                    if (data is GameTableData && ((GameTableData)data).Id == gameIndex)
                    {
                        turnNumber = i;
                    }
				}
			}
		}
		return turnNumber;
	}

	private Transform CreateTable( Transform parent )
	{
		ObjectMixedMainTableControl control = new ObjectMixedMainTableControl( parent.gameObject );
		control.Create().Show();
		return control.UIObj.transform;
	}

	private void UpdateTableData( ObjectMixedMainTable obj, int index )
	{
		// Indexes beyond the column list are ignored. The second argument is true only in the slot
		// view.
		if( index < _allTableDatas.Count )
		{
			obj.UIControl.To<ObjectMixedMainTableControl>().SetData( _allTableDatas[index], CurrentType == Type.Slot );
		}
	}

	private void OnClickSlotGame( GameObject button )
	{
		// This logs the button, then raises notification 1013, the same kind that V_OnNguiBridge
		// handles by switching to the slot view.
		cs_net_sender.getInstance.sendNewPlayerLog( DefButtonID.SlotGame, 0 );
		LobbyTableSubject.Instance.SubjectNotify( 1013 );
	}

	private void OnClickOtherGame( GameObject button )
	{
		cs_net_sender.getInstance.sendNewPlayerLog( DefButtonID.OtherGame, 0 );
		LobbyTableSubject.Instance.SubjectNotify( 1030 );
	}

	/// <summary>
	/// Only LOBBY_TABLE notifications are handled; every other subject is ignored.
	/// </summary>
	protected override void V_OnNguiBridge( Subject suject, int notify_kind, ArrayList args )
	{
		if( suject.getSubjectKind() == SubjectKind.LOBBY_TABLE )
		{
			switch( notify_kind )
			{
				case 1000:	// 離開遊戲
					// args[0] is the game id and args[2] is a flag. With the flag set, the id
					// picks the game to reopen: above 70000 and below 80000 for scratch, then
					// 80000, 90001, 110001, 100001 and 120001 for the others. Each game reopens
					// only when its QuickPlayID is not -1.
					int id = ( int )args[0];
					if( ( bool )args[2] == true && id > 70000 && id < 80000 )
					{
						if( cs_main.getInstance.getCsScratch.QuickPlayID != -1 )
						{
							cs_net_sender.getInstance.sendAskGetScratchAllInfo();
							cs_player_self_data.getInstance.table_Info.game_id = 15;
							cs_main.getInstance.getPM.next_scene = "_InGameScratch";
							cs_main.getInstance.getPM.runScene( "loadScene" );
						}
					}
					else if( ( bool )args[2] == true && id == 80000 )
					{
						if( cs_main.getInstance.getCsHorseRacing.QuickPlayID != -1 )
						{
							cs_player_self_data.getInstance.table_Info.game_id = 16;
							cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
							cs_main.getInstance.getPM.runScene( "loadHorseBetWithAssetbundle" );
						}
					}
					else if( ( bool )args[2] == true && id == 90001 )
					{
						if( cs_main.getInstance.getCsMJBingo.QuickPlayID != -1 )
						{
							cs_player_self_data.getInstance.table_Info.game_id = 20;
							cs_main.getInstance.getPM.next_scene = "_InGameMJBingo";
							cs_main.getInstance.getPM.runScene( "loadMJBingoWithAssetbundle" );
						}
					}
					else if ((bool)args[2] == true && id == 110001)
					{
						if (cs_main.getInstance.getCsXiangqiMJ.QuickPlayID != -1)
						{
							cs_player_self_data.getInstance.table_Info.game_id = 22;
							cs_main.getInstance.getPM.next_scene = "_InGameXiangqiMJ";
							cs_main.getInstance.getPM.runScene("loadXiangqiMJWithAssetbundle");
						}
					}
					else if( ( bool )args[2] == true && id == 100001 )
					{
						if( cs_main.getInstance.getCsFishHunter.QuickPlayID != -1 )
							cs_main.getInstance.tryJoinGameArea( 21, 1, 0 );
					}
					else if( ( bool )args[2] == true && id == 120001 )
                    {
                        if (cs_main.getInstance.getFH2Services.QuickPlayID != -1)
                        {
                            GameTableData data = DatasManager.Get<GameTableDatas>().GetData(120001);
                            cs_net_sender.getInstance.sendNewPlayerLogMachineInGame(data, data.GetPlayerLogId());
                            data.GotoTable();
                        }
                    }
					break;
				case 1006:	// 真人荷官
					// 10000 selects Roulette and 20000 selects BlackJack. Any other id leaves
					// NowHouse unchanged, but the panel still hides.
					switch( ( int )args[0] )
					{
						case 10000:
							cs_main.getInstance.NowHouse = DefGameHouse.Roulette;
							break;
						case 20000:
							cs_main.getInstance.NowHouse = DefGameHouse.BlackJack;
							break;
					}
					Hide();
					break;
				case 1007:	// 真人荷官 回首頁
					cs_main.getInstance.NowHouse = DefGameHouse.Lobby;
					cs_main.getInstance.getCsAudioM.playBGMusic( 2 );
					Switch( Type.Main );
					Show();
					break;
				case 1010:	// 禮包遊戲
					cs_main.getInstance.NowHouse = DefGameHouse.Bingo;
					Hide();
					break;
				case 1013:	// 娛樂遊戲
					cs_main.getInstance.NowHouse = DefGameHouse.Slot;
					cs_main.getInstance.getCsAudioM.playBGMusic( 9 );
					// args may be null here; otherwise its first element is passed on as the game
					// index.
					Switch( Type.Slot, ( args == null ? 0 : ( int )args[0] ) );
					Show();
					cs_main.getInstance.getActivityMng.OpenIfRedDotEnable( DefPushLabel.LobbySlot );
					break;
				case 1030:	// 其它遊戲
					cs_main.getInstance.NowHouse = DefGameHouse.Other;
					cs_main.getInstance.getCsAudioM.playBGMusic( 9 );
					Switch( Type.OtherGame );
					Show();
					cs_main.getInstance.getActivityMng.OpenIfRedDotEnable( DefPushLabel.LobbySlot );
					break;
				case 1015:	// 官方活動
					cs_main.getInstance.NowHouse = DefGameHouse.Monopoly;
					Hide();
					cs_main.getInstance.getNguiLoadPage.hideLoadPage();
					break;
				case 1033:	// FishHunter 2
					cs_main.getInstance.NowHouse = DefGameHouse.Fishhunter2;
					Hide();
					cs_main.getInstance.getNguiLoadPage.hideLoadPage();
					break;
			}
		}
	}
}
