/// <summary>
/// 創建遊戲物件，載入遊戲用檔案，初始化遊戲相關內容
/// </summary>

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TcpNet;
using System;

// 電子遊戲主流程
public class cs_xiangqimj_main : cs_proc_base
{
    private cs_player_self_data _playerSelfData;
    /// <summary>
    /// Counts FixedUpdate steps between jackpot info requests. V_Start resets it to 0.
    /// </summary>
    int _ping_jp_timer;
    /// <summary>
    /// Id of the pending auto-spin skip coroutine, where 0 means none is pending.
    /// </summary>
    int _autoSpinSkipID;

    private GameObject _rootGameObj;                                        //GameRoot Object
    private GameObject _rootPlates;                                         //Plate GameObject
    private GameObject _rootWinTxt;                                         //WinTxt 
    private cs_xiangqimj_manager _gameManager;								//Game Logic Manager

    private cs_ngui_xiangqimj_menu _NguiUIMenu;				                //遊戲的主機介面
    private PanelTopBarControl _cs_ngui_top_bar;                            //上層介面
    private cs_ngui_side_bar _cs_ngui_side_bar;                             //側邊欄      
    private cs_ngui_rename _cs_ngui_rename;                                 //改名介面
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;                   //儲值介面
    public cs_xiangqimj_manager GetManager
    {
        get { return _gameManager; }
    }

