/*
 * Forms one collapsible side-bar group: a header object (_menuSelect) with option rows beneath it.
 * Subclasses build the header and rows through CreatCategorySelect and CreatCategoryOption.
 * OpenCategory and CloseCategory tween the rows and update _length, which the side bar reads
 * through GetLength and GetNextY to stack groups. Setting rows are found by the number after
 * "Setting" in their name so the sound, chat and full buttons can be relabelled.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_side_bar_category
{    
    /// <summary>
    /// The side bar matches clicked object names against these keys by substring.
    /// </summary>
    public const string BUTTON_KEY_ACTIVITY = "Activity";
    public const string BUTTON_KEY_SELECT = "Select";
    public const string BUTTON_KEY_SETTING = "Setting";
    public const string BUTTON_KEY_SETTING_SELECT = "SettingSelect";
    public const string BUTTON_KEY_DISCOUNT_SELECT = "DiscountSelect";

    protected const string ICON_SELECT_DEFAULT = "sidebaricon_7day";
    protected const string ICON_SELECT_SETTING = "sidebaricon_settings";
    protected const string ICON_SELECT_DISCOUNT = "sidebaricon_discount";

    protected const string BG_SELECT_DEFAULT = "sidebar_titlebg";
    protected const string BG_SELECT_DISCOUNT = "sidebar_titlebg2";

    protected const int CATEGORY_SELECT_X = 0;
    protected const int CATEGORY_OPTION_X = 0;

    protected GameObject _menuSelect = null;

    protected List<SideBarObject> _categoryDataContainer = null;
    protected List<GameObject> _optionContainer = new List<GameObject>();    

    protected bool _bInTable = false;    
    /// <summary>
    /// Starts true, so a freshly built group counts as open until it is collapsed.
    /// </summary>
    protected bool _bCategoryOpenState = true;

    protected bool _bFull = false;
    protected int _countDisplyItem = 0;
    protected int _category = 0;
    /// <summary>
    /// Current height: header plus all rows when open, header only when closed.
    /// </summary>
    protected int _length = 0;
    protected int _slotID = 0;

    /// <summary>
    /// Top y of the header within the content; it must be set before CreatCategorySelect places the
    /// header.
    /// </summary>
    protected int _locY = 0;
    protected int _selectSpaceY;
    protected int _optionSpaceY;
    

    public cs_ngui_side_bar_category(bool bInTable)
    {
        _bInTable = bInTable;
    }

    public string Name
    {
        // Empty when no header exists, so such a group never matches a clicked name.
        get { return _menuSelect == null ? string.Empty : _menuSelect.name; }
    }

    public virtual bool CheckActivityInThisCategory(int nActID)
    { 
        return false; 
    }

    public virtual void UpdateRedPoint()
    {
        _menuSelect.transform.Find("RedPoint").gameObject.SetActive(false);
    }

    public int GetCategoryID()
    {
        return _category;
    }

    public virtual void SwitchTheCategory()
    {
        if (_bCategoryOpenState == false)
            OpenCategory();
        else
            CloseCategory();
    }

    /// <summary>
    /// Activates each row and tweens it to its slot over 0.2 seconds. The height is set at once, so
    /// restacking can proceed before the tweens end. Example: 3 rows with spacings 84 and 66 give
    /// 3*66+84 = 282.
    /// </summary>
    public void OpenCategory()
    {
        _bCategoryOpenState = true;
        
        for (int i = 0; i < _optionContainer.Count; ++i)
        {
            var obj = new object[] { _optionContainer[i] };
            _optionContainer[i].SetActive(true);

            HOTween.To(_optionContainer[i].transform, 0.2f, new TweenParms().
                Prop("localPosition", new Vector3(0, CalculateY(_locY, _selectSpaceY, _optionSpaceY, i), 0)));
                
        }

        _length = _optionContainer.Count * _optionSpaceY + _selectSpaceY;
    }

    /// <summary>
    /// Tweens every row over 0.1 seconds to header y minus the header height plus 9, and
    /// deactivates each row when its tween completes. With spacings 84 and 66 and a header at -40,
    /// the target is -115, the same as row 0's open slot.
    /// </summary>
    public void CloseCategory()
    {
        _bCategoryOpenState = false;
        Vector3 locPosition = _menuSelect.transform.localPosition;

        for (int i = 0; i < _optionContainer.Count; ++i)
        {                        
            var obj = new object[] { _optionContainer[i] };
            HOTween.To(_optionContainer[i].transform, 0.1f, new TweenParms().
                        Prop("localPosition", new Vector3(0, locPosition.y - _selectSpaceY + 9, 0)).
                            OnComplete(OnCloseCategoryComplate, obj));                            
        }

        _length = _selectSpaceY;
    }

    private void OnCloseCategoryComplate(TweenEvent data)
    {
        // parms carries the row passed to OnComplete, so each tween hides only its own row.
        var objs = (GameObject)((object[])data.parms)[0];
        objs.SetActive(false);
    }

    /// <summary>
    /// Same end state as CloseCategory, applied immediately without tweens.
    /// </summary>
    public void CloseCategoryFastVer()
    {
        _bCategoryOpenState = false;
        Vector3 locPosition = _menuSelect.transform.localPosition;

        for (int i = 0; i < _optionContainer.Count; ++i)
        {            
            _optionContainer[i].SetActive(false);
            _optionContainer[i].transform.localPosition = new Vector3(0, locPosition.y - _selectSpaceY + 9);                                                                    
        }
        _length = _selectSpaceY;
    }

    /// <summary>
    /// Moves the header to the new y, keeping its x, and tweens the rows to their open-layout slots
    /// whatever the open state; hidden rows stay inactive.
    /// </summary>
    public void OnRefreshPosition(int locY)
    {
        _locY = locY;

        HOTween.To(_menuSelect.transform, 0.2f, new TweenParms().
                    Prop("localPosition", new Vector3(_menuSelect.transform.localPosition.x, _locY, 0)));

        for (int i = 0; i < _optionContainer.Count; ++i)
        {
            HOTween.To(_optionContainer[i].transform, 0.2f, new TweenParms().
                    Prop("localPosition", new Vector3(_optionContainer[i].transform.localPosition.x, CalculateY(_locY, _selectSpaceY, _optionSpaceY, i), 0)));
        }        
    }

    public int GetLength()
    {
        return _length;
    }

    public bool GetCategoryState
    {
        get
        {            
            return _bCategoryOpenState;
        }
    }
    /// <summary>
    /// The y where the next group starts. Example: locY -40 and length 282 give -322.
    /// </summary>
    public int GetNextY()
    {
        return _locY - _length;
    }

    public void ChangeSoundBtnUIDisplaysInfo()
    {
        GameObject sobj = null;
        // Only the row named Setting8 is relabelled, according to the audio state; nothing happens
        // if the row is absent.
        sobj = FindSettingGameobjectFromID(8);        

        if (sobj != null)
        {
            SetLabelText(sobj, GMethod.getLocalizeString(cs_main.getInstance.getCsAudioM.isOn ? "722" : "44451"));
        }
    }
        
    public void ChangeChatBtnUIDisplaysInfo()
    {        
        GameObject sobj = null;
        sobj = FindSettingGameobjectFromID(4);

        if (sobj != null)
        {
            SetLabelText(sobj, GMethod.getLocalizeString(cs_main.getInstance.getChatMgr.IsStopChat ? "4104" : "44452"));
        }
    }

    public void ChangeFullBtnUIDisplaysInfo(bool bFull)
    {
        _bFull = bFull;
        // Stores the full state even when the Setting3 row is absent, but relabels only when the
        // row exists.
        GameObject fobj = FindSettingGameobjectFromID(3);
        if (fobj == null)
            return;

        SetLabelText(fobj, GMethod.getLocalizeString(_bFull ? "729" : "723"));
    }

    protected void CreatCategorySelect(GameObject instantiateObj, GameObject parent, string name, string labelText, string iconName, string bgName)
    {
        _menuSelect = GameObject.Instantiate(instantiateObj);

        if (_menuSelect != null)
        {
            SetGameObjParaentAndState(_menuSelect, parent.transform, new Vector3(0f, _locY, 0f), new Vector3(1f, 1f, 1f));
            SetLabelText(_menuSelect, labelText);

            // An empty icon name falls back to the default icon.
            if (iconName == string.Empty)
                iconName = ICON_SELECT_DEFAULT;

            SetSpriteIcon(_menuSelect, iconName);
            SetSpriteBg(_menuSelect, bgName);

            // The header name is what the side bar's event routing and GetCategoryIndexForName
            // match against.
            _menuSelect.name = name;
        }
    }

    protected void CreatCategoryOption(GameObject instantiateObj, GameObject parent, Vector3 losPosition, string name, string labelText)
    {
        GameObject castObj = GameObject.Instantiate(instantiateObj);
        SetGameObjParaentAndState(castObj, parent.transform, losPosition, Vector3.one);

        SetLabelText(castObj, labelText);
        castObj.name = name;

        // Insertion order sets each row's index i, which CalculateY uses for its slot.
        _optionContainer.Add(castObj);
    }

    /// <summary>
    /// Strips the first "Setting".Length characters of every row name and parses the rest; if
    /// several rows match, the last match wins.
    /// </summary>
    private GameObject FindSettingGameobjectFromID(int id)
    {
        GameObject find = null;
        for (int i = 0; i < _optionContainer.Count; ++i)
        {
            string castStr = _optionContainer[i].name;
            string suffix = castStr.Substring(BUTTON_KEY_SETTING.Length, castStr.Length - BUTTON_KEY_SETTING.Length);
            int intSuffix = 0;
            if (System.Int32.TryParse(suffix, out intSuffix))
            {
                if (intSuffix == id)
                {
                    find = _optionContainer[i];
                }
            }
        }
        return find;
    }

    private void SetGameObjParaentAndState(GameObject gameObj, Transform paraentTransform, Vector3 localPosition, Vector3 localScale)
    {
        gameObj.transform.parent = paraentTransform;
        gameObj.transform.localPosition = localPosition;
        gameObj.transform.localScale = localScale;
        gameObj.SetActive(true);
    }

    private void SetLabelText(GameObject gameObj, string text)
    {
        UILabel label = GMethod.bindComponent<UILabel>(gameObj, "Label");
        if (label != null)
        {
            label.text = text;
        }
        else
            Debug.Log("Category Gameobject Label Name : " + gameObj.name + "is null.");
    }

    private void SetSpriteIcon(GameObject gameObj, string iconName)
    {
        UISprite spriteObj = GMethod.bindComponent<UISprite>(gameObj, "titleIcon");
        if (spriteObj != null)
        {
            spriteObj.spriteName = iconName;
        }
        else
            Debug.Log("Category Gameobject Sprite Name : " + gameObj.name + "is null.");
    }

    private void SetSpriteBg(GameObject gameObj, string bgName)
    {
        UISprite spriteObj = GMethod.bindComponent<UISprite>(gameObj, "background");
        if (spriteObj != null)
        {
            spriteObj.spriteName = bgName;
        }
        else
            Debug.Log("Category Gameobject Sprite Name : " + gameObj.name + "is null.");
    }

    /// <summary>
    /// Centre y of row i below the header. Example: locY -40, header 84, row 66 give -40-42-0-33 =
    /// -115 for i 0 and -181 for i 1.
    /// </summary>
    protected int CalculateY(int locY, int selectSpaceY, int optionSpaceY, int i)
    {
        return (locY - (selectSpaceY / 2) - (optionSpaceY * i) - (optionSpaceY / 2));
    }

    public virtual void Destroy()
    {
        for (int j = 0; j < _optionContainer.Count; ++j)
        {
            GameObject.Destroy(_optionContainer[j]);
            _optionContainer[j] = null;
        }
        _optionContainer.Clear();

        if (_categoryDataContainer != null)
        {
            _categoryDataContainer.Clear();
            _categoryDataContainer = null;
        }

        // Unity's implicit bool on a GameObject is true only while the object exists and has not
        // been destroyed.
        if (_menuSelect == true)
        {
            GameObject.Destroy(_menuSelect);
            _menuSelect = null;
        }

        // Resets the counters so a reused instance starts empty.
        _category = 0;
        _countDisplyItem = 0;
        _length = 0;
        _slotID = 0;
    }
}
