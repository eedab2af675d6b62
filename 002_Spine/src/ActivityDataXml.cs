/*
 * Holds one row of display settings as given to the constructor and answers filter questions about
 * it: whether a player level, app type, login type and location string fall inside the row's
 * limits. The constructor copies each value and parses the icon-name text into a JSON array, or
 * leaves it null for "0". It then calls Init, which builds the picture link from the first page
 * name, a language part and the stored activity.xml version. After construction everything is
 * read-only except the id, which OnOnlyADChangeID can replace.
 */
using Boomlagoon.JSON;

public class ActivityDataXml
{
    // Ad types of getADType (AD_DEF).
    public const int AD_TYPE_NORMAL = AD_DEF.AD_TYPE_NONE;
    public const int AD_TYPE_GAME = AD_DEF.AD_TYPE_NEW_SLOT;
    public const int AD_TYPE_ACTIVITY = AD_DEF.AD_TYPE_NEW_ACTIVITY;
    public const int AD_TYPE_TOURNAMENT = AD_DEF.AD_TYPE_TO_TOURNAMENT;
    public const int AD_TYPE_SHOP = AD_DEF.AD_TYPE_TO_IN_APP_PURCHASE;
    public const int AD_TYPE_GOOGLEPLAY = AD_DEF.AD_TYPE_TO_URL;

    private int _id;
    private int _sideCategory;
    private int _sideCategoryType;
    private int _sideSort;
    private int _sideCategorySelectState;
    private int _sideIcon;
    private string _pageName1;
    private string _pageName2;
    private string _pageName3;
    private int _Param1;
    private int _Param2;
    private int _Param3;
    private int _Param4;
    private int _Param5;
    private int _perloadState;
    private int _displayArea;
    private int _adState;
    private int _adType;
    private int _adSort;
    private string _adName;
    private int _minLv;
    private int _maxLv;
    private string _adShowArea;
    private int _application;
    private int _loginType;
    private string _piclink;

    public ActivityDataXml(int id, int sideCategory, int sideCategoryType, int sideSort, int sideCategorySelectState, int sideIcon, string pageName1, string pageName2, string pageName3, int Param1, int Param2, int Param3, int Param4, int Param5, int perloadState, int displayArea, int adState, int adType, int adSort, string adName, string adIconsName, int minLv, int maxLv, string adShowArea, int application, int loginType)
    {
        _id = id;
        _sideCategory = sideCategory;
        _sideCategoryType = sideCategoryType;
        _sideSort = sideSort;
        _sideCategorySelectState = sideCategorySelectState;
        _sideIcon = sideIcon;
        _pageName1 = pageName1;
        _pageName2 = pageName2;
        _pageName3 = pageName3;
        _Param1 = Param1;
        _Param2 = Param2;
        _Param3 = Param3;
        _Param4 = Param4;
        _Param5 = Param5;

        _perloadState = perloadState;
        _displayArea = displayArea;
        _adState = adState;

        _adType = adType;
        _adSort = adSort;
        _adName = adName;
        // The exact text "0" means no icon names and leaves AdIconsName null; any other text goes
        // to JSONArray.Parse, so readers of AdIconsName must allow for null.
        AdIconsName = adIconsName.Equals("0") ? null : JSONArray.Parse(adIconsName);
        _minLv = minLv;
        _maxLv = maxLv;
        _adShowArea = adShowArea;
        _application = application;
        _loginType = loginType;

        // Init has to run last because it reads _pageName1, which is only assigned above.
        Init();
    }

    public int getID
    {
        get
        {
            return _id;
        }
    }


    public int getSideCategory
    {
        get
        {
            return _sideCategory;
        }
    }


    public int getSideCategoryType
    {
        get
        {
            return _sideCategoryType;
        }
    }


    public int getSideSort
    {
        get
        {
            return _sideSort;
        }
    }


    public int getSideCategorySelectState
    {
        get
        {
            return _sideCategorySelectState;
        }
    }


    public int getSideIcon
    {
        get
        {
            return _sideIcon;
        }
    }


