/*
 * Runs one session of the bingo table. Awake gathers shared singletons, builds the menu, bar,
 * login and club panels plus optional boss, union and tournament panels, and instantiates the
 * plate, wheel, background and win-text assets from the game bundle under the object named "Game".
 * Server replies arrive through SetInitData, DoShuffle, DoSpin, ReflashFreeTicket and nextState;
 * these store the bet, plate and free-ticket arrays and pass display work to the manager. Player
 * actions check the manager's curStatus, send a request and move the status to a waiting value, so
 * a second request cannot go out before the first is answered. Update and FixedUpdate handle the
 * shuffle timeout, tournament rank refresh, jackpot pings and auto-spin timing, and V_Destroy
 * tears the panels down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_mjbingo_main : cs_proc_base
{
    /// <summary>
    /// Singleton slot, set only at the end of Awake and cleared in V_Destroy, so getInstance
    /// returns null outside that window and logs an error in debug builds.
    /// </summary>
    static cs_mjbingo_main _instance = null;

    public GameObject _mj_game;

    public cs_mjbingo_manager        Manager;
    public cs_mjbingo_control        Control;
	

    /// <summary>
    /// A shuffle ends only when both conditions hold: SendShuffle sets _shuffling, and DoShuffle
    /// sets _shuffleBack once the server's new plate arrives. _shuffleTimer measures the minimum
    /// time the shuffle button stays disabled.
    /// </summary>
    bool _shuffling = false;
    bool _shuffleBack = false;
    float _shuffleTimer = 0;
	
    /// <summary>
    /// Replaced as a whole by SetInitData and again by each DoShuffle reply.
    /// </summary>
    public int[] _plate_symbol;

    /// <summary>
    /// _betbuffer and _freeticket are parallel arrays read at the same _current_bet_index, giving a
    /// bet value and its free-ticket count. Their lengths come from separate server arrays, so the
    /// index checks below test both lengths.
    /// </summary>
    public uint[] _betbuffer;
	public int[] _freeticket;

    cs_player_self_data _playerSelfData;

    int         _current_bet_index;
    /// <summary>
    /// Counts FixedUpdate steps between jackpot-info requests and resets to 0 after every 250th
    /// step.
    /// </summary>
    int         _ping_jp_timer;
    bool        _isTournament;
    /// <summary>
    /// Seconds accumulated since the last tournament rank request.
    /// </summary>
    float _reflashTimer;
    int _tournament_id;
    bool _isBossFight;
    protected bool _isUnionsBattle;
    //script
    //=== [UI] ===
    cs_ngui_mjbingo_menu _cs_ngui_mjbingo_menu;
    PanelTopBarControl _cs_ngui_top_bar;
    cs_ngui_side_bar _cs_ngui_side_bar;
    cs_ngui_rename _cs_ngui_rename;
    cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    cs_ngui_bossFight_inGame _cs_ngui_bossFight_inGame;
    cs_bossfight_data _cs_bossfight_data;
    cs_ngui_unionsbattle_inGame _cs_ngui_unionsbattle_inGame;
    cs_ngui_paytable _cs_ngui_paytable;
    cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame;
    cs_ngui_club _cs_ngui_club;
    cs_ngui_login_type _cs_ngui_login_type;
    cs_ngui_phone_login _cs_ngui_phone_login;

    /// <summary>
    /// Loaded once in Awake for this game id. A bet value missing from this map makes isBetUnusble
    /// treat the bet as open and log an error.
    /// </summary>
    Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;//Key is bet

    bool testOtherFlag = false;

    int _game_id = -1;
    int _autoSpinSkipID = 0;

    private Vector3 _hidePos = new Vector3(100000f, 100000f, 100000f);
    private int _curBossState = -1;

    public int Current_bet_index { get { return _current_bet_index; } }

    public bool IsTournament { get { return _isTournament; } }

    public cs_ngui_mjbingo_menu getNguiMJBingoMenu { get { return _cs_ngui_mjbingo_menu; } }
    public PanelTopBarControl getNguiTopBar { get { return _cs_ngui_top_bar; } }

    public cs_ngui_side_bar getNguiSideBar { get { return _cs_ngui_side_bar; } }

    public cs_ngui_rename getNguiRename { get { return _cs_ngui_rename; } }

    public cs_ngui_InAppPurchase getNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }

    public cs_ngui_bossFight_inGame getNguiBossFightInGame { get { return _cs_ngui_bossFight_inGame; } }

    public cs_ngui_unionsbattle_inGame getNguiUnionsBattleInGame { get { return _cs_ngui_unionsbattle_inGame; } }

    public cs_ngui_paytable getNguiPayTable { get { return _cs_ngui_paytable; } }

    public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame { get { return _cs_ngui_tournament_inGame; } }

    public cs_ngui_club getNguiClub { get { return _cs_ngui_club; } }

    public static cs_mjbingo_main getInstance
    {
        get
        {

            if (_instance == null && GameConfig.DEBUG)
                Debug.LogError("slot main instance == null");
            return _instance;
        }
    }

    /// <summary>
    /// The order matters. The game id has to be read before the bet settings are loaded. The boss
    /// and union flags have to be set before their panels are built. Manager has to be fetched from
    /// "Game" before loadPatchData, which parents assets under it and writes into it.
    /// </summary>
    void Awake()
    {
		Holoville.HOTween.HOTween.Init(true, true, true);

        _playerSelfData  = cs_player_self_data.getInstance;
        Control = cs_main.getInstance.getCsMJBingo;
        // This game id keys the bet settings, the union panel and the max-limit lookup in
        // goBetNumber.
        _game_id = _playerSelfData.table_Info.game_id;

        _betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(_game_id, 1);
        
        _cs_bossfight_data = cs_main.getInstance.getBossFightData;

        // Each flag becomes true when the activity manager reports that numbered activity as
        // active. The flags are never cleared here, and they gate panel creation and teardown.
        if (cs_main.getInstance.getActivityMng.CheckActivityState(14))
        {
            _isBossFight = true;
        }

        if (cs_main.getInstance.getActivityMng.CheckActivityState(17))
        {
            _isUnionsBattle = true;
        }

        _mj_game = GameObject.Find("Game");
        Manager    = _mj_game.GetComponent<cs_mjbingo_manager>();
        
        _cs_ngui_mjbingo_menu = new cs_ngui_mjbingo_menu(cs_main.getInstance.getCsAM.GameBundle.GetGameObject(MJBingoRequest.Key.panel_menu.ToString()));
        _cs_ngui_mjbingo_menu.create(DefNguiNameID.MJBINGO_MENU, true);

        //top bar
        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show();
        
        //side bar
        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
        //login type
        _cs_ngui_login_type = new cs_ngui_login_type(true);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);
        _cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;
        //maskName
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);
        //in App purchase
        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        if (_isBossFight)
        {
            _cs_ngui_bossFight_inGame = new cs_ngui_bossFight_inGame(false);
            _cs_ngui_bossFight_inGame.create(DefNguiNameID.BOSSFIGHT_INGAME, true);
            _cs_ngui_bossFight_inGame.CbSetBossState = SetBossState;
            _cs_ngui_bossFight_inGame.CbGateClose = BossGateClosed;
            _cs_bossfight_data = cs_main.getInstance.getBossFightData;
            InGameBossData data = _cs_bossfight_data.InGameBossData;
            // Boss UI is restored only for a live session: a nonzero id and a state above 0 that
            // is not END. Any other stored data hides the boss panel.
            if (data.SessionId != 0 && data.State > 0 && data.State != (int)BossData.State.END)
            {
                SetBossState(data.SessionId, data.State);
            }
            else
            {
                HideBoss();
            }
        }

        // The union panel is created only when the bundle manager exists, so
        // _cs_ngui_unionsbattle_inGame can stay null even with the flag set. V_Destroy checks for
        // that.
        if(_isUnionsBattle)
        {
            cs_g_assetbundle_manager _cs_bundle_manager = cs_main.getInstance.getCsAM;
            if(_cs_bundle_manager != null)
            {
                _cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(1, _game_id, false);
                _cs_ngui_unionsbattle_inGame.create(DefNguiNameID.UNIONSBATTLE_INGAME, true);
            }
        }

        //club
        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);
        
        // This must run after _mj_game and Manager are assigned, because loadPatchData parents the
        // new instances under _mj_game and fills Manager's fields.
        loadPatchData();
        
        // Registers this object as the current proc with the proc manager before the singleton
        // slot is filled.
        cs_main.getInstance.getPM.objProcNow = this;
        _instance = this.gameObject.GetComponent<cs_mjbingo_main>();
    }

    /// <summary>
    /// Per-session start. It blocks the daily reward, requests jackpot info and restarts the ping
    /// counter from 0, starts the music, joins the table, pushes level and money to UI subscribers,
    /// and clears the spin flags.
    /// </summary>
    protected override void V_Start()
    {
        _playerSelfData.canGetDayReward = false;

        cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GetLocaleTempo());
        _ping_jp_timer = 0;

        cs_main.getInstance.getCsAudioM.playBGMusic(3);
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

        
        cs_net_sender_mjbingo.getInstance.sendJoin(2);

        // Notification payloads are positional lists: net id, main level and 0 for the level
        // refresh; net id and money for the money refresh.
        ArrayList data;
        data = new ArrayList();
        data.Add(_playerSelfData.net_id);
        data.Add(_playerSelfData.full_show_info.main_level);
        data.Add(0);
        PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.NotifyType.LevelRefresh, data);

        //initPlayerDataUpdate
        data = new ArrayList();
        data.Add(_playerSelfData.net_id);
        data.Add(_playerSelfData.full_show_info.money);
        PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.NotifyType.MoneyRefresh, data);

        // Clearing isAutoSpin stops FixedUpdate from firing a spin that is left armed from earlier
        // state.
        Control.isAutoSpin = false;
        Control.AutoSpinSwitch = false;
        Control.isSpin = false;
    }

    /// <summary>
    /// Every panel created unconditionally in Awake is destroyed here. The optional panels are
    /// destroyed only when the flags or null checks show they were built.
    /// </summary>
    protected override void V_Destroy()
    {
        _cs_ngui_mjbingo_menu.destroy();
        _cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        

        // The paytable is created lazily by showPaytable, so it may never exist.
        if(_cs_ngui_paytable != null)
        {
            _cs_ngui_paytable.destroy();
        }

        // The tournament panel exists only when loadPatchData set _isTournament, and both are
        // decided in the same branch.
        if (_isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }


        _cs_ngui_club.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();

        // Boss data held for this session is cleared before its panel is destroyed.
        if (_isBossFight && _cs_ngui_bossFight_inGame != null)
        {
            _cs_bossfight_data.ClearInGameData();
            _cs_ngui_bossFight_inGame.destroy();
        }

        if(_isUnionsBattle && _cs_ngui_unionsbattle_inGame != null)
        {
            _cs_ngui_unionsbattle_inGame.destroy();
        }


        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

		// Pauses and then kills all running HOTween tweens.
		Holoville.HOTween.HOTween.Pause();
		Holoville.HOTween.HOTween.Kill();
        cs_main.getInstance.getActivityMng.DestoryActivityUI();

        // From here on getInstance returns null.
        _instance = null;
        if(GameConfig.DEBUG)
            Debug.Log("in game was destroyed");
    }

    /// <summary>
    /// Per-frame work: tournament timer and rank polling, ending a shuffle, and ticking the club
    /// and boss panels.
    /// </summary>
    void Update()
    {
        if(GameConfig.TOURNAMENT_LOBBY)
        {
            if (_isTournament && _cs_ngui_tournament_inGame != null)
            {
                _cs_ngui_tournament_inGame.timeUpdate();

                // Once more than 3 s have passed, the cached rank info is dropped and the top
                // ranks are requested again. At 60 fps that is about every 181 frames.
                _reflashTimer += Time.deltaTime;
                if (_reflashTimer > 3.0f)
                {
                    _reflashTimer = 0f;
                    cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
                    cs_net_sender.getInstance.sendClientAction(
                        (int)cs_net_sender.ERROR_CODE_TYPE.REQUEST_TOURNE_INFO,
                        (int)cs_net_sender.tournament_type.GET_RANK_TOP,
                        _tournament_id );
                }
            }
        }

        if (_shuffling == true)
        {
            _shuffleTimer += Time.deltaTime;
            // If the reply comes after 0.4 s, the shuffle still ends at 1.5 s. If it comes at 2 s,
            // the shuffle ends on the first frame after it arrives. If it never comes, curStatus
            // stays waitShuffle and further spins and shuffles are refused.
            if (_shuffleTimer >= 1.5f && _shuffleBack == true)
            {
                _shuffling = false;
                _shuffleTimer = 0f;

                ArrayList data = new ArrayList();
                data.Add(false);
                GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyType.setShuffleButton, data);
                Manager.curStatus = cs_mjbingo_manager.GameStatus.Idle;
            }
        }

        if(_cs_ngui_club != null)
        {
            _cs_ngui_club.Update();
        }

        if (_cs_ngui_bossFight_inGame != null)
        {
            _cs_ngui_bossFight_inGame.Update();
        }
    }

    /// <summary>
    /// Fixed-step work: the activity manager tick, jackpot pings and the auto-spin countdown.
    /// </summary>
    void FixedUpdate()
    {
        cs_main.getInstance.getActivityMng.FixedUpdate();
        
        // The counter climbs to 250, a jackpot request is sent, and it starts again from 0.
        if (_ping_jp_timer < 250)
        {
            _ping_jp_timer++;
            if (_ping_jp_timer >= 250)
            {
                cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GetLocaleTempo());
                _ping_jp_timer = 0;
            }
        }

        // While auto-spin is armed, AutoSpinTimer grows by one each step. A spin is sent only once
        // the delay is reached and the manager is Idle. isAutoSpin is cleared first, so each
        // arming produces at most one onSpin call.
        if (Control.isAutoSpin == true)
        {
            Control.AutoSpinTimer++;
            if (Control.AutoSpinTimer >= Control.AutoSpinDelayFrame && Manager.curStatus == cs_mjbingo_manager.GameStatus.Idle)
            {
                Control.isAutoSpin = false;
                onSpin(true);
            }
        }
    }
    
    /// <summary>
    /// A spin is sent only when three checks pass: the player can pay (free ticket or money), the
    /// manager is Idle, and the current bet is unlocked. Switching to waitSpin blocks repeat
    /// presses until the manager leaves that state.
    /// </summary>
    public void onSpin(bool auto)
    {
        if(checkMoneyEnough())
        {
            // Precedence makes this read (!isBetUnusble(...)) == true, so it passes only when the
            // bet is usable. checkMoneyEnough runs first and may already have switched auto-spin
            // off.
            if (Manager.curStatus == cs_mjbingo_manager.GameStatus.Idle && !isBetUnusble(_betbuffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, cs_player_self_data.getInstance.vip_level)==true)
            {
                cs_net_sender_mjbingo.getInstance.sendSpin((int)_betbuffer[_current_bet_index],auto);
                Manager.curStatus = cs_mjbingo_manager.GameStatus.waitSpin;
            }
        }
    }

    public void onFinishSpin()
    {
        cs_net_sender_mjbingo.getInstance.sendFinishSpin();
    }
    public void AskForNextState()
    {
        cs_net_sender_mjbingo.getInstance.sendNextState();
    }

    /// <summary>
    /// Moves one step up and returns to index 0 when it runs off either array or lands on a locked
    /// bet. For example, with bets [10,50,100,500] and only 500 locked, going up from index 2 lands
    /// on 3, finds it locked, and resets to 0.
    /// </summary>
    public void upBetNumber()
    {
        _current_bet_index++;
        if (GameConfig.DEBUG) Debug.Log(_current_bet_index);
        if (_current_bet_index >= _betbuffer.Length)
        {
            _current_bet_index = 0;
        }

        // Guards the _freeticket read below when that array is shorter than _betbuffer.
        if (_current_bet_index >= _freeticket.Length)
        {
            _current_bet_index = 0;
        }

        if (isBetUnusble(_betbuffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, cs_player_self_data.getInstance.vip_level) == true)
        {
            _current_bet_index = 0;
        }

        _cs_ngui_mjbingo_menu.setBetNum((int)_betbuffer[_current_bet_index]);
        _cs_ngui_mjbingo_menu.setFreeTicket((int)_freeticket[_current_bet_index]);
    }

    /// <summary>
    /// targetBet is compared with and assigned to the index, so it is an index, not a bet value.
    /// Moving down jumps straight to the target with no lock check. Moving up steps one index at a
    /// time.
    /// </summary>
    public void goBetNumber(int targetBet)
    {
        if (targetBet < _current_bet_index)
        {
            _current_bet_index = targetBet;

        }
        else
        {
            bool isBreak = false;
            int maxLimitBet = cs_xml_data.getInstance.getMaxLimitBet((int)_playerSelfData.full_show_info.main_level, _game_id, 0);

            // Stepping stops at the end of either array, with the index clamped to the last slot.
            // It also stops at the first locked bet, and then the index becomes the last usable
            // index in the whole array. For example, with bets [10,50,100,500] where only 500 is
            // locked, going from 0 to 3 stops at 3 and picks 2.
            while (_current_bet_index < targetBet)
            {
                _current_bet_index++;

                if (_current_bet_index >= _betbuffer.Length)
                {
                    _current_bet_index = _betbuffer.Length - 1;
                    isBreak = true;
                }
                else if (_current_bet_index >= _freeticket.Length)
                {
                    _current_bet_index = _freeticket.Length - 1;
                    isBreak = true;
                }
                else if (isBetUnusble(_betbuffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, cs_player_self_data.getInstance.vip_level) == true)
                {
                    // The scan overwrites on each usable bet, so the last usable index in array
                    // order wins. It can lie above or below the requested target.
                    for (int i = 0; i < _betbuffer.Length; i++)
                    {
                        if (isBetUnusble(_betbuffer[i], (int)_playerSelfData.full_show_info.main_level, cs_player_self_data.getInstance.vip_level) == false)
                        {
                            _current_bet_index = i;
                        }
                    }
                    isBreak = true;
                }

                if (isBreak)
                {
                    break;
                }
            }
        }

        _cs_ngui_mjbingo_menu.setBetNum((int)_betbuffer[_current_bet_index]);
        _cs_ngui_mjbingo_menu.setFreeTicket((int)_freeticket[_current_bet_index]);
    }

    //初始化，會載入該機台所有需要的皮膚Prefab
    private void loadPatchData()
    {
        // Without a bundle manager nothing is loaded, Manager.isOK is not set and the tournament
        // flag stays false.
        cs_g_assetbundle_manager _cs_bundle_manager = cs_main.getInstance.getCsAM;
        if (_cs_bundle_manager != null)
        {
            GameObject instTmp;

            //===PLATE===
            instTmp = GameObject.Instantiate(_cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.panel_plate.ToString())) as GameObject;
            // Setting parent keeps the world transform, so the local scale is reset to one after
            // reparenting under "Game".
            instTmp.transform.parent = _mj_game.transform;
            instTmp.transform.localScale = Vector3.one;
            Manager.GameinPlate = instTmp.transform;

            GameObject myPlateObject = _cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.plate.ToString());
            Manager.CreatPlate(myPlateObject); 

            //===WHEEL===
            instTmp = GameObject.Instantiate(_cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.panel_wheel.ToString())) as GameObject;
            instTmp.transform.parent = _mj_game.transform;
            instTmp.transform.localScale = Vector3.one;
            // The wheel panel sits at a fixed local offset. Its child named "Wheel" becomes the
            // moving part, and Transform.Find returns null if that child is missing.
            instTmp.transform.localPosition = new Vector3(5.0f, -272.0f, 0f);
            Manager.GameinWheel = instTmp.transform;
            Manager.GameinWheelMove = instTmp.transform.Find("Wheel");

            GameObject myWheelObject = _cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.wheel.ToString());
            Manager.CreatWheel(myWheelObject);

            //===BACKGROUND===
            instTmp = GameObject.Instantiate(_cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.panel_background.ToString())) as GameObject;
            instTmp.transform.parent = _mj_game.transform;
            instTmp.transform.localScale = Vector3.one;
            Manager.CreatBG(instTmp);

            //===WINTXT===
            GameObject myWintxtObject = _cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.panel_win_txt.ToString());
            // Unlike the plate, wheel and background panels, the win text is passed to the manager
            // as the bundle object, not as an instance created here.
            Manager.CreatTxt(myWintxtObject);
            //===MUSIC===
            cs_main.getInstance.getCsAudioM.loadPatchData(_cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.patch_music.ToString()));

            // Registers the reward panel as the message skin that the message manager uses for
            // bingo rewards.
            cs_g_message_manager.AddSkin(MsgSkin.MessageBingoReward, _cs_bundle_manager.GameBundle.GetGameObject(MJBingoRequest.Key.panel_reward.ToString()));

            //===Tournament===
            int isTournament = cs_xml_data.getInstance.getMJBingoData(1).getIsTournament;
            // All three must hold: the table's XML flag equals 1, tournaments are open, and game
            // type 4 is marked as a tournament game.
            if (isTournament == 1 && cs_xml_data.getInstance.isTournamentOpen() && cs_xml_data.getInstance.getGameIsTournament(4))
            {
                _isTournament = true;
            }
            else
            {
                _isTournament = false;
            }

            // The null check keeps a repeat call from creating a second tournament panel.
            if (_isTournament && _cs_ngui_tournament_inGame == null)
            {
                _tournament_id = cs_xml_data.getInstance.getTournamentIDByGameType(4);
                _cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(_tournament_id, 20);
                _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
                _cs_ngui_tournament_inGame.setPosition(0, 10);
            }
    
            // isOK is set only after every asset has been fetched, and the bundle buffer is
            // cleared last.
            Manager.isOK = true;
            _cs_bundle_manager.clearBuffer();
        }
    }

    /// <summary>
    /// The paytable panel is built on the first call only. The Click notification is sent on every
    /// call.
    /// </summary>
    public void showPaytable()
    {
        if (_cs_ngui_paytable == null)
        {
            _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        }
        PaytableCreateSubject.Instance.SubjectNotify(PaytableCreateSubject.NotifyType.Click, null);
    }

    /// <summary>
    /// A shuffle can start only from Idle. It moves to waitShuffle, disables the shuffle button,
    /// and leaves Update to end it once DoShuffle has answered.
    /// </summary>
    public void SendShuffle()
    {
        if (Manager.curStatus != cs_mjbingo_manager.GameStatus.Idle)
        {
            return;
        }

        cs_net_sender_mjbingo.getInstance.sendShuffle();
        Manager.curStatus = cs_mjbingo_manager.GameStatus.waitShuffle;
        _shuffleTimer = 0f;
        _shuffling = true;
        _shuffleBack = false;

        ArrayList data = new ArrayList();
        data.Add(true);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyType.setShuffleButton, data);
    }

    /// <summary>
    /// Returns true when the bet is locked. If the bet has no settings it returns false (usable).
    /// Condition 1 needs the level or the VIP requirement to be met, and condition 2 needs both.
    /// For example, a bet needing level 10 and VIP 2 is open to a level-12, VIP-0 player under
    /// condition 1 but locked under condition 2.
    /// </summary>
    private bool isBetUnusble(uint bet_value, int main_level , int vip_lv)
    {
        cs_bet_setting_data_xml bets_data = getBetsData(bet_value);
        if(bets_data == null)
        {
            return false;
        }

        // Any other condition value locks the bet and logs an error.
        switch(bets_data.condition)
        {
            case 1: //滿足其中一個條件最高可以押多少錢
                if (main_level >= bets_data.lv || vip_lv >= bets_data.vip_lv)
                {
                    return false;
                }
                break;
            case 2: //兩個條件都要滿足
                if (main_level >= bets_data.lv && vip_lv >= bets_data.vip_lv)
                {
                    return false;
                }
                break;
            default:
                Debug.LogError("BetSettingDatas there is no such open condition");
                return true;
        }

        return true;
    }
    /// <summary>
    /// Returns null and logs an error for a bet value missing from the map, and isBetUnusble then
    /// treats it as usable.
    /// </summary>
    private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
    {
        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }
        Debug.LogError("_betSettingDatas do not have this bet: " + targetBetValue);
        return null;
    }

    //開始時，至少可以押一手
    private int getSuggestBet()
    {
        // The cap is money / 300, raised to at least 1. The pick is the last index in array order
        // whose bet is within the cap and unlocked. For example, money 30000 gives a cap of 100,
        // so bets [10,50,100,500] pick index 2. With money 200 the cap is 1, and with no bet that
        // small the result is 0.
        double maxBetInMyMoney = 1.0f;
        int resultIndex = 0;
        cs_player_full_show_info playerFullInfo = _playerSelfData.full_show_info;
        if (playerFullInfo != null)
        {
            maxBetInMyMoney = playerFullInfo.money / 300.0f; //至少可以壓之上限
            if (maxBetInMyMoney <= 1.0f)
            {
                maxBetInMyMoney = 1.0f;
            }

            // The result defaults to index 0 when no bet fits or the player info is null.
            for (int i = 0; i < _betbuffer.Length; i++)
            {
                if (_betbuffer[i] <= maxBetInMyMoney && isBetUnusble(_betbuffer[i], (int)_playerSelfData.full_show_info.main_level, cs_player_self_data.getInstance.vip_level) == false)
                {
                    resultIndex = i;
                }
            }
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("至少可以讓玩家玩: " + maxBetInMyMoney + " / " + resultIndex);
        }

        return resultIndex;
    }

    //================== Server Call ==========================

    public void SetInitData(uint[] Betdata, int[] PlateData, int[] Amount)
    {
        // Every bet and spin method indexes these arrays, so this server reply has to arrive
        // before any of them run. The manager builds the plate only after the new symbols are
        // stored.
        _plate_symbol = PlateData;
        _betbuffer = Betdata;
        _freeticket = Amount;
        Manager.initPlate();

        
        //==設定初始押注金額
        _current_bet_index = getSuggestBet();
        // The menu shows the suggested bet and its free-ticket count at the same index.
        _cs_ngui_mjbingo_menu.setBetNum((int)_betbuffer[_current_bet_index]);
        _cs_ngui_mjbingo_menu.setFreeTicket((int)_freeticket[_current_bet_index]);
    }

    /// <summary>
    /// Sets _shuffleBack so Update can finish the shuffle once at least 1.5 s have passed since
    /// SendShuffle.
    /// </summary>
    public void DoShuffle(int[] PlateData)
    {
        _plate_symbol = PlateData;
        _shuffleBack = true;
        Manager.Shuffle();
    }

    /// <summary>
    /// The spin result and bet go straight to the manager, which plays the spin.
    /// </summary>
    public void DoSpin(cs_mjbingo_result_data result,uint bet)
    {
        Manager.runSlot(result,bet);    
    }

    /// <summary>
    /// Every slot whose bet equals the given value is updated, including duplicates. The menu
    /// always shows the count for the current index, even when that index was not changed.
    /// </summary>
    public void ReflashFreeTicket(uint bet, int number)
    {
        //沒有這個Bet的時候是不會更動 FreeTicket
        for (int i = 0; i < _betbuffer.Length; i++)
        {
            if(_betbuffer[i] == bet)
            {
                _freeticket[i] = number;
            }
        }

        _cs_ngui_mjbingo_menu.setFreeTicket((int)_freeticket[_current_bet_index]);
    }

    /// <summary>
    /// Only theme 1 moves the manager on to SpinFinish. Any other id is only logged.
    /// </summary>
    public void nextState(int themeID)
    {
        if(themeID == 1)
        {
            Manager.SpinFinish();
        }
        else
        {
            Debug.Log("機台id不對");
        }
    }

    //離開遊戲
    public void LeaveGame()
    {
        Manager.LeaveGame();
    }

    /// <summary>
    /// A free ticket at the current index counts as payment before money is checked. An index
    /// outside _betbuffer also returns true.
    /// </summary>
    private bool checkMoneyEnough()
    {
        if(_current_bet_index < _freeticket.Length && _freeticket[_current_bet_index] > 0)
        {
            return true;
        }
        double money = _playerSelfData.full_show_info.money;

        // When money is short, auto-spin is switched off in the menu and subscribers are notified.
        // The discount trigger fires on each failed check.
        if (_current_bet_index < _betbuffer.Length && money < _betbuffer[_current_bet_index] )
        {
            if (GameConfig.DEBUG)
                Debug.LogError("財產不足 = "+ money + ", 卡片售價 = " + _betbuffer[_current_bet_index]);

            if(Control.AutoSpinSwitch)//auto spin 財產不足，把開關關掉
            {
                getNguiMJBingoMenu.SetAuto(false);
                GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyType.setAutoSpinSwitch, null);
            }

            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);


            return false;
        }

        return true;
    }

    /// <summary>
    /// At most one delayed skip is pending, tracked by _autoSpinSkipID, where 0 means none.
    /// Disabling cancels the timer only when the id matches. Enabling cancels any pending timer and
    /// restarts it only when auto-spin and skip messages are on with a positive delay.
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (enable == false)
        {
            if (_autoSpinSkipID == _ID)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
        }
        else
        {
            // Unity's StopCoroutine by name stops coroutines that were started by that name, which
            // is how this one is started.
            if (_autoSpinSkipID != 0)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
            }

            if (Control.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0.0f)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }

        }
    }

    /// <summary>
    /// Acts only when every check passes: the pending id matches, that skip type is enabled, the
    /// active message has the given type, and the message object implements the skip interface. It
    /// then calls checkAutoSpinSkip and returns true.
    /// </summary>
    bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        if (_autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType])
        {
            int ActiveMsgType = cs_main.getInstance.getCsMM.GetMsgType();
            if (ActiveMsgType == MsgTypeID)
            {
                if (cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
                {
                    cs_ngui_message_autospinskip_interface NguiMsgObj = null;
                    NguiMsgObj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;

                    if (NguiMsgObj != null)
                    {
                        NguiMsgObj.checkAutoSpinSkip();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Timer behind checkAutoSpinSkipMsg. It always finishes by resetting _autoSpinSkipID to 0, so
    /// a later enable starts fresh.
    /// </summary>
    IEnumerator callbackAutoSpinSkipMsg()
    {
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0.0f)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        // After the wait the settings are checked again, because auto-spin or skip messages may
        // have been switched off in the meantime.
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);


        if (Control.AutoSpinSwitch == false || cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == false)
        {
            _autoSpinSkipID = 0;
            yield break;
        }


        // Skip id 9 is matched against message type 50, and every other id against 120.
        if (_autoSpinSkipID == 9)
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
        }
        else
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 120);
        }

        _autoSpinSkipID = 0;
    }

    //boss
    private void SetBossState(int sessionId, int state)
    {
        Debug.LogWarning("inGame SetBossState sessionID = " + sessionId + ",  state = " + state);

        // Runs from Awake and as the boss panel's CbSetBossState callback. When the session has
        // settings and the panel exists, it shows the UI and loads the boss id, heart total, prize
        // values and state into the panel.
        cs_boss_setting_data_xml bossData = cs_xml_data.getInstance.getBossSetting(sessionId);

        if (bossData != null)
        {
            if (_cs_ngui_bossFight_inGame != null)
            {
                ShowBoss();
                _cs_ngui_bossFight_inGame.SetBoss(bossData.getBossId, bossData.getTotalHeart, bossData.getPrize, bossData.getTotalPrize, state);
               
            }
            else
            {
                Debug.LogError("_cs_ngui_bossFight_inGame = null");
                return;
            }
        }
        else
        {
            Debug.LogError("BOSS_FiGHT SetInGmaeBossData 找不到xml場次ID = " + sessionId);
        }
    }

    /// <summary>
    /// Wired in Awake as the boss panel's gate-closed callback.
    /// </summary>
    private void BossGateClosed()
    {
        HideBoss();
    }

    /// <summary>
    /// Passes the state stored in the shared boss data, not the state argument given to
    /// SetBossState.
    /// </summary>
    private void ShowBoss()
    {
        if (_cs_ngui_bossFight_inGame != null)
        {
            _cs_ngui_bossFight_inGame.ShowUI(_cs_bossfight_data.InGameBossData.State);
        }
        else
        {
            Debug.LogError("_cs_ngui_bossFight_inGame = null");
            return;
        }
    }

    /// <summary>
    /// Reached from Awake when there is no live boss session, and from the gate-closed callback.
    /// </summary>
    private void HideBoss()
    {
        if (_cs_ngui_bossFight_inGame != null)
        {
            _cs_ngui_bossFight_inGame.HideUI();
        }
        else
        {
            Debug.LogError("_cs_ngui_bossFight_inGame = null");
            return;
        }
    }
}
