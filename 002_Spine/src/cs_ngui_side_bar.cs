/*
 * Builds and drives a sliding side menu. On creation and on each Show or Open it rebuilds a
 * vertical stack of groups: an optional discount group, one group per live activity category, then
 * a settings group appended last. Each group is placed below the previous one using the running
 * height in _lengthFoot. Clicks are routed by substrings of the clicked object's name to open an
 * activity, to expand or collapse a group and restack the groups beneath it, or to run a numbered
 * setting action. setMenuActive slides the panel in or out and registers it with the escape
 * handler, so Escape closes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Pairs an activity ID (SideType) with its side-bar sort key (SortID), so SortSideBarList can
/// order IDs by that key.
/// </summary>
public class SortItem
{
    public SortItem() { }

    public int SideType { get; set; }
    public int SortID { get; set; }
}

public sealed class cs_ngui_side_bar : cs_ngui_base
{
    /// <summary>
    /// _spMenu is the panel root that setMenuActive tweens, _spMoveBackArea is the backdrop whose
    /// press closes the menu, and _content is the parent of every group object.
    /// </summary>
    GameObject _spMenu = null;
    GameObject _spMoveBackArea = null;
    GameObject _content = null;

    GameObject _selectPrefab = null;
    GameObject _optionPrefab = null;

    GameObject _scrollMenu = null;
    UIWidget _contentAreaWidget = null;
    UIScrollView _menuScrollView = null;

    /// <summary>
    /// Groups in top-to-bottom order; restacking reads neighbouring entries, and the last entry is
    /// the settings group that the change...BtnUIDisplaysInfo methods address.
    /// </summary>
    List<cs_ngui_side_bar_category> _categoryContainer = new List<cs_ngui_side_bar_category>();

    /// <summary>
    /// Summed height of the discount and activity groups built so far; each new group's top y is
    /// CATEGORY_INITY minus this value.
    /// </summary>
    int _lengthFoot = 0;
    /// <summary>
    /// Passed to every group, and picks the open mode for a clicked activity: 3 in a table, 2
    /// otherwise.
    /// </summary>
    bool _bInTable = false;   

    public cs_ngui_side_bar(bool bInTable) : base(false, false, null)
    {
        _prefabName = "share/PanelSideBar";
        _pixelPerfect = false;

        _bInTable = bInTable;

        attachObesrvCb(CommonObs.Instance);
    }
    
    /// <summary>
    /// Target state of the last setMenuActive call; OnMenuComplete reads it after the slide tween
    /// to decide whether to hide the scroll view.
    /// </summary>
    bool _bMenuEnable = false;
    public bool IsNullForContent()
    {
        if (_content == null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Top y of the first group, then the height of a group header and of each option row, in the
    /// content's local units; the two offsets give the discount and settings groups IDs just past
    /// the activity category count.
    /// </summary>
    private const int CATEGORY_INITY = -40;
    private const int CATEGORY_SELECT_SPACE_Y = 84;
    private const int CATEGORY_OPTION_SPACE_Y = 66;
    private const int DISCOUNT_CATEGORY_OFFSET = 1;    
    private const int SETTINGS_CATEGORY_OFFSET = 2;

    /// <summary>
    /// Binds child objects by path before CreatCategory runs, because it needs _content and
    /// _contentAreaWidget to place the groups and size the content.
    /// </summary>
    protected override void V_Create()
    {
        _spMenu = bindGameObject("MenuContent");
        _content = bindGameObject("MenuContent/Scroll_menu/content");
        _spMoveBackArea = bindGameObject("MoveBackArea");
      
        _scrollMenu = bindGameObject("MenuContent/Scroll_menu/");
        _contentAreaWidget = bindGameObject("MenuContent/Scroll_menu/content").GetComponent<UIWidget>();
        _menuScrollView = _scrollMenu.GetComponent<UIScrollView>();
        CreatCategory();

        setOrder(DefNguiOrder.SIDE_BAR);
    }

    /// <summary>
    /// Rebuilds every group from current data and clears the old groups first, so repeated calls
    /// from Show or Open replace the groups rather than add to them.
    /// </summary>
    private void CreatCategory()
    {
        ClearCategory();
        _lengthFoot = 0;

        // This count bounds the loop over sorted keys, so the key dictionary must hold at least
        // this many keys or indexing listCategoryKey throws.
        int nActCategory = ActivityData.GetCategoryIDCount();

        List<DiscountPurchaseData> discountDatas = DatasManager.Get<DiscountPurchaseDatas>().GetAliveDatas();
        // The discount group is built only when at least one discount entry is alive, and it then
        // sits on top at y -40.
        if (discountDatas.Count > 0)
        {
            SideBarDiscountCategory sbdc = new SideBarDiscountCategory(_bInTable);
            sbdc.CreatDiscountContent(discountDatas, _content, nActCategory + DISCOUNT_CATEGORY_OFFSET, CATEGORY_INITY - _lengthFoot, CATEGORY_SELECT_SPACE_Y, CATEGORY_OPTION_SPACE_Y);
            _categoryContainer.Add(sbdc);

            _lengthFoot += sbdc.GetLength();
        }

        List<int> listCategoryKey = new List<int>();
        foreach (System.Collections.Generic.KeyValuePair<int, int> dict in ActivityData.GetCategoryIndexDict())
        {
            listCategoryKey.Add(dict.Key);
        }

        // Sorting makes activity groups appear in ascending category-key order, whatever order the
        // dictionary enumerates in.
        listCategoryKey.Sort();

        int nCatIndex = 0;
        for (int i = 0; i < nActCategory; ++i)
        {
            List<SideBarObject> listSideBarObj = ActivityData.GetCategoryDataFromID(listCategoryKey[i]);
            // Categories with no data, or with no live activity, are skipped: they add no height
            // and do not advance nCatIndex, so the index counts only the groups actually shown.
            if (listSideBarObj == null)
                continue;

            // sort
            List<int> listActIdToSort = SortSideBarList(listSideBarObj);

            // check activity or category is alive
            if (listActIdToSort.Count == 0)
                continue;

            // The header's select state comes from the first object when the group has several
            // entries, or a single entry of category type 0; otherwise it stays 0.
            int nCategorySelectState = 0;
            if (listSideBarObj.Count > 1)
            {
                nCategorySelectState = listSideBarObj[0].GetSideCategorySelectState;
            }
            else if (listSideBarObj.Count == 1 && listSideBarObj[0].GetCateGoryType == 0)
            {
                nCategorySelectState = listSideBarObj[0].GetSideCategorySelectState;
            }


            // nCatIndex is 1-based: the first shown activity group gets 1.
            nCatIndex++;
            SideBarActiveityCategory sbac = new SideBarActiveityCategory(_bInTable);            
            sbac.CreatContent(listActIdToSort, _content, listCategoryKey[i],          
                               CATEGORY_INITY - _lengthFoot,
                               CATEGORY_SELECT_SPACE_Y, CATEGORY_OPTION_SPACE_Y,
                               nCategorySelectState, nCatIndex);
            _categoryContainer.Add(sbac);

            _lengthFoot += sbac.GetLength();
        }

        // Settings is appended last and its height is not added to _lengthFoot; GetTotalHeight
        // still counts it.
        SideBarSettingsCategory sbsc = new SideBarSettingsCategory(_bInTable);        
        sbsc.CreatSettingContent(_content, nActCategory + SETTINGS_CATEGORY_OFFSET,
                                CATEGORY_INITY - _lengthFoot,
                                CATEGORY_SELECT_SPACE_Y, CATEGORY_OPTION_SPACE_Y);
        _categoryContainer.Add(sbsc);

        // On the first open flagged by cs_main the menu slides in, and the flag is cleared so
        // later rebuilds do not reopen it.
        if (cs_main.getInstance.GetSideBarFirstOpen)
        {
            setMenuActive(true);
            cs_main.getInstance.SetSideBarFirstOpenDone();
        }

        RefreshDimensions();
    }

    /// <summary>
    /// Sets the scrollable content height to the total group height plus 100, and never below 800.
    /// For example, groups totalling 500 give 600, which is raised to 800, while 1000 gives 1100.
    /// </summary>
    public void RefreshDimensions()
    {
        int packedLen = GetTotalHeight();
        packedLen += 100;

        if (packedLen < 800)
            packedLen = 800;

        _contentAreaWidget.height = packedLen;
    }

    /// <summary>
    /// Springs the scroll panel so the settings group ends near the bottom of an 800-unit view,
    /// leaving 100 below it; below a total height of 750 nothing moves. The second-to-last group's
    /// next y is where settings begins. Example: a next y of -700 gives 700, and a settings length
    /// of 348 gives an offset of 800-348-100 = 352, so the panel springs to y 348 at x 276 with
    /// strength 50.
    /// </summary>
    private void ShiftToBottom()
    {
        int contentHeight = 0;
        for (int j = 0; j < _categoryContainer.Count; ++j)
        {
            contentHeight += _categoryContainer[j].GetLength();
        }
        if (contentHeight < 750)
            return;

        int endWithInt = _categoryContainer[_categoryContainer.Count - 2].GetNextY() * -1;
        int endWithOffset = 800 - _categoryContainer[_categoryContainer.Count - 1].GetLength() - 100;

        SpringPanel.Begin(_menuScrollView.panel.gameObject, new Vector3(276, endWithInt - endWithOffset, 0.0f), 50);
    }

    /// <summary>
    /// Rebuilds the groups from current data without changing whether the menu is shown.
    /// </summary>
    public void RefreshContent()
    {
        ClearCategory();
        CreatCategory();
    }

    /// <summary>
    /// Only activity groups refresh their red-dot marker here; UpdateDiscountPoint does the same
    /// for the discount group.
    /// </summary>
    public void UpdateActivityPoint()
    {
        foreach (cs_ngui_side_bar_category sbc in _categoryContainer)
        {
            if (sbc is SideBarActiveityCategory)
            {
                sbc.UpdateRedPoint();
            }
        }
    }

    public void UpdateDiscountPoint()
    {
        foreach (cs_ngui_side_bar_category sbc in _categoryContainer)
        {
            if (sbc is SideBarDiscountCategory)
            {
                sbc.UpdateRedPoint();
            }
        }
    }

    /// <summary>
    /// Linear search by header object name; returns the first match, or -1, which every caller
    /// treats as a no-op.
    /// </summary>
    int GetCategoryIndexForName(string name)
    {
        for (int i = 0, n = _categoryContainer.Count; i < n; i++)
        {
            if (name.Equals(_categoryContainer[i].Name))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Keeps the non-null objects whose activity is live, orders them by side sort key ascending
    /// and returns only their IDs. Example: IDs 5 (key 2) and 7 (key 1) give [7, 5]. List.Sort is
    /// not stable, so entries with equal keys may come back in any order.
    /// </summary>
    List<int> SortSideBarList(List<SideBarObject> listSideBarObj)
    {
        int i = 0;
        List<SortItem> sortItemList = new List<SortItem>();
        List<int> listActId = new List<int>();

        for (i = 0; i < listSideBarObj.Count; ++i)
        {
            if (listSideBarObj[i] != null && ActivityData.GetActStateFromID(listSideBarObj[i].GetID))
            {
                sortItemList.Add(new SortItem()
                {
                    SideType = listSideBarObj[i].GetID,
                    SortID = listSideBarObj[i].GetSideSort,
                });
            }
        }

        sortItemList.Sort((SortItem x, SortItem y) => { return x.SortID.CompareTo(y.SortID); });

        for (i = 0; i < sortItemList.Count; i++)
        {
            listActId.Add(sortItemList[i].SideType);
        }

        return listActId;
    }
    /// <summary>
    /// Opening activates the scroll view at once, so it is visible while sliding in, and registers
    /// for Escape. Closing unregisters and leaves the scroll view active until OnMenuComplete.
    /// </summary>
    public void setMenuActive(bool bValue)
    {
        if (bValue)
        {
            _scrollMenu.SetActive(true);
            EscapeManager.Instance.Register(this);
        }
        else
        {
            EscapeManager.Instance.Unregister(this);
        }

        // Slides the panel to x 358 when opening or x 700 when closing, over 0.3 seconds with
        // ease-out.
        var tw = TweenPosition.Begin(_spMenu, 0.3f, new Vector3(bValue ? 358 : 700, 74f, 0f));
        tw.method = UITweener.Method.EaseOut;
        EventDelegate.Add(tw.onFinished, OnMenuComplete);

        _bMenuEnable = bValue;
        _spMoveBackArea.SetActive(bValue);
    }

    /// <summary>
    /// Runs when the slide ends; after a close it resets the scroll position before hiding the
    /// scroll view.
    /// </summary>
    void OnMenuComplete()
    {        
        if (!_bMenuEnable)
            _menuScrollView.ResetPosition();

        _scrollMenu.SetActive(_bMenuEnable);
    }

    /// <summary>
    /// Branch order matters because matching is by substring. SettingSelect contains both Setting
    /// and Select, and DiscountSelect contains Select, so those specific header names must be
    /// tested before the generic Select and Setting branches. Every click returns true as handled.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            cs_ngui_side_bar_category category;
            int catIndex;

            if (e.fromGameObj.name.IndexOf("Activity") != -1)
            {
                string castStr = e.fromGameObj.name;
                // The text after the key is the activity number: a name such as Activity12 gives
                // 12, and a non-numeric suffix does nothing.
                string suffix = castStr.Substring("Activity".Length, castStr.Length - "Activity".Length);

                int intSuffix = 0;
                if (Int32.TryParse(suffix, out intSuffix))
                {
                    if (_bInTable == true)
                    {
                        cs_main.getInstance.getActivityMng.OpenActUIFromNo(intSuffix, 3);
                    }
                    else
                    {
                        cs_main.getInstance.getActivityMng.OpenActUIFromNo(intSuffix, 2);
                    }

                    
                }
            }
            else if (e.fromGameObj.name.IndexOf("SettingSelect") != -1)
            {
                // Settings is the last group, so no groups below it need restacking; when it
                // opens, the view scrolls down to reveal it.
                catIndex = GetCategoryIndexForName("SettingSelect");
                if (catIndex != -1)
                {
                    category = _categoryContainer[catIndex];
                    category.SwitchTheCategory();

                    RefreshDimensions();

                    if (category.GetCategoryState)
                    {
                        ShiftToBottom();
                    }
                }
            }
            else if (e.fromGameObj.name.IndexOf("DiscountSelect") != -1)
            {
                catIndex = GetCategoryIndexForName("DiscountSelect");
                if (catIndex != -1)
                {
                    category = _categoryContainer[catIndex];
                    category.SwitchTheCategory();

                    // Restacks every group below: each following group moves to the previous
                    // group's next y. Example: a header at -40 that collapses to length 84 moves
                    // the next group to -124.
                    for (int i = catIndex; i < _categoryContainer.Count - 1; ++i)
                    {
                        int nextY = _categoryContainer[i].GetNextY();
                        _categoryContainer[i + 1].OnRefreshPosition(nextY);
                    }

                    RefreshDimensions();
                }
            }
            else if (e.fromGameObj.name.IndexOf("Select") != -1)
            {
                catIndex = GetCategoryIndexForName(e.fromGameObj.name);
                if (catIndex != -1)
                {
                    category = _categoryContainer[catIndex];
                    category.SwitchTheCategory();

                    for (int i = catIndex; i < _categoryContainer.Count - 1; ++i)
                    {
                        int nextY = _categoryContainer[i].GetNextY();
                        _categoryContainer[i + 1].OnRefreshPosition(nextY);
                    }

                    RefreshDimensions();
                }
            }
            else if (e.fromGameObj.name.IndexOf("Setting") != -1)
            {
                // Setting options are named Setting plus a number, and that number picks the
                // action below.
                string castStr = e.fromGameObj.name;
                string suffix = castStr.Substring("Setting".Length, castStr.Length - "Setting".Length);
                int intSuffix = 0;

                if (Int32.TryParse(suffix, out intSuffix))
                {
                    switch (intSuffix)
                    {
                        //SWitch login info
                        case 1:
                            {
                                // The login type and false go to the login observers to start an
                                // account switch, then the menu closes.
                                ArrayList bools = new ArrayList();
                                bools.Add(cs_ngui_login.ActiveUI.LoginType);
                                bools.Add(false);
                                LoginSubject.Instance.SubjectNotify((int)LoginSubject.NotifyAction.ClickSwitchAccount, bools);
                                setMenuActive(false);
                            }
                            break;
                        //Show report problems
                        case 2:
                            {
                                ShowReportProblem();
                            }
                            break;
                        //On Close
                        case 3:
                            {
                                setMenuActive(false);
                            }
                            break;
                        //to Mission UI
                        case 10:
                            {
                                ArrayList dataArray = new ArrayList();
                                dataArray.Add(0);
                                dataArray.Add(2018);
                                dataArray.Add(false);

                                cs_main.getInstance.getCsMM.addMessage(0, dataArray, MsgUniqueType.NORMAL, null);
                            }
                            break;
                        //Rate Us
                        case 5:
                            {
                                GMethod.gotoRateUs();
                            }
                            break;
                        //Go to Fan Page
                        case 6:
                            {
                                ShowFanPage();
                            }
                            break;
                        //Go to Exchange
                        case 7:
                            {
                                double nowSecond = GMethod.getNowUTCTime();
                                // Exchange reports are throttled to one per 5 seconds of UTC time;
                                // clicks inside that window do nothing.
                                if ((nowSecond - _lastExchangeTime) > 5)
                                {
                                    cs_main.getInstance.getCsWS.UjReportMP(new ArrayList() {                                                                          
                                                                             0,
                                                                             nowSecond,
                                                                             ((int)UserReportType.SELECTED_OPTION_EXCHANGE),
                                                                             0,
                                                                             cs_player_self_data.getInstance.full_show_info.accID                   
                                    });

                                    _lastExchangeTime = nowSecond;
                                }
                            }
                            break;
                        //Switch sound On and Off
                        case 8:
                            {
                                // Toggles audio, relabels the sound button and stores the choice
                                // under the PlayerPrefs key Sound, 1 for on and 0 for off.
                                if (cs_main.getInstance.getCsAudioM.isOn == true)
                                {
                                    cs_main.getInstance.getCsAudioM.off();
                                    changeSoundBtnUIDisplaysInfo();

                                    PlayerPrefs.SetInt("Sound", 0);
                                    PlayerPrefs.Save();
                                }
                                else
                                {
                                    cs_main.getInstance.getCsAudioM.on();
                                    changeSoundBtnUIDisplaysInfo();

                                    PlayerPrefs.SetInt("Sound", 1);
                                    PlayerPrefs.Save();
                                }
                            }
                            break;
                        case 9:
                            break;
                        //On ChatButtinPress
                        case 4:
                            {
                                // The status sent is 0 when chat is stopped and 1 otherwise. It is
                                // sent before IsStopChat is flipped, then broadcast to the chat
                                // observers.
                                int chatStatus = -1;

                                if (cs_main.getInstance.getChatMgr.IsStopChat == true)
                                {
                                    if (GameConfig.DEBUG)
                                        Debug.Log("_btn_chat_聊天接收");

                                    chatStatus = 0;
                                    changeChatBtnUIDisplaysInfo();
                                }
                                else if (cs_main.getInstance.getChatMgr.IsStopChat == false)
                                {
                                    if (GameConfig.DEBUG)
                                        Debug.Log("_btn_chat_聊天關閉");

                                    chatStatus = 1;
                                    changeChatBtnUIDisplaysInfo();
                                }

                                cs_net_sender.getInstance.sendClientAction(42u, 3, chatStatus);
                                cs_main.getInstance.getChatMgr.IsStopChat = !cs_main.getInstance.getChatMgr.IsStopChat;

                                ArrayList data = new ArrayList();                                
                                data.Add(chatStatus);
                                ChatSubject.Instance.SubjectNotify((int)ChatSubject.NotifyAction.ChatSettingChanged, data);

                                break;
                            }
                    }   
                }
            }
                        
            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            // Pressing the backdrop closes the menu; presses on setting options are consumed with
            // no action, and their clicks are handled in the click branch.
            if (e.fromGameObj.Equals(_spMoveBackArea))
            {
                setMenuActive(false);

                return true;
            }
            else if (e.fromGameObj.name.IndexOf("Setting") != -1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Show always opens the menu while Open toggles it; both rebuild the groups first.
    /// </summary>
    public void Show()
    {
        CreatCategory();
        setMenuActive(true);
    }

    public void Open()
    {
        CreatCategory();
        setMenuActive(!_bMenuEnable);
    }

    /// <summary>
    /// Hides or shows the panel root directly, without a tween, without escape registration and
    /// without changing _bMenuEnable.
    /// </summary>
    public void ForcedHide()
    {
        _spMenu.SetActive(false);
    }

    public void ForcedShow()
    {
        _spMenu.SetActive(true);
    }

    int GetTotalHeight()
    {
        int totalHeight = 0;
        for (int i = 0; i < _categoryContainer.Count; ++i)
        {
            totalHeight += _categoryContainer[i].GetLength();
        }

        return totalHeight;
    }

    /// <summary>
    /// These address the last group, the settings one, so CreatCategory must have run first; with
    /// an empty list the index would be -1.
    /// </summary>
    public void changeFullBtnUIDisplaysInfo(bool isFull)
    {       
        _categoryContainer[_categoryContainer.Count - 1].ChangeFullBtnUIDisplaysInfo(isFull);        
    }

    public void changeSoundBtnUIDisplaysInfo()
    {
        _categoryContainer[_categoryContainer.Count - 1].ChangeSoundBtnUIDisplaysInfo();
    }

    public void changeChatBtnUIDisplaysInfo()
    {
        _categoryContainer[_categoryContainer.Count - 1].ChangeChatBtnUIDisplaysInfo();        
    }

    /// <summary>
    /// UTC seconds of the last sent exchange report and problem report; starting at 0 lets the
    /// first click send.
    /// </summary>
    double _lastExchangeTime = 0;
    double _lastReportTime = 0;
    /// <summary>
    /// Problem reports are throttled to one per 30 seconds.
    /// </summary>
    private void ShowReportProblem()
    {
        if (GameConfig.DEBUG)
            Debug.Log("_btn_contect");

        double nowSecond = GMethod.getNowUTCTime();
        if ((nowSecond - _lastReportTime) > 30)
        {
            cs_main.getInstance.getCsWS.UjReportMP(new ArrayList() {                                                                        
                                                                        0,
                                                                        nowSecond,
                                                                        ((int)UserReportType.SELECTED_OPTION_REPORT),
                                                                        0,
                                                                        cs_player_self_data.getInstance.full_show_info.accID                   
                                });

            _lastReportTime = nowSecond;
        }
    }

    private void ShowFanPage()
    {
        if (GameConfig.DEBUG)
            Debug.Log("_btn_fan_page");

        GMethod.gotoFanPageForApp();   // FAN PAGE
        cs_main.getInstance.CheckFBAppIsOpen(); ;
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        _categoryContainer.Clear();
    }

    /// <summary>
    /// Destroys each group's objects, nulls its slot, then empties the list.
    /// </summary>
    void ClearCategory()
    {        
        for (int i = 0; i < _categoryContainer.Count; ++i)
        {
            if (_categoryContainer[i] != null)
            {
                _categoryContainer[i].Destroy();
                _categoryContainer[i] = null;
            }
        }
        _categoryContainer.Clear();
    }

    /// <summary>
    /// Escape closes the menu the same way as the backdrop does.
    /// </summary>
    public override void EscapeHandle()
    {
        setMenuActive(false);
    }
}
