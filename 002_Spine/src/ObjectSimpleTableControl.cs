/*
 * Binds one ITableData to a lobby table tile and keeps the tile in step with it. SetData must come
 * after V_Create: it sets the icon, shadow and lock texts once, then calls UpdateState to redraw
 * the closed, lock and download layers. UpdateState runs again when IsClientClose changes, when
 * TableDataRegister raises an event for this table's Id, and after a download starts. A click on
 * the tile shows the unlock message, enters the table or starts a download, depending on the lock
 * and download state.
 */
using UnityEngine;
using System.Collections;

public class ObjectSimpleTableControl : UIBaseObjectControl
{
	protected ObjectSimpleTable _objSimpleTable;

	protected ITableData _data;

	/// <summary>
	/// This client-side flag is combined with the data's own IsClose in IsClose, so either one
	/// closes the tile.
	/// </summary>
	protected bool _isClientClose = false;

	public ObjectSimpleTableControl( GameObject parnet ) : base( parnet, false ) { }
	protected override string PrefabName { get { return "lobby/SelectTable/ObjectSimpleTable"; } }
	public ObjectSimpleTable ObjSimpleTable { get { return _objSimpleTable; } }
	public bool IsClientClose
	{
		get { return _isClientClose; }
		// Setting the flag redraws at once; before V_Create the redraw returns early.
		set { _isClientClose = value; UpdateState(); }
	}

	/// <summary>
	/// This reads _data, so it needs SetData to have been called first.
	/// </summary>
	protected bool IsClose { get { return _data.IsClose || IsClientClose; } }

	protected override void V_Create()
	{
		base.V_Create();
		// The handler gets every update event and only redraws when the first parameter matches
		// this tile's table Id.
		_uiObj.AddEvent( TableDataRegister.Instance, 0, OnUpdateEvent );

		_objSimpleTable = ( ObjectSimpleTable )_uiObj;
		_objSimpleTable.ButtonIn.AddEvent( OnClickIn );
		_objSimpleTable.ButtonDownload.AddEvent( OnClickDownload );
	}

