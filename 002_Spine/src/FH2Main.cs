/*
 * Runs one fish-hunting game session scene. Awake loads the player data, NGUI panels, cameras and
 * asset-bundle prefabs, and creates the fort, fish, background and effect managers. V_Start then
 * subscribes OnEvent to FH2Event and sends the game-ready request. Most gameplay arrives through
 * OnEvent, which casts the EventArgs to the struct for each event id and routes it to the
 * managers, often comparing the event's seat with FH2Data.GetSeatID() so that only the local
 * player starts aiming or sends network replies. Update steps the managers, spawns queued fish,
 * keeps the continuous-shoot lock target current and refreshes tournament ranking. Coroutines are
 * hosted on FH2Data.mainCanvas so V_Destroy can stop them together before tearing down managers,
 * panels, sounds and tweens.
 */
using Holoville.HOTween;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class FH2Main : cs_proc_base
{
    private cs_ngui_rename _cs_ngui_rename;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_club _cs_ngui_club;
    private cs_ngui_side_bar _cs_ngui_side_bar;
    private cs_ngui_paytable _cs_ngui_paytable;
    private cs_ngui_login_type _cs_ngui_login_type;
    private cs_ngui_phone_login _cs_ngui_phone_login;

    //貨幣資訊
    protected cs_player_self_data _playerSelfData;

    //遊戲場地
    protected int _gameID = -1;

    /// <summary>
    /// Seat that last played a peel-skin card. OnSummonFish starts its yellow effect from that
    /// seat's fort, so a summon spawned before any such card uses the default value.
    /// </summary>
    private int _summonSeatID;
    /// <summary>
    /// True while the local player's continuous-shoot card is active. OnUseCard sets it,
    /// AccelerateEnd clears it, and it gates the lock-target block in Update.
    /// </summary>
    private bool _bSkillLock;
    /// <summary>
    /// Marks that the lock target changed since the last ChangeLockFishTarget dispatch. Update
    /// sends it as argBool1 and then clears it, so listeners see true once per change.
    /// </summary>
    private bool _bNewFishTarget;
    private FH2FortManager _fortManager;
    private FH2FishManager _fishManager;
    private FH2BackgroundManager _bgManager;
    private FH2EffectManager _effectManager;

    //resource
    private GameObject _oriBg;
    /// <summary>
    /// Prefab templates filled by GetAssetBundleData and handed to the managers and to Instantiate.
    /// They are not scene instances.
    /// </summary>
    private GameObject _oriFish;
    private GameObject _oriFort;
    private GameObject _oriBullet;
    private GameObject _oriEffect;
    private GameObject _oriNet;

    private GameObject _mainCanvas;
    private GameObject _background;
    private FH2Menu _fh2Menu;
    private GameObject _seatLight;
    /// <summary>
    /// Camera used by OnChangeLockTarget to cast a ray from the mouse position into the fort layer.
    /// </summary>
    private Camera _fortCamera;
    private bool _isTournament = false;
    /// <summary>
    /// Seconds since the last tournament ranking request. Update resets it to 0 once it passes 3.
    /// </summary>
    private float _reflashTimer = 0;
    private int _tournament_id;
    /// <summary>
    /// Stays null unless Awake decides this is a tournament session.
    /// </summary>
    private FH2Tournament _FH2Tournament = null;

    public cs_ngui_rename getNguiRename
    {
        get { return _cs_ngui_rename; }
    }

    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }

    public cs_ngui_club getNguiClub
    {
        get { return _cs_ngui_club; }
    }

    public cs_ngui_side_bar getNguiSideBar
    {
        get { return _cs_ngui_side_bar; }
    }

    public cs_ngui_paytable getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }

    public bool IsTournament
    {
        get { return _isTournament; }
    }
    public FH2Tournament getNguiTournamentInGame
    {
        get { return _FH2Tournament; }
    }

    /// <summary>
    /// Builds the scene before V_Start runs. Panels and cameras come first, then the asset-bundle
    /// prefabs, then the managers that need those prefabs, and finally the tournament panel if
    /// tournament mode applies.
    /// </summary>
    void Awake()
    {
        //貨幣資訊
        _playerSelfData = cs_player_self_data.getInstance;
        _gameID = _playerSelfData.table_Info.game_id;

        HOTween.Init(true, true, true);

        //side bar
        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

        // rename
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        // inAppPurchase
        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        // club
        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);

        // Numbers the non-local seats 1, 2, 3 in seat order and gives the local seat 0; the result
        // is only logged. Example: with SeatID 2, seats 0, 1 and 3 log 1, 2 and 3, and seat 2 logs
        // 0.
        int iPlayerMangId = 1;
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
                    Debug.Log("Seat id/Mang id : " + i + "/" + iPlayerMangId);
                iPlayerMangId++;
            }
        }
        // Registers this scene as the current process so the shared main object routes to it.
        cs_main.getInstance.getPM.objProcNow = this;

        //登入方式
        _cs_ngui_login_type = new cs_ngui_login_type(true);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);

        //手機訊息
        _cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        // Phone-login results go to the shared main object's bind handler, not to this class.
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

        _mainCanvas = GameObject.Find("MainGame") as GameObject;
        // Stored globally because coroutines throughout this class are started on this object and
        // V_Destroy stops them by it.
        FH2Data.mainCanvas = _mainCanvas;

        _fh2Menu = new FH2Menu(cs_main.getInstance.getCsAM.GameBundle.
            GetGameObject(Fishhunter2Request.Key.panelFH2Menu.ToString()));
        _fh2Menu.create(DefNguiNameID.FISHHUNTER_MENU, true);

        // Cameras looked up by hierarchy path; renaming these objects in the scene breaks these
        // lookups.
        FH2Tool.worldCamera = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera").GetComponent<Camera>();
        FH2Tool.nguiCamera = GameObject.Find("UILayer_Root/UILayer_Camera").GetComponent<Camera>();
        _fortCamera = GameObject.Find("SpriteLayer_Root/FortLayer_Camera").GetComponent<Camera>();
        // The shake component starts disabled with preset shake data, so a shake only happens once
        // something enables it.
        FH2Tool.shakeTool = GameObject.Find ("MainGame/Fish").GetComponent<ShakeTool> ();
		FH2Tool.shakeTool.enabled = false;
		FH2Tool.shakeTool.SetShakeData (new Vector3 (2, 2, 0), Vector3.zero, 0.1f, 2);

        FH2Data.upBoard = GameObject.Find("MainGame/upboard");

        // Must run before the next lines, which instantiate and pass the prefabs it loads.
        GetAssetBundleData();
        _background = Instantiate(_oriBg, _mainCanvas.transform);
        _fortManager = new FH2FortManager(_oriFort, _oriBullet, _oriNet, _oriEffect);
        _fishManager = new FH2FishManager(_oriFish);
        _bgManager = new FH2BackgroundManager(_background);
        _effectManager = new FH2EffectManager(_oriEffect);

        // The switch is read only when key 1 exists in TournameID; otherwise it counts as off.
        // Tournament mode also needs both XML checks to pass.
        int iTournamentSwith = 0;
        if (FH2Data.TournameID.ContainsKey(1))
        {
            iTournamentSwith = FH2Data.TournameSwitch[1];
        }
        if (iTournamentSwith == 1 &&
                cs_xml_data.getInstance.isTournamentOpen() &&
                cs_xml_data.getInstance.getGameIsTournament((int)GAME_TYPE.GT_FISH_HUNTER_II))
        {
            _isTournament = true;
        }
        else
        {
            _isTournament = false;
        }
        // Created at most once, since it is skipped when _FH2Tournament already exists.
        if (_isTournament && _FH2Tournament == null)
        {
            _tournament_id = cs_xml_data.getInstance.getTournamentIDByGameType((int)GAME_TYPE.GT_FISH_HUNTER_II);
            _FH2Tournament = new FH2Tournament(_tournament_id, 23);
            _FH2Tournament.create(DefNguiNameID.TOURNAMENT_INFISHHUNTERGAME, true);
        }

    }


    /// <summary>
    /// Runs after Awake. From here FH2Event traffic reaches OnEvent, and the server is told the
    /// client is ready.
    /// </summary>
    protected override void V_Start()
    {

        // V_Destroy removes the handler with a new delegate for the same method. This works
        // because C# delegate removal matches on target and method.
        FH2Event.AddEventListener += new FH2Event.EventHandler<EventArgs>(OnEvent);

        // Turns off the day-reward flag while inside this game.
        _playerSelfData.canGetDayReward = false;
        NetSenderFH2.getInstance.sendGameReady();

        // Rotates the whole game canvas by fixPosZ. Positions handed to effects are rotated by the
        // same value through FH2Tool.GetPointRotationAngle.
        _mainCanvas.transform.localEulerAngles = new Vector3(0f, 0f, (int)FH2Data.fixPosZ);
    }

    /// <summary>
    /// Central dispatcher. Each case casts dataBase to the struct type that event id carries, so
    /// dispatching an event with a different payload type throws an InvalidCastException.
    /// </summary>
    private void OnEvent(int eventName, EventArgs dataBase)
    {
        switch (eventName)
        {
            //개인전 시작
            case FH2Event.S2CGameStart:
                OnS2CGameStart();
                break;
            //砲管發射
            case FH2Event.ShootStart:
                FH2EventStruct.ShootData shootData = (FH2EventStruct.ShootData)dataBase;
                // Shots by other seats are replayed here. With a nonzero token and a fish still in
                // the scene, the fish is marked locked and the fort plays a locked shot. Otherwise
                // the fort plays a plain shot.
                if (shootData.GetSeatID() != FH2Data.GetSeatID())
                {
                    FH2FishBehavior lockFish = null;
                    if (shootData.GetToken() != 0)
                    {
                        lockFish = _fishManager.GetFishInScene(shootData.GetToken());
                        if (lockFish != null)
                        {
                            lockFish.OnLockTarget();
    	                    CoroutineV2.Single(_fortManager.LockShootByOther(shootData, lockFish)).Start(FH2Data.mainCanvas);
                        }
                        else
                        {
                            CoroutineV2.Single(_fortManager.ShootByOther(shootData)).Start(FH2Data.mainCanvas);
                        }
                    }
                    else
                    {
                        lockFish = _fishManager.GetFishInScene(shootData.GetToken());
                        CoroutineV2.Single(_fortManager.ShootByOther(shootData)).Start(FH2Data.mainCanvas);
                    }
                }
                else
                {
                    // For the local seat's own shot, the only work here is hiding the seat
                    // highlight.
                    ToHideSeatLight();
                }
                break;
            //慢動畫
            case FH2Event.PlaySlow:
                _effectManager.PlaySlow();
                break;
            //魚回收
            case FH2Event.FishRecycle:
                FH2EventStruct.FishRecycleData recycle = (FH2EventStruct.FishRecycleData)dataBase;
                _fishManager.RecycleFish(recycle.GetFishScript());
                break;
            //場景更換
            case FH2Event.ChangeScene:
                FH2EventStruct.SceneData p = (FH2EventStruct.SceneData)dataBase;
                // Trench scenes are changed using the creation time, and every other scene uses
                // the status value.
                if (p.GetSceneID() == (int)FH2Data.SceneType.TRENCH)
                {
                    _bgManager.ChangeScene(p.GetSceneID(), p.GetCreateTime());
                }
                else
                {
                    _bgManager.ChangeScene(p.GetSceneID(), p.GetStatus());
                }
                break;
            //魚死亡
            case FH2Event.KillFish:
                FH2EventStruct.KillFishData killFishData = (FH2EventStruct.KillFishData)dataBase;
                // The fish id and death point are taken first, and each FishDeadData built below
                // carries both.
                int fishID = _fishManager.GetFishIDByToken(killFishData.GetToken());
                Vector3 deadPoint = _fishManager.FishDead(killFishData);

                //產金幣
                int dropFlag = killFishData.GetDropFlag();
                // Bit 32 marks a fish king. Only non-king deaths raise a marquee: win type 1 sends
                // the normal one, type 2 the trans marquee, and other types send none.
                if ((dropFlag & 32) != 32) //非魚王死亡
                {
                    if (killFishData.GetWinType() == 1)
                    {
                        FH2Event.DispatchEvent(FH2Event.MarqueeMessage,
                            killFishData);
                    }
                    else if (killFishData.GetWinType() == 2)
                    {
                        FH2Event.DispatchEvent(FH2Event.TransMarqueeMessage,
                            killFishData);
                    }
                }

                // dropFlag is a bit set, and each bit below is tested on its own. Example:
                // dropFlag 5 (1 and 4) dispatches gold and diamond events but equips no weapon.
                // Bit 8 adds a gacha gift only for the local seat.
                if ((dropFlag & 1) == 1)
                {
                    FH2EventStruct.FishDeadData data = new FH2EventStruct.FishDeadData(
                        killFishData, deadPoint, fishID);
                    FH2Event.DispatchEvent(FH2Event.CreatGoldData, data);
                }
                //產確認彈道卡
                if ((dropFlag & 2) == 2)
                {
                    FH2FishBehavior fhbh = _fishManager.GetFishInScene(killFishData.GetToken());
                    // A weapon-card drop equips the matching weapon on the killer's fort at the
                    // death point. Weapon ids other than laser, drill and bomb do nothing.
                    switch (killFishData.GetWeaponID())
                    {
                        case (int)FH2EventStruct.WeaponType.LASER_CANNON:
                            _fortManager.EquipWeapon(
                                (int)FH2EventStruct.WeaponType.LASER_CANNON, killFishData.GetSeatID(), deadPoint);
                            break;
                        case (int)FH2EventStruct.WeaponType.ELECTRIC_DRILL:
                            _fortManager.EquipWeapon(
                                (int)FH2EventStruct.WeaponType.ELECTRIC_DRILL, killFishData.GetSeatID(), deadPoint);
                            break;
                        case (int)FH2EventStruct.WeaponType.BOMB_CANNON:
                            _fortManager.EquipWeapon(
                                (int)FH2EventStruct.WeaponType.BOMB_CANNON, killFishData.GetSeatID(), deadPoint);
                            break;
                        default:
                              break;
                    }
                }
                //產鑽石
                if ((dropFlag & 4) == 4)
                {
                    FH2EventStruct.FishDeadData data = new FH2EventStruct.FishDeadData(
                        killFishData, deadPoint, fishID);
                    FH2Event.DispatchEvent(FH2Event.CreatDiamond, data);
                }
                if ((dropFlag & 8) == 8)
                {
                    // The gacha gift appears only when the local player made the kill.
                    if (killFishData.GetSeatID() == FH2Data.GetSeatID())
                    {
                        FH2EventStruct.FishDeadData data = new FH2EventStruct.FishDeadData(
                            killFishData, deadPoint, fishID);
						FH2Event.DispatchEvent(FH2Event.CreateGachaGift, data);
                    }
                }
                //魚王表演換圖
                if ((dropFlag & 32) == 32)
                {
                    FH2EventStruct.FishDeadData data = new FH2EventStruct.FishDeadData(
                        killFishData, deadPoint, fishID);
                    FH2Event.DispatchEvent(FH2Event.KingShow, data);

                    // The killer alone enters king-aim map-cannon mode, which KingShowMapCannonEnd
                    // later ends.
                    if (killFishData.GetSeatID() == FH2Data.GetSeatID())
                    {
                        _fortManager.OnMapCannanStart((int)FH2EventStruct.MapAimType.KING_AIM);
                    }
                }

                break;
            //加速卡結束
            case FH2Event.AccelerateEnd:
                // Undoes what OnUseCard did for continuous shoot: the up board is shown again and
                // the lock logic in Update stops.
                FH2Data.upBoard.SetActive(true);
                _bSkillLock = false;

                _fortManager.OnSkillLockEnd();
                break;
            //加速卡結束
            case FH2Event.AccelerateShootEnd:
                // Ends only the accelerate-shoot state. _bSkillLock is left as it is.
                _fortManager.OnAccelerateEnd();
                break;
            case FH2Event.LaserOnpPrsess:
                // Gathers the fish hit by the weapon's range and reports their tokens to the
                // server.
                CollectKillFishsByWeapon((int)FH2EventStruct.WeaponType.LASER_CANNON);
                break;
            case FH2Event.BombOnpPrsess:
                CollectKillFishsByWeapon((int)FH2EventStruct.WeaponType.BOMB_CANNON);
                break;
            case FH2Event.UseCard:
                OnUseCard((FH2EventStruct.CardNotifyData)dataBase);
                break;
            case FH2Event.S2CUseWeapon:
                CoroutineV2.Single(OnUseWeapon((FH2EventStruct.WeaponData)dataBase)).Start(FH2Data.mainCanvas);
                break;
            case FH2Event.S2CRangeShoot:
                OnRangeShoot((FH2EventStruct.RangeShootData)dataBase);
                break;
            case FH2Event.S2CFreeze:
                OnFreeze((FH2EventStruct.CardFreezeData)dataBase);
                break;
            case FH2Event.EquipWeaponEnd:
                FH2EventStruct.FH2EventData wepEquipData = (FH2EventStruct.FH2EventData)dataBase;
                // The local seat also leaves map-cannon mode; the weapon is then unequipped for
                // whichever seat the event names.
                if (wepEquipData.argInt1 == FH2Data.GetSeatID())
                {
                    _fortManager.OnCancelMapCannon();
                }
                _fortManager.OnEquipWeaponEnd(wepEquipData.argInt1);
                break;
            case FH2Event.EraseFish:
                FH2EventStruct.EraseFishData eraseFishData = (FH2EventStruct.EraseFishData)dataBase;
                // Removes the fish with the given tokens from the scene.
                _fishManager.ThrowFish(eraseFishData.GetTokens());
                break;
            case FH2Event.FortEquip:
                FH2EventStruct.FortEquipData fortEquip = (FH2EventStruct.FortEquipData)dataBase;
                _fortManager.OnChangeFortSkin(fortEquip);
                break;
            case FH2Event.ElectricDrillRangeResult:
                FH2EventStruct.RangeShootData rangeShootData= (FH2EventStruct.RangeShootData)dataBase;
                // Only the local seat reports a drill result that hit no target.
                if (rangeShootData.GetSeatID() == FH2Data.GetSeatID())
                {
                    NetSenderFH2.getInstance.sendRangeHitWithNoTarget();
                }
                break;
            case FH2Event.RangeShootMapCannonEnd:
                FH2EventStruct.FH2EventData mapLaserEndData = (FH2EventStruct.FH2EventData)dataBase;
                // Ends laser-aim mode only for the seat that fired.
                if (mapLaserEndData.argInt1 == FH2Data.GetSeatID())
                {
                    _fortManager.OnMapCannanEnd((int)FH2EventStruct.MapAimType.LASER_AIM);
                }
                break;
            case FH2Event.KingShowMapCannonEnd:
                FH2EventStruct.FH2EventData mapKingEndData = (FH2EventStruct.FH2EventData)dataBase;
                if (mapKingEndData.argInt1 == FH2Data.GetSeatID())
                {
                    _fortManager.OnMapCannanEnd((int)FH2EventStruct.MapAimType.KING_AIM);
                }
                break;
            case FH2Event.DrillEnd:
                FH2EventStruct.FH2EventData drillEndData = (FH2EventStruct.FH2EventData)dataBase;
                // The explosion always plays. The no-target report is sent 0.5 seconds later, and
                // only when argBool1 is set.
                _effectManager.PlayDrillEndExplode();
                if (drillEndData.argBool1)
                {
                    CoroutineV2.Action(DelayToSendDrillEnd, 0.5f).Start(FH2Data.mainCanvas);
                }
                break;
            case FH2Event.SideBarOpen:
                _cs_ngui_side_bar.Open ();
                break;
            case FH2Event.ShowPaytable:
                ShowPaytable();
                break;
            case FH2Event.seatOccupy:
                FH2EventStruct.NotifySeatData seatOccupyData = (FH2EventStruct.NotifySeatData)dataBase;
                // Shows or hides a fort as seats are taken and freed. On release, any weapon still
                // equipped on that seat is ended too.
                _fortManager.EnableFort(seatOccupyData.GetSeatID(), true);
                break;
            case FH2Event.seatRelease:
                FH2EventStruct.NotifySeatData seatReleaseData = (FH2EventStruct.NotifySeatData)dataBase;
                _fortManager.EnableFort(seatReleaseData.GetSeatID(), false);
                _fortManager.OnEquipWeaponEnd(seatReleaseData.GetSeatID());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs the first-time setup when the server signals the start. The bFisrtInComplete guard
    /// makes later start signals, such as after a resume, return at once.
    /// </summary>
    private void OnS2CGameStart()
    {
        if (FH2Data.bFisrtInComplete)
        {
            return;
        }

        cs_main fh2Main = cs_main.getInstance;
        // For each seat, the local player gets level and balance notifications. Any other occupied
        // seat (netID not 0) with a known seat id sends a table-login notification.
        for (int i = 0; i < (int)FH2Data.seatID.SEATEND; i++)
        {
            uint netID = fh2Main.getFH2Services.getNetIdFromSeatId[i];
            if(netID == _playerSelfData.net_id)
            {
                // subject
                ArrayList data2 = new ArrayList();
                data2.Add(_playerSelfData.net_id);
                data2.Add(_playerSelfData.full_show_info.main_level);
                data2.Add(0);
                PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.SHOW_LEVEL, data2);
                // subject
                ArrayList data3 = new ArrayList();
                data3.Add(_playerSelfData.net_id);
                data3.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.REFRESH_BALANCE, data3);
            }
            else if(netID != 0)
            {
                int seatID = fh2Main.getFH2Services.getSeatIdFromNetId(netID);
                if (seatID != -1)
                {
                    // subject
                    ArrayList data = new ArrayList();
                    data.Add(netID);
                    data.Add(seatID);
                    InGameTableSubject.Instance.SubjectNotify(InGameTableSubject.LOGIN, data);
                }
            }
        }

        // A pending reconnect is switched off once the game has started.
        cs_reconnect_data reConnectData = cs_main.getInstance.getReConnectData;
        if (reConnectData != null)
        {
            if (reConnectData.isEnableReConnect)
            {
                reConnectData.DisableReConnect();
            }
        }
        
        // Set before the managers initialise. OnApplicationPause later toggles it.
        FH2Data.bGameReady = true;

        _bgManager.initBG();
        _fortManager.InitGameStart();

        // Requests server time, the card list and unclaimed gacha items.
        NetSenderFH2.getInstance.sendGetTime();
        NetSenderFH2.getInstance.sendGetCardList();
        NetSenderFH2.getInstance.sendAskGachaUnGetItem();

        // _seatLight is only assigned here, so ToHideSeatLight depends on this method having run
        // first.
        _fishManager.SetIceEffect(_effectManager.GetFreezeEffect());
        _seatLight = _effectManager.GetSeatLight();

        HintManager.Switch(1, true);
        HintManager.Switch(2, false);

        FH2Data.ScreenHeight = Screen.height;
        FH2Data.ScreenWidth = Screen.width;

		// Set last, so the guard above and OnApplicationPause treat the setup as complete only
		// after every step.
		FH2Data.bFisrtInComplete = true;
    }

    /// <summary>
    /// Delayed callback for DrillEnd. It sends the same no-target report as
    /// ElectricDrillRangeResult.
    /// </summary>
    private void DelayToSendDrillEnd()
    {
        NetSenderFH2.getInstance.sendRangeHitWithNoTarget();
    }

    /// <summary>
    /// Asks the fish manager for the tokens hit by the given weapon and sends them as one range-hit
    /// message, even when the list is empty.
    /// </summary>
    private void CollectKillFishsByWeapon(int weaponID)
    {
        List<long> result = _fishManager.GetHitCannonFishsByWeaponID(weaponID);
        NetSenderFH2.getInstance.sendRangeHit(result.ToArray());
    }

    /// <summary>
    /// Per-frame loop. It steps both managers, checks the time sync, spawns queued fish, keeps the
    /// lock target current and refreshes tournament ranking.
    /// </summary>
    void Update()
    {
        _fortManager.Update();
        _fishManager.Update();

        // clientTimer counts seconds on top of serverTimeStamp. From 20 seconds on, this sends a
        // time request on each frame where it is still 20 or more.
        FH2Data.clientTimer += Time.deltaTime;
        if (FH2Data.clientTimer >= 20)
        {
            NetSenderFH2.getInstance.sendGetTime();
        }

        // Takes at most one queued fish per frame. It spawns the fish only if its lifetime has not
        // ended. Example: debut 100, live 30, server time 120, client timer 5 gives 130 > 125, so
        // it spawns. With a client timer of 12, 130 is not above 132, so the fish is dropped.
        if (FH2Data.bornFishQue.Count != 0)
        {
            FH2EventStruct.MapDataStruct mapData = FH2Data.bornFishQue.Dequeue();
            if ((mapData.GetDebutTime() + mapData.GetLiveSec()) >
                FH2Data.serverTimeStamp + FH2Data.clientTimer)
            {
                // Summoned fish play the summon animation before appearing. The octopus parts need
                // the trench background. All other fish spawn directly.
                if ((mapData.GetFlag() & (int)FH2EventStruct.FishFlag.GEN_FISH) == 
                    (int)FH2EventStruct.FishFlag.GEN_FISH)
                {
                    StartCoroutine(OnSummonFish(mapData));
                }
                else if (mapData.GetID() == (int)FH2EventStruct.FishID.OCTOPUS_SCALE_P1 ||
                    mapData.GetID() == (int)FH2EventStruct.FishID.OCTOPUS_SCALE_P2 ||
                    mapData.GetID() == (int)FH2EventStruct.FishID.OCTOPUS_SCALE_P3)
                {
                    _fishManager.FishBornOctopusFeet(mapData, _bgManager.GetBGTrench());
                }
                else
                {
                    _fishManager.FishBorn(mapData);
                }
            }
        }

        // Runs only while the local continuous-shoot card is active.
        if (_bSkillLock)
        {

            // A lock press re-targets through the raycast. The result overwrites _bNewFishTarget,
            // so a missed click clears a pending new-target flag.
            if (_fortManager.GetLockPressState())
            {
                bool result = OnChangeLockTarget();
                _bNewFishTarget = result;
            }

            // With no locked fish, the highest-bet fish is picked automatically. AppointLockFish
            // ignores null, so no lock is set when there is no candidate.
            if (!_fishManager.GetLockFishState())
            {
                _bNewFishTarget = true;
                AppointLockFish(_fishManager.GetHighBetFish());
            }
            else if (!(FH2Data.bUseWeapon))
            {
                // While no weapon is in use, the current lock point is sent to listeners each
                // frame. argBool1 is true only on the frame after a change.
                FH2EventStruct.FH2EventData data = new FH2EventStruct.FH2EventData();
                data.argGameObj1 = _fishManager.GetLockFish().GetNowLockPoint();
                data.argBool1 = _bNewFishTarget;
                FH2Event.DispatchEvent(FH2Event.ChangeLockFishTarget, data);
                if(_bNewFishTarget)
                {
                    _bNewFishTarget = false;
                }
            }
        }

        // Every 3 seconds in a tournament lobby session, this clears the cached rank info and
        // sends a ranking request for this tournament.
        if(GameConfig.TOURNAMENT_LOBBY && _isTournament && _FH2Tournament != null)
        {
            _FH2Tournament.timeUpdate();
            _reflashTimer += Time.deltaTime;
            if (_reflashTimer > 3f)
            {
                _reflashTimer = 0;
                cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
                cs_net_sender.getInstance.sendClientAction(
                    41u,
                    4,
                    _tournament_id);
            }
        }
    }

    /// <summary>
    /// Handles card use by any seat. Continuous shoot and accelerate act only for the local seat,
    /// while weapon cards equip on whichever seat used them.
    /// </summary>
    private void OnUseCard(FH2EventStruct.CardNotifyData cardData)
    {
        switch (cardData.GetCardType())
        {
            case (int)FH2EventStruct.CardType.CONTINUOUS_SHOOT:
                if (cardData.GetSeatID() == FH2Data.GetSeatID())
                {
                    FH2Data.upBoard.SetActive(false);
                    _bSkillLock = true;
                    _fortManager.OnSkillLock();
                }
                break;
            case (int)FH2EventStruct.CardType.PEEL_SKIN:
				// Only records the seat. The spawn itself arrives later as a queued fish with the
				// GEN_FISH flag.
				_summonSeatID = cardData.GetSeatID();
                break;
            case (int)FH2EventStruct.CardType.ACCELERATE:
                if (cardData.GetSeatID() == FH2Data.GetSeatID())
                {
                    _fortManager.OnAccelerate();
                }
                
                break;
            case (int)FH2EventStruct.CardType.LASER_CANNON:
                // Weapons from cards start at a fixed point, unlike weapon drops, which start at
                // the fish's death point.
                _fortManager.EquipWeapon(
                    (int)FH2EventStruct.WeaponType.LASER_CANNON,
                    cardData.GetSeatID(), new Vector3(744, -135f, 0));
                break;
            case (int)FH2EventStruct.CardType.ELECTRIC_DRILL:
                _fortManager.EquipWeapon(
                    (int)FH2EventStruct.WeaponType.ELECTRIC_DRILL,
                    cardData.GetSeatID(), new Vector3(744, -135f, 0));
                break;
            case (int)FH2EventStruct.CardType.BOMB_CANNON:
                _fortManager.EquipWeapon(
                    (int)FH2EventStruct.WeaponType.BOMB_CANNON,
                    cardData.GetSeatID(), new Vector3(744, -135f, 0));
                break;
        }
    }

    /// <summary>
    /// Adds the weapon's bet for every seat. Only the local seat then enters aiming: laser and
    /// drill get an aim at the fort after 2.7 seconds, the bomb gets a king-aim marker at the
    /// origin, and fire blast and thunder hammer send a direction with no rotation after 2 seconds.
    /// </summary>
    private IEnumerator OnUseWeapon(FH2EventStruct.WeaponData data)
    {
        FH2Event.DispatchEvent(FH2Event.AddWeaponTotalBet, data);

        if (data.GetSeatID() == FH2Data.GetSeatID())
        {
            ToHideSeatLight();
            _fortManager.OnMapCannanStart((int)FH2EventStruct.MapAimType.LASER_AIM);

			switch (data.GetWeaponID()) {
			case (int)FH2EventStruct.WeaponType.LASER_CANNON:
			case (int)FH2EventStruct.WeaponType.ELECTRIC_DRILL:
				yield return new WaitForSeconds (2.7f);
				// Seat ids at or above MANG_SELF are shifted down by MANG_SELF before the fort
				// position lookup.
				int seatPos = (data.GetSeatID () >= (int)FH2Data.seatID.MANG_SELF ? 
							   data.GetSeatID () - (int)FH2Data.seatID.MANG_SELF : data.GetSeatID ());
				// The fort position is rotated by fixPosZ to match the rotated canvas.
				Vector3 born = FH2Tool.GetPointRotationAngle (_fortManager.GetFortPosition (seatPos), FH2Data.fixPosZ);
				GameObject mapAim = _effectManager.GetAim (born);
				_fortManager.OnMapCannonSelectStart (mapAim, data.GetWeaponID (), (int)FH2EventStruct.MapAimType.LASER_AIM);
				break;
			case (int)FH2EventStruct.WeaponType.BOMB_CANNON:
				yield return new WaitForSeconds (2.7f);
				// The bomb aim starts at the origin and uses king-aim mode, not laser-aim mode.
				GameObject null_mapAim = _effectManager.GetBombAim (Vector2.zero);
				_fortManager.OnMapCannonSelectStart (null_mapAim, data.GetWeaponID (), (int)FH2EventStruct.MapAimType.KING_AIM);
				break;
			case (int)FH2EventStruct.WeaponType.FIRE_BLAST:
			case (int)FH2EventStruct.WeaponType.THUNDER_HAMMER:
				yield return new WaitForSeconds (2f);
				NetSenderFH2.getInstance.sendRangeShootDirection (data.GetWeaponID (), (int)FH2EventStruct.RotateType.NONE);
				break;
			}
        }
    }

    /// <summary>
    /// Plays the server-confirmed result of a range weapon. Laser and drill turn the fort to the
    /// given angle and then unequip. The bomb rotates its target point by fixPosZ before firing.
    /// </summary>
    private void OnRangeShoot(FH2EventStruct.RangeShootData data)
    {
        switch (data.GetWeaponID())
        {
            case (int)FH2EventStruct.WeaponType.LASER_CANNON:
                int laserAngle = data.GetRotate();
                _effectManager.ShootLaser(_fortManager.GetFortPosition(data.GetSeatID()),
                    laserAngle, data.GetSeatID());
                _fortManager.SetFortAngle(data.GetSeatID(), laserAngle);
                _fortManager.OnEquipWeaponEnd(data.GetSeatID());
                break;
            case (int)FH2EventStruct.WeaponType.ELECTRIC_DRILL:
                int drillAngle = data.GetRotate();
                _effectManager.ShootElectricDrill(_fortManager.GetFortPosition(data.GetSeatID()),
                    drillAngle, data.GetSeatID());
                _fortManager.SetFortAngle(data.GetSeatID(), drillAngle);
                _fortManager.OnEquipWeaponEnd(data.GetSeatID());
                break;
            case (int)FH2EventStruct.WeaponType.FIRE_BLAST:
                // Each token is matched to a fish in the scene. Tokens whose fish is not in the
                // scene leave null entries in the array passed to the effect.
                FH2FishBehavior[] fireBlastArray = new FH2FishBehavior[data.GetFishDatas().Length];
                for (int i = 0; i < data.GetFishDatas().Length; i++)
                {
                    fireBlastArray[i] = _fishManager.GetFishInScene(data.GetFishDatas()[i]);
                }

                CoroutineV2.Single(_effectManager.PlayFireBlastLine(
                    fireBlastArray, data)).Start(FH2Data.mainCanvas);
                break;
            case (int)FH2EventStruct.WeaponType.THUNDER_HAMMER:
                FH2FishBehavior[] thorHammerArray = new FH2FishBehavior[data.GetFishDatas().Length];
                for (int i = 0; i < data.GetFishDatas().Length; i++)
                {
                    thorHammerArray[i] = _fishManager.GetFishInScene(data.GetFishDatas()[i]);
                }

                CoroutineV2.Single(_effectManager.PlayThorHammer(
                    thorHammerArray, data)).Start(FH2Data.mainCanvas);
                break;
            case (int)FH2EventStruct.WeaponType.BOMB_CANNON:
                Vector2 desAnglePos = 
                    FH2Tool.GetPointRotationAngle(data.GetPoint(), FH2Data.fixPosZ);
                _effectManager.ShootBomb(_fortManager.GetFortPosition(data.GetSeatID()),
                    desAnglePos, data.GetSeatID());
                _fortManager.OnEquipWeaponEnd(data.GetSeatID());
                break;
        }
    }

    /// <summary>
    /// Applies the freeze to each listed fish still in the scene and skips tokens with no fish.
    /// </summary>
    private void OnFreeze(FH2EventStruct.CardFreezeData data)
    {
        long[] tokens = data.GetDatas();
        for (int i = 0; i < tokens.Length; i++)
        {
            FH2FishBehavior fish = _fishManager.GetFishInScene(tokens[i]);
            if (fish != null)
            {
                fish.AddFreezeData(data.GetFreezeTime(),
                    data.GetFreezeSec(), data.GetSpeedValue());
            }
        }
    }

    /// <summary>
    /// Casts a ray from the fort camera through the mouse, up to 3500 units, on the fort layer
    /// only. Returns true and re-locks only when the hit collider is tagged "fish".
    /// </summary>
    private bool OnChangeLockTarget()
    {
        Ray ray = _fortCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        
        bool result = Physics.Raycast(ray, out hit, 3500, LayerMask.GetMask(new string[]{ "FishHunterFortLayer"}));
        if (result && (hit.collider.tag == "fish"))
        {
            // The previous lock is released before the new one is set.
            _fishManager.UnLockFish();
            FH2FishBehavior fish = hit.collider.gameObject.GetComponent<FH2FishBehavior>();
            // Colliders on child objects carry a FH2FishColliderReport instead, which points to
            // the owning fish.
            if(fish == null)
                fish = hit.collider.gameObject.GetComponent<FH2FishColliderReport>().fishBehavior;
            AppointLockFish(fish);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Sets the same fish as the target in both the fish manager and the fort manager. A null fish
    /// leaves the current lock unchanged.
    /// </summary>
    private void AppointLockFish(FH2FishBehavior fishBehavior)
    {
        if(fishBehavior == null)
        {
            return;
        }
        _fishManager.SetLockFsh(fishBehavior);
        _fortManager.SetLockTarget(fishBehavior);
    }

    /// <summary>
    /// The paytable panel is created on first use and then reused. Each call only sends the show
    /// notification.
    /// </summary>
    private void ShowPaytable()
    {
        if (_cs_ngui_paytable == null)
        {
            _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        }

		PaytableCreateSubject.Instance.SubjectNotify (PaytableCreateSubject.SHOW_PAYTABLE, null);
    }

    /// <summary>
    /// Plays the summon sequence: a yellow effect from the peel-skin seat's fort, a summon effect
    /// 0.5 seconds later, and the fish 2 seconds after that. That is 2.5 seconds in total after
    /// dequeue.
    /// </summary>
    private IEnumerator OnSummonFish(FH2EventStruct.MapDataStruct mapData)
    {

		Vector3 init_point = FH2Tool.GetPointRotationAngle(
			_fortManager.GetFortPosition(_summonSeatID), FH2Data.fixPosZ);
        FH2Event.DispatchEvent(FH2Event.ShowYellowEffect, 
            FH2Tool.CreatFishMasterData(init_point, Vector3.zero));

        yield return new WaitForSeconds(0.5f);
        GameObject freezeBoom = _effectManager.GetSummonBorn(Vector3.zero);

        yield return new WaitForSeconds(2f);
        
        _fishManager.FishBorn(mapData);

        yield return null;
    }

    protected override void V_Destroy()
    {
   		// Resets shared static game state so the next session starts clean.
   		FH2Data.clientTimer = 0;
  		cs_main.getInstance.getFH2Services.ClearPlayerData();
		FH2Data.ClearPlayerData();
        FH2Data.Clear();
        FH2Event.AddEventListener -= new FH2Event.EventHandler<EventArgs>(OnEvent);
        // Stops every coroutine started on the main canvas. OnSummonFish is started on this
        // component instead, so this call does not reach it.
        CoroutineV2.StopCoroutinesBy(FH2Data.mainCanvas, true);

        _fortManager.OnDestory();
        _bgManager.OnDestory();
        
        _fh2Menu.destroy();

        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        _cs_ngui_club.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();
        // The tournament panel exists only when _isTournament was set, and the paytable only if it
        // was ever opened.
        if(_isTournament)
        {
            _FH2Tournament.destroy();
        }
        if (_cs_ngui_paytable != null)
        {
            _cs_ngui_paytable.destroy();
        }
        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

        // Pauses and then kills all HOTween tweens, including those started elsewhere in the game.
        HOTween.Pause();
        HOTween.Kill();

        cs_main.getInstance.getActivityMng.DestoryActivityUI();
    }

	/// <summary>
	/// Treats returning to the WebGL page as an application resume.
	/// </summary>
	public void OnWebGLPlayerBackPagination()
	{
		OnApplicationPause(false);
	}

    /// <summary>
    /// Acts only after the first game start. Pausing marks the game not ready. Resuming clears
    /// queued spawns, removes every fish and sends the game-ready request again, as V_Start does.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        //執行程式進入
        if (FH2Data.bFisrtInComplete)
        {
            if (isPause)
            {
                FH2Data.bGameReady = false;
            }
            else
            {
                FH2Data.bGameReady = true;
                FH2Data.bornFishQue.Clear();
                _fishManager.ThrowAllFish();
                NetSenderFH2.getInstance.sendGameReady();
			}
        }
    }

    /// <summary>
    /// Hides the seat highlight only if it is active.
    /// </summary>
    private void ToHideSeatLight()
    {
        if (_seatLight.activeSelf)
        {
            _seatLight.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the prefab templates and the game's sound patch from the game bundle and then clears
    /// the bundle's buffer. If the bundle manager is null, the prefab fields stay unset.
    /// </summary>
    private void GetAssetBundleData()
    {
        cs_g_assetbundle_manager gameBundle = cs_main.getInstance.getCsAM;
        if (gameBundle != null)
        {
            _oriBg = gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.background.ToString());
            _oriFort = gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.fort.ToString());
            _oriBullet = gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.bullet.ToString());
            _oriFish = gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.fish.ToString());
            _oriEffect = gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.effect.ToString());
            _oriNet = gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.net.ToString());
            cs_main.getInstance.getCsAudioM
                .loadPatchDataFH2(gameBundle.GameBundle.GetGameObject(Fishhunter2Request.Key.patchMusic.ToString()));
        }
        gameBundle.clearBuffer();
    }

}
