/// <summary>
/// Holds one side-bar configuration row: an id with its category, category type, sort order, select
/// state and icon. The constructor fixes all of them, and they are exposed only through read-only
/// getters.
/// </summary>
public class SideBarObject
{
	private int _nID = 0;

	private int _nSideCategory = 0;
	private int _nSideCategoryType = 0; 
	private int _nSideSort = 0; 
	private int _nSideCategorySelectState = 0;
	private int _nSideIcon = 0;

	/// <summary>
	/// Arguments are stored as given with no range checks, and the zero defaults of the fields are
	/// always overwritten here.
	/// </summary>
	public SideBarObject(int nID, int nSideCategory, int nSideCategoryType, int nSideSort, int nSideCategorySelectState, int nSideIcon)
	{
		_nID = nID;

		_nSideCategory = nSideCategory;
		_nSideCategoryType = nSideCategoryType;
		_nSideSort = nSideSort;
		_nSideCategorySelectState = nSideCategorySelectState;
		_nSideIcon = nSideIcon;
	}

	//---------------------------------
	public int GetID
	{
		get { return _nID; }
	}
	//---------------------------------
	//---------------------------------
	public int GetSideCategory
	{
		get { return _nSideCategory; }
	}
	//---------------------------------
	//---------------------------------
	public int GetCateGoryType
	{
		get { return _nSideCategoryType; }
	}
	//---------------------------------
	//---------------------------------
	public int GetSideSort
	{
		get { return _nSideSort; }
	}
	//---------------------------------
	//---------------------------------
	public int GetSideCategorySelectState
	{
		get { return _nSideCategorySelectState; }
	}	
	//---------------------------------
	//---------------------------------
	public int GetSideIcon
	{
		get { return _nSideIcon; }
	}	

	//======================================

}