	public void SetData( ITableData data )
	{
		_data = data;

		SetBackgroundSprite();
		SetShadowSprite();

		SetLevelLock();
		UpdateState();
	}
	protected virtual void SetLevelLock()
	{
		if( _data is GameTableData )
		{
            GameTableData data = (GameTableData)_data;
            // Only game tables have lock levels. The label text comes from string 11602 formatted
            // with LockLevel, and the VIP sprite is named from LockVipLevel.
            _objSimpleTable.LabelLockLevel.ExBBBoldText(string.Format(cs_xml_data.getInstance.GetStrV2(11602), data.LockLevel));
            _objSimpleTable.SpriteLockVipLevel.spriteName = DefVIP.IconName(data.LockVipLevel);
        }
	}
	protected virtual void SetBackgroundSprite()
	{
		AtlasTableIcon.SetIcon( _objSimpleTable.SpriteIcon.GetComponent<UISprite>(), _data.IconTexName );
	}
	protected virtual void SetShadowSprite()
	{
		// This copies the icon's atlas and sprite so the shadow overlay matches the icon. SetData
		// calls it after SetBackgroundSprite for that reason.
		UISprite origin = _objSimpleTable.SpriteIcon.GetComponent<UISprite>();
		_objSimpleTable.SpriteShadow.atlas = origin.atlas;
		_objSimpleTable.SpriteShadow.spriteName = origin.spriteName;
	}
	protected virtual void UpdateState()
	{
		if( _objSimpleTable == null )
			return;

		_objSimpleTable.Mask.SetActive( false );
		_objSimpleTable.ButtonIn.Interactable = true;
		_objSimpleTable.ObjLockIcon.SetActive( false );
		_objSimpleTable.LabelLockLevel.gameObject.SetActive( false );
		_objSimpleTable.SpriteLockVipLevel.gameObject.SetActive( false );
		_objSimpleTable.ButtonDownload.gameObject.SetActive( false );
		_objSimpleTable.SpriteShadow.gameObject.SetActive( false );
		_objSimpleTable.SpriteShadow.fillAmount = 1f;
		_objSimpleTable.LabelProgress.text = string.Empty;

		// A closed table gets the mask and a disabled enter button; its lock and download markers
		// stay hidden.
		if( IsClose == true )
		{
			_objSimpleTable.Mask.SetActive( true );
			_objSimpleTable.ButtonIn.Interactable = false;
		}
		else
		{
			UpdateLock();

			if( _data is GameTableData )
			{
				GameTableData data = ( GameTableData )_data;
				
				if( _data.IsLock == false )
				{
					switch( data.State )
					{
						case GameTableData.TableState.NeedDownload:
							_objSimpleTable.ButtonDownload.gameObject.SetActive( true );
							break;
						case GameTableData.TableState.Downloading:
							_objSimpleTable.Mask.SetActive( true );
							_objSimpleTable.LabelProgress.ExBBBoldText( string.Format( "{0}%", data.Progress ) );
							_objSimpleTable.SpriteShadow.gameObject.SetActive( true );
							// The shadow shrinks as progress rises, covering 1 minus the rate that
							// ExPercentToRate derives from Progress.
							_objSimpleTable.SpriteShadow.fillAmount = 1f - data.Progress.ExPercentToRate();
							break;
						case GameTableData.TableState.DownloadComplete:
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the lock icon and shadow while the table is locked. For game tables it also shows one
	/// lock reason: the VIP sprite when IsVip is above 0, otherwise the level label. Other data
	/// gets neither.
	/// </summary>
	protected void UpdateLock()
	{
		_objSimpleTable.ObjLockIcon.SetActive( _data.IsLock );
		_objSimpleTable.SpriteShadow.gameObject.SetActive( _data.IsLock );
		_objSimpleTable.LabelLockLevel.gameObject.SetActive( false );
		_objSimpleTable.SpriteLockVipLevel.gameObject.SetActive( false );

		if( _data is GameTableData )
		{
			GameTableData data = ( GameTableData )_data;
			if( data.IsVip > 0 )
				_objSimpleTable.SpriteLockVipLevel.gameObject.SetActive( data.IsLock );
			else
				_objSimpleTable.LabelLockLevel.gameObject.SetActive( data.IsLock );
		}
	}

	private void OnUpdateEvent( object[] param )
	{
		// _data is null until SetData runs. param[0] is cast to int, so every event on this
		// channel must carry the table Id first.
		if( _data != null && _data is GameTableData && ( ( GameTableData )_data ).Id == ( int )param[0] )
			UpdateState();
	}

	protected void OnClickIn( GameObject button )
	{
		// The lock check comes first, so a locked table never enters or downloads. A game table is
		// entered only when DownloadComplete, and its log is sent first. NeedDownload starts a
		// download. Downloading does nothing.
		if( _data.IsLock == true )
			ShowUnlockMsg();
		else if( _data is EntranceTableData )
			_data.GotoTable();
		else if( _data is GameTableData  )
		{
			GameTableData gdata = ( GameTableData )_data;
			if( gdata.State == GameTableData.TableState.DownloadComplete )
			{
				cs_net_sender.getInstance.sendNewPlayerLogMachineInGame(gdata, gdata.GetPlayerLogId());
				gdata.GotoTable();
			}
			else if( gdata.State == GameTableData.TableState.NeedDownload )
				Download();
		}
	}
	protected void OnClickDownload( GameObject button )
	{
		Download();
	}
    protected void ShowUnlockMsg()
    {
        // Only game tables queue the unlock message; the list holds the message arguments passed
        // to the message manager.
        if (_data is GameTableData)
        {
            ArrayList msgData = new ArrayList();
            msgData.Add(0);
            msgData.Add(2021);
            msgData.Add(false);
            cs_main.getInstance.getCsMM.addMessage(1, msgData, MsgUniqueType.NORMAL);
        }
    }
	protected void Download()
	{
		if( _data is GameTableData  )
		{
			GameTableData gdata = ( GameTableData )_data;
			// This queues the web download and logs the button. It then resets progress through
			// SetProgress and redraws, so the tile leaves its NeedDownload look at once.
			cs_main.getInstance.getCsAM.addDownloadFromWeb( gdata.GetDownloadId() );
			cs_net_sender.getInstance.sendNewPlayerLog( DefButtonID.MachineDownload, gdata.GetPlayerLogId() );
			gdata.SetProgress( 0, false );
			UpdateState();
		}
	}
}
