/*
 * Shows the scratch-card tables in pages of three. V_Create builds the sorted and padded table
 * list first, so _pageNum is known before the scroll view gets its page count. Each page is an
 * ObjectScratchPage filled with three consecutive entries. The arrows are shown according to the
 * page that the last drag stopped on.
 */
using UnityEngine;

using System.Collections.Generic;

public class PanelScratchSelectTableControl : UIBasePanelControl
{
	private const int TABLE_NUM_OF_PAGE = 3;

	private PanelScratchSelectTable _panelTable;
	private int _pageNum;
	private List<ITableData> _allTableDatas = new List<ITableData>();

	public PanelScratchSelectTableControl() : base( false, false ) { }

	protected override string PrefabName { get { return "lobby/SelectTable/PanelScratchSelectTable"; } }

	protected override void V_Create()
	{
		_panelTable = ( PanelScratchSelectTable )_uiObj;
		CreateTable();

		_panelTable.ButtonLeft.AddEvent( OnClickLeft );
		_panelTable.ButtonRight.AddEvent( OnClickRight );
		_panelTable.ScrollView.onDragFinishIndex = OnDragFinishIndex;
		_panelTable.ScrollView.onItemCreate = OnCreateTable;
		_panelTable.ScrollView.Reposition();
		_panelTable.ScrollView.SetContent<ObjectScratchPage>( _pageNum, OnUpdateTableData, false );
		UpdateArrow( 0 );
		_panelTable.SetOrder( DefNguiOrder.BASE );
	}

	private void UpdateArrow( int index )
	{
		_panelTable.ButtonLeft.gameObject.SetActive( index > 0 );
		// The left arrow is hidden on the first page and the right arrow on the last. With 2
		// pages, index 0 shows only the right arrow.
		_panelTable.ButtonRight.gameObject.SetActive( index < _pageNum - 1 );
	}

	private Transform OnCreateTable( Transform parent )
	{
		ObjectScratchPageControl control = new ObjectScratchPageControl( parent.gameObject );
		control.Create().Show();
		return control.UIObj.transform;
	}

	private void OnUpdateTableData( ObjectScratchPage obj, int index )
	{
		for( int i = 0; i < TABLE_NUM_OF_PAGE; i++ )
		{
			// Page index times 3 plus i picks the entry. The padding in CreateTable keeps the list
			// length a multiple of 3, so this stays in range for every page below _pageNum.
			obj.UIControl.To<ObjectScratchPageControl>().SetData( i, _allTableDatas[index * TABLE_NUM_OF_PAGE + i] );
		}
	}

	private void OnDragFinishIndex( int index )
	{
		UpdateArrow( index );
	}

	private void CreateTable()
	{
		_allTableDatas.Clear();

		foreach( KeyValuePair<int, cs_scratch_data_xml> element in cs_xml_data.getInstance.XmlScratchDic )
		{
			// Entries whose action is 0 or less are left out.
			if( element.Value.getAction <= 0 )
				continue;

			ScratchTableData data = ( ScratchTableData )DatasManager.Get<GameTableDatas>().GetDataByScratchId( element.Key );
			if( data.IsActivities )
				data.SortId = data.ActivitySortID;
			else
				data.SortId = 10000 + element.Value.getOrder;

			if( data.IsActivities )
				data.TopType = DefSlot.TableTopType.Activities;
			else if( data.IsNewScratch )
				data.TopType = DefSlot.TableTopType.New;
			else
				data.TopType = DefSlot.TableTopType.Delete;

			_allTableDatas.Add( data );
		}

		_allTableDatas.Sort( ( x, y ) => { return x.SortId.CompareTo( y.SortId ); } );

		// The integer division happens before FloorToInt, so total is the next multiple of 3 above
		// the count. For 7 tables total is 9 and 2 placeholders are added. For 6 tables total is
		// also 9, which adds 3 placeholders and a page of only empty tiles. For 0 tables one empty
		// page results.
		int total = Mathf.FloorToInt( _allTableDatas.Count / TABLE_NUM_OF_PAGE + 1 ) * TABLE_NUM_OF_PAGE;
		for( int i = _allTableDatas.Count; i < total; i++ )
			_allTableDatas.Add( new EmptyTableData( 9999 ) );

		_pageNum = _allTableDatas.Count / TABLE_NUM_OF_PAGE;
	}

	private void OnClickRight( GameObject button )
	{
		_panelTable.ScrollView.NextPage();
	}

	private void OnClickLeft( GameObject button )
	{
		_panelTable.ScrollView.PreviousPage();
	}
}
