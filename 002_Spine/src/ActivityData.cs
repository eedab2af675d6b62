/*
 * Keeps process-wide static state for activities. It holds each activity's show and red-dot state
 * keyed by activity number, side bar entries grouped by category, ad-only entries, a pending panel
 * to open when returning to the lobby, and lists of activities to auto-show for each lobby kind.
 * The side bar and ad-only lists start null, so their init methods must run before the matching
 * Add methods. The public arrays and remaining seconds are copied by reference into
 * BigWinCollectEvent on each Show.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

public class ActivityData
{
    // Panels the lobby opens after a daily quest jump (cs_lobby_main: 1-2 the slot page, 5-6 the friends menu).
    public enum OpenPanelJumpKind
    {
        Slot = 1,
        VIP_Chest = 2,
        SNS = 5,
        Live = 6,
    }

		/// <summary>
		/// Values arrive as plain numbers in the JSON array given to RegisterAutoShow, and
		/// AutoOpenActUI uses them to choose a list.
		/// </summary>
		public enum AutoShow{
		SlotLobby = 1,
		OtherLobby = 2,
	}
    public static bool cOpenUI = false;
    /// <summary>
    /// BigWinCollectEvent.Show copies these references, so its updateData writes straight into the
    /// wAccuCount array held here.
    /// </summary>
    public static int dwRemainSec = 0;
    public static int[] cAccuID;
    public static int[] wAccuCount;
    public static int[] wMaxAccuCount;
    public static int[] cIsGotReward;

    public ActivityData()
	{
	}
	
	/// <summary>
	/// Rebuilds one entry for each key from 0 to MAX-1, each hidden with zero red dots (so no red
	/// dot). ActivityManager uses numbers from 1 to MAX, so MAX itself has no entry and reads as
	/// hidden through GetActStateFromID.
	/// </summary>
	public static void initActivityStateDictionary()
	{
    	_actStateDictionary.Clear();
        for (int i = 0; i < (int)ACTIVITY_NO.MAX; i++)
        {
            _actStateDictionary[i] = new ActivityStateObj(i, false, 0);
        }
        isGetActivityInfo = false;
	}
	
	public static Dictionary<int, ActivityStateObj> GetActivityState
	{
		get {return _actStateDictionary;}
	}
	
	/// <summary>
	/// Unlike GetActStateFromID, this indexes directly and throws KeyNotFoundException for a number
	/// with no entry.
	/// </summary>
	public static ActivityStateObj GetActivityStateObjFromID(int nActNo)
	{
		return _actStateDictionary[nActNo];
	}

    public static bool GetActStateFromID(int nActID)
	{
		if (_actStateDictionary.ContainsKey(nActID))
			return _actStateDictionary[nActID].bShow;
		
		Debug.Log("ActivityData getActStateFromID isn't find key, nActID = " + nActID);
		return false;
	}
	
	/// <summary>
	/// Replaces the list with a new empty one. This must run before AddSideBarData, which assumes
	/// the list exists.
	/// </summary>
	public static void initXmlSideBarData()
	{
		if (_xmlSideBarData != null)
			_xmlSideBarData.Clear();
		
		_xmlSideBarData = new List<SideBarObject>();
	}
	
	public static void AddSideBarData(SideBarObject data)
	{
		_xmlSideBarData.Add(data);
	}
	
	/// <summary>
	/// Scans every entry and returns null rather than an empty list when no entry has this
	/// category, so callers must check for null.
	/// </summary>
	public static List<SideBarObject> GetCategoryDataFromID(int nCategoryID)
	{
		List<SideBarObject> temp = new List<SideBarObject>();
		
		for (int i = 0; i < _xmlSideBarData.Count; ++i)
		{
			if (_xmlSideBarData[i].GetSideCategory == nCategoryID)
				temp.Add(_xmlSideBarData[i]);
		}

        if (temp.Count == 0)
		    return null;

		return temp;
	}
	
	/// <summary>
	/// The count is built once from the distinct categories in the side bar list. After it is
	/// non-zero, later calls return the cached count even if the side bar list was reloaded,
	/// because nothing here clears _dictCategoryID.
	/// </summary>
	public static int GetCategoryIDCount()
	{
		if (_dictCategoryID.Count != 0)
			return _dictCategoryID.Count;
		
		for (int i = 0; i < _xmlSideBarData.Count; ++i)
		{
			if (!_dictCategoryID.ContainsKey(_xmlSideBarData[i].GetSideCategory))
				_dictCategoryID.Add(_xmlSideBarData[i].GetSideCategory, 0);
		}
		
		return _dictCategoryID.Count;
	}
	
	/// <summary>
	/// Returns the shared dictionary itself; its keys are the category ids and every value is set
	/// to 0 here.
	/// </summary>
	public static Dictionary<int, int> GetCategoryIndexDict()
	{
		return _dictCategoryID;
	}
	
	/// <summary>
	/// Same reset pattern as initXmlSideBarData; it must run before AddOnlyADData.
	/// </summary>
	public static void initOnlyADData()
	{
		if (_xmlOnlyAD != null)
			_xmlOnlyAD.Clear();
		
		_xmlOnlyAD = new List<ActivityDataXml>();
	}
	
	public static void AddOnlyADData(ActivityDataXml data)
	{
		_xmlOnlyAD.Add(data);
	}
	
	public static List<ActivityDataXml> GetOnlyADData()
	{
		return _xmlOnlyAD;
	}
	
	/// <summary>
	/// Stores a pending panel request for the lobby; it stays set until ClearDailyLoginFlag resets
	/// both the flag and the key to 0.
	/// </summary>
	public static void SetBackToLobbyAndOpenPanel(int nType)
	{
		_isDailyLoginOpenPanel = true;
		_nDailyLoginKey = nType;
	}
	
	public static void ClearDailyLoginFlag()
	{
		_isDailyLoginOpenPanel = false;
		_nDailyLoginKey = 0;
	}
	
	public static int GetDailyLoginKey()
	{
		return _nDailyLoginKey;
	}
	
	public static bool GetDailyLoginOpenPanel()
	{
		return _isDailyLoginOpenPanel;
	}

    /// <summary>
    /// Casts each number to AutoShow and appends actId to that list, creating the list on first
    /// use. A null array does nothing, and a repeated registration adds the id again. For example,
    /// actId 21 with [1, 2] adds 21 to both the SlotLobby and OtherLobby lists.
    /// </summary>
    public static void RegisterAutoShow(int actId, JSONArray autoShowIndexs)
    {
        if (autoShowIndexs != null)
        {
            for (int i = 0, ilen = autoShowIndexs.Length; i < ilen; i++)
            {
                AutoShow idx = (AutoShow)((int)autoShowIndexs[i].Number);
                if (_dicAutoShowIndexs.ContainsKey(idx))
                {
                    _dicAutoShowIndexs[idx].Add(actId);
                }
                else
                {
                    _dicAutoShowIndexs.Add(idx, new List<int>() { actId });
                }
            }
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, or null when nothing was registered for this type.
    /// </summary>
    public static List<int> GetAutoShowAct(AutoShow type)
    {
        if (_dicAutoShowIndexs.ContainsKey(type))
        {
            return _dicAutoShowIndexs[type];
        }
        return null;
    }
	
	private static Dictionary<int, ActivityStateObj> _actStateDictionary = new Dictionary<int, ActivityStateObj>((int)ACTIVITY_NO.MAX);
	public static bool isGetActivityInfo = false;
	private static Dictionary<int, int> _dictCategoryID = new Dictionary<int, int>();
	private static List<SideBarObject> _xmlSideBarData = null;
	public static List<ActivityDataXml> _xmlOnlyAD = null;

	private static bool _isDailyLoginOpenPanel = false;
	private static int _nDailyLoginKey = 0;
    public static bool isUserToOpen = false;
    private static Dictionary<AutoShow, List<int>> _dicAutoShowIndexs = new Dictionary<AutoShow, List<int>>();
}