    public string getPageName1
    {
        get
        {
            return _pageName1;
        }
    }


    public string getPageName2
    {
        get
        {
            return _pageName2;
        }
    }


    public string getPageName3
    {
        get
        {
            return _pageName3;
        }
    }


    public int getParam1
    {
        get
        {
            return _Param1;
        }
    }


    public int getParam2
    {
        get
        {
            return _Param2;
        }
    }


    public int getParam3
    {
        get
        {
            return _Param3;
        }
    }


    public int getParam4
    {
        get
        {
            return _Param4;
        }
    }


    public int getParam5
    {
        get
        {
            return _Param5;
        }
    }


    public int getPerloadState
    {
        get
        {
            return _perloadState;
        }
    }


    public int getDisplayArea
    {
        get
        {
            return _displayArea;
        }
    }


    public int getADState
    {
        get
        {
            return _adState;
        }
    }


    public int getADType
    {
        get
        {
            return _adType;
        }
    }


    public int getADSort
    {
        get
        {
            return _adSort;
        }
    }


    public string getADName
    {
        get
        {
            return _adName;
        }
    }

    public JSONArray AdIconsName { get; private set; }

    public int getMinLv
    {
        get
        {
            return _minLv;
        }
    }


    public int getMaxLv
    {
        get
        {
            return _maxLv;
        }
    }


    public string getADShowArea
    {
        get
        {
            return _adShowArea;
        }
    }


    public int getApplication
    {
        get
        {
            return _application;
        }
    }


    public int getLoginType
    {
        get
        {
            return _loginType;
        }
    }

    /// <summary>
    /// This value is not passed in. Init builds it once, so it keeps the language part and version
    /// that were current at construction.
    /// </summary>
    public string getPicLink
    {
        get
        {
            return _piclink;
        }
    }

    public JSONArray AutoShowIndexs { get; private set; }


    private void Init()
    {
        int ver = cs_xml_data.getInstance.getVer("activity.xml");
        // Example: with _pageName1 "spring", a language part "en" and version 3, the link is
        // "promotion_background/spring_en.jpg?v3". A new activity.xml version changes only the
        // query string.
        _piclink = string.Format("promotion_background/{0}_{1}.jpg?v{2}", _pageName1, GMethod.getLanguageFileNameWithSpecialCase(), ver);
    }

    /// <summary>
    /// Both bounds are inclusive, and a _minLv of 9999 accepts every level whatever _maxLv holds.
    /// Example: min 10 and max 20 accept 10, 15 and 20 and reject 9 and 21. The uint level and the
    /// int bounds are compared as long values.
    /// </summary>
    public bool isInThisLevel(uint level)
    {
        if (_minLv == 9999) return true;
        if (level >= _minLv && level <= _maxLv) return true;
        return false;
    }

    /// <summary>
    /// An _application of -1 accepts any app type; otherwise only an exact match passes.
    /// </summary>
    public bool isInThisAppType(int appType)
    {
        if (_application == -1) return true;
        if (_application == appType) return true;
        return false;
    }

    /// <summary>
    /// -1 accepts any login type, and equal values pass. A row value of 0 also accepts caller value
    /// 1, but not the reverse: row 1 with caller 0 returns false.
    /// </summary>
    public bool isInThisLoginType(int loginType)
    {
        if (_loginType == -1) return true;
        if (_loginType == loginType) return true;
        if (_loginType == 0 && loginType == 1) return true; //GUEST/DEVICEID 구별안함. 
        return false;
    }

    /// <summary>
    /// An unset, empty or "ALL" area accepts every location. Otherwise the area must equal loc
    /// exactly, case included, so "all" only passes for loc "all".
    /// </summary>
    public bool isInThisLoc(string loc)
    {
        if (_adShowArea == null || _adShowArea.Length == 0 || _adShowArea == "ALL" || _adShowArea == string.Empty || _adShowArea == loc) return true;
        return false;
    }

    /// <summary>
    /// Only the id changes; the picture link and every other value keep what they were built with.
    /// </summary>
    public void OnOnlyADChangeID(int id)
    {
        _id = id;
    }
}
