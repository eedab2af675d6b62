/// <summary>
/// Holds a settings-menu entry: a kind that CheckSettingMenu tests and that forms the option's
/// button key, an icon name, and a localization title id. All three are read-only after
/// construction.
/// </summary>
public class SideBarSettingObject
{
	private int _nKind = 0;
	private int _nTitleID = 0;
	private string _sIconName = string.Empty;

	public SideBarSettingObject(int nKind, string sIconName, int nTitleID)
	{
		_nKind  = nKind;
		_sIconName = sIconName;
		_nTitleID = nTitleID;
	}
	//---------------------------------
	//---------------------------------
	public int GetKind
	{
		get { return _nKind; }
	}
	//---------------------------------
	//---------------------------------
	public string GetIconName
	{
		get { return _sIconName; }
	}	
	//---------------------------------
	//---------------------------------
	public int GetTitleID
	{
		get { return _nTitleID; }
	}	
}
/// <summary>
/// Holds the same read-only icon name and title id as SideBarSettingObject, but with no kind.
/// </summary>
public class SideBarButtonDataObject
{
	private int _nTitleID = 0;
	private string _sIconName = string.Empty;
	
	public SideBarButtonDataObject( string sIconName, int nTitleID)
	{
		_sIconName = sIconName;
		_nTitleID = nTitleID;
	}
	//---------------------------------
	//---------------------------------
	public string GetIconName
	{
		get { return _sIconName; }
	}	
	//---------------------------------
	//---------------------------------
	public int GetTitleID
	{
		get { return _nTitleID; }
	}	
}
