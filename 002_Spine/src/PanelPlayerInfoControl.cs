/*
 * Runs the player info panel with three pages, profile, achievements and bag, for one account at a
 * time. Opening a page starts a coroutine that, unless that page is already loaded, sends a
 * request, waits on a WaitForRequest that V_OnNguiBridge fills when the matching notification
 * arrives, then passes the result to the page control and marks the page loaded. A different
 * account on the profile or achievement path clears every loaded flag, and hiding the panel resets
 * everything. Static helpers create the panel and start the opening coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using HeavyDutyInspector;

public class PanelPlayerInfo : UIBasePanel
{
    [Comment("返回")]
    public UIButtonClickEx ButtonBack;

    [Comment("上方選擇鈕")]
    public UITabButtonGroupEx TabButton;

    public GameObject PointProfile;
    public GameObject PointAchievement;
    public GameObject PointBag;

    public GameObject ObjectLoadPage;
}

public class PanelPlayerInfoControl : UIBasePanelControl
{
    public enum PageType
    {
        Profile,
        Achievement,
        Bag
    }

    private PanelPlayerInfo _panelPlayerInfo;

    /// <summary>
    /// A non-null request means a reply is awaited; V_OnNguiBridge passes profile, log and
    /// achievement replies only to non-null requests, so replies arriving with none pending are
    /// dropped.
    /// </summary>
    private WaitForRequest<cs_player_full_show_info> _reqOpenProfile;
    private WaitForRequest<TcpNet.FlashResponseBase> _reqLogData;
    private WaitForRequest<cs_achievement_info> _reqOpenAchievement;
    private WaitForRequest<int> _reqOpenBag;

    public ObjectProfileControl _objectProfile;
    private ObjectAchievementsControl _objectAchievements;
    private ObjectBagControl _objectBag;

    /// <summary>
    /// Account currently shown; 0 after Reset.
    /// </summary>
    private int _accId;

    /// <summary>
    /// Per-page loaded flags; a true entry lets the opening coroutine skip its request.
    /// </summary>
    private Dictionary<PageType, bool> _isUpdata = new Dictionary<PageType, bool>();

    public PanelPlayerInfoControl(object[] param) : base(false)
    {
        // Every PageType gets an entry up front, so the coroutines' lookups by page never miss a
        // key.
        foreach (PageType type in Enum.GetValues(typeof(PageType)))
        {
            _isUpdata.Add(type, false);
        }

        // V_OnNguiBridge handles notifications of the COMMON and RENAME subject kinds.
        AttachObesrvCb(CommonObs.Instance);
        AttachObesrvCb(RenameObs.Instance);

        
    }

    protected override string PrefabName
    {
        get { return R2D.PanelPlayerInfo; }
    }

    protected override bool IsSupportEscape
    {
        get { return true; }
    }

    protected override void V_Create()
    {
        _panelPlayerInfo = (PanelPlayerInfo)_uiObj;
        _panelPlayerInfo.ButtonBack.AddEvent(OnClickBack);
        _panelPlayerInfo.TabButton.AddEvent(OnClickTabButton);
        _panelPlayerInfo.ObjectLoadPage.SetActive(false);

        _objectProfile = new ObjectProfileControl(_panelPlayerInfo.PointProfile);
        _objectProfile.Create();

        _objectAchievements = new ObjectAchievementsControl(_panelPlayerInfo.PointAchievement);
        _objectAchievements.Create();

        _objectBag = new ObjectBagControl(_panelPlayerInfo.PointBag);
        _objectBag.Create();

        // Reset calls into the three page controls, so it has to follow their creation.
        Reset();

        _panelPlayerInfo.SetOrder(DefNguiOrder.PLAYER_INFO);
    }

    protected override void V_Destroy()
    {
        base.V_Destroy();

        _objectProfile.Destroy();
        _objectAchievements.Destroy();
        _objectBag.Destroy();
    }

    /// <summary>
    /// Returns the coroutine for the page, or null for an unknown page. Tab order must match the
    /// enum, because OnClickTabButton casts the tab index to PageType and the coroutines select
    /// tabs 0, 1 and 2.
    /// </summary>
    public IEnumerator RequestOpen(PageType page, int accId)
    {
        switch(page)
        {
            case PageType.Profile:
                return RequestOpenProfile(accId);
            case PageType.Achievement:
                return RequestOpenAchievement(accId);
            case PageType.Bag:
                return RequestOpenBag(accId);
        }

        return null;
    }

    #region 根據頁數開啟
    private IEnumerator RequestOpenProfile(int accId)
    {
        cs_main.getInstance.EmptyLoad.Open();

        // A different account invalidates every loaded page, not just this one.
        if (_accId != accId)
        {
            ClearPagesUpdated();
        }

        _accId = accId;
        // Selects the tab without dispatching its event, so OnClickTabButton does not start a
        // second request.
        _panelPlayerInfo.TabButton.GetButton(0).IsOnWithoutDispatchEvent = true;
        // The bag tab is visible only when the shown account is the local player's.
        _panelPlayerInfo.TabButton.GetButton(2).gameObject.SetActive(_accId == cs_player_self_data.getInstance.full_show_info.accID);

        HideAllPage();
        Show();

        if (false == _isUpdata[PageType.Profile])
        {
            // SetLoading also pauses escape handling until the data is in.
            SetLoading(true);

            //一般的資料 + 歷史排名資料
            cs_net_sender.getInstance.sendClientAction(10, _accId, (int)DATA_TYPE.PROFILE);

            //一般的資料
            _reqOpenProfile = new WaitForRequest<cs_player_full_show_info>();
            //歷史排名資料
            _reqLogData = new WaitForRequest<TcpNet.FlashResponseBase>();

            // One request yields two replies, routed by V_OnNguiBridge to _reqOpenProfile and
            // _reqLogData; both are awaited before anything is shown.
            yield return _reqOpenProfile;
            yield return _reqLogData;

            //避免閃一下
            yield return new WaitForSeconds(0.3f);

            // setPlayerInfo has to run first, because SetLogData appends the log rows to the
            // player data it stores.
            _objectProfile.setPlayerInfo(_reqOpenProfile.ResultData);
            _objectProfile.SetLogData(_reqLogData.ResultData);

            // Cleared so that later replies are no longer passed to a finished request.
            _reqOpenProfile = null;
            _reqLogData = null;

            _isUpdata[PageType.Profile] = true;

            SetLoading(false);
        }

        OpenPage(PageType.Profile);

        cs_main.getInstance.EmptyLoad.Close();
    }

    private IEnumerator RequestOpenAchievement(int accId)
    {
        cs_main.getInstance.EmptyLoad.Open();

        if (_accId != accId)
        {
            ClearPagesUpdated();
        }

        _accId = accId;
        _panelPlayerInfo.TabButton.GetButton(1).IsOnWithoutDispatchEvent = true;
        _panelPlayerInfo.TabButton.GetButton(2).gameObject.SetActive(_accId == cs_player_self_data.getInstance.full_show_info.accID);

        HideAllPage();
        Show();

        if (false == _isUpdata[PageType.Achievement])
        {
            SetLoading(true);

            cs_net_sender.getInstance.sendClientAction(10, _accId, (int)DATA_TYPE.ACH);
            _reqOpenAchievement = new WaitForRequest<cs_achievement_info>();

            yield return _reqOpenAchievement;

            //避免閃一下
            yield return new WaitForSeconds(0.3f);

            _objectAchievements.SetData(_reqOpenAchievement.ResultData);
            _reqOpenAchievement = null;
            _isUpdata[PageType.Achievement] = true;

            SetLoading(false);
        }

        OpenPage(PageType.Achievement);

        cs_main.getInstance.EmptyLoad.Close();
    }

    private IEnumerator RequestOpenBag(int accId)
    {
        cs_main.getInstance.EmptyLoad.Open();

        // The bag request sends no account id, and this path keeps the loaded flags as they are.
        _accId = accId;
        _panelPlayerInfo.TabButton.GetButton(2).IsOnWithoutDispatchEvent = true;
        HideAllPage();
        Show();

        if (false == _isUpdata[PageType.Bag])
        {
            cs_net_sender.getInstance.sendClientAction(65, 0, 0);
            SetLoading(true);

            // Cleared before waiting so the page does not show earlier contents while loading.
            _objectBag.Reset();
            _reqOpenBag = new WaitForRequest<int>();

            yield return _reqOpenBag;

            //避免閃一下
            yield return new WaitForSeconds(0.3f);

            _objectBag.SetBagInfo(_reqOpenBag.ResultData);
            _reqOpenBag = null;
            _isUpdata[PageType.Bag] = true;

            SetLoading(false);
        }

        OpenPage(PageType.Bag);

        cs_main.getInstance.EmptyLoad.Close();
    }
    #endregion

    /// <summary>
    /// The cache flags are cleared, so the next opening refetches every page, even for the same
    /// account.
    /// </summary>
    /// <summary>Every page asks for its data again on its next opening.</summary>
    private void ClearPagesUpdated()
    {
        foreach (PageType type in Enum.GetValues(typeof(PageType)))
        {
            _isUpdata[type] = false;
        }
    }

    /// <summary>
    /// Returns the panel to its first state: no account, every page unloaded and each page control
    /// cleared.
    /// </summary>
    private void Reset()
    {
        _accId = 0;

        ClearPagesUpdated();


        _objectProfile.Reset();
        _objectAchievements.Reset();
        _objectBag.Reset();
    }

    /// <summary>
    /// Escape handling is paused while the load overlay is up and resumed when it goes away, so
    /// calls should come in true/false pairs.
    /// </summary>
    public void SetLoading(bool visible)
    {
        if (visible)
        {
            _panelPlayerInfo.ObjectLoadPage.SetActive(true);
            EscapeManager.Instance.PauseHandle();
        }
        else
        {
            _panelPlayerInfo.ObjectLoadPage.SetActive(false);
            EscapeManager.Instance.ContinueHandle();
        }
    }

    private void OpenPage(PageType page)
    {
        switch(page)
        {
            case PageType.Profile:
                _objectProfile.Show();
                break;
            case PageType.Achievement:
                _objectAchievements.Show();
                break;
            case PageType.Bag:
                _objectBag.Show();
                break;
            default:
                Debug.LogError("例外頁數: " + page);
                return;
        }
    }

    private void HideAllPage()
    {
        _objectProfile.Hide();
        _objectAchievements.Hide();
        _objectBag.Hide();
    }

    /// <summary>
    /// Hiding the panel resets it, so the next opening fetches every page again.
    /// </summary>
    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);

        if (isVisible)
        {
            
        }
        else
        {
            Reset();
        }
    }

    private void OnClickBack(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.PlayerClose); //Mu3 關閉玩家資訊

        Hide();
    }

    private void OnClickTabButton(UITabButtonEx btn)
    {
        // Keeps the current account and turns the tab index into the PageType to open.
        CoroutineV2.Single(RequestOpen((PageType)btn.Index, _accId)).Start();
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if(suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch(notify_kind)
            {
                case 1000:
                    if (cs_player_self_data.getInstance.table_Info.game_id == 4)
                    {
                        UIFont font = ResourcesBundleLoader.Load("_font/DSF_B_label", typeof(UIFont)) as UIFont;
                        font.defaultSize = 42;
                    }
                    break;
                case 1025:
                    {
                        // args[0] carries the page type; for the profile page a three-item list
                        // carries club id and title, and any other length carries the player data
                        // in args[1].
                        int type = (int)args[0];
                        switch ((PageType)type)
                        {
                            case PageType.Profile:

                                if( args != null)
                                {
                                    if (args.Count == 3)
                                    {
                                        uint club_ID = (uint)args[1];
                                        string title = (string)args[2];

                                        _objectProfile.setClubInfo(club_ID, title);
                                    }
                                    else if (_reqOpenProfile != null)
                                    {
                                        _reqOpenProfile.SetResultData((cs_player_full_show_info)args[1]);
                                    }
                                }

                                break;
                            case PageType.Achievement:
                                if (_reqOpenAchievement != null)
                                {
                                    _reqOpenAchievement.SetResultData((cs_achievement_info)args[1]);
                                }
                                break;
                        }
                    }

                    break;
                case 1026:
                    if (_reqLogData != null)
                    {
                        _reqLogData.SetResultData((TcpNet.FlashResponseBase)args[0]);
                    }
                    break;
                // A pending bag request takes the value; without one, a visible bag page is
                // rebuilt from it in place.
                case 1053:
                    if (_reqOpenBag != null)
                    {
                        _reqOpenBag.SetResultData((int)args[0]);
                    }
                    else if (_reqOpenBag == null && _objectBag != null && _objectBag.Visible)
                    {
                        _objectBag.Reset();
                        _objectBag.InitCardInfo(false);
                        _objectBag.SetBagInfo((int)args[0]);                        
                    }
                    break;
                case 1054:
                    _objectBag.SetCardInfo(args); 
                    break;
                case 1055:
                    Hide();
                    break;

            }
        }
        else if(suject.getSubjectKind() == SubjectKind.RENAME)
        {
            switch (notify_kind)
            {
                case 1001:  //Rename Successful!!
                    _objectProfile.OnFinishRename();
                    break;

            }
        }
    }


    /// <summary>
    /// Asks the current proc to create the panel and starts the opening coroutine; returns null
    /// when no panel was made.
    /// </summary>
    private static Coroutine ShowUI(PageType type, int accId)
    {
        PanelPlayerInfoControl control = cs_main.getInstance.getPM.objProcNow.CreatePanel<PanelPlayerInfoControl>();

        if (null != control)
        {
            return CoroutineV2.Single(control.RequestOpen(type, accId)).Start();
        }

        return null;
    }

    public static Coroutine ShowProfile(int accId)
    {
        return ShowUI(PageType.Profile, accId);
    }

    public static Coroutine ShowBag(int accId)
    {
        return ShowUI(PageType.Bag, accId);
    }

    public static void HideUI()
    {
        cs_main.getInstance.getPM.objProcNow.HidePanel<PanelPlayerInfoControl>();
    }
}
