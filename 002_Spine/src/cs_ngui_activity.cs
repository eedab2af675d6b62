/*
 * Runs an activity-center window whose only handled activity, kind 1, is a scratch-card event
 * split into three pages: page 1 with seven date tabs and a left and right collect button per tab,
 * page 2 with a 16-cell scratch board, and page 3 with the cash reward and a share button.
 * Notifications from the activity subject drive the flow: open builds and downloads the pages and
 * fills page 1, go starts the board, collect shows the reward, and leave closes the window.
 * Lobby-table notifications report download progress and count only while isGoActivity is set. The
 * progress arrays, dwRemainSecn and chooseAccu are shared by the tab logic, the buttons and the
 * network requests.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;

// 活動中心 視窗

public sealed class cs_ngui_activity : cs_ngui_base
{
    #region 變數

    // 刮刮樂
    private GameObject[] _btn_date_tab;   //玩家的標籤
    private GameObject[] _date_light;   //玩家標籤中的燈光
    private GameObject _btn_left_scratch;   //左邊的圖片按鈕
    private GameObject _btn_right_scratch;   //右邊的圖片按鈕
    private GameObject[] _date_text;   //玩家標籤中的文字
    private GameObject _left_light;     //左紅燈光
    private GameObject _right_light;    //右紅燈光
    private GameObject _left_V;     //左V
    private GameObject _right_V;    //右V
    private GameObject _left_pic;   //按鈕左黑圖
    private GameObject _right_pic;  //按鈕右黑圖
    private GameObject _left_text;  //按鈕左白字
    private GameObject _right_text; //按鈕右白字
    private GameObject _left_time;  //左上計時器
    private GameObject _left_time_text; //左上計時器前方文字
    /// <summary>
    /// Sixteen scratch cells; the clicked cell's position in this array picks which trace strips
    /// and award label animate, while the value it shows comes from the order of clicks.
    /// </summary>
    private GameObject[] _btn_scratch;   //遊戲的按鈕
    private GameObject[] _award;    //遊戲中的獎勵
    /// <summary>
    /// Indexed [cell, strip]: each of the 16 cells has six trace sprites whose fillAmount is reset
    /// to 0 for a new board and animated by their TweenFilled when the cell is scratched.
    /// </summary>
    private GameObject[,] _trace;   //遊戲中的刮開的區域
    private GameObject[] _box;  //遊戲中的寶箱
    private GameObject _award_text; //獎勵文字
    private GameObject _btn_share;  //分享按鈕
    private int dwRemainSecn;   //剩餘時間
    /// <summary>
    /// wAccuCount, wMaxAccuCount and cIsGotReward are read by setDate at indices 0..13: index d
    /// (0..6) is the right button of tab d and index d + 7 is the left button of the same tab.
    /// </summary>
    private int[] wAccuCount;   //當前進度
    private int[] wMaxAccuCount;   //需收集次數
    private int[] cIsGotReward;   //獎勵領完否
    /// <summary>
    /// Award values revealed in click order; the last entry also decides which revealed values get
    /// a treasure box.
    /// </summary>
    private double[] fScratchData = null;  //尚未刮開的16格刮刮樂資料
    private int llRewardMoney; //現金獎勵
    /// <summary>
    /// _activity_start_hour and _activity_start_minute set the time of day at which the tab dates
    /// built in setDate roll over.
    /// </summary>
    private int _activity_start_hour;   //活動時間控制
    private int _activity_start_minute;
    /// <summary>
    /// After setDate this holds the 0-based tab; a left or right button click replaces it with the
    /// server ID (tab + 8 or tab + 1), which endScratch later sends.
    /// </summary>
    private int chooseAccu;  //啟動後伺服器需要的進度資料
    private int chooseDateIndex;  //目前選擇的標籤
    private int scratchCount;   //刮開數
    private int colorCount;   //顏色次數
    /// <summary>
    /// Distinct award values seen on the current board, in the order they first appeared; a value's
    /// position here is the index of its color in AWARD_COLOR, and colorCount is how many slots are
    /// filled.
    /// </summary>
    private double[] fTempAward;   //暫存獎勵官能用來比色的

    /// <summary>
    /// Number of boxes already placed on the current board; it indexes _box, which has three
    /// entries.
    /// </summary>
    private int boxCount;   //寶箱次
    /// <summary>
    /// Set once a countdown chain from setRemainSec is running, so later initPage1 calls do not
    /// start a second one-second chain that would decrement dwRemainSecn twice per second.
    /// </summary>
    private bool isSetRemainSec;    //記錄時間有沒有設定過了

    private ActivityManager _activity_mag;
    private GameObject _page_1;
    private GameObject _page_2;
    private GameObject _page_3;
    private GameObject _content_panel;
    private GameObject _btn_cancel;
    private GameObject _btn_go;
    private GameObject _object_load_page;
    private UILabel _progress_label;
    /// <summary>
    /// Set after the first open builds the pages and starts their download; later opens just show
    /// the existing page 1.
    /// </summary>
    private bool _isDowload;
    /// <summary>
    /// Set by clickQuickPlay and cleared by cancel, download finish or download failure; while it
    /// is false, lobby-table notifications are ignored and clearScratch does nothing.
    /// </summary>
    private bool isGoActivity;
    /// <summary>
    /// The property the zero-length HOTween tweens animate; with a Delay they serve as one-shot
    /// timers that call setRemainSec each second or endScratch after 3 seconds.
    /// </summary>
    public int tweenTime;

    /// <summary>
    /// Eight label colors, one per distinct award value on a board; alpha is 0, so a label colored
    /// here starts transparent, and scratch then enables the label's TweenAlpha.
    /// </summary>
    private Color[] AWARD_COLOR = new Color[] { new Color(84f / 255f, 0f / 255f, 126f / 255f, 0f), new Color(255f / 255f, 0f / 255f, 0f / 255f, 0f), new Color(255f / 255f, 156f / 255f, 0f / 255f, 0f),
    new Color(122f / 255f, 114f / 255f, 0f / 255f, 0f), new Color(0f / 255f, 158f / 255f, 171f / 255f, 0f), new Color(213f / 255f, 0f / 255f, 203f / 255f, 0f),
    new Color(0f / 255f, 126f / 255f, 13f / 255f, 0f), new Color(39f / 255f, 0f / 255f, 255f / 255f, 0f) }; //刮刮樂顏色陣列

    // show or hide go button for page_1
    bool _showGoBtn = true;
    /// <summary>
    /// Loads the panel_activity prefab and subscribes to both the activity subject and the
    /// lobby-table subject, so V_OnNguiBridge receives notifications from each; showGoBtn is
    /// applied to the go button each time setupPage1 rebuilds page 1.
    /// </summary>
    public cs_ngui_activity(bool showGoBtn = true)
        : base(false)
    {
        _prefabName = "activity/panel_activity";
        _pixelPerfect = false;

        _activity_mag = cs_main.getInstance.getActivityMng;
        _showGoBtn = showGoBtn;
        attachObesrvCb(ActivityObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
    }
    #endregion

    #region ngui base

    protected override void V_Create()
    {
        // Binds the fixed parts of the prefab; the page objects come later from addActivityPage,
        // so the go button bound here is replaced when page 1 is rebuilt.
        _content_panel = bindGameObject("content_panel");
        _btn_cancel = bindGameObject("content_panel/button_cancal");
        _btn_go = bindGameObject("content_panel/page_1/button_go"); //這時候不知道是哪個活動，因此會出現null

        _object_load_page = bindGameObject("load_page");
        _progress_label = _object_load_page.transform.Find("Label").GetComponent<UILabel>();

        // The load page sits outside content_panel, so its progress label and animation can be
        // shown while content_panel is hidden.
        createBunnyGirlInCircle(_object_load_page, 30);

        setOrder(DefNguiOrder.ACTIVITY);
        // The window starts hidden; openActivity makes it visible.
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every click returns true, including clicks on objects this window does not know; those
        // fall through to scratchOnClick, which matches tabs, scratch cells and the page buttons.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_cancel))
            {
                clickCancel(activity_kind);
            }
            else if (e.fromGameObj.Equals(_btn_go))
            {
                clickQuickPlay(activity_kind);
            }
            else
            {
                scratchOnClick(e);
            }
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        #region 活動中心活動
        if (suject.getSubjectKind() == SubjectKind.ACTIVITY)
        {
            // activity_kind is overwritten from args[0] before each activity notification is
            // handled, so the handlers below and the click handlers use the kind of the most
            // recent notification.
            activity_kind = (int)args[0];
            switch (notify_kind)
            {
                case 1000:
                    notifyEventOpen(args);
                    break;
                case 1001:
                    notifyEventTimeOut(args);
                    break;
                case 1010:
                    notifyEventGo(args);
                    break;
                case 1011:
                    notifyEventCollect(args);
                    break;
                case 1012:
                    notifyEventCollectComplete(args);
                    break;
                case 1013:
                    notifyEventCollectFail(args);
                    break;
                case 1014:
                    notifyEventLeave(args);
                    break;
            }
        }
        #endregion
        #region 活動中心活動
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            // Progress and failure from the lobby table concern only the download that follows the
            // go button; without isGoActivity they are dropped.
            if (!isGoActivity) { return; }
            switch (notify_kind)
            {
                case 1000:
                    notifyEventProgress(args);
                    break;
                case 1001:
                    notifyEventDownloadFailed(args);
                    break;
            }
        }
        #endregion
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Visibility switches the whole panel object on or off.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    public void UpdateTime()
    {
        if (!visible) { return; }

    }

    #endregion

    #region 按鈕函式

    /// <summary>
    /// Stays -1 until an activity notification sets it; with -1, clickQuickPlay does nothing while
    /// clickCancel, which ignores the kind, still closes the window.
    /// </summary>
    private int activity_kind = -1;
    /// <summary>
    /// Only kind 1 closes the window and calls leave on the event after the hide animation; other
    /// kinds return before isGoActivity is set.
    /// </summary>
    private void clickQuickPlay(int kind)
    {
        switch (kind)
        {
            case 1: // scratch
                GMethod.hideMsg(_panelGameObj, onHideMsgComplete: (e) => { _activity_mag.getEvtBigWinCollect.leave(); });
                break;
            default:
                return;
        }
        isGoActivity = true;
    }
    /// <summary>
    /// Cancel clears isGoActivity first, so clearScratch will not call go() when a leave
    /// notification arrives.
    /// </summary>
    private void clickCancel(int kind)
    {
        isGoActivity = false;
        GMethod.hideMsg(_panelGameObj, onHideMsgComplete: (e) => { _activity_mag.getEvtBigWinCollect.leave(); });
    }

    #endregion

    #region Obs function

    private void notifyEventOpen(ArrayList args)
    {
        // Uses the three-page overload of openActivity with the names in args[1..3]; the page
        // objects are built there before initPage1 reads the values stored below.
        openActivity(activity_kind, (string)args[1], (string)args[2], (string)args[3]);
        dwRemainSecn = (int)args[4];
        wAccuCount = (int[])args[5];
        wMaxAccuCount = (int[])args[6];
        cIsGotReward = (int[])args[7];
        _activity_start_hour = (int)args[8];
        _activity_start_minute = (int)args[9];
        // initPage1 needs the progress arrays and remaining time, so it must run after they are
        // stored.
        initPage1();
    }
    private void notifyEventGo(ArrayList args)
    {
        // For kind 1 the board is reset with args[2] as the ordered award values; goActivity then
        // switches from page 1 to page 2 for any kind.
        switch (activity_kind)
        {
            case 1:
                createScratchGame((int)args[1], (double[])args[2]);
                break;
            default: break;
        }
        goActivity();
    }
    private void notifyEventTimeOut(ArrayList args)
    {
        // closeActivity undoes both of these changes, so the disabled go button lasts until the
        // window is closed.
        _btn_go.GetComponent<BoxCollider>().enabled = false;
        if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go")
        {
            _btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go2";
        }
    }
    private void notifyEventCollect(ArrayList args)
    {
        switch (activity_kind)
        {
            case 1:
                // args[2] is the cash reward, stored before goReward formats it into the page 3
                // label.
                llRewardMoney = (int)args[2];
                goReward();
                break;
            default:
                break;
        }
    }
    private void notifyEventCollectComplete(ArrayList args)
    {
        int accuID=0;
        // For every kind except 3, the cancel button is reactivated and a message is queued
        // through the message manager; the fail handler below does the same with code 2201 and
        // false.
        if (activity_kind != 3)
        {
            _btn_cancel.SetActive(true);
            cs_main.getInstance.getCsMM.addMessage(1, new ArrayList { 0, 2200, true, new object[] { accuID } });
        }
        
    }
    private void notifyEventCollectFail(ArrayList args)
    {
        _btn_cancel.SetActive(true);
        cs_main.getInstance.getCsMM.addMessage(1, new ArrayList { 0, 2201, false });
    }
    private void notifyEventLeave(ArrayList args)
    {
        switch (activity_kind)
        {
            // For kind 1 clearScratch runs before closeActivity resets the go button and hides the
            // window.
            case 1: clearScratch(); break;

            default: break;
        }
        closeActivity();
    }
    private void notifyEventProgress(ArrayList args)
    {
        // While a download runs, content_panel is hidden and the load page shown; the event
        // receives the same args, and args[1] is the percent shown, e.g. 45 gives "45%".
        _content_panel.SetActive(false);
        _panelGameObj.SetActive(true);
        _object_load_page.SetActive(true);

        _activity_mag.getEvtBigWinCollect.Progress(args);

        int progress = (int)args[1];
        bool finish = (bool)args[2];
        _progress_label.text = string.Format("{0}%", progress);

        // When args[2] reports the end, the load page and panel are hidden and isGoActivity is
        // cleared, so further lobby-table notifications are ignored.
        if (finish)
        {
            _object_load_page.SetActive(false);
            _panelGameObj.SetActive(false);
            isGoActivity = false;
        }
    }
    private void notifyEventDownloadFailed(ArrayList args)
    {
        // Clearing isGoActivity makes later lobby-table notifications be ignored.
        isGoActivity = false;
    }

    #endregion

    #region 共通

    /// <summary>
    /// Builds the page objects for a kind under content_panel and returns false when any page
    /// prefab fails to load; all three setup calls still run after an earlier failure because the
    /// results are combined with &amp;=. Kind 1 flags page 1 and page 3, page 2 is always on, and
    /// unknown kinds return false before anything is loaded.
    /// </summary>
    private bool addActivityPage(int kind)
    {
        activity_kind = kind;
        string prefab_file = string.Empty;
        bool change_p1 = false, change_p2 = true, change_p3 = false;
        switch (kind)
        {
            case 1: // scratch
                prefab_file = "scratch";
                change_p1 = true; change_p3 = true;
                break;
            default:
                return false;
        }

        bool ok = true;
        bool b = setupPage2(change_p2, prefab_file); /**/ ok &= b;	// page2 為載入畫面， add first
        b = setupPage1(change_p1, prefab_file); ok &= b;
        b = setupPage3(change_p3, prefab_file); ok &= b;

        // Binding must come after all three pages exist, since setupScratchUI looks up objects
        // under page_1, page_2 and page_3.
        switch (kind)
        {
            case 1: // scratch
                setupScratchUI();
                break;
            default:
                return false;
        }

        return ok;
    }
    /// <summary>
    /// Replaces page_1 with the prefab for prefab_file while keeping the existing background and
    /// reserve_background objects.
    /// </summary>
    private bool setupPage1(bool change, string prefab_file)
    {
        // reset page1
        if (!change) return true;
        GameObject page1 = _content_panel.transform.Find("page_1").gameObject;
        GameObject bg = null, page1_reserve_background = null;
        bool visible = true;
        if (page1 != null)
        {
            // The new page takes over the old page's active state.
            visible = page1.activeSelf;
            bg = page1.transform.Find("background").gameObject;
            // The two background children are moved up to content_panel before the old page is
            // destroyed, since destroying a parent also removes its children; they are moved back
            // into the new page below.
            if (bg != null) bg.transform.parent = bg.transform.parent.parent;   // transform from page1 to 上一層
            page1_reserve_background = page1.transform.Find("reserve_background").gameObject;
            if (page1_reserve_background != null) page1_reserve_background.transform.parent = page1_reserve_background.transform.parent.parent;   // transform from page1 to 上一層
            UnityEngine.Object.Destroy(page1);
        }
        // load page 1
        GameObject page1_prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_1");
        if (page1_prefab != null)
        {
            page1 = (GameObject)UnityEngine.MonoBehaviour.Instantiate(page1_prefab);
            page1.transform.parent = _content_panel.transform;
            page1.transform.localScale = Vector3.one;
            page1.transform.localPosition = new Vector3(0f, 0f, -55f);
            page1.transform.name = "page_1";
            page1.SetActive(visible);
            if (bg != null)    // reset background from outside
                bg.transform.parent = page1.transform;
            if (page1_reserve_background != null)    // reset slider bg from outside
                page1_reserve_background.transform.parent = page1.transform;
            // _btn_go must be rebound here because the button bound in V_Create belonged to the
            // destroyed page; its visibility follows the constructor's showGoBtn.
            _btn_go = page1.transform.Find("button_go").gameObject;
            _btn_go.SetActive(_showGoBtn);
            return true;
        }
        else
        {
            //unload old background
            if (bg != null) UnityEngine.Object.Destroy(bg);
            if (page1_reserve_background != null) UnityEngine.Object.Destroy(page1_reserve_background);

            // With no new page there is nothing to reattach the saved backgrounds to, so both were
            // destroyed just above.
            Debug.LogWarning("loadPrefab page1 Error");
            return false;
        }
    }
    /// <summary>
    /// Adds page_2 for prefab_file at the panel origin; unlike setupPage1 it does not look for or
    /// remove an earlier page_2.
    /// </summary>
    private bool setupPage2(bool use, string prefab_file)
    {
        // reset page2
        if (!use) return true;
        // load page 2
        GameObject page2_prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_2");
        if (page2_prefab != null)
        {
            GameObject page2 = (GameObject)UnityEngine.MonoBehaviour.Instantiate(page2_prefab);
            page2.transform.parent = _content_panel.transform;
            page2.transform.localScale = Vector3.one;
            page2.transform.localPosition = Vector3.zero;
            page2.transform.name = "page_2";
            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page2 Error");
            return false;
        }
    }
    /// <summary>
    /// Works like setupPage2 for page_3; a false flag returns true, so addActivityPage's combined
    /// result is unaffected.
    /// </summary>
    private bool setupPage3(bool download, string prefab_file)
    {
        // reset page3
        if (!download) return true;
        // load page 3
        GameObject page3_prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_3");
        if (page3_prefab != null)
        {
            GameObject page3 = (GameObject)UnityEngine.MonoBehaviour.Instantiate(page3_prefab);
            page3.transform.parent = _content_panel.transform;
            page3.transform.localScale = Vector3.one;
            page3.transform.localPosition = Vector3.zero;
            page3.transform.name = "page_3";
            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page3 Error");
            return false;
        }
    }

    #endregion

    #region 刮刮樂

    /// <summary>
    /// Each openActivity overload makes the window visible; on the first call it builds the pages,
    /// hides content_panel behind the load page and starts a download of the named page assets, and
    /// on later calls it only shows page 1 with showMsg. A build failure returns with the window
    /// visible but _isDowload still false, so the next open tries to build again.
    /// </summary>
    private void openActivity(int kind, string page1_name)
    {
        visible = true;
        if (_isDowload)
        {
            if (_page_1 == null)
                _page_1 = bindGameObject("content_panel/page_1");
            if (_page_1 != null)
            {
                _page_1.SetActive(true);
                GMethod.showMsg(_panelGameObj, (e) => { });
            }
        }
        else
        {
            if (!addActivityPage(kind)) { return; }
            _page_1 = bindGameObject("content_panel/page_1");
            _page_1.SetActive(true);
            _content_panel.SetActive(false);
            _object_load_page.SetActive(true);

            cs_main.getInstance.getCsWS.downloadActivityOnePage(_panelGameObj, page1_name);
            _isDowload = true;
        }
    }
    /// <summary>
    /// The two-page form also hides page 2 on later opens, but only when both page references are
    /// set.
    /// </summary>
    private void openActivity(int kind, string page1_name, string page2_name)
    {
        visible = true;
        if (_isDowload)
        {
            if (_page_1 != null && _page_2 != null)
            {
                _page_1.SetActive(true);
                _page_2.SetActive(false);
                GMethod.showMsg(_panelGameObj, (e) => { });
            }
        }
        else
        {
            if (!addActivityPage(kind)) { return; }
            _page_1 = bindGameObject("content_panel/page_1");
            _page_2 = bindGameObject("content_panel/page_2");
            _page_1.SetActive(true);
            _page_2.SetActive(false);
            _content_panel.SetActive(false);
            _object_load_page.SetActive(true);

            cs_main.getInstance.getCsWS.downloadActivityTwoPage(_panelGameObj, page1_name, page2_name);
            _isDowload = true;
        }
    }
    /// <summary>
    /// Used by notifyEventOpen; page references are bound only while still null, so they survive
    /// repeated opens, and a later open shows page 1 only when all three are set.
    /// </summary>
    private void openActivity(int kind, string page1_name, string page2_name, string page3_name)
    {
        visible = true;
        if (_isDowload)
        {
            if (_page_1 == null)
                _page_1 = bindGameObject("content_panel/page_1");
            if (_page_1 != null && _page_2 != null && _page_3 != null)
            {
                _page_1.SetActive(true);
                _page_2.SetActive(false);
                _page_3.SetActive(false);
                GMethod.showMsg(_panelGameObj, (e) => { });
            }
        }
        else
        {
            if (!addActivityPage(kind)) { return; }
            if (_page_1 == null)
            {
                _page_1 = bindGameObject("content_panel/page_1");
                _page_1.SetActive(true);
            }
            if (_page_2 == null)
            {
                _page_2 = bindGameObject("content_panel/page_2");
                _page_2.SetActive(false);
            }
            if (_page_3 == null)
            {
                _page_3 = bindGameObject("content_panel/page_3");
                _page_3.SetActive(false);
            }
            _content_panel.SetActive(false);
            _object_load_page.SetActive(true);

            cs_main.getInstance.getCsWS.downloadActivityThreePage(_panelGameObj, page1_name, page2_name, page3_name);
            _isDowload = true;
        }
    }
    /// <summary>
    /// Called for each go notification; page_2 must already have been bound by an openActivity
    /// overload.
    /// </summary>
    private void goActivity()
    {
        if (_page_1 == null)
            _page_1 = bindGameObject("content_panel/page_1");
        _page_1.SetActive(false);
        _page_2.SetActive(true);
    }
    /// <summary>
    /// llRewardMoney must be set first, as notifyEventCollect does, because the label is written
    /// from it here.
    /// </summary>
    private void goReward()
    {
        _page_2.SetActive(false);
        _page_3.SetActive(true);
        _award_text.GetComponent<UILabel>().text = GMethod.conversionCashPoint(llRewardMoney, 3, ",");
        cs_main.getInstance.getCsGs.screenPostImage(0.3f);
    }
    /// <summary>
    /// Undoes the go-button changes made by notifyEventTimeOut and hides the window; the pages stay
    /// built because _isDowload is left set.
    /// </summary>
    private void closeActivity()
    {
        _btn_go.GetComponent<BoxCollider>().enabled = true;
        if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go2")
        {
            _btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go";
        }

        visible = false;
    }

    /// <summary>
    /// Buttons on pages 1 and 3 are matched first; any other click is checked against the seven
    /// tabs and sixteen cells, and an unmatched click changes nothing.
    /// </summary>
    private bool scratchOnClick(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_btn_left_scratch))  //假如是左邊按鈕被按下
        {
            // The server numbers rewards from 1, right column 1..7 and left 8..14, while the
            // arrays are 0-based with left at d + 7. Example: tab 2 sends 3 for the right button
            // and 10 for the left, matching array entries 2 and 9. chooseAccu keeps this ID for
            // endScratch.
            chooseAccu = chooseDateIndex + 8;//抓1~7，如果抓左邊的話就是8~14
            cs_net_sender.getInstance.sendClientAction(ACR_KIND.ACR_ScratchCollect, GMethod.MessageHandleType.CHECK, chooseAccu);
        }
        else if (e.fromGameObj.Equals(_btn_right_scratch))    //假如是右邊被按下
        {
            chooseAccu = chooseDateIndex + 1;
            cs_net_sender.getInstance.sendClientAction(ACR_KIND.ACR_ScratchCollect, GMethod.MessageHandleType.CHECK, chooseAccu);
        }
        else if (e.fromGameObj.Equals(_btn_share))    //假如是分享按鈕被按下
        {
            cs_game_social cs_g_s = cs_main.getInstance.getCsGs;
            // Without a Facebook login, share just closes the window and calls leave after the
            // hide animation, like the other exits.
            if (!cs_g_s.isFacebookLogin())    //假如沒FB登入
            {
                GMethod.hideMsg(_panelGameObj, onHideMsgComplete: (e2) => { _activity_mag.getEvtBigWinCollect.leave(); });
                return true;
            }
            else
            {
                // With publish permission the image is posted and the window closes; otherwise
                // permission is requested and the window stays open, and this handler posts
                // nothing in that case.
                if (cs_g_s.checkPublishPermissions()) //假如剛好有權限就分享
                {
                    cs_g_s.postImageToSN();
                    GMethod.hideMsg(_panelGameObj, onHideMsgComplete: (e2) => { _activity_mag.getEvtBigWinCollect.leave(); });   //等待過場動畫執行完畢後關閉獎勵 POP 視窗
                }
                else    //否則登入權限
                {
                    cs_g_s.LogInWithPublishPermissions();
                }
            }

        }
        else
        {
            // The null checks matter because these arrays are created only by setupScratchUI;
            // before any scratch page exists a click here has nothing to match.
            if (_btn_date_tab != null)
                for (int i = 0; i < _btn_date_tab.Length; i++)    //7個標籤去看是誰的
                {
                    if (e.fromGameObj.Equals(_btn_date_tab[i]))    //如果是這個標籤被按下
                    {
                        setDate(i);   //做相對應的事
                    }
                }
            if (_btn_scratch != null)
                for (int i = 0; i < _btn_scratch.Length; i++)    //16個刮刮去看是誰的
                {
                    if (e.fromGameObj.Equals(_btn_scratch[i]))    //如果是這個被按下
                    {
                        scratch(i);   //做相對應的事
                    }
                }
        }
        return true;
    }

    /// <summary>
    /// Binds the scratch objects by fixed paths under the three pages and sizes the arrays: 7 tabs
    /// with lights and texts, 16 cells with an award label and 6 traces each, and 3 boxes. It must
    /// run after the pages are instantiated; the left and right button, light and picture sprites
    /// are then switched to the _us or _tw variants by language.
    /// </summary>
    private void setupScratchUI()
    {
        _btn_date_tab = new GameObject[7];
        _date_light = new GameObject[7];
        for (int i = 0; i < _btn_date_tab.Length; i++) //7個標籤
        {
            _btn_date_tab[i] = bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/tab_{0}", i + 1));
            _date_light[i] = bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/tab_{0}_light", i + 1));
        }

        _btn_left_scratch = bindGameObject("content_panel/page_1/obj_dl_atlas/button_left");    //左按鈕
        _btn_right_scratch = bindGameObject("content_panel/page_1/obj_dl_atlas/button_right");    //右按鈕
        _date_text = new GameObject[7];
        for (int i = 0; i < _date_text.Length; i++) //7個文字
        {
            _date_text[i] = bindGameObject(string.Format("content_panel/page_1/tab_{0}_text", i + 1));
        }
        _left_light = bindGameObject("content_panel/page_1/obj_dl_atlas/button_left_light");    //左紅光
        _right_light = bindGameObject("content_panel/page_1/obj_dl_atlas/button_right_light");    //右紅光
        _left_V = bindGameObject("content_panel/page_1/obj_dl_atlas/button_left_V");    //左V
        _right_V = bindGameObject("content_panel/page_1/obj_dl_atlas/button_right_V");    //右V
        _left_pic = bindGameObject("content_panel/page_1/obj_dl_atlas/pic_left"); //左黑色示意圖
        _right_pic = bindGameObject("content_panel/page_1/obj_dl_atlas/pic_right");    //右黑色示意圖
        _left_text = bindGameObject("content_panel/page_1/label_left");    //左白字
        _right_text = bindGameObject("content_panel/page_1/label_right");    //右白字
        _left_time = bindGameObject("content_panel/page_1/left_time");    //左上時間
        _left_time_text = bindGameObject("content_panel/page_1/left_time_text");    //左上時間


        // Page 1 sprites under obj_dl_atlas take the atlas chosen by the event's theme.
        SetupAtlas("_scratch_");

        _btn_scratch = new GameObject[16];  //遊戲按鈕
        _award = new GameObject[16];  //遊戲中的獎勵
        _trace = new GameObject[16, 6];
        for (int i = 0; i < _btn_scratch.Length; i++)
        {
            _btn_scratch[i] = bindGameObject(string.Format("content_panel/page_2/award_obj/button_collect_{0}", i));
            _award[i] = bindGameObject(string.Format("content_panel/page_2/award_obj/button_collect_{0}/award", i));
            for (int j = 0; j < 6; j++)
            {
                _trace[i, j] = bindGameObject(string.Format("content_panel/page_2/award_obj/button_collect_{0}/trace{1}", i, j));
            }
        }
        _box = new GameObject[3];  //寶箱
        for (int i = 0; i < _box.Length; i++)
        {
            _box[i] = bindGameObject(string.Format("content_panel/page_2/box_{0}", i));
        }
        _award_text = bindGameObject("content_panel/page_3/award"); //獎勵
        _btn_share = bindGameObject("content_panel/page_3/button_share");    //分享按鈕
              

        // 判斷語言系統
        // 簡中的判斷為 Localization.language 是 "Chinese" 及 "Simplified"
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            #region 換為英文樣式
            // Any language other than these two gets the _us sprites and English labels.
            _btn_left_scratch.GetComponent<UISprite>().spriteName = "beer_03_us";
            _left_light.GetComponent<UISprite>().spriteName = "beer_04_us";
            _btn_right_scratch.GetComponent<UISprite>().spriteName = "beer_03_us";
            _right_light.GetComponent<UISprite>().spriteName = "beer_04_us";
            _left_pic.GetComponent<UISprite>().spriteName = "beer_01_us";
            _right_pic.GetComponent<UISprite>().spriteName = "beer_02_us";
            // This label placement depends on dwRemainSecn at setup time; setDate later rewrites
            // the same label for the chosen tab.
            if (dwRemainSecn >= 0)   //是否還有剩餘時間
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(70f / 255f, 26f / 255f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 245f / 255f, 0);
                _left_time_text.GetComponent<UILabel>().text = "QUEST END IN:";
            }
            else
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(70f / 255f, 26f / 255f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 245f / 255f, 0);
                _left_time_text.GetComponent<UILabel>().text = "QUEST ENDED";
            }
            #endregion
        }
        else
        {
            #region 換為中文樣式
            _btn_left_scratch.GetComponent<UISprite>().spriteName = "beer_03_tw";
            _left_light.GetComponent<UISprite>().spriteName = "beer_04_tw";
            _btn_right_scratch.GetComponent<UISprite>().spriteName = "beer_03_tw";
            _right_light.GetComponent<UISprite>().spriteName = "beer_04_tw";
            _left_pic.GetComponent<UISprite>().spriteName = "beer_01_tw";
            _right_pic.GetComponent<UISprite>().spriteName = "beer_02_tw";
            if (dwRemainSecn >= 0)   //是否還有剩餘時間
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(70f / 255f, 26f / 255f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 245f / 255f, 0);
                _left_time_text.GetComponent<UILabel>().text = "剩餘收集時間:";
            }
            else
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(195f / 255f, 0, 0);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                _left_time_text.GetComponent<UILabel>().text = "活動已結束";
            }
            #endregion
        }
    }

    /// <summary>
    /// Looks up an asset bundle named nameKey plus the event's first rule parameter, e.g.
    /// "_scratch_" and 2 give "_scratch_2", and assigns its UIAtlas to every UISprite under
    /// obj_dl_atlas, inactive ones included since GetComponentsInChildren is called with true.
    /// </summary>
    private void SetupAtlas(string nameKey)
    {
        var atlasRoot = bindGameObject("content_panel/page_1/obj_dl_atlas");
        UISprite[] atlasSprites = atlasRoot.GetComponentsInChildren<UISprite>(true);
        int theme = cs_main.getInstance.getActivityMng.getEvtBigWinCollect.GetRuleParam1();
        UIAtlas atlasRef = cs_main.getInstance.getCsAM.getUIAssetbundle(nameKey + theme).GetComponent<UIAtlas>();
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("atlas = " + atlasRef.name);
        }
        
        for (int i = 0; i < atlasSprites.Length; ++i)
        {
            atlasSprites[i].atlas = atlasRef;
        }
    }

    /// <summary>
    /// Fills page 1 for the tab of the running day and starts the countdown once.
    /// </summary>
    void initPage1()
    {
        if (!isSetRemainSec)
        {
            setRemainSec();
        }
        // Each whole day of remaining time moves the current tab one step earlier. For example,
        // 200000 s remaining is 2 whole days, giving tab 6 - 2 = 4. Integer division truncates
        // toward zero, so any remaining time from -86399 to 86399 gives tab 6. This value is
        // clamped to 0..6, like currentDate in setDate.
        int chooseDate = Mathf.Clamp(6 - dwRemainSecn / 86400, 0, 6);
        setDate(chooseDate);  //設定一些按鈕要啟用啥物件
        // chooseAccu here is the 0-based tab, as setDate also sets it.
        chooseAccu = chooseDate;    //將chooseAccu設定為今天的(當前的)
    }

    /// <summary>
    /// 設定剩餘時間
    /// </summary>
    public void setRemainSec()
    {
        // Shows the time left in the current day, then schedules itself again after a 1 second
        // delay and decrements dwRemainSecn. The flag is set first and cleared only when the label
        // is missing; in that case no tween is scheduled and the next initPage1 tries again.
        isSetRemainSec = true;  //代表剩餘時間有值囉~
        if (_left_time == null)  //假如文字為空
        {
            isSetRemainSec = false;
            return;
        }
        if (dwRemainSecn >= 0)   //如果剩餘時間還有作用
        {
            // The remainder after whole days is the time until the next tab rolls over; e.g. 90061
            // s gives 3661 s for getTimeFromSec.
            _left_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(dwRemainSecn % 86400);  //使用升級計算器丟進時間格式中並輸出為時分秒
        }
        else
        {
            _left_time.GetComponent<UILabel>().text = string.Empty;  //設為空域字串
            _left_time.SetActive(false);   //關閉計時器
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _left_time_text.GetComponent<UILabel>().text = "QUEST ENDED";    //設定文字為活動已經結束
            }
            else
            {
                _left_time_text.GetComponent<UILabel>().text = "活動已結束";    //設定文字為活動已經結束
            }
        }



        // The tween has zero length and a 1 second delay, so it acts as a timer; each call
        // schedules exactly one next call, keeping a single chain.
        HOTween.To(this, 0f, new TweenParms().Prop("tweenTime", 0).Delay(1).OnComplete(setRemainSec));

        // Decrementing after display means the first value shown is the one received; once it
        // drops below 0 the next call takes the ended branch.
        dwRemainSecn--;
    }

    /// <summary>
    /// Rebuilds page 1 for tab chooseDate: both progress buttons, the seven tabs and the countdown
    /// label. currentDate is the tab of the running day from the remaining time; tabs up to it are
    /// clickable and later ones are greyed and locked. Example: 90000 s left gives 6 - 1 = 5, so
    /// only tab 6 is locked.
    /// </summary>
    private void setDate(int chooseDate)  //設定日期
    {
        chooseAccu = chooseDate;  //啟動後伺服器需要的進度資料
        chooseDateIndex = chooseDate;
        int currentDate = Mathf.Clamp(6 - (dwRemainSecn) / 86400, 0, 6); //計算當前今天的號碼，最小為0最大為6(免得連剩餘秒數的作用都沒有)
        //設定
        _left_text.GetComponent<UILabel>().text = wAccuCount[chooseDate + 7].ToString() + "/" + wMaxAccuCount[chooseDate + 7].ToString();  //左進度
        _right_text.GetComponent<UILabel>().text = wAccuCount[chooseDate].ToString() + "/" + wMaxAccuCount[chooseDate].ToString();    //右進度
        // fillAmount is the progress ratio, e.g. 3 of 5 gives 0.6 of the picture filled.
        _left_pic.GetComponent<UISprite>().fillAmount = (float)wAccuCount[chooseDate + 7] / (float)wMaxAccuCount[chooseDate + 7];   //左填色率
        _right_pic.GetComponent<UISprite>().fillAmount = (float)wAccuCount[chooseDate] / (float)wMaxAccuCount[chooseDate];   //右填色率
        // Each button has three states: already claimed shows the V and stays visible but not
        // clickable; full but unclaimed lights up and is clickable; otherwise the button is
        // hidden.
        if (cIsGotReward[chooseDate + 7] == 1)
        {
            _left_V.SetActive(true);
            _left_light.SetActive(false);
            _btn_left_scratch.SetActive(true);  //開啟左大按鈕
            _btn_left_scratch.GetComponent<BoxCollider>().enabled = false; //但按鈕先設為不能運作
        }
        else
        {
            _left_V.SetActive(false);
            if (wAccuCount[chooseDate + 7] == wMaxAccuCount[chooseDate + 7])    //如果進度已經相同了(左首先判斷)
            {
                _left_light.SetActive(true);    //開啟左亮燈
                _btn_left_scratch.SetActive(true);  //開啟左大按鈕
                _btn_left_scratch.GetComponent<BoxCollider>().enabled = true; //且按鈕的Collider開啟，可以讓玩家按
            }
            else
            {
                _left_light.SetActive(false);    //關閉左亮燈
                _btn_left_scratch.SetActive(false);  //關閉左大按鈕
                _btn_left_scratch.GetComponent<BoxCollider>().enabled = false; //且按鈕的Collider關閉

            }
        }
        if (cIsGotReward[chooseDate] == 1)
        {
            _right_V.SetActive(true);
            _right_light.SetActive(false);
            _btn_right_scratch.SetActive(true);  //開啟右大按鈕
            _btn_right_scratch.GetComponent<BoxCollider>().enabled = false; //但按鈕先設為不能運作
        }
        else
        {
            _right_V.SetActive(false);
            if (wAccuCount[chooseDate] == wMaxAccuCount[chooseDate])    //如果進度已經相同了
            {
                _right_light.SetActive(true);    //開啟右亮燈
                _btn_right_scratch.SetActive(true);  //開啟右大按鈕
                _btn_right_scratch.GetComponent<BoxCollider>().enabled = true; //且按鈕的Collider開啟，可以讓玩家按
            }
            else
            {
                _right_light.SetActive(false);    //關閉右亮燈
                _btn_right_scratch.SetActive(false);  //關閉右大按鈕
                _btn_right_scratch.GetComponent<BoxCollider>().enabled = false; //且按鈕的Collider關閉

            }
        }
        ////////////////////////七個標籤/////////////////////////
        for (int i = 0; i < _btn_date_tab.Length; i++)    //依次做
        {
            // Tabs are laid out by day index, so lower indices are earlier days of the event.
            if (i <= currentDate)   //假如目前要做的標籤比今天更低(當前的前天、昨天、今天)
            {
                // The chosen tab is drawn larger and raised, with depth 15 above the 1..13 used by
                // the others.
                if (i == chooseDate)  //如果這個為當前選擇的則作此if
                {
                    #region 當前選擇的
                    _btn_date_tab[i].GetComponent<UISprite>().depth = 15;    //用的prefab有些深度問題，加個暴力改變
                                                                             ////開放用玩家
                    _btn_date_tab[i].GetComponent<BoxCollider>().enabled = true;//玩家可以設下資料

                    _btn_date_tab[i].transform.localPosition = new Vector3(_btn_date_tab[i].transform.localPosition.x, 198.52f, _btn_date_tab[i].transform.localPosition.z);  //稍微歪掉
                    _btn_date_tab[i].GetComponent<UISprite>().SetDimensions(221, 88);    //大小要跟手機版比例一致
                    _btn_date_tab[i].GetComponent<UISprite>().color = Color.white;   //假如有的也用的灰色，故改為白色
                    _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_1";    //換為紅底亮燈的圖

                    _date_light[i].SetActive(false);    //單純圖片不用亮燈
                    _date_text[i].GetComponent<UILabel>().color = new Color(255f / 255f, 0f / 255f, 0f / 255f);   //因選擇故為紅色
                    _date_text[i].GetComponent<UILabel>().fontSize = 55;  //委用55號字
                    #endregion
                }
                else //如果這個沒被選擇的則作此else
                {
                    #region 其他也為開啟但未被選擇
                    _btn_date_tab[i].GetComponent<UISprite>().depth = i * 2 + 1; //深度1/3/5/7/9/11/13(點到的會浮在其他物件上)
                                                                                 ////開放用玩家
                    _btn_date_tab[i].GetComponent<BoxCollider>().enabled = true;//玩家可以設下資料

                    _btn_date_tab[i].transform.localPosition = new Vector3(_btn_date_tab[i].transform.localPosition.x, 193.3f, _btn_date_tab[i].transform.localPosition.z);  //設為水平
                    _btn_date_tab[i].GetComponent<UISprite>().SetDimensions(213, 72);    //大小要跟手機版比例一致
                    // An unchosen open tab is highlighted when either of its rewards, right at i
                    // or left at i + 7, is full and not yet claimed.
                    _btn_date_tab[i].GetComponent<UISprite>().color = Color.white;   //一開始也灰白
                    //如果要設定為 紅標籤 or 紅字
                    if (((wAccuCount[i] == wMaxAccuCount[i]) && (cIsGotReward[i] != 1)) || ((wAccuCount[i + 7] == wMaxAccuCount[i + 7]) && (cIsGotReward[i + 7] != 1)))   //今天或明天為可領取(屬於未領取但已滿)
                    {
                        _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_3";    //換為格底亮燈的圖
                        _date_light[i].SetActive(true);    //啟動物件
                    }
                    else
                    {
                        _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_2";    //换为格底的图
                        _date_light[i].SetActive(false);    //关闭物件
                    }
                    _date_text[i].GetComponent<UILabel>().color = new Color(133f / 255f, 66f / 255f, 0f / 255f);   //顏色呈現為暗紅
                    _date_text[i].GetComponent<UILabel>().fontSize = 45;  //委用45號字
                    #endregion
                }

            }
            else if (i > currentDate)   //如果目前要做的標籤比今天更高(未來天數)
            {
                #region 鎖住標籤
                _btn_date_tab[i].GetComponent<UISprite>().depth = i * 2 + 1; //深度1/3/5/7/9/11/13(點到的會浮在其他物件上)
                ////開放用玩家
                _btn_date_tab[i].GetComponent<BoxCollider>().enabled = false;//玩家不可以設下資料

                _btn_date_tab[i].transform.localPosition = new Vector3(_btn_date_tab[i].transform.localPosition.x, 193.3f, _btn_date_tab[i].transform.localPosition.z);  //設為水平
                _btn_date_tab[i].GetComponent<UISprite>().SetDimensions(213, 72);    //大小要跟手機版比例一致
                _btn_date_tab[i].GetComponent<UISprite>().color = new Color(200f / 255f, 200f / 255f, 200f / 255f);  //灰底
                _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_2";  //保持用格底

                _date_light[i].SetActive(false);    //啞巴圖沒有亮燈

                _date_text[i].GetComponent<UILabel>().color = new Color(100f / 255f, 100f / 255f, 100f / 255f);   //字體顏色為黑化
                _date_text[i].GetComponent<UILabel>().fontSize = 45;  //委用45號字
                #endregion
            }
            // Each tab's label is today's date shifted by i - currentDate days. UTC is moved to
            // UTC+8 and back by the activity start time, so the date changes at that start time;
            // e.g. with start 05:00 and UtcNow 20:30 on day D the result is 23:30 on D, so the
            // current tab still shows D although UTC+8 reads 04:30 on D + 1.
            DateTime dtm = System.DateTime.UtcNow.AddMinutes(-_activity_start_minute).AddHours(8 - _activity_start_hour).AddDays(i - currentDate);   //依序增加日期(往後被做出來的天數會加一)
            _date_text[i].GetComponent<UILabel>().text = string.Format("{0}/{1}", dtm.Month, dtm.Day);   //用空格讓月日數字在中央
        }
        //如果是最後選到的日期(今天)且有未支付之獎勵(或是未滿)，倒數計時也會啟動，否則就是關閉倒數計時
        if ((chooseDate == currentDate)&&(dwRemainSecn >= 0))   //如果是設定今天的日期且還沒過期
        {
            // The countdown shows only for the running day while time remains; other tabs and an
            // ended event get the ended text, with a red effect color and white text.
            _left_time.SetActive(true);    //啟動倒數計時的文字物件
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                #region 換為英文樣式
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(70f / 255f, 26f / 255f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 245f / 255f, 0);
                _left_time_text.GetComponent<UILabel>().text = "QUEST END IN:";
                #endregion
            }
            else
            {
                #region 換為中文樣式
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(70f / 255f, 26f / 255f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 245f / 255f, 0);
                _left_time_text.GetComponent<UILabel>().text = "剩餘收集時間:";
                #endregion
            }



        }
        else
        {
            _left_time.GetComponent<UILabel>().text = string.Empty;  //設為空域字串
            _left_time.SetActive(false);   //關閉計時器
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                #region 換為英文樣式
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(195f / 255f, 0, 0);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                _left_time_text.GetComponent<UILabel>().text = "QUEST ENDED";    //設定文字為活動已經結束
                #endregion
            }
            else
            {
                #region 換為中文樣式
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(195f / 255f, 0, 0);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                _left_time_text.GetComponent<UILabel>().text = "活動已結束";    //設定文字為活動已經結束
                #endregion
            }
        }
    }

    /// <summary>
    /// Prepares a new board from fData: every cell becomes clickable with its award label
    /// transparent and its traces empty, boxes are hidden, and the color and click counters
    /// restart, so a board can be replayed without rebuilding the page.
    /// </summary>
    private void createScratchGame(int cAccuID, double[] fData)
    {
        fScratchData = fData;  //16格刮刮樂資料

        //16格
        for (int i = 0; i < _btn_scratch.Length; i++)    //16格都做一遍
        {
            _btn_scratch[i].GetComponent<BoxCollider>().enabled = true;   //開放玩家按
            _award[i].GetComponent<UILabel>().color = new Color(0, 0, 0, 0);  //隱藏獎勵文字
            for (int j = 0; j < 6; j++)  //6個各自的刮開區域
            {
                _trace[i, j].GetComponent<UISprite>().fillAmount = 0f;   //全部歸零
            }
        }
        //3寶箱
        for (int i = 0; i < _box.Length; i++)    //3個寶箱都做一遍
        {
            _box[i].SetActive(false);    //關閉物件
        }
        // A fresh array drops the values of any earlier board, so colors restart from
        // AWARD_COLOR[0].
        fTempAward = new double[AWARD_COLOR.Length];   //暫存獎勵官能用來比色的
        scratchCount = 0;   //刮開數歸零
        colorCount = 0;   //顏色次數歸零
        boxCount = 0;   //寶箱回歸0
    }
    private void scratch(int i)
    {
        // Once every value in fScratchData has been revealed, further clicks are ignored.
        if (scratchCount >= fScratchData.Length) { return; }
        _btn_scratch[i].GetComponent<BoxCollider>().enabled = false;    //阻止玩家刮第2次
        // The value comes from scratchCount, not from i, so the nth cell clicked shows the nth
        // value wherever it sits on the board.
        _award[i].GetComponent<UILabel>().text = GMethod.conversionCash(fScratchData[scratchCount], 0);  //將刮刮樂資料讀進去

        bool need = true;
        // Equal values share a color, and a value seen for the first time takes the next unused
        // color. Example: values 500, 200, 500 get colors 0, 1 and 0, and colorCount ends at 2.
        for (int j = 0; j < colorCount; j++)    //有幾個顏色次數，依次檢查
        {
            if (fScratchData[scratchCount] == fTempAward[j])    //如果前述16個刮刮樂有重複的就讀下方賦值給_award[i].GetComponent<UILabel>().color
            {
                need = false;  //不用使用新顏色
                _award[i].GetComponent<UILabel>().color = AWARD_COLOR[j];  //該刮刮樂物件使用該顏色 
                break; //從刮刮樂紀錄import陣列就離開
            }
        }
        if (need)   //必須新顏色
        {
            _award[i].GetComponent<UILabel>().color = AWARD_COLOR[colorCount];  //用新顏色，設定數值的物件使用該顏色
            fTempAward[colorCount] = fScratchData[scratchCount];   //將新東西寫進該陣列
            colorCount++;    //顏色次數+1
        }

        _award[i].GetComponent<TweenAlpha>().enabled = true; //插值動畫開啟

        //插值動畫開啟
        for (int j = 0; j < 6; j++)
        {
            _trace[i, j].GetComponent<TweenFilled>().enabled = true;
        }

        // Each revealed value equal to the final entry of fScratchData moves the next of the three
        // boxes onto this cell's position, at z -15.
        if (fScratchData[scratchCount] == fScratchData[fScratchData.Length - 1])   //最後一筆資料來放寶箱
        {
            _box[boxCount].transform.localPosition = new Vector3(_btn_scratch[i].transform.localPosition.x, _btn_scratch[i].transform.localPosition.y, -15f);   //寶箱要跑去該地
            boxCount++;    //寶箱數+1
        }

        scratchCount++;
        // After the last value all three boxes are shown, and 3 seconds later endScratch sends the
        // UPDATE request with chooseAccu.
        if (scratchCount == fScratchData.Length)   //刮完的話
        {
            //順便秀3寶箱
            for (int k = 0; k < _box.Length; k++)    //3個寶箱都做一遍
            {
                _box[k].SetActive(true);    //開啟物件
            }

            HOTween.To(this, 0f, new TweenParms().Prop("tweenTime", 0).Delay(3).OnComplete(endScratch));
        }
    }
    private void endScratch() //正常來說結束刮刮樂應該使用事件，但因為自動刮刮樂資料限制，所以做成秒數判斷
    {
        Debug.Log("endScratch : " + chooseAccu);
        cs_net_sender.getInstance.sendClientAction(ACR_KIND.ACR_ScratchCollect, GMethod.MessageHandleType.UPDATE, chooseAccu);
    }

    /// <summary>
    /// Calls go on the event only when the quick-play path set isGoActivity.
    /// </summary>
    private void clearScratch()
    {
        if (isGoActivity)
            _activity_mag.getEvtBigWinCollect.go();
    }
    #endregion
}
