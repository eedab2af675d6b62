/*
 * Renders one row of a received-gift list from a ReceiveGiftItemUIData. The constructor looks up
 * fixed-name child objects under the row Transform once and caches them, and Update stores the
 * data and redraws. Each redraw first hides every part, then turns on the title, content and
 * remaining-time labels. UpdataButton and UpdataIcon then enable only what the gift mode needs, so
 * a row can be reused for another gift without leftovers. Friend gifts show the sender face;
 * system gifts show either a resource-item icon or a configurable sprite with an optional
 * bonus-rate label.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class ReceiveGiftItemUI
{
    /// <summary>
    /// Holds every UIButton component on ButtonYes, so the grey or white tint set in UpdataButton
    /// reaches each of them.
    /// </summary>
    private UIButton[] _UIBtnButtonYes;
    private Transform _transform;
    private UILabel _labelTitle;
    private UILabel _labelRemainTime;
    private ObjectFaceControl _friendFace;
    private GameObject _pointItem;
    private UILabel _labelcontent;
    private UILabel _labelStarRate;
    private UILabel _labelBonusRate;
    private UISprite _bonusRateBackground;
    private UISprite _systemIcon;

    /// <summary>
    /// Each Find uses a fixed child path. A missing child makes Find return null and the following
    /// .gameObject or GetComponent call throws, so the prefab must contain all of these names.
    /// </summary>
    public ReceiveGiftItemUI( Transform t )
    {
        _transform = t;
        ButtonAccept = _transform.Find( "ButtonAccept" ).gameObject;		
        ButtonYes = _transform.Find( "ButtonYes" ).gameObject;        
        _UIBtnButtonYes = ButtonYes.GetComponents<UIButton>();
        ButtonNo = _transform.Find( "ButtonNo" ).gameObject;

        var receiveFriendFace = _transform.Find( "PointFace" ).gameObject;
        ObjectFace objectFace = receiveFriendFace.GetComponentInChildren<ObjectFace>( true );        

        // Reuses the control of an ObjectFace already under PointFace and hides it; only when none
        // is found is a new control built and created there.
        if ( objectFace != null )
        {
            _friendFace =  (ObjectFaceControl)objectFace.UIControl;                
            _friendFace.Hide( false );
        }
        else
        {
            _friendFace = new ObjectFaceControl( receiveFriendFace , ObjectFaceControl.GotoType.None );
            _friendFace.Create();
        }
       
        _pointItem = _transform.Find( "PointItem" ).gameObject;
        _systemIcon = _transform.Find( "SystemIcon" ).GetComponent<UISprite>();
        _bonusRateBackground = _transform.Find( "SystemIcon/BonusRateBackground" ).GetComponent<UISprite>();
        _labelRemainTime = _transform.Find( "RemainTime" ).GetComponent<UILabel>();
        _labelTitle = _transform.Find( "LabelTitle" ).GetComponent<UILabel>();
        _labelcontent = _transform.Find( "LabelContent" ).GetComponent<UILabel>();
        _labelStarRate = _transform.Find( "SystemIcon/LabelStarRate" ).GetComponent<UILabel>();
        _labelBonusRate = _transform.Find( "SystemIcon/LabelBonusRate" ).GetComponent<UILabel>();
    }

    public ReceiveGiftItemUIData GiftUIData { get; private set; }
    
    public GameObject ButtonAccept { get; private set; }
    
    public GameObject ButtonYes { get; private set; }

    public GameObject ButtonNo { get; private set; }

    /// <summary>
    /// Must be called before the row shows anything, since every drawing method reads GiftUIData;
    /// calling it again with refreshed data redraws the whole row.
    /// </summary>
    public void Update( ReceiveGiftItemUIData data )
    {
        GiftUIData = data;
        UpdataUI();              
    }

    private void UpdataUI()
    {        
        // Resetting first lets a pooled row switch between gifts of different modes without
        // buttons, item icons or bonus labels from the previous gift staying visible.
        HideAll();
        _labelTitle.gameObject.SetActive( true );
        _labelcontent.gameObject.SetActive( true );
        _labelRemainTime.gameObject.SetActive( true );
        
        _labelcontent.text = GiftUIData.TextContent;
        _labelTitle.text = GiftUIData.TextTitle;
        _labelRemainTime.text = GiftUIData.TextRemainTime;

        UpdataButton();
        UpdataIcon();        
    }

    private void UpdataButton()
    {
        // Gifts that cannot be claimed get no buttons at all, because HideAll has already turned
        // every button off.
        if ( GiftUIData.CanNotClickReceive )  return;

        if ( GiftUIData.GiftMode == ReceiveGiftItemUIData.DefGiftMode.FriendSend || GiftUIData.GiftMode == ReceiveGiftItemUIData.DefGiftMode.System )
        {
            ButtonAccept.SetActive( true );
        }
        else if ( GiftUIData.GiftMode == ReceiveGiftItemUIData.DefGiftMode.FriendAsk )
        {
            ButtonYes.SetActive( true );
            ButtonNo.SetActive( true );            
            // SendBankType comes from ReceiveGiftItemUIData.Update. Values below 1, including the
            // default 0, tint Yes gray, but the button itself stays active.
            if ( GiftUIData.SendBankType < 1 ) SetUIButtonsColor( _UIBtnButtonYes, Color.gray );
            else SetUIButtonsColor( _UIBtnButtonYes, Color.white );
        }
    }

    private void UpdataIcon()
    {        
        if ( GiftUIData.GiftMode == ReceiveGiftItemUIData.DefGiftMode.FriendSend || GiftUIData.GiftMode == ReceiveGiftItemUIData.DefGiftMode.FriendAsk )
        {
            _friendFace.Show();
            _friendFace.SetData( GiftUIData );
        }
        else if ( GiftUIData.GiftMode == ReceiveGiftItemUIData.DefGiftMode.System )
        {
            // A resource item takes priority: its square icon is built under PointItem and placed
            // at 0,0, and the sprite path with its bonus rate is skipped.
            if ( GiftUIData.ResourceItem != null )
            {
                UIBaseItemControl giftItemIcon = GiftUIData.ResourceItem.CreateIconObj( _pointItem, ResourceItemIconType.Square );
                giftItemIcon.Create().Show();
                giftItemIcon.SetPosition( 0, 0 );
            }
            else
            {
                _systemIcon.gameObject.SetActive( true );
                _systemIcon.spriteName = GiftUIData.SystemIconName;

                // Zero vectors mean no override, so the prefab's position and size stay as they
                // are; InitSystemIconData sets the position to (-410, 0, 0), so that call always
                // moves the icon.
                if ( GiftUIData.SystemIconPosition != Vector3.zero )
                {
                    _systemIcon.transform.localPosition = GiftUIData.SystemIconPosition;
                }

                if ( GiftUIData.SystemIconDimensions != Vector2.zero )
                {
                    _systemIcon.SetDimensions( (int)GiftUIData.SystemIconDimensions.x , (int)GiftUIData.SystemIconDimensions.y );
                }

                // Runs after SetDimensions, so when both are set the pixel-perfect resize decides
                // the final size.
                if ( GiftUIData.IsSystemIconPixelPerfect )
                {
                    _systemIcon.MakePixelPerfect();
                }

                UpdataBonusRate();
            }            
        }
    }
    
    private void UpdataBonusRate()
    {
        // Empty shows no bonus label, because HideAll already disabled both labels and the
        // background.
        switch ( GiftUIData.BonusRateType )
        {
            case ReceiveGiftItemUIData.DefBonusRateType.Normal:
                _labelStarRate.gameObject.SetActive( true );
                _labelStarRate.text = GiftUIData.TextBonusRate;
                break;
            case ReceiveGiftItemUIData.DefBonusRateType.LuckyStar:
                _labelBonusRate.gameObject.SetActive( true );
                _bonusRateBackground.gameObject.SetActive( true );                    
                _labelBonusRate.text = GiftUIData.TextBonusRate;
                break;
        }
    }

    private void HideAll()
    {
        ButtonAccept.SetActive( false );
        ButtonYes.SetActive( false );
        ButtonNo.SetActive( false );
        _friendFace.Hide( false );
        _pointItem.ExRemoveAllUIChildren();
        _systemIcon.gameObject.SetActive( false );
        _bonusRateBackground.gameObject.SetActive( false );
        _labelRemainTime.gameObject.SetActive( false );
        _labelTitle.gameObject.SetActive( false );
        _labelcontent.gameObject.SetActive( false );
        _labelStarRate.gameObject.SetActive( false );
        _labelBonusRate.gameObject.SetActive( false );
    }

    /// <summary>
    /// Sets both the idle and the hover colour on each button, so hovering does not bring back the
    /// other tint.
    /// </summary>
    private void SetUIButtonsColor( UIButton[] targets , Color color )
    {
        for ( int i = 0; i < targets.Length ; i++ )
        {
            targets[i].defaultColor = color;
            targets[i].hover = color;
        }
    }
}
