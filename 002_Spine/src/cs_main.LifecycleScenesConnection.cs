/*
 * Runs the main controller's Remote Config fetch loop, app lifecycle callbacks, scene and table
 * switching, and server connection handling. StartFetchDaemon waits until Firebase is initialized,
 * then runs FetchDataAsync about once an hour; FetchComplete clears isRemoteConfigFetching to let
 * the loop continue. Entering the lobby goes through HandlePlayerComeInGame, which runs its steps
 * once per player-data instance. Game and slot switches either join a table directly from the
 * lobby or store a pending change through OpenInGameToInGame after leaving the current game.
 * Connection close and error callbacks share _stateShowNetCloseMsgBox, _isNetError and the
 * reconnect data to decide which dialogs to show, whether to retry, and when to rebuild the net
 * agent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using TcpNet;
using UnityEngine;
using UnityEngine.Networking;
using Firebase;
using Firebase.Analytics;
using Firebase.Extensions;
using Firebase.RemoteConfig;

public partial class cs_main : cs_proc_base
{
    /// <summary>
    /// Coroutine that never ends. It checks once a second until firebaseInitialized is true. It
    /// then starts a fetch and waits for FetchComplete to reset isRemoteConfigFetching before
    /// sleeping an hour. The loop only moves on after that reset, so each fetch must reach
    /// FetchComplete before the next one starts.
    /// </summary>
    private IEnumerator StartFetchDaemon()
    {
        // Both waits are created once and reused on every pass, so the loop does not allocate a
        // new yield instruction each time.
        WaitForSeconds wait_1s = new WaitForSeconds(1);
        WaitForSeconds wait_1h = new WaitForSeconds(3600);

        while (true)
        {
            if (firebaseInitialized == false)
            {
                yield return wait_1s;
                continue;
            }

            if (isRemoteConfigFetching == false)
            {
                // The flag is set before the call so the wait loop below starts blocked;
                // FetchComplete is the only place in this file that clears it.
                isRemoteConfigFetching = true;
                FetchDataAsync();

                while (isRemoteConfigFetching == true)
                {
                    yield return wait_1s;
                }
            }
            yield return wait_1h;
        }
    }

    /// <summary>
    /// Sets Remote Config developer mode from GameConfig.IsFC() and registers in-app defaults.
    /// Every segment flag defaults to false, so GetValue on "will_churn" or "will_spend" reads
    /// false until a fetched config has been activated.
    /// </summary>
    void InitializeFirebaseRC()
    {
        FirebaseRemoteConfig.Settings = new ConfigSettings()
        {
            IsDeveloperMode = GameConfig.IsFC()
        };

        Dictionary<string, object> defaults = new Dictionary<string, object>();
        defaults.Add("will_churn", false);
        defaults.Add("will_spend", false);
        defaults.Add("churn_top_tier", false);
        defaults.Add("churn_mid_tier", false);
        defaults.Add("churn_bottom_tier", false);
        defaults.Add("spend_top_tier", false);
        defaults.Add("spend_mid_tier", false);
        defaults.Add("spend_bottom_tier", false);
        defaults.Add("test_long", long.MaxValue);
        defaults.Add("test_string", "default");
        defaults.Add("test_bool", false);

        FirebaseRemoteConfig.SetDefaults(defaults);

        if (GameConfig.DEBUG || GameConfig.IsFC())
            UnityEngine.Debug.Log("RemoteConfig configured and ready!");
    }

    /// <summary>
    /// Starts the fetch and attaches FetchComplete as a continuation on Unity's main thread, so the
    /// handler can use PlayerPrefs and Unity logging. The returned task is the continuation;
    /// StartFetchDaemon ignores it and watches isRemoteConfigFetching instead.
    /// </summary>
    public Task FetchDataAsync()
    {
        if (GameConfig.DEBUG || GameConfig.IsFC())
            UnityEngine.Debug.Log("Fetching data...");

        System.Threading.Tasks.Task fetchTask = FirebaseRemoteConfig.FetchAsync();
        return fetchTask.ContinueWithOnMainThread(FetchComplete);
    }

    void FetchComplete(Task fetchTask)
    {
        // Logs "remote_config_check" at most once per local calendar day. Because the stored date
        // defaults to today, the first ever run only records the date after a later day has been
        // stored, and no event fires on that first day. On the next day the strings differ, the
        // event fires, and today's date is saved.
        if (PlayerPrefs.GetString("Firebase_rc_fetch_day", System.DateTime.Now.ToShortDateString()) != System.DateTime.Now.ToShortDateString())
        {
            PlayerPrefs.SetString("Firebase_rc_fetch_day", System.DateTime.Now.ToShortDateString());
            FirebaseAnalytics.LogEvent("remote_config_check");
        }

        // These branches only log the task outcome. The real handling below relies on
        // Info.LastFetchStatus, not on the task state.
        if (fetchTask.IsCanceled)
        {
            if (GameConfig.DEBUG || GameConfig.IsFC())
                UnityEngine.Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            if (GameConfig.DEBUG || GameConfig.IsFC())
                UnityEngine.Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            if (GameConfig.DEBUG || GameConfig.IsFC())
                UnityEngine.Debug.Log("Fetch completed successfully!");
        }

        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case Firebase.RemoteConfig.LastFetchStatus.Success:

                // Fetched values only take effect after activation. The segment flags below are
                // read right after this call, so they reflect the new fetch.
                FirebaseRemoteConfig.ActivateFetched();

                if (GameConfig.DEBUG || GameConfig.IsFC())
                    UnityEngine.Debug.Log(String.Format("Remote data loaded and ready (last fetch time {0} ).", info.FetchTime.ToLocalTime()));

                // Each true segment flag is forwarded as an analytics event of the same name. This
                // happens on every successful fetch, so at most once an hour while the daemon
                // runs.
                if (FirebaseRemoteConfig.GetValue("will_churn").BooleanValue)
                {
                    if (GameConfig.DEBUG || GameConfig.IsFC())
                        UnityEngine.Debug.LogWarning("will_churn");

                    FirebaseAnalytics.LogEvent("will_churn");
                }
                if (FirebaseRemoteConfig.GetValue("will_spend").BooleanValue)
                {
                    if (GameConfig.DEBUG || GameConfig.IsFC())
                        UnityEngine.Debug.LogWarning("will_spend");

                    FirebaseAnalytics.LogEvent("will_spend");
                }
                break;
            case Firebase.RemoteConfig.LastFetchStatus.Failure:
                // Only Error and Throttled failure reasons log events; any other reason falls
                // through without one.
                switch (info.LastFetchFailureReason)
                {
                    case Firebase.RemoteConfig.FetchFailureReason.Error:
                        if (GameConfig.DEBUG || GameConfig.IsFC())
                            UnityEngine.Debug.Log("Fetch failed for unknown reason");

                        FirebaseAnalytics.LogEvent("remote_config_error");
                        break;
                    case Firebase.RemoteConfig.FetchFailureReason.Throttled:
                        if (GameConfig.DEBUG || GameConfig.IsFC())
                            UnityEngine.Debug.Log("Fetch throttled until " + info.ThrottledEndTime);

                        FirebaseAnalytics.LogEvent("remote_config_throttled");
                        break;
                }
                break;
            case Firebase.RemoteConfig.LastFetchStatus.Pending:
                if (GameConfig.DEBUG || GameConfig.IsFC())
                    UnityEngine.Debug.Log("Latest Fetch call still pending.");

                FirebaseAnalytics.LogEvent("remote_config_pending");
                break;
        }
        // Reached on every path, including cancel and fault. This lets StartFetchDaemon leave its
        // one-second wait loop.
        isRemoteConfigFetching = false;
    }

    /// <summary>
    /// Starts the address check only when no reporter exists, no check request has been assigned,
    /// and _queryIPCount is not -1. CheckWhetherTheOpenLog sets it to -1 after three mismatches,
    /// which stops all further checks.
    /// </summary>
    public void TryOpenLog()
    {
        if (_logReporter == null && _IPData == null && _queryIPCount > -1)
        {
            StartCoroutine(CheckWhetherTheOpenLog());
        }
    }

    /// <summary>
    /// Turns the in-game log reporter's component on or off. Does nothing until CreateReporter has
    /// created one.
    /// </summary>
    public void SwitchLogGuesture(bool active)
    {
        if (_logReporter != null)
        {
            _logReporter.enabled = active;
        }
    }

    /// <summary>
    /// Asks a public address service for this device's external IP and compares it with two fixed
    /// addresses. On a match it creates the log reporter and shows a notice; otherwise it counts
    /// the miss. A network error exits without counting.
    /// </summary>
    private IEnumerator CheckWhetherTheOpenLog()
    {
        using (_IPData = UnityWebRequest.Get("http://checkip.dyndns.org"))
        {
            yield return _IPData.Send();
            if (_IPData.isError)
            {
                //網路錯誤
                yield break;
            }

            string myExtIP = _IPData.downloadHandler.text;
            myExtIP = myExtIP.Substring(myExtIP.IndexOf(":") + 1);
            myExtIP = myExtIP.Substring(0, myExtIP.IndexOf("<"));
            myExtIP = myExtIP.TrimStart(new char[0]).TrimEnd(new char[0]);
            if (myExtIP.Equals("203.0.113.10") ||//公司IP
                myExtIP.Equals("203.0.113.20"))//台北辦公室IP
            {
                CreateReporter();
                {
                    ArrayList msg_data = new ArrayList();
                    msg_data.Add(2);
                    msg_data.Add("inGameLog 功能開啟");
                    _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_只有確認, msg_data);
                }
            }
            else
            {
                // Each mismatch adds one. On the third mismatch (count 0 becomes 3) the counter is
                // set to -1, which makes TryOpenLog refuse to run again, and a location error
                // notice is shown.
                _queryIPCount++;
                if (_queryIPCount > 2)
                {
                    _queryIPCount = -1;
                    ArrayList msg_data = new ArrayList();
                    msg_data.Add(2);
                    msg_data.Add("位置錯誤!!");
                    _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_只有確認, msg_data);
                }
            }
        }
    }

    /// <summary>
    /// Runs on pause and on resume. The web view is hidden while paused and shown again on resume.
    /// On resume the custom URL handler is reinitialized and the URL bonus check runs after 3 s; on
    /// pause the click counts are saved.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        GMethod.IsGamePasueCallback = true;
        getCsWS.ShowWebView(!pauseStatus);
        if (pauseStatus == false)
        {
            _appCustomUrl.initialize();
            StartCoroutine(delayCheckUrlBonus(3f));
        }
        else
        {
            _cs_player_self_data.SaveClickCountForStatusIsNew();
        }
    }

    /// <summary>
    /// Disconnects the net agent and cancels the repeating "dailyRankCoolDown" invoke before the
    /// app exits.
    /// </summary>
    void OnApplicationQuit()
    {
        cs_net_agent.getInstance.disconnect(false);
        CancelInvoke("dailyRankCoolDown");
    }

    void OnApplicationFocus(bool focusStatus)
    {

    }

    /// <summary>
    /// Maps a game ID to the controller that runs it. Several IDs share one controller: five slot
    /// IDs use _cs_game_control, and three IDs use the nine-square controller. Unknown IDs return
    /// null, so callers must check for null.
    /// </summary>
    private GameControlBase GetGameControl(int gameID)
    {
        switch (gameID)
        {
            case DefGameID.SLOT_LIANGSHAN: //梁山傳奇
            case DefGameID.SLOT_SANGOKU: //三國無雙
            case DefGameID.SLOT_WIZARD: //魔法世界
            case DefGameID.SLOT_MYSTERY: //黑暗箱子
            case DefGameID.SLOT_FRUITY: //水果派對
                return _cs_game_control;
            case DefGameID.SLOT_MARIO:
                return _cs_mario_control;
            case DefGameID.SLOT_ANIMAL:
            case DefGameID.SHERLOCK: // the second nine-square game (machine types 15 and 16)
            case DefGameID.LOTTERY:
                return _cs_nineSquare_control;
            case DefGameID.BLACK_JACK:
                return _cs_bj_control;
            case DefGameID.ROULETTE:
                return _cs_roulette_control;
            case DefGameID.F5_POKER:
                return _cs_5Poker_control;
            case DefGameID.SLOT_PACHISLOT:
                return _cs_pachislot_control;
            case DefGameID.SLOT_CLASSIC:
                return _cs_classic_control;
            case DefGameID.HORSERACING:
                return _cs_horseracing_control;
            case DefGameID.SLOT_HORSE:
                return _cs_monopoly_control;
            case DefGameID.MJ_BINGO:
                return _cs_mjbingo_control;
            case DefGameID.FISHHUNTER:
                return _cs_fishhunter_control;
            case DefGameID.FISHHUNTER2:
                return _fishhunter2Services;
            case DefGameID.SLOT_CANDYPLANET:
                return _cs_candyplanet_control;
            default:
                return null;
        }
    }

    /// <summary>
    /// Resets client-side game state for a new login. When newPSD is true the player data is
    /// replaced; otherwise the existing object is kept and only its click counts are saved. Every
    /// registered game controller and the other subsystems are then reinitialized, and the current
    /// house is set back to the lobby.
    /// </summary>
    public void initGameData(bool newPSD)
    {
        if (newPSD)
            _cs_player_self_data = new cs_player_self_data();
        else
            _cs_player_self_data.SaveClickCountForStatusIsNew();

        _cs_InAppPurchase_manager.initIAP();

        _cs_game_social.init();
        _gift_system.init();

        foreach (var game_ctrl in _gameControls.Values)
        {
            game_ctrl.Initialize();
        }

        // The xiangqimj controller is initialized on its own because it is not handled by the
        // _gameControls loop above.
        _cs_xiangqimj_control.Init();

        _cs_rank_manager.init();

        cs_xml_data.getInstance.initXMLData();
        _cs_coinbank_manager.init();
        _cs_lottery_data = new cs_lottery_data();
        _cs_chat_manager.init();
        _day_reward_data = null;
        _cs_tournament_data.init();
        _login_receive_checker.clearStateForLogin();
        // Re-enables the connection-lost dialog that onShowLoginFailMessageBox may have
        // suppressed.
        _stateShowNetCloseMsgBox = true;
        _new_char = false;
        if (_cs_g_assetbundle_manager != null)
            _cs_g_assetbundle_manager.resetDownloadFlag();

        NowHouse = DefGameHouse.Lobby;

        _cs_club_control.init();
        _cs_dailyRank_control.init();
        _cs_unionsbattle_control.init(newPSD);

        ActivityData.initActivityStateDictionary();
        _LoginBonusMgr.Init();

        DatasManager.Clear();
        HintManager.Clear();
    }

    /// <summary>
    /// Packs download progress as [index, progress, finish] and sends it to lobby table observers
    /// under event id 1000. Receivers read the list in that order.
    /// </summary>
    public void downloadWebResult(int index, int progress, bool finish)
    {
        ArrayList info = new ArrayList();
        info.Add(index);
        info.Add(progress);
        info.Add(finish);

        LobbyTableSubject.Instance.SubjectNotify(1000, info);
    }

    /// <summary>
    /// Restarts the one-second bonus timer and stores the remaining seconds; onDecSec calls this
    /// again on every tick. Trace with sec = 2: each tick drops it to 1, then 0. The call with 0
    /// runs onDecSec directly, which takes the else branch and stops the timer. A starting value of
    /// 0 or less stops it at once.
    /// </summary>
    public void setRemainSec(int sec)
    {
        _collect_bonus_timer.Stop();
        _collect_bonus_timer.Interval = 1000;
        _collect_bonus_timer.Start();

        _collect_bonus_remain_sec = sec;
        if (_collect_bonus_remain_sec <= 0)
        {
            onDecSec(null, null);
        }
    }

    /// <summary>
    /// Matches the System.Timers Elapsed signature; it is also called directly with nulls. The
    /// remaining count never goes below zero.
    /// </summary>
    public void onDecSec(System.Object source, ElapsedEventArgs e)
    {
        if (_collect_bonus_remain_sec > 0)
        {
            _collect_bonus_remain_sec--;
            setRemainSec(_collect_bonus_remain_sec);
        }
        else
        {
            _collect_bonus_timer.Stop();
        }
    }

    /// <summary>
    /// Same countdown pattern as setRemainSec, but uses the lucky-star timer and its own counter,
    /// so the two countdowns run independently.
    /// </summary>
    public void setRemainSec_luckystar(int sec)
    {
        _luckystar_timer.Stop();
        _luckystar_timer.Interval = 1000;
        _luckystar_timer.Start();

        _luckystar_timer_remain_sec = sec;
        if (_luckystar_timer_remain_sec <= 0)
        {
            onDecSec_luckystar(null, null);
        }
    }

    public void onDecSec_luckystar(System.Object source, ElapsedEventArgs e)
    {
        if (_luckystar_timer_remain_sec > 0)
        {
            _luckystar_timer_remain_sec--;
            setRemainSec_luckystar(_luckystar_timer_remain_sec);
        }
        else
        {
            _luckystar_timer.Stop();
        }
    }

    /// <summary>
    /// Runs the lobby-entry steps only once per player-data instance, guarded by
    /// isFinishEnterLobby. A fresh instance created by initGameData(true) allows them to run again.
    /// The steps report the ad source and click counts, check unfinished purchases, notify the
    /// server, and set first-binding PlayerPrefs flags. Depending on conditions they may also open
    /// the log check, start ads, load the MyCard plugin, and prompt for a nickname.
    /// </summary>
    public void HandlePlayerComeInGame()
    {
        if (GameConfig.DEBUG)
            UnityEngine.Debug.LogWarning("HandlePlayerComeInGame");

        if (_cs_player_self_data.isFinishEnterLobby == false)
        {
            // PlayerPrefs.Save is called only when at least one key below was written, so logins
            // that change nothing skip the disk write.
            bool saveCounter = false;
            _cs_player_self_data.isFinishEnterLobby = true;

            RunADSourceToServer();
            _cs_player_self_data.RunClickCountForStatusIsNew(isNewChar);
            _cs_InAppPurchase_manager.checkUnfinishedPurchase();
            cs_net_sender.getInstance.sendFinishEnterLobby();
            _appCustomUrl.initialize();
            StartCoroutine(delayCheckUrlBonus(0f));
            cs_net_sender.getInstance.sendVipActivity();
            //首次登入Facebook
            if (_cs_player_self_data.IsFacebookBound() && PlayerPrefs.GetInt("FirstFacebookPlayer", -1) != 0)
            {
                PlayerPrefs.SetInt("FirstFacebookPlayer", 0);
                saveCounter = true;
            }
            //首次手机认证
            if (_cs_player_self_data.IsSMSBound() && PlayerPrefs.GetInt("FirstSMSPlayer", -1) != 0)
            {
                PlayerPrefs.SetInt("FirstSMSPlayer", 0);
                saveCounter = true;
            }
            if (_cs_player_self_data.IsWeChatBound() && PlayerPrefs.GetInt("FirstSIWAPlayer", -1) != 0)
            {
                PlayerPrefs.SetInt("FirstSIWAPlayer", 0);
                saveCounter = true;
            }
            //首次登入WeChat
            if (_cs_player_self_data.IsWeChatBound() && PlayerPrefs.GetInt("FirstWeChatPlayer", -1) != 0)
            {
                PlayerPrefs.SetInt("FirstWeChatPlayer", 0);
                saveCounter = true;
            }
            if (_cs_player_self_data.IsWeChatBound() && PlayerPrefs.GetInt("FirstQQPlayer", -1) != 0)
            {
                PlayerPrefs.SetInt("FirstQQPlayer", 0);
                saveCounter = true;
            }
            _cs_player_self_data.vip_level_old = _cs_player_self_data.vip_level;
            // A missing key (-1) or a stored 1 both lead to writing 1, so only a stored 0 is left
            // unchanged.
            if (PlayerPrefs.GetInt("PushReceive", -1) != 0)
            {
                PlayerPrefs.SetInt("PushReceive", 1);
                saveCounter = true;
            }
            if (saveCounter)
            {
                PlayerPrefs.Save();
            }
            getCsPs.RegisterPushService();
            // In beta or release builds, TryOpenLog runs only for account IDs listed in
            // DefOnLogAccID.AccID. TryOpenLog's own guards stop a second check from starting if a
            // check is already in progress.
            if (GameConfig.IsBetaOrRelease())
            {
                for (int i = 0; i < DefOnLogAccID.AccID.Length; i++)
                {
                    if (DefOnLogAccID.AccID[i] == _cs_player_self_data.full_show_info.accID)
                    {
                        TryOpenLog();
                    }
                }
            }
            GMethod.EnvironmentHint();
            _cs_advertising_manager.Init();
            if (_cs_advertising_manager.IsRunAD)
            {
                bindGameObject("_prefab/AdvertisingManager", "_AdvertisingManager");
                
                _cs_advertising_manager.InitExample();
                _cs_advertising_manager.SetUserName(_cs_player_self_data.full_show_info.accID);
            }
            
            // The MyCard plugin prefab is bound only on Android and only for players below main
            // level 5.
            if (_cs_player_self_data.full_show_info.main_level < 5 && Application.platform == RuntimePlatform.Android)
            {
                _myCardInstance = bindGameObject("_prefab/FreeMyCard_SDK_Plugin", "_MyCardInstance");
            }
            cs_net_sender.getInstance.sendClientAction((uint)ENM_Client_Action.ENM_client_action_enter_lobby, 1, 0);
            cs_net_sender.getInstance.sendClientAction((uint)ENM_Client_Action.ENM_client_action_mylist_disaply_first, 1, 0);
            cs_net_sender.getInstance.sendClientAction((uint)ENM_Client_Action.ENM_client_action_mylist_checked_first, 1, 0);
            //try go in
            if (_cs_player_self_data.WebType == 3 && _pendingNickNameRequire == true)
            {
                _pendingNickNameRequire = false;
                UnityEngine.Debug.LogWarning("HandlePlayerConmeInGame 觸發改暱稱");
                OnReqNeedNickname(0, 0);
            }
        }
    }

    /// <summary>
    /// Sends the install attribution source once per account. If the conversion data is not ready
    /// yet, it sets IsReceiveResend on the callbacks object instead of sending. When OPEN_TARGET is
    /// 2 the source is always reported as "Other-organic".
    /// </summary>
    public void RunADSourceToServer()
    {
        if (CheckSendADSource())
        {
            if (_AFTCallbacks.ConversionDataIsReady())
            {
                string source = _AFTCallbacks.GetADSource();
                if (GameConfig.OPEN_TARGET == 2)
                {
                    source = "Other-organic";
                }
                cs_net_sender.getInstance.sendADSource(source);
            }
            else
            {
                _AFTCallbacks.IsReceiveResend = true;
            }
        }
    }

    /// <summary>
    /// Returns true while the per-account PlayerPrefs key ("FirstOpenApplicationIn" plus the
    /// account ID) is missing or below 1. This file only reads the key; it does not write it.
    /// </summary>
    public bool CheckSendADSource()
    {
        string db = "FirstOpenApplicationIn" + _cs_player_self_data.full_show_info.accID.ToString();
        if (PlayerPrefs.GetInt(db, 0) < 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores a pending scene change: type, target bet, and a flag. CancelInGameToChangeScene
    /// clears all three fields.
    /// </summary>
    public void OpenInGameToInGame(int type, int betID = 0)
    {
        _isIngameToIngame = true;
        _nChangeSceneType = type;
        _nChangeSceneToBetID = betID;
    }

    /// <summary>
    /// Checks access to the slot behind betID, then switches to it. Returns true when something was
    /// done, including showing the level dialog. Returns false for a zero betID or when the player
    /// is already at that bet.
    /// </summary>
    public bool CheckSceneAndChangeScene(int betID, int GameID = 0)
    {
        int searchSlotID = cs_xml_data.getInstance.getSlotID(betID);

        // A slot missing from both the normal and the VIP machine list is treated like a level
        // failure.
        if (!cs_xml_data.getInstance.XmlMachineList.Contains(searchSlotID)
            && !cs_xml_data.getInstance.XmlVipMachineList.Contains(searchSlotID))
        {
            callLvNotEnoughDialog();
            return true;
        }
        else
        {
            long levelLimit = 0;
            //auditor_slot_lv_limit
            cs_slots_event_data_lv_limit[] SlotEventDataBuf = getInstance.SlotEventDataBuf;
            // When event level limits exist they replace both the XML main-level and VIP checks. A
            // slot with no matching entry keeps levelLimit 0 and always passes.
            if (SlotEventDataBuf != null)
            {
                foreach (var SlotEventData in SlotEventDataBuf)
                {
                    if (searchSlotID == cs_xml_data.getInstance.getSlotID(SlotEventData.nBetID))
                    {
                        levelLimit = SlotEventData.dwLvLimit;
                        break;
                    }
                }
                if (cs_player_self_data.getInstance.full_show_info.main_level < levelLimit)
                {
                    callLvNotEnoughDialog();
                    return true;
                }
            }
            else if (cs_xml_data.getInstance.XmlVipMachineList.Contains(searchSlotID))
            {
                levelLimit = cs_xml_data.getInstance.getSlotData(searchSlotID).getVipLevel;
                if (cs_player_self_data.getInstance.vip_level < levelLimit)
                {
                    callLvNotEnoughDialog();
                    return true;
                }
            }
            else
            {
                levelLimit = cs_xml_data.getInstance.getSlotData(searchSlotID).getLevel;
                if (cs_player_self_data.getInstance.full_show_info.main_level < levelLimit)
                {
                    callLvNotEnoughDialog();
                    return true;
                }
            }

        }

        _nChangeSceneToBetID = betID;
        if (_nChangeSceneToBetID == 0)
        {
            Debug.LogError("Not Set _nChangeSceneToBetID And To Change Scene.");
            return false;
        }

        // From the lobby the table is joined directly. From the listed game scenes the current
        // game is left through its top bar and a type 3 change is queued. Any other scene is
        // treated as a slot scene.
        if (getPM.scene_name == "_Lobby")
        {
            GMethod.tryJoinGameArea(_nChangeSceneToBetID);
        }
        else if (getPM.scene_name == "_InGameHorseBet")
        {
            cs_horsebet_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameScratch")
        {
            cs_scratch_main.getInstance.QuickGoToLobbyScene = true;
            cs_scratch_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameBingo")
        {
            cs_bingo_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameLottery")
        {
            cs_lottery_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameMonopoly")
        {
            cs_monopoly_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameMJBingo")
        {
            cs_mjbingo_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameXiangqiMJ")
        {
            cs_xiangqimj_main.getInstance.GetNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else
        {
            // Inside a slot scene, asking for the current bet does nothing. Any other bet queues
            // the change and reports a change_slot client action.
            if (cs_player_self_data.getInstance.table_Info.getBetID() == _nChangeSceneToBetID)
            {
                Debug.Log("Already in the scene.");
                return false;
            }
            OpenInGameToInGame(3, betID);
            cs_net_sender.getInstance.sendClientAction((uint)ENM_Client_Action.ENM_client_action_change_slot, 3, 0);
        }
        return true;
    }

    /// <summary>
    /// Uses the same scene dispatch as CheckSceneAndChangeScene but skips the access checks and has
    /// no lobby branch. Calling it from the lobby therefore goes to the slot-scene branch.
    /// </summary>
    public void GameToSlotGame(int betID)
    {
        _nChangeSceneToBetID = betID;
        if (_nChangeSceneToBetID == 0)
        {
            Debug.LogError("Not Set _nChangeSceneToBetID And To Change Scene.");
        }
        else if (getPM.scene_name == "_InGameHorseBet")
        {
            cs_horsebet_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameScratch")
        {
            cs_scratch_main.getInstance.QuickGoToLobbyScene = true;
            cs_scratch_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameBingo")
        {
            cs_bingo_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameLottery")
        {
            cs_lottery_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameMonopoly")
        {
            cs_monopoly_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameMJBingo")
        {
            cs_mjbingo_main.getInstance.getNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else if (getPM.scene_name == "_InGameXiangqiMJ")
        {
            cs_xiangqimj_main.getInstance.GetNguiTopBar.leaveGame();
            OpenInGameToInGame(3, betID);
        }
        else
        {
            if (cs_player_self_data.getInstance.table_Info.getBetID() == _nChangeSceneToBetID)
            {
                Debug.Log("Already in the scene.");
                return;
            }
            OpenInGameToInGame(3, betID);
            cs_net_sender.getInstance.sendClientAction((uint)ENM_Client_Action.ENM_client_action_change_slot, 3, 0);
        }
    }

    /// <summary>
    /// Shows XML string 41 in a dialog with only an OK button. This is the shared rejection path
    /// for access checks.
    /// </summary>
    private void callLvNotEnoughDialog()
    {
        string strContentText = cs_xml_data.getInstance.getStr(41);

        cs_main.getInstance.getCsMM.addMessage((int)cs_message_manager.通知訊息_只有確認,
            new ArrayList { (int)MessageBoxButtonMode.MBBList.MBB_OK,
                                    strContentText
            });
    }

    public void CancelInGameToChangeScene()
    {
        _isIngameToIngame = false;
        _nChangeSceneType = 0;
        _nChangeSceneToBetID = 0;
    }

    /// <summary>
    /// Builds a packed area value and asks the server to join. Bits 16 and up hold the game ID,
    /// bits 12–15 the arena, bits 8–11 the room tag, and bits 0–7 the bet. Example: game 5, arena
    /// 1, tag 2, bet 7 gives 0x51207. A bet above 255 or a tag above 15 would spill into the next
    /// field.
    /// </summary>
    public void tryJoinGameArea(int game_id, int bet_id, int gametable_id = 0)
    {
        if (game_id <= 0 || bet_id <= 0)
        {
            Debug.LogError(string.Format("tryJoinGameArea error，game_id：{0}，bet_id：{1}", game_id, bet_id));
            return;
        }

        int arena = (int)Arena.Normal;
        int roomTag = _cs_player_self_data.GetLocaleTempo();
        // Roulette and blackjack always use the Intermediate room tag, whatever the player's
        // locale tempo.
        if (game_id == DefGameID.ROULETTE ||
            game_id == DefGameID.BLACK_JACK)
        {
            roomTag = (int)RoomTag.Intermediate;
        }

        int new_value = (game_id << 16) | (arena << 12) | (roomTag << 8) | bet_id;
        // When not connected, the request is dropped without notice.
        if (cs_net_sender.getInstance.isNetConnected())
        {
            cs_net_sender.getInstance.sendTryJoinGameByArea(new_value, gametable_id);
        }
    }

    /// <summary>
    /// Sends a request to join a friend's game, first downloading the asset bundle that game needs.
    /// Returns early while the asset manager is busy. Every game controller is marked as joining
    /// another table before the request.
    /// </summary>
    public void sendRequestForVisitFriendsGame(uint accID, int onlineGameID, int onlineBetID)
    {
        if (getInstance.getCsAM.IsBusyWithJob())
            return;

        foreach (var game_ctrl in _gameControls.Values)
        {
            game_ctrl.IsJoinOtherTable = true;
        }

        // Runs after the download finishes, or right away for games with no bundle. The request is
        // always sent; the timestamp is only refreshed when at least 5 s have passed since it was
        // last set.
        cs_g_assetbundle_manager.DownloadCallback sendFun = delegate ()
        {
            cs_net_sender.getInstance.sendVisitFriendsGame(accID);
            if ((DateTime.UtcNow.Subtract(last_visit_request_time).TotalSeconds >= 5))
            {
                last_visit_request_time = DateTime.UtcNow;
            }
        };

        if (onlineGameID == DefGameID.SLOT_LIANGSHAN ||
            onlineGameID == DefGameID.SLOT_MARIO ||
            onlineGameID == DefGameID.SLOT_ANIMAL ||
            onlineGameID == DefGameID.SLOT_WIZARD ||
            onlineGameID == DefGameID.SLOT_CLASSIC ||
            onlineGameID == DefGameID.SLOT_MYSTERY ||
            onlineGameID == DefGameID.SLOT_FRUITY ||
            onlineGameID == DefGameID.LOTTERY ||
            onlineGameID == DefGameID.SLOT_CANDYPLANET ||
            onlineGameID == DefGameID.SLOT_SANGOKU)
        {
            // Slot-style games look up their bundle by the slot ID derived from the friend's bet.
            // Table games use the fixed bundle IDs passed below.
            int searchBetID = onlineBetID;

            int searchSlotID = cs_xml_data.getInstance.getSlotID(searchBetID);
            _cs_g_assetbundle_manager.addDownloadFromWeb(searchSlotID, sendFun);
        }
        else if (onlineGameID == DefGameID.BLACK_JACK)
        {
            _cs_g_assetbundle_manager.addDownloadFromWeb(20000, sendFun);//20000
        }
        else if (onlineGameID == DefGameID.ROULETTE)
        {
            _cs_g_assetbundle_manager.addDownloadFromWeb(10000, sendFun);//10000
        }
        else if (onlineGameID == DefGameID.F5_POKER)
        {
            _cs_g_assetbundle_manager.addDownloadFromWeb(30000, sendFun);//30000
        }
        else if (onlineGameID == DefGameID.HORSERACING)
        {
            _cs_g_assetbundle_manager.addDownloadFromWeb(80000, sendFun);//80000
        }
        else if (onlineGameID == DefGameID.SLOT_HORSE)
        {
            _cs_g_assetbundle_manager.addDownloadFromWeb(80001, sendFun);
        }
        else if (onlineGameID == DefGameID.FISHHUNTER)
        {
            _cs_g_assetbundle_manager.addDownloadFromWeb(100001, sendFun);
        }
        else
        {
            sendFun();
        }
    }

    /// <summary>
    /// Turns a login-failure ack code into a message box. Known codes map to string IDs. Any other
    /// code, including 0, shows the generic network-check string with the raw code passed as a
    /// format argument.
    /// </summary>
    private void onShowLoginFailMessageBox(int ack)
    {
        /*
            1  密碼錯誤 (不做任何事情)
            2  沒有該帳號 (當flash偵測一次Login Server已開啟後，跳回登入畫面
            3  該帳號不可用 (彈跳msg box告知，然後關閉flash重新連一次Login Server)
            4  首次登入 (由login scene請求製作角色)
            5  1e(系統錯誤)，1f(寫入效能延遲)
            6  註冊報錯 (註冊角色)
            7  登出
            9  密碼不可為9個o
            10 main server連線失敗
            11 已達人數上限
            12 此機台尚未開放
            13 點擊次數過快 
            14  帳號已被鎖
            15  帳號永久鎖
            16  密碼錯誤達2次本日Facebook登入失敗三次
            17  密碼錯誤達5次鎖帳號十分鐘
         */

        int errorMsgIndex = 0;
        switch (ack)
        {
            case 1:
                errorMsgIndex = 2003;
                break;
            case 2:
            case 5:
                errorMsgIndex = 2004;
                break;
            case 3:
                errorMsgIndex = 2005;
                break;
            case 4:
                errorMsgIndex = 2002; //請先選擇角色！
                break;
            case 14:
                errorMsgIndex = (int)StringDataDefine.能透過客服查詢帳號狀態;
                break;
            case 16:
            case 17:
                errorMsgIndex = (int)StringDataDefine.近期登入功能有異常;
                break;
        }
        // Suppresses the connection-lost dialog for the close that usually follows a failed login.
        // onSvrConnectClose checks this flag and then resets it to true.
        _stateShowNetCloseMsgBox = false;

        // The message data list holds, in order: the button mode, the string ID, a flag, and an
        // optional format-argument array.
        ArrayList messageBoxData = new ArrayList { (int)MessageBoxButtonMode.MBBList.MBB_NONE, };
        if (errorMsgIndex != 0)
        {
            messageBoxData.Add(errorMsgIndex);
            messageBoxData.Add(false);

            _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_只有確認, messageBoxData);
        }
        else
        {
            if (GameConfig.DEBUG)
                UnityEngine.Debug.Log("例外的錯誤訊息: " + ack);

            messageBoxData.Add((int)NorviraPrintStringDefine.程式_檢查網路狀態);
            messageBoxData.Add(true);

            //strs - 特別用來解決例外的錯誤訊息的捕捉
            messageBoxData.Add(new object[] { ack });

            _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_只有確認, messageBoxData);
        }
    }

    /// <summary>
    /// Reads one friend-online record from the packet. The reads must keep this exact order and
    /// width, because each read advances the packet's position. bet_max is the only 16-bit field
    /// among the byte fields.
    /// </summary>
    private cs_friend_online_info readPacket_friendOnlineData(FlashResponseBase prt)
    {
        cs_friend_online_info _friend = new cs_friend_online_info();
        _friend.acc_id = prt.readUint();
        _friend.game_table_id = prt.readUint();
        _friend.game_id = prt.readUnsignedByte();
        _friend.area_id = prt.readUnsignedByte();
        _friend.tempo = prt.readUnsignedByte();
        _friend.bet = prt.readUnsignedByte();
        _friend.bet_min = prt.readUnsignedByte();
        _friend.bet_max = prt.readUnsignedShort();
        _friend.bet_base = prt.readUnsignedByte();

        return _friend;
    }

    /// <summary>
    /// Forwards the connect event to the process manager. No other handling happens here.
    /// </summary>
    public override void onSvrConnectSuccess()
    {
        _proc_manager.onSvrConnectSuccess();
    }

    /// <summary>
    /// Handles a dropped connection. If a reconnect is needed, it shows a connection message and
    /// starts ReConnectToServer. If reconnecting is disabled, it shows a serious-error notice. Both
    /// dialogs, and the retry, only happen while _stateShowNetCloseMsgBox is true.
    /// </summary>
    public override void onSvrConnectClose(bool is_client_drive)
    {
        _proc_manager.onSvrConnectClose(is_client_drive);
        if (getReConnectData.IsNeedReConnect())
        {
            if (_stateShowNetCloseMsgBox)
            {
                ArrayList messageBoxData = new ArrayList {  (int)MessageBoxButtonMode.MBBList.MBB_NONE,
                                                            (int)StringDataDefine.网络连线中断,
                                                            false
                                                         };
                _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_連線訊息, messageBoxData);
                MainStartCoroutine("ReConnectToServer");
            }
        }
        else if (!getReConnectData.isEnableReConnect)
        {
            if (_stateShowNetCloseMsgBox)
            {
                ArrayList messageBoxData = new ArrayList {  (int)MessageBoxButtonMode.MBBList.MBB_NONE,
                                                            (int)StringDataDefine.严重的连线问题,
                                                            false
                                                         };
                _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_只有確認, messageBoxData);
            }
        }
        // Re-arms the dialog flag after every close, so suppressing it with
        // onShowLoginFailMessageBox affects only one close.
        _stateShowNetCloseMsgBox = true;
        // A close that the client did not start sends the player back to the login scene and
        // resets data. Player data is recreated only when reconnecting is disabled; otherwise it
        // is kept.
        if (is_client_drive == false)
        {
            _proc_manager.next_scene = "_Login";
            _proc_manager.runScene(string.Empty);
            _cs_player_self_data.itemCardID = 0;
            getInstance.selectCardIndex = -1;
            if (getReConnectData.isEnableReConnect)
            {
                initGameData(false);
            }
            else
            {
                initGameData(true);
            }
        }

        // After onSvrConnectError set _isNetError, the net agent object is destroyed and rebuilt
        // from its prefab. The object is given the same name so later GameObject.Find calls locate
        // it, and this controller is registered again as its callback target.
        if (_isNetError)
        {
            GameObject existNetAgent = GameObject.Find("_Net_Agnet");
            cs_net_agent tmpNet = (cs_net_agent)existNetAgent.GetComponent<cs_net_agent>();
            tmpNet.destory();

            GameObject _tmpNet = UnityEngine.Object.Instantiate(ResourcesBundleLoader.Load(string.Format("_prefab/net_agnet"))) as GameObject;
            _tmpNet.transform.localScale = new Vector3(1, 1, 1);
            _tmpNet.transform.localPosition = new Vector3(0f, 0f, 0f);
            _tmpNet.transform.name = "_Net_Agnet";
            cs_net_agent.getInstance.setCallbackProcBase(this);
            _isNetError = false;
        }
    }

    /// <summary>
    /// Exposes Unity's string-based StartCoroutine so other objects can start coroutines on this
    /// component by name.
    /// </summary>
    public void MainStartCoroutine(string methodName)
    {
        StartCoroutine(methodName);
    }

    public void MainStartCoroutine(string methodName, System.Object objects)
    {
        StartCoroutine(methodName, objects);
    }

    /// <summary>
    /// Waits about 3 s of frame time, one frame per step, while marking a reconnect in progress. It
    /// then tries again only if a reconnect is still needed. Each retry uses up one reconnect
    /// attempt and clears pending messages before reconnecting to the last server.
    /// </summary>
    private IEnumerator ReConnectToServer()
    {
        _cs_reconncet_data.isReConnecting = true;
        _cs_reconncet_data.retryReConnectSec = 3f;
        while (_cs_reconncet_data.retryReConnectSec > 0)
        {
            yield return 1;
            _cs_reconncet_data.retryReConnectSec -= Time.deltaTime;
        }
        _cs_reconncet_data.isReConnecting = false;
        //是否觸發超過兩個協程初始化錯誤 避免發生
        if (_cs_reconncet_data.IsNeedReConnect())
        {
            getReConnectData.descReConnectTimes();
            getCsMM.clearMessage();
            cs_net_sender.getInstance.connectToLastServer();
        }
    }

    /// <summary>
    /// Handles a failed connection attempt. It shows a retry message with the retry count and
    /// schedules ReConnectToServer. When retrying is disabled, the raw error is shown only in debug
    /// builds. The error flag makes the next close rebuild the net agent.
    /// </summary>
    public override void onSvrConnectError(string error_msg)
    {
        _proc_manager.onSvrConnectError(error_msg);
        if (_cs_reconncet_data.IsNeedReConnect())
        {
            ArrayList messageBoxData = new ArrayList {  (int)MessageBoxButtonMode.MBBList.MBB_NONE,
                                                        (int)StringDataDefine.正在嘗試連線到遊戲主機,
                                                        true,
                                                        new object[] { _cs_reconncet_data.retryReConnectTimes } };
            _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_連線訊息, messageBoxData);

            MainStartCoroutine("ReConnectToServer");
        }
        else if (!getReConnectData.isEnableReConnect && GameConfig.DEBUG)
        {
            ArrayList messageBoxData = new ArrayList {  (int)MessageBoxButtonMode.MBBList.MBB_OK,
                                                        error_msg
            };
            _cs_g_message_manager.addMessage((int)cs_message_manager.通知訊息_只有確認, messageBoxData);
        }
        _isNetError = true;
    }

    /// <summary>
    /// Adds nothing to the base handling; all packet dispatch is done by the base class.
    /// </summary>
    public override void onSvrNetEvent(uint recv_type, FlashResponseBase prt)
    {
        base.onSvrNetEvent(recv_type, prt);
    }

    /// <summary>
    /// Tells observers which login packets are still missing on every call, using event 1036 with
    /// the flag array as the only list item, and returns whether all have arrived.
    /// </summary>
    public bool isFinishReceiveAllLoginData()
    {
        bool[] unfinish_type;
        bool isFinish = _login_receive_checker.isFinishReceiveAll(out unfinish_type);

        var list = new System.Collections.ArrayList();
        list.Add(unfinish_type);

        CommonSubject.Instance.SubjectNotify(1036, list);

        return isFinish;
    }

    /// <summary>
    /// Gets bits 12–15 of a packed area value, the arena field that tryJoinGameArea writes. For
    /// 0x51207 it returns 1.
    /// </summary>
    static public uint splitPlayAreaIDToAreaID(uint play_area)
    {
        return ((play_area & 0xf000) >> 12);
    }

    /// <summary>
    /// Gets bits 8–11, the room-tag field. For 0x51207 it returns 2.
    /// </summary>
    static public uint splitPlayAreaIDToTempoID(uint play_area)
    {
        return ((play_area & 0x0f00) >> 8);
    }

    /// <summary>
    /// Gets the low 8 bits, the bet field. For 0x51207 it returns 7. The game ID in the upper bits
    /// is not split out here.
    /// </summary>
    static public uint splitPlayAreaIDToBetID(uint play_area)
    {
        return (play_area & 0x00ff);
    }
}
