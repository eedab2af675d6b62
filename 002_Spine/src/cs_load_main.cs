/*
 * Drives the loading screen shown between scenes. It builds a progress bar, waits for login data
 * and asks the server to seat the player in the chosen game. It then downloads configuration XML,
 * UI asset bundles and game content, and loads the target scene asynchronously. Update runs a
 * per-scene state machine (NONE, LOGIN_DATA, SITDOWN) whose last step starts the coroutine given
 * by the process manager's action_type; each such coroutine gathers failures into an error list,
 * and any error makes it disconnect instead of changing scene. FixedUpdate retries room joins
 * while a game controller is changing room, and onSvrConnectSuccess puts the loader back into
 * LOGIN_DATA after such a reconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// The single live loader component, reachable from network callbacks through the static
/// getInstance while the object exists.
/// </summary>
public class cs_load_main : cs_proc_base {
    /// <summary>
    /// Assigned in Awake and cleared in V_Destroy, so getInstance returns null before Awake and
    /// after destruction; onSvrConnectSuccess checks for that null before changing state.
    /// </summary>
    private static cs_load_main _instance = null;
    /// <summary>
    /// Folder under the patch sub-path for XML files with no language variant;
    /// getXmlPathFromLanguage puts it in front of every name except update.xml, item.xml,
    /// achievement.xml and string.xml.
    /// </summary>
    private string COMMON_PATH = "common/setting/";
    /// <summary>
    /// Starting value only: loadSceneWithXML overwrites it from GMethod before any URL is built, so
    /// the language files follow the current language setting.
    /// </summary>
    private string LANGUAGE_PATH = "us/setting/";

    /// <summary>
    /// Retry cap for network-level XML failures. The test is retryCount &gt; 4, so a file gets at
    /// most five attempts before the loop logs the failure and gives up on it.
    /// </summary>
    public const int MAX_DOWNLOAD_AGAIN = 4;
    /// <summary>
    /// Number of FixedUpdate steps to wait while a controller is changing room before
    /// tryJoinOtherRoom is called. The counter must exceed 180, so the call comes on the 181st
    /// step, about 3.6 seconds at Unity's default 0.02 s fixed timestep.
    /// </summary>
    public const int CHANGE_TIMER = 180;

    /// <summary>
    /// Counts fixed steps for the change-room retry in FixedUpdate. One counter serves every game
    /// type; it is reset to 0 after each retry and in Awake.
    /// </summary>
    public int _change_timer;

    // loading bar
    private int _cur_loading_progress; //目前loading的量
    private int _max_loading_progress; //版本偵測,當server版本號變化時,會被塞值為loadXML量
    /// <summary>
    /// Created by CreateLoading and left null if the load-page bundle download fails, so each use
    /// checks for null first.
    /// </summary>
    private cs_ngui_loading_bar _cs_ngui_loading_bar;
    //load scene: 紀錄process
    private AsyncOperation async;

    /// <summary>
    /// Update idles in NONE. After a loading coroutine starts, the state returns here so that the
    /// coroutine is started only once.
    /// </summary>
    public const int LOAD_STATE_NONE     = 0;
    /// <summary>
    /// Waiting for the full set of login data before a game is joined.
    /// </summary>
    public const int LOAD_STATE_LOGIN_DATA = 1;
    /// <summary>
    /// Join sent; waiting for the game's controller to report isSitDown, or one frame for branches
    /// that do not poll it.
    /// </summary>
    public const int LOAD_STATE_SITDOWN  = 2;
    /// <summary>
    /// Exclusive upper bound that changeState tests against; it is not a state itself.
    /// </summary>
    public const int LOAD_STATE_NUM      = 3;

    /// <summary>
    /// Current loader state, changed only through changeState.
    /// </summary>
    private int _cur_state;

    //實體化
    public static cs_load_main getInstance {
        get { return _instance; }
    }

    /// <summary>
    /// Starts the state machine in LOGIN_DATA after the base start logic and plays background track
    /// 0; Update acts on the state from the next frame on.
    /// </summary>
    protected override void V_Start()
    {
        base.V_Start();
        changeState(LOAD_STATE_LOGIN_DATA);
        cs_main.getInstance.getCsAudioM.playBGMusic(0);

    }

    /// <summary>
    /// Makes this loader the process manager's current process, starts building the loading bar,
    /// unlocks the frame rate and clears escape-key handlers. The progress counters are reset only
    /// here, so each new loader starts its bar from 0.
    /// </summary>
    void Awake() {
        cs_main.getInstance.getPM.objProcNow = this;
        // Runs alongside the state machine. If a progress call comes before the bar exists, its
        // value is still stored in _cur_loading_progress but not drawn, and equal values later do
        // not redraw it.
        CoroutineV2.Single(CreateLoading()).Start(null);

        GMethod.UnlockFPS(true);
        EscapeManager.Instance.ClearAllRegisters();
        _change_timer = 0;

        _cur_loading_progress = 0; //目前loading的量
        _max_loading_progress = 0; //版本偵測,當server版本號變化時,會被塞值為loadXML量
        // Uses the cs_load_main component on this same GameObject as the static instance.
        _instance = gameObject.GetComponent<cs_load_main>();
    }

    /// <summary>
    /// Undoes Awake: restores the frame-rate lock, destroys the loading bar if one was built and
    /// clears the static instance, so later getInstance calls return null.
    /// </summary>
    protected override void V_Destroy()
    {
        base.V_Destroy();
        GMethod.UnlockFPS(false);

        if (_cs_ngui_loading_bar != null) {
            _cs_ngui_loading_bar.destroy();
        }
        _instance = null;

        if (GameConfig.DEBUG) {
            Debug.Log("loadings was destroyed");
        }
    }

    protected override void OpenHint()
    {
    }

    /// <summary>
    /// Builds the loading bar. When the current table has a load-page bundle, a plain load page
    /// covers the screen while that bundle downloads, the bar is built from the bundle's main
    /// object, and the load page is then hidden. Otherwise a default bar is created at once.
    /// </summary>
    IEnumerator CreateLoading() {

        LoadPageBundleRequest req = GetLoadPageBundleRequest();
        if (req != null) {
            // 換場前就實體化讀取頁面(讀取背景圖 除以外, 讀取讀取中頁面後就需要即時關閉 讀取背景圖 才能顯示讀取中頁面)
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);

            // Waits for the bundle download to finish. IsSuccess decides whether a bar exists at
            // all, because the failure path builds none.
            yield return CoroutineV2.Single(cs_main.getInstance.getCsAM.LoadFromDownload(req)).Start(null);
            if (req.IsSuccess) {
                _cs_ngui_loading_bar = new cs_ngui_loading_bar((GameObject)req.GetMainObject());
                _cs_ngui_loading_bar.create(DefNguiNameID.LOADING_BAR);
            }

            // 換場前就實體化讀取頁面(讀取背景圖 除以外, 讀取讀取中頁面後就需要即時關閉 讀取背景圖 才能顯示讀取中頁面)
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        } else {
            // No load-page request, either because the game id has no table mapping or because the
            // table returned none: the bar uses its parameterless constructor.
            _cs_ngui_loading_bar = new cs_ngui_loading_bar();
            _cs_ngui_loading_bar.create(DefNguiNameID.LOADING_BAR);
        }
    }

    LoadPageBundleRequest GetLoadPageBundleRequest() {
        // Keys on the table's game id, not on the scene name, so the player's table info must be
        // set before Awake runs.
        int gameId = cs_player_self_data.getInstance.table_Info.game_id;
        GameTableData data = GetGameTableFromGameId(gameId);
        if (data != null) {
            return data.GetLoadPageRequest();
        }
        // Reached for ids that GetGameTableFromGameId does not map, for example 0 or 15, which
        // sends CreateLoading to the default bar.
        return null;
    }


    /// <summary>
    /// Per-frame state machine keyed on the target scene name. Networked games wait for login data,
    /// set the protocol game id, send a join, and wait for the controller's isSitDown before
    /// starting the action_type coroutine. Branches that fetch no controller move LOGIN_DATA to
    /// SITDOWN to NONE on consecutive frames. A missing controller makes Update return every frame,
    /// so the state waits until the controller exists.
    /// </summary>
    void Update () {
        cs_main main = cs_main.getInstance;
        // A scene name with no case here leaves the state untouched, so no loading coroutine is
        // started for it.
        switch (main.getPM.scene_name) {
            case "_Lobby":  {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        // The lobby has no sit-down step: once login data is complete, the loading
                        // coroutine starts in the same frame.
                        if (main.isFinishReceiveAllLoginData()) {
                            // Both redirect checks can fire in the same frame; each one sets the
                            // scene name to _ChangeSence and calls OpenInGameToInGame(1, 0).
                            if (main.isNewChar && DefBasicInfo.NEW_CHER_TO_GAME_SENCE) {
                                main.getPM.scene_name = "_ChangeSence";
                                main.OpenInGameToInGame(1, 0);
                            }

                            // -1 means no in-game table change is pending; any other value
                            // redirects the load to _ChangeSence.
                            if(main.inGameChgTableID != (-1))
                            {
                                main.getPM.scene_name = "_ChangeSence";
                                main.OpenInGameToInGame(1, 0);
                            }

                            // Same redirect without an OpenInGameToInGame call. The flag is
                            // cleared so the redirect is not repeated on a later load.
                            if (main.isIngameChangeSceneToIngame)
                            {
                                main.getPM.scene_name = "_ChangeSence";
                                main.isIngameChangeSceneToIngame = false;
                            }

                            // Started after the scene name may have been changed above. The
                            // loading coroutines read getPM.scene_name when they call
                            // LoadSceneAsync, so a redirect set here is the scene that gets
                            // loaded.
                            StartCoroutine(main.getPM.action_type);
                            // NONE stops this branch from starting the coroutine again; after a
                            // redirect the scene name no longer matches _Lobby anyway.
                            changeState(LOAD_STATE_NONE);
                        }
                        break;
                }
            }
            break;
            case "_InGame":
            case "_InGameMatch3":
            case "_InGameDiamondStardust":
            case "_InGamePaylineMag" : {
                cs_game_control gameCtrl = main.getCsGc;
                // Returning instead of breaking keeps the current state, so this branch is tried
                // again on every frame until the controller appears.
                if (gameCtrl == null)
                    return;
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            // Machine configuration is applied before the join is sent.
                            gameCtrl.setMachineConfig();
                            // Protocol game id by scene: Match3 10, PaylineMag 13, DiamondStardust
                            // 17, and plain _InGame 3, or 25 when the table's game id is 25.
                            // Example: a table with game id 25 in _InGame sends JOIN with id 25.
                            if (main.getPM.scene_name == "_InGameMatch3")
                                cs_net_sender_slots.getInstance.setGameID = 10;
                            else if (main.getPM.scene_name == "_InGamePaylineMag")
                                cs_net_sender_slots.getInstance.setGameID = 13;
                            else if(main.getPM.scene_name == "_InGameDiamondStardust")
                                cs_net_sender_slots.getInstance.setGameID = 17;
                            else
                            {
                                cs_net_sender_slots.getInstance.setGameID = 3;
                                if (cs_player_self_data.getInstance.table_Info.game_id == 25)
                                {
                                    cs_net_sender_slots.getInstance.setGameID = 25;
                                }
                            }
                            // The controller's isSitDown, which the SITDOWN case polls, is what
                            // lets loading continue after this join.
                            cs_net_sender_slots.getInstance.sendAction(DefProtocol.MgID_SlotsFunc.JOIN, 0, 0);
                            changeState(LOAD_STATE_SITDOWN);
                            // Update shows 10 at join and 20 at sit-down. Because
                            // showLoadingProgress never lowers the bar, a coroutine whose first
                            // stage starts at 10 leaves 20 on screen until its own progress passes
                            // 20.
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        // The loader stays in SITDOWN, calling nothing else, until this flag turns
                        // true.
                        if (gameCtrl.isSitDown) {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameMario": {
                cs_mario_control nCtrl = main.getCsMc;
                if (nCtrl == null)
                    return;
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            // The Mario-type game asks for initial info through its own sender
                            // instead of sending a slots JOIN; the sit-down flag is read from the
                            // Mario controller.
                            cs_net_sender_mario.getInstance.SendReqInitInfo();
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:

                        if (nCtrl.isSitDown) {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameRoulette":  {
                cs_roulette_control nCtrl = main.getCsRc;
                if (nCtrl == null)
                    return;
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            // Roulette joins through its own sender with REQ_JOIN_GAME.
                            cs_net_sender_roulette.getInstance.SendAction(DefProtocol.MgID_RT_Action.REQ_JOIN_GAME, 0, 0);
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (nCtrl.isSitDown) {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;

            case "_InGameSuperEight":
            case "_InGameNineSquare": {
                cs_nineSquare_control ns = main.getCsNSc;
                if (ns == null)
                    return;
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            ns.setMachineConfig();
                            // Nine Square and Super Eight share this branch. The game id is 8 by
                            // default and becomes 19 for slot ids 85, 87 or 113; for example, a
                            // bet whose slot id is 87 sends JOIN with game id 19.
                            int game_id = 8;
                            // The slot id is looked up from the current table's bet id in the
                            // parsed slot data, so slots.xml must already be loaded.
                            uint bet_id = cs_player_self_data.getInstance.table_Info.getBetID();
                            int slot_id = cs_xml_data.getInstance.getSlotID((int)bet_id);
                            if (slot_id == 85)
                                game_id = 19;
                            if (slot_id == 87 || slot_id == 113)
                                game_id = 19;
                            cs_net_sender_slots.getInstance.setGameID = game_id;
                            cs_net_sender_slots.getInstance.sendAction(DefProtocol.MgID_SlotsFunc.JOIN, 0, 0);
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (ns.isSitDown) {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameBlackjack":
            {
                cs_blackjack_control bjc = main.getCsBjc;
                if (bjc == null) {
                    return;
                }
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            // Blackjack waits for login data but sends no join from here and polls
                            // no sit-down flag, so SITDOWN starts the coroutine on the very next
                            // frame.
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGame5Poker":
            {
                cs_5Poker_control nCtrl = main.getCs5Poker;
                if (nCtrl == null)
                    return;
                switch (_cur_state)
                {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData())
                        {
                            // Five Poker requests its initial info through its own sender and then
                            // waits for its controller's sit-down flag.
                            cs_net_sender_5Poker.getInstance.SendReqInitInfo();
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:

                        if (nCtrl.isSitDown)
                        {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGamePachiSlot":
            {
                cs_pachiSlot_control pachi = main.getCsPachiSlot;
                if (pachi == null)
                    return;
                switch (_cur_state)
                {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData())
                        {
                            // Pachi slot uses its own sender and action enum for the join, after
                            // the machine configuration is set.
                            pachi.setMachineConfig();
                            cs_net_sender_pachiSlot.getInstance.sendAction(DefProtocol.MgID_PACHI_Action.JOIN, 0, 0);
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (pachi.isSitDown)
                        {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameScratch":
            case "_InGameLottery":        {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        // Scratch and Lottery skip the login-data check: the first Update moves to
                        // SITDOWN and the second starts the coroutine.
                        changeState(LOAD_STATE_SITDOWN);
                        showLoadingProgress(10);
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGameBingo": {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        // Bingo follows the same two-frame path with no network join from here.
                        changeState(LOAD_STATE_SITDOWN);
                        showLoadingProgress(10);
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGameClassic": {
                cs_classic_control nCtrl = main.getCsClassic;
                if (nCtrl == null)
                    return;
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            nCtrl.setMachineConfig();
                            // Classic slots always join with protocol game id 14.
                            int game_id = 14;
                            cs_net_sender_slots.getInstance.setGameID = game_id;
                            cs_net_sender_slots.getInstance.sendAction(DefProtocol.MgID_SlotsFunc.JOIN, 0, 0);
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (nCtrl.isSitDown) {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameHorseBet":  {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        // Horse betting needs no join or sit-down from here; loading starts on the
                        // second Update.
                        changeState(LOAD_STATE_SITDOWN);
                        showLoadingProgress(10);
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGameHorseRacing": {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        changeState(LOAD_STATE_SITDOWN);
                        showLoadingProgress(10);
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGameMonopoly":
            {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        // Monopoly likewise advances one state per frame without waiting for login
                        // data.
                        changeState(LOAD_STATE_SITDOWN);
                        showLoadingProgress(10);
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGameMJBingo":
            case "_InGameXiangqiMJ":
            {
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        // MJ Bingo and Xiangqi MJ share this two-frame path.
                        changeState(LOAD_STATE_SITDOWN);
                        showLoadingProgress(10);
                        break;
                    case LOAD_STATE_SITDOWN:
                        StartCoroutine(main.getPM.action_type);
                        changeState(LOAD_STATE_NONE);
                        showLoadingProgress(20);
                        break;
                }
            }
            break;
            case "_InGameFishHunter": {
                cs_fishhunter_control nCtrl = main.getCsFishHunter;
                if (nCtrl == null)
                    return;
                switch (_cur_state) {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData()) {
                            // Fish Hunter sets game id 21 on its dedicated sender, and a separate
                            // join call sends the request.
                            cs_net_sender_fishhunter.getInstance.setGameID = 21;
                            cs_net_sender_fishhunter.getInstance.sendJoinGame();
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (nCtrl.isSitDown) {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameFishHunter2":
            {
                FH2Services fh2 = main.getFH2Services;
                if (fh2 == null)
                    return;
                switch (_cur_state)
                {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData())
                        {
                            // Fish Hunter 2 only sets game id 23 on the fish-hunter sender; no
                            // join is sent here, and the loader waits for FH2Services to report
                            // isSitDown.
                            cs_net_sender_fishhunter.getInstance.setGameID = 23;
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (fh2.isSitDown)
                        {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
            case "_InGameCluster":
            {
                cs_candyplanet_control nCtrl = main.getCsCandyplanet;
                if (nCtrl == null)
                    return;
                switch (_cur_state)
                {
                    case LOAD_STATE_NONE:
                        break;
                    case LOAD_STATE_LOGIN_DATA:
                        if (main.isFinishReceiveAllLoginData())
                        {
                            nCtrl.setMachineConfig();
                            // The cluster game joins through the slots sender with game id 24.
                            int game_id = 24;
                            cs_net_sender_slots.getInstance.setGameID = game_id;
                            cs_net_sender_slots.getInstance.sendAction(DefProtocol.MgID_SlotsFunc.JOIN, 0, 0);
                            changeState(LOAD_STATE_SITDOWN);
                            showLoadingProgress(10);
                        }
                        break;
                    case LOAD_STATE_SITDOWN:
                        if (nCtrl.isSitDown)
                        {
                            StartCoroutine(main.getPM.action_type);
                            changeState(LOAD_STATE_NONE);
                            showLoadingProgress(20);
                        }
                        break;
                }
            }
            break;
        }
    }

    /// <summary>
    /// Change-room retry keyed on the table game id rather than on the scene name. While the
    /// matching controller's isChangeRoom is true, _change_timer counts fixed steps, and
    /// tryJoinOtherRoom is called each time the count passes CHANGE_TIMER. onSvrConnectSuccess
    /// clears isChangeRoom, which ends the counting. Ids with no case here, such as 11 or 16, never
    /// retry.
    /// </summary>
    void FixedUpdate() {
        switch (cs_player_self_data.getInstance.table_Info.game_id) {
            case 3:
            case 10:
            case 13:
            case 17:
            case 25:           {
                // These slot-type ids share the one game controller, and this branch expects
                // getCsGc to be non-null whenever the table has one of them.
                if (cs_main.getInstance.getCsGc.isChangeRoom) {
                    _change_timer ++;
                    // Example: a count of 180 is not enough. The step that makes it 181 calls
                    // tryJoinOtherRoom and sets the count back to 0.
                    if (_change_timer > CHANGE_TIMER) {
                        cs_main.getInstance.getCsGc.tryJoinOtherRoom();
                        _change_timer = 0;
                    }
                }
            }
            break;
            // Mario (7) has its own controller; further down, ids 8 and 19 share the nine-square
            // controller, as they do in Update.
            case 7:          {
                if (cs_main.getInstance.getCsMc.isChangeRoom) {
                    _change_timer ++;
                    if (_change_timer > CHANGE_TIMER) {
                        cs_main.getInstance.getCsMc.tryJoinOtherRoom();
                        _change_timer = 0;
                    }
                }
            }
            break;
            case 8:
            case 19:
            {
                if (cs_main.getInstance.getCsNSc.isChangeRoom) {
                    _change_timer ++;
                    if (_change_timer > CHANGE_TIMER) {
                        cs_main.getInstance.getCsNSc.tryJoinOtherRoom();
                        _change_timer = 0;
                    }
                }
            }
            break;
            case 4:
            {
                if (cs_main.getInstance.getCsBjc.isChangeRoom) {
                    _change_timer++;
                    if (_change_timer > CHANGE_TIMER) {
                        cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
                        _change_timer = 0;
                    }
                }
            }
            break;
            case 5:           {
                if (cs_main.getInstance.getCsRc.isChangeRoom) {
                    _change_timer ++;
                    if (_change_timer > CHANGE_TIMER) {
                        cs_main.getInstance.getCsRc.tryJoinOtherRoom();
                        _change_timer = 0;
                    }
                }
            }
            break;
            case 9:
            {
                if (cs_main.getInstance.getCs5Poker.isChangeRoom)
                {
                    _change_timer++;
                    if (_change_timer > CHANGE_TIMER)
                    {
                        cs_main.getInstance.getCs5Poker.tryJoinOtherRoom();
                        _change_timer = 0;
                    }
                }
            }
            break;
            case 12:
                {
                    if (cs_main.getInstance.getCsPachiSlot.isChangeRoom)
                    {
                        _change_timer++;
                        if (_change_timer > CHANGE_TIMER)
                        {
                            cs_main.getInstance.getCsPachiSlot.tryJoinOtherRoom();
                            _change_timer = 0;
                        }
                    }
                }
                break;
            case 14:
                {
                    if (cs_main.getInstance.getCsClassic.isChangeRoom)
                    {
                        _change_timer++;
                        if (_change_timer > CHANGE_TIMER)
                        {
                            cs_main.getInstance.getCsClassic.tryJoinOtherRoom();
                            _change_timer = 0;
                        }
                    }
                }
                break;
            case 21:
                {
                    if (cs_main.getInstance.getCsFishHunter.isChangeRoom)
                    {
                        _change_timer++;
                        if (_change_timer > CHANGE_TIMER)
                        {
                            cs_main.getInstance.getCsFishHunter.tryJoinOtherRoom();
                            _change_timer = 0;
                        }
                    }
                }
                break;
            case 23:
                {
                    if (cs_main.getInstance.getFH2Services.isChangeRoom)
                    {
                        _change_timer++;
                        if (_change_timer > CHANGE_TIMER)
                        {
                            cs_main.getInstance.getFH2Services.tryJoinOtherRoom();
                            _change_timer = 0;
                        }
                    }
                }
                break;
            case 24:
                {
                    if (cs_main.getInstance.getCsCandyplanet.isChangeRoom)
                    {
                        _change_timer++;
                        if (_change_timer > CHANGE_TIMER)
                        {
                            cs_main.getInstance.getCsCandyplanet.tryJoinOtherRoom();
                            _change_timer = 0;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Maps a game id to its GameTableData. Slot-like ids look up the entry by the current table's
    /// bet id, so their result depends on the player's table; the other ids use fixed keys. Ids
    /// with no case, such as 0 or 15, return null.
    /// </summary>
    GameTableData GetGameTableFromGameId(int gameId) {
        switch (gameId) {
            case 3:
            case 7:
            case 8:
            case 10:
            case 12:
            case 13:
            case 14:
            case 17:
            case 19:
            case 24:
            case 25:       {
                // Example: game id 14 with bet id 5012 returns the GameTableDatas entry keyed
                // 5012.
                int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                return DatasManager.Get<GameTableDatas>().GetData(betId);
            }
            // Fixed keys per game. Key 40000 (id 63) is what loadLotteryWithAssetbundle asks for,
            // and id 16 (key 80000) is used by both horse loaders.
            case 5: return DatasManager.Get<GameTableDatas>().GetData(10000);
            case 4: return DatasManager.Get<GameTableDatas>().GetData(20000);
            case 63: return DatasManager.Get<GameTableDatas>().GetData(40000);
            case 9: return DatasManager.Get<GameTableDatas>().GetData(30000);
            case 11: return DatasManager.Get<GameTableDatas>().GetData(60000);
            case 16: return DatasManager.Get<GameTableDatas>().GetData(80000);
            case 18: return DatasManager.Get<GameTableDatas>().GetData(80001);
            case 20: return DatasManager.Get<GameTableDatas>().GetData(90001);
            case 21: return DatasManager.Get<GameTableDatas>().GetData(100001);
            case 22:return DatasManager.Get<GameTableDatas>().GetData(110001);
            case 23:return DatasManager.Get<GameTableDatas>().GetData(120001);

            default: return null;
        }
    }

    /// <summary>
    /// load common ui assetbundle
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadUIAssetbundle(int startProgress, int endProgrees, List<string> errorMsgs) {
        // Downloads the UI bundle list for the current game and spreads the range
        // startProgress..endProgrees over it in equal integer steps. A failed bundle adds
        // "[bundleName] " to errorMsgs without stopping the loop. Example: 10 to 100 over 7
        // bundles gives 90 / 7 = 12 per bundle (integer division before CeilToInt), so the bar
        // shows 22, 34, ... 94, and the final call shows 100.
        showLoadingProgress(startProgress);

        // Bundles are requested only once Caching.ready is true; this wait yields one frame at a
        // time with no limit.
        while (!Caching.ready) {
            if (GameConfig.DEBUG) {
                Debug.Log("Cache is not ready");
            }
            yield return null;
        }

        cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
        asset_mag.clearUIAssetbundle();

        List<BundleRequest> reqUIBundles = GetUIBundleRequests();

        // The Count > 0 guard prevents a divide by zero. With an empty list the loop is skipped
        // and only the final endProgrees call runs.
        int progreesUnit = Mathf.CeilToInt((endProgrees - startProgress) / (reqUIBundles.Count > 0 ? reqUIBundles.Count : 1));

        for (int i = 0; i < reqUIBundles.Count; ++i) {
            BundleRequest request = reqUIBundles[i];

            // Each bundle is awaited before the next one starts, so the downloads run one after
            // another in list order.
            yield return CoroutineV2.Single(asset_mag.LoadFromDownload(request)).Start(null);
            if (!request.IsSuccess) {
                errorMsgs.Add(string.Format("[{0}] ", request.BundleName));
            }
            // Capped at endProgrees so that one stage never reports progress beyond its own range.
            int progrees = startProgress + progreesUnit * (i + 1);
            if (progrees > endProgrees) {
                progrees = endProgrees;
            }
            showLoadingProgress(progrees);
        }
        showLoadingProgress(endProgrees);
    }

    /// <summary>
    /// Returns true when any load step recorded an error. The messages are joined in order, e.g.
    /// "[item.xml] " and "[_vip_2dui] " become "[item.xml] [_vip_2dui] ", and queued to the message
    /// manager as type 1 with the data 0, 4001, true and the text. Each caller disconnects and ends
    /// its coroutine on true.
    /// </summary>
    bool IsLoadError(int msgId, List<string> errorMsgs) {
        if (errorMsgs.Count > 0) {
            string error_message = String.Empty;
            errorMsgs.ForEach(x => {
                error_message += x;
            });

            // A list of only empty strings queues no message, but the method still returns true.
            if (!String.IsNullOrEmpty(error_message)) {
                ArrayList arrData = new ArrayList();
                arrData.Add(0);
                arrData.Add(4001);
                arrData.Add(true);
                arrData.Add(new object[] { error_message });
                cs_main.getInstance.getCsMM.addMessage(1, arrData);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    ///老虎機用
    /// </summary>
    /// <returns></returns>
    IEnumerator loadScene() {
        // Slot loading path: UI bundles only, from 10 to 100, then a half-second pause and the
        // async scene load. On any bundle error it disconnects, yields one frame and ends, so the
        // scene is never loaded.
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(10, 100, errorMsgs)).Start(null);

        if (IsLoadError(4001, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        // The scene name is read at this point, so any redirect that Update set before starting
        // the coroutine takes effect.
        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// 記錄各個狀態 到用哪個狀態
    /// </summary>
    IEnumerator loadSceneWithXML() {
        // Full first-login path. It fetches update.xml, then every other XML with its version as
        // the query value (bar 0 to 80). It then loads table data, UI bundles (80 to 90 or 100)
        // and, for new characters, the first-time table (90 to 100). Finally it reports errors or
        // finishes XML reading, waits up to 10 s for activity info and loads the scene.
        List<string> errorMsgs = new List<string>();

        //current_xml_index
        int cur_index = 0;
        //PATCH_XML_PATH
        string PATCH_XML_PATH = cs_player_self_data.getInstance.PatchURL + GameConfig.SUB_PATH + "/{0}?v={1}";

        // Game ids 8 and 19 take the special-case language folder and every other id the normal
        // one. The field is set here because getXmlPathFromLanguage reads the field rather than a
        // parameter.
        if (cs_player_self_data.getInstance.table_Info.game_id == 8 ||
            cs_player_self_data.getInstance.table_Info.game_id == 19
            )
        {
            LANGUAGE_PATH = GMethod.getLanguageFileNameWithSpecialCase() + "/setting/";
        }
        else
        {
            LANGUAGE_PATH = GMethod.getLanguageFileName() + "/setting/";
        }

        //xml name array
        string[] xml_name = new string[]
        {
            "update.xml",  //必需为第一个.
            "item.xml",
            "achievement.xml",
            "slots.xml",
            "level.xml",
            "betsetting.xml",
            "vipfactor.xml",
            "string.xml",
            "activity.xml",
            "tournamentprize.xml",
            "tournamentdata.xml",
            "themes.xml",
            "changeshow.xml",
            "chatfilter.xml",
            "lotterycombo.xml",
            "lotteryinfo.xml",
            "coinbank_activity.xml",
            "tournamentoverallprize.xml",
            "clubsetting.xml",
            "clubrankreward.xml",
            "pachislot_gameflow.xml",
            "pachislotlight.xml",
            "pachislot_reward.xml",
            "pachislot_symbol.xml",
            "pachislotsound.xml",
            "clubrankreward.xml",
            "bingo_info.xml",
            "bingoline.xml",
            "bingo_item_pack.xml",
            "bingo_item_type.xml",
            "investmentreward.xml",
            "scratch.xml",
            "slot_animation_setting.xml",
            "slot_animation_play_mobile.xml",
            "main_lobby.xml",
            "othergame_lobby.xml",
            "dayquizsetting.xml",
            "horse_data.xml",
            "dailyboard.xml",
            "dailyboardicon.xml",
            "itemcard.xml",
            "wheelreward.xml",
            "luckyboxsetting.xml",
            "luckybox.xml",
            "boss_setting.xml",
            "boss_animation_setting.xml",
            "bossoverallprize.xml",
            "mjbingo.xml",
            "fishhunter.xml",
            "fishhunter_fish.xml",
            "fishhunter_bet.xml",
            "fishhunter_skill.xml",
            "xiangqimj.xml",
            "discount_purchase.xml",
            "avater_frame.xml",
            "com_res_object.xml",
            "fish2_bullet_bet.xml",
            "fish2_fish.xml",
            "fish2_path.xml",
            "fish2_card.xml",
            "fhis2_prob_item.xml",
            "fish2_theme.xml",
            "slot_wheel_data.xml",
            "machine_icon_odds_data.xml"        //遊戲列表 老虎機圖案表資料 XML

        };
        //xml progrees array
        bool[] xml_finish = new bool[xml_name.Length];
        // init flag
        for (int i = 0; i < xml_finish.Length; i++) {
            // Entries start false and turn true only when their download succeeds; any entry still
            // false at the end is reported as an error.
            xml_finish[i] = false;
        }

        // calculate unit
        float progrees_unit = (float)80 / (xml_name.Length > 0 ? xml_name.Length : 1);

        //Debug Mode
        if (GameConfig.DEBUG) {
            // progrees_unit spreads 80 percent over the 64 names, 1.25 each. After file index 3
            // the bar shows 1.25 × 4 = 5, and after the last file, index 63, it reaches 80.
            Debug.Log("progrees_unit: " + progrees_unit.ToString());
        }

        // show progrees with 0
        showLoadingProgress(0);

        // update.xml 先下載, 其餘檔案以其版號作為參數
        string urlUpdate = string.Format(PATCH_XML_PATH, getXmlPathFromLanguage(xml_name[cur_index]), (DateTime.Now.Ticks / 10000000));
        // The version file's query value is DateTime.Now.Ticks / 10000000, whole seconds, so each
        // login asks for a URL different from earlier ones; every retry reuses that same URL.
        bool retry = false;
        int retryCount = 0;
        // A network error (isError) retries until retryCount exceeds MAX_DOWNLOAD_AGAIN, while an
        // HTTP status of 400 or more stops at once. Trace: five network errors in a row take
        // retryCount from 1 to 5, and the fifth passes the > 4 test, logs and leaves the file
        // unfinished.
        do {
            retry = false;
            // Each attempt gets a new request object, and the using block disposes it before any
            // retry.
            UnityWebRequest www = UnityWebRequest.Get(urlUpdate);
            using (www) {
                // Send starts the request, and the loop then yields one frame at a time until
                // isDone, with no time limit of its own.
                www.Send();
                while (!www.isDone) {
                    yield return null;
                }

                if (www.isError || www.responseCode >= 400) {
                    retryCount++;
                    if (retryCount > MAX_DOWNLOAD_AGAIN || www.responseCode >= 400) {
                        Debug.LogError(string.Format("load version xml failed, error: {0}, response code: {1}", www.error, www.responseCode));
                    } else {
                        retry = true;
                    }
                } else {
                    // Parsed here directly with loadVer instead of through LoadXmlDataFromWWW, so
                    // setCurFileName is not updated for this file.
                    cs_xml_data.getInstance.loadVer(www.downloadHandler.text);
                    xml_finish[cur_index] = true;
                }
            }
        } while (retry);
        // Later files are requested even if update.xml failed, using whatever getVer returns for
        // them.
        cur_index++;

        for (; cur_index < xml_name.Length; cur_index++) {
            // Each file's version comes from update.xml, so a changed version there changes the
            // URL that is requested for that file.
            string urlXML = string.Format(PATCH_XML_PATH, getXmlPathFromLanguage(xml_name[cur_index]), cs_xml_data.getInstance.getVer(xml_name[cur_index]));
            retryCount = 0;
            do {
                retry = false;
                UnityWebRequest www = UnityWebRequest.Get(urlXML);
                using (www) {
                    www.Send();
                    while (!www.isDone) {
                        yield return null;
                    }

                    if (www.isError || www.responseCode >= 400) {
                        retryCount++;
                        if (retryCount > MAX_DOWNLOAD_AGAIN || www.responseCode >= 400) {
                            Debug.LogError(string.Format("load xml failed, error: {0}, response code: {1}, name: {2}", www.error, www.responseCode, xml_name[cur_index]));
                        } else {
                            retry = true;
                        }
                    } else {
                        // Parsing goes through the file-name switch in LoadXmlDataFromWWW.
                        LoadXmlDataFromWWW(www, xml_name[cur_index]);
                        xml_finish[cur_index] = true;
                    }
                }
            } while (retry);
            // The cap keeps the XML stage within 0..80, leaving 80..100 to the bundle stage that
            // follows.
            int progress = (int)((progrees_unit * (cur_index + 1)).ExCeiling());
            if (progress > 80) {
                progress = 80;
            }
            showLoadingProgress(progress);
        }

        // Files that the retry loops left unfinished become "[name] " entries for IsLoadError.
        for (var i = 0; i < xml_finish.Length; ++i) {
            if (!xml_finish[i]) {
                errorMsgs.Add(String.Format("[{0}] ", xml_name[i]));
            }
        }

        if (_cs_ngui_loading_bar != null) {
            _cs_ngui_loading_bar.SetWarningInformation();
        }

        // The four data sets load in parallel, and only when no XML failed. On XML errors the
        // coroutine still goes on to the UI bundles, so that their failures are gathered into the
        // same single report.
        if (errorMsgs.Count == 0) {
            yield return CoroutineV2.Parallel(new IEnumerator[] {
               GameTableDatas.GetAllData(),
               AvaterDatas.GetAllData(),
               BufferDatas.GetAllData(),
               DiscountPurchaseDatas.GetAllData(DiscountPurchaseDatas.GetAllType.First)
            }).Start(null);
        }

        // The UI stage ends at 90 when NEW_CHER_TO_GAME_SENCE is set, leaving 90..100 for
        // preloading the first-time table; otherwise it ends at 100.
        yield return CoroutineV2.Single(LoadUIAssetbundle(80, DefBasicInfo.NEW_CHER_TO_GAME_SENCE ? 90 : 100, errorMsgs)).Start(null);

        if (DefBasicInfo.NEW_CHER_TO_GAME_SENCE) {
            // The first-time bet id selects the table to preload. If no table matches it, the
            // preload is skipped without recording an error.
            var InitBetId = DefBasicInfo.FIRST_TIME_BET_ID;
            GameTableData tableData = DatasManager.Get<GameTableDatas>().GetData(InitBetId);
            if (tableData != null) {
                // Preload gets showLoadingProgress as its progress callback, the 90..100 range and
                // the shared error list.
                yield return CoroutineV2.Single(tableData.Preload(showLoadingProgress, 90, 100, errorMsgs)).Start(null);
            }
        }

        // One check covers the XML, UI bundle and preload failures together.
        if (IsLoadError(4001, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        // Reached only after every load step succeeded.
        cs_xml_data.getInstance.XMLReadFinish();

        // Polls ActivityData every 0.25 s for at most 10 s, which is 40 polls. After the limit the
        // scene load goes ahead even if the activity info never arrived.
        float maxWaitTime = 10;
        float waitTime = 0;
        while (!ActivityData.isGetActivityInfo && waitTime < maxWaitTime) {
            waitTime += 0.25f;
            yield return new WaitForSeconds(0.25f);
        }

        // Forces the bar to 100 in case a stage ended below it.
        showLoadingProgress(100);
        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// 之後換場前 都會用bundle下載 在loading
    /// </summary>
    IEnumerator loadSceneWithAssetbundle() {
        // Game scene path: UI bundles 20..80, then DownloadGame for the current game's table
        // 80..100. The game id must map in GetGameTableFromGameId, because the returned data is
        // used without a null test. Errors from either stage are reported through IsLoadError and
        // stop the scene load.
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        int gameId = cs_player_self_data.getInstance.table_Info.game_id;
        GameTableData data = GetGameTableFromGameId(gameId);
        // DownloadGame receives showLoadingProgress and the 80..100 range, so it moves the bar
        // itself while it runs.
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Same flow as loadSceneWithAssetbundle, but the table is always the one for id 63 (key
    /// 40000), whatever the current game id is.
    /// </summary>
    IEnumerator loadLotteryWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(63);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Pachislot path: UI bundles 20..60, game download 60..80, then the slot's movie files from
    /// 80. Movies are fetched only when the local version file is missing or older than the XML
    /// version "&lt;slotId&gt;pachiSlotVideoVer". The coroutine does not finish until isWriteReady
    /// is set, which happens when the version file is written or when no download was needed.
    /// </summary>
    IEnumerator loadPachislotWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        int ver = -1;
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 60, errorMsgs)).Start(null);

        int gameId = cs_player_self_data.getInstance.table_Info.game_id;
        GameTableData data = GetGameTableFromGameId(gameId);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 60, 80, errorMsgs)).Start(null);
        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        // The slot id found from the bet names the movie folder, the version key and the local
        // version file.
        int id = cs_xml_data.getInstance.getSlotID(bet_id);



        // Gate checked at the end of the coroutine; it turns true once the movies on disk are
        // known to match the required version.
        bool isWriteReady = false;

        // 下載影片
        cs_pachislot_moviename movieTmp = new cs_pachislot_moviename(id);
        List<string> movieList = movieTmp.MOVIENAME;

        // Example: slot id 64 reads the key "64pachiSlotVideoVer". A result of -1 is recorded as
        // an error, and the steps below still run.
        string movie_download_name = id + "pachiSlotVideoVer";
        int movie_download_ver = -1;
        movie_download_ver = cs_xml_data.getInstance.getVer(movie_download_name);
        if (movie_download_ver == -1) {
            errorMsgs.Add(string.Format("影片版號錯誤[{0}]/[{1}]\n", id, movie_download_ver));
        }

        ver = -1;
        GMethod.DeleteFile(Application.persistentDataPath + "/" + id + "MoiveFileVersion.txt");
        // The local file holds a line such as "version_3"; splitting on '_' and parsing the second
        // part gives 3. A missing or empty file gives version 0, which always leads to a download.
        ArrayList infoall = GMethod.loadFile(Application.persistentDataPath, id + "MovieFileVersion.txt");
        if (infoall == null || infoall.Count == 0) {
            ver = 0;
        } else {
            for (int j = 0; j < infoall.Count; j++) {
                string info = "" + infoall[0];
                string[] lvstr = info.Split('_');
                ver = int.Parse(lvstr[1]);
            }
        }

        // Example: local version 3 and server version 4 downloads again, while 4 and 4 skips
        // straight to 100.
        if (ver == 0 || ver < movie_download_ver) {
            Debug.Log("movieList.Count = " + movieList.Count);
            for (int i = 0; i < movieList.Count; i++) {
                // Example: slot id 64 and movie name "intro" request
                // "pachislotMovieData/64/intro.ogv" and store it at persistentDataPath +
                // "/64/intro".
                string path_movie = id + "/" + movieList[i];
                string download_movie = "pachislotMovieData/" + path_movie + ".ogv";
                // The local version read above is passed along with the path to
                // getCommonMoviePath.
                UnityWebRequest www = UnityWebRequest.Get(cs_main.getInstance.getCsAM.getCommonMoviePath(download_movie, ver));

                using (www) {
                    www.Send();
                    int count = 0;
                    // Yields once per loop. After more than 10000 frames the wait is abandoned
                    // with a timeout message, and the data check below then records a data failure
                    // and stops the movie loop.
                    while (!www.isDone) {
                        if (count > 10000) {
                            errorMsgs.Add(string.Format("下載失敗-Time Out[{0}]/[{1}]\n", download_movie, www.error));
                            break;
                        }
                        count++;
                        yield return count;
                    }

                    byte[] movieByte = www.downloadHandler.data;
                    // A movie is written only if the request finished with no error, a status
                    // under 400 and a non-empty body. Anything else records an error and stops
                    // downloading the remaining movies.
                    if (www.isDone && !www.isError && www.responseCode < 400 && movieByte != null && movieByte.Length != 0) {
                        GMethod.writerBinaryToFile(Application.persistentDataPath + "/" + id, Application.persistentDataPath + "/" + path_movie, movieByte);
                        int progrees = (int)(20 * (float)i * 0.008f);
                        showLoadingProgress(80 + progrees);
                        // The version file is written only after the last movie is saved, so a run
                        // that stops partway leaves the old version on disk and downloads again
                        // next time.
                        if (i == movieList.Count - 1) {
                            //有下載檔案固有的處理
                            GMethod.createFile(Application.persistentDataPath, id + "MovieFileVersion.txt", "version_" + movie_download_ver);
                            isWriteReady = true;
                        }
                    } else {
                        errorMsgs.Add(string.Format("下載失敗-Data Fail[{0}]/[{1}]\n", download_movie, www.error));
                        break;
                    }
                }
            }
        } else {
            // No download needed: the movies on disk are current, so the bar jumps straight to
            // 100.
            isWriteReady = true;
            showLoadingProgress(100);
        }

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }

        // Waits after the scene has loaded until the movie writes have been marked complete.
        while (!isWriteReady) {
            yield return null;
        }

        yield return async;
    }

    /// <summary>
    /// Bingo always uses the table for id 11 (key 60000), with UI bundles 20..80 and game content
    /// 80..100.
    /// </summary>
    IEnumerator loadBingoWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(11);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Horse betting uses the table for id 16 (key 80000).
    /// </summary>
    IEnumerator loadHorseBetWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(16);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Horse racing asks for the same table as the horse-bet loader, id 16.
    /// </summary>
    IEnumerator loadHorseRacingWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(16);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Monopoly uses the table for id 18 (key 80001).
    /// </summary>
    IEnumerator loadMonopolySceneWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(18);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Super Eight resolves its table from the current game id, exactly as loadSceneWithAssetbundle
    /// does.
    /// </summary>
    IEnumerator loadSuperEightSceneWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        int gameId = cs_player_self_data.getInstance.table_Info.game_id;
        GameTableData data = GetGameTableFromGameId(gameId);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// MJ Bingo uses the table for id 20 (key 90001).
    /// </summary>
    IEnumerator loadMJBingoWithAssetbundle() {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(20);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs)) {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone) {
            yield return null;
        }
        yield return async;
    }
    /// <summary>
    /// Fish Hunter uses the table for id 21 (key 100001), with the same 20..80 and 80..100 split as
    /// the other loaders.
    /// </summary>
    IEnumerator loadFishHunterWithAssetbundle()
    {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(21);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs))
        {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone)
        {
            yield return null;
        }
        yield return async;
    }
    /// <summary>
    /// Xiangqi MJ uses the table for id 22 (key 110001).
    /// </summary>
    IEnumerator loadXiangqiMJWithAssetbundle()
    {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(22);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs))
        {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone)
        {
            yield return null;
        }
        yield return async;
    }

    /// <summary>
    /// Fish Hunter 2 uses the table for id 23 (key 120001).
    /// </summary>
    IEnumerator loadFishHunter2WithAssetbundle()
    {
        List<string> errorMsgs = new List<string>();
        yield return CoroutineV2.Single(LoadUIAssetbundle(20, 80, errorMsgs)).Start(null);

        GameTableData data = GetGameTableFromGameId(23);
        yield return CoroutineV2.Single(data.DownloadGame(false, showLoadingProgress, 80, 100, errorMsgs)).Start(null);

        if (IsLoadError(4003, errorMsgs))
        {
            TcpNet.cs_net_agent.getInstance.disconnect(false);
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(.2f);

        async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
        while (!async.isDone)
        {
            yield return null;
        }
        yield return async;
    }
    /// <summary>
    /// 將xml的內容寫入物件
    /// </summary>
    void LoadXmlDataFromWWW(UnityWebRequest www, string fileName) {
        // Sets the current file name on the XML store before parsing, then passes the response
        // text to the parser for that name; a name with no case is downloaded but not parsed. Some
        // parser names differ from their files: fishhunter_bet.xml goes to loadFishHunterFort and
        // fhis2_prob_item.xml to loadFH2GachaData.
        cs_xml_data.getInstance.setCurFileName = fileName;
        switch (fileName) {
            // Used only when update.xml is passed in; loadSceneWithXML parses that file itself
            // with loadVer.
            case "update.xml": {
                cs_xml_data.getInstance.loadVer(www.downloadHandler.text);
            }
            break;
            case "item.xml": {
                cs_xml_data.getInstance.loadItem(www.downloadHandler.text);
            }
            break;
            case "achievement.xml": {
                cs_xml_data.getInstance.loadAch(www.downloadHandler.text);
            }
            break;
            case "slots.xml": {
                cs_xml_data.getInstance.loadSlot(www.downloadHandler.text);
            }
            break;
            case "level.xml": {
                cs_xml_data.getInstance.loadLevel(www.downloadHandler.text);
            }
            break;
            case "vipfactor.xml": {
                cs_xml_data.getInstance.loadVip(www.downloadHandler.text);
            }
            break;
            case "string.xml": {
                cs_xml_data.getInstance.loadString(www.downloadHandler.text);
            }
            break;
            case "activity.xml": {
                cs_xml_data.getInstance.loadActivityAD(www.downloadHandler.text);
            }
            break;
            case "tournamentprize.xml": {
                cs_xml_data.getInstance.loadTournamentPrize(www.downloadHandler.text);
            }
            break;
            case "tournamentdata.xml": {
                cs_xml_data.getInstance.loadTournamentData(www.downloadHandler.text);
            }
            break;
            case "themes.xml": {
                cs_xml_data.getInstance.loadThemes(www.downloadHandler.text);
            }
            break;
            case "changeshow.xml": {
                cs_xml_data.getInstance.loadVipChangeShow(www.downloadHandler.text);
            }
            break;
            case "chatfilter.xml": {
                cs_xml_data.getInstance.loadChatFilterData(www.downloadHandler.text);
            }
            break;
            case "lotterycombo.xml": {
                cs_xml_data.getInstance.loadLotteryCombo(www.downloadHandler.text);
            }
            break;
            case "lotteryinfo.xml": {
                cs_xml_data.getInstance.loadLotteryInfo(www.downloadHandler.text);
            }
            break;
            case "coinbank_activity.xml": {
                cs_xml_data.getInstance.loadCoinBank(www.downloadHandler.text);
            }
            break;
            case "tournamentoverallprize.xml": {
                cs_xml_data.getInstance.loadTournamentOverRallPrize(www.downloadHandler.text);
            }
            break;
            case "clubsetting.xml": {
                cs_xml_data.getInstance.loadClubSetting(www.downloadHandler.text);
            }
            break;
            case "clubrankreward.xml": {
                cs_xml_data.getInstance.loadClubRankReward(www.downloadHandler.text);
            }
            break;
            case "pachislot_gameflow.xml":    {
                cs_xml_data.getInstance.loadPachiSlotMovieSetting(www.downloadHandler.text);
            }
            break;
            case "pachislotlight.xml": {
                cs_xml_data.getInstance.loadPachislotLightSetting(www.downloadHandler.text);
            }
            break;
            case "pachislot_reward.xml": {
                cs_xml_data.getInstance.loadPachiSlotRewardData(www.downloadHandler.text);
            }
            break;
            case "pachislot_symbol.xml": {
                cs_xml_data.getInstance.loadPachiSlotSymbolData(www.downloadHandler.text);
            }
            break;
            case "pachislotsound.xml": {
                cs_xml_data.getInstance.loadPachiSlotSoundData(www.downloadHandler.text);
            }
            break;
            case "bingo_info.xml": {
                cs_xml_data.getInstance.loadBingoGroupInfo(www.downloadHandler.text);
            }
            break;
            case "bingoline.xml": {
                cs_xml_data.getInstance.loadBingoLines(www.downloadHandler.text);
            }
            break;
            case "bingo_item_pack.xml": {
                cs_xml_data.getInstance.loadBingoItemPack(www.downloadHandler.text);
            }
            break;
            case "bingo_item_type.xml": {
                cs_xml_data.getInstance.loadBingoItemTypeData(www.downloadHandler.text);
            }
            break;
            case "investmentreward.xml": {
                cs_xml_data.getInstance.loadInvestmentReward(www.downloadHandler.text);
            }
            break;
            case "scratch.xml": {
                cs_xml_data.getInstance.loadScratch(www.downloadHandler.text);
            }
            break;
            case "slot_animation_setting.xml": {
                cs_xml_data.getInstance.loadSlotAnimationSetting(www.downloadHandler.text);
            }
            break;
            case "slot_animation_play_mobile.xml": {
                cs_xml_data.getInstance.loadSlotAnimationPlay(www.downloadHandler.text);
            }
            break;
            case "main_lobby.xml": {
                cs_xml_data.getInstance.loadLobby(www.downloadHandler.text);
            }
            break;
            case "othergame_lobby.xml": {
                cs_xml_data.getInstance.loadOthergameLobby(www.downloadHandler.text);
            }
            break;
            case "dayquizsetting.xml": {
                cs_xml_data.getInstance.loadDailyQuest(www.downloadHandler.text);
            }
            break;
            case "horse_data.xml": {
                cs_xml_data.getInstance.loadHorseData(www.downloadHandler.text);
            }
            break;
            case "dailyboard.xml": {
                cs_xml_data.getInstance.loadDailyRank(www.downloadHandler.text);
            }
            break;
            case "dailyboardicon.xml": {
                cs_xml_data.getInstance.loadDailyRankIcon(www.downloadHandler.text);
            }
            break;
            // The cases are not in download order; files are parsed in the order of the xml_name
            // array, not of this switch.
            case "betsetting.xml": {
                cs_xml_data.getInstance.loadBetSetting(www.downloadHandler.text);
            }
            break;
            case "itemcard.xml": {
                cs_xml_data.getInstance.loadItemCard(www.downloadHandler.text);
            }
            break;
            case "wheelreward.xml": {
                cs_xml_data.getInstance.loadWheelReward(www.downloadHandler.text);
            }
            break;
            case "luckyboxsetting.xml": {
                cs_xml_data.getInstance.loadLuckyBoxSetting(www.downloadHandler.text);
            }
            break;
            case "luckybox.xml": {
                cs_xml_data.getInstance.loadLuckyBox(www.downloadHandler.text);
            }
            break;
            case "boss_setting.xml": {
                cs_xml_data.getInstance.loadBossSetting(www.downloadHandler.text);
            }
            break;
            case "boss_animation_setting.xml": {
                cs_xml_data.getInstance.loadBossAnimnSetting(www.downloadHandler.text);
            }
            break;
            case "bossoverallprize.xml": {
                cs_xml_data.getInstance.loadBossOverallPrize(www.downloadHandler.text);
            }
            break;
            case "mjbingo.xml": {
                cs_xml_data.getInstance.loadMJBingo(www.downloadHandler.text);
            }
            break;
            case "xiangqimj.xml":
                {
                    cs_xml_data.getInstance.loadXiangqiMJ(www.downloadHandler.text);
                }
                break;
            case "fishhunter.xml":
            {
                cs_xml_data.getInstance.loadFishHunter(www.downloadHandler.text);
            }
            break;
            case "fishhunter_fish.xml":
            {
                cs_xml_data.getInstance.loadFishHunterFish(www.downloadHandler.text);
            }
            break;
            case "fishhunter_bet.xml":
            {
                cs_xml_data.getInstance.loadFishHunterFort(www.downloadHandler.text);
            }
            break;
            case "fishhunter_skill.xml":
            {
                cs_xml_data.getInstance.loadFishHunterSkill(www.downloadHandler.text);
            }
            break;
            case "discount_purchase.xml":
                {
                    cs_xml_data.getInstance.LoadDiscountPurchase(www.downloadHandler.text);
                }
                break;
            case "avater_frame.xml":
                {
                    cs_xml_data.getInstance.LoadAvaterFrame(www.downloadHandler.text);
                }
                break;
            case "com_res_object.xml":
                {
                    cs_xml_data.getInstance.LoadCommonResource(www.downloadHandler.text);
                }
                break;
            case "fish2_bullet_bet.xml":
                {
                    cs_xml_data.getInstance.loadFH2BulletBet(www.downloadHandler.text);
                }
                break;
            case "fish2_fish.xml":
                {
                    cs_xml_data.getInstance.loadFH2Fish(www.downloadHandler.text);
                }
                break;
            case "fish2_path.xml":
                {
                    cs_xml_data.getInstance.loadFH2Path(www.downloadHandler.text);
                }
                break;
            case "fish2_card.xml":
                {
                    cs_xml_data.getInstance.loadFH2Card(www.downloadHandler.text);
                }
                break;
            case "fhis2_prob_item.xml":
                {
                    cs_xml_data.getInstance.loadFH2GachaData(www.downloadHandler.text);
                }
                break;
            case "fish2_theme.xml":
                {
                    cs_xml_data.getInstance.loadFH2Theme(www.downloadHandler.text);
                }
                break;
            case "slot_wheel_data.xml":
                {
                    cs_xml_data.getInstance.loadWheelData(www.downloadHandler.text);
                }
                break;
            case "machine_icon_odds_data.xml":
                {
                    cs_xml_data.getInstance.loadMachineIconOddsData(www.downloadHandler.text);
                }
                break;
        }
    }


    #region 以下是狀態function設定
    /// <summary>
    /// Ignores values outside NONE..NUM-1, so changeState(3) or changeState(-1) leaves the state as
    /// it is. It is public so that onSvrConnectSuccess can put the loader back into LOGIN_DATA.
    /// </summary>
    public void changeState(int state_type) {
        if ((state_type < LOAD_STATE_NONE) || (state_type >= LOAD_STATE_NUM)) return;
        _cur_state = state_type;
    }
    #endregion

    // progress用來決定loadingbar的狀態

    private void showLoadingProgress(int progress) {
        // Clamps to 100, then only moves forward: with the bar at 60, a call with 40 is ignored
        // and a call with 70 stores and draws 70. Values are stored even while no bar exists, so
        // an early stage's value blocks later smaller ones.
        if (progress > 100) {
            progress = 100;
        }

        if (_cur_loading_progress < progress) {
            _cur_loading_progress = progress;
            if (_cs_ngui_loading_bar != null) {
                _cs_ngui_loading_bar.SetProgress(progress);
            }
        }
    }

    private int getCurLoadingProgress() {
        return _cur_loading_progress;
    }

    /// <summary>
    /// Example: "update.xml" stays as it is, "string.xml" becomes LANGUAGE_PATH + "string.xml", and
    /// "slots.xml" becomes "common/setting/slots.xml".
    /// </summary>
    private string getXmlPathFromLanguage(string xml_name) {
        string path = string.Empty;

        switch (xml_name) {
            case "update.xml":
            path = xml_name;
            break;
            case "item.xml":
            case "achievement.xml":
            case "string.xml":
            path = LANGUAGE_PATH + xml_name;
            break;
            default:
            path = COMMON_PATH + xml_name;
            break;
        }

        return path;
    }

    /// <summary>
    /// Builds the UI bundle list for the current game id. Shared language, VIP, boss-reward and
    /// three table-icon bundles come first, then every big-icon theme, then the game-specific
    /// bundles, then the union-battle bundles when that activity is active. LoadUIAssetbundle loads
    /// them in this list order.
    /// </summary>
    public List<BundleRequest> GetUIBundleRequests() {
        int gameId = cs_player_self_data.getInstance.table_Info.game_id;
        List<BundleRequest> list = new List<BundleRequest>();
        list.Add(new UniversalBundleRequest("_share_lang_2dui", DefMultiLang.GetFileName()));
        list.Add(new UniversalBundleRequest("_vip_2dui", DefMultiLang.GetFileName()));
        list.Add(new ActivityBundleRequest("_bossfightreward"));

        // The table-icon bundles use the TCU file-name variant rather than GetFileName.
        list.Add(new UniversalBundleRequest("table_icon_1_2dui", DefMultiLang.GetFileNameTCU()));
        list.Add(new UniversalBundleRequest("table_icon_2_2dui", DefMultiLang.GetFileNameTCU()));
        list.Add(new UniversalBundleRequest("table_icon_3_2dui", DefMultiLang.GetFileNameTCU()));

        // Big-icon themes are read from cs_xml_data, so they reflect whatever XML has been parsed
        // when this runs.
        list.AddRange(GetBigIconBundleRequests());

        switch (gameId) {
            // The lobby (game id 0) also carries the bingo bundles, which have an empty name
            // suffix.
            case 0: {
                list.Add(new ThemesBundleRequest("_lobby_theme"));
                list.Add(new ThemesBundleRequest("_gift_item_2dui"));
                list.Add(new ThemesBundleRequest("day_reward_2dui"));

                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));

                list.Add(new UniversalBundleRequest("_bingo_2dui", string.Empty));
                list.Add(new UniversalBundleRequest("_bingo_sliced_2dui", string.Empty));
            }
                break;
            case 3:
            case 10:
            case 13:
            case 24:
            case 25: {
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));
                break;
            }
            case 7: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_mario_2dui", DefMultiLang.GetFileName()));
                break;
            }
            case 8:
            case 19:
            {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                // Nine-square bundles depend on the slot id of the current bet: 33 and 118 share
                // the base bundle, 110, 113 and 103 use _slot_2dui, and any other slot id adds
                // nothing more.
                int slot_id = cs_xml_data.getInstance.getSlotID((int)cs_player_self_data.getInstance.table_Info.getBetID());
                switch (slot_id) {
                    case 33:
                    case 118:
                        list.Add(new UniversalBundleRequest("_nine_square_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 45:
                        list.Add(new UniversalBundleRequest("_nine_square_mahjong_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 57:
                        list.Add(new UniversalBundleRequest("_nine_square_xiyouji_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 59:
                        list.Add(new UniversalBundleRequest("_nine_square_pili_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 67:
                        list.Add(new UniversalBundleRequest("_nine_square_luckydiner_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 85:
                        list.Add(new UniversalBundleRequest("_nine_square_sherlock_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 87:
                        list.Add(new UniversalBundleRequest("_nine_square_panda_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                    case 110:
                    case 113:
                    case 103:
                        list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileNameTU()));
                        break;
                }
            }
                break;
            case 17: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_match4_2dui", DefMultiLang.GetFileName()));
                break;
            }
            case 4:
            case 5:
            case 18:
            case 63: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                break;
            }
            case 9: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));
                break;
            }
            case 12: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                // Pachislot adds a billing atlas only for slot ids 64 and 73.
                int slot_id = cs_xml_data.getInstance.getSlotID((int)cs_player_self_data.getInstance.table_Info.getBetID());
                switch (slot_id) {
                    case 64:
                        list.Add(new UniversalBundleRequest("_pachislot_billing_atlas", string.Empty));
                        break;
                    case 73:
                        list.Add(new UniversalBundleRequest("_pachislot_billing_pili", string.Empty));
                        break;
                }
                break;
            }
            case 11: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_bingo_2dui", string.Empty));
                list.Add(new UniversalBundleRequest("_bingo_effect_2dui", string.Empty));
                list.Add(new UniversalBundleRequest("_bingo_sliced_2dui", string.Empty));
                list.Add(new UniversalBundleRequest("_bingo_helper_2dui", string.Empty));
            }
                break;
            case 14: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));

                // Classic slots add _diamondclassic only for slot id 83.
                int slot_id = cs_xml_data.getInstance.getSlotID((int)cs_player_self_data.getInstance.table_Info.getBetID());
                switch (slot_id) {
                    case 83:
                        list.Add(new UniversalBundleRequest("_diamondclassic", string.Empty));
                        break;
                }
            }
                break;
            case 15: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_scratch_lobby_2dui", string.Empty));
            }
                break;
            case 16: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                break;
            }
            case 20: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));
            }
                break;
            case 21: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));
            }
            break;
            case 22: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
            }
                break;
            case 23: {
                list.Add(new UniversalBundleRequest("_in_game_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_lobby_lang_2dui", DefMultiLang.GetFileName()));
                list.Add(new UniversalBundleRequest("_slot_2dui", DefMultiLang.GetFileName()));
            }
            break;
            // An unknown game id still gets the shared and big-icon bundles and the activity
            // bundles; only the game-specific part is left out, and an error is logged.
            default: {
                Debug.LogError("GetUIBundleRequests() 下的 GameID 不應該跑到 default");
                break;
            }
        }

        // The union-battle bundles are added for every game whenever that activity's state check
        // passes.
        if (cs_main.getInstance.getActivityMng.CheckActivityState(GameActivityID.UnionBattle)) {
            list.Add(new ActivityBundleRequest("unionsbattle_ingame_2dui"));
            list.Add(new ActivityBundleRequest("unionsbattle_ingame2_2dui"));
            list.Add(new ActivityBundleRequest("unionsbattle_reward_2dui"));
            list.Add(new ActivityBundleRequest("unionsbattle_rewardbg_2dui"));
            list.Add(new ActivityBundleRequest("unionsbattle_top_2dui"));
        }

        return list;
    }

    /// <summary>
    /// Gathers theme names from three sources: lobby entries marked IsBig, big-icon machines in
    /// XmlBigIconMachineList, and other-game lobby entries. Slot and scratch lobby entries take the
    /// theme of the game they point to, while Other and House entries use their own Theme. Each
    /// collected name becomes one BigIconBundleRequest, in the order collected.
    /// </summary>
    List<BundleRequest> GetBigIconBundleRequests() {
        List<string> themes = new List<string>();
        foreach (KeyValuePair<int, cs_lobby_data_xml> item in cs_xml_data.getInstance.XmlLobbyDataDic) {
            cs_lobby_data_xml data = item.Value;
            if (data.IsBig) {
                string theme = null;
                // A machine type with no case leaves theme as null, which is still passed to
                // ExAdd.
                switch (data.Type) {
                    case cs_lobby_data_xml.MachineType.Slot:
                        theme = cs_xml_data.getInstance.getSlotData(data.getGame_id).getThemeName;
                        break;
                    case cs_lobby_data_xml.MachineType.Scratch:
                        theme = cs_xml_data.getInstance.getScratchData(data.getGame_id).getThemeName;
                        break;
                    case cs_lobby_data_xml.MachineType.Other:
                        theme = data.Theme;
                        break;
                    case cs_lobby_data_xml.MachineType.House:
                        theme = data.Theme;
                        break;
                }
                themes.ExAdd(theme);
            }
        }

        foreach (int gameId in cs_xml_data.getInstance.XmlBigIconMachineList) {
            cs_slots_data_xml data = cs_xml_data.getInstance.getSlotData(gameId);
            // Expects slot data for each listed id; an entry is added only when that data is
            // itself flagged IsBig.
            if (data.IsBig) {
                themes.ExAdd(data.getThemeName);
            }
        }

        foreach (KeyValuePair<int, cs_othergame_lobby_xml> item in cs_xml_data.getInstance.XmlOthergameLobbyDic) {
            cs_othergame_lobby_xml data = item.Value;
            if (data.IsBig) {
                themes.ExAdd(data.Theme);
            }
        }

        List<BundleRequest> temp = new List<BundleRequest>();
        themes.ForEach(x => {
            temp.Add(new BigIconBundleRequest(x));
        });
        return temp;
    }

    /// <summary>
    /// 伺服器連線完成 切換房間
    /// </summary>
    public override void onSvrConnectSuccess() {
        // Runs when the server connection succeeds and always sends the login first. If the
        // controller for the current game id is in change-room mode, it puts the loader back into
        // LOGIN_DATA so that Update repeats the join and sit-down steps, and it clears
        // isChangeRoom so that FixedUpdate stops retrying. Game ids with no case only send the
        // login.
        if (GameConfig.DEBUG) {
            Debug.Log("Loading : LOAD 切換房間");
        }
        // 送登入
        cs_net_sender.getInstance.sendLogin();
        switch (cs_player_self_data.getInstance.table_Info.game_id) {
            case 3:
            case 10:
            case 13:
            case 17:
            case 25: {
                if (cs_main.getInstance.getCsGc.isChangeRoom) {
                    // Goes through the static instance rather than this, and skips the state
                    // change when no loader exists.
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    // Cleared even when no loader instance exists, which also ends the FixedUpdate
                    // retry for this controller.
                    cs_main.getInstance.getCsGc.isChangeRoom = false;
                }
            }
                break;
            case 7: {
                if (cs_main.getInstance.getCsMc.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsMc.isChangeRoom = false;
                }
            }
                break;
            case 8:
            case 19:
            {
                if (cs_main.getInstance.getCsNSc.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsNSc.isChangeRoom = false;
                }
            }
                break;
            case 4: {
                if (cs_main.getInstance.getCsBjc.isChangeRoom) {

                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsBjc.isChangeRoom = false;
                }
            }
                break;
            case 5: {
                if (cs_main.getInstance.getCsRc.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsRc.isChangeRoom = false;
                }
            }
                break;
            case 9: {
                if (cs_main.getInstance.getCs5Poker.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCs5Poker.isChangeRoom = false;
                }
            }
                break;
            case 12: {
                if (cs_main.getInstance.getCsPachiSlot.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsPachiSlot.isChangeRoom = false;
                }
            }
            break;
            case 14: {
                if (cs_main.getInstance.getCsClassic.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsClassic.isChangeRoom = false;
                }
            }
            break;
            case 21: {
                if (cs_main.getInstance.getCsFishHunter.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsFishHunter.isChangeRoom = false;
                }
            }
            break;
            case 23: {
                if (cs_main.getInstance.getFH2Services.isChangeRoom) {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null) {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getFH2Services.isChangeRoom = false;
                }
            }
            break;
            case 24:
            {
                if (cs_main.getInstance.getCsCandyplanet.isChangeRoom)
                {
                    cs_load_main inst = cs_load_main.getInstance;
                    if (inst != null)
                    {
                        inst.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
                    }
                    cs_main.getInstance.getCsCandyplanet.isChangeRoom = false;
                }
            }
            break;
        }
    }
    /// <summary>
    /// 伺服器連線關閉
    /// </summary>
    /// <param name="is_client_drive">true = 用戶端</param>
    public override void onSvrConnectClose(bool is_client_drive) {
        // Only logs in debug builds; the loader's state and running coroutines are left as they
        // are.
        if (GameConfig.DEBUG) {
            Debug.LogWarning("load socket Close");
        }
    }

    /// <summary>
    /// 伺服器連線發生錯誤
    /// </summary>
    /// <param name="error_msg">警示視窗訊息</param>
    public override void onSvrConnectError(string error_msg) {
        // Likewise only logs in debug builds; error_msg is not shown or stored here.
        if (GameConfig.DEBUG) {
            Debug.LogWarning("load socket error");
        }
    }
}
