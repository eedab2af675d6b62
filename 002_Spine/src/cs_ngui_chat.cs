/*
 * Runs the chat window, which has a lobby tab and a club tab plus an overlay for picking a chat
 * language and room. Each tab is a ChatView that draws messages from one cs_chat_manager receive
 * buffer into a small pool of reused rows, and the overlay is a ChatChannel. V_Create builds both
 * views and the overlay, V_OnNguiWndEvent handles clicks, and V_OnNguiBridge handles chat
 * notifications such as channel replies, mute time, club level and club removal. FixedUpdate runs
 * the loading timeout, counts down the mute, and ticks both views. A channel request and its reply
 * are linked through the manager's IsLoading and Status flags, and _curPage and _curType decide
 * which chat type a sent line uses. V_Create must run before the other members, because it creates
 * the views and the overlay they use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Derives from cs_ngui_base, which declares the overridden hooks below (V_Create,
/// V_OnNguiWndEvent, V_OnNguiBridge, V_postVisible, V_Destroy).
/// </summary>
public class cs_ngui_chat : cs_ngui_base
{
    // Kind of a chat line (first entry of its content): a link.
    public enum ChatMsgTag
    {
        LINK = 2,
    }

    // 常數
    private const int CHAT_CDTIME = 1;
    /// <summary>
    /// How long FixedUpdate waits on a loading state before it clears IsLoading and shows dialog
    /// "4103". The wait is skipped while the manager's IsIgnoreWait is set.
    /// </summary>
    private const int LOAD_WAIT_TIME = 10; // 等待封包時間
    /// <summary>
    /// Number of row objects pooled in the lobby ChatView; older and newer messages are shown by
    /// recycling these rows as the user scrolls.
    /// </summary>
    private const int MAX_SHOW_CHAT_LOBBY = 10;
    private const int MAX_SHOW_CHAT_CLUB = 10;
    /// <summary>
    /// Page indices; gotoPage ignores any value outside PAGE_LOBBY..PAGE_CLUB.
    /// </summary>
    private const int PAGE_LOBBY = 0;
    private const int PAGE_CLUB = 1;
    // 聊天內容類型
    private const int CHAT_TYPE_LOBBY = 9;
    private const int CHAT_TYPE_CLUB  = 5;

    // Button
    GameObject _btn_inputEnter;
    GameObject _btn_changeRoom;
    GameObject _btn_goChatLobby;
    GameObject _btn_goChatClub;
    GameObject _btn_close;
    GameObject _btn_joinClub;

    // Panel
    GameObject _panel_mainChat;
    GameObject _panel_joinClub;
    GameObject _panel_loadPage;                 // 載入畫面

    UIInput    _lab_input;
    UILabel    _lab_roomNum;
    /// <summary>
    /// Language and room selection overlay; its Root being active is what V_OnNguiWndEvent uses to
    /// decide whether overlay buttons are live.
    /// </summary>
    cs_ngui_chat.ChatChannel _chatChannel;      // 聊天頻道及房間
    /// <summary>
    /// Lobby tab view, fed from the manager's RecvDate_N buffer.
    /// </summary>
    cs_ngui_chat.ChatView _chatView_Lobby;
    /// <summary>
    /// Club tab view, fed from the manager's RecvDate_C buffer.
    /// </summary>
    cs_ngui_chat.ChatView _chatView_Club;
    cs_chat_manager _cs_chat_manager;

    /// <summary>
    /// -1 until gotoPage or showClubChat sets a chat type; buttonEnter sends with whatever value is
    /// here.
    /// </summary>
    private int _curType = -1;
    /// <summary>
    /// Set only by a successful gotoPage, so it stays -1 until the first page switch in V_Create.
    /// </summary>
    private int _curPage = -1;
    /// <summary>
    /// Copy of the manager's RoomID; -1 means no room has been assigned yet, which keeps the lobby
    /// in its loading state.
    /// </summary>
    private int _roomNum   = -1;

    /// <summary>
    /// Set when the player is removed from the club while the window is shown; the actual leaveClub
    /// and view clear are deferred until the window hides or the club tab is reopened.
    /// </summary>
    private bool _isLeaveClub;
    private bool _isClubOpen;
    private bool _isSilent;
    /// <summary>
    /// Remaining mute time from the server, decremented by FixedUpdate once per CHAT_CDTIME.
    /// </summary>
    private int  _silentTime;
    /// <summary>
    /// Time of the last accepted send, used for the send cooldown.
    /// </summary>
    private double   _chatCDTime;
    /// <summary>
    /// Time of the last mute decrement; it is non-zero exactly while a mute is running, and
    /// FixedUpdate uses it to detect the moment a mute has run out.
    /// </summary>
    private double   _silentTempTime; // 用來暫時紀錄禁言時間
    /// <summary>
    /// Time at which the loading page was first shown, for the LOAD_WAIT_TIME check.
    /// </summary>
    private double   _loadingTime;

    /// <summary>
    /// Passes false to the base constructor, names the prefab to load, and attaches
    /// ChatObs.Instance; chat notifications are then handled in V_OnNguiBridge.
    /// </summary>
    public cs_ngui_chat()
        : base(false)
    {
        _prefabName = "lobby/panel_chat";
        _pixelPerfect = false;
        attachObesrvCb(ChatObs.Instance);
    }

    /// <summary>
    /// Everything bound here is used without null checks elsewhere, so this must complete before
    /// any other member runs.
    /// </summary>
    protected override void V_Create()
    {
        _btn_inputEnter = bindGameObject("chat_main/panel_input/button_enter");
        _btn_changeRoom = bindGameObject("button_changeRoom");
        _btn_goChatLobby = bindGameObject("button_goChatLobby");
        _btn_goChatClub = bindGameObject("button_goChatClub");
        _btn_close = bindGameObject("button_close");
        _btn_joinClub = bindGameObject("panel_joinClub/button_joinClub");
        _panel_mainChat = bindGameObject("chat_main");
        _panel_joinClub = bindGameObject("panel_joinClub");
        _panel_loadPage = bindGameObject("load_page");
        _cs_chat_manager = cs_main.getInstance.getChatMgr;
        _chatChannel = new ChatChannel(bindGameObject("panel_channel"));

        // --------------- 建立大廳、俱樂部聊天畫面 ----------------
        // 載入ChatRow模塊
        string stringRoute = "_prefab/ngui/lobby/panel_chatView";
        // One prefab is loaded and instantiated twice, once per tab. If loading fails the method
        // returns here, and none of the later fields (labels, input, views) are set.
        GameObject obj = ResourcesBundleLoader.Load(stringRoute, typeof(GameObject)) as GameObject;
        if (obj == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", stringRoute));
            return;
        }
        // 大廳聊天訊息
        GameObject nguiAchor = bindGameObject("chat_main/chatViewAnchor");
        // Both views are parented to the same anchor at the same local position, so they overlap;
        // hideAllPage and gotoPage keep only one of them active.
        GameObject chatView_lobby = GameObject.Instantiate(obj) as GameObject;
        chatView_lobby.transform.parent        = nguiAchor.transform;
        chatView_lobby.transform.localScale    = Vector3.one;
        chatView_lobby.transform.localPosition = Vector3.zero;
        chatView_lobby.name = "chatView_Lobby";
        // Lobby view with a pool of MAX_SHOW_CHAT_LOBBY rows reading RecvDate_N.
        _chatView_Lobby = new ChatView(chatView_lobby, MAX_SHOW_CHAT_LOBBY, _cs_chat_manager.RecvDate_N);

        // 俱樂部聊天訊息
        GameObject chatView_club  = GameObject.Instantiate(obj) as GameObject;
        chatView_club.transform.parent        = nguiAchor.transform;
        chatView_club.transform.localScale    = Vector3.one;
        chatView_club.transform.localPosition = Vector3.zero;
        chatView_club.name = "chatView_Club";
        // Club view with its own pool reading RecvDate_C; the two views share no state.
        _chatView_Club = new ChatView(chatView_club, MAX_SHOW_CHAT_CLUB, _cs_chat_manager.RecvDate_C);
        // ----------------------------------------

        // 房間編號
        _lab_roomNum             = bindLabel("button_changeRoom/Label");
        // 聊天輸入框
        _lab_input                = bindInput("chat_main/panel_input/Input");
        // The placeholder text is the localized string "4108". buttonEnter compares the input with
        // this same string, so the placeholder is never sent as a message.
        _lab_input.defaultText    = string.Format(GMethod.getLocalizeString("4108"));

        // 設定禁言狀態
        setSilentStatus(_silentTime);
        // 詢問禁言狀態
        cs_net_sender.getInstance.sendAskChannelSilentTime();
        // 顯示俱樂部按鈕
        _isClubOpen = cs_main.getInstance.getCC.isSystemOpen;
        // With the club system closed the club tab button is hidden outright.
        if (_isClubOpen == false)
        {
            _btn_goChatClub.SetActive(false);
        }
        // Even when visible, the club tab starts grayed and without a collider. It is re-enabled
        // by firstInChatRoom or by notification 1005 once checkClubLv passes.
        bindGameObject("button_goChatClub/Background").GetComponent<UISprite>().color = Color.gray;
        _btn_goChatClub.GetComponent<BoxCollider>().enabled = false;

        // 進入聊天室後的初始化 
        firstInChatRoom();
        // 開啟聊天室初始於大廳
        gotoPage(PAGE_LOBBY);
        // The window is built hidden after the lobby page is prepared; V_postVisible runs the page
        // logic again when it is shown.
        visible = false;
        // Draw order is taken from DefNguiOrder.CHATROOM.
        setOrder(DefNguiOrder.CHATROOM);
    }



    // 訊息接收
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // 點擊事件
        if (e.evnetType == NguiEventType.onClick)
        {
            // 訊息傳送
            if (e.fromGameObj.Equals(_btn_inputEnter) == true)
            {
                // The Enter key in Update calls the same method, so both paths share the mute,
                // level and cooldown checks.
                buttonEnter();
            }
            // 更換頻道
            else if (e.fromGameObj.Equals(_btn_changeRoom) == true)
            {
                // Room switching applies only to the lobby; on the club tab the button does
                // nothing.
                if (_curPage == PAGE_CLUB)
                    return true;

                // The overlay is toggled only while connected, because opening it needs a server
                // reply.
                if (_chatChannel != null && cs_net_sender.getInstance.isNetConnected())
                {
                    // A second press closes the overlay and restores the main chat panel.
                    if (_chatChannel.Root.activeSelf)
                    {
                        _chatChannel.onHideChannel();
                        _panel_mainChat.SetActive(true);
                    }
                    else
                    {
                        // Opening the overlay is asynchronous. The channel state for the current
                        // language is requested, IsLoading makes FixedUpdate show the load page,
                        // and Status OpenChannel tells case 1003 to open the overlay when the
                        // reply arrives.
                        cs_net_sender.getInstance.sendAskChannelState(_cs_chat_manager.Language);
                        _cs_chat_manager.IsLoading = true;
                        _cs_chat_manager.Status = cs_chat_manager.ChatStatus.OpenChannel;
                    }
                }
            }
            // 分頁選擇 - 大廳
            else if (e.fromGameObj.Equals(_btn_goChatLobby) == true)
            {
                gotoPage(PAGE_LOBBY);
            }
            // 分頁選擇 - 俱樂部
            else if (e.fromGameObj.Equals(_btn_goChatClub) == true)
            {
                // The overlay is closed first so it does not stay over the club tab.
                _chatChannel.onHideChannel();
                gotoPage(PAGE_CLUB);
            }
            // 分頁選擇 - 加入俱樂部
            else if (e.fromGameObj.Equals(_btn_joinClub) == true)
            {
                // 請求開啟俱樂部
                ClubSubject.Instance.SubjectNotify(1000, null);
                // After notifying ClubSubject with code 1000, the chat window hides itself.
                visible = false;
                _chatChannel.onHideChannel();
            }
            // 關閉按鈕
            else if (e.fromGameObj.Equals(_btn_close) == true)
            {
                // Closing also hides the overlay, so it does not reappear already open on the next
                // show.
                visible = false;
                _chatChannel.onHideChannel();
            }
            else
            {
                // 點選頭像
                touchFaceOpenProfile(e, _chatView_Lobby);
                // Both views are checked because their pooled face buttons are distinct objects;
                // at most one can match the clicked object.
                touchFaceOpenProfile(e, _chatView_Club);

                // 頻道選擇按鈕
                if (_chatChannel.Root.activeSelf)
                {
                    // The overlay's buttons are tested only while it is active.
                    if (e.fromGameObj.Equals(_chatChannel.ChangeLangBtn))
                    {
                        _chatChannel.showLangList();
                    }
                    else
                    {
                        // The index of a language button is also the language id sent to the
                        // server; createLangBtn builds them in that order. The reply comes back in
                        // case 1003 with Status ChooseLang.
                        for (int i = 0; i < _chatChannel.AryBtnLang.Length; i++)
                        {
                            if (e.fromGameObj.Equals(_chatChannel.AryBtnLang[i]))
                            {
                                cs_net_sender.getInstance.sendAskChannelState(i);
                                _cs_chat_manager.IsLoading = true;
                                _cs_chat_manager.Status = cs_chat_manager.ChatStatus.ChooseLang;
                                return true;
                            }
                        }

                        // Room button i stands for room number i + 1.
                        for (int i = 0; i < _chatChannel.AryBtnRoom.Length; i++)
                        {
                            if (e.fromGameObj.Equals(_chatChannel.AryBtnRoom[i]))
                            {
                                // Picking the room already in use with the same language does
                                // nothing.
                                if (_chatChannel.chkIsInRoom(i + 1))
                                    return true;

                                // 房人數已滿，跳出Dialog
                                GameObject obj = _chatChannel.AryBtnRoom[i];
                                // A lit red light marks a full room. Fresh channel state is
                                // requested for the language being browsed and dialog "4105" is
                                // shown instead of switching.
                                if (obj.transform.Find("Sprite_redLight").gameObject.activeSelf)
                                {
                                    cs_net_sender.getInstance.sendAskChannelState(_chatChannel.getSelLanguage);
                                    callDialog("4105");
                                    return true;
                                }

                                // The choice is highlighted first, and then onChangeRoom sends the
                                // language and room to the server.
                                _chatChannel.choosedRoom(i + 1);
                                _chatChannel.onChangeRoom();
                                return true;
                            }
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }

    // 事件通知接收
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        int subjectKind = (int)suject.getSubjectKind();

        // Only CHAT subjects are handled; notifications from other subjects are ignored.
        if (suject.getSubjectKind() == SubjectKind.CHAT)
        {
            switch (notify_kind)
            {
            // 更新工會狀態
            case 1000:
                {
                    // A first argument of 0 clears the club view and reruns firstInChatRoom; any
                    // other value changes nothing here.
                    bool status = ((int)args[0] == 0) ? true : false;

                    if (status)
                    {
                        _chatView_Club.clear();
                        firstInChatRoom();
                    }
                }
                break;
            // 創立工會
            case 1002:
                // Re-initializes, then re-enters the lobby page if it is current so the room label
                // and controls are rebuilt.
                firstInChatRoom();
                if (_curPage == PAGE_LOBBY)
                {
                    gotoPage(PAGE_LOBBY);
                }
                break;
            // 退出俱樂部
            case 1001:
                break;

            // 聊天室頻道請求回應
            case 1003:
                // Any channel reply ends the loading state, whichever request caused it.
                _cs_chat_manager.IsLoading = false;

                // Reply layout: language id, number of open rooms, and one state byte per room.
                int langId   = (int)args[0];
                int roomId   = (int)args[1];
                byte[] stats = (byte[])args[2];

                // Status records which request this reply answers. OpenChannel shows the overlay
                // on the manager's current room and hides the main chat; ChooseLang only redraws
                // the room buttons for the browsed language.
                if (_cs_chat_manager.Status == cs_chat_manager.ChatStatus.OpenChannel)
                {
                    _chatChannel.onChannel(langId, _cs_chat_manager.RoomID, roomId, stats);
                    _panel_mainChat.SetActive(false);
                }
                else if (_cs_chat_manager.Status == cs_chat_manager.ChatStatus.ChooseLang)
                {
                    _chatChannel.showRoomBtn(roomId, stats);
                    _chatChannel.choosedLanguage(langId);
                }
                // Status returns to RoomNormal after either branch, so a later reply with no
                // pending request takes neither branch.
                _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomNormal;
                break;
            // 收到禁言時間
            case 1004:
                // The server's remaining mute time replaces the local countdown.
                int chatTmie   = (int)args[0];
                setSilentStatus(chatTmie);
                break;
            // 俱樂部等級檢查
            case 1005:
                // Players at level 15 or above get the club tab and the send button enabled; the
                // club page is re-entered if current, to refresh it.
                if (checkClubLv())
                {
                    bindGameObject("button_goChatClub/Background").GetComponent<UISprite>().color = Color.white;
                    _btn_goChatClub.GetComponent<BoxCollider>().enabled = true;
                    _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
                    if (_curPage == PAGE_CLUB)
                    {
                        gotoPage(PAGE_CLUB);
                    }
                }
                else
                {
                    // Below the level the club tab is grayed and loses its collider.
                    bindGameObject("button_goChatClub/Background").GetComponent<UISprite>().color = Color.gray;
                    _btn_goChatClub.GetComponent<BoxCollider>().enabled = false;
                }
                break;

            // 踢出俱樂部
            case 1006:
                _cs_chat_manager.ClubID = 0; // 退出工會前先將工會ID歸零, 避免有訊息還來亂到
                // While the window is on screen, the club view is kept. A system line is appended
                // and sending is disabled on the club tab, and V_postVisible or gotoPage finish
                // the leave later. When hidden, the leave happens at once.
                if (_panelGameObj.activeInHierarchy)
                {
                    _isLeaveClub = true;

                    addSystemChat(CHAT_TYPE_CLUB, GMethod.getLocalizeString("4107"));
                    if (_curPage == PAGE_CLUB)
                    {
                        _btn_inputEnter.GetComponent<UIButton>().isEnabled = false;
                    }
                }
                else
                {
                    _cs_chat_manager.leaveClub();
                    _chatView_Club.clear();
                }
                break;
            }
        }
    }

    // 頁面開啟動作
    protected override void V_postVisible(bool isVisible)
    {
        // On show, a player without a club (ClubID 0 or below) is moved from the club tab back to
        // the lobby.
        if (isVisible == true)
        {
            if (_curPage == PAGE_CLUB)
            {
                if (_cs_chat_manager.ClubID <= 0)
                    gotoPage(PAGE_LOBBY);
                else
                    gotoPage(PAGE_CLUB);
            }
            // With a room assigned, the main chat panel is forced visible again, for example after
            // the overlay hid it.
            if(_cs_chat_manager.RoomID != -1)
            {
                _panel_mainChat.SetActive(true);
            }

        }
        else if(_isLeaveClub)
        {
            // A deferred club leave is applied when the window hides, and the flag is cleared so
            // it runs once.
            _cs_chat_manager.leaveClub();
            _chatView_Club.clear();
            _isLeaveClub = false;
        }
        // The panel object's active state always follows the requested visibility.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy() { }

    bool run;
    float tempTimer;
    int testI;

    /// <summary>
    /// Enter and keypad Enter send the input through the same path as the send button.
    /// </summary>
    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            buttonEnter();
        }
    }

    public void FixedUpdate()
    {
        // 載入畫面
        if (_cs_chat_manager.IsLoading)
        {
            // The first tick with IsLoading set shows the load page and stamps the start time;
            // later ticks check the timeout.
            if (_panel_loadPage.activeSelf == false)
            {
                _panel_loadPage.SetActive(true);
                _loadingTime = GMethod.getNowUTCTime();
            }
            else
            {
                // 忽略等待封包
                if (_cs_chat_manager.IsIgnoreWait == false)
                {
                    // Example: a load stamped at t = 100 times out on the first tick at or after t
                    // = 110.
                    if (GMethod.getNowUTCTime() - _loadingTime >= LOAD_WAIT_TIME)
                    {
                        // Clearing IsLoading lets the next tick hide the load page through the
                        // else branch.
                        _loadingTime = 0;                                   // 封包等待歸零
                        _cs_chat_manager.IsLoading = false;                 // 解除鎖定動作
                        callDialog("4103");
                    }
                }
            }
        }
        else
        {
            // The load page is hidden as soon as IsLoading is cleared, whether by a reply, a page
            // switch or the timeout.
            if (_panel_loadPage.activeSelf == true)
            {
                _panel_loadPage.SetActive(false);
            }
        }

        // 禁言時間剩餘 (DEBUG)
        if (_silentTime > 0)
        {
            // Example: setSilentStatus(3) stamps the time, and each CHAT_CDTIME after that takes
            // one off, from 3 to 2 to 1 to 0. The next tick then falls into the else branch.
            if (_silentTempTime > 0)
            {
                if (GMethod.getNowUTCTime() - _silentTempTime >= CHAT_CDTIME)
                {
                    _silentTempTime = GMethod.getNowUTCTime();
                    _silentTime--;
                    Debug.Log("---- 禁言剩餘時間: " + _silentTime + " ----");
                }
            }
        }
        else
        {
            // 解除禁言
            if (_silentTempTime != 0)
            {
                // Reached once per mute: setSilentStatus(0) zeroes _silentTempTime, so later ticks
                // skip this. A negative mute time also ends here on the next tick.
                setSilentStatus(0);
                Debug.LogWarning("---- 解除禁言嚕 ----");
            }
        }


        // 大廳聊天室的訊息
        if (_chatView_Lobby != null)
        {
            // Both views are ticked every fixed step, even the one that is hidden, so each keeps
            // consuming its own buffer's updates.
            _chatView_Lobby.Update();
        }

        // 俱樂部聊天室的訊息
        if (_chatView_Club != null)
        {
            _chatView_Club.Update();
        }

        if (run)
        {
            if (Time.time - tempTimer >= 0.1f)
            {
                tempTimer = Time.time;
                addSystemChat(CHAT_TYPE_LOBBY, "test_" + testI);
                testI++;
            }
        }
    }


    // 點選「傳送」按鈕
    private void buttonEnter()
    {
        // 未被禁言
        if (_isSilent == false)
        {
            // The input counts as empty when it is blank or still shows the placeholder; nothing
            // is sent and the cooldown is not touched.
            string hintStr = string.Format(GMethod.getLocalizeString("4108"));
            if (_lab_input.value == string.Empty || _lab_input.value.Equals(null) || _lab_input.value.Equals(hintStr))
            {
                return;
            }

            // 大廳對話LV過低
            if (_curType == CHAT_TYPE_LOBBY && (long)cs_player_self_data.getInstance.full_show_info.main_level < _cs_chat_manager.MinChatLv)
            {
                // The minimum level applies only to lobby chat; club chat has no level check here.
                callLvNotEnoughDialog();
            }
            else
            {
                // CD時間判斷
                if (GMethod.getNowUTCTime() - _chatCDTime >= CHAT_CDTIME)
                {
                    // The cooldown stamp moves only when a message is actually sent, so a rejected
                    // press does not extend the wait.
                    _chatCDTime = GMethod.getNowUTCTime();
                    // The text is filtered before sending, and the input is cleared only after the
                    // send call.
                    string content = filterContent(_lab_input.value);
                    cs_net_sender.getInstance.sendChannelSay(_curType, content);

                    _lab_input.value = string.Empty;
                }
                else
                {
                    if (GameConfig.DEBUG)
                        Debug.LogWarning("1秒內禁止洗頻~");
                }
            }
        }
        else
        {
            // While muted, every send attempt shows the remaining mute time instead.
            callStopChatDialog();
            if (GameConfig.DEBUG)
                Debug.LogWarning("禁言ing");
        }
    }

    /// <summary>
    /// 進入聊天室(雖然叫FirsetInChatRoom，但是開啟聊天室就會呼叫此Func)
    /// </summary>
    public void firstInChatRoom()
    {
        // Resets the lobby view and the overlay and takes the room from the manager. V_Create, and
        // notifications 1000 and 1002, call it.
        _panel_loadPage.SetActive(false);
        _chatView_Lobby.clear();
        _panel_mainChat.SetActive(true);
        _chatChannel.onHideChannel();
        _roomNum = _cs_chat_manager.RoomID;
        _isClubOpen = cs_main.getInstance.getCC.isSystemOpen;

        if (_isClubOpen == true)
        {
            _btn_goChatClub.SetActive(true);
        }
        else
        {
            _btn_goChatClub.SetActive(false);
        }

        // The club tab is re-enabled only when the level check passes and ClubID is not negative;
        // otherwise it keeps its current look.
        if (checkClubLv())
        {
            if (_cs_chat_manager.ClubID >= 0)
            {
                bindGameObject("button_goChatClub/Background").GetComponent<UISprite>().color = Color.white;
                _btn_goChatClub.GetComponent<BoxCollider>().enabled = true;
            }
        }

        // No room yet: the loading page is shown with IsIgnoreWait set, so FixedUpdate never times
        // it out, and room changes are blocked until a room arrives.
        if (_roomNum == -1)
        {
            _cs_chat_manager.IsLoading = true;
            _cs_chat_manager.IsIgnoreWait = true;
            _btn_changeRoom.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _cs_chat_manager.IsIgnoreWait = false;
            _btn_changeRoom.GetComponent<BoxCollider>().enabled = true;
            // The room label is written only on the lobby page; on the club tab that label shows
            // the club title.
            if (_curPage == PAGE_LOBBY)
            {
                _lab_roomNum.text = setRoomName(_roomNum, true);
            }

            // 歡迎訊息
            if (_roomNum > 0 && _cs_chat_manager.RecvDate_N.GetChatBuf.Count == 0)
            {
                // A welcome line is added only when a room is assigned and the lobby buffer is
                // empty, so reopening the window does not repeat it. The city name is the room
                // name without a language.
                string cityName = setRoomName(_roomNum, false);
                // Text 7421 has %s replaced by the room name and two bracketed tags removed. Then
                // a literal backslash-n followed by a space, and after that a lone literal
                // backslash-n, both become real line breaks; doing the spaced form first drops
                // that space.
                string str = cs_xml_data.getInstance.getStr(7421).Replace("%s", cityName);
                str = str.Replace("[官方公告]", string.Empty);
                str = str.Replace("[Chat Room Rules]", string.Empty);
                str = str.Replace(@"\n ", "\n");
                str = str.Replace(@"\n", "\n");
                addSystemChat(CHAT_TYPE_LOBBY, str);
            }

            // Status is reset to RoomNormal only on the branch with a room.
            _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomNormal;
        }
    }

    // 新增系統訊息
    private void addSystemChat(int chat_type, string str)
    {
        // A system line is a two-entry list of chat type and text, handed to the manager, which
        // places it in the matching buffer for the views to pick up.
        ArrayList System_buf = new ArrayList();
        System_buf.Add(chat_type);
        System_buf.Add(str);
        _cs_chat_manager.addNewChat(System_buf, true);
    }

    // 格式化房間號碼
    private string setRoomName(int roomNum, bool needLang = false)
    {
        string retStr = string.Empty;
        string strX2  = string.Empty;

        // Numbers below 10 get a leading zero. Example: 7 gives "07", 12 gives "12".
        if (roomNum < 10)
        {
            strX2 = "0" + roomNum.ToString();
        }
        else
        {
            strX2 = string.Empty + roomNum.ToString();
        }

        if (needLang == true)
        {
            // The long form formats "4109" with the language name and the number; if the manager's
            // Language is outside the table, the name is empty. The short form formats "4110" with
            // the number only.
            retStr = string.Format(GMethod.getLocalizeString("4109"), _chatChannel.getLanguageName(_cs_chat_manager.Language), strX2);
        }
        else
        {
            retStr = string.Format(GMethod.getLocalizeString("4110"), strX2);
        }
        return retStr;
    }


    // 點選頭像，母開玩家詳細資訊頁面
    private void touchFaceOpenProfile(aNguiEvent e, ChatView view)
    {
        // Only the first pooled row whose face button was clicked is used. System rows carry AccID
        // -1, so tapping their face does nothing. Otherwise the account id goes to CommonSubject
        // under code 1000.
        foreach (ChatRow row in view._chatRow_buf)
        {
            if (e.fromGameObj.Equals(row.btn_face))
            {
                Debug.LogWarning("touch face_btn!!");
                if (row.nAccID != -1)
                {
                    ArrayList list = new ArrayList();
                    list.Add(row.nAccID);
                    CommonSubject.Instance.SubjectNotify(1000, list);
                    break;
                }
            }
        }
    }

    // 更換頁面
    private void gotoPage(int page)
    {
        // Out-of-range pages and the club page while the club system is closed are ignored, and
        // _curPage keeps its old value.
        if (page < PAGE_LOBBY || page > PAGE_CLUB)
            return;

        if (_isClubOpen == false && page == PAGE_CLUB)
            return;

        // hideAllPage turns every tab off and disables sending, and the chosen branch then turns
        // its own controls back on.
        hideAllPage();
        _panel_mainChat.SetActive(true);

        switch (page)
        {
        case PAGE_LOBBY:
            _curType        = CHAT_TYPE_LOBBY;
            _roomNum        = _cs_chat_manager.RoomID;
            bindGameObject("button_goChatLobby/Background").GetComponent<UISprite>().spriteName = "tab_on";
            bindGameObject("button_goChatLobby/Background").GetComponent<UIWidget>().depth = 1;

            // Without a room, the lobby stays on its untimed loading page and the hidden input and
            // room controls are not restored.
            if (_roomNum == -1)
            {
                _cs_chat_manager.IsLoading    = true;
                _cs_chat_manager.IsIgnoreWait = true;
            }
            else
            {
                _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
                _chatView_Lobby.getRoot.SetActive(true);
                _lab_roomNum.gameObject.SetActive(true);
                _lab_roomNum.gameObject.transform.parent.gameObject.SetActive(true);
                _lab_roomNum.text = setRoomName(_roomNum, true);
                _btn_changeRoom.SetActive(true);
                _btn_changeRoom.GetComponent<BoxCollider>().enabled = true;
                bindGameObject("chat_main/panel_input").gameObject.SetActive(true);
                bindGameObject("button_changeRoom/Icon").gameObject.SetActive(true);
            }
            break;
        case PAGE_CLUB:
            // Any lobby loading state is dropped when the club tab is chosen, so the load page
            // does not cover it.
            _cs_chat_manager.IsLoading = false;

            bindGameObject("button_goChatClub/Background").GetComponent<UISprite>().spriteName = "tab_on";
            bindGameObject("button_goChatClub/Background").GetComponent<UIWidget>().depth = 1;

            // 頁面閒置後清除畫面
            if (_isLeaveClub)
            {
                // A club leave deferred while the window was shown clears the club view here, on
                // the next club-tab visit.
                _chatView_Club.clear();
                _isLeaveClub = false;
            }

            int clubID = _cs_chat_manager.ClubID;
            // A positive ClubID shows the club chat; 0 or below shows the join panel instead.
            if (clubID > 0)
            {
                showClubChat();
                _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                _panel_joinClub.SetActive(true);
            }
            break;

        default:
            if (GameConfig.DEBUG)
            {
                Debug.LogError("例外頁數: " + page);
            }
            return;
        }

        // Set only after a valid page has been laid out.
        _curPage = page;
    }

    // 隱藏所有分頁畫面
    private void hideAllPage()
    {
        // The inactive look is sprite "tab_off" at depth -1; gotoPage gives the active tab
        // "tab_on" and depth 1.
        bindGameObject("button_goChatLobby/Background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("button_goChatLobby/Background").GetComponent<UIWidget>().depth = -1;

        bindGameObject("button_goChatClub/Background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("button_goChatClub/Background").GetComponent<UIWidget>().depth = -1;

        _chatView_Lobby.getRoot.SetActive(false);
        _chatView_Club.getRoot.SetActive(false);

        _btn_changeRoom.GetComponent<BoxCollider>().enabled = false;
        _btn_changeRoom.SetActive(false);
        _lab_roomNum.gameObject.transform.parent.gameObject.SetActive(false);
        bindGameObject("chat_main/panel_input").gameObject.SetActive(false);
        bindGameObject("button_changeRoom/Icon").gameObject.SetActive(false);

        _panel_joinClub.SetActive(false);
        // Sending stays disabled until a page branch enables it again.
        _btn_inputEnter.GetComponent<UIButton>().isEnabled = false;
    }

    // 開啟俱樂部頁面
    private void showClubChat()
    {
        // Club chat sends with CHAT_TYPE_CLUB, and the room label area shows the club title.
        _curType = CHAT_TYPE_CLUB;
        _chatView_Club.getRoot.SetActive(true);
        _lab_roomNum.gameObject.transform.parent.gameObject.SetActive(true);
        SelfClubInfo scInfo = cs_main.getInstance.getCC.myClub;
        // With no club info available, the page falls back to the join panel.
        if (scInfo != null)
        {
            _lab_roomNum.text = scInfo.title;
            bindGameObject("chat_main/panel_input").gameObject.SetActive(true);
        }
        else
        {
            hideAllPage();
            _panel_joinClub.SetActive(true);
        }
    }

    // 俱樂部等級檢查
    private bool checkClubLv()
    {
        // The club threshold is level 15. Example: level 14 returns false and level 15 returns
        // true.
        long playerLv  = (int)cs_player_self_data.getInstance.full_show_info.main_level;
        if (playerLv < 15)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 設置禁言狀態及時間
    /// </summary>
    /// <param name="time">Time.</param>
    public void setSilentStatus(int time)
    {
        // A time of 0 ends the mute. Any other value, even a negative one, starts a mute: the icon
        // on the send button is shown and the countdown is stamped from now.
        _silentTime = time;

        if (GameConfig.DEBUG)
            Debug.Log("chat..剩餘禁言時間 = " + time);

        if (time == 0)
        {
            _isSilent = false;
            _btn_inputEnter.transform.Find("SlientIcon").gameObject.SetActive(false);
            _silentTempTime = 0;
        }
        else
        {
            _isSilent = true;
            _btn_inputEnter.transform.Find("SlientIcon").gameObject.SetActive(true);
            _silentTempTime = GMethod.getNowUTCTime();
        }
    }

    // 禁言警告視窗
    private void callStopChatDialog()
    {
        // The remaining _silentTime is shown in the warning after conversion by
        // GMethod.getTimeFromSecWithDay.
        string str = string.Format(GMethod.getLocalizeString("4102"), GMethod.getTimeFromSecWithDay(_silentTime));

        ArrayList content_buf;
        content_buf = new ArrayList();
        // All three dialog helpers build the same content list, the value 2 followed by the text,
        // and queue it with addMessage(1, ..., NORMAL).
        content_buf.Add(2);
        content_buf.Add(str);
        cs_main.getInstance.getCsMM.addMessage(1, content_buf, MsgUniqueType.NORMAL);
    }

    // 警告視窗
    private void callDialog(string stringID)
    {
        string str = string.Format(GMethod.getLocalizeString(stringID));

        ArrayList content_buf;
        content_buf = new ArrayList();
        content_buf.Add(2);
        content_buf.Add(str);
        cs_main.getInstance.getCsMM.addMessage(1, content_buf, MsgUniqueType.NORMAL);
    }

    // LV不足警告視窗
    private void callLvNotEnoughDialog()
    {
        // The %s in text 7429 becomes the manager's MinChatLv.
        string str = cs_xml_data.getInstance.getStr(7429).Replace("%s", string.Empty + _cs_chat_manager.MinChatLv);

        ArrayList content_buf;
        content_buf = new ArrayList();
        content_buf.Add(2);
        content_buf.Add(str);
        cs_main.getInstance.getCsMM.addMessage(1, content_buf, MsgUniqueType.NORMAL);
    }


    // 文字過濾
    private string filterContent(string checkStr)
    {
        // 特殊符號過濾
        checkStr = GMethod.FilterEmoji(checkStr);

        // 關鍵字過濾
        string[] strAry = cs_xml_data.getInstance.getChatFilterWords();
        // Emoji are filtered first, then each filter word is replaced with "*" in order, so one
        // replacement can change what a later word matches. Empty entries are logged and skipped,
        // never used as a pattern.
        if (strAry != null)
        {
            for (int i = 0; i < strAry.Length; i++)
            {
                if (strAry[i] != string.Empty)
                {
                    checkStr = GMethod.ReplaceEx(checkStr, strAry[i], "*");
                }
                else
                {
                    Debug.LogError("i = " + i + " = null~~~~");
                }
            }
        }

        return checkStr;
    }

    // 聊天內容
    public class ChatRow
    {
        /// <summary>
        /// One pooled message row. ChatView fills its fields through updateRowData and moves its
        /// root around the list.
        /// </summary>
        public GameObject root;
        public GameObject btn_face;
        public GameObject obj_face;
        GameObject obj_bg;
        GameObject face_bg;
        public UILabel labName;
        public UILabel labContent;
        Vector3 v3FacePos      = Vector3.zero;
        Vector3 v3NamePos      = Vector3.zero;
        Vector3 v3ContentPos   = Vector3.zero;
        Vector3 v3BgPos        = Vector3.zero;
        string szBgName        = string.Empty;
        Color cWord           = Color.white;

        /// <summary>
        /// nSpeaker is 0 for the player's own line, 1 for another player, and 2 for a system line,
        /// as chosen in updateRowData.
        /// </summary>
        public int nLoginType;
        public int nAccID;
        public string szWebUID;
        public int nFaceIndex;
        public int nSpeaker;
        /// <summary>
        /// Height of the row in pixels, set by updateContent. ChatView uses it to stack rows and
        /// size the scroll area, and clear resets it to 0.
        /// </summary>
        public int nBgHeight;

        /// <summary>
        /// The row prefab must contain these child paths; each Find result is used directly.
        /// </summary>
        public ChatRow(GameObject obj)
        {
            root                = obj;
            btn_face            = root.transform.Find("button_face").gameObject;
            obj_face            = root.transform.Find("button_face/face").gameObject;
            face_bg             = root.transform.Find("button_face/background").gameObject;
            obj_bg = root.transform.Find("Sprite(barBg)").gameObject;
            labName = root.transform.Find("Label_name").GetComponent<UILabel>();
            labContent = root.transform.Find("Label_content").GetComponent<UILabel>();
        }

        // 更新頭像
        public void updateFaceImg()
        {
            // Face loading is kept apart from updateContent, so the recycling path in
            // checkScrollView can refresh text without reloading the image.
            setFaceImg();
        }

        // 更新訊息
        public void updateContent()
        {
            // The layout is set first, then the height is taken from the content label, which
            // holds the text that updateRowData just assigned.
            setFormat();

            // 背景高度調整
            nBgHeight = 66 + labContent.height;
            // Height is 66 plus the content label height. Example: a 40-pixel label gives 106, and
            // both the background and the root widget take that height.
            obj_bg.GetComponent<UIWidget>().height = nBgHeight;
            root.GetComponent<UIWidget>().height = nBgHeight;
        }


        // 排版
        private void setFormat()
        {
            // The player's own lines put the face on the right (x 428) with background "chat_02"
            // and dark text. Other lines put it on the left with "chat_01" and white text, and
            // system lines differ only in using "chat_03".
            if (nSpeaker == 0)
            {
                v3FacePos.x = 428f;
                v3FacePos.y = -65f;
                v3FacePos.z = 0;

                v3BgPos.x = -4f;
                v3BgPos.y = 0;
                v3BgPos.z = 0;
                szBgName  = "chat_02";
                cWord     = new Color32(70, 19, 101, 255);
            }
            else
            {
                v3FacePos.x = -481f;
                v3FacePos.y = -65f;
                v3FacePos.z = 0;

                v3BgPos.x = -19f;
                v3BgPos.y = 0;
                v3BgPos.z = 0;
                szBgName  = "chat_01";
                cWord     = Color.white;
                if (nSpeaker == 2)
                {
                    szBgName = "chat_03";
                }
            }

            // Name and content positions are the same for every speaker; only the face, the
            // background and the colours change.
            v3NamePos.x = -375f;
            v3NamePos.y = -33f;
            v3NamePos.z = 0;

            v3ContentPos.x = -375f;
            v3ContentPos.y = -61f;
            v3ContentPos.z = 0;


            btn_face.transform.localPosition = v3FacePos;

            labName.transform.localPosition = v3NamePos;
            labName.color                   = cWord;

            labContent.transform.localPosition = v3ContentPos;
            labContent.color = cWord;

            obj_bg.transform.localPosition  = v3BgPos;
            obj_bg.GetComponent<UISprite>().spriteName = szBgName;
        }

        // 設定玩家頭像
        private void setFaceImg()
        {
            // The face background is hidden for every row before the image is chosen.
            face_bg.SetActive(false);
            switch (nSpeaker)
            {
                // Own line: for WebType 0 the face object is renamed to the login web UID before
                // showProfileImage. Otherwise a local image is used, with index 98 when the
                // nickname, trimmed of null characters, is "Guest".
                case 0:
                    cs_player_self_data self_data = cs_player_self_data.getInstance;
                    if (self_data.WebType == 0)
                    {
                        obj_face.name = self_data.full_show_info.login_web_UID;
                        cs_main.getInstance.getCsWS.showProfileImage(obj_face, 1);
                    }
                    else
                    {
                        bool guest = self_data.full_show_info.nickname.Trim('\0').CompareTo("Guest") == 0 ? true : false;
                        if (!guest)
                            GMethod.showLocalProfileImage(obj_face, self_data.full_show_info.profileImage, 1);
                        else
                            GMethod.showLocalProfileImage(obj_face, 98, 1);        // Guest的頭像
                    }
                    break;
                // Another player: the same rule, driven by the row's login type, web UID and face
                // index; the guest test uses the displayed name.
                case 1:
                    if (nLoginType == 0)
                    {
                        obj_face.name = szWebUID;
                        cs_main.getInstance.getCsWS.showProfileImage(obj_face, 1);
                    }
                    else
                    {
                        if (labName.text.Trim('\0').CompareTo("Guest") != 0)
                            GMethod.showLocalProfileImage(obj_face, nFaceIndex, 1);
                        else
                            GMethod.showLocalProfileImage(obj_face, 98, 1);        // Guest的頭像
                    }
                    break;
                // System lines always use local image 99.
                case 2:
                    GMethod.showLocalProfileImage(obj_face, 99, 1);        // 99是系統訊息的ID
                    break;
            }
        }

    } // public class ChatRow



    // 聊天內容畫面
    public class ChatView
    {
        /// <summary>
        /// Reset keeps re-pinning the panel until it reaches its starting position. Recving is the
        /// normal state, in which new messages and scrolling are handled. Refresh covers the spring
        /// animation started after a drag.
        /// </summary>
        enum Status
        {
            None,
            Refresh,        // 結算畫面中，拖曳畫面無效
            Reset,
            Recving,
        }

        Status _status;

        // --- 控制項
        UIScrollView _dragPanel;
        /// <summary>
        /// This bar is only displayed; its value and size are computed in updateShowScrollBar,
        /// separately from the scroll view's own bar.
        /// </summary>
        public UIScrollBar _scroll_bar;
        GameObject _scroll_content;

        GameObject _root;					    // 聊天室根物件

        /// <summary>
        /// Number of pooled rows; it also sets the scroll thresholds in checkScrollView.
        /// </summary>
        int _maxChatCount;
        int _updateCountOneTim = 5;
        /// <summary>
        /// Buffer index of the message in pool slot 0. Slot i shows message _startPos + i.
        /// </summary>
        int _startPos          = 0;              // 聊天內容起始頁
        /// <summary>
        /// Buffer index of the message in the last pool slot, updated when rows are recycled.
        /// </summary>
        int _endPos            = 0;              // 聊天內容(該頁)最後一頁
        /// <summary>
        /// Count of the receive buffer, as last read in addChat.
        /// </summary>
        int _totalDataCount    = 0;
        float _rowHight        = 140f;
        int _refreshCount      = 100;
        bool _scrollEnd        = false;
        /// <summary>
        /// Vertical gap in pixels between stacked rows.
        /// </summary>
        int _spaceY            = 15;

        /// <summary>
        /// Shared buffer owned by the chat manager; the view only reads it and clears its IsUpdate
        /// flag.
        /// </summary>
        private cs_chat_manager.ChatRecvData _recvData;

        Vector3 _v3Pos          = Vector3.zero;
        Vector3 _panelPos       = Vector3.zero;
        Vector3 _panelInitPos   = Vector3.zero;
        Vector3 _panelLastPos   = Vector3.zero;

        /// <summary>
        /// World y of the "worldLine" child, read once at construction; updateShowScrollBar counts
        /// rows above it.
        /// </summary>
        float _worldLineY;                      // 世界座標轉換用
        float _startPosY = 0;
        float _endPosY   = 0;
        BoxCollider _scrollBox;

        /// <summary>
        /// Pool in display order, top first. checkScrollView rotates it so slot order always
        /// matches screen order.
        /// </summary>
        public List<ChatRow> _chatRow_buf = new List<ChatRow>(); // 對話訊息語錄

        public ChatView(GameObject root, int max, cs_chat_manager.ChatRecvData recvData)
        {
            // init zeroes the counters, including _maxChatCount, so max must be assigned after it
            // and before initChatRowList sizes the pool.
            init();

            _root          = root;
            _recvData       = recvData;
            _maxChatCount = max;

            // These child paths must exist in the view prefab.
            _worldLineY = _root.transform.Find("worldLine").gameObject.transform.position.y;
            _dragPanel = _root.transform.Find("scroll_content").gameObject.GetComponent<UIScrollView>();
            _scroll_content = _root.transform.Find("scroll_content/anchor").gameObject;
            _scroll_bar = _root.transform.Find("scroll_bar_show").gameObject.GetComponent<UIScrollBar>();
            _scrollBox = _scroll_content.GetComponent<BoxCollider>();

            // The position recorded here is what Update's Reset state waits for.
            _panelInitPos       = _dragPanel.transform.localPosition;

            initChatRowList();

            // clear puts the view in Reset and hides every row until messages arrive.
            clear();
            _scroll_bar.gameObject.SetActive(false);

            _dragPanel.disableDragIfFits = true;
            // Besides user drags, addChat's auto-scroll spring also calls this when it finishes.
            _dragPanel.onDragFinished = new UIScrollView.OnDragNotification(onDragFinished);
        }

        public GameObject getRoot
        {
            get { return _root; }
        }

        /// <summary>
        /// Rebases the list when the first row has gone 10000 or more beyond its position. Example:
        /// a first row at -10020 is moved to -20, and the panel springs down by 10000 at once. The
        /// top case moves the row down by 10000 and the panel up by only 300.
        /// </summary>
        void onDragFinished()
        {
            // Ignored unless receiving, so a second drag during a Refresh spring cannot start
            // another.
            if (_status != Status.Recving)
                return;

            // 拖曳畫面最下方
            if (_chatRow_buf[0].root.transform.localPosition.y <= -10000)
            {
                // Refresh blocks further rebasing until the spring ends in onRefreshFinished.
                _status = Status.Refresh;

                // 固定拖曳起始頁
                float realY = _chatRow_buf[0].root.transform.localPosition.y + 10000;
                _chatRow_buf[0].root.transform.localPosition = new Vector3(0, realY, 0);

                realY = _dragPanel.panel.transform.localPosition.y - 10000;
                SpringPanel.Begin(_dragPanel.panel.gameObject, new Vector3(0, realY, 0), 10000f).onFinished = onRefreshFinished;
            }
            // 拖曳畫面最上方
            else if (_chatRow_buf[0].root.transform.localPosition.y >= 10000)
            {
                _status = Status.Refresh;

                // 固定拖曳起始頁
                float realY = _chatRow_buf[0].root.transform.localPosition.y - 10000;
                _chatRow_buf[0].root.transform.localPosition = new Vector3(0, realY, 0);

                realY = _dragPanel.panel.transform.localPosition.y + 300;
                SpringPanel.Begin(_dragPanel.panel.gameObject, new Vector3(0, realY, 0), 10000f).onFinished = onRefreshFinished;
            }
        }

        void onRefreshFinished()
        {
            // After the jump, rows are laid out again below slot 0 and the touch area is resized
            // before normal updates resume.
            updateView();
            updateTouchScrollBox();
            _status = Status.Recving;
        }

        void init()
        {
            // Leaves the counters empty; clear later sets the Reset state and row positions.
            _maxChatCount = 0;
            _totalDataCount = 0;
            _v3Pos = Vector3.zero;
            _scrollEnd = false;
        }

        // 建立訊息容器
        void initChatRowList()
        {
            //載入ChatRow模塊
            string stringRoute = "_prefab/ngui/chatRoom/list_chat";
            // If the row prefab is missing the pool stays empty.
            GameObject obj = ResourcesBundleLoader.Load(stringRoute, typeof(GameObject)) as GameObject;
            if (obj == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", stringRoute));
                return;
            }

            // ---- 建立聊訊容器 ----
            _v3Pos.y = -10;
            // All rows start stacked at y = -10 and inactive; updateView spreads them once there
            // is data.
            for (int i = 0; i < _maxChatCount; ++i)
            {
                GameObject chatRowObj = GameObject.Instantiate(obj) as GameObject;
                chatRowObj.transform.parent = _scroll_content.transform;
                chatRowObj.transform.localPosition = _v3Pos;
                chatRowObj.transform.localRotation = obj.transform.localRotation;
                chatRowObj.transform.localScale = obj.transform.localScale;

                ChatRow chatRow = new ChatRow(chatRowObj);
                chatRow.root.SetActive(false);
                _chatRow_buf.Add(chatRow);
            }
        }

        public void Update()
        {
            // 聊天畫面正常
            if (_status == Status.Recving)
            {
                // Order matters: new data is drawn first, then rows are recycled for scrolling,
                // then the bar reflects the result.
                addChat();
                checkScrollView();
                updateShowScrollBar();
            }
            // 更新聊天畫面
            else if (_status == Status.Reset)
            {
                // In Reset, the panel is pinned to (0, -55) with no clip offset each tick until
                // its y matches the recorded start, and only then does receiving begin.
                if (_dragPanel.transform.localPosition.y != _panelInitPos.y)
                {
                    _dragPanel.panel.transform.localPosition = new Vector3(0, -55, 0);
                    _dragPanel.panel.clipOffset = new Vector2(0, 0);
                }
                else
                {
                    _status = Status.Recving;
                }
            }
        }
        // 取出接收到的訊息
        public void addChat()
        {
            // The flag is cleared before drawing, so each manager update is handled once.
            if (_recvData.IsUpdate)
            {
                _recvData.IsUpdate = false;
                _totalDataCount = _recvData.GetChatBuf.Count;           // 取得接收到的訊息紀錄

                updateView();
                // When the first ever message arrives the panel is pinned to its start position,
                // so the new list does not jump.
                if (_totalDataCount == 1)           // 剛好接到第一筆訊息的時候(解決全新對話跳動問題)
                {
                    _dragPanel.panel.transform.localPosition = new Vector3(0, -55, 0);
                    _dragPanel.panel.clipOffset = new Vector2(0, 0);
                }

                // 當畫面在最下面時，顯示最新至最新
                if (_dragPanel.verticalScrollBar.value == 1 || _scroll_bar.value >= 0.98f)         // 經過小數收尾會出現小數點誤差
                {
                    // Auto-scroll happens only when the view is already at the bottom. Either bar
                    // counts, and 0.98 allows for rounding.
                    _scrollEnd = true;
                    // Index of the newest filled slot. Example: 3 messages in a pool of 10 gives
                    // slot 2; 25 messages gives slot 9.
                    int count = _totalDataCount < _maxChatCount ? _totalDataCount - 1 : _maxChatCount - 1;

                    // The panel moves up by that row's height plus the gap. Example: a 106-pixel
                    // row gives 106 + 15 = 121.
                    float toPosY = _dragPanel.panel.transform.localPosition.y + _chatRow_buf[count].nBgHeight + _spaceY;
                    // Once the buffer has reached the manager's MaxCount, the spring target is the
                    // current position, so the panel does not move.
                    if (_totalDataCount >= _recvData.MaxCount)
                    {
                        toPosY = _dragPanel.panel.transform.localPosition.y;
                    }

                    SpringPanel.Begin(_dragPanel.panel.gameObject, new Vector3(0, toPosY, 0), 50f).onFinished = onDragFinished;
                }
                // The touch area is resized after each batch so dragging covers every active row.
                updateTouchScrollBox();
            }
        }

        // 判定聊天容器位置, 將拉出畫面的內容拆下來放回參數上方 or 下方 (達到不斷拖也無法拖出畫面之外)
        void checkScrollView()
        {
            // Recycling starts only once there are at least as many messages as rows; before that
            // every message has its own row.
            if (_totalDataCount >= _maxChatCount)
            {
                _startPosY      = _chatRow_buf[0].root.transform.position.y;
                _endPosY        = _chatRow_buf[_chatRow_buf.Count - 1].root.transform.position.y;

                ChatRow tempRow = null;

                // 依據聊天容器大小，來當Y軸拉出畫面判斷基準
                float TopChatPos = 0.25f + (0.35f * (_maxChatCount * 0.5f));
                // Thresholds are in world units and grow with pool size. Example: 10 rows gives a
                // top of 0.25 + 0.35 × 5 = 2.0 and a bottom of -0.35 - 1.75 = -2.1.
                float BtmChatPos = -0.35f - (0.35f * (_maxChatCount * 0.5f));

                int index = 0;
                // Top row scrolled past the top: the row is moved to the bottom, but only if a
                // newer message exists.
                if (_startPosY >= TopChatPos)
                {
                    // Example: _startPos 0, 10 rows, 15 messages gives index 1 and _endPos 10, and
                    // 10 < 15 allows the move.
                    index = _startPos + 1;
                    _endPos = index + _maxChatCount - 1;

                    // 防上底部最後一筆訊息(超過就表示底部訊息將露出)
                    if (_endPos < _recvData.GetChatBuf.Count)
                    {
                        // 先設定資料位置，否則拉霸會因為資料重畫有誤差
                        _v3Pos.y = _chatRow_buf[_chatRow_buf.Count - 1].root.transform.localPosition.y -
                                   _chatRow_buf[_chatRow_buf.Count - 1].nBgHeight - _spaceY;

                        // The first row is moved to the end of the pool and placed one gap below
                        // the old last row; updateView then refills every slot from the new
                        // _startPos.
                        tempRow = _chatRow_buf[0];
                        _chatRow_buf.RemoveAt(0);
                        _chatRow_buf.Add(tempRow);
                        tempRow.root.transform.localPosition = _v3Pos;

                        _startPos++;
                        _endPos = _startPos + _maxChatCount - 1;
                        updateView();
                        updateTouchScrollBox();
                    }
                }

                // Bottom row scrolled below the bottom: the row is moved to the top, but only if
                // an older message exists.
                if (_endPosY < BtmChatPos)
                {
                    index = _startPos - 1;

                    // 防止頂部第一筆訊息
                    if (index >= 0)
                    {
                        tempRow = _chatRow_buf[_chatRow_buf.Count - 1];
                        // The row is filled first so its height is known before placing it above
                        // the current first row. Faces are skipped here because updateView reloads
                        // them.
                        updateRowData(tempRow, _recvData.GetChatBuf[index], false);

                        _v3Pos.y = _chatRow_buf[0].root.transform.localPosition.y + tempRow.nBgHeight + _spaceY;

                        // The last row becomes slot 0, keeping slot order equal to screen order.
                        _chatRow_buf.RemoveAt(_chatRow_buf.Count - 1);
                        _chatRow_buf.Insert(0, tempRow);
                        tempRow.root.transform.localPosition = _v3Pos;

                        _startPos--;
                        _endPos = index + _maxChatCount - 1;
                        updateView();
                        updateTouchScrollBox();
                    }

                }
            }
        }

        // 第一個容器先進Queue，達到最大之後, 依據AccID取出來後塞到第一個的容器
        // 建立新的容器(最多XX個) & 背景Resize
        private void updateView(bool needFace = true)
        {
            // Slots past the end of the buffer are left as they are, so with few messages the
            // extra rows stay hidden.
            for (int i = 0; i < _chatRow_buf.Count; i++)
            {
                int index = _startPos + i;
                if (index < _recvData.GetChatBuf.Count)
                {
                    ChatRow row = _chatRow_buf[i];
                    row.root.SetActive(true);
                    updateRowData(row, _recvData.GetChatBuf[index], needFace);
                    if (i > 0)
                    {
                        // Slot 0 keeps its position and each later slot is placed below the
                        // previous one. Example: slot 0 at -10 and 106 high puts slot 1 at -10 -
                        // 106 - 15 = -131.
                        _v3Pos.y = _chatRow_buf[i - 1].root.transform.localPosition.y - _chatRow_buf[i - 1].nBgHeight - _spaceY;
                        row.root.transform.localPosition = _v3Pos;
                    }
                }
            }
        }

        // 更新聊天內容
        ChatRow updateRowData(ChatRow row, cs_chat_data data, bool bNeedFace = true)
        {
            // Copies one message into a row and decides who the speaker is.
            bool isSysytem = data.IsSystem;

            // System messages get -1 for face, login type and account, and an empty web UID, so
            // face taps and profile loads ignore them.
            int faceIndex   = isSysytem ? -1 : data.FaceIndex;
            int loginType   = isSysytem ? -1 : data.LoginType;
            int AccID       = isSysytem ? -1 : data.AccID;

            string userName = data.Name;
            string userCtx  = data.Content;
            string webUID   = isSysytem ? string.Empty : data.WebUID;

            // Speaker is 2 for a system line, 0 when the account id equals the player's own, and 1
            // otherwise.
            int state = isSysytem ? 2 : AccID == (int)cs_player_self_data.getInstance.full_show_info.accID ? 0 : 1;

            row.nSpeaker = state;
            row.labName.text = userName;
            row.labContent.text = userCtx;

            row.nAccID = AccID;
            row.szWebUID = webUID;
            row.nFaceIndex = faceIndex;
            row.nLoginType = loginType;

            // Text is assigned before updateContent because the row height is taken from the
            // content label.
            row.updateContent();
            if (bNeedFace)
            {
                row.updateFaceImg();
            }

            return row;
        }

        // 更新捲軸區塊大小
        void updateShowScrollBar()
        {
            // With no messages the bar is left as clear set it.
            if (_totalDataCount == 0)
                return;

            int i;
            int height = 0;
            // Counts rows above the world line at a fixed 140 per row, not by real row height.
            for (i = 0; i < _maxChatCount; i++)
            {
                if (_chatRow_buf[i].root.transform.position.y > _worldLineY)
                {
                    height += 140;
                }
            }

            // 超過一頁才要顯示捲軸
            if (_totalDataCount >= 3)
                _scroll_bar.gameObject.SetActive(true);

            // One row is taken off the count, never going below zero.
            height -= 140;
            if (height < 0) height = 0;

            float value = 0;
            // Once rows are being recycled, the value is derived from slot positions. Example:
            // _startPos 5 with 3 rows above the line gives 280 / 140 = 2, and with 20 messages the
            // value is (5 + 2) / 16 = 0.4375. Otherwise it copies the scroll view's own bar.
            if (_totalDataCount >= _maxChatCount && (_endPos >= _maxChatCount || _dragPanel.verticalScrollBar.value > _scroll_bar.value))
                value = (float)(_startPos + (height / 140)) / (float)(_totalDataCount - 4);
            else
                value = _dragPanel.verticalScrollBar.value;

            // An auto-scroll in addChat forces the bar to the end for exactly one update.
            if (_scrollEnd)
            {
                _scrollEnd = false;
                value = 1;
            }

            // Bar size shrinks as the buffer fills. Example: MaxCount 50 with 20 messages gives 31
            // / 50 = 0.62, and a full buffer gives 1 / 50.
            float size = ((float)_recvData.MaxCount - (float)_totalDataCount + 1f) / (float)_recvData.MaxCount;
            
            _scroll_bar.barSize = size;
            _scroll_bar.value = value;

        }

        // 更新scrollBox
        void updateTouchScrollBox()
        {
            // Sizes the drag area under the scroll view to the rows in use, then recalculates
            // bounds so dragging stops at the content.
            UIWidget scrollBoxWidget = _dragPanel.transform.Find("anchor").GetComponent<UIWidget>();
            int maxLen = _chatRow_buf.Count;
            int boxY = 0;
            // With few messages the height is the sum of active row heights, without gaps.
            for (int i = 0; i < maxLen; ++i)
            {
                if (_chatRow_buf[i].root.activeInHierarchy)
                {
                    boxY += _chatRow_buf[i].nBgHeight;
                }
            }
            // When there are more messages than rows, the height runs from the anchor down to the
            // bottom of the last slot instead.
            if (_totalDataCount > _maxChatCount)
            {
                float posY = (_chatRow_buf[_chatRow_buf.Count - 1].root.transform.localPosition.y);
                int height = _chatRow_buf[_chatRow_buf.Count - 1].nBgHeight;
                boxY = (int)Mathf.Abs(posY) + height;
            }
            scrollBoxWidget.height = boxY;
            scrollBoxWidget.CalculateBounds();
        }

        public void clear()
        {
            // Reset makes Update re-pin the panel before new messages are drawn.
            _status = Status.Reset;
            _totalDataCount = 0;
            _scrollEnd = false;
            _panelLastPos.y = 0;
            _startPos = 0;
            _endPos = 0;
            _v3Pos.y = -10;

            _scroll_bar.barSize = 1f;
            _scroll_bar.value = 0f;
            _scroll_bar.gameObject.SetActive(false);

            // Every row goes back to y = -10 with zero height and is hidden, so the next
            // updateView lays them out from scratch.
            for (int i = 0; i < _chatRow_buf.Count; i++)
            {
                _chatRow_buf[i].nBgHeight = 0;
                GameObject obj = _chatRow_buf[i].root;
                obj.transform.localPosition = _v3Pos;
                obj.SetActive(false);
            }

            // The scroll view is reset before the touch area is recomputed from the now-hidden
            // rows.
            _dragPanel.ResetPosition();
            updateTouchScrollBox();

            // 避免上次離開對話框頁面的位置不同(依據拉出頁面大小不同，拉出下拉大小亦不同)
            _dragPanel.panel.transform.localPosition = new Vector3(0, -55, 0);
            // The panel is then pinned to (0, -55), the same spot Update and addChat use.
            _dragPanel.panel.clipOffset = new Vector2(0, 0);
        }
    } // public class ChatView



    // 更換頻道頁面
    public class ChatChannel
    {
        // 語系表
        public static readonly Dictionary<int, string> LANG_NAME = new Dictionary<int, string>()
        {
            {  1, "繁體中文"  },
            {  0, "ENGLISH"   },
            { 10, "日本語"    },
            {  9, "Indonesia" },
            {  4, "Français"  },
            {  8, "简体中文"  },
            {  2, "Deutsch"   },
            {  5, "Italiano"  },
            {  6, "Português" },
            {  3, "Esperanto" },
            {  7, "Türkçe"    },
            { 13, "Русский"   },
            { 12, "Polski"    },
            { 11, "Nederlands"},
        };

        /// <summary>
        /// Number of room buttons created; showRoomBtn caps the open room count at this.
        /// </summary>
        const int MAX_ROOM = 50;                       // 房間最大數量

        /// <summary>
        /// The overlay root; hiding it hides the whole overlay.
        /// </summary>
        GameObject _root;                              // 變更頻道面板
        UILabel _labChangeLangBtn;                    // 變更語種按鈕文字
        GameObject _changeLangBtn;                     // 變更語種按鈕
        GameObject _maskBG;                            // 遮罩背景

        // 房間容器
        UIScrollView _dragPanel;
        GameObject _scroll_content;
        GameObject _scroll_content_Lang;               // 下拉語系選單
        GameObject _panel_LangList;                    // 語系選單
        /// <summary>
        /// Room buttons in room order: slot i is room i + 1.
        /// </summary>
        GameObject[] _ary_btnRoom = new GameObject[MAX_ROOM];

        // 轉換房間
        int _roomID = -1;
        /// <summary>
        /// _curRoomID is the room currently in use, from the last channel reply, and _roomID is the
        /// room being selected in the overlay.
        /// </summary>
        int _curRoomID = -1;

        // 轉換語言
        GameObject[] _ary_btnLang = new GameObject[LANG_NAME.Count];
        /// <summary>
        /// _curLanguage is the language of the current room, and _language is the language being
        /// browsed. chkIsInRoom compares both pairs.
        /// </summary>
        int _curLanguage = -1;
        int _language = -1;

        // 取得Root物件(外部開啟使用)
        public GameObject Root
        {
            get { return _root; }
        }

        // 取得變更語種按鈕
        public GameObject ChangeLangBtn
        {
            get { return _changeLangBtn; }
        }

        // 取得變更房間按鈕
        public GameObject[] AryBtnRoom
        {
            get { return _ary_btnRoom; }
        }

        // 取得變更語言按鈕
        public GameObject[] AryBtnLang
        {
            get { return _ary_btnLang; }
        }

        // 取得目前語系(用於取得目前所選語系人數)
        public int getSelLanguage
        {
            get { return _language; }
        }

        // 取得語名語名
        public string getLanguageName(int lang)
        {
            // LANG_NAME keys run 0 through 13 without gaps, so this range check prevents a
            // missing-key lookup. Example: -1 or 14 gives an empty string.
            if (lang < 0 || lang >= LANG_NAME.Count)
                return string.Empty;

            return LANG_NAME[lang];
        }

        public ChatChannel(GameObject root)
        {
            // All child paths below must exist in the overlay object.
            _root            = root;
            _maskBG          = _root.transform.Find("panel_mask/mask_background").gameObject;

            _changeLangBtn   = _root.transform.Find("panel_mask/button_changeLang").gameObject;
            _labChangeLangBtn = _root.transform.Find("panel_mask/button_changeLang/Label").transform.GetComponent<UILabel>();

            _dragPanel       = _root.transform.Find("scroll_content").GetComponent<UIScrollView>();
            _scroll_content    = _root.transform.Find("scroll_content").gameObject;
            _scroll_content_Lang = _root.transform.Find("List_language/scroll_language").gameObject;
            _panel_LangList = _root.transform.Find("List_language").gameObject;

            // Buttons are created first; the overlay then starts hidden with its room list
            // scrolled to the start.
            createLangBtn();
            createRoomBtn();
            resetRoomScrollContent();
            onHideChannel();
            
        }

        // 建立語系按鈕
        void createLangBtn()
        {
            string stringRoute = "_prefab/ngui/chatRoom/button_Lang_kind";
            GameObject loadObj = ResourcesBundleLoader.Load(stringRoute) as GameObject;
            if (loadObj != null)
            {
                // The loop index is used as the language key, so button i is language i;
                // V_OnNguiWndEvent sends that index as the language id.
                for (int i = 0; i < LANG_NAME.Count; i++)
                {
                    GameObject obj = GameObject.Instantiate(loadObj) as GameObject;
                    obj.transform.parent = _scroll_content_Lang.transform.Find("content").transform;
                    obj.transform.localScale = Vector3.one;
                    // Buttons sit 80 apart downward from 107. Example: i = 2 is at 107 - 160 =
                    // -53.
                    float posY = (107 - (i * 80));
                    obj.transform.localPosition = new Vector3(0, posY, 0);
                    obj.transform.Find("Label").GetComponent<UILabel>().text = LANG_NAME[i];
                    _ary_btnLang[i] = obj;
                }
            }
        }

        // 建立房間按鈕
        void createRoomBtn()
        {
            // 選擇房間容器
            string stringRoute = "_prefab/ngui/chatRoom/button_kind";

            GameObject loadObj = ResourcesBundleLoader.Load(stringRoute) as GameObject;
            if (loadObj != null)
            {
                // All 50 buttons are created hidden; showRoomBtn shows only the open ones.
                for (int i = 0; i < MAX_ROOM; ++i)
                {
                    GameObject obj = GameObject.Instantiate(loadObj) as GameObject;
                    obj.transform.parent = _scroll_content.transform.Find("content").transform;
                    obj.transform.localScale = Vector3.one;

                    // Two columns at x = ±268 and rows 105 apart. Example: i = 0 is at (-268,
                    // -53), i = 1 at (268, -53), and i = 2 at (-268, -158).
                    float posX = (i % 2 == 0) ? -268 : 268;
                    float posY = (-53 - (i / 2) * 105);

                    // The label uses the same zero-padded 1-based number as the room label, for
                    // example "07" for i = 6.
                    int cnt = i + 1;
                    string fullNumStr = string.Empty;
                    if (cnt < 10)
                    {
                        fullNumStr = "0" + cnt.ToString();
                    }
                    else
                    {
                        fullNumStr = string.Empty + cnt.ToString();
                    }

                    obj.transform.localPosition = new Vector3(posX, posY, 0);
                    obj.transform.Find("Label").GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("4110"), fullNumStr);
                    obj.SetActive(false);

                    _ary_btnRoom[i] = obj;
                }
            }
        }
        
        // 「變更語言」 - 用於List_language顯示與關閉
        public void showLangList()
        {
            // Toggles the language list, and the mask follows it.
            _panel_LangList.SetActive(!_panel_LangList.activeSelf);
            if (_panel_LangList.activeInHierarchy == true)
            {
                _maskBG.SetActive(true);
            }
            else
            {
                _maskBG.SetActive(false);
            }

            // The list scroll is reset on every toggle.
            UIScrollView dragPanel = _panel_LangList.transform.Find("scroll_language").GetComponent<UIScrollView>();    // 選完一次後要復位(NGUI Bug)
            dragPanel.ResetPosition();
        }

        /// <summary>
        /// Hides the overlay, its mask and the language list together.
        /// </summary>
        public void onHideChannel()
        {
            _root.SetActive(false);
            _maskBG.SetActive(false);
            _panel_LangList.SetActive(false);
        }

        // 初次進入聊天會依據上次選擇語系與房間，自動開啟
        public void onChannel(int langID, int roomID, int roomNum, byte[] roomState)
        {
            // Called for an OpenChannel reply. The current and selected language and room are both
            // set from it, and the room buttons are redrawn before the choice is highlighted.
            _root.SetActive(true);
            _panel_LangList.SetActive(false);

            _curLanguage = langID;
            _language    = langID;
            _curRoomID     = roomID;
            _roomID        = roomID;
            // showRoomBtn clears old red lights and selections first, so the highlights below are
            // not overwritten.
            showRoomBtn(roomNum, roomState);

            choosedLanguage(_curLanguage);
            choosedRoom(_curRoomID);
            _dragPanel.ResetPosition();                     // 初始化畫面(位置)
        }

        // 進入聊天時會預設跳到選擇的語系
        public void choosedLanguage(int langID)
        {
            // langID must be a key of LANG_NAME (0 to 13); any other id makes the dictionary
            // lookup throw.
            _panel_LangList.SetActive(false);
            _language = langID;
            string langString = LANG_NAME[_language];
            _labChangeLangBtn.text = langString;

            if (GameConfig.DEBUG)
                Debug.LogWarning(langString);

            // Only one language button stays highlighted.
            resetLangButton();
            onButtonPressed(_ary_btnLang[_language]);
            // Returning to the language of the current room highlights the current room again;
            // another language keeps the room selection as showRoomBtn left it.
            if (_curLanguage == _language)
            {
                // 回復上次選擇房間
                choosedRoom(_curRoomID);
            }
        }

        // 選擇房間後會到指定房間，進入聊天室時預設選擇現在位置的房間
        public void choosedRoom(int roomID)
        {
            // Rooms are 1-based. Example: room 1 maps to button 0, and 0 or any negative id also
            // maps to button 0. An id above MAX_ROOM has no button.
            _roomID = roomID;
            int num = _roomID - 1;
            
            if (num <= 0)
                num = 0;

            resetRoomButton();

            // The chosen room is highlighted and its collider disabled, so it cannot be pressed
            // again until resetRoomButton.
            onButtonPressed(_ary_btnRoom[num], true);
            if (GameConfig.DEBUG)
                Debug.LogWarning("點選房間 NO." + roomID);
        }

        // 啟動網路連接更換房間(啟動伺服器判斷)
        public void onChangeRoom()
        {
            // Sends the browsed language and the selected room only when connected. The current
            // language and room are not changed here.
            if (cs_net_sender.getInstance.isNetConnected())
            {
                cs_net_sender.getInstance.sendChangeChannel(_language, _roomID);
            }
        }

        // 檢查是否為相同房間
        public bool chkIsInRoom(int roomID)
        {
            // Counts as the same room only when both the language and the room match the current
            // ones.
            if (_language == _curLanguage && roomID == _curRoomID)
            {
                if (GameConfig.DEBUG)
                    Debug.LogWarning("不用更換房間");

                return true;
            }

            return false;
        }

        /// <summary>
        /// roomState must hold at least one byte per open room.
        /// </summary>
        public void showRoomBtn(int roomNum, byte[] allState)
        {
            // 確認開放房間是否超過按鈕數量
            if (roomNum > _ary_btnRoom.Length)
            {
                // More open rooms than buttons are capped at MAX_ROOM.
                roomNum = _ary_btnRoom.Length;
            }

            // Clearing red lights happens only here, when fresh state has arrived.
            resetRoomScrollContent();
            resetRoomButton(true);
            _maskBG.SetActive(false);

            // 容器大小依據房間數量控制(兩格一列)
            UIWidget content = _dragPanel.transform.Find("content").gameObject.GetComponent<UIWidget>();
            // Height covers rows of two buttons at 99 each. Example: 5 rooms gives (6 / 2) × 99 =
            // 297.
            content.height = ((((roomNum + 1)/2) * 99));

            for (int i = 0; i < MAX_ROOM; i++)
            {
                if (i < roomNum)
                {
                    _ary_btnRoom[i].SetActive(true);

                    byte stateKind = allState[i];
                    // A state of 70 lights the red marker that the click handler treats as a full
                    // room. A state of 84 leaves the button plain, 0 hides it, and any other value
                    // also leaves it plain.
                    if (stateKind == 70)
                    {
                        _ary_btnRoom[i].transform.Find("Sprite_redLight").gameObject.SetActive(true);
                    }
                    else if (stateKind == 84)
                    {
                    }
                    else if (stateKind == 0)
                    {
                        _ary_btnRoom[i].SetActive(false);
                    }

                }
                else
                {
                    // Buttons past the open count are hidden.
                    _ary_btnRoom[i].SetActive(false);
                }
            }
        }


        private void onButtonPressed(GameObject btn, bool isRoomBtn = false)
        {
            // Shows the button's background as the highlight. Room buttons also flip that
            // background, take a light-blue tint and lose their collider.
            btn.transform.Find("background").gameObject.SetActive(true);

            if (isRoomBtn)
            {
                // 目前所選按鈕的房間號碼顯示方向不同(翻頭)
                btn.transform.Find("background").gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);

                btn.transform.GetComponent<UIButtonColor>().defaultColor = new Color32(91, 226, 253, 255);
                btn.transform.GetComponent<BoxCollider>().enabled = false;
            }
        }

        private void resetLangButton()
        {
            // Only the highlight backgrounds are cleared here.
            for (int i = 0; i < LANG_NAME.Count; ++i)
            {
                GameObject curBtn = _ary_btnLang[i];
                curBtn.transform.Find("background").gameObject.SetActive(false);
            }
        }

        // resetState 目的是開始轉換時，才會將選擇房間的紅燈熄滅(避免圖層上被影響不到)
        private void resetRoomButton(bool resetState = false)
        {
            for (int i = 0; i < MAX_ROOM; ++i)
            {
                GameObject curBtn = _ary_btnRoom[i];

                // Undoes the flip, the tint and the disabled collider set by onButtonPressed; red
                // lights are cleared only when resetState is true.
                curBtn.transform.Find("background").gameObject.transform.localEulerAngles = Vector3.zero;
                curBtn.transform.GetComponent<UIButtonColor>().defaultColor = Color.white;
                curBtn.transform.GetComponent<BoxCollider>().enabled = true;

                if(resetState)
                {
                    curBtn.transform.Find("Sprite_redLight").gameObject.SetActive(false);
                }
            }
        }

        // ResetPosition()：移到有顯示部分
        // UpdatePosition()：隱藏超過顯示的
        private void resetRoomScrollContent()
        {
            // ResetPosition moves the list back to its shown part, then UpdatePosition hides what
            // lies beyond it.
            _dragPanel.ResetPosition();
            _dragPanel.UpdatePosition();
        }
    } // public class ChatChannel

} // public class cs_ngui_chat : cs_ngui_base
