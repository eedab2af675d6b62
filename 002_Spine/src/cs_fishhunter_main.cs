/*
 * Runs the client side of the fish-hunting table scene: Awake builds its cameras, panels and asset
 * prefabs, V_Start seeds bets, skill timers and seat info, and calls such as FishBorn, FishDead,
 * FishRec and TimeOut then add, kill or retire fish. Live fish are kept in _FishDic, keyed by a
 * UID whose quotient by 100000 is the fish ID. Retired GameObjects go back to per-ID queues in
 * FishIDPool, which TakeFishFromPool reuses. Update drives the per-frame work: lock-on tracking,
 * the three skill timers, batched kill reports, the win-money reset and tournament refreshes. Fish
 * tides run as a state machine over TideComing and SeaTiding, with FishTideSpawn coroutines
 * spawning scripted groups until the next transition stops them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Facebook.Unity;

/// <summary>
/// Awake registers the instance in _instance and as the process manager's current proc; other code
/// reaches it through getInstance.
/// </summary>
public class cs_fishhunter_main : cs_proc_base
{
    /// <summary>
    /// Set in Awake and cleared in V_Destroy, so getInstance returns null before the scene wakes
    /// and after teardown; the getter only logs that case in debug builds.
    /// </summary>
    private static cs_fishhunter_main _instance = null;
    /// <summary>
    /// Copied from table_Info in Awake; onSvrConnectClose compares it with 21 before it re-enables
    /// reconnect.
    /// </summary>
    protected int _game_id = -1;
    private bool _isTournament = false;
    /// <summary>
    /// Accumulates frame time while the tournament panel is shown; each time it passes 3 seconds,
    /// Update clears the cached rank info and sends a client action carrying _tournament_id.
    /// </summary>
    private float _reflashTimer = 0f;
    private int _tournament_id = 0;
    public bool IsTournament
    {
        get { return _isTournament; }
    }

    public static cs_fishhunter_main getInstance
    {
        get
        {
            if (_instance == null)
            {
                if (GameConfig.DEBUG)
                    Debug.LogError("fishhunter_main == null");
            }

            return _instance;
        }
    }

    // 玩家有自己的 base_data
    protected cs_player_self_data _playerSelfData;

    // 記錄 client 端自己的操作
    private int _curretbet_index;
    /// <summary>
    /// _betIDList and _betList are parallel lists filled in V_Start, and _curretbet_index selects
    /// the same entry in both. The ID is used for fort data and shooting; the value is used for
    /// display and money checks.
    /// </summary>
    private List<int> _betIDList = new List<int>();
    private List<uint> _betList = new List<uint>();
    /// <summary>
    /// Holds the UIDs of retired fish that still have to be reported. KillFish drains them ten at a
    /// time into _RecFish, and zero-pads the array when fewer remain.
    /// </summary>
    private List<int> _WaitRecFish = new List<int>();
    private int[] _RecFish = new int[10];

    // GameObject
    public GameObject NetPrefab;
    public GameObject BulletPrefab;
    public GameObject FishPrefab;
    public GameObject FortPrefab;
    public GameObject Background;
    public GameObject AddMoenyPrefab;
    private GameObject _main;
    private GameObject _fish;
    private Animator _frontBG;
    private IconSprite _behindBG;
    /// <summary>
    /// Holds the children of FishPrefab in child order, so TakeFishFromPool reads a fish ID's
    /// prefab at index FishID-1.
    /// </summary>
    private List<GameObject> AllFish;
    public cs_fortControl _fortControler;
    //鎖定
    private Transform beLockFish;

    /// <summary>
    /// UIDs of the current boss and the current JP fish; each is 0 when there is none, and
    /// RecycleFish resets them.
    /// </summary>
    private int NowBossFishUID;
    private int NowJPFishUID;
    /// <summary>
    /// DeadCrabUID, CrabBet and CrabMoney hold a wheel or chest win from FishDead until
    /// SendCrabShowEnd reports and credits it.
    /// </summary>
    private int DeadCrabUID;
    private int CrabBet;
    private long CrabMoney;
    /// <summary>
    /// _NowWinMoney is the running win shown in the menu. _addMoney and _addMoneyhTimer reset it
    /// once 3 seconds pass with no new win.
    /// </summary>
    private long _NowWinMoney;
    private float _addMoneyhTimer;
    private bool _addMoney;
    /// <summary>
    /// bDoubleBoss marks that a boss spawned while the previous one was still alive. The next boss
    /// recycle then keeps the boss background and music instead of ending them.
    /// recordLastBossControl is the latest boss spawned.
    /// </summary>
    private bool bDoubleBoss;
    private cs_fishControl recordLastBossControl;

    private cs_ngui_fishhunter_menu _cs_fishhunter_menu;
    public cs_ngui_fishhunter_menu getfishhunter_menu
    {
        get {
            return _cs_fishhunter_menu;
        }
    }

    private PanelTopBarControl _cs_ngui_top_bar;
    public PanelTopBarControl getNguiTopBar
    {
        get {
            return _cs_ngui_top_bar;
        }
    }

    private cs_ngui_side_bar _cs_ngui_side_bar;
    public cs_ngui_side_bar getNguiSideBar
    {
        get {
            return _cs_ngui_side_bar;
        }
    }

    private cs_ngui_rename _cs_ngui_rename;
    public cs_ngui_rename getNguiRename
    {
        get {
            return _cs_ngui_rename;
        }
    }

    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get {
            return _cs_ngui_InAppPurchase;
        }
    }

    private cs_ngui_paytable _cs_ngui_paytable;
    public cs_ngui_paytable getNguiPayTable
    {
        get {
            return _cs_ngui_paytable;
        }
    }

    private cs_ngui_club _cs_ngui_club;
    public cs_ngui_club getNguiClub
    {
        get {
            return _cs_ngui_club;
        }
    }

    private cs_ngui_login_type _cs_ngui_login_type;
    private cs_ngui_phone_login _cs_ngui_phone_login;

    private cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame;
    public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame {
        get {
            return _cs_ngui_tournament_inGame;
        }
    }

    /// <summary>
    /// Holds the shakers on the main game, the fort layer and the UI anchor; shakeCamera enables
    /// all three together.
    /// </summary>
    private ShakeCamera[] Shake = new ShakeCamera[3];
    private Camera _worldCamera;
    private Camera _nguiCamera;
    /// <summary>
    /// _FishDic maps each live fish UID to its controller, and every skill, tide and lock search
    /// walks it. FishIDPool is indexed by fish ID and holds recycled objects. FishOrder holds
    /// normally spawned fish sorted by Order, so that each gets its rank in RealOrder.
    /// </summary>
    private Dictionary<int, cs_fishControl> _FishDic;
    private List<Queue<GameObject>> FishIDPool;
    private List<cs_fishControl> FishOrder = new List<cs_fishControl>();

    //技能
    public bool isLockUsing;
    public bool isFrozenUsing;
    public bool isBerserkUsing;
    private bool isLockCD;
    private bool isFrozenCD;
    private bool isBerserkCD;
    private float LockTimer;
    private float FrozenTimer;
    private float BerserkTimer;
    private List<FishTideData> TideDataList;
    /// <summary>
    /// AllTideData holds one FishTideData list per spawn group of the current tide script.
    /// TideDataList is only a scratch reference while InitFishTide builds it. fishUIDcount numbers
    /// tide fish and restarts at 0 for each tide.
    /// </summary>
    private List<List<FishTideData>> AllTideData;
    private int fishUIDcount;
    private bool TideComing;
    /// <summary>
    /// TideComing means a tide transition is pending until the board clears. SeaTiding means the
    /// tide, or its exit, is under way. TimeOut, PlayTideEffect and TideEffectEnd move between
    /// these states.
    /// </summary>
    private bool SeaTiding;

    void Awake()
    {
        _FishDic = new Dictionary<int, cs_fishControl>();
        FishIDPool = new List<Queue<GameObject>>();
        // The loop runs to max inclusive, which gives getFishNumber()+1 queues, so any fish ID up
        // to that number can index FishIDPool directly.
        for (int i = 0, max = cs_xml_data.getInstance.getFishNumber(); i <= max; i++)
        {
            FishIDPool.Add(new Queue<GameObject>());
        }

        // HOTween is initialised here, before any tween in the scene is created.
        HOTween.Init(true, true, true);
        _main = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/main_game");
        _fish = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/main_game/Fish");
        _fortControler = _main.GetComponent<cs_fortControl>();

        _instance = this.gameObject.GetComponent<cs_fishhunter_main>();
        _playerSelfData = cs_player_self_data.getInstance;
        _game_id = _playerSelfData.table_Info.game_id;

        _nguiCamera = GameObject.Find("UILayer_Root/UILayer_Camera").GetComponent<Camera>();
        _worldCamera = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera").GetComponent<Camera>();

        Shake = new ShakeCamera[3];
        Shake[0] = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/main_game").GetComponent<ShakeCamera>();
        Shake[1] = GameObject.Find("SpriteLayer_Root/FortLayer_Camera/FortLayer").GetComponent<ShakeCamera>();
        Shake[2] = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor").GetComponent<ShakeCamera>();

         #region
        _cs_fishhunter_menu = new cs_ngui_fishhunter_menu(cs_main.getInstance.getCsAM.GameBundle.GetGameObject(FishhunterRequest.Key.panel_Menu.ToString()));
        _cs_fishhunter_menu.create(DefNguiNameID.FISHHUNTER_MENU, true);

        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show(null);

        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
        _cs_ngui_login_type = new cs_ngui_login_type(true);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);
        _cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        // A phone login on this panel is forwarded to cs_main.HandleBind.
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);

        // This call needs _main from above, because it instantiates the background under it. It
        // also fills AllFish and the other prefabs that TakeFishFromPool and FishDead rely on.
        loadPatchData();

        // The tournament is used only when the fish-hunter config flag is 1, tournaments are open
        // and game type 5 has one. The same type supplies the tournament ID.
        int t_isTournament = cs_xml_data.getInstance.getFishHunterData(1).getIsTournament;
        if (t_isTournament == 1 && cs_xml_data.getInstance.isTournamentOpen() && cs_xml_data.getInstance.getGameIsTournament(5))
            _isTournament = true;
        else
            _isTournament = false;
        _cs_fishhunter_menu.IsTournment(_isTournament);
        if (_isTournament && _cs_ngui_tournament_inGame == null)
        {
            _tournament_id = cs_xml_data.getInstance.getTournamentIDByGameType(5);
            _cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(_tournament_id, 21);
            _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INFISHHUNTERGAME, true);
        }

        // Seats other than the player's own get menu slots 1, 2 and 3 in seat order; slot 0 is the
        // player. Example: with SeatID 2, seats 0, 1 and 3 bind to 1, 2 and 3.
        int nN;
        nN = 1;
        for (int i = 0; i < 4; i++)
        {
            if (i == _playerSelfData.SeatID)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("Seat id/Mang id : " + i + "/" + 0);
            }
            else
            {
                if (GameConfig.DEBUG)
                    Debug.Log("Seat id/Mang id : " + i + "/" + nN);

                _cs_fishhunter_menu.bindFromSeatID(i, nN);
                nN++;
            }
        }

        cs_main.getInstance.getPM.objProcNow = this;
        #endregion
    }

    /// <summary>
    /// Runs after Awake. It spawns the fish already on the table, seeds each skill timer, picks a
    /// starting bet and fort, announces who sits where, then switches off the pending reconnect.
    /// </summary>
    protected override void V_Start()
    {
        _playerSelfData.canGetDayReward = false;

        cs_main _main = cs_main.getInstance;
        _main.getCsFishHunter.SpawnFishForCall();
        // Each timer starts from SetSkillCD with both skill flags false, so Update only counts it
        // down and the menu shows the skill as not in use.
        LockTimer = _main.getCsFishHunter.SetSkillCD(1);
        _cs_fishhunter_menu.InitSkill(1);
        FrozenTimer = _main.getCsFishHunter.SetSkillCD(2);
        _cs_fishhunter_menu.InitSkill(2);
        BerserkTimer = _main.getCsFishHunter.SetSkillCD(3);
        _cs_fishhunter_menu.InitSkill(3);

        cs_main.getInstance.getCsAudioM.playBGMusic(13);
    
        // The bets must be loaded before getSuggestBet runs, because it scans _betList.
        _betIDList = cs_xml_data.getInstance.getAllFishHunterBetID();
        _betList = cs_xml_data.getInstance.getAllFishHunterBet();
        _curretbet_index = getSuggestBet();
        _fortControler.ChangeFort(cs_xml_data.getInstance.getFortData(_betIDList[_curretbet_index]));
        _cs_fishhunter_menu.setBetNum(_betList[_curretbet_index]);

        // For each of the four seats, the player's own seat publishes its level and money. Any
        // other occupied seat (net ID not 0) with a known seat ID publishes a SelfJoin event.
        // Empty seats are skipped.
        for (int i = 0; i < 4; i++)
        {
            uint _netID = _main.getCsFishHunter.getNetIdFromSeatId[i];
            ArrayList _args;
            if (_netID == _playerSelfData.net_id)
            {
                _args = new ArrayList();
                _args.Add(_playerSelfData.net_id);
                _args.Add(_playerSelfData.full_show_info.main_level);
                _args.Add(0);
                PlayInfoSubject.Instance.SubjectNotify((int)PlayInfoSubject.Event.UpdateLvInfo, _args);
                _args = new ArrayList();
                _args.Add(_playerSelfData.net_id);
                _args.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify((int)PlayInfoSubject.Event.UpdateMoney, _args);
            }
            else if (_netID != 0)
            {
                int t_SeatID = _main.getCsFishHunter.getSeatIdFromNetId(_netID);
                if (t_SeatID != -1)
                {
                    _args = new ArrayList();
                    _args.Add(_netID);
                    _args.Add(t_SeatID);
                    InGameTableSubject.Instance.SubjectNotify((int)InGameTableSubject.Event.SelfJoin, _args);
                }
            }
        }

        // Once the table is entered, the saved reconnect state is switched off.
        cs_reconnect_data _ReconnectData = cs_main.getInstance.getReConnectData;
        if(_ReconnectData != null && _ReconnectData.isEnableReConnect)
            _ReconnectData.DisableReConnect();
    }

    //-------------------------------------------------------------------------------------
    public override void onSvrConnectSuccess()
    {
        // After a server switch, login is sent again; when the next scene is the lobby, the
        // loading scene runs.
        if (GameConfig.DEBUG)
            Debug.Log("從遊戲聽切換server : LOGIN OK");

        cs_net_sender.getInstance.sendLogin();

        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }
    public override void onSvrConnectClose(bool is_client_drive)
    {
        if (GameConfig.DEBUG)
            Debug.Log("SaveConnectClose");

        // Saves game ID, bet ID and seat for reconnect, but only when reconnect data exists, is
        // already enabled, and the game ID is 21.
        cs_reconnect_data _ReconnectData = cs_main.getInstance.getReConnectData;
        if (_ReconnectData != null && _ReconnectData.isEnableReConnect && _game_id == 21)
            _ReconnectData.EnableReConnect(_game_id, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
    }

    /// <summary>
    /// Pulls the scene's prefabs, background, audio and reward skin from GameBundle. clearBuffer
    /// runs last, after every lookup is done.
    /// </summary>
    private void loadPatchData()
    {
        cs_g_assetbundle_manager l_cAM = cs_main.getInstance.getCsAM;
        if (l_cAM != null)
        {
            AddMoenyPrefab = l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.Fish_AddMoney.ToString());
            NetPrefab = l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.NetPrefab.ToString());
            BulletPrefab = l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.BulletPrefab.ToString());
            FortPrefab = l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.FortPrefab.ToString());
            FishPrefab = l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.FishPrefab.ToString());
            AllFish = new List<GameObject>();
            // Each child of FishPrefab becomes one entry, so child order defines the fish ID as
            // index+1.
            for (int i = 0; i < FishPrefab.transform.childCount; i++)
            {
                AllFish.Add(FishPrefab.transform.GetChild(i).gameObject);
            }
            Background = l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.BackGround.ToString());
            // The background instance is parented under _main. Boss and tide code later switch
            // FrontBG's Animator and BehindBG's IconSprite frame.
            GameObject _BG = Instantiate(Background, _main.transform) as GameObject;
            _frontBG = _BG.transform.Find("FrontBG").GetComponent<Animator>();
            _behindBG = _BG.transform.Find("BehindBG").GetComponent<IconSprite>();

            cs_main.getInstance.getCsAudioM.loadPatchDataFishHunter(l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.patch_music.ToString()));
        }

        cs_g_message_manager.AddSkin(MsgSkin.MessageFishHunterReward, l_cAM.GameBundle.GetGameObject(FishhunterRequest.Key.panel_Reward.ToString()));

        l_cAM.clearBuffer();
    }
    /// <summary>
    /// Update runs its independent checks in a fixed order every frame.
    /// </summary>
    void Update()
    {
        // A pending tide transition waits until no fish remain, or only the JP fish is left. It
        // then clears TideComing and plays the start or exit effect.
        if (TideComing)
        {
            if (_FishDic.Count == 0 || (_FishDic.Count == 1 && _FishDic.ContainsKey(NowJPFishUID)))
            {
                TideComing = false;
                PlayTideEffect();
            }
        }

        // Lock and Berserk share one target. With no target, the marker is parked at y 2000 and
        // the highest-bet fish in view is sought. A target that leaves the rectangle x 1355..2645,
        // y -350..300 is dropped, and a new one is sought on the next frame. Otherwise the marker
        // follows the target.
        if (isLockUsing || isBerserkUsing)
        {
            if (beLockFish == null)
            {
                getfishhunter_menu.LockObj(new Vector3(0, 2000, 0));
                beLockFish = FindHigestBetFish();
                _fortControler.SetTarget(beLockFish);
            }
            else if (beLockFish.position.x < 1355 || beLockFish.position.x > 2645 || beLockFish.position.y < -350 || beLockFish.position.y > 300)
            {
                beLockFish = null;
                _fortControler.SetTarget(beLockFish);
            }
            else
            {
                // The fish position goes to viewport space through the sprite camera, then back to
                // world space through the UI camera, so the NGUI marker sits over the fish; z is
                // flattened to 0.
                Vector3 _screenPostion = _worldCamera.WorldToViewportPoint(beLockFish.position);
                _screenPostion = _nguiCamera.ViewportToWorldPoint(_screenPostion);
                _screenPostion.z = 0;
                getfishhunter_menu.LockObj(_screenPostion);
            }
        }

        // Each timer covers both phases. While the skill is in use, reaching 0 ends it, and
        // Lock(false) reloads the timer with the cooldown. While cooling, reaching 0 only clears
        // the CD flag. Example: a skill time of 10 and a CD of 30 give 10 s active, then 30 s
        // cooling.
        if (LockTimer > 0)
        {
            LockTimer -= Time.deltaTime;
        }
        else
        {
            if (isLockUsing)
            {
                Lock(false);
            }
            else if (isLockCD)
            {
                isLockCD = false;
            }
        }

        if (FrozenTimer > 0)
        {
            FrozenTimer -= Time.deltaTime;
        }
        else
        {
            if (isFrozenUsing)
            {
                Frozen(false);
            }
            else if (isFrozenCD)
            {
                isFrozenCD = false;
            }
        }

        if (BerserkTimer > 0)
        {
            BerserkTimer -= Time.deltaTime;
        }
        else
        {
            if (isBerserkUsing)
            {
                Berserk(false);
            }
            else if (isBerserkCD)
            {
                isBerserkCD = false;
            }
        }

        if(_cs_fishhunter_menu != null)
        {
            _cs_fishhunter_menu.UpdateSkillTimer(1, LockTimer, isLockUsing);
            _cs_fishhunter_menu.UpdateSkillTimer(2, FrozenTimer, isFrozenUsing);
            _cs_fishhunter_menu.UpdateSkillTimer(3, BerserkTimer, isBerserkUsing);
        }

        // Kill reports are batched: once more than 2 seconds have passed and UIDs are waiting, one
        // batch of up to ten is sent. The timer keeps growing while the list is empty, so the
        // first UID after a quiet spell goes out on the next frame.
        _killFishTimer += Time.deltaTime;
        if(_killFishTimer > 2 && _WaitRecFish.Count > 0)
        {
            KillFish();
            _killFishTimer = 0;
        }

        // The shown win resets 3 seconds after the last win; FishDead and SendCrabShowEnd restart
        // this countdown.
        if (_addMoney)
        {
            _addMoneyhTimer += Time.deltaTime;
            if (_addMoneyhTimer > 3)
            {
                ResetWinMoney();
                _addMoneyhTimer = 0f;
                _addMoney = false;
            }
        }

        // The tournament panel ticks every frame, and every 3 seconds the cached rank info is
        // cleared and a client action with the tournament ID is sent.
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament && _cs_ngui_tournament_inGame != null)
        {
            _cs_ngui_tournament_inGame.timeUpdate();
            _reflashTimer += Time.deltaTime;
            if (_reflashTimer > 3)
            {
                _reflashTimer = 0;
                cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
                cs_net_sender.getInstance.sendClientAction(41u, 4, _tournament_id);
            }
        }
    }

    /// <summary>
    /// Forwards the fixed-step tick to the menu and the activity manager.
    /// </summary>
    void FixedUpdate()
    {
        _cs_fishhunter_menu.FixUpdate();

        cs_main.getInstance.getActivityMng.FixedUpdate();
    }

    /// <summary>
    /// Leaves the seat, destroys the panels built in Awake or showPaytable, clears messages,
    /// unloads and stops the scene's sounds, stops all tweens, removes the activity UI and drops
    /// the singleton.
    /// </summary>
    protected override void V_Destroy()
    {
        // 收場動作...
        cs_main.getInstance.getCsFishHunter.selfStandUp();
        _cs_fishhunter_menu.destroy();
        _cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        // Awake builds the tournament panel only when _isTournament is set.
        if (_isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }
        // The paytable panel exists only after showPaytable has been called.
        if (_cs_ngui_paytable != null)
            _cs_ngui_paytable.destroy();
        _cs_ngui_club.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();

        // ---- message 部分 ----
        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");
        HOTween.Pause(); // 暫停 HOTween 所有的 tweens, 避免 HOTween.Kill() Time.deletatime error
        HOTween.Kill(); // HOTween 所有的 tweens.

        cs_main.getInstance.getActivityMng.DestoryActivityUI();
        // From here on, getInstance returns null.
        _instance = null;

        if (GameConfig.DEBUG)
        {
            Debug.Log("in game was destroyed");
        }
    }

    /// <summary>
    /// Enables every ShakeCamera; FishDead calls this for fish of size 3 and up, or size 0.
    /// </summary>
    public void shakeCamera()
    {
        for (int i = 0; i < Shake.Length; i++)
        {
            Shake[i].enabled = true;
        }
    }

    /// <summary>
    /// Builds the paytable panel on first use and reuses it afterwards; each call then notifies
    /// ShowPaytable with the config's rule page.
    /// </summary>
    public void showPaytable()
    {
        if (_cs_ngui_paytable == null)
        {
            _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        }

        ArrayList _arg;
        ArrayList t_arg = new ArrayList();
        t_arg.Add(cs_xml_data.getInstance.getFishHunterData(1).getRulePage);
        _arg = t_arg;
        PaytableCreateSubject.Instance.SubjectNotify((int)PaytableCreateSubject.Event.ShowPaytable, _arg);
    }

    /// <summary>
    /// Returns the last index in _betList whose bet is below one thousandth of the player's money,
    /// with that threshold at least 1. It returns 0 when no bet qualifies or the info is missing.
    /// Example: money 50000 gives 50; with bets 10, 20, 50, 100, indices 0 and 1 qualify, so 1 is
    /// returned.
    /// </summary>
    private int getSuggestBet()
    {
        double t_min_allow = 1f;
        int t_index = 0;
        cs_player_full_show_info _info = _playerSelfData.full_show_info;
        if (_info != null)
        {
            t_min_allow = _info.money / 1000d;
            if (t_min_allow <= 1) t_min_allow = 1;
            for (int i = 0; i < _betList.Count; i++)
            {
                if (_betList[i] < t_min_allow)
                {
                    t_index = i;
                }
            }
        }

        if (GameConfig.DEBUG)
            Debug.Log("至少可以讓玩家玩: " + t_min_allow + " / " + t_index);

        return t_index;
    }

    /// <summary>
    /// Steps to the next bet, wrapping to 0 past the end. If money is at most 200 times the next
    /// bet, message 2031 is queued with 200 and that bet, and the index falls back to 0. Example:
    /// money 15000 and a next bet of 100 give 20000, so the index resets. The fort and menu are
    /// refreshed either way.
    /// </summary>
    public void UpBetNumber()
    {
        _curretbet_index++;
        if (_curretbet_index >= _betIDList.Count)
        {
            _curretbet_index = 0;
        }
        else if(_playerSelfData.full_show_info.money <= _betList[_curretbet_index] * 200)
        {
            ArrayList t_args = new ArrayList();
            t_args.Add(0);//key 目前不影響
            t_args.Add(2031);//type ID
            t_args.Add(true);//has def msg
            t_args.Add(new object[] { 200, _betList[_curretbet_index] });//可有可無的參數陣列
            cs_main.getInstance.getCsMM.addMessage(1, t_args, MsgUniqueType.TOURNAMENT);
            _curretbet_index = 0;
        }
        _fortControler.ChangeFort(cs_xml_data.getInstance.getFortData(_betIDList[_curretbet_index]));
        _cs_fishhunter_menu.setBetNum(_betList[_curretbet_index]);
    }

    /// <summary>
    /// Steps to the previous bet. Below 0 it wraps to the last index, then walks down while money
    /// is at most 200 times the bet, stopping at index 0. Example: money 15000 with bets 10, 50,
    /// 100. 100×200=20000 is too high, so it lands on 50, where 10000 is below the money.
    /// </summary>
    public void DownBetNumber()
    {
        _curretbet_index--;
        if (_curretbet_index < 0)
        {
            _curretbet_index = _betIDList.Count - 1;
            while(_playerSelfData.full_show_info.money <= _betList[_curretbet_index] * 200)
            {
                _curretbet_index--;
                if (_curretbet_index <= 0)
                    break;
            }
        }
        _fortControler.ChangeFort(cs_xml_data.getInstance.getFortData(_betIDList[_curretbet_index]));
        _cs_fishhunter_menu.setBetNum(_betList[_curretbet_index]);
    }

    /// <summary>
    /// Toggles the fort's auto fire and mirrors the state in the menu.
    /// </summary>
    public void SwitchAuto()
    {
        if (_fortControler.auto)
        {
            _fortControler.auto = false;
            _cs_fishhunter_menu.setAuto(false);
        }
        else
        {
            _fortControler.auto = true;
            _cs_fishhunter_menu.setAuto(true);
        }
    }

    /// <summary>
    /// Sends a shoot request for the current bet ID when money covers the bet; otherwise it clears
    /// the fort's shoot flag.
    /// </summary>
    public void CallShoot()
    {
        if (checkMoneyEnough())
        {
            cs_net_sender_fishhunter.getInstance.sendShoot(_betIDList[_curretbet_index]);
        }
        else
        {
            _fortControler.shoot = false;
        }
    }

    /// <summary>
    /// Returns false only when the index is in range and money is below the current bet. In that
    /// case auto fire is switched off and discount trigger 8 is raised.
    /// </summary>
    private bool checkMoneyEnough()
    {
        double _totalMoney = _playerSelfData.full_show_info.money;
        if (_curretbet_index < _betList.Count && _totalMoney < _betList[_curretbet_index])
        {
            if (GameConfig.DEBUG)
                Debug.LogError("財產不足 = " + _totalMoney + ", 卡片售價 = " + _betList[_curretbet_index]);

            #region AUTO_SPIN
            if (_fortControler.auto)
            {
                _fortControler.auto = false;
                _cs_fishhunter_menu.setAuto(false);
            }
            #endregion

            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Marks the fort as having shot in every case. A bullet for the current bet, and sound 1, play
    /// only when Allow is true.
    /// </summary>
    public void Shoot(bool Allow)
    {
        getInstance._fortControler.shooted = true;
        if (Allow)
        {
            _fortControler.ShootBullet(_betIDList[_curretbet_index]);
            playSounds(true, 1);
        }
    }

    public void ResetWinMoney()
    {
        _NowWinMoney = 0;
        _cs_fishhunter_menu.ResetWinMoney();
    }
    public void UpdateJackPot(double Money)
    {
        _cs_fishhunter_menu.updateJP(Money);
    }

    /// <summary>
    /// Spawns a normally pathed fish from its UID. UID/100000 is the fish ID, so 1200345 gives 12;
    /// ID 20 is handed to JPTurtleBorn. A fish with getBossMinLife above 0 becomes a looping boss:
    /// an earlier boss still alive stops looping and bDoubleBoss is set, then the boss trail, music
    /// 14, sound 7 and background change start.
    /// </summary>
    public void FishBorn(int FishUID)
    {
        int FishID = FishUID / 100000;
        if (FishID == 20)
        {
            JPTurtleBorn(FishUID);
            return;
        }
        GameObject _Fish = TakeFishFromPool(FishID);
        cs_fishControl _Control = _Fish.GetComponent<cs_fishControl>();
        _Control.NormalFishInit(FishUID, isFrozenUsing);
        //Boss來了
        if (cs_xml_data.getInstance.getFishData(FishID).getBossMinLife > 0)
        {
            //處理已經在上一隻boss身後但是還沒死
            if (recordLastBossControl != null)
            {
                recordLastBossControl.isLoop = false;
                bDoubleBoss = true;
            }

            _cs_fishhunter_menu.TrailShowStart(FishID);
            cs_main.getInstance.getCsAudioM.playBGMusic(14);
            playSounds(true, 7);
            _frontBG.Play("BackGroundTideStart");
            _behindBG.SetFrame(1);
            NowBossFishUID = FishUID;
            _Control.isLoop = true;
            recordLastBossControl = _Control;
        }
        else
        {
            _Control.isLoop = false;
        }
        // Dictionary.Add throws if the UID is already present.
        _FishDic.Add(FishUID, _Control);
        FishOrder.Add(_Control);
        // Sorting by Order and then writing each position into RealOrder ranks the fish from 0.
        // Example: Orders 5, 2 and 9 become RealOrder 1, 0 and 2.
        FishOrder.Sort((cs_fishControl x, cs_fishControl y) => x.Order.CompareTo(y.Order));
        for (int i = 0; i < FishOrder.Count; i++)
        {
            FishOrder[i].RealOrder = i;
        }
    }

    /// <summary>
    /// Keeps at most one JP fish. If one is alive, the same object is re-keyed under the new UID
    /// and its speed is reset to the fish 20 config speed, which undoes a JackPotTimeOut. Otherwise
    /// a new looping fish is taken from the pool and the JP display is shown.
    /// </summary>
    public void JPTurtleBorn(int FishUID)
    {
        if (_FishDic.ContainsKey(NowJPFishUID))
        {
            cs_fishControl _control = _FishDic[NowJPFishUID];
            _control.speedModfier = cs_xml_data.getInstance.getFishData(20).getSpeed;
            // Removing the old key before adding the new one means the re-keyed entry never
            // collides, even when both UIDs are equal.
            _FishDic.Remove(NowJPFishUID);
            NowJPFishUID = FishUID;
            _control.UID = FishUID;
            _FishDic.Add(NowJPFishUID, _control);
        }
        else
        {
            NowJPFishUID = FishUID;
            _cs_fishhunter_menu.JackPotShow(true);
            GameObject _Fish = TakeFishFromPool(20);
            cs_fishControl _Control = _Fish.GetComponent<cs_fishControl>();
            _Control.NormalFishInit(FishUID, isFrozenUsing);
            _Control.isLoop = true;
            _FishDic.Add(FishUID, _Control);
            FishOrder.Add(_Control);
            FishOrder.Sort((cs_fishControl x, cs_fishControl y) => x.Order.CompareTo(y.Order));
            for (int i = 0; i < FishOrder.Count; i++)
            {
                FishOrder[i].RealOrder = i;
            }
        }
    }

    /// <summary>
    /// Ends the current phase. The boss stops looping. A tide announced but not yet started
    /// (TideComing without SeaTiding) is cancelled outright. With no tide pending or running and
    /// the board clear apart from the JP fish, SeaTiding is set. Whenever SeaTiding ends up set,
    /// TideComing is raised, so the spawn coroutines stop and Update plays the exit effect once the
    /// board clears.
    /// </summary>
    public void TimeOut()
    {
        if (_FishDic.ContainsKey(NowBossFishUID))
        {
            _FishDic[NowBossFishUID].isLoop = false;
        }

        if (TideComing && !SeaTiding)
        {
            if(GameConfig.DEBUG)
                Debug.LogError("海潮轉場前收到離開海潮，跳過海潮");
            CancelTide();
        } 
        else if(!TideComing && !SeaTiding)
        {
            if (_FishDic.Count == 0 || (_FishDic.Count == 1 && _FishDic.ContainsKey(NowJPFishUID)))
            {
                if (GameConfig.DEBUG)
                    Debug.LogError("海潮轉場中收到離開海潮，轉場離開");
                SeaTiding = true;
            }
        }

        if (SeaTiding)
        {
            TideComing = true;
        }
    }

    /// <summary>
    /// Drops a pending tide: it clears the scripted groups and restores config speed to every fish
    /// except ID 20. While a boss is alive, those fish also stop looping. SeaTiding is set first so
    /// that TideEffectEnd takes its exit branch, which clears SeaTiding and sends the tide-end
    /// report instead of starting spawns.
    /// </summary>
    private void CancelTide()
    {
        SeaTiding = true;
        TideComing = false;
        AllTideData.Clear();
        foreach (KeyValuePair<int, cs_fishControl> item in _FishDic)
        {
            if(item.Value.ID != 20)
            {
                item.Value.speedModfier = cs_xml_data.getInstance.getFishData(item.Value.ID).getSpeed;
                if (_FishDic.ContainsKey(NowBossFishUID))
                {
                    item.Value.isLoop = false;
                }
            }
        }
        TideEffectEnd();
    }

    /// <summary>
    /// Speeds the JP fish to 200 and stops its loop, if it is still alive.
    /// </summary>
    public void JackPotTimeOut()
    {
        if (_FishDic.ContainsKey(NowJPFishUID))
        {
            _FishDic[NowJPFishUID].speedModfier = 200;
            _FishDic[NowJPFishUID].isLoop = false;
        }
    }

    /// <summary>
    /// Handles a kill for a known UID. IDs 18 and 23 open the wheel, and 19 and 24 the chest: bet,
    /// money and UID are parked and the fort is paused until SendCrabShowEnd credits them. Any
    /// other fish adds Money to the running win at once, shows coins at the fish's UI position and
    /// may shake the camera. Unknown UIDs are only logged in debug.
    /// </summary>
    public void FishDead(int FishUID, int WinBet, long Money)
    {
        if (_FishDic.ContainsKey(FishUID))
        {
            int FishID = FishUID / 100000;
            if(FishID == 18 || FishID == 23)
            {
                _cs_fishhunter_menu.WheelShow(WinBet);
                CrabBet = WinBet;
                CrabMoney = Money;
                DeadCrabUID = FishUID;
                Pause(true);
            }
            else if (FishID == 19 || FishID == 24)
            {
                _cs_fishhunter_menu.ChestShow(WinBet);
                CrabBet = WinBet;
                CrabMoney = Money;
                DeadCrabUID = FishUID;
                Pause(true);
            }
            else
            {
                _NowWinMoney += Money;
                _cs_fishhunter_menu.SetWinMoney(_NowWinMoney);
                _addMoneyhTimer = 0;
                _addMoney = true;

                Vector3 _screenPostion = _worldCamera.WorldToViewportPoint(_FishDic[FishUID].transform.position);
                _screenPostion = _nguiCamera.ViewportToWorldPoint(_screenPostion);
                _screenPostion.z = 0;
                int _size = cs_xml_data.getInstance.getFishData(FishID).getFishSize;
                _cs_fishhunter_menu.CoinShow(_screenPostion, AddMoenyPrefab, Money, _size);
                if (_size >= 3 || _size == 0)
                    shakeCamera();
            }
            // RecycleFish runs while the entry is still in _FishDic, because the controller is
            // fetched from there.
            RecycleFish(_FishDic[FishUID], true);
            _FishDic.Remove(FishUID);
            playSounds(true, 2);
        }
        else
        {
            if (GameConfig.DEBUG)
                Debug.Log("沒有這隻魚"+ FishUID);
        }
    }

    /// <summary>
    /// Finishes a wheel or chest: it reports the stored UID, credits the parked money to the
    /// running win and restarts the 3-second reset. The fort is unpaused only when the parked bet
    /// is below the config's getBigWin; at or above it, the fort stays paused. The parked values
    /// are then zeroed.
    /// </summary>
    public void SendCrabShowEnd()
    {
        cs_net_sender_fishhunter.getInstance.sendFinishHit(DeadCrabUID);
        DeadCrabUID = 0;
        _NowWinMoney += CrabMoney;
        _cs_fishhunter_menu.SetWinMoney(_NowWinMoney);
        _addMoneyhTimer = 0;
        _addMoney = true;
        if (CrabBet < cs_xml_data.getInstance.getFishHunterData(1).getBigWin)
        {
            Pause(false);
        }
        CrabMoney = 0;
        CrabBet = 0;
    }

    /// <summary>
    /// Only forwards the hit with the bet ID; the fish itself is not touched here.
    /// </summary>
    public void FishBeAttack(int BetID, int FishUID)
    {
        cs_net_sender_fishhunter.getInstance.sendHit(BetID, FishUID);
    }

    /// <summary>
    /// Retires a fish without a kill. The UID is queued for the next KillFish batch even when no
    /// such fish is known. A fish that is present is recycled without the attack flag.
    /// </summary>
    public void FishRec(int FishUID, bool isFishTide)
    {
        _WaitRecFish.Add(FishUID);

        if (_FishDic.ContainsKey(FishUID))
        {
            RecycleFish(_FishDic[FishUID]);
            _FishDic.Remove(FishUID);
        }
        else
        {
            if (GameConfig.DEBUG)
                Debug.Log("沒有這隻魚" + FishUID);
        }
    }

    private float _killFishTimer = 0f;

    /// <summary>
    /// Fills the ten slots of _RecFish from the front of _WaitRecFish, zero-pads the rest and sends
    /// the array. Example: with 13 UIDs waiting, the first call sends 10, and the next batch
    /// carries the other 3 plus 7 zeros. The same array is reused between calls.
    /// </summary>
    public void KillFish()
    {
        for(int i = 0; i < _RecFish.Length; i++)
        {
            if (_WaitRecFish.Count > 0)
            {
                _RecFish[i] = _WaitRecFish[0];
                _WaitRecFish.Remove(_RecFish[i]);
            }
            else
            {
                _RecFish[i] = 0;
            }
        }
        cs_net_sender_fishhunter.getInstance.sendKillFish(_RecFish);
    }

    /// <summary>
    /// Announces a tide: it sets TideComing, builds the spawn groups for TideID and sends every
    /// fish except ID 20 off at speed 200. While a boss is alive, each of those fish also stops
    /// looping. Update then waits for the board to clear before playing the tide start effect.
    /// </summary>
    public void FishTideComing(int TideID)
    {
        TideComing = true;
        InitFishTide(TideID);
        foreach (KeyValuePair<int, cs_fishControl> item in _FishDic)
        {
            if (item.Value.ID != 20)
            {
                item.Value.speedModfier = 200;
                if (_FishDic.ContainsKey(NowBossFishUID))
                {
                    item.Value.isLoop = false;
                }
            }
        }
    }

    /// <summary>
    /// Builds AllTideData for the given script, one inner list per spawn group; each group later
    /// gets its own FishTideSpawn coroutine. An unlisted script number leaves AllTideData empty, so
    /// no tide fish spawn. Only FishID, Number, Speed and Sec of each FishTideData are read in this
    /// class.
    /// </summary>
    public void InitFishTide(int ScriptNumber)
    {
        AllTideData = new List<List<FishTideData>>();
        switch (ScriptNumber)
        {
            // Scripts 1 and 4 have eight one-entry groups each. Scripts 2, 3, 5 and 6 have three
            // groups, and in 2, 5 and 6 the middle group holds two entries.
            case 1:
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(1, 1, 100, 0, 0, 0, -225, 10, -450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(3, 1, 100, 0, 0, -350, -225, -640, -450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(2, 1, 100, 0, 0, -350, 0, -640, 0, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(4, 1, 100, 0, 0, -350, 225, -640, 450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(1, 1, 100, 0, 0, 0, 225, 0, 450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(3, 1, 100, 0, 0, 350, 225, 640, 450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(2, 1, 100, 0, 0, 350, 0, 640, 0, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(4, 1, 100, 0, 0, 350, -225, 640, -450, 2.5F));
                AllTideData.Add(TideDataList);
                break;
            case 2:
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(1, 1, 80, 640, -300, 0, 50, -640, -300, 1.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(18, 9, 60, -640, 0, 0, 0, 640, 0, 3));
                TideDataList.Add(new FishTideData(19, 9, 60, -640, 0, 0, 0, 640, 0, 3));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(2, 1, 80, 680, 300, 0, -50, -680, 300, 1.5F));
                AllTideData.Add(TideDataList);
                break;
            case 3:
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(1, 1, 80, -640, -200, 0, -200, 680, -200, 1.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(14, 1, 40, 640, 0, 0, 0, -640, 0, 9));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(2, 1, 80, -640, 200, 0, 200, 640, 200, 1.5F));
                AllTideData.Add(TideDataList);
                break;
            case 4:
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(3, 1, 100, 0, 0, 0, -225, 10, -450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(8, 1, 100, 0, 0, -350, -225, -640, -450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(10, 1, 100, 0, 0, -350, 0, -640, 0, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(11, 1, 100, 0, 0, -350, 225, -640, 450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(3, 1, 100, 0, 0, 0, 225, 0, 450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(8, 1, 100, 0, 0, 350, 225, 640, 450, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(10, 1, 100, 0, 0, 350, 0, 640, 0, 2.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(11, 1, 100, 0, 0, 350, -225, 640, -450, 2.5F));
                AllTideData.Add(TideDataList);
                break;
            case 5:
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(1, 1, 80, 640, -300, 0, 50, -640, -300, 1.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(13, 5, 40, -640, 0, 0, 0, 640, 0, 7.5F));
                TideDataList.Add(new FishTideData(12, 5, 40, -640, 0, 0, 0, 640, 0, 7.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(2, 1, 80, 680, 300, 0, -50, -680, 300, 1.5F));
                AllTideData.Add(TideDataList);
                break;
            case 6:
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(1, 1, 80, -640, -200, 0, -200, 680, -200, 1.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(13, 5, 40, 640, 0, 0, 0, -640, 0, 7.5F));
                TideDataList.Add(new FishTideData(12, 5, 40, 640, 0, 0, 0, -640, 0, 7.5F));
                AllTideData.Add(TideDataList);
                TideDataList = new List<FishTideData>();
                TideDataList.Add(new FishTideData(2, 1, 80, -640, 200, 0, 200, 640, 200, 1.5F));
                AllTideData.Add(TideDataList);
                break;
        }
    }

    /// <summary>
    /// Plays the transition that Update triggers once the board clears. Before a tide (SeaTiding
    /// clear), it plays the start animation, back-layer frame 0 and the tide trail; when leaving a
    /// tide, it plays the end animation. Sound 6 starts in both cases, and TideEffectEnd stops it.
    /// </summary>
    public void PlayTideEffect()
    {
        if (!SeaTiding)
        {
            _frontBG.Play("BackGroundTideStart");
            _behindBG.SetFrame(0);
            _cs_fishhunter_menu.PlayTideTrail();
            _cs_fishhunter_menu.PlayTideEffect();
        }
        else
        {
            _frontBG.Play("BackGroundTideEnd");
            _cs_fishhunter_menu.PlayTideEffect();
        }
        playSounds(true, 6);
    }

    /// <summary>
    /// Second half of each transition. On entry it sets SeaTiding, restarts UID numbering and
    /// starts one FishTideSpawn per group with music 15. On exit it clears SeaTiding, reports the
    /// tide end and returns to music 13.
    /// </summary>
    public void TideEffectEnd()
    {
        if (!SeaTiding)
        {
            SeaTiding = true;
            fishUIDcount = 0;
            for(int i = 0; i < AllTideData.Count; i++)
            {
                StartCoroutine(FishTideSpawn(AllTideData[i]));
            }
            cs_main.getInstance.getCsAudioM.playBGMusic(15);
        }
        else
        {
            SeaTiding = false;
            cs_net_sender_fishhunter.getInstance.sendTideEnd();
            cs_main.getInstance.getCsAudioM.playBGMusic(13);
        }
        playSounds(false, 6);
    }

    /// <summary>
    /// Spawns one group's fish, cycling through its entries without end until TideComing is raised.
    /// The coroutine's first fish comes at once, and each later one after its entry's Sec. While
    /// Frozen is active, each inner step only waits one frame, and a fish is not spawned if
    /// freezing began during the wait. UIDs are FishID*100000 plus the tide counter: ID 13 with
    /// counter 7 gives 1300007, which maps back to 13.
    /// </summary>
    IEnumerator FishTideSpawn(List<FishTideData> FishData)
    {
        bool first = false;
        while (true)
        {

            for (int i = 0; i < FishData.Count; i++)
            {
                for (int j = 0; j < FishData[i].Number; j++)
                {
                    if (TideComing)
                    {
                        yield break;
                    }
                    else if (isFrozenUsing)
                    {
                        yield return 0;
                    }
                    else
                    {
                        if (first)
                        {
                            yield return new WaitForSeconds(FishData[i].Sec);
                        }
                        else
                        {
                            first = true;
                        }
                        if (!isFrozenUsing)
                        {
                            GameObject _Fish = TakeFishFromPool(FishData[i].FishID);
                            _Fish.transform.position = new Vector3(10000, 0, 0);
                            cs_fishControl _Control = _Fish.GetComponent<cs_fishControl>();
                            int _fishUID = FishData[i].FishID * 100000 + fishUIDcount++;
                            _Control.TideFishInit(FishData[i], _fishUID, isFrozenUsing, FishData[i].Speed);
                            // Tide fish enter _FishDic only, not FishOrder, so they get no
                            // RealOrder rank.
                            _FishDic.Add(_fishUID, _Control);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reuses a recycled object for the ID when its queue has one. Otherwise it instantiates
    /// AllFish[FishID-1] under the Fish node and parks it at x 10000. The caller initialises the
    /// returned object.
    /// </summary>
    public GameObject TakeFishFromPool(int FishID)
    {
        GameObject _Fish;
        if (FishIDPool[FishID].Count > 0)
        {
            _Fish = FishIDPool[FishID].Dequeue();
        }
        else
        {
            _Fish = Instantiate(AllFish[FishID-1], _fish.transform) as GameObject;
            _Fish.transform.position = new Vector3(10000, 0, 0);
        }
        return _Fish;
    }

    /// <summary>
    /// Returns a fish to its ID's queue and lets its controller clean up. A boss ends the boss
    /// background, music and UID, unless bDoubleBoss is set, because a newer boss is still alive;
    /// in that case only the flag is cleared. ID 20 clears the JP UID and hides its display. The
    /// caller removes the _FishDic entry.
    /// </summary>
    public void RecycleFish(cs_fishControl FishCtrl, bool DeadForAttack = false)
    {
        int FishID = FishCtrl.ID;
        if (cs_xml_data.getInstance.getFishData(FishID).getBossMinLife > 0)
        {
            if (bDoubleBoss)
            {
                bDoubleBoss = false;
            }
            else
            {
                _frontBG.Play("BackGroundTideEnd");
                cs_main.getInstance.getCsAudioM.playBGMusic(13);
                NowBossFishUID = 0;
                recordLastBossControl = null;
            }
        }
        else if(FishID == 20)
        {
            NowJPFishUID = 0;
            _cs_fishhunter_menu.JackPotShow(false);
        }
        FishIDPool[FishID].Enqueue(FishCtrl.gameObject);
        FishCtrl.recycleFish(DeadForAttack);
        FishOrder.Remove(FishCtrl);
    }

    /// <summary>
    /// Starting the skill loads its skill time and forces auto fire on. Stopping clears the target,
    /// parks the marker and loads the cooldown. After any call, isLockCD is the inverse of
    /// isLockUsing.
    /// </summary>
    public void Lock(bool isUsing)
    {
        if (isUsing)
        {
            LockTimer = cs_xml_data.getInstance.getFishHunterSkillData(1).getSkillTime;
            if (!_fortControler.auto)
            {
                _fortControler.auto = true;
                _cs_fishhunter_menu.setAuto(true);
            }

        }
        else
        {
            beLockFish = null;
            _fortControler.SetTarget(beLockFish);
            getfishhunter_menu.LockObj(new Vector3(0, 2000, 0));
            LockTimer = cs_xml_data.getInstance.getFishHunterSkillData(1).getCDTime;
        }
        isLockUsing = isUsing;
        isLockCD = !isUsing;
        _fortControler.isLock = isUsing;
    }

    /// <summary>
    /// Loads the skill time or the cooldown, toggles the menu effect and sets Frozen on every fish
    /// in _FishDic. Fish spawned later read isFrozenUsing at init instead, and tide spawning holds
    /// while it is set.
    /// </summary>
    public void Frozen(bool isUsing)
    {
        if (isUsing)
        {
            FrozenTimer = cs_xml_data.getInstance.getFishHunterSkillData(2).getSkillTime;
        }
        else
        {
            FrozenTimer = cs_xml_data.getInstance.getFishHunterSkillData(2).getCDTime;
        }
        isFrozenUsing = isUsing;
        isFrozenCD = !isUsing;
        getfishhunter_menu.FrozenObj(isUsing);
        foreach (KeyValuePair<int, cs_fishControl> item in _FishDic)
        {
            item.Value.Frozen = isUsing;
        }
    }

    /// <summary>
    /// Uses the same phases as Lock and also drives the fire effect and the fort's isBerserk. It
    /// shares beLockFish with Lock, so ending either skill clears the common target.
    /// </summary>
    public void Berserk(bool isUsing)
    {
        if (isUsing)
        {
            BerserkTimer = cs_xml_data.getInstance.getFishHunterSkillData(3).getSkillTime;
            if (!_fortControler.auto)
            {
                _fortControler.auto = true;
                _cs_fishhunter_menu.setAuto(true);
            }

        }
        else
        {
            beLockFish = null;
            _fortControler.SetTarget(beLockFish);
            getfishhunter_menu.LockObj(new Vector3(0, 2000, 0));
            BerserkTimer = cs_xml_data.getInstance.getFishHunterSkillData(3).getCDTime;
        }
        isBerserkUsing = isUsing;
        isBerserkCD = !isUsing;
        getfishhunter_menu.FireObj(isUsing);
        _fortControler.isBerserk = isUsing;
    }

    /// <summary>
    /// Locks onto the first lock point of the given fish that lies inside the rectangle x
    /// 1355..2645, y -350..300; if none does, nothing changes.
    /// </summary>
    public void LockFish(GameObject Fish)
    {
        cs_fishControl _FishControl = Fish.GetComponent<cs_fishControl>();
        for (int i = 0; i < _FishControl.LockTargetList.Count; i++)
        {
            if (_FishControl.LockTargetList[i].position.x > 1355 && _FishControl.LockTargetList[i].position.x < 2645 && _FishControl.LockTargetList[i].position.y > -350 && _FishControl.LockTargetList[i].position.y < 300)
            {
                beLockFish = _FishControl.LockTargetList[i];
                getfishhunter_menu.LockAnimation();
                _fortControler.SetTarget(beLockFish);
                playSounds(true, 3);
                break;
            }
        }
    }

    /// <summary>
    /// Scans every fish in _FishDic, taking only its first lock point inside the rectangle, and
    /// scores it by the config bet, or by getMaxWin when the bet is 0. Only a strictly higher score
    /// replaces the best, so ties keep the fish met first: scores 30, 50, 50 pick the first 50. It
    /// returns that lock point with the lock cue, or null when there is no candidate.
    /// </summary>
    public Transform FindHigestBetFish()
    {
        int HigestBet = 0;
        int Whichbody = 0;
        cs_fishControl HigestBetFish = null;
        foreach (KeyValuePair<int, cs_fishControl> item in _FishDic)
        {
            for (int i = 0; i < item.Value.LockTargetList.Count; i++)
            {
                if (item.Value.LockTargetList[i].position.x > 1355 && item.Value.LockTargetList[i].position.x < 2645 && item.Value.LockTargetList[i].position.y > -350 && item.Value.LockTargetList[i].position.y < 300)
                {
                    int Bet = cs_xml_data.getInstance.getFishData(item.Value.ID).getBet;
                    if(Bet == 0)
                    {
                        Bet = cs_xml_data.getInstance.getFishData(item.Value.ID).getMaxWin;
                    }
                    if (Bet > HigestBet)
                    {
                        HigestBet = Bet;
                        HigestBetFish = item.Value;
                        Whichbody = i;
                    }
                    break;
                }
            }
        }

        if (HigestBetFish != null)
        {
            getfishhunter_menu.LockAnimation();
            playSounds(true, 3);
            return HigestBetFish.LockTargetList[Whichbody];
        }
        return null;
    }

    /// <summary>
    /// Starts skill 1 as Lock, 2 as Frozen with sound 4, and 3 as Berserk with sound 5; any other
    /// ID is only logged.
    /// </summary>
    public void UseSkill(int SkillID)
    {
        switch (SkillID)
        {
            case 1:
                Lock(true);
                break;
            case 2:
                playSounds(true, 4);
                Frozen(true);
                break;
            case 3:
                playSounds(true, 5);
                Berserk(true);
                break;
            default:
                if (GameConfig.DEBUG)
                    Debug.Log("Error Skill ID");
                break;
        }
    }

    /// <summary>
    /// Types 4 and 5 share the mega-win clip and type 3 uses the JP-win clip; other types do
    /// nothing.
    /// </summary>
    public void playPrizeSound(bool start ,int type)
    {
        if(start)
        {
            switch (type)
            {
                case 5:
                    cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
                    break;
                case 4:
                    cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
                    break;
                case 3:
                    cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case 5:
                    cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
                    break;
                case 4:
                    cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
                    break;
                case 3:
                    cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the running prize coroutine. While it is set, further PrizeCoinShow calls are ignored;
    /// each prize coroutine clears it at its end.
    /// </summary>
    private Coroutine PlayPrize;
    /// <summary>
    /// Types 3, 4 and 5 start the big-win, mega-win and jackpot sequences after sound 8; other
    /// types do nothing.
    /// </summary>
    public void PrizeCoinShow(int Type, long WinMoney)
    {
        if (PlayPrize == null)
        {
            switch (Type)
            {
                case 3:
                    playSounds(true, 8);
                    PlayPrize = StartCoroutine(playBigWinCoin(Type, WinMoney));
                    break;
                case 4:
                    playSounds(true, 8);
                    PlayPrize = StartCoroutine(playMegaWinCoin(Type, WinMoney));
                    break;
                case 5:
                    playSounds(true, 8);
                    PlayPrize = StartCoroutine(playJackPotCoin(Type, WinMoney));
                    break;
            }
        }
    }

    /// <summary>
    /// Pauses the fort, waits 0.7 s, queues reward message 121, then polls until that message is
    /// current so the reward panel can be fetched. This variant calls hideCoin(false) at once,
    /// holds for 2.87 s, then stops the sound and clears the big win.
    /// </summary>
    IEnumerator playBigWinCoin(int Type, long WinMoney)
    {
        Pause(true);
        ArrayList _args = new ArrayList();
        cs_ngui_message_fishhunter_reward _cs_ngui_message_fishhunter_reward = null;
        yield return new WaitForSeconds(0.7f);
        //  show reward animation
        if (GameConfig.DEBUG) Debug.LogWarning("playPrizeCoin");
        _args.Add((double)WinMoney);
        _args.Add(Type);
        cs_main.getInstance.getCsMM.addMessage(121, _args, MsgUniqueType.NORMAL);
        GMethod.askRateUs();
        // The message is only queued, so it may not be current yet. Polling every 0.3 s ensures
        // that GetNguiMessageObj returns the reward panel.
        while (cs_main.getInstance.getCsMM.GetMsgType() != 121)
        {
            yield return new WaitForSeconds(0.3f);
        }
        _cs_ngui_message_fishhunter_reward = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_fishhunter_reward;

        playPrizeSound(true, Type);

        if (_cs_ngui_message_fishhunter_reward != null)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("停止 big win : (hideCoin now !!)");
            }
            _cs_ngui_message_fishhunter_reward.hideCoin(false);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
        }
        yield return new WaitForSeconds(2.87f);

        playPrizeSound(false, Type);

        // Like the call above, this is guarded by a null check.
        if (_cs_ngui_message_fishhunter_reward != null)
            _cs_ngui_message_fishhunter_reward.clearBigWin();
        PlayPrize = null;
    }

    /// <summary>
    /// Uses the same lead-in as playBigWinCoin, but the sound plays for 1.87 s before
    /// hideCoin(true) is called, and no clearBigWin follows.
    /// </summary>
    IEnumerator playMegaWinCoin(int Type, long WinMoney)
    {
        Pause(true);
        ArrayList _args = new ArrayList();
        cs_ngui_message_fishhunter_reward _cs_ngui_message_fishhunter_reward = null;
        yield return new WaitForSeconds(0.7f);
        //  show reward animation
        if (GameConfig.DEBUG) Debug.LogWarning("playPrizeCoin");
        _args.Add((double)WinMoney);
        _args.Add(Type);
        cs_main.getInstance.getCsMM.addMessage(121, _args, MsgUniqueType.NORMAL);
        GMethod.askRateUs();
        while (cs_main.getInstance.getCsMM.GetMsgType() != 121)
        {
            yield return new WaitForSeconds(0.3f);
        }
        _cs_ngui_message_fishhunter_reward = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_fishhunter_reward;

        playPrizeSound(true, Type);

        yield return new WaitForSeconds(1.87f);

        if (_cs_ngui_message_fishhunter_reward != null)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("停止 big win : (hideCoin now !!)");
            }
            _cs_ngui_message_fishhunter_reward.hideCoin(true);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
        }

        playPrizeSound(false, Type);

        PlayPrize = null;
    }

    /// <summary>
    /// Matches playMegaWinCoin in steps and timing; only the Type passed in differs.
    /// </summary>
    IEnumerator playJackPotCoin(int Type, long WinMoney)
    {

        Pause(true);
        ArrayList _args = new ArrayList();
        cs_ngui_message_fishhunter_reward _cs_ngui_message_fishhunter_reward = null;
        yield return new WaitForSeconds(0.7f);
        //  show reward animation
        if (GameConfig.DEBUG) Debug.LogWarning("playPrizeCoin");
        _args.Add((double)WinMoney);
        _args.Add(Type);
        cs_main.getInstance.getCsMM.addMessage(121, _args, MsgUniqueType.NORMAL);
        GMethod.askRateUs();
        while (cs_main.getInstance.getCsMM.GetMsgType() != 121)
        {
            yield return new WaitForSeconds(0.3f);
        }
        _cs_ngui_message_fishhunter_reward = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_fishhunter_reward;

        playPrizeSound(true, Type);

        yield return new WaitForSeconds(1.87f);

        if (_cs_ngui_message_fishhunter_reward != null)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("停止 big win : (hideCoin now !!)");
            }
            _cs_ngui_message_fishhunter_reward.hideCoin(true);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
        }

        playPrizeSound(false, Type);

        PlayPrize = null;
    }

    /// <summary>
    /// Builds the clip name from the index, so 6 gives effect_fishhunter_6, and plays or stops that
    /// clip.
    /// </summary>
    public void playSounds(bool start, int index)
    {
        if (start)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("effect_fishhunter_{0}", index), false);
        }
        else
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound(string.Format("effect_fishhunter_{0}", index));
        }
    }

    /// <summary>
    /// Pausing is only a flag on the fort controller; the wheel, chest and prize sequences set it.
    /// </summary>
    public void Pause(bool enble)
    {
        _fortControler.Pause = enble;
    }

    /// <summary>
    /// ID of the message waiting for an auto-skip; 0 means none is pending.
    /// </summary>
    private int _autoSpinSkipID = 0;
    /// <summary>
    /// Disabling stops the pending timer only when it belongs to the same ID. Enabling stops any
    /// pending timer, then records the ID and starts a new one when auto fire is on and the skip
    /// time is positive. The coroutine is started and stopped by name, which is what lets
    /// StopCoroutine find it.
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (!enable)
        {
            if (_autoSpinSkipID == _ID)
            {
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
            if (_fortControler.auto && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    /// <summary>
    /// Waits the configured skip time, then gives up if auto fire or message skipping was turned
    /// off. Only ID 9 is acted on, by checking message type 50; the pending ID is cleared on every
    /// exit.
    /// </summary>
    private IEnumerator callbackAutoSpinSkipMsg()
    {
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
        {
            _autoSpinSkipID = 0;
            yield break;
        }
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
        if (!_fortControler.auto || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        if (_autoSpinSkipID == 9)
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
        }
        _autoSpinSkipID = 0;
        yield break;
    }

    /// <summary>
    /// Skips the message only when the pending ID matches, that skip type is enabled, the current
    /// message has the given type and its object implements the auto-skip interface. Returns
    /// whether it skipped.
    /// </summary>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        if (_autoSpinSkipID == SkipType)
        {
            if (cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
            {
                cs_ngui_message_autospinskip_interface _cs_ngui_message_autospinskip_interface = null;
                _cs_ngui_message_autospinskip_interface = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
                if (_cs_ngui_message_autospinskip_interface != null)
                {
                    _cs_ngui_message_autospinskip_interface.checkAutoSpinSkip();
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The player's own seat gets the main title, and other seats get the neighbour variant.
    /// </summary>
    public void ShowTitle(int TitleID, int SeatID)
    {
        cs_player_self_data _player_data = cs_player_self_data.getInstance;
        if (SeatID == _player_data.SeatID)
        {
            _cs_fishhunter_menu.TitleShow(TitleID);
        }
        else
        {
            _cs_fishhunter_menu.TitleShowForNeighbor(TitleID, SeatID);
        }
    }
}
