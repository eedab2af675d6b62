/// <summary>
/// Holds the current side bar and forwards update codes to it. UPDATE_ACTIVITY_RED_POINT,
/// UPDATE_DISCOUNT_RED_POINT and UPDATE_STATE each map to one refresh call, and any other code is
/// ignored. A side bar that reports IsNullForContent is destroyed instead of updated.
/// </summary>
public class SideBarManager
{
    private cs_ngui_side_bar _content = null;

	public const int UPDATE_ACTIVITY_RED_POINT = 1;
	public const int UPDATE_DISCOUNT_RED_POINT = 2;
	public const int UPDATE_STATE = 3;
    public SideBarManager()
    {
        
    }

	public void setSideBarContent( cs_ngui_side_bar content) 
	{
		_content = content;
	}

	public void OnUpdateData(int type) 
	{
		if (_content == null) {
			return;
		}

		if (_content.IsNullForContent()) {
			_content.destroy ();
			return;
		}

     
		switch(type)
		{
		case UPDATE_ACTIVITY_RED_POINT:
			_content.UpdateActivityPoint ();
			break;
		case UPDATE_DISCOUNT_RED_POINT:
			_content.UpdateDiscountPoint ();	
			break;
		case UPDATE_STATE:
			_content.RefreshContent ();	
			break;
		}
	
	}

    /// <summary>
    /// ShowSideBar, ForcedHide and ForcedShow do not check for null, so setSideBarContent must have
    /// been called and Destroy not yet.
    /// </summary>
    public void ShowSideBar()
    {
        _content.Show();
    }

    public void Destroy()
    {
        if (_content != null)
        {
            _content.destroy();
            _content = null;
        }
    }
    public void ForcedHide()
    {
        _content.ForcedHide();
    }
    public void ForcedShow()
    {
        _content.ForcedShow();
    }

}