    public cs_ngui_xiangqimj_menu GetNguiMenu { get { return _NguiUIMenu; } }
    public PanelTopBarControl GetNguiTopBar { get { return _cs_ngui_top_bar; } }
    public cs_ngui_side_bar GetNguiSideBar { get { return _cs_ngui_side_bar; } }
    public cs_ngui_rename GetNguiRename { get { return _cs_ngui_rename; } }
    public cs_ngui_InAppPurchase GetNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }
    private bool _isTournament = false;
    public bool IsTournament { get { return _isTournament; } }
    private int _tournament_id = 0;                                         //記錄_tournament_id
    /// <summary>
    /// Accumulates seconds in Update and is reset after each tournament rank request.
    /// </summary>
    private float _UpdateTournamentUITimer = 0.0f;                          //Tournament Timer
    private cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame = null;    //tournament_inGame Class
    public cs_ngui_tournament_inFishHunterGame GetNguiTournamentInGame { get { return _cs_ngui_tournament_inGame; } }

    // Union's Battle
    protected bool _isUnionsBattle = false;                                       //記錄_unionsbattle_id
    private cs_ngui_unionsbattle_inGame _cs_ngui_unionsbattle_inGame = null;      //unionsbattle_inGame Class
    public cs_ngui_unionsbattle_inGame getNguiUnionsBattleInGame { get { return _cs_ngui_unionsbattle_inGame; } }
    // 工會系統
    private cs_ngui_club _cs_ngui_club;                                     //工會介面
    public cs_ngui_club GetNguiClub { get { return _cs_ngui_club; } }

    // 登入選項
    private cs_ngui_login_type _cs_ngui_login_type;                         // 登入選項介面
    // 簡訊驗證登入
    private cs_ngui_phone_login _cs_ngui_phone_login;                       // 簡訊驗證登入介面


    /// <summary>
    /// Assigned at the end of Awake and cleared in V_Destroy. The getter logs an error in debug
    /// builds when it is null but still returns null.
    /// </summary>
    private static cs_xiangqimj_main _instance = null;        //this class USE GetInstance
    public static cs_xiangqimj_main getInstance
    {
        get
        {
            if (_instance == null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("slot main instance == null");
                }
            }
            return _instance;
        }
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// 創建遊戲內使用的物件
    /// </summary>
    void Awake()
    {
        // Initialises HOTween before any UI is built. V_Destroy later pauses and kills all tweens.
        Holoville.HOTween.HOTween.Init(true, true, true);

        _playerSelfData = cs_player_self_data.getInstance;

        // Requires an object named "Game" in the scene. GameObject.Find returns null otherwise,
        // and the GetComponent call below then throws.
        _rootGameObj = GameObject.Find("Game");
        _gameManager = _rootGameObj.GetComponent<cs_xiangqimj_manager>();

        _rootWinTxt = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/Game");  //讓WinTile與Ticket一起Scale

        // UI
        _NguiUIMenu = new cs_ngui_xiangqimj_menu(_gameManager, (cs_main.getInstance.getCsAM).GameBundle.GetGameObject("panelMenu"));
        _NguiUIMenu.create(DefNguiNameID.XIANGQIMJ_MENU, true);
        // Parents the menu panel under the game root, so it is grouped with the plates and
        // background created later.
        _NguiUIMenu.panelGameObj.transform.parent = _rootGameObj.transform;

        // PanelTopBarControl 
        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show();

        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        // Registers this side bar as the content of the shared side bar manager.
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

        // 登入選項
        _cs_ngui_login_type = new cs_ngui_login_type(true);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);

        //登入介面
        _cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        //QQ 登入綁定手機號碼
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

        //-----------------
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        //工會
        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);

        // 檢查是否有聯盟戰
        if (cs_main.getInstance.getActivityMng.CheckActivityState(17))
        {
            // Activity 17 decides whether the unions battle UI is built. V_Destroy reads the same
            // flag to decide whether to destroy that UI.
            _isUnionsBattle = true;
        }

        if (_isUnionsBattle)
        {
            var _agbManager = cs_main.getInstance.getCsAM;  //Class: cs_g_assetbundle_manager
            if (_agbManager != null)
            {
                _cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(110001, 22, false);
                _cs_ngui_unionsbattle_inGame.create(DefNguiNameID.UNIONSBATTLE_INGAME, true);
            }
        }
        //--------------------

        //載入遊戲
        LoadPatchData();
        //載入結束

        cs_main.getInstance.getPM.objProcNow = this;
        // Registers this object as the current process first, and only then publishes the static
        // instance.
        _instance = this.gameObject.GetComponent<cs_xiangqimj_main>(); //USE GetInstance
    }

    /// <summary>
    /// disable物件在此隱藏
    /// </summary>
    protected override void V_Start()
    {
        _playerSelfData.canGetDayReward = false;
        cs_main _cs_main = cs_main.getInstance;

        // Requests jackpot info once immediately. Resetting the timer makes the periodic request
        // in FixedUpdate count from zero.
        cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GetLocaleTempo());

        _ping_jp_timer = 0;

        //BG Music
        _cs_main.getCsAudioM.playBGMusic(3);
        _cs_main.getCsAudioM.closeBGMusicVol(false);

        cs_net_sender_xiangqimj.getInstance.SendJoin();

        ArrayList _dataList;

        // PlayerLV notice list is net id, main level, then 0.
        _dataList = new ArrayList();
        _dataList.Add(cs_player_self_data.getInstance.net_id);
        _dataList.Add(cs_player_self_data.getInstance.full_show_info.main_level);
        _dataList.Add(0);

        PlayInfoSubject.Instance.SubjectNotify(NoticeType.PlayerLV, _dataList);

        _dataList = new ArrayList();
        _dataList.Add(cs_player_self_data.getInstance.net_id);
        _dataList.Add(cs_player_self_data.getInstance.full_show_info.money);

        PlayInfoSubject.Instance.SubjectNotify(NoticeType.PlayerMoney, _dataList);

        // Passes the game manager to the object returned by getCsXiangqiMJ.
        cs_main.getInstance.getCsXiangqiMJ.SetManager(_gameManager);
    }

    // before game object was destroyed
    protected override void V_Destroy()
    {
        _cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();

        // The tournament UI is destroyed only when the flag is set, which matches its creation in
        // LoadPatchData.
        if (_isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }

        _cs_ngui_club.destroy();
        _NguiUIMenu.destroy();

        //登入選項
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();
        if (_isUnionsBattle)
        {
            _cs_ngui_unionsbattle_inGame.destroy();
        }

        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();

        // 卸載FX Music
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

        // 清除動畫 for Buff daely
        Holoville.HOTween.HOTween.Pause();
        // Pause then Kill stops and removes every HOTween tween, so none keeps animating after the
        // scene objects are gone.
        Holoville.HOTween.HOTween.Kill();

        //活動UI光圈
        cs_main.getInstance.getActivityMng.DestoryActivityUI();
        // Clearing the instance makes getInstance return null after destruction.
        _instance = null;

        if (GameConfig.DEBUG)
        {
            Debug.Log("in game was destroyed");
        }
    }

    private void Update()
    {
        //Tournament
        if (GameConfig.TOURNAMENT_LOBBY)
        {
            // Each frame updates the tournament timer UI. Once more than 3 seconds have
            // accumulated, the cached rank info is cleared and a fresh ranking request (action 4)
            // is sent; at 60 fps that is roughly every 181 frames.
            if (_isTournament && _cs_ngui_tournament_inGame != null)
            {
                _cs_ngui_tournament_inGame.timeUpdate();

                _UpdateTournamentUITimer += Time.deltaTime;
                if (_UpdateTournamentUITimer > 3.0f)
                {
                    _UpdateTournamentUITimer = 0.0f;
                    cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
                    cs_net_sender.getInstance.sendClientAction((uint)GAME_ID.TOURNAMENT, 4, _tournament_id);
                }
            }
        }
    }

    void FixedUpdate()
    {
        //活動圖案
        cs_main.getInstance.getActivityMng.FixedUpdate();

        // Counts 250 fixed steps, then requests jackpot info and resets the counter. At Unity's
        // default fixed timestep of 0.02 s this is about every 5 seconds.
        if (_ping_jp_timer < 250)
        {
            _ping_jp_timer++;
            if (_ping_jp_timer >= 250)
            {
                cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GetLocaleTempo());
                _ping_jp_timer = 0;
            }
        }
    }
   
    /// <summary>
    /// 載入Asset Bundle內的東西
    /// </summary>
    private void LoadPatchData()
    {
        var _agbManager = cs_main.getInstance.getCsAM;  //Class: cs_g_assetbundle_manager

        if (_agbManager != null)
        {
            //Create Plate Begin
            _rootPlates = GameObject.Instantiate(_agbManager.GameBundle.GetGameObject("PlatePanel")) as GameObject;
            _rootPlates.transform.parent = _rootGameObj.transform;
            _rootPlates.transform.localScale = Vector3.one;

            GameObject _Plate = _agbManager.GameBundle.GetGameObject("PlateFront");
            // Front plates are created first, then the status is set to Idle, and back plates are
            // created after that.
            _gameManager.CreatFrontPlates(_rootPlates, _Plate);
            _gameManager.SetGameStatus(cs_xiangqimj_manager.GameStatus.Idle);
            _gameManager.CreateBackPlates(_rootPlates, _agbManager.GameBundle.GetGameObject("PlateBack"));
            //Create End

            //Create Background
            var _background = GameObject.Instantiate(_agbManager.GameBundle.GetGameObject("PanelBackground")) as GameObject;
            _background.transform.parent = _rootGameObj.transform;
            _background.transform.localScale = Vector3.one;
            //Create End

            //Create WinTxt
            var _particle = _agbManager.GameBundle.GetGameObject("PanelWinTxt");
            // Win text goes under the UI-layer object found in Awake, not under the game root.
            _gameManager.CreateWinTxt(_rootWinTxt, _particle);
            //Create End

            // 載入音樂
            (cs_main.getInstance.getCsAudioM).loadPatchData(_agbManager.GameBundle.GetGameObject("patch_music"));

            //載入MsgCoin 與 Reward
            cs_g_message_manager.AddSkin(MsgSkin.ParticleCoin, _agbManager.GameBundle.GetGameObject("particleCoin"));
            cs_g_message_manager.AddSkin(MsgSkin.MessageXiangqimjReward, _agbManager.GameBundle.GetGameObject("PanelReward"));

            // 是否為錦標賽
            int _is_tournament = cs_xml_data.getInstance.getXiangqiMJData(1).getIsTournament;
            if (
                (_is_tournament == 1) &&
                cs_xml_data.getInstance.isTournamentOpen() &&
                cs_xml_data.getInstance.getGameIsTournament(6)
                )
            {
                _isTournament = true;
            }
            else
            {
                _isTournament = false;
            }
            // 進錦標賽場
            if (_isTournament)
            {
                // The null check stops a second call from creating another tournament UI.
                if (_cs_ngui_tournament_inGame == null)
                {
                    // 錦標賽 Infomartion
                    _tournament_id = cs_xml_data.getInstance.getTournamentIDByGameType(6);
                    _cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(_tournament_id, 22);
                    _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
                    _cs_ngui_tournament_inGame.setPosition(6f, 6f);
                }
            }

            //Clear Buffer
            _agbManager.clearBuffer();
        }
    }


    //--------------------------------------------------
    /// <summary>
    /// 當玩家看離開按鈕時
    /// </summary>
    public void LeaveGame()
    {
        _gameManager.TryToLeaveGame();
    }

    /// <summary>
    /// 檢查是否要跳過Message
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        // Disabling cancels only when the given id is the pending one. Enabling first stops any
        // pending wait, then starts a new one only if auto spin, the skip option and a positive
        // skip time all hold. For example, enabling 9 while 3 is pending stops 3 and starts
        // waiting for 9.
        if (enable == false)
        {
            if (_autoSpinSkipID == _ID)
            {
                // StopCoroutine with a string only stops coroutines that were started by the same
                // string, which is why StartCoroutine also uses the name.
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
        }
        else
        {
            if (_autoSpinSkipID != 0)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
            }
            if (cs_main.getInstance.getCsXiangqiMJ.AutoSpin && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0f)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    /// <summary>
    /// 由STATUS判斷是否跳過
    /// </summary>
    /// <param name="SkipType">STATUS類型</param>
    /// <param name="MsgTypeID"></param>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        // A skip happens only if the pending id equals SkipType, the per-type skip flag is set,
        // the current message type matches MsgTypeID, and the message object implements the skip
        // interface. Only then does it return true.
        if (_autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {
            cs_ngui_message_autospinskip_interface _msgSAS = null;
            _msgSAS = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (_msgSAS != null)
            {
                _msgSAS.checkAutoSpinSkip();
                return true;
            }
        }
        return false;
    }

    IEnumerator callbackAutoSpinSkipMsg()
    {
        // A non-positive time ends the wait at once and clears the pending id.
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0f)
        {
            _autoSpinSkipID = 0;
            yield break;
        }
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

        // Rechecked after the wait, because the player may have turned auto spin or the skip
        // option off in the meantime.
        if (cs_main.getInstance.getCsXiangqiMJ.AutoSpin == false || cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == false)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        // 巨獎
        if (_autoSpinSkipID == 9)
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
        }
        // 中小獎
        else
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 122);
        }
        // The pending id is cleared whether or not a message was actually skipped.
        _autoSpinSkipID = 0;
        yield break;
    }
}
