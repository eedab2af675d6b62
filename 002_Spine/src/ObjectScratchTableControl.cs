/*
 * Drives one scratch-card table tile. It reuses the simple table control's creation, click and
 * download flow, takes the icon from the scratch lobby atlas and leaves the shadow sprite alone.
 * UpdateState first puts every widget back to hidden or to a placeholder value. It then shows only
 * what the closed, lock, multi-bet and download state of the current data calls for.
 */
using UnityEngine;

public class ObjectScratchTableControl : ObjectSimpleTableControl
{
	private ObjectScratchTable _objScratchTable;

	public ObjectScratchTableControl( GameObject parnet ) : base( parnet ) { }
	protected override string PrefabName { get { return "lobby/SelectTable/ObjectScratchTable"; } }
	public ObjectScratchTable ObjScratchTable { get { return _objScratchTable; } }

	protected override void V_Create()
	{
		base.V_Create();

		// base.V_Create must run first because it sets _uiObj. The cast only succeeds if the
		// prefab named by PrefabName carries an ObjectScratchTable component.
		_objScratchTable = ( ObjectScratchTable )_uiObj;
	}

	protected override void SetBackgroundSprite()
	{
		UISprite spriteIcon = _objScratchTable.SpriteIcon.GetComponent<UISprite>();
		// The atlas is swapped before the sprite name is chosen, so the name must exist in the
		// "_scratch_lobby_2dui" bundle. Placeholder data gets the coming-soon icon. Any other data
		// gets its icon name, then an underscore, then the language file name.
		spriteIcon.atlas = cs_main.getInstance.getCsAM.getUIAssetbundle( "_scratch_lobby_2dui" ).GetComponent<UIAtlas>();
		if( _data is EmptyTableData )
			spriteIcon.spriteName = "icon_comming_soon";
		else
			spriteIcon.spriteName = string.Format( "{0}_{1}", _data.IconTexName, GMethod.getLanguageFileNameWithSpecialCase() );
	}
	/// <summary>
	/// This is left empty, so the shadow keeps the sprite the prefab gives it instead of copying
	/// the icon as the base class does.
	/// </summary>
	protected override void SetShadowSprite()
	{
	}

	protected override void UpdateState()
	{
		// IsClientClose calls this override through the base setter, which can happen before
		// V_Create has assigned the field; the guard avoids a null access.
		if( _objScratchTable == null )
			return;

		_objScratchTable.Mask.SetActive( false );
		_objScratchTable.ButtonDownload.gameObject.SetActive( false );

		_objScratchTable.SpriteTitle.gameObject.SetActive( false );
		_objScratchTable.SpriteComingsoon.SetActive( false );
		_objScratchTable.SpriteShadow.gameObject.SetActive( false );
		// Resetting the fill keeps an old download progress from showing on a tile that is no
		// longer downloading.
		_objScratchTable.SpriteShadow.fillAmount = 1f;
		_objScratchTable.LabelProgress.text = string.Empty;

		_objScratchTable.ObjLockIcon.SetActive( false );
		_objScratchTable.LabelLockLevel.gameObject.SetActive( false );
		_objScratchTable.SpriteLockVipLevel.gameObject.SetActive( false );

		_objScratchTable.MultiContent.SetActive( false );
		_objScratchTable.ObjMaxTxt.SetActive( false );

		// These placeholders stay for closed tiles and for any data that is not ScratchTableData.
		_objScratchTable.LabelMaxPrize.text = "---";
		_objScratchTable.LabelPrice.text = "---";
		_objScratchTable.LabelOwn.text = "0";
		
		// A closed tile shows only the mask and the coming-soon marker; it skips the title badge,
		// the lock markers and the download widgets.
		if( IsClose == true )
		{
			_objScratchTable.Mask.SetActive( true );
			_objScratchTable.SpriteComingsoon.SetActive( true );
		}
		else
		{
            // Delete means no badge, so the title stays hidden as reset above.
            switch (_data.TopType)
            {
                case DefSlot.TableTopType.Delete:
                    break;
                case DefSlot.TableTopType.Activities:
		            _objScratchTable.SpriteTitle.gameObject.SetActive( true );
                    _objScratchTable.SpriteTitle.spriteName = "Scratch_select_event";
		            break;
                case DefSlot.TableTopType.New:
                    _objScratchTable.SpriteTitle.gameObject.SetActive(true);
                    _objScratchTable.SpriteTitle.spriteName = "Scratch_select_new";
                    break;
            }

			// UpdateLock may turn the shadow and lock icon back on, so it must run after the reset
			// and before the download branch sets the shadow again.
			UpdateLock();

			if( _data is ScratchTableData )
			{
				ScratchTableData data = ( ScratchTableData )_data;

				_objScratchTable.LabelOwn.text = data.Own.ToString();
				_objScratchTable.LabelMaxPrize.text = "$ " + GMethod.conversionCash( data.MaxPrize, cs_util.RoundParam.CHINESE_FORMAT );
				_objScratchTable.LabelPrice.text = "$ " + GMethod.conversionCash( data.Price );
				if( data.MultiBet == true )
				{
					_objScratchTable.MultiContent.SetActive( true );
					_objScratchTable.ObjMaxTxt.gameObject.SetActive( true );
				}

				// Download widgets apply only to unlocked tables; a locked table keeps the shadow
				// and lock markers that UpdateLock set.
				if( _data.IsLock == false )
				{
					switch( data.State )
					{
						case GameTableData.TableState.NeedDownload:
							_objScratchTable.ButtonDownload.gameObject.SetActive( true );
							break;
						case GameTableData.TableState.Downloading:
							_objScratchTable.Mask.SetActive( true );
							_objScratchTable.LabelProgress.text = string.Format( "{0}%", data.Progress );
							_objScratchTable.SpriteShadow.gameObject.SetActive( true );
							// The shadow fill gets smaller as progress rises: it is 1 minus the
							// rate that ExPercentToRate derives from Progress.
							_objScratchTable.SpriteShadow.fillAmount = 1f - data.Progress.ExPercentToRate();
							break;
					}
				}
			}
		}
	}
}
