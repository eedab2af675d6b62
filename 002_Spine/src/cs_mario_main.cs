/*
 * Runs one slot table scene for every seat. Awake reads the table's slot data and picks a layout
 * variant in _mario_type (1, 2 or 3). It then builds the NGUI panels and one cs_mario_manager_base
 * per seat, indexed by seat id, and registers itself as the current process. V_Start binds sounds,
 * loads the shared bet data into config and pushes each occupied seat's view, and it may replay
 * saved reconnect state. During play, onSpin sends the request; server results come back through
 * setSpinInfo and OnGetMoney, which drive the seat animations and score notifications. Update and
 * FixedUpdate step the gamble panel's states each frame, and V_Destroy tears everything down and
 * clears the static instance.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 瑪莉歐系統底層
/// </summary>
public class cs_mario_main : cs_proc_base
{
    /// <summary>
    /// Seat display roots. Entry 0 always receives the local player's seat, and entries 1 onward
    /// receive the other seats in ascending seat order. Awake stops setup unless the length equals
    /// PLAYER_LIMIT, and later loops rely on that match.
    /// </summary>
    public GameObject[] _mario_game;

    //資料控制者
    private cs_mario_manager_base[] _cs_mario_manager;

    private cs_mario2_slot_manager[] _mario2_slot_manager;
    
    //玩家資料
    private cs_player_self_data _playerSelfData;

    /// <summary>
    /// Shared bet data taken from cs_main in V_Start. It stays null through Awake, so any member
    /// that reads it, such as Current_bet_level or the bet methods, must run after V_Start.
    /// </summary>
    private cs_mario_bet_data config;

    //這一類遊戲贏分金幣最大個數
    private const int _max_coin_num = 3;

    /// <summary>
    /// Delay in seconds before variant 3 auto-skips its free-spin-end panel.
    /// callbackAutoSpinSkipMsg uses it for skip id 4, and a value of zero or less cancels that skip
    /// without waiting.
    /// </summary>
    private float _freespin_skip_time = 2f;
    public float freespinendPanelSkipTime
    {
    	get { return _freespin_skip_time; }
    	set { _freespin_skip_time = value; }
    }

    /// <summary>
    /// Reads straight from config, so calling it before V_Start assigns config dereferences null.
    /// </summary>
    public int Current_bet_level
    {
        get { return config.BetLevel; }
    }

    /// <summary>
    /// Nothing shown here assigns this flag. isGoOutsideScene reads it to choose between the
    /// single-table layout and the layout with other players, and Update only starts the test run
    /// while it is false.
    /// </summary>
    private bool _full;

    public bool FULL
    {
        get { return _full; }
    }

    //Tournament
    private bool _isTournament;
    /// <summary>
    /// Set in Awake only when the slot data marks the table for the unions battle UI and that
    /// activity is running. Like a tournament, it hides the other seats and skips creating the
    /// other-players menu.
    /// </summary>
    protected bool _isUnionsBattle;

    //Tournament inGame
    private cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame;
    private cs_ngui_unionsbattle_inGame _cs_ngui_unionsbattle_inGame;

    /// <summary>
    /// Null unless Awake found a tournament table.
    /// </summary>
    public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame
    {
        get { return _cs_ngui_tournament_inGame; }
    }

    public cs_ngui_unionsbattle_inGame getNguiUnionsBattleInGame
    {
        get { return _cs_ngui_unionsbattle_inGame; }
    }

    //遊戲上下分的導覽列
    private cs_ngui_mario_menu _cs_ngui_mario_menu;

    //遊戲主下方訊息列
    private cs_ngui_mario_other_menu _cs_ngui_mario_other_menu;

    //遊戲上方其他按鈕
    private PanelTopBarControl _cs_ngui_top_bar;

    //遊戲側邊欄
    private cs_ngui_side_bar _cs_ngui_side_bar;

    //遊戲改名面板
    private cs_ngui_rename _cs_ngui_rename;

    //方便轉換畫面用物件判別
    private GameObject _main;
    private GameObject _other_game;

    private cs_ngui_mario2_slot _cs_ngui_mario2_slot;

    private bool testOtherFlag;

    /// <summary>
    /// True from a variant 3 Train result in setMario3SpinInfo until AskNextFreeSpin requests the
    /// next train step. While it is true, EnableSpinEnd returns false.
    /// </summary>
    private bool _isMario3TrainStartNeedCheck;

    //從內購進來會使用到的
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;

    //紀錄Boss的
    private cs_ngui_bossFight_inGame _cs_ngui_bossFight_inGame;

    /// <summary>
    /// Set in Awake only when the boss activity reports its Start state; it gates creation of the
    /// boss panel and its cleanup in V_Destroy.
    /// </summary>
    protected bool _isBossFight;
    protected cs_bossfight_data _cs_bossfight_data;

    //押注ㄉ
    private cs_ngui_gamble _cs_ngui_gamble;

    private cs_ngui_paytable _cs_ngui_paytable;

    private PanelNewsControl _cs_ngui_news;

    private cs_ngui_club _cs_ngui_club;

    private cs_ngui_login_type _cs_ngui_login_type;

    private cs_ngui_phone_login _cs_ngui_phone_login;

    public cs_ngui_mario_menu getNguiMarioMenu
    {
        get { return _cs_ngui_mario_menu; }
    }

    /// <summary>
    /// mario_other_menu
    /// </summary>
    public cs_ngui_mario_other_menu getNguiMarioOtherMenu
    {
        get { return _cs_ngui_mario_other_menu; }
    }

    /// <summary>
    /// getNguiTopBar
    /// </summary>
    public PanelTopBarControl getNguiTopBar
    {
        get { return _cs_ngui_top_bar; }
    }

    /// <summary>
    /// NguiSideBar
    /// </summary>
    public cs_ngui_side_bar getNguiSideBar
    {
        get { return _cs_ngui_side_bar; }
    }

    /// <summary>
    /// Debug改名
    /// </summary>
    public cs_ngui_rename getNguiRename
    {
        get { return _cs_ngui_rename; }
    }

    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }

    public cs_ngui_bossFight_inGame getNguiBossFightInGame
    {
        get { return _cs_ngui_bossFight_inGame; }
    }

    /// <summary>
    /// NguiGambel
    /// </summary>
    public cs_ngui_gamble getNguiGambel
    {
        get { return _cs_ngui_gamble; }
    }

    /// <summary>
    /// cs_ngui_paytable
    /// </summary>
    public cs_ngui_paytable getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }

    public PanelNewsControl getNguiNews
    {
        get { return _cs_ngui_news; }
    }

    public cs_ngui_club getNguiClub
    {
        get { return _cs_ngui_club; }
    }

    /// <summary>
    /// cs_ngui_mario2_slot
    /// </summary>
    public cs_ngui_mario2_slot getNguiMario2Slot
    {
        get { return _cs_ngui_mario2_slot; }
    }

    /// <summary>
    /// Set in Awake and cleared at the end of V_Destroy, so getInstance returns null outside that
    /// lifetime.
    /// </summary>
    private static cs_mario_main _instance = null;
    /// <summary>
    /// 取得遊戲內部管理主角
    /// </summary>
    public static cs_mario_main getInstance
    {
        get
        {
            // The lookup itself never fails; the null case is only reported in debug builds, and
            // callers still receive null.
            if (_instance == null && GameConfig.DEBUG)
            {
                Debug.LogError("mario main instance == null");
            }

            return _instance;
        }
    }

    /// <summary>
    /// OnGetFreeLightMoney checks this to decide whether to ask the server for the next free spin.
    /// AskNextFreeSpin clears it for any show type other than Train.
    /// </summary>
    public bool isFreeLightSpin
    {
        get
        {
            return _isFreeLight;
        }
        set
        {
            _isFreeLight = value;
        }
    }

    /// <summary>
    /// Layout variant: 1 by default, 2 when the slot id is a variant 2 slot, and 3 for slot id 112.
    /// Most branches in this class switch on it.
    /// </summary>
    private int _mario_type = 1;

    private bool _isFreeLight = false;

    /// <summary>
    /// Set by setMario3Gamble on a winning gamble. The next OnGetMoneyMario3 call consumes it and
    /// returns early, so the payout from that gamble skips the normal win handling.
    /// </summary>
    private bool _bMario3GambleMoney = false;

    /// <summary>
    /// Distant local position used to move the other players' menu and table out of view during a
    /// boss fight, without deactivating them.
    /// </summary>
    private Vector3 _hidePos = new Vector3(100000f, 100000f, 100000f);

    void Awake()
    {
        // Assigned first so that everything created below can already reach this object through
        // getInstance.
        _instance = this.gameObject.GetComponent<cs_mario_main>();
        HOTween.Init(true, true, true);

        //玩家自己資料
        _playerSelfData = cs_player_self_data.getInstance;

        // The table's bet id leads to the slot id, and the slot id leads to the slot data.
        // Together they decide tournament, unions battle and layout variant below.
        int _my_bet_id = (int)_playerSelfData.table_Info.getBetID();
        int _slot_id = cs_xml_data.getInstance.getSlotID(_my_bet_id);
        cs_slots_data_xml _slot_data = cs_xml_data.getInstance.getSlotData(_slot_id);

        int _my_game_type = _playerSelfData.table_Info.game_id;
        int _table_type = _slot_data.getIsTournament;

        // A tournament needs all three conditions: the build flag, a slot marked with tournament
        // type 1, and the tournament being open in the xml data.
        if (GameConfig.TOURNAMENT_LOBBY && _table_type == 1 && cs_xml_data.getInstance.isTournamentOpen())
        {
            _isTournament = true;
        }

        _cs_bossfight_data = cs_main.getInstance.getBossFightData;
        if (cs_main.getInstance.getActivityMng.CheckActivityState((int)FResultEvent.BossState.Start))
        {
            _isBossFight = true;
        }

        int isUnionsBattleUI = _slot_data.getIsUnionsBattleUI;

        if (isUnionsBattleUI == 1 && cs_main.getInstance.getActivityMng.CheckActivityState((int)(FResultEvent.TableUnionsBattleState.UnionsBattleStatus)))
            _isUnionsBattle = true;

        _main = GameObject.Find("mario_main_game");
        
        MainGameScaleToOldSetting(_main, _slot_id);

        _other_game = GameObject.Find("mario_other_game");

        // The variant chosen here also selects the menu class, mask prefabs, news position, sounds
        // and paytable throughout the class.
        if (cs_xml_data.getInstance.isMario2(_slot_id))
        {
            _mario_type = 2;
        }
        else if (_slot_id == 112)
        {
            _mario_type = 3;
        }

        //mario main menu 實作
        if (_mario_type == 1)
        {
            _cs_ngui_mario_menu = new cs_ngui_mario_menu(false, false);
            _cs_ngui_mario_menu.create(DefNguiNameID.MARIO_MENU);
        }
        else if (_mario_type == 3)
        {
            _cs_ngui_mario_menu = new cs_ngui_mario3_menu(false,true);
            _cs_ngui_mario_menu.create(DefNguiNameID.MARIO3_MENU);
        }
        else
        {
            // Variant 2 also gets the slot panel. It is created with the same name id as the menu,
            // and later seat binding and boss hiding check it for null.
            _cs_ngui_mario_menu = new cs_ngui_mario2_menu();
            _cs_ngui_mario_menu.create(DefNguiNameID.MARIO2_MENU);

            _cs_ngui_mario2_slot = new cs_ngui_mario2_slot();
            _cs_ngui_mario2_slot.create(DefNguiNameID.MARIO2_MENU);
        }

        //mario other menu 實作
        if (!_isTournament && !_isUnionsBattle)
        {
            _cs_ngui_mario_other_menu = new cs_ngui_mario_other_menu(_mario_type);
            _cs_ngui_mario_other_menu.create(DefNguiNameID.MARIO_OTHER_MENU);
        }

        Vector3 _newsPos;
        // Each variant places the news panel at its own offset; all three share the same 0.89
        // scale.
        if (_mario_type == 2)
        {
            _newsPos = new Vector3(-161f, -20f, 0f);
        }
        else if(_mario_type == 3)
        {
            _newsPos = new Vector3(-243f, -186.5f, 0f);
        }
        else
        {
            _newsPos = new Vector3(-157f, -20f, 0f);
        }
        _cs_ngui_news = new PanelNewsControl(_newsPos, new Vector3(0.89f, 0.89f, 1f));
        _cs_ngui_news.Create();

        //Tournament
        if (_isTournament)
        {
            int _table_type_get = _slot_data.getTournamentType;
            _cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(_table_type_get, _playerSelfData.game_id);
            _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME);
        }

        // Masks and the background bundle are parented under this child of the main game object.
        GameObject _scene_sprite = _main.transform.Find("main_object").gameObject;

        string _mario_main_mask_path = "_prefab/sm2/inGame/main_mario_mask";
        if (_mario_type == 2)
        {
            _mario_main_mask_path = "_prefab/sm2/inGame/main_mario2_mask";
        }
        GameObject _mario_main_mask = ResourcesBundleLoader.Load(_mario_main_mask_path) as GameObject;
        GameObject _mario_main_mask_obj = (GameObject)Instantiate(_mario_main_mask);
        // The parent is set before copying the prefab's local position and scale, so those values
        // apply relative to the new parent.
        _mario_main_mask_obj.transform.parent = _scene_sprite.transform;
        _mario_main_mask_obj.transform.localPosition = _mario_main_mask.transform.localPosition;
        _mario_main_mask_obj.transform.localScale = _mario_main_mask.transform.localScale;

        // Tournament tables skip the other-players mask and the re-layout of the other seat roots.
        if (!_isTournament)
        {
            string _other_main_mask_path = "_prefab/sm2/inGame/other_mario_mask";
            if (_mario_type == 3)
            {
                _other_main_mask_path = "_prefab/sp/inGame/mask/other_mario3_mask";
            }
            else if (_mario_type == 2)
            {
                _other_main_mask_path = "_prefab/sm2/inGame/other_mario2_mask";
            }
            GameObject _other_main_mask = ResourcesBundleLoader.Load(_other_main_mask_path) as GameObject;
            GameObject _other_main_mask_obj = (GameObject)Instantiate(_other_main_mask);
            _other_main_mask_obj.transform.parent = _other_game.transform;
            _other_main_mask_obj.transform.localPosition = _other_main_mask.transform.localPosition;
            _other_main_mask_obj.transform.localScale = _other_main_mask.transform.localScale;

            // Four row heights, read as yPos[i - 1] for i from 1. Variant 3 therefore places at
            // most the roots _mario_game[1] to _mario_game[4], all at x 533.
            float[] yPos = { 232, 62, -108, -278 };
            for (int i = 1; i < _mario_game.Length; i++)
            {
                Vector3 _newPosition = _mario_game[i].transform.localPosition;
                
                if (_mario_type == 3)
                {
                    _mario_game[i].transform.localPosition = new Vector3(533, yPos[i - 1], _newPosition.z);
                    _mario_game[i].transform.localScale = new Vector3(1, 1, 0.22f);
                }
                else
                {
                    // The other variants nudge each other-seat root by +1.5 in x and -11 in y, and
                    // then shrink it.
                    _mario_game[i].transform.localPosition = new Vector3(_newPosition.x + 1.5f, _newPosition.y - 11f, _newPosition.z);
                    _mario_game[i].transform.localScale = new Vector3(0.15f, 0.18f, 0.22f);
                }
            }
        }

        // Returning here skips everything below, so no seat managers, top bar, side bar or other
        // panels are created.
        if (_mario_game.Length != (int)DefPlayerLimitFixedValue.PLAYER_LIMIT)
        {
            Debug.LogError("座位與物件數量不符合");
            return;
        }

        // Indexed by seat id, not by display slot. Each seat gets an entry even when its sprite is
        // hidden.
        _cs_mario_manager = new cs_mario_manager_base[(int)DefPlayerLimitFixedValue.PLAYER_LIMIT];

        string _panel_kind_path = "_prefab/sm2/inGame/panel_mario_kind";
        if (_mario_type == 2)
        {
            _panel_kind_path = "_prefab/sm2/inGame/panel_mario2_kind";
        }
        else if (_mario_type == 3)
        {
            _panel_kind_path = "_prefab/sm2/inGame/panel_mario3_kind";
        }
        GameObject _prefab_mario_kind = (GameObject)ResourcesBundleLoader.Load(_panel_kind_path);

        // Next display slot for another player; it starts at 1 because slot 0 belongs to the local
        // seat. For example, with five seats and own seat 2, seats 0, 1, 3 and 4 go to
        // _mario_game[1] to [4] and bind to other-menu slots 0 to 3.
        int _mario_obj_id = 1;
        for (int i = 0; i < (int)DefPlayerLimitFixedValue.PLAYER_LIMIT; i++)
        {   
            GameObject _new_mario_kind_sprite = (GameObject)Instantiate(_prefab_mario_kind);
            // The local seat always goes under _mario_game[0]. The variant 2 slot panel is bound
            // with -1 instead of an other-player slot.
            if (i == _playerSelfData.SeatID)
            {
                _new_mario_kind_sprite.transform.parent = _mario_game[0].transform;
                if (GameConfig.DEBUG)
                {
                    Debug.Log("Seat id/Mang id : " + i + "/" + 0);
                }

                if (_cs_ngui_mario2_slot != null)
                {
                    _cs_ngui_mario2_slot.bindFromSeatID(i, -1);
                }
                _new_mario_kind_sprite.transform.localScale = _prefab_mario_kind.transform.localScale;
                _new_mario_kind_sprite.transform.localPosition = _prefab_mario_kind.transform.localPosition;
                
            }
            else if (_isTournament || _isUnionsBattle)
            {
                _new_mario_kind_sprite.transform.localScale = Vector3.zero;
                _new_mario_kind_sprite.transform.localPosition = _prefab_mario_kind.transform.localPosition;
                _new_mario_kind_sprite.gameObject.SetActive(false);
            }
            else
            {
                _new_mario_kind_sprite.transform.parent = _mario_game[_mario_obj_id].transform;
                if (GameConfig.DEBUG)
                {
                    Debug.Log("Seat id/Mang id : " + i + "/" + _mario_obj_id);
                }

                //遊戲內的室友
                _cs_ngui_mario_other_menu.bindFromSeatID(i, (_mario_obj_id - 1));

                if (_cs_ngui_mario2_slot != null)
                {
                    _cs_ngui_mario2_slot.bindFromSeatID(i, (_mario_obj_id - 1));
                }

                _mario_obj_id++;

                _new_mario_kind_sprite.transform.localScale = _prefab_mario_kind.transform.localScale;
                _new_mario_kind_sprite.transform.localPosition = _prefab_mario_kind.transform.localPosition;
    
            }

            // Every seat's sprite must carry a cs_mario_manager_base component.
            // bindMarioPrizeManager runs before the seat id is assigned.
            _cs_mario_manager[i] = _new_mario_kind_sprite.GetComponent<cs_mario_manager_base>();
            _cs_mario_manager[i].bindMarioPrizeManager();

            //玩家ID
            _cs_mario_manager[i].seatID = i;
        }

        //遊戲最上方其他按鈕
        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show();

        //遊戲側邊欄
        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR);

        //將側邊欄引到Control
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

        _cs_ngui_login_type = new cs_ngui_login_type(true);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE);

        _cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN);
        // The phone login panel forwards its login event to cs_main's bind handler.
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

        //測試改名
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        //【InGame畫面】紀錄Boss的訊息
        if (_isBossFight)
        {
            _cs_ngui_bossFight_inGame = new cs_ngui_bossFight_inGame();
            _cs_ngui_bossFight_inGame.create(DefNguiNameID.BOSSFIGHT_INGAME);
            // The boss panel calls back into this class to apply a new boss state or to close the
            // gate, which restores the other players' view.
            _cs_ngui_bossFight_inGame.CbSetBossState = SetBossState;
            _cs_ngui_bossFight_inGame.CbGateClose = BossGateClosed;
            _cs_bossfight_data = cs_main.getInstance.getBossFightData;

            InGameBossData _data = _cs_bossfight_data.InGameBossData;

            // Shows the boss only for a known session whose state is positive and not 4. Every
            // other case hides the boss UI.
            if (_data.SessionId != 0 && _data.State > 0 && _data.State != 4)
            {
                SetBossState(_data.SessionId, _data.State);
            }
            else
            {
                HideBoss();
            }
        }
        

        //從內購進來會使用到的
        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE);

        //押注ㄉ
        _cs_ngui_gamble = new cs_ngui_gamble();
        _cs_ngui_gamble.create(DefNguiNameID.GAMBLE);

        //記分板
        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB);

        //【UnionsBattle】
        if (_isUnionsBattle)
        {
            // The unions battle UI is only built when the asset bundle manager exists.
            cs_g_assetbundle_manager cs_main_AM = cs_main.getInstance.getCsAM;
            if (cs_main_AM != null)
            {
                _cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(_slot_id, _my_game_type);
                _cs_ngui_unionsbattle_inGame.create(DefNguiNameID.UNIONSBATTLE_INGAME);
            }
        }

        //載入資源
        loadPatchData();

        //設定NGUI上下分按鈕的效果
        _cs_ngui_mario_menu.setBtnSound();

        // Registered last, after all panels are built, as the process manager's current object.
        cs_main.getInstance.getPM.objProcNow = this;
    }

    /// <summary>
    /// Runs after Awake. This is where config first gets a value, so the bet and stake setup must
    /// stay after its assignment.
    /// </summary>
    protected override void V_Start()
    {
        _playerSelfData.canGetDayReward = false;

        cs_main cs_main_inst = cs_main.getInstance;

        cs_main_inst.getCsAudioM.playLobbyBGBGMMusic();
        //關閉LOBBY音樂
        cs_main_inst.getCsAudioM.CloseNGUILobbyBGBGM();

        //音效
        cs_main_inst.getCsAudioM.bindSound("effect_slot_shoot", null, string.Empty);
        cs_main_inst.getCsAudioM.bindSound("effect_slot_lose", null, string.Empty);
        cs_main_inst.getCsAudioM.bindSound("effect_slot_specialstop", null, string.Empty);
        cs_main_inst.getCsAudioM.bindSound("effect_slot_oncemore", null, string.Empty);
        
        if (_mario_type == 1)
        {
            cs_main_inst.getCsAudioM.bindSound("effect_slot_train", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_running", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("bonus_get_monay", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_mario", null, string.Empty);
        }
        else if (_mario_type == 2)
        {
            // Dropping the last character turns "effect_run_1" into "effect_run_", and the loop
            // then binds effect_run_1 through effect_run_9.
            string _effect_run_name = "effect_run_1";
            _effect_run_name = _effect_run_name.Substring(0, _effect_run_name.Length - 1);
            for (int i = 0; i < 9; i++)
            {
                cs_main_inst.getCsAudioM.bindSound(_effect_run_name + (i + 1), null, string.Empty);
            }
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win_train", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win_scatter", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win_jp", null, string.Empty);
        }
        else if (_mario_type == 3)
        {
            string _effect_run_name = "effect_run_1";
            _effect_run_name = _effect_run_name.Substring(0, _effect_run_name.Length - 1);
            for (int i = 0; i < 9; i++)
            {
                cs_main_inst.getCsAudioM.bindSound(_effect_run_name + (i + 1), null, string.Empty);
            }
            cs_main_inst.getCsAudioM.bindSound("effect_slot_running", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_train", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win_train", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win_scatter", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("effect_slot_win_jp", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("mu_wg_lose", null, string.Empty);
            cs_main_inst.getCsAudioM.bindSound("mu_wg_win", null, string.Empty);
        }

        if (cs_main.getInstance == null)
        {
            Debug.LogError("cs_main is null");
        }

        // The bet data comes from cs_mario_control and stays shared with it, so changes made
        // through config are visible to it too.
        config = cs_main.getInstance.getCsMc.BetData;

        // Variant 3 shows eight separate stake values. The other variants pass the whole bet value
        // to the menu at once.
        if (_mario_type == 3)
        {
            for (int i = 0; i < 8; i++)
            {
                _cs_ngui_mario_menu.setStakeNum(i, config.GetBetValue(i));
            }
        }
        else
        {
            _cs_ngui_mario_menu.setStakeNum(config.BetValue);
        }

        // Picks a base bet from the player's money before the totals are shown; see ChangeBestBet.
        ChangeBestBet();

        if (config != null)
        {
            // The total shown is always BetNow times AllBetValue. Every bet and stake change below
            // recomputes it the same way.
            _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
        }
        else
        {
            Debug.LogError("cs_mario_bet_data is null");
        }

        // Auto spin starts off. InitAutoSpin refreshes the menu's counter one frame end later,
        // once the menu has finished setting up.
        cs_main_inst.getCsMc.isAutoSpin = false;
        cs_main_inst.getCsMc.AutoSpinSwitch = false;

        StartCoroutine(InitAutoSpin());

        //其他玩家資訊 : 盤面
        for (int i = 0; i < (int)DefPlayerLimitFixedValue.PLAYER_LIMIT; i++)
        {
            // A net id of 0 marks an empty seat. The local player's seat sends its own level and
            // money, while each other occupied seat only sends its net id and seat id.
            uint _now_net_id = cs_main_inst.getCsMc.getNetIdFromSeatId[i];
            if (_now_net_id == _playerSelfData.net_id)
            {
                ArrayList _send_params = new ArrayList();
                _send_params.Add(_playerSelfData.net_id);
                _send_params.Add(_playerSelfData.full_show_info.main_level);
                _send_params.Add(0);
                
                PlayInfoSubject.Instance.SubjectNotify((int)FResultEvent.CallClientDirective.SetSeatIDView, _send_params);

                _send_params = new ArrayList();
                _send_params.Add(_playerSelfData.net_id);
                _send_params.Add(_playerSelfData.full_show_info.money);

                PlayInfoSubject.Instance.SubjectNotify((int)FResultEvent.CallClientDirective.ShowScore, _send_params);
            }
            else if (_now_net_id != 0)
            {
                int _seat_id = cs_main_inst.getCsMc.getSeatIdFromNetId(_now_net_id);
                // A seat lookup result of -1 means the net id has no seat, so no view is set for
                // it.
                if (_seat_id != -1)
                {
                    ArrayList _send_params = new ArrayList();
                    _send_params.Add(_now_net_id);
                    _send_params.Add(_seat_id);

                    InGameTableSubject.Instance.SubjectNotify((int)FResultEvent.SlotDirective.SetOtherSeatIDView, _send_params);
                }
            }
        }

        //重連
        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        // Saved state is replayed only when it belongs to this game type and the same bet id.
        // Otherwise it is disabled so a later table cannot pick it up.
        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            if (reconnect_data.lastGameID == (int)DefGameType.Mario && reconnect_data.lastBetID == _playerSelfData.table_Info.getBetID())
            {
                StartCoroutine(tryBackToReConnectData(reconnect_data));
            }
            else
            {
                reconnect_data.DisableReConnect();
            }
        }
    }

    /// <summary>
    /// Plays the local seat's Awake animation each time the object is enabled. The range check
    /// skips the lookup when the seat id is unset or out of bounds.
    /// </summary>
    private void OnEnable()
    {
        int _seat_id = _playerSelfData.SeatID;
        if (_seat_id >= 0 && _seat_id < (int)DefPlayerLimitFixedValue.PLAYER_LIMIT)
        {
            cs_mario_char_ctrl _mario_char_ctrl = _cs_mario_manager[_seat_id].getCsMarioCharCtrl();
            if (_mario_char_ctrl != null)
            {
                _mario_char_ctrl.PlayMarioAnim("Awake");
            }
        }
    }

    void SafeDestoryNGUIObject(cs_ngui_base o)
    {
        if (o != null)
            o.destroy();
    }
    /// <summary>
    /// Stands the player up first, then destroys each panel. Optional panels are checked for null
    /// or gated by the same flag that created them. The boss data is cleared before its panel is
    /// destroyed.
    /// </summary>
    protected override void V_Destroy()
    {
        //站起來
        cs_main.getInstance.getCsMc.OnStandUp();

        //銷毀Mario2 slotMachine
        if (_cs_ngui_mario2_slot != null)
        {
            _cs_ngui_mario2_slot.destroy();
        }

        //銷毀遊戲
        _cs_ngui_mario_menu.destroy();

        //銷毀遊戲
        if (_cs_ngui_mario_other_menu != null)
        {
            _cs_ngui_mario_other_menu.destroy();
        }

        //銷毀遊戲最上方其他按鈕
        _cs_ngui_top_bar.destroy();

        //銷毀遊戲側邊欄
        _cs_ngui_side_bar.destroy();

        //銷毀方便Debug
        _cs_ngui_rename.destroy();

        _cs_ngui_InAppPurchase.destroy();

        //押注NGUI
        _cs_ngui_gamble.destroy();

        //離開NGUI
        if (_cs_ngui_paytable != null)
        {
            _cs_ngui_paytable.destroy();
        }

        _cs_ngui_news.destroy();

        //記分板
        _cs_ngui_club.destroy();

        _cs_ngui_login_type.destroy();

        _cs_ngui_phone_login.destroy();

        if (_isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }

        if (_isUnionsBattle)
        {
            _cs_ngui_unionsbattle_inGame.destroy();
        }

        if (_isBossFight && _cs_ngui_bossFight_inGame != null)
        {
			_cs_bossfight_data.ClearInGameData();
            _cs_ngui_bossFight_inGame.destroy();

        }

        //關閉當局裡任意開啟的錯誤訊息
        cs_main.getInstance.getCsMM.checkClearMessage();

        //這些音樂在這時候手動關
        cs_main.getInstance.getCsAudioM.unloadPatchData();
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

        // Called with no target, these pause and then kill every HOTween tween, including the odds
        // tweens and effect sequences started in this class.
        HOTween.Pause();
        HOTween.Kill();

        cs_main.getInstance.getActivityMng.DestoryActivityUI();

        // Cleared last, so every destroy step above can still reach this object through
        // getInstance.
        _instance = null;
        if (GameConfig.DEBUG)
        {
            Debug.Log("in game was destroyed");
        }
    }

    void Update()
    {
        //試跑其他人
        if (testOtherFlag && !_full)
        {
            // testOther clears the flag as it starts, so Update starts only one run until that run
            // sets the flag again.
            StartCoroutine("testOther");
        }

        /*NGUI押註*/

        switch ((int)_cs_ngui_gamble.state)
        {
            //enable倍押按鈕
            case (int)cs_ngui_gamble.DefGambleState.EnableGambleButton:
                {
                    // Each of these one-shot states does its work and then returns to SlotState,
                    // so it runs on a single frame only.
                    _cs_ngui_gamble.setButtonState(true);
                    _cs_ngui_gamble.state = (int)cs_ngui_gamble.DefGambleState.SlotState;
                }
                break;

            //未選擇 : 連鎖倍押按鈕
            case (int)cs_ngui_gamble.DefGambleState.ResetGambleButton:
                {
                    _cs_ngui_gamble.setButtonState(true);
                    _cs_ngui_gamble.setSelectButton(false);
                    _cs_ngui_gamble.state = (int)cs_ngui_gamble.DefGambleState.SlotState;
                }
                break;

            /* 過場動畫經過 或 贏大獎啟動 */
            case (int)cs_ngui_gamble.DefGambleState.TurnOut:
            // Both states wait on the transition's tween factor, compared exactly. At 1 the panel
            // starts its Out transition and sends the gamble end request. At 0 it resets, hides,
            // restores background track 3, shows the bank as the win and posts message 1000. Any
            // value in between just waits for a later frame.
            case (int)cs_ngui_gamble.DefGambleState.TurnGarmleOff:
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("過場動畫離開進度 : " + _cs_ngui_gamble.GetTweenFactor());
                    }

                    if (_cs_ngui_gamble.GetTweenFactor() == 0)
                    {
                        _cs_ngui_gamble.Reset();
                        _cs_ngui_gamble.state = (int)cs_ngui_gamble.DefGambleState.SlotState;
                        _cs_ngui_gamble.visible = false;

                        cs_main.getInstance.getCsAudioM.playBGMusic(3);
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

                        _cs_ngui_mario_menu.setWinNum(_cs_ngui_gamble.Bank);

                        GameStateSubject.Instance.SubjectNotify(1000, null);
                    }
                    else if (_cs_ngui_gamble.GetTweenFactor() == 1f)
                    {
                        _cs_ngui_gamble.Transitions("Out");

                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("過場動畫離開 : 啟動");
                        }

                        //結算本場收入
                        cs_net_sender_mario.getInstance.SendGambleEnd();
                    }
                }
                break;
        }

        //Tournament倒數時間
        if (_isTournament)
        {
            // The tournament countdown is advanced once per rendered frame.
            _cs_ngui_tournament_inGame.timeUpdate();
        }

        if (_cs_ngui_club != null)
        {
            _cs_ngui_club.Update();
        }

        if (_cs_ngui_bossFight_inGame != null)
        {
            _cs_ngui_bossFight_inGame.Update();
        }
    }

    /// <summary>
    /// Counters here step once per physics tick, so every delay in this method is counted in fixed
    /// steps rather than in seconds.
    /// </summary>
    void FixedUpdate()
    {
        cs_mario_control _cs_mario_ctrl = cs_main.getInstance.getCsMc;

        // 活動FixedUpdate
        cs_main.getInstance.getActivityMng.FixedUpdate();

        /* 代理旋轉 */
        if (_cs_mario_ctrl.isAutoSpin != false)
        {
            // Auto spin fires when the counter reaches AutoSpinDelayFrame. For example, with a
            // delay of 30 the spin is sent on the thirtieth tick after isAutoSpin was set.
            // isAutoSpin is cleared first, so only one spin is sent.
            _cs_mario_ctrl.AutoSpinTimer++;
            if (_cs_mario_ctrl.AutoSpinTimer >= _cs_mario_ctrl.AutoSpinDelayFrame)
            {
                _cs_mario_ctrl.isAutoSpin = false;
                onSpin(true);
            }
        }

        // Each animation state counts gamble.frame up to its threshold, then calls the next step
        // and resets frame to 0. STATE01, STATE02 and STATE06 wait 25 ticks; STATE03, STATE04,
        // STATE05 and STATE08 wait 40; STATE07 waits 80. STATE00 does nothing.
        switch (_cs_ngui_gamble.anim_state)
        {
            case (int)DefGABlESTATE.STATE00:
                break;

            case (int)DefGABlESTATE.STATE01:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.actionProcessTwo();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE02:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.actionProcessThree();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE03:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFour();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE04:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFive();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE05:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessSuccess();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE08:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFailuer();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE07:
                if (_cs_ngui_gamble.frame < 80)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 80)
                    {
                        _cs_ngui_gamble.setState();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case (int)DefGABlESTATE.STATE06:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame++;

                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.setState();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;
        }
    }

    /* 旋轉 */
    public void onSpin(bool auto = false)
    {
        // Both odds are set to -2 before the request goes out, and setSpinInfo later tweens them
        // from there to the result's values.
        getNguiMarioMenu.leftOdd = -2;
        getNguiMarioMenu.rightOdd = -2;

        if (_mario_type == 3)
        {
            cs_net_sender_mario.getInstance.SendSpinMario3(config, auto);
        }
        else
        {
            cs_net_sender_mario.getInstance.SendSpin(config, auto);
        }
    }

    public void SetTopBarColor(bool bEnable)
    {
    }

    /* 設定得分 */
    public void OnGetMoney(double fGetMoney, int cBigWinType)
    {
        if (_mario_type == 3)
        {
            OnGetMoneyMario3(fGetMoney, cBigWinType);
            return;
        }
        // Handles only the local seat. A negative amount is dropped unless the result type is 3 or
        // 4 or the seat hit _bHitJP1.
        cs_mario_manager_base _idleControl = _cs_mario_manager[_playerSelfData.SeatID];
        if (fGetMoney < 0 && _idleControl.GetResultType() != 3 && _idleControl.GetResultType() != 4 && !_idleControl._bHitJP1)
        {
            /*掘取*/
            return;
        }

        // The three paths differ only in animations and effects. Each one checks, in order, a big
        // win type of 2 or more, then a win above the total bet, then any positive win, and
        // otherwise a loss. For example, with BetNow 10 and AllBetValue 9, a win of 100 plays
        // NormalRun and a win of 50 plays Idle with the win line sound.
        if (_idleControl._bHitJP1) {
            if (cBigWinType >= 2) {
                _idleControl.OnGetBigWin(fGetMoney, cBigWinType);
                _idleControl.playMarioAnim("ScatterRun");
                _idleControl.playSound_WinLine();
            } else if (fGetMoney > 0) {
                _idleControl.playMarioAnim("ScatterRun");
                _idleControl.playSound_WinLine();
            } else {
                _idleControl.playMarioAnim("Idle");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose");
            }
        } else if (_idleControl.GetResultType() == 3 || _idleControl.GetResultType() == 4) {
            if (cBigWinType >= 2) {
                _idleControl.OnGetBigWin(fGetMoney, cBigWinType);
                _idleControl.playMarioAnim("NormalRun");
                _idleControl.playEffectAnim("Circle");
                _idleControl.playEffectAnim("Star");
                _idleControl.playSound_WinLine();
            } else if (fGetMoney > config.BetNow * config.AllBetValue) {
                _idleControl.playMarioAnim("NormalRun");
                _idleControl.playEffectAnim("Circle");
                _idleControl.playEffectAnim("Star");
                _idleControl.playSound_WinLine();
            } else if (fGetMoney > 0) {
                _idleControl.playMarioAnim("Idle");
                _idleControl.playSound_WinLine();
            } else {
                _idleControl.playMarioAnim("Idle");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose");
            }
            
        } else {
            if (cBigWinType >= 2) {
                _idleControl.OnGetBigWin(fGetMoney, cBigWinType);
                _idleControl.playMarioAnim("NormalRun");
                _idleControl.playSound_WinLine();
            } else if (fGetMoney > config.BetNow * config.AllBetValue) {
                _idleControl.playMarioAnim("NormalRun");
                _idleControl.playSound_WinLine();
            } else if (fGetMoney > 0) {
                _idleControl.playMarioAnim("Idle");
                _idleControl.playSound_WinLine();
            } else {
                _idleControl.playMarioAnim("Idle");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose");
            }
        }
            
        // Negative amounts that passed the filter above still play their animation but never
        // update the score.
        if(fGetMoney >= 0)
        {
            ArrayList parms = new ArrayList();
            parms.Add(_playerSelfData.SeatID);
            parms.Add(fGetMoney);

            GameStateSubject.Instance.SubjectNotify((int)FResultEvent.CallClientDirective.MainScoreUpdate, parms);
        }
    }

    public void OnFinishMessageFreeSpinEnd()
    {
        // Only variant 3 asks the server to check the win after the free-spin-end message.
        if (_mario_type != 3) {
            return;
        }

        cs_net_sender_mario.getInstance.SendMario3OnCheckWin();
    }

    /* 完成得分加減 */
    public void OnFinishBigWin(int cBigWinType)
    {
        // The celebration always plays on the local seat, whatever type of big win finished.
        _cs_mario_manager[_playerSelfData.SeatID].playMarioAnim("Jump");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Paper");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Circle");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Star");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Light");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Blue");

        // When auto spin is still on with spins left, isAutoSpin is re-armed and FixedUpdate sends
        // the next spin after the delay. Otherwise, after the skip message posts, auto spin is
        // switched off and the menu's auto spin count is reset.
        if (cs_main.getInstance.getCsMc.AutoSpinSwitch && cs_main.getInstance.getCsMc.autoSpinCount > 0)
        {
            cs_main.getInstance.getCsMc.isSpin = false;
            cs_main.getInstance.getCsMc.isAutoSpin = true;
        }
        else
        {
            // Variant 3 posts message 1000 instead of 1002 when the seat's result type is one of 4
            // to 10. Every other case posts 1002.
            int _nSkipMsgType = 1002;
            if (_mario_type == 3)
            {
                int _nRstType = _cs_mario_manager[_playerSelfData.SeatID].GetResultType();
                if (_nRstType == 7 || _nRstType == 8 || _nRstType == 4 || _nRstType == 5 || _nRstType == 6 || _nRstType == 9 || _nRstType == 10)
                {
                    _nSkipMsgType = 1000;
                }
            }
            GameStateSubject.Instance.SubjectNotify(_nSkipMsgType, null);
            cs_main.getInstance.getCsMc.AutoSpinSwitch = false;
            cs_main.getInstance.getCsMc.isSpin = false;
            _cs_ngui_mario_menu.initAutoSpinCount(false);
        }
    }

    // 其他玩家得分加減
    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int nSeat)
    {
        // Other players only show big wins (type 2 or more); smaller wins and negative seat ids
        // are ignored.
        if (nSeat < 0)
        {
            return;
        }
        if (cBigWinType >= 2)
        {
            _cs_mario_manager[nSeat].OnGetBigWin(fGetMoney, cBigWinType);
        }
    }

    /************ 上下分 ************/

    //加下分
    public void upBetNumber()
    {
        // The bounds check uses a literal 5 rather than PLAYER_LIMIT. The seat's display is reset
        // before the bet level changes.
        int _seatID = _playerSelfData.SeatID;
        if (_seatID < 0 || _seatID >= 5)
        {
            return;
        }
        _cs_mario_manager[_seatID].initMarioState();
        // The bet data decides the new level from the player's money, main level and vip level.
        // The menu then shows the resulting BetNow and total.
        config.BetLevelUp(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level);
        if (GameConfig.DEBUG)
        {
            Debug.Log("BetLevel : " + config.BetLevel + " BetNow : " + config.BetNow);
        }
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    //拉Bar改變BetNumber
    public void changeBetNumber(bool bBetAdd)
    {
        int _seatID = _playerSelfData.SeatID;
        if (_seatID < 0 || _seatID >= 5)
        {
            return;
        }
        _cs_mario_manager[_seatID].initMarioState();
        // Same flow as upBetNumber, but the change goes through the variant 3 step, with the
        // direction given by bBetAdd.
        config.Mario3BetLevelChange(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level, bBetAdd);
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    public void goBetNumber(int targetBet)
    {
        int _seatID = _playerSelfData.SeatID;
        if (_seatID < 0 || _seatID >= 5)
        {
            return;
        }
        _cs_mario_manager[_seatID].initMarioState();
        // Jumps straight to a target level, limited by the same money, level and vip inputs.
        // tryBackToReConnectData uses it to restore a saved level.
        config.BetLevelTarget(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level,_playerSelfData.vip_level, targetBet);
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    //自動選擇下注傷害
    public void ChangeBestBet() {
        // The base bet stays 1 when the player has no full info.
        double _losing_value = 1;
        cs_player_full_show_info _info = _playerSelfData.full_show_info;
        if (config == null) {
            Debug.LogError("cs_mario_bet_data is null");
            return;
        }
        if (_info != null) {
            // Variant 3 divides money by 8 and then by 600; the others divide by 81 and then by
            // 300. For example, 2,430,000 gives 30,000 and then 100 for variants 1 and 2, and
            // 4,800,000 gives 1000 for variant 3.
            if (_mario_type == 3) {
                _losing_value = _info.money / 8.0 / 600.0;
            } else {
                _losing_value = _info.money / (9.0 * 9.0) / 300.0;
            }

            // Any result of 10 or less becomes 10, so 100,000 money (about 4.1 for variants 1 and
            // 2) still bets 10. The cap below runs after this floor, so a BetLimit under 10 wins.
            if (_losing_value <= 10)
            {
                _losing_value = 10;
            }

            //将扣钱最大限制为上限
            if (_losing_value > config.BetLimit) {
                _losing_value = config.BetLimit;
            }
        }

        config.ChangeBetBaseTo(_losing_value);
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    /* 設定押注得分 */
    public void setStakeNum(int id, int stake)
    {
        if (config == null) {
            Debug.LogError("config is null");
            return;
        }
        
        // Stores the stake under its line id, then shows it at the UI slot that STAKE_TO_UI maps
        // that id to.
        config.SetBetValue(id, stake);
        _cs_ngui_mario_menu.setStakeNum(_cs_ngui_mario_menu.STAKE_TO_UI[id], config.GetBetValue(id));
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    public void upStakeNum(int id)
    {
        if (config == null) {
            Debug.LogError("config is null");
            return;
        }

        // Variant 3 uses the SM3 setter and the line id itself as the UI slot. The other variants
        // map the id through STAKE_TO_UI.
        int _uiIndex = 0;
        if (_mario_type == 3)
        {
            config.SetBetValue_SM3(id, config.GetBetValue(id) + 1);
            _uiIndex = id;
        }
        else
        {
            config.SetBetValue(id, config.GetBetValue(id) + 1);
            _uiIndex = _cs_ngui_mario_menu.STAKE_TO_UI[id];
        }

        _cs_ngui_mario_menu.setStakeNum(_uiIndex, config.GetBetValue(id));
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    /* 最大赌注 */
    public void goMaxStake()
    {
        // Each variant uses its own line index enum for the bet data, while the menu is given the
        // DefMarioLineIndex value in both cases.
        if (_mario_type == 3)
        {
            config.SetBetValue_SM3((int)cs_mario_bet_data.DefMario3LineIndex.TOP_RIGHT);
        }
        else
        {
            config.SetBetValue((int)cs_mario_bet_data.DefMarioLineIndex.TOP_RIGHT);
        }
        
        _cs_ngui_mario_menu.setStakeNum((int)cs_mario_bet_data.DefMarioLineIndex.TOP_RIGHT);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    /* 最小赌注 */
    public void goMinStake()
    {
        // The index chosen here is used for both the bet data and the menu slot.
        int _index = (int)cs_mario_bet_data.DefMarioLineIndex.MIDDLE;
        if (_mario_type == 3)
        {
            _index = (int)cs_mario_bet_data.DefMario3LineIndex.LEFT;
            config.SetBetValue_SM3(_index);
        }
        else
        {
            config.SetBetValue(_index);
        }
        _cs_ngui_mario_menu.setStakeNum(_index);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    /**		隆起來		**/

    //@ScatterRun動作迴圈
    public void danceMario()
    {
        // Loops the local seat's scatter animation with its circle and star effects.
        _cs_mario_manager[_playerSelfData.SeatID].playMarioAnim("ScatterRun");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Circle");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Star");
    }

    /**		與NGUI交換資訊		**/
    public int GetNGUIMenuFloorOdds(bool isLeft)
    {
        return getNguiMarioMenu.GetFloorOdd(isLeft);
    }

    /**		伸展台		**/
    private IEnumerator testOther()
    {
        // Cleared at the start so that Update starts no second copy. After the staggered runs on
        // seat managers 1 to 4 and a six-second pause, the flag is set again, so the cycle repeats
        // while _full stays false.
        testOtherFlag = false;
        yield return new WaitForSeconds(1f);
        testOtherRun(_cs_mario_manager[1]);
        yield return new WaitForSeconds(0.8f);
        testOtherRun(_cs_mario_manager[2]);
        yield return new WaitForSeconds(1f);
        testOtherRun(_cs_mario_manager[3]);
        yield return new WaitForSeconds(1.2f);
        testOtherRun(_cs_mario_manager[4]);
        yield return new WaitForSeconds(6f);
        testOtherFlag = true;
    }

    private void testOtherRun(cs_mario_manager_base script)
    {
        // The integer overload excludes its upper bound, so only cases 0 to 2 are drawn and the
        // default branch is never reached.
        int _runType = UnityEngine.Random.Range(0, 3);

        switch (_runType)
        {
            default:
                break;

            case 0:
                {
                    // Each canned _slotResult holds 15 entries, and each one is sent to the seat
                    // with its own position and line arrays.
                    int[] _slotResult = { 9, 1, 2, 3, 10, 5, 6, 7, 11, 10, 12, 11, 9, 1, 2 };
                    int[] _posArgs = { 2, 3 };
                    int[][] _lineArgs = { new int[2] { 2, 5 }, new int[5] { 0, 4, 8, 10, 12 } };
                    script.runMario(_slotResult, _posArgs, _lineArgs);
                }
                break;


            case 1:
                {
                    int[] _slotResult = { 1, 2, 11, 3, 11, 4, 11, 5, 6, 7, 11, 8, 10, 9, 11 };
                    int[] _posArgs = { 4 };
                    int[][] _lineArgs = { new int[5] { 2, 4, 6, 10, 14 } };
                    script.runMario(_slotResult, _posArgs, _lineArgs);

                }
                break;

            case 2:
                {
                    int[] _slotResult = { 1, 12, 2, 12, 10, 12, 12, 7, 12, 12, 12, 12, 9, 12, 2 };
                    int[] _posArgs = { 5, 6 };
                    int[][] _lineArgs = { new int[5] { 1, 3, 6, 9, 13 }, new int[5] { 1, 5, 8, 11, 13 } };
                    script.runMario(_slotResult, _posArgs, _lineArgs);
                }
                break;
        }
    }

    /* 載入資源 */
    private void loadPatchData()
    {
        //bundle
        cs_g_assetbundle_manager cs_main_AM = cs_main.getInstance.getCsAM;

        // The whole body depends on the asset bundle manager. Without it, no background, prize
        // board, plates, music patch, paytable or skin is loaded.
        if (cs_main_AM != null)
        {
            //底框
            GameObject _scene_sprite = _main.transform.Find("main_object").gameObject;
            GameObject back = cs_main_AM.GameBundle.GetGameObject(SlotRequest.Key.background.ToString());

            GameObject cloneback = (GameObject)Instantiate(back);
            cloneback.transform.parent = _scene_sprite.transform;
            cloneback.transform.localScale = back.transform.localScale;
            cloneback.transform.localPosition = back.transform.localPosition;

            //分數版面
            GameObject prize_object = (GameObject)Instantiate(cs_main_AM.GameBundle.GetGameObject(SlotRequest.Key.prize.ToString()));
            // The prize board is not parented; it is placed at the origin at unit scale and given
            // a fixed name. Its first child is always hidden, and its second child is hidden only
            // for variant 1.
            prize_object.transform.localScale = new Vector3(1, 1, 1);
            prize_object.transform.localPosition = new Vector3(0, 0, 0);
            prize_object.transform.name = "prize_object";
            
            prize_object.transform.GetChild(0).gameObject.SetActive(false);
            if (_mario_type == 1)
            {
                prize_object.transform.GetChild(1).gameObject.SetActive(false);
            }

            GameObject _mario_plate = cs_main_AM.GameBundle.GetGameObject(SlotRequest.Key.plate.ToString());
            GameObject _mario_slot = cs_main_AM.GameBundle.GetGameObject(SlotRequest.Key.slot.ToString());
            // This loop runs over _mario_game but indexes the managers, which is valid because
            // Awake stopped earlier unless both lengths equal PLAYER_LIMIT.
            for (int i = 0; i < _mario_game.Length; i++)
            {
                // Variants 1 and 3 share the plate with no slot and also build each seat's
                // character. In variant 2 each seat gets its own slot clone, except in a
                // tournament, where only the local seat gets one.
                if (_mario_type == 1 || _mario_type == 3)
                {
                    _cs_mario_manager[i].initPlate(_mario_plate, null);
                    _cs_mario_manager[i].initMarioChar();
                }
                else if (_isTournament)
                {
                    if (i == _playerSelfData.SeatID)
                    {
                        GameObject _clone_mario_slot = (GameObject)Instantiate(_mario_slot);
                        _cs_mario_manager[i].initPlate(_mario_plate, _clone_mario_slot);
                    }
                    else
                    {
                        _cs_mario_manager[i].initPlate(_mario_plate, null);
                    }
                }
                else
                {
                    GameObject _clone_mario_slot = (GameObject)Instantiate(_mario_slot);
                    _cs_mario_manager[i].initPlate(_mario_plate, _clone_mario_slot);
                }
            }

            //背景音樂:gamebundle
            cs_main.getInstance.getCsAudioM.loadPatchData(cs_main_AM.GameBundle.GetGameObject(SlotRequest.Key.patch_music.ToString()));

            //SM3
            if (_mario_type == 3)
            {
                // Variant 3 gets no paytable here; showPaytable builds it on first use.
                _cs_ngui_paytable = null;
            }
            else
            {
                if (_mario_type == 1)
                {
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_mario", true);
                }
                else
                {
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_mario2", true);
                }
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE);
                _cs_ngui_paytable.creatContent(_mario_type);
            }

            // Skins are taken from the bundle before clearBuffer releases it, so every GameBundle
            // lookup has to stay above that call.
            cs_g_message_manager.AddSkin(cs_main_AM.GameBundle);

            //tmp GameBundel 在這裡卸載
            cs_main_AM.clearBuffer();
        }

    }

    //自訂
    public void showPaytable()
    {
        // For variant 3 the panel is built once and then opened through the subject with 112 and
        // 3, the same slot id and variant number Awake uses. The other variants rely on the
        // paytable built in loadPatchData.
        if (_mario_type == 3)
        {
            if (_cs_ngui_paytable == null)
            {
                _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE);
            }

            ArrayList _params = new ArrayList();
            _params.Add(112);
            _params.Add(3);
            PaytableCreateSubject.Instance.SubjectNotify((int)cs_ngui_paytable.DefPaytabletSubjectStep.OpenPanel, _params);
        }

        _cs_ngui_paytable.visible = true;
    }

    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("從遊戲聽切換server : LOGIN OK");
        }

        //登入
        cs_net_sender.getInstance.sendLogin();
        //進入遊戲--遊戲在csmain.cs的中 ==> event_recive_Login_OK

        //重連時需要等csmain作好準備
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }

    //當Server關閉
    public override void onSvrConnectClose(bool is_client_drive)
    {
        // Records this game type, bet id and seat only when reconnect is enabled. The auto spin
        // state and bet level and value are then saved so that tryBackToReConnectData can restore
        // them.
        cs_reconnect_data csReconnectData = cs_main.getInstance.getReConnectData;
        if (csReconnectData != null && csReconnectData.isEnableReConnect)
        {
            csReconnectData.EnableReConnect((int)DefGameType.Mario, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
        }

        csReconnectData.saveReConnectAutoSpin(cs_main.getInstance.getCsMc.AutoSpinSwitch, cs_main.getInstance.getCsMc.autoSpinCount);

        csReconnectData.saveMarioData(cs_main.getInstance.getCsMc.BetData.BetLevel, cs_main.getInstance.getCsMc.BetData.BetValue);
    }

    //有換位要重新整理資訊
    //@開始看台
    public override void initDisplayInfo(int seat_id)
    {
        // In a tournament only the local seat has a visible display, so other seats are not reset.
        if (_isTournament && seat_id != _playerSelfData.SeatID)
            return;

       _cs_mario_manager[seat_id].initMarioState();
    }

    //@開始跑 跑完數字會留在散射倍率上
    public override void setSpinInfo(int seat_id, cs_mario_result_data mario_result_data, long getMoney = -1)
    {
        // A seat id of -1 stands for the local player. In a tournament only the local seat runs
        // its result.
        if (seat_id == -1)
        {
            seat_id = _playerSelfData.SeatID;
        }

        if (!_isTournament)
            _cs_mario_manager[seat_id].runMario(mario_result_data, getMoney);
        else if (seat_id == _playerSelfData.SeatID)
            _cs_mario_manager[seat_id].runMario(mario_result_data, getMoney);

        //我才要轉乾坤ˇ
        if (seat_id == _playerSelfData.SeatID)
        {
            getNguiMarioMenu.InitSpin();

            // Variant 3 handles odds, effects and the win display in setMario3SpinInfo and returns
            // before the win reset below.
            if (_mario_type == 3)
            {
                setMario3SpinInfo(mario_result_data);
                return;
            }
            else
            {
                // The odds code is split into the remainder and the quotient by 4, each offset by
                // 14. For example, OddsType 6 tweens leftOdd to 2 - 1 + 15 = 16 and rightOdd to 1
                // - 1 + 15 = 15, linearly over about 1.33 seconds. HOTween reaches these
                // properties by name.
                HOTween.To(getNguiMarioMenu, 1.3333f, new TweenParms().Prop("leftOdd", Mathf.FloorToInt(mario_result_data.OddsType % 4) - 1 + 15).Ease(EaseType.Linear));
                HOTween.To(getNguiMarioMenu, 1.3333f, new TweenParms().Prop("rightOdd", Mathf.FloorToInt(mario_result_data.OddsType / 4) - 1 + 15).Ease(EaseType.Linear));
            }
            
            _cs_ngui_mario_menu.setWinNum(0);
        }
    }

    public override void isGoOutsideScene(bool display)
    {
        // Shown state puts the bars and menus back at the origin. _full chooses between the main
        // table shifted down with the others pushed away and the main table shifted left beside
        // the others. Hidden state moves everything 1000 units down instead of deactivating it.
        if (display)
        {
            _cs_ngui_top_bar.SetPosition(0f, 0f);
            _cs_ngui_side_bar.setPosition(0f, 0f);
            _cs_ngui_mario_menu.setPosition(0f, 0f);
            if (_full)
            {
                if (_cs_ngui_mario_other_menu != null)
                    _cs_ngui_mario_other_menu.setPosition(0f, -1000f);
                _main.transform.localPosition = new Vector3(0, -65, 0);
                _other_game.transform.localPosition = new Vector3(0, -1000, 0);

            }
            else
            {
                if (_cs_ngui_mario_other_menu != null)
                    _cs_ngui_mario_other_menu.setPosition(0f, 0f);
                _main.transform.localPosition = new Vector3(-162, 0, 0);
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
            }
            
        }
        else
        {
            _cs_ngui_top_bar.SetPosition(0f, -1000f);
            _cs_ngui_side_bar.setPosition(0f, -1000f);
            _cs_ngui_mario_menu.setPosition(0f, -1000f);
            if (_cs_ngui_mario_other_menu != null)
                _cs_ngui_mario_other_menu.setPosition(0f, -1000f);
            _main.transform.localPosition = new Vector3(-162, -1000, 0);
            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }


    /* 1/26 記憶押注暨自動旋轉 */
    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        // Waits one frame so that V_Start has finished setting up the menu and bet data before the
        // saved values are applied.
        yield return 1;
        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            // The level is restored first, then each stake, then the total. Variant 3 restores
            // eight stakes at their own indices, and the others restore nine through STAKE_TO_UI,
            // so the saved array must hold at least that many values.
            goBetNumber(reconnect_data.current_bet_index);

            if (_mario_type == 3)
            {
                for (int i = 0; i < 8; i++)
                {
                    config.SetBetValue(i, reconnect_data.mario_bet_value[i]);
                    _cs_ngui_mario_menu.setStakeNum(i, config.GetBetValue(i));
                }
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    config.SetBetValue(i, reconnect_data.mario_bet_value[i]);
                    _cs_ngui_mario_menu.setStakeNum(_cs_ngui_mario_menu.STAKE_TO_UI[i], config.GetBetValue(i));
                }
            }
            _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);

            if (reconnect_data.autospin_switch)
            {
                cs_mario_control mario_control = cs_main.getInstance.getCsMc;
                if (mario_control != null)
                {
                    mario_control.autoSpinCount = reconnect_data.auto_spin_count;
                    _cs_ngui_mario_menu.setAutoSpinCount(true, mario_control.autoSpinCount);

                    mario_control.AutoSpinSwitch = true;
                    mario_control.AutoSpinTimer = 0;
                    // The timer is reset and isAutoSpin is armed only when no spin is in progress,
                    // so FixedUpdate resumes auto spin after the normal delay.
                    if (!mario_control.isSpin)
                    {
                        mario_control.isAutoSpin = true;
                    }
                }
            }

            //重連後 重連資料歸零 否則會重複呼叫重連
            reconnect_data.DisableReConnect();
        }
    }
	/// <summary>
	/// Skip id whose message callbackAutoSpinSkipMsg is timing. A value of 0 means none is pending.
	/// </summary>
	private int _autoSpinSkipID = 0;

	/// <summary>
	/// Disabling stops the timer only when it is timing the same id. Enabling replaces any pending
	/// timer. Variant 3 id 4 always starts a timer; other ids start one only when auto spin, the
	/// skip message setting and a positive skip time are all on. The coroutine is started by name
	/// so that StopCoroutine by name can cancel it.
	/// </summary>
	public void checkAutoSpinSkipMsg(int _ID, bool enable)
	{
		if(!enable){
			if(_autoSpinSkipID == _ID){
				StopCoroutine("callbackAutoSpinSkipMsg");
				_autoSpinSkipID = 0;
			}
		}else{
			if(_autoSpinSkipID != 0){
				StopCoroutine("callbackAutoSpinSkipMsg");
			}

            if (_ID == 4 && _mario_type == 3)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
                return;
            }

            if ( cs_main.getInstance.getCsMc.AutoSpinSwitch && 
                 cs_main.getInstance.getCsGc.isAutoSpinSkipMsg &&
                 cs_main.getInstance.getCsGc.autoSpinSkipTime > 0 )
			{
				_autoSpinSkipID = _ID;
				StartCoroutine("callbackAutoSpinSkipMsg");
			}
		}
	}
	
	/// <summary>
	/// Skips the open message only when this id is pending, the message manager is showing the
	/// expected type, and its object implements the skip interface. Unlike
	/// checkAutoSpinSkipMessage, it ignores the per-type isAutoSpinSkip setting.
	/// </summary>
	private bool autoSpinSkipMessage(int SkipType, int MsgTypeID){
		if(_autoSpinSkipID == SkipType &&
		   cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && 
		   cs_main.getInstance.getCsMM.GetNguiMessageObj() != null
		   ){
			cs_ngui_message_autospinskip_interface callObj = null;
			callObj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
			if(callObj != null){
				callObj.checkAutoSpinSkip();
				return true;
			}
		}
		return false;
	}

	private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID){
		if(_autoSpinSkipID == SkipType &&
		   cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] &&
		   cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && 
		   cs_main.getInstance.getCsMM.GetNguiMessageObj() != null
		   ){
			cs_ngui_message_autospinskip_interface callObj = null;
			callObj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
			if(callObj != null){
				callObj.checkAutoSpinSkip();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Variant 3 id 4 waits on freespinendPanelSkipTime. Other ids wait on the shared skip time and
	/// then recheck that auto spin and skip messages are still on. After the wait, ids 1, 2, 3, 4
	/// and 9 map to message types 61, 65, 62, 60 and 50. Any other id only clears the pending id.
	/// </summary>
	IEnumerator callbackAutoSpinSkipMsg()
	{
        if (_mario_type == 3 && _autoSpinSkipID == 4)
        {
            if (freespinendPanelSkipTime <= 0)
            {
                yield break;
            }
            yield return new WaitForSeconds(freespinendPanelSkipTime);
        }
        else
        {
            if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
            {
                _autoSpinSkipID = 0;
                yield break;
            }

            yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
            if (!cs_main.getInstance.getCsMc.AutoSpinSwitch || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
            {
                _autoSpinSkipID = 0;
                yield break;
            }
        }

		switch(_autoSpinSkipID){
		case 1:checkAutoSpinSkipMessage(_autoSpinSkipID, 61);
			break;
		case 2:checkAutoSpinSkipMessage(_autoSpinSkipID, 65);
			break;
		case 3:checkAutoSpinSkipMessage(_autoSpinSkipID, 62);
			break;
        case 4: autoSpinSkipMessage(_autoSpinSkipID, 60);
            break;
		case 9:checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
			break;
        }
        _autoSpinSkipID = 0;
        yield break;
	}

    IEnumerator InitAutoSpin()
    {
        // Waits for the end of the frame so the menu has finished its own setup before its auto
        // spin count is refreshed.
        yield return new WaitForEndOfFrame();
        if (_cs_ngui_mario_menu != null)
        {
            _cs_ngui_mario_menu.initAutoSpinCount();
        }
    }

    #region BossFight

    private void SetBossState(int sessionId, int state)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("inGame SetBossState sessionID = " + sessionId + ",  state = " + state);
        }

        // Prize values start from the xml settings and are replaced by the server's current boss
        // data when it has an entry for this session. The other players are hidden before the boss
        // UI is shown.
        cs_boss_setting_data_xml boss_setting_data = cs_xml_data.getInstance.getBossSetting(sessionId);
        if (boss_setting_data != null)
        {
            if (_cs_ngui_bossFight_inGame != null)
            {
                HideOtherGamePlayer();
                ShowBoss();
                double prize = boss_setting_data.getPrize;
                int totalPrize = boss_setting_data.getTotalPrize;

                // 伺服器同步BOSS 獎勵
                BossSettingData bossData = _cs_bossfight_data.GetCurBossData(sessionId);
                if (bossData != null)
                {
                    prize = bossData.Prize;
                    totalPrize = bossData.TotalPrize;
                }

                _cs_ngui_bossFight_inGame.SetBoss(boss_setting_data.getBossId, boss_setting_data.getTotalHeart, prize, totalPrize, state);
            }
            else
            {
                Debug.LogError("_cs_ngui_bossFight_inGame = null");
            }
        }
        else
        {
            Debug.LogError("BOSS_FiGHT SetInGmaeBossData 找不到xml場次ID = " + sessionId);
        }
    }

    private void BossGateClosed()
    {
        // Reverses SetBossState: the boss UI is hidden and the other players are shown again.
        HideBoss();
        ShowOtherGamePlayer();
    }

    /// <summary>
    /// 顯示Boss UI
    /// </summary>
    protected void ShowBoss()
    {
        if (_cs_ngui_bossFight_inGame != null)
        {
            // The boss UI only opens while the main table is active in the hierarchy. HideBoss has
            // no such condition.
            if (_main.activeInHierarchy)
            {
                _cs_ngui_bossFight_inGame.ShowUI(_cs_bossfight_data.InGameBossData.State);
            }
        }
        else
        {
            Debug.LogError("_cs_ngui_bossFight_inGame = null");
        }
    }

    /// <summary>
    /// 隱藏Boss UI
    /// </summary>
    protected void HideBoss()
    {
        if (_cs_ngui_bossFight_inGame != null)
        {
            _cs_ngui_bossFight_inGame.HideUI();
        }
        else
        {
            Debug.LogError("_cs_ngui_bossFight_inGame = null");
        }
    }
    
    /// <summary>
    /// 移開主機台遮蔽 / 顯示分身及室友
    /// </summary>
    private void ShowOtherGamePlayer()
    {
        // Tournament and unions battle tables never create the other-players menu, so in those
        // tables this only logs. The positions are restored only while the main table is active,
        // but the variant 2 slot's other seats are shown again either way.
        if (getNguiMarioOtherMenu != null)
        {
            if (_main.activeInHierarchy)
            {
                getNguiMarioOtherMenu.panelGameObj.transform.localPosition = Vector3.zero; 
                _other_game.transform.localPosition = Vector3.zero;
            }

            if (getNguiMario2Slot != null)
            {
                getNguiMario2Slot.setOtherVisible(true);
            }
        }     
        else
        {
            Debug.LogError("_cs_ngui_slot_other_menu = null");
        }
    }

    /// <summary>
    /// 開啟主機台遮蔽 / 隱藏分身及室友
    /// </summary>
    protected void HideOtherGamePlayer()
    {
        if (getNguiMarioOtherMenu != null)
        {
            // Hiding moves the panel and table to _hidePos whether or not the main table is
            // active.
            getNguiMarioOtherMenu.panelGameObj.transform.localPosition = _hidePos;
            _other_game.transform.localPosition = _hidePos;
            if (getNguiMario2Slot != null)
            {
                getNguiMario2Slot.setOtherVisible(false);
            }
        }
        else 
        {
            Debug.LogError("_cs_ngui_mario_other_menu = null");
        }
    }

    #endregion


    public void updateNguiScatterTimes(int nNum) {
        getNguiMarioMenu.setScatterAdd(nNum);
    }

    /// <summary>
    /// Runs as the last step of the effect sequence: it closes the effect, switches to background
    /// track 6 and restores the music volume lowered in doMario3EffectRun.
    /// </summary>
    private void mario3_closeEffect () {
        getNguiMarioMenu.closeEffect();
        cs_main.getInstance.getCsAudioM.playBGMusic(6);
        cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
    }

    public void doMario3EffectRun (int nEffectID) {
        cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_win_scatter");
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
        getNguiMarioMenu.initEffect(nEffectID);

        // Slides in over 0.3 s, holds for 1 s with a tween to the same position, then slides off
        // to x 1600 over 0.3 s, 1.6 s in all. AutoKill removes the sequence after the callback.
        Sequence effectAnim = new Sequence (new SequenceParms().AutoKill(true));
        effectAnim.Append(HOTween.To(getNguiMarioMenu.effectObject.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(-165,0,0))));
        effectAnim.Append(HOTween.To(getNguiMarioMenu.effectObject.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(-165,0,0))));
        effectAnim.Append(HOTween.To(getNguiMarioMenu.effectObject.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(1600,0,0))));
        effectAnim.AppendCallback(mario3_closeEffect);
        effectAnim.Play();
    }

    private void setMario3SpinInfo(cs_mario_result_data mario_result_data)
    {
        int _showType = mario_result_data.ShowType;
        TweenParms _leftOdds = new TweenParms();
        TweenParms _rightOdds = new TweenParms();

        // Variant 3 splits the odds code into tens and units, each offset by 15. For example,
        // OddsType 37 tweens leftOdd to 18 and rightOdd to 22 with a cubic ease-out.
        _leftOdds.Prop("leftOdd", Mathf.FloorToInt(mario_result_data.OddsType / 10) + 15);
        _leftOdds.Ease(EaseType.EaseOutCubic);
        _rightOdds.Prop("rightOdd", Mathf.FloorToInt(mario_result_data.OddsType % 10) + 15);
        _rightOdds.Ease(EaseType.EaseOutCubic);

        //是跑盤
        getNguiMarioMenu.InitSpin();

        // The tween lasts 2.5 s by default and 1.333 s for show types 2, 3, 5, 6 and 8. When an
        // effect plays, the odds start 1.2 s late, inside the effect's 1.6 s run.
        float _slotTimes = 2.5f;

        if (_showType == 5 || _showType == 6)
        {
            _slotTimes = 1.333f;

            if (mario_result_data.ScatterTimes == 1)
            {
                _leftOdds.Delay(1.2f);
                _rightOdds.Delay(1.2f);
                doMario3EffectRun((int)cs_mario3_menu.DefMario3Effect.ScatterRun);
            }
        }
        else if (_showType == 8)
        {
            _slotTimes = 1.333f;

            _leftOdds.Delay(1.2f);
            _rightOdds.Delay(1.2f);

            doMario3EffectRun((int)cs_mario3_menu.DefMario3Effect.Full_wild_bonus);
        }
        else if (_showType == 2 || _showType == 3)
        {
            _slotTimes = 1.333f;
        }
        
        HOTween.To(getNguiMarioMenu, _slotTimes, _leftOdds);
        HOTween.To(getNguiMarioMenu, _slotTimes, _rightOdds);

        // A Train result blocks EnableSpinEnd until AskNextFreeSpin sends the next train request.
        if (_showType == (int)cs_slot_ctrl.DefMario3ShowType.Train)
        {
            _isMario3TrainStartNeedCheck = true;
        }
        else
        {
            _isMario3TrainStartNeedCheck = false;
        }

        // For show types 5 and 6 the scatter counter shows ScatterTimes minus 1, and the win is
        // cleared only on the first scatter. Every other type sets the counter to -1 and clears
        // the win.
        if (_showType == 5 || _showType == 6)
        {
            //BonusGame火車來前不會贏分
            updateNguiScatterTimes(mario_result_data.ScatterTimes - 1);

            if (mario_result_data.ScatterTimes == 1)
            {
                _cs_ngui_mario_menu.setWinNum(0);
            }
        }
        else
        {
            updateNguiScatterTimes(-1);
            _cs_ngui_mario_menu.setWinNum(0);
        }
    }

    public bool Mario3GambleSelectSmall
    {
        get { return _nMario3GambleSelectSmall; }
        set { _nMario3GambleSelectSmall = value; }
    }

    /// <summary>
    /// The player's side choice for the variant 3 gamble; it defaults to true.
    /// </summary>
    private bool _nMario3GambleSelectSmall = true;

    public void setMario3Gamble (int nResultType, long lWinMoney) {
        // bResult becomes true for a win with this flag set or a loss with it cleared, and false
        // otherwise. Result types other than Win and Lose return without action.
        bool bResult = true;
        if (nResultType == (int)cs_ngui_gamble.DefGambleResult.Win) {
            bResult = _nMario3GambleSelectSmall;
            _bMario3GambleMoney = true;
        } else if (nResultType == (int)cs_ngui_gamble.DefGambleResult.Lose) {
            if (_nMario3GambleSelectSmall) {
                bResult = false;
            } else {
                bResult = true;
            }
        } else {
            return;
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("win or lose: "+ nResultType + " select = "+ Mario3GambleSelectSmall + " Money: "+lWinMoney);
        }

        // stop auto spin
        GameStateSubject.Instance.SubjectNotify(1147, null );

        // The gamble animation always runs on the local seat with the computed side and the
        // amount.
        _cs_mario_manager[_playerSelfData.SeatID].StartGambleTween(bResult, lWinMoney);
    }

    private void OnGetMoneyMario3(double fGetMoney, int cBigWinType)
    {
        // Consumes the flag set by a winning setMario3Gamble, so only the first payout after that
        // gamble is skipped.
        if (_bMario3GambleMoney) {
            // mario3 押注存在特殊過程
            _bMario3GambleMoney = false;
            return;
        }

        cs_mario_manager_base _idleControl = _cs_mario_manager[_playerSelfData.SeatID];

        // Any win type of SMALL_WIN or above takes the big win path. Below that, any positive
        // amount plays the win line sound and anything else plays the lose sound.
        if (cBigWinType >= (int)FResultEvent.DefBigWinType.SMALL_WIN) {
            _idleControl.OnGetBigWin(fGetMoney, cBigWinType);
            _idleControl.playSound_WinLine();
        } else if (fGetMoney > config.BetNow * config.AllBetValue) {
            _idleControl.playSound_WinLine();
        } else if (fGetMoney > 0) {
            _idleControl.playSound_WinLine();
        } else {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose");
        }

        if(fGetMoney >= 0)
        {
            ArrayList parms = new ArrayList();
            parms.Add(_playerSelfData.SeatID);
            parms.Add(fGetMoney);

            GameStateSubject.Instance.SubjectNotify((int)FResultEvent.CallClientDirective.MainScoreUpdate, parms);
        }

        // After a Train result, the next train step is requested one second later through
        // AskNextFreeSpin.
        if (_idleControl.ResultShowType == (int)cs_slot_ctrl.DefMario3ShowType.Train)
        {
            // load next fire subject to server
            StartCoroutine(AskNextFreeSpin((int)cs_slot_ctrl.DefMario3ShowType.Train));
        }
    }

    public void OnGetFreeLightMoney(double fGetMoney, int cBigWinType, bool bFreeLightEnd)
    {

        // Only variant 3 has free light spins.
        if (_mario_type != 3) { return; }

        cs_mario_manager_base _idleControl = _cs_mario_manager[_playerSelfData.SeatID];

        // On the final free light payout, a result below SMALL_WIN ends the spin and may re-arm
        // auto spin, while a bigger one goes to the big win display. That final payout does not
        // post a score update here.
        if (bFreeLightEnd)
        {
            if (cBigWinType < (int)FResultEvent.DefBigWinType.SMALL_WIN)
            {
                cs_main.getInstance.getCsMc.DoSpinEnd(false, false);
                if (cs_main.getInstance.getCsMc.AutoSpinSwitch && cs_main.getInstance.getCsMc.autoSpinCount > 0)
                {
                    cs_main.getInstance.getCsMc.isSpin = false;
                    cs_main.getInstance.getCsMc.isAutoSpin = true;
                }
            }
            else
            {
                _idleControl.OnGetBigWin(fGetMoney, cBigWinType);
            }
        }
        else if (fGetMoney >= 0)
        {
            ArrayList parms = new ArrayList();
            parms.Add(_playerSelfData.SeatID);
            parms.Add(fGetMoney);
            GameStateSubject.Instance.SubjectNotify((int)FResultEvent.CallClientDirective.MainScoreUpdate, parms);
        }

        // While free light spins continue, the next one is requested after a one-second wait.
        if (isFreeLightSpin)
        {
            // load next fire subject to server
            StartCoroutine(AskNextFreeSpin(_idleControl.ResultShowType));
        }
    }

    private IEnumerator AskNextFreeSpin(int nShowType) {
        // Waits one second. A Train type clears the train check and requests the next train step
        // with the current bet data; any other type ends free light mode and asks to start a spin.
        yield return new WaitForSeconds(1);
        // 成功請求下一次才算結束
        if (nShowType == (int)cs_slot_ctrl.DefMario3ShowType.Train) {
            _isMario3TrainStartNeedCheck = false;
            cs_net_sender_mario.getInstance.SendMario3GetTrainNext(config);
        } else {
            isFreeLightSpin = false;
            cs_net_sender_mario.getInstance.SendMario3SpinStart();
        }
    }


    /// <summary>
    /// Variants 1 and 2 always allow the spin to end. Variant 3 blocks it while a Train result is
    /// waiting for its next-step request.
    /// </summary>
    public bool EnableSpinEnd()
    {
        if ( _mario_type != 3)
        {
            return true;
        }
        
        if ( _isMario3TrainStartNeedCheck )
        {
            return false;
        }
        return true;
    }
}
