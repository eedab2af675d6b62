/*
 * Drives the in-game HUD of a four-seat fish shooting game. V_Create binds the panel's widgets and
 * effect templates once. After that the class reacts to FH2Event dispatches in OnEvent, to NGUI
 * input in V_OnNguiWndEvent and to news observer messages in V_OnNguiBridge. Most events start a
 * short effect chain: a hidden template is cloned under a layer object, animated with HOTween or
 * NGUI tweens, and destroyed on a timer or in a tween completion callback. Per-seat arrays hold
 * live result panels, combo counters and wheel data, indexed either by server seat or by the
 * screen slot from ConverRealSeat; a non-null entry either blocks a new effect for that seat or is
 * destroyed and replaced. Sub-panels such as the player panel, card bag, gacha and fort store get
 * every UI event first and are otherwise driven by calls from here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public partial class FH2Menu : cs_ngui_base
{    
    // room
    private GameObject _coinLayer;
    /// <summary>
    /// Parent for the boss preview banners and for the weapon and boss result panels cloned in
    /// ShowWeaponResult and CoinShow.
    /// </summary>
    private GameObject _bannerLayer;
    /// <summary>
    /// Shown while a broadcast is on screen and hidden by CheckNextBroadcast once
    /// GetBroadcastLength reports no entries.
    /// </summary>
    private GameObject _msgLayer;

    // prefab bind
    private GameObject _coinOwnPrefab;
    /// <summary>
    /// These effect objects are templates inside the panel and are never animated themselves. They
    /// are cloned with NGUITools.AddChild or Instantiate, and the Own or Other variant is picked by
    /// comparing the seat with FH2Data.GetSeatID().
    /// </summary>
    private GameObject _coinOtherPrefab;
    private GameObject _coinBossOwn;
    private GameObject _coinBossOther;
    private GameObject _coinPearl;
    private GameObject _itemUseLine;
    private GameObject _comboOwn;
    private GameObject _comboOther;
    private GameObject _rewardOwn;
    private GameObject _rewardOther;

    // class
    private FH2MenuPlayerPanel _playerPanel;
    private FH2MenuFortStore _fortStore;
    private FH2Broadcast _broadcastSystem;

    // player 
    private FH2SkillButton _btnSkillLock;
    private FH2SkillButton _btnSkillFreeze;
    private FH2SkillButton _btnSkillSpeed;
    private FH2ButonGroup _btnSkillControlEffect;
    /// <summary>
    /// Weapon result panel per seat, indexed by the server seat id rather than the screen slot; an
    /// entry is null while that seat shows no panel.
    /// </summary>
    private GameObject[] _playerWeaponResult = new GameObject[4];

    // broadcasts
    private Coroutine _coroBroadcast;
    // lockMonster
    private TweenScale _lockIconTween;

    // boss preview
    private GameObject[] _bossPreviewArr = new GameObject[100];

    // result
    private Tweener _bossResultUITween;
    /// <summary>
    /// Holds the latest coroutine started by DestoryBossResultPanel. It is shared by all seats, so
    /// it only records that some boss panel timer was started.
    /// </summary>
    private Coroutine _bossResultDelay;
    /// <summary>
    /// Boss result panel per server seat. CoinShow creates it for boss kills, and
    /// DestoryBossPanelEnd or DestoryWeaponPanel(int) removes it.
    /// </summary>
    private GameObject[] _bossResult = new GameObject[4];
    /// <summary>
    /// CoinShow reassigns this for every coin flight, boss or not, so it only refers to the most
    /// recent one.
    /// </summary>
    private Tweener _bossResultUITweenCoin;
    /// <summary>
    /// Combo counter per screen slot from ConverRealSeat. It is reused while a streak lasts, so
    /// later KeepKillShow calls only update its number.
    /// </summary>
    private GameObject[] _comboCollect = new GameObject[4];

    // weapon
    private Tweener _weaponUITween;
    /// <summary>
    /// Latest coroutine started by DestoryWeaponPanel(KillFishsData); one field shared by all
    /// seats.
    /// </summary>
    private Coroutine _weaponResultDelay;

    // screenTouch
    protected GameObject _screenTouch;
    private GameObject _bossPreviewBg;
    private GameObject _bossPreview;
    private GameObject _wheelPrefab;
    private GameObject _treasurePrefab;

    // _mapcannonPositon
    private Vector3[] _mapcannonPositon = { new Vector3(540, -60, 0), new Vector3(-540, -60, 0), new Vector3(-540, 266, 0), new Vector3(540, 266, 0) };

    // lockMonster
    private GameObject _lockTargetIcon;

    /// <summary>
    /// Label inside the broadcast mask; CheckNextBroadcast writes the next queued text into it.
    /// </summary>
    private UILabel _msgLab;

    // btn
    private GameObject _btnSkillControl;
    private GameObject _btnSideBar;
    private GameObject _btnInfo;
    private GameObject _btnBuy;
    private GameObject _btnExit;

    private GameObject _btncard;
    private FH2CardBag _cardbag;
    private GameObject _btnGacha;
    private FH2Gacha _Gacha;
    private GameObject _TreasureMsgBox;
    private GameObject _TreasureBtnConfirm;
    /// <summary>
    /// Slot clones built by ShowTreasureMsg for the current treasure box; CloseTreasureMsg destroys
    /// them.
    /// </summary>
    private List<GameObject> _Treasure_slots = new List<GameObject>();
    /// <summary>
    /// Pending treasure kill. CheckTreasureMsg sets it and ShowTreasureMsg clears it at its end, so
    /// it is non-null only during the two seconds the chest animation plays.
    /// </summary>
    private FH2EventStruct.FishDeadData _TreasureKillFishData;

    //wheel
    private GameObject[] _Fh2Wheel = new GameObject[4];
    /// <summary>
    /// The rotating part of each wheel. FH2WheelRotation turns it, while _Fh2Wheel moves and scales
    /// the whole wheel.
    /// </summary>
    private GameObject[] _Fh2Wheel_Circle = new GameObject[4];
    private GameObject _FH2WheelLine;
    /// <summary>
    /// Wheel data per server seat. A non-null entry means that seat's wheel is running, and
    /// CheckFH2Wheel ignores further wheel events for the seat until EndFH2Wheel clears it.
    /// </summary>
    private FH2EventStruct.FishDeadData[] _WheelKillFishData = new FH2EventStruct.FishDeadData[4];

    /// <summary>
    /// Sets the prefab path and pixel-perfect flag for the base class and subscribes to four
    /// observer subjects. V_OnNguiBridge handles their notifications and filters them by subject
    /// kind.
    /// </summary>
    public FH2Menu(GameObject source) : base(false, true, source)
    {
        _prefabName = "inGameFishHunter2/panelFH2Menu";
        _pixelPerfect = false;
        attachObesrvCb(NewsObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
        attachObesrvCb(PlayInfoObs.Instance);
        attachObesrvCb(InGameTableObs.Instance);
    }

    /// <summary>
    /// Binds every widget by its path under the panel and builds the helper classes. The FH2Event
    /// subscription and escape registration come last, after every field that OnEvent and
    /// EscapeHandle touch has been set.
    /// </summary>
    protected override void V_Create()
    {
        _screenTouch = bindGameObject("screenTouch");

        _playerPanel = new FH2MenuPlayerPanel(bindGameObject("PlayerPanel"));

        // Each skill button is tied to a card definition. UpdateCardCount and OnEvent use the same
        // definitions to pick the button to update.
        _btnSkillLock = new FH2SkillButton(bindGameObject("CenterTool/btnSkillLock"), FH2Def.CHESTNUT_TROLL);
        _btnSkillFreeze = new FH2SkillButton(bindGameObject("CenterTool/btnSkillFreeze"), FH2Def.ICE_SAURO);
        _btnSkillSpeed = new FH2SkillButton(bindGameObject("CenterTool/btnSkillSpeed"), FH2Def.IMP_GROVS);
        _fortStore = new FH2MenuFortStore(bindGameObject("fortStore"));

        _btnSkillControl = bindGameObject("CenterTool/btnSkillControl");
        // The FH2ButonGroup component on the control button; a click on that button calls its
        // TakeEffect.
        _btnSkillControlEffect = _btnSkillControl.GetComponent<FH2ButonGroup>();

        _coinLayer = bindGameObject("coinLayer");
        _bannerLayer = bindGameObject("bannerLayer");
        _msgLayer = bindGameObject("msgLayer");
        _msgLab = bindLabel("msgLayer/mask/NewMessage");

        // coin prefab
        _coinOwnPrefab = bindGameObject("effect/WinEffect_Own");
        _coinOtherPrefab = bindGameObject("effect/WinEffect_Other");

        // coin boss prefab
        _coinBossOwn = bindGameObject("effect/WinEffect_Boss_Own");
        _coinBossOther = bindGameObject("effect/WinEffect_Boss_Other");

        _coinPearl = bindGameObject("effect/WinEffect_Pearl");

        _rewardOwn = bindGameObject("effect/WinEffect_Reward_Own");
        _rewardOther = bindGameObject("effect/WinEffect_Reward_Other");

        _wheelPrefab = bindGameObject("effect/WheelEffect");
        
        _treasurePrefab = bindGameObject("effect/treasure");

        _itemUseLine = bindGameObject("effect/itemUseLine");

        // lock monster
        _lockTargetIcon = bindGameObject("lockTargetIcon");
        // The lock icon is hidden by moving it far to the side rather than deactivating it.
        // NOTIFY_LOCK_FISH restarts this scale tween to pulse the icon on a new target.
        _lockIconTween = _lockTargetIcon.GetComponent<TweenScale>();

        // button
        _btnExit = bindGameObject("btnExit");
        _btnSideBar = bindGameObject("RightTool/btnSideBar");
        _btnInfo = bindGameObject("RightTool/btnInfo");
        _btnBuy = bindGameObject("RightTool/btnBuy");

        _broadcastSystem = new FH2Broadcast();

        _comboOwn = bindGameObject("effect/WinEffect_Combo_Own");
        _comboOther = bindGameObject("effect/WinEffect_Combo_Other");

        // boss prefab
        for (var i = 0; i < _bossPreviewArr.Length; i++)
        {
            // Banners are children named 0, 1, 2 and so on, and the scan stops at the first
            // missing name. With banners 0 to 4 the loop stops at i = 5 and Array.Resize leaves
            // six entries, the last one null.
            GameObject addObj = GMethod.bindGameObject(panelGameObj, "bannerLayer/" + i);
            if (addObj == null)
            {
                Array.Resize(ref _bossPreviewArr, i + 1);
                break;
            }
            _bossPreviewArr[i] = addObj;
        }

        _bossPreviewBg = bindGameObject("bannerLayer/bg");
        
        _btncard = bindGameObject("RightTool/btnCard");
        _cardbag = new FH2CardBag(bindGameObject("cardBagV2"));
        // The card bag and gacha windows start hidden. EscapeHandle checks their visibility to
        // decide what the back key closes.
        _cardbag.SetVisable(false);
        _btnGacha = bindGameObject("RightTool/btnRoll");
        _Gacha = new FH2Gacha(bindGameObject("gachas"));
        _Gacha.SetVisable(false);
        _TreasureMsgBox = bindGameObject("TreasureMsgBox");
        _TreasureBtnConfirm = bindGameObject("TreasureMsgBox/confirm");
        // The treasure box starts inactive. CheckTreasureMsg uses its active state to tell an open
        // box from a pending one.
        _TreasureMsgBox.SetActive(false);

        _FH2WheelLine = bindGameObject("effect/FH2WheelLine");
        // Index n of _Fh2Wheel and _Fh2Wheel_Circle belongs to server seat n, because the wheel
        // methods index both arrays with the seat id directly.
        _Fh2Wheel[0] = bindGameObject("panel_circle_1");
        _Fh2Wheel[1] = bindGameObject("panel_circle_2");
        _Fh2Wheel[2] = bindGameObject("panel_circle_3");
        _Fh2Wheel[3] = bindGameObject("panel_circle_4");
        _Fh2Wheel_Circle[0] = bindGameObject("panel_circle_1/turn_circle_obj");
        _Fh2Wheel_Circle[1] = bindGameObject("panel_circle_2/turn_circle_obj");
        _Fh2Wheel_Circle[2] = bindGameObject("panel_circle_3/turn_circle_obj");
        _Fh2Wheel_Circle[3] = bindGameObject("panel_circle_4/turn_circle_obj");
        _Fh2Wheel[0].SetActive(false);
        _Fh2Wheel[1].SetActive(false);
        _Fh2Wheel[2].SetActive(false);
        _Fh2Wheel[3].SetActive(false);

        // Subscribes to the static FH2Event; V_Destroy removes the same handler.
        FH2Event.AddEventListener += OnEvent;
        EscapeManager.Instance.Register(this);
    }

    /// <summary>
    /// Central FH2Event handler. Each case casts the EventArgs to the type its event carries, and
    /// an explicit cast to a different runtime type throws InvalidCastException here.
    /// </summary>
    private void OnEvent(int evtName, EventArgs dataBase)
    {
        switch (evtName)
        {
            case FH2Event.INIT_COMPLETE:
                _playerPanel.Init();
                break;

            case FH2Event.NOTIFY_FISH_SHOOT:
                FH2EventStruct.ShootData shootData = (FH2EventStruct.ShootData)dataBase;
                // Shots from other players update the bet shown on their seat. The local player's
                // own shot only closes the start arrow.
                if(shootData.GetSeatID() != FH2Data.GetSeatID())
                    _playerPanel.SetBet(shootData.GetSeatID(), shootData.GetBet());
                else
                    _playerPanel.CloseStartArrow();
                break;

            case FH2Event.NOTIFY_USE_CARD_ITEM:
                
                FH2EventStruct.CardNotifyData cardNotifyData = (FH2EventStruct.CardNotifyData)dataBase;
                switch (cardNotifyData.GetCardType())
                {
                    // LockTarget
                    case FH2Def.CHESTNUT_TROLL:
                        // Card use is reported for every seat, but the button duration, auto
                        // button and sound apply only to the local seat.
                        if (cardNotifyData.GetSeatID() == FH2Data.GetSeatID())
                        {
                            _btnSkillLock.StartDuration();
                            _playerPanel.EnableBtnAuto(true);
                            FH2Tool.PlaySound(true, 20);
                        }
                        break;

                    // DoubleNormal
                    case FH2Def.IMP_GROVS:
                        if (cardNotifyData.GetSeatID() == FH2Data.GetSeatID())
                        {
                            _btnSkillSpeed.StartDuration();
                            FH2Tool.PlaySound(true, 22);
                            _playerPanel.EnableBtnAuto(true);
                        }
                        break;

                    // Freeze
                    case FH2Def.ICE_SAURO:
                        if (cardNotifyData.GetSeatID() == FH2Data.GetSeatID())
                        {
                            FH2Tool.PlaySound(true, 21);
                        }
                        break;

                    // PoisonousMushroom
                    case FH2Def.THUNDER_RAPTOR:
                    // DiscountAll
                    case FH2Def.GOLD_TYRAN:
                    // AddGold
                    case FH2Def.LUCKY_BAG:
                        // These three cards share one branch: 2.7 seconds after the local player
                        // uses one, DelayToOpenWeaponCancel enables the weapon cancel button.
                        if (cardNotifyData.GetSeatID() == FH2Data.GetSeatID())
                        {
                            CoroutineV2.Action(DelayToOpenWeaponCancel, 2.7f).Start(FH2Data.mainCanvas);
                        }
                        break;
                }
                break;

            case FH2Event.NOTIFY_WEAPON_START:
                FH2EventStruct.FH2EventData fh2WeaponData = (FH2EventStruct.FH2EventData)dataBase;
                // While the weapon is active the fort UI and the cancel button are hidden, and any
                // result panel still shown for that seat is destroyed.
                _playerPanel.HideWeaponFortUI(fh2WeaponData.argInt1);
                _playerPanel.SetWeaponCancelEnable(false);
                if (_playerWeaponResult[fh2WeaponData.argInt1] != null)
                {
                    _playerWeaponResult[fh2WeaponData.argInt1].SetActive(false);
                    UnityEngine.Object.Destroy(_playerWeaponResult[fh2WeaponData.argInt1]);
                }
                break;

            case FH2Event.NOTIFY_ITEM_LINE:
                FH2EventStruct.FH2EventData itemData = (FH2EventStruct.FH2EventData)dataBase;
                OnShowItemLine(itemData.argVector1, itemData.argVector2);
                break;

            case FH2Event.NOTIFY_KILL_WIN:
                // 玩家取得的金幣 UI
                FH2EventStruct.FishDeadData deadFishData = (FH2EventStruct.FishDeadData)dataBase;
                FH2EventStruct.KillFishData killFishData = deadFishData.GetKillFishData();
                // The fish position is converted from 3D to 2D before CoinShow clamps it to the
                // screen. The fish coin type and boss id choose the effect variant.
                CoinShow(FH2Tool.Convert3DTo2D(deadFishData.GetDeadFishPos()), killFishData.GetMoney(), killFishData.GetSeatID(), deadFishData.GetFishCoinType(), deadFishData.GetFishBossID());
                break;

            case FH2Event.NOTIFY_KILL_PEARL:
                // 玩家取得的珍珠 UI
                FH2EventStruct.FishDeadData deadPearlData = (FH2EventStruct.FishDeadData)dataBase;
                FH2EventStruct.KillFishData killPearlData = deadPearlData.GetKillFishData();
                // Pearl rewards follow the same position conversion; PearlShow itself drops every
                // seat except the local one.
                PearlShow(FH2Tool.Convert3DTo2D(deadPearlData.GetDeadFishPos()), killPearlData.GetPearl(), killPearlData.GetSeatID());
                break;

            case FH2Event.NOTIFY_SHOW_FORT_STORE:
                _fortStore.Show();
                break;

            case FH2Event.NOTIIFY_UPDATE_FORT_STORE:
                _fortStore.UpdateStore();
                break;

            case FH2Event.NOTIFY_LOCK_FISH:
                FH2EventStruct.FH2EventData lockData = (FH2EventStruct.FH2EventData)dataBase;
                // argBool1 restarts the scale tween from its first frame so the icon pulses for
                // each new lock. argGameObj1, when present, gives the target whose world position
                // becomes the icon's local position.
                if (lockData.argBool1)
                {
                    _lockIconTween.ResetToBeginning();
                    _lockIconTween.enabled = true;
                    _lockIconTween.PlayForward();
                }
                if (lockData.argGameObj1 != null)
                {
                    _lockTargetIcon.transform.localPosition = lockData.argGameObj1.transform.position;
                }
                break;

            case FH2Event.NOITFY_KILL_LOCK_MONSTER:
                // Moving the icon to x = 1500 puts it outside the visible area without
                // deactivating it, so the tween component stays ready for the next lock.
                _lockTargetIcon.transform.localPosition = new Vector3(1500f, 0, 0);
                break;

            case FH2Event.NOTIFY_AROUND_SEAT:
                FH2EventStruct.NotifySeatData AroundData = (FH2EventStruct.NotifySeatData)dataBase;
                // Looks up the arriving player's display data by seat, then fills that seat's bet,
                // info card and pearl count.
                cs_player_full_show_info playerAroundInfo = FH2Data.GetPlayerDataFromSeatID(AroundData.GetSeatID()).full_show_info;

                _playerPanel.SetOtherPlayerBet(AroundData.GetSeatID());
                _playerPanel.ShowInfoCard(AroundData.GetSeatID());
                _playerPanel.UpdateInfoCard(AroundData.GetSeatID(), playerAroundInfo.nickname, playerAroundInfo.main_level, playerAroundInfo.money);
                _playerPanel.UpdatePearl(AroundData.GetSeatID(), AroundData.GetPearl(), false);
                break;

            case FH2Event.NOTIFY_LEAVE_SEAT:
                FH2EventStruct.NotifySeatData LeaveData = (FH2EventStruct.NotifySeatData)dataBase;
                // A leaving seat loses its info card, its weapon and boss result panels and its
                // combo counter.
                _playerPanel.HideInfoCard(LeaveData.GetSeatID());
                DestoryWeaponPanel(LeaveData.GetSeatID());
                KeepKillHide(LeaveData.GetSeatID());
                break;

            case FH2Event.TO_HIDE_LOCK_DYNAMIC_OBJ:
                _lockTargetIcon.transform.position = new Vector3(1500f, 0, 0);
                break;

            case FH2Event.NOTIFY_WEAPON_CHOOSE:
                FH2EventStruct.WeaponData weaponData = (FH2EventStruct.WeaponData)dataBase;
                // Shows the chosen weapon's preview panel and bet, then stores the weapon id on
                // the player panel for that seat.
                ShowWeaponResult(weaponData);
                _playerPanel.ShowWeaponBetUI(weaponData.GetSeatID(), weaponData.GetBet());
                _playerPanel.SaveWaeponState(weaponData.GetSeatID(), weaponData.GetWeaponID());
                break;

            case FH2Event.NOTIFY_WEAPON_KILL_ALL:
                FH2EventStruct.KillFishsData killFishsData = (FH2EventStruct.KillFishsData)dataBase;
                DestoryWeaponPanel(killFishsData);
                // After the total is shown on the weapon panel, win type 1 triggers the big win
                // display and 2 the mega win display; other values show neither.
                _playerPanel.HideWeaponFortUI(killFishsData.GetSeatID());

                // Show Mega Big Win UI
                if (killFishsData.GetWinType() == 1)
                    _playerPanel.ShowBigWin(killFishsData.GetSeatID());
                else if (killFishsData.GetWinType() == 2)
                    _playerPanel.ShowMegaWin(killFishsData.GetSeatID());
                break;

            case FH2Event.NOTIFY_CARD_COUNT:
                FH2EventStruct.PlayerCardList cardList = (FH2EventStruct.PlayerCardList)dataBase;
                UpdateCardCount(cardList);
                break;

            case FH2Event.NOTIFY_TREASURE_CHEST:
                FH2EventStruct.FishDeadData cheastData = (FH2EventStruct.FishDeadData)dataBase;
                // CheckTreasureMsg decides whether this chest is shown now or ignored.
                CheckTreasureMsg(cheastData);
                break;

            case FH2Event.NOTIFY_SHOW_BOSS_PREVIEW:
                FH2EventStruct.FH2EventData bossData = (FH2EventStruct.FH2EventData)dataBase;
                // argInt1 is the boss number counting from 1, which PlayBossPreview turns into a
                // banner index.
                PlayBossPreview(bossData.argInt1);
                FH2Tool.PlaySound(true, 24);
                break;

            case FH2Event.NOTIFY_WHEEL:
                FH2EventStruct.FishDeadData wheelData = (FH2EventStruct.FishDeadData)dataBase;
                CheckFH2Wheel(wheelData);
                break;

            case FH2Event.UPDATA_GEMSTORE_TIME:
                _fortStore.UpdateData();
                break;

            case FH2Event.OPEN_USE_CARD_BTN:
                // OPEN_USE_CARD_BTN passes true to LockUseBtn and CLOSE_USE_CARG_BTN passes false.
                _cardbag.LockUseBtn(true);
                break;

            case FH2Event.CLOSE_USE_CARG_BTN:
                _cardbag.LockUseBtn(false);
                break;

            case FH2Event.NOTIFY_ASK_GACHA_DATA:
                _Gacha.UpdataPlayerGachaData((FH2EventStruct.GachaList)dataBase);
                break;

            case FH2Event.NOTIFY_PLAY_GACHA_RESULT:
                // A freshly fetched gacha data set plays the full show; otherwise the reward is
                // replayed.
                if (_Gacha.IsNewGachaData())
                    _Gacha.StartGachaShow((FH2EventStruct.GachaReward)dataBase);
                else
                    _Gacha.RePlayGachaReward((FH2EventStruct.GachaReward)dataBase);

                break;

            case FH2Event.OPEN_AUTO_WEAPON_BTN:
                _playerPanel.EnableBtnAuto(false);
                break;

            case FH2Event.GACHA_MASK_CLOSE:
                _Gacha.MaskActive(false);
                _Gacha.SetNewGachaflag(false);
                break;

            case FH2Event.OPEN_WEAPON_SHOOT:
                _playerPanel.SetWeaponShootEnable(true);
                // With auto mode on, opening weapon shooting also starts the player panel's weapon
                // timer with 10.
                if (_playerPanel.GetAutoState())
                {
                    _playerPanel.SetWeaponTimerStart(10);
                }
                break;

            case FH2Event.SC_ASK_CHECK_MONEY:
                _playerPanel.UpdateAllPearl();
                // Refreshes pearl counts on every seat and gives the gacha window the local seat's
                // entry of FH2Data.pearlList.
                _Gacha.UpdatePearlCount(FH2Data.pearlList[FH2Data.GetSeatID()]);
                break;

            case FH2Event.SHOW_BIG_WIN:
                FH2EventStruct.KillFishData bigWinData = (FH2EventStruct.KillFishData)dataBase;
                _playerPanel.ShowBigWin(bigWinData.GetSeatID());
                break;

            case FH2Event.SHOW_MEGA_WIN:
                FH2EventStruct.KillFishData megaWinData = (FH2EventStruct.KillFishData)dataBase;
                _playerPanel.ShowMegaWin(megaWinData.GetSeatID());
                break;

            case FH2Event.NOTIFY_GACHA_NEW:
                FH2EventStruct.NotifyRedDotData gachaNewFlag = (FH2EventStruct.NotifyRedDotData)dataBase;
                GachaNotify(gachaNewFlag.GetRedDotSwitch());
                break;

            case FH2Event.NOTIFY_CARD_NEW:
                FH2EventStruct.NotifyRedDotData cardNewFlag = (FH2EventStruct.NotifyRedDotData)dataBase;
                CardBagNotify(cardNewFlag.GetRedDotSwitch());
                break;

            case FH2Event.NOTIFY_KEEP_KILL_WIN:
                KeepKillShow((FH2EventStruct.KeepKillFishData)dataBase);
                break;

            case FH2Event.HIDE_KEEP_KILL:
                FH2EventStruct.FH2EventData hideKeepKillData = (FH2EventStruct.FH2EventData)dataBase;
                // argInt1 is the server seat whose combo counter is removed.
                KeepKillHide(hideKeepKillData.argInt1);
                break;
        }
    }

    /// <summary>
    /// Every NGUI event first goes to the card bag, gacha, player panel and fort store, then clicks
    /// and presses on this panel's own buttons are handled. Any click or press returns true even
    /// when no button here matched, and other event types return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        _cardbag.SlotSelected(e);
        _Gacha.OnNguiWndEvent(e);
        _playerPanel.OnNguiWndEvent(e);
        _fortStore.OnNguiWndEvent(e);

        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btncard))
            {
                // Opening the card bag clears its red dot by passing 0 to CardBagNotify.
                CardBagNotify(0);
                ShowCardBag();
            }
            else if (e.fromGameObj.Equals(_btnGacha))
            {
                // Clears the gacha red dot and requests the gacha list; the window is filled when
                // NOTIFY_ASK_GACHA_DATA arrives.
                GachaNotify(0);
                NetSenderFH2.getInstance.sendAskGachaList();
                FH2Tool.PlaySound(true, 17);
            }
            else if (e.fromGameObj.Equals(_btnSkillSpeed.GetMain()))
            {
                // Speed and lock cards are sent only while the fort can fire and the money check
                // passes. The freeze card below is sent without either check.
                if (FH2Data.fortFireState && FH2Tool.CheckMoneyAndToPayment())
                    NetSenderFH2.getInstance.sendUseCard(2);
            }
            else if (e.fromGameObj.Equals(_btnSkillLock.GetMain()))
            {
                if (FH2Data.fortFireState && FH2Tool.CheckMoneyAndToPayment())
                    NetSenderFH2.getInstance.sendUseCard(1);
            }
            else if (e.fromGameObj.Equals(_btnSkillFreeze.GetMain()))
            {
                NetSenderFH2.getInstance.sendUseCard(3);
            }
            else if (e.fromGameObj.Equals(_btnSkillControl))
            {
                _btnSkillControlEffect.TakeEffect();
            }
            else if (e.fromGameObj.Equals(_btnExit))
            {
                cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.FishHunter2Back, 0);
                // Logs the back button, then CheckLeaveGame either leaves at once or asks for
                // confirmation.
                CheckLeaveGame();
            }
            else if (e.fromGameObj.Equals(_TreasureBtnConfirm))
            {
                CloseTreasureMsg();
            }
            else if (e.fromGameObj.Equals(_btnSideBar))
            {
                // The side bar and rule windows are opened through FH2Event with a null payload.
                FH2Event.DispatchEvent(FH2Event.SIDEBAR_SHOW, null);
            }
            else if (e.fromGameObj.Equals(_btnInfo))
            {
                FH2Event.DispatchEvent(FH2Event.RULE_SHOW, null);
            }
            else if (e.fromGameObj.Equals(_btnBuy))
            {
                cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.FishHunter2BuyCoins, 0);
                cs_main.getInstance.GetDailyPurchaseMgr.StartSystem();
            }

            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            if (e.fromGameObj.Equals(_screenTouch))
            {
                // A press on the open screen fires. With no weapon in use the money check runs
                // first, and a failing check consumes the press without shooting. With a weapon in
                // use the shot is dispatched directly.
                if (FH2Data.bUseWeapon == false)
                {
                    if (!FH2Tool.CheckMoneyAndToPayment())
                        return true;
                }
                FH2Event.DispatchEvent(FH2Event.PLAYER_SHOOT, null);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Observer notifications reach the player panel only once FH2Data.bGameReady is set. News
    /// broadcasts whose play area id is 43 are queued, and the display chain starts only when no
    /// broadcast coroutine is running.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (FH2Data.bGameReady)
            _playerPanel.OnNguiBridge(suject, notify_kind, args);

        if (suject.getSubjectKind() == SubjectKind.NEWS)
        {
            if (notify_kind == NewsObs.BROAD_CAST)
            {
                cs_news_content content = (cs_news_content)args[0];
                if (content.news_play_area_id == 43)
                {
                    _broadcastSystem.AddBroadcast(content.news_param_str);
                    if (_coroBroadcast == null)
                    {
                        CheckNextBroadcast();
                    }
                }
            }
        }
    }

    #region Broadcasts

    // 戰報
    void CheckNextBroadcast()
    {
        // Shows one queued broadcast and reschedules itself every 5 seconds while
        // GetBroadcastLength reports entries. Clearing _coroBroadcast when the queue is empty lets
        // the next incoming broadcast restart the chain in V_OnNguiBridge.
        if (_broadcastSystem.GetBroadcastLength() != 0)
        {
            _msgLab.text = _broadcastSystem.GetNextBroadcast();
            _msgLayer.SetActive(true);
            _coroBroadcast = CoroutineV2.Action(this.CheckNextBroadcast, 5f).Start(FH2Data.mainCanvas);
        }
        else
        {
            _coroBroadcast = null;
            _msgLayer.SetActive(false);
        }
    }

    #endregion

    //技能卡的CD及次數
    private void UpdateCardCount(FH2EventStruct.PlayerCardList dataBase)
    {
        // Sends count and remaining cooldown to the skill button matching the card's xml id; ids
        // of other cards change nothing here.
        if (dataBase.GetXmlID() == FH2Def.CHESTNUT_TROLL)
        {
            _btnSkillLock.SetCount(dataBase.GetCount());
            _btnSkillLock.SetCD(dataBase.GetRemainCd());
        }
        else if (dataBase.GetXmlID() == FH2Def.IMP_GROVS)
        {
            _btnSkillSpeed.SetCount(dataBase.GetCount());
            _btnSkillSpeed.SetCD(dataBase.GetRemainCd());
        }
        else if (dataBase.GetXmlID() == FH2Def.ICE_SAURO)
        {
            _btnSkillFreeze.SetCount(dataBase.GetCount());
            _btnSkillFreeze.SetCD(dataBase.GetRemainCd());
        }
    }

    #region Boss Preview

    /// <summary>
    /// Replaces any running preview with a clone of banner bossNumber - 1, so boss 1 uses the child
    /// named 0.
    /// </summary>
    void PlayBossPreview(int bossNumber)
    {
        if (_bossPreview != null)
        {
            UnityEngine.Object.Destroy(_bossPreview);
            _bossPreview = null;
        }

        FH2Tool.PlaySound(true, 1);

        _bossPreview = UnityEngine.Object.Instantiate(_bossPreviewArr[bossNumber-1], _bannerLayer.transform);
        _bossPreview.transform.localPosition = new Vector3(-1292f, 0f, 0f);

        _bossPreview.SetActive(true);
        _bossPreviewBg.SetActive(true);

        // The banner slides in to x = 50 in 1 second with an elastic ease, holds 1 second by
        // tweening to the same position, slides out in 1 second and then hides the background. The
        // 3 second destroy below matches this 3 second sequence.
        var sequence = new Sequence(new SequenceParms());
        sequence.Append(HOTween.To(_bossPreview.transform, 1, new TweenParms().Prop("localPosition", new Vector3(50f, 0, 0)).Ease(EaseType.EaseOutElastic)));
        sequence.Append(HOTween.To(_bossPreview.transform, 1, new TweenParms().Prop("localPosition", new Vector3(50f, 0, 0))));
        sequence.Append(HOTween.To(_bossPreview.transform, 1, new TweenParms().Prop("localPosition", new Vector3(-1292f, 0f, 0f))));
        sequence.AppendCallback(CloseBossPreviewBg);
        sequence.Play();

        UnityEngine.Object.Destroy(_bossPreview, 3f);
    }

    void CloseBossPreviewBg()
    {
        _bossPreviewBg.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Unregisters from the escape manager, reports the exit to the server, records the last game
    /// index and stands the player up. It then stops the coroutines registered on
    /// FH2Data.mainCanvas, which include the broadcast, treasure, wheel and boss panel timers
    /// started in this class.
    /// </summary>
    public void LeaveGame()
    {
        EscapeManager.Instance.Unregister(this);
        cs_net_sender.getInstance.sendClientAction(9, 3, 0);
        cs_player_self_data.getInstance.LastGameIndex = 120001;
        cs_main.getInstance.getFH2Services.SelfStandUp();
        CoroutineV2.StopCoroutinesBy(FH2Data.mainCanvas, true);
    }

    public void CheckLeaveGame()
    {
        // Leaving asks for confirmation while bullets are still out or a weapon is active. Only a
        // CONFIRM response leaves; any other answer keeps the player in the game.
        if ( FH2Data.bulletCount > 0 || FH2Data.bUseWeapon )
        {
            ArrayList msg = new ArrayList();
            msg.Add(1);
            msg.Add(553);
            msg.Add(false);

            cs_main.getInstance.getCsMM.addMessage(0, msg, MsgUniqueType.NORMAL, (response) =>
            {
                if (response == MsgUserResponse.CONFIRM)
                {
                    LeaveGame();
                }
            });
            
            return;
        }
        LeaveGame();
    }

    public override void EscapeHandle()
    {
        // The back key closes the gacha first, then the card bag, and only when neither is visible
        // does it start the leave flow.
        if (_Gacha.IsVisable())
        {
            _Gacha.EscapeHandle();
        }
        else if (_cardbag.IsVisable())
        {
            _cardbag.EscapeHandle();
        }
        else
        {
            CheckLeaveGame();
        }
    }

    protected override void V_Destroy()
    {
        // Removes the static FH2Event subscription; without it the event would keep a reference to
        // this panel and keep calling OnEvent after destroy.
        base.V_Destroy();

        _cardbag.Destroy();
        FH2Event.AddEventListener -= OnEvent;
    }

    #region CardBag

    void ShowCardBag()
    {
        _cardbag.SetVisable(true);
    }

    //顯示小紅點
    public void CardBagNotify(uint Active)
    {
        // Any nonzero value shows the card button's red dot and zero hides it; the child is looked
        // up by path on every call.
        if (Active > 0)
            this.bindGameObject("RightTool/btnCard/RedDot").SetActive(true);
        else
            this.bindGameObject("RightTool/btnCard/RedDot").SetActive(false);
    }


    #endregion

    #region Gacha

    public void GachaNotify(uint bActive)
    {
        // Same rule as CardBagNotify, applied to the gacha button's red dot.
        if (bActive > 0)
            this.bindGameObject("RightTool/btnRoll/RedDot").SetActive(true);
        else
            this.bindGameObject("RightTool/btnRoll/RedDot").SetActive(false);
    }


    #endregion

    #region WeaponResult

    /// <summary>
    /// Replaces the seat's weapon preview panel. An old panel is destroyed and the shared scale
    /// tween killed. A preview for weapon id minus one is then added to the banner layer at the
    /// cannon position of the seat's screen slot, where it grows from zero to full size over 2
    /// seconds with an elastic ease.
    /// </summary>
    private void ShowWeaponResult(FH2EventStruct.WeaponData data)
    {
        if (_playerWeaponResult[data.GetSeatID()] != null)
        {
            UnityEngine.Object.Destroy((UnityEngine.Object)_playerWeaponResult[data.GetSeatID()]);
            _playerWeaponResult[data.GetSeatID()] = null;

            if (_weaponUITween != null)
            {
                _weaponUITween.Kill();
                _weaponUITween = null;
            }
            if (_weaponResultDelay != null)
            {
                CoroutineV2.StopCoroutinesBy(_playerWeaponResult[data.GetSeatID()], true);
            }
        }

        GameObject prefab = _playerPanel.GetMapCannonPerview(data.GetWeaponID()-1);
        GameObject obj = NGUITools.AddChild(_bannerLayer, prefab, 30);

        _playerWeaponResult[data.GetSeatID()] = obj;
        obj.transform.localScale = Vector3.zero;
        obj.SetActive(true);

        // Example: with local seat 2, server seat 0 maps to slot 2, so its panel sits at (-540,
        // 266).
        int i = ConverRealSeat(data.GetSeatID());
        obj.transform.localPosition = _mapcannonPositon[i];
        
        _weaponUITween = HOTween.To(obj.transform, 2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutElastic));
    }

    /// <summary>
    /// Used when a seat is left: destroys that seat's weapon and boss result panels at once and
    /// clears both slots.
    /// </summary>
    private void DestoryWeaponPanel(int seatID)
    {
        if (_playerWeaponResult[seatID] != null)
        {
            UnityEngine.Object.Destroy(_playerWeaponResult[seatID]);
            _playerWeaponResult[seatID] = null;
        }
        if (_bossResult[seatID] != null)
        {
            UnityEngine.Object.Destroy(_bossResult[seatID]);
            _bossResult[seatID] = null;
        }
    }

    /// <summary>
    /// Ends a weapon round by showing the final total on the seat's panel. The bg is shown, the
    /// label is halved in scale and scrolls to the total, and a coroutine removes the panel 4.5
    /// seconds later. When the seat has no panel, only an error is logged.
    /// </summary>
    private void DestoryWeaponPanel(FH2EventStruct.KillFishsData  data)
    {
        if (_playerWeaponResult[data.GetSeatID()] != null)
        {
            GameObject obj = _playerWeaponResult[data.GetSeatID()];

            GMethod.bindGameObject(_playerWeaponResult[data.GetSeatID()], "bg").SetActive(true);
            // The local seat uses the child named label; every other seat uses label_other.
            string tag = "";
            if ( data.GetSeatID() == FH2Data.GetSeatID() )
                tag = "label";
            else
                tag = "label_other";

            GMethod.bindGameObject(obj, tag).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            cs_scroll_value num_scroll = GMethod.bindGameObject(obj, tag).GetComponent<cs_scroll_value>();
            num_scroll.gameObject.SetActive(true);
            num_scroll.PlayScrollValue(data.GetTotalWin(), 4, 1);

            if (data.GetSeatID() == FH2Data.GetSeatID())
                FH2Tool.PlaySound(true, 23);

            // The timer coroutine is started through CoroutineV2 with the panel object as its
            // owner.
            _weaponResultDelay = CoroutineV2.Single(DestoryWeaponPanelEnd(data.GetSeatID())).Start(_playerWeaponResult[data.GetSeatID()]);
        }
        else
        {
            Debug.LogError("MapCannon UI is null");
        }
    }

    /// <summary>
    /// Timeline after the total appears: at 3 seconds the win sound started in DestoryWeaponPanel
    /// stops. At 4.5 seconds the local seat reports the weapon finished to the server, every seat
    /// dispatches HIDE_WEAPON_FORT, and the panel is destroyed and its slot cleared.
    /// </summary>
    IEnumerator DestoryWeaponPanelEnd(int seatID)
    {
        yield return new WaitForSeconds(3F);

        FH2Tool.PlaySound(false, 23);

        yield return new WaitForSeconds(1.5F);

        if (seatID == FH2Data.GetSeatID())
        {
            NetSenderFH2.getInstance.sendWeaponFinish();
        }

        FH2Event.DispatchEvent(FH2Event.HIDE_WEAPON_FORT, FH2Tool.CreatFishMasterData(seatID));
        UnityEngine.Object.Destroy(_playerWeaponResult[seatID]);
        _playerWeaponResult[seatID] = null;
    }

    #endregion

    #region ItmeLine
    /// <summary>
    /// Spawns the item line at v1 and moves it to v2 in 0.5 seconds; it is destroyed after 0.5
    /// seconds, as the move ends.
    /// </summary>
    private void OnShowItemLine(Vector3 v1, Vector3 v2)
    {
        GameObject item = NGUITools.AddChild(_coinLayer, _itemUseLine, 30);

        item.SetActive(true);
        item.transform.localPosition = v1;

        HOTween.To(item.transform, 0.5f, new TweenParms().Prop("localPosition", v2));

        UnityEngine.Object.Destroy(item, .5f);
    }
    #endregion

    #region KeepKillWin
    /// <summary>
    /// Creates the seat's combo counter on the first streak event and reuses it afterwards, so only
    /// the first event adds the object and plays the sound. Each call scrolls the Money label to
    /// the new total.
    /// </summary>
    public void KeepKillShow(FH2EventStruct.KeepKillFishData data)
    {
        GameObject comboObj = null;

        int seat = ConverRealSeat(data.GetSeatID());

        if (_comboCollect[seat] == null)
        {
            comboObj = NGUITools.AddChild(_coinLayer, data.GetSeatID() == FH2Data.GetSeatID() ? _comboOwn : _comboOther, 30);
            _comboCollect[seat] = comboObj;
            // Slots 0 and 1 sit 80 units above their fort position and slots 2 and 3 sit 80 units
            // below it; for example, slot 3 takes FORT_POSITION[3] with y lowered by 80.
            Vector3 point = FH2Def.FORT_POSITION[seat];

            if (seat <= 1)
            {
                point.y += 80f;
            }

            if (seat > 1)
            {
                point.y -= 80f;
            }

            comboObj.transform.localPosition = point;

            if (data.GetSeatID() == FH2Data.GetSeatID())
                FH2Tool.PlaySound(true, 31);
        }
        else
        {
            comboObj = _comboCollect[seat];
        }

        var money = GMethod.bindGameObject(comboObj, "Money");

        var num_scroll = money.GetComponent<cs_scroll_value>();
        num_scroll.PlayScrollValue((double)data.GetMoney(), 2, 1.2f);
    }

    /// <summary>
    /// Converts the server seat to the same screen slot KeepKillShow uses and destroys that slot's
    /// counter, if there is one.
    /// </summary>
    private void KeepKillHide(int seatID)
    {
        int seat = ConverRealSeat(seatID);

        if (_comboCollect[seat] != null)
        {
            UnityEngine.Object.Destroy(_comboCollect[seat]);
            _comboCollect[seat] = null;
        }
    }
    #endregion

    #region CoinShow

    /// <summary>
    /// Builds the win effect for a kill. Coin type 99 uses the boss effect centred on screen and,
    /// when bossID is above zero, also a boss result panel at the seat's cannon slot. Other coin
    /// types spawn coin particles at the kill position. In both cases the coins fly to the seat's
    /// player info after 1 second, and DestoryBossResultPanel runs when they land.
    /// </summary>
    public void CoinShow(Vector3 position, long Money, int seatID, int coinType, int bossID)
    {
        FH2Tool.PlaySound(true, 9);

        // Lifts the point 45 units, then clamps x to -651..530 and y to -380..375. A kill at (700,
        // 360) becomes (530, 375).
        position.y += 45f; // 偏移

        var x = GetMaxAndMin(-651, 530, (int)position.x);
        var y = GetMaxAndMin(-380, 375, (int)position.y);

        Vector3 finalPosition = new Vector3(x, y, 0f);

        GameObject item = null;
        GameObject coin = null;
        GameObject money = null;
        UILabel moneyLabel = null;

        TweenAlpha tweenAlpha = null;
        TweenScale tweenScale = null;

        if (coinType == 99)
        {
            item = NGUITools.AddChild(_coinLayer, seatID == FH2Data.GetSeatID() ? _coinBossOwn : _coinBossOther, 30);

            item.transform.localPosition = Vector3.zero;

            coin = GMethod.bindGameObject(item, "Coin");
            money = GMethod.bindGameObject(item, "Money");
            moneyLabel = money.GetComponent<UILabel>();
            tweenAlpha = money.GetComponent<TweenAlpha>();
            tweenScale = money.GetComponent<TweenScale>();

            // Boss wins show their amount at the layer origin instead of at the kill position.
            finalPosition = Vector3.zero;

            // Any older boss panel for this seat and both shared tweens are removed first, so a
            // second boss kill restarts the panel instead of stacking another one.
            if (bossID > 0)
            {
                if (_bossResult[seatID] != null)
                {
                    UnityEngine.Object.Destroy(_bossResult[seatID]);
                    _bossResult[seatID] = null;
                }

                if (_bossResultUITween != null)
                {
                    _bossResultUITween.Kill();
                    _bossResultUITween = null;
                }

                if (_bossResultUITweenCoin != null)
                {
                    _bossResultUITweenCoin.Kill();
                    _bossResultUITweenCoin = null;
                }

                // Boss ids count from 1, so boss 1 uses result prefab 0 from the player panel.
                GameObject prefab = _playerPanel.GetBossResult(bossID - 1);
                GameObject obj = NGUITools.AddChild(_bannerLayer, prefab, 30);

                _bossResult[seatID] = obj;
                obj.transform.localScale = Vector3.zero;
                obj.SetActive(true);

                int i = ConverRealSeat(seatID);
                obj.transform.localPosition = _mapcannonPositon[i];

                _bossResultUITween = HOTween.To(obj.transform, 2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutElastic));

                FH2Tool.PlaySound(true, 33);
            }
        }
        else
        {
            item = NGUITools.AddChild(_coinLayer, seatID == FH2Data.GetSeatID() ? _coinOwnPrefab : _coinOtherPrefab, 30);

            item.transform.localPosition = Vector3.zero;

            coin = GMethod.bindGameObject(item, "Coin");
            // coinType also sets the coin particle count, and types 8 and above keep the money
            // label fading for 2 seconds.
            coin.GetComponent<FH2CoinParticle>().SetGoinNum(coinType);
            coin.transform.localPosition = finalPosition;

            money = GMethod.bindGameObject(item, "Money");
            moneyLabel = money.GetComponent<UILabel>();
            tweenAlpha = money.GetComponent<TweenAlpha>();
            tweenScale = money.GetComponent<TweenScale>();
            if (coinType >= 8)
                tweenAlpha.duration = 2;
        }

        // Coins fly to a point 45 units below the player info position of the seat's screen slot.
        Vector3 targetPosition = FH2Def.PLAYER_INFO_POSITION[ConverRealSeat(seatID)];
        targetPosition.y -= 45f;

        TweenParms animP0 = new TweenParms();
        animP0.Delay(1f);
        animP0.Prop("localPosition", targetPosition);
        // coinType, seatID and Money are passed in this order and read back by index in
        // DestoryBossResultPanel, so both places must keep the same order and types.
        animP0.OnComplete(DestoryBossResultPanel, coinType, seatID, Money);

        _bossResultUITweenCoin = HOTween.To(coin.transform, 0.75f, animP0);

        money.SetActive(true);
        money.transform.localPosition = finalPosition;

        moneyLabel.text = GMethod.conversionCashPoint(Money, 3, ",");
        moneyLabel.fontSize = 6;

        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();

        tweenScale.duration = 0.4f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        // The effect is destroyed after 3 seconds; the coin flight has already ended at 1.75
        // seconds, after its 1 second delay and 0.75 second move.
        UnityEngine.Object.Destroy(item, 3f);
    }

    /// <summary>
    /// Runs when a coin flight lands. It shows a +amount popup at the seat's reward position that
    /// drifts 60 units down for slots 2 and 3 or up for slots 0 and 1, and is destroyed after 2
    /// seconds. For boss coins it also shows the final amount on the seat's boss result panel and
    /// starts the coroutine that removes that panel.
    /// </summary>
    private void DestoryBossResultPanel(TweenEvent data)
    {
        // The parms array is cast back in the order CoinShow passed it: int coin type, int seat,
        // long money.
        int coinType = (int)((object[])data.parms)[0];
        int seatID = (int)((object[])data.parms)[1];
        long Money = (long)((object[])data.parms)[2];

        GameObject item = NGUITools.AddChild(_coinLayer, seatID == FH2Data.GetSeatID() ? _rewardOwn : _rewardOther, 30);

        int realSeat = ConverRealSeat(seatID);
        item.transform.localPosition = FH2Def.MONEY_REWARD_POSITION[realSeat];

        var money = GMethod.bindGameObject(item, "Money");
        var moneyLabel = money.GetComponent<UILabel>();
        var tweenAlpha = money.GetComponent<TweenAlpha>();
        var tweenScale = money.GetComponent<TweenScale>();
        // The money child moves to a local offset of (0, -60) or (0, 60) over 1 second while
        // fading and scaling.
        var moveTo = TweenPosition.Begin(money, 1, new Vector3(0, (realSeat >= 2) ? -60 : +60, 0));

        moneyLabel.text = "+" + GMethod.conversionCashPoint(Money, 3, ",");

        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();

        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        moveTo.PlayForward();

        UnityEngine.Object.Destroy(item, 2f);

        if (seatID == FH2Data.GetSeatID())
            FH2Tool.PlaySound(true, 30);

        // Only boss coins touch the boss result panel; nothing happens here if CoinShow created no
        // panel because bossID was 0.
        if (coinType == 99)
        {
            if (_bossResult[seatID] != null)
            {
                if (_bossResultDelay != null)
                {
                    CoroutineV2.StopCoroutinesBy(_bossResult[seatID], true);
                }

                GameObject obj = _bossResult[seatID];

                GMethod.bindGameObject(_bossResult[seatID], "bg").SetActive(true);
                // The local seat uses label; other seats use label_other, as in the weapon panel.
                string tag = seatID == FH2Data.GetSeatID() ? "label" : "label_other";

                GMethod.bindGameObject(obj, tag).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                var num_scroll = GMethod.bindGameObject(obj, tag).GetComponent<cs_scroll_value>();
                num_scroll.gameObject.SetActive(true);
                num_scroll.PlayScrollValue(Money, 4, 1);

                if (seatID == FH2Data.GetSeatID())
                    FH2Tool.PlaySound(true, 23);

                // This timer runs on FH2Data.mainCanvas, so the coroutine stop in LeaveGame covers
                // it.
                _bossResultDelay = CoroutineV2.Single(DestoryBossPanelEnd(seatID)).Start(FH2Data.mainCanvas);
            }
        }
    }

    /// <summary>
    /// Stops the win sound at 3 seconds, then at 4.5 seconds destroys the seat's boss panel and
    /// clears its slot.
    /// </summary>
    IEnumerator DestoryBossPanelEnd(int seatID)
    {
        yield return new WaitForSeconds(3F);

        FH2Tool.PlaySound(false, 23);

        yield return new WaitForSeconds(1.5F);

        UnityEngine.Object.Destroy(_bossResult[seatID]);
        _bossResult[seatID] = null;
        if (_bossResultDelay != null)
        {
            CoroutineV2.StopCoroutinesBy(_bossResult[seatID], true);
        }
    }

    /// <summary>
    /// Clamps math into [min, max]: (-651, 530, 600) gives 530, (-651, 530, -700) gives -651, and
    /// values inside the range pass through unchanged.
    /// </summary>
    private int GetMaxAndMin(int min, int max, int math)
    {
        int rebackValue = 0;
        if (math > max)
        {
            rebackValue = max;
        }
        else if (math < min)
        {
            rebackValue = min;
        }
        else
        {
            rebackValue = math;
        }

        return rebackValue;
    }

    #endregion

    #region Pearl show

    /// <summary>
    /// Only the local seat sees pearl effects. The particles start at the clamped kill position,
    /// without the 45 unit lift used for coins. They wait 1.5 seconds and then fly for 0.75 seconds
    /// to a point 90 units below the seat's player info. The effect is destroyed at 2.25 seconds,
    /// as the flight ends.
    /// </summary>
    public void PearlShow(Vector3 position, long amount, int seatID)
    {
        if (seatID != FH2Data.GetSeatID())
            return;

        FH2Tool.PlaySound(true, 16);

        int x = GetMaxAndMin(-651, 530, (int)position.x);
        int y = GetMaxAndMin(-380, 375, (int)position.y);

        Vector3 finalPosition = new Vector3(x, y, 0f);

        GameObject item = null;
        GameObject pearl = null;

        item = NGUITools.AddChild(_coinLayer, _coinPearl, 30);

        item.transform.localPosition = Vector3.zero;

        pearl = GMethod.bindGameObject(item, "Pearl");
        // amount is narrowed to int for the particle count.
        pearl.GetComponent<FH2CoinParticle>().SetGoinNum((int)amount);
        pearl.transform.localPosition = finalPosition;

        float delay = 1.5f;
        Vector3 targetPosition = FH2Def.PLAYER_INFO_POSITION[ConverRealSeat(seatID)];
        targetPosition.y -= 90f;

        TweenParms animP0 = new TweenParms();
        animP0.Delay(delay);
        animP0.Prop("localPosition", targetPosition);

        HOTween.To(pearl.transform, 0.75f, animP0);

        UnityEngine.Object.Destroy(item, delay + 0.75f);
    }

    #endregion

    #region Wheel
    //Wheel
    public void WHeelMoneyShow(Vector3 position, long Money, int seatID)
    {
        // Shows the wheel payout at position using the clone's Own or Other gold and money nodes,
        // with the result plate 165 units above. It lives 4 seconds, the same delay
        // FH2WheelShowMoney gives EndFH2Wheel.
        GameObject item = NGUITools.AddChild(_coinLayer, _wheelPrefab, 30);

        item.transform.localPosition = position;

        string goldNodeName = seatID == FH2Data.GetSeatID() ? string.Format("Gold_{0}", "Own") : string.Format("Gold_{0}", "Other");
        string goldMoneyNodeName = seatID == FH2Data.GetSeatID() ? string.Format("Money_{0}", "Own") : string.Format("Money_{0}", "Other");

        GameObject effGoldTitle = item.transform.Find("plate_result").gameObject;
        effGoldTitle.transform.localPosition = new Vector3(0, 165, 0);
        effGoldTitle.SetActive(true);
        item.transform.Find(goldNodeName).gameObject.SetActive(true);

        var goldNum = item.transform.Find(goldMoneyNodeName).gameObject;
        goldNum.SetActive(true);

        var num_scroll = goldNum.GetComponent<cs_scroll_value>();
        num_scroll.PlayScrollValue((double)Money, 3);

        UnityEngine.Object.Destroy(item, 4f);
    }
    #endregion

    #region TreasureBox

    /// <summary>
    /// Plays the chest animation at the kill position for 2 seconds; CheckTreasureMsg opens the
    /// reward box after the same 2 seconds.
    /// </summary>
    public void TreasureBoxShow(Vector3 position)
    {
        GameObject unit = UnityEngine.Object.Instantiate(_treasurePrefab, _coinLayer.transform);
        unit.transform.localPosition = position;
        unit.SetActive(true);
        UnityEngine.Animation uni_anis = unit.GetComponent<UnityEngine.Animation>();
        uni_anis.Play();
        UnityEngine.Object.Destroy(unit, 2f);
    }
    /// <summary>
    /// Folds the local seat onto 0 or 1: seat 2 gives 0 and seat 3 gives 1.
    /// </summary>
    private int ConverOnlyFrontSeat()
    {
        return FH2Data.GetSeatID() >= 2 ? FH2Data.GetSeatID() - 2 : FH2Data.GetSeatID();
    }
    /// <summary>
    /// Maps a server seat to a screen slot so the local player always lands in slot 0 or 1. When
    /// the local seat is 2 or 3, every seat swaps rows: 0 becomes 2, 1 becomes 3, 2 becomes 0 and 3
    /// becomes 1. When it is 0 or 1, seats map to themselves.
    /// </summary>
    private int ConverRealSeat(int seatID)
    {
        //如果我是玩家三或玩家四需要更正
        int rebackValue = 0;
        if (FH2Data.GetSeatID() >= 2)
        {
            rebackValue = seatID >= 2 ? seatID - 2 : seatID + 2;
        }
        else
        {
            //玩家一與玩家二為默認
            rebackValue = seatID;
        }

        return rebackValue;
    }

    /// <summary>
    /// Ignores a chest that arrives while another is pending, meaning stored but not yet shown.
    /// Otherwise any open box and its slots are closed, the chest animation plays, and
    /// ShowTreasureMsg fills the box 2 seconds later.
    /// </summary>
    private void CheckTreasureMsg(FH2EventStruct.FishDeadData dataBase)
    {
        if (_TreasureKillFishData != null && !_TreasureMsgBox.activeSelf)
            return;

        CloseTreasureMsg();
        _TreasureKillFishData = dataBase;
        TreasureBoxShow(_TreasureKillFishData.GetDeadFishPos());
        CoroutineV2.Action(ShowTreasureMsg, 2f).Start(FH2Data.mainCanvas);
    }

    /// <summary>
    /// Fills the treasure box from the pending kill: the title comes from xml string 11196, and one
    /// slot clone per item is positioned from a fixed layout table.
    /// </summary>
    private void ShowTreasureMsg()
    {
        GameObject slot = GMethod.bindGameObject(_TreasureMsgBox, "info_slot");
        GameObject label_title = GMethod.bindGameObject(_TreasureMsgBox, "label_title");
        label_title.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11196);

        // Layout table keyed by item count minus one. One to four items form one row spaced 150
        // units apart. Five to eight items use two rows at y = 75 and y = -75, with the top row
        // filled first. For example, six items use key 5: four go on top and two go to (-225, -75)
        // and (-75, -75).
        Dictionary<int, List<Vector2>> _size_positions = new Dictionary<int, List<Vector2>>();
        _size_positions[0] = new List<Vector2>();
        _size_positions[0].Add(new Vector2(0, 0));
        _size_positions[1] = new List<Vector2>();
        _size_positions[1].Add(new Vector2(75, 0));
        _size_positions[1].Add(new Vector2(-75, 0));

        _size_positions[2] = new List<Vector2>();
        _size_positions[2].Add(new Vector2(150, 0));
        _size_positions[2].Add(new Vector2(0, 0));
        _size_positions[2].Add(new Vector2(-150, 0));

        _size_positions[3] = new List<Vector2>();
        _size_positions[3].Add(new Vector2(225, 0));
        _size_positions[3].Add(new Vector2(75, 0));
        _size_positions[3].Add(new Vector2(-75, 0));
        _size_positions[3].Add(new Vector2(-225, 0));

        _size_positions[4] = new List<Vector2>();
        _size_positions[4].Add(new Vector2(225, 75));
        _size_positions[4].Add(new Vector2(75, 75));
        _size_positions[4].Add(new Vector2(-75, 75));
        _size_positions[4].Add(new Vector2(-225, 75));
        _size_positions[4].Add(new Vector2(-225, -75));

        _size_positions[5] = new List<Vector2>();
        _size_positions[5].Add(new Vector2(225, 75));
        _size_positions[5].Add(new Vector2(75, 75));
        _size_positions[5].Add(new Vector2(-75, 75));
        _size_positions[5].Add(new Vector2(-225, 75));
        _size_positions[5].Add(new Vector2(-225, -75));
        _size_positions[5].Add(new Vector2(-75, -75));

        _size_positions[6] = new List<Vector2>();
        _size_positions[6].Add(new Vector2(225, 75));
        _size_positions[6].Add(new Vector2(75, 75));
        _size_positions[6].Add(new Vector2(-75, 75));
        _size_positions[6].Add(new Vector2(-225, 75));
        _size_positions[6].Add(new Vector2(-225, -75));
        _size_positions[6].Add(new Vector2(-75, -75));
        _size_positions[6].Add(new Vector2(75, -75));

        _size_positions[7] = new List<Vector2>();
        _size_positions[7].Add(new Vector2(225, 75));
        _size_positions[7].Add(new Vector2(75, 75));
        _size_positions[7].Add(new Vector2(-75, 75));
        _size_positions[7].Add(new Vector2(-225, 75));
        _size_positions[7].Add(new Vector2(-225, -75));
        _size_positions[7].Add(new Vector2(-75, -75));
        _size_positions[7].Add(new Vector2(75, -75));
        _size_positions[7].Add(new Vector2(225, -75));

        FH2EventStruct.FH2TreasureData[] treasure_items = _TreasureKillFishData.GetKillFishData().GetTreasureDatas();
        int max_num = treasure_items.Length;
        // At most 8 items are shown because the table has no larger layout; an empty list shows
        // the box with no slots.
        if (max_num > 8)
            max_num = 8;

        for (var i = 0; i < max_num; i++)
        {
            GameObject clone = UnityEngine.Object.Instantiate(slot, _TreasureMsgBox.transform);
            // Clones are recorded so CloseTreasureMsg can destroy them when the box closes or the
            // next chest arrives.
            _Treasure_slots.Add(clone);
            clone.SetActive(true);
            GameObject lab_count = GMethod.bindGameObject(clone, "label_Count_Big");
            lab_count.GetComponent<UILabel>().text = "x" + treasure_items[i].dlCount;
            clone.transform.localPosition = _size_positions[max_num-1][i];

            // Type 1 gets a coin icon, type 2 a card icon for id wArgs1, and type 4 a pearl icon;
            // type 3 keeps the slot template as cloned.
            if (treasure_items[i].cType == 1)  //coin
            {
                _cardbag.SetSlotCoin(clone);
            }
            else if (treasure_items[i].cType == 2) //card
            {
                _cardbag.SetSlotCard(clone, treasure_items[i].wArgs1, treasure_items[i].dlCount);
            }
            else if (treasure_items[i].cType == 3) //fortUp
            {
                
            }
            else if (treasure_items[i].cType == 4) //pearl
            {
                _cardbag.SetSlotPearl(clone, treasure_items[i].dlCount);
            }
        }
        _TreasureMsgBox.SetActive(true);
        // The server is told the treasure is finished, and the pending data is cleared so a later
        // chest passes the check in CheckTreasureMsg.
        NetSenderFH2.getInstance.sendFinishTreasure();
        _TreasureKillFishData = null;
    }

    /// <summary>
    /// Destroys the slot clones and hides the box.
    /// </summary>
    private void CloseTreasureMsg()
    {
        for (var i = 0; i < _Treasure_slots.Count; i++)
        {
            UnityEngine.Object.Destroy(_Treasure_slots[i]);
        }

        _TreasureMsgBox.SetActive(false);
    }

    #endregion

    #region FH2Wheel

    /// <summary>
    /// Accepts one wheel per seat at a time; a second wheel event for a busy seat is dropped, not
    /// queued.
    /// </summary>
    private void CheckFH2Wheel(FH2EventStruct.FishDeadData dataBase)
    {
        int seat_id = dataBase.GetKillFishData().GetSeatID();
        if (_WheelKillFishData[seat_id] != null)
            return;

        _WheelKillFishData[seat_id] = dataBase;

        ShowFH2Wheel(seat_id, dataBase.GetKillFishData().GetWinType());
    }

    /// <summary>
    /// Fills the eight wheel labels with the reward multipliers and picks the segment whose value
    /// equals the won odds. If several segments match, the last one wins; if none match, segment 0
    /// is used. Example: rewards {2,3,5,8,10,15,20,50} with odds 10 give index 4.
    /// </summary>
    private void ShowFH2Wheel(int nSeatID, int winType)
    {
        _Fh2Wheel[nSeatID].SetActive(true);

        int reward_index = 0;
        int wheelOdds = _WheelKillFishData[nSeatID].GetKillFishData().GetWheelOdds();
        int wheelCompLen = _WheelKillFishData[nSeatID].GetKillFishData().GetWheelCompLen();
        int[] wheelRewards = _WheelKillFishData[nSeatID].GetKillFishData().GetWheelRewardDatas();

        for (var i = 0; i < 8; i++)
        {
            if (wheelOdds == wheelRewards[i])
            {
                reward_index = i;
            }

            // Segments are the children FH2_Wheel_01 to FH2_Wheel_08 under the rotating circle.
            GameObject num_label = GMethod.bindGameObject(_Fh2Wheel_Circle[nSeatID], "FH2_Wheel_" + (i + 1).ToString("00") + "/Number");
            num_label.GetComponent<UILabel>().text = "x" + wheelRewards[i];
        }

        FH2Wheel_FadeIn(reward_index, nSeatID, winType);
    }

    /// <summary>
    /// Starts the wheel at the kill position at 0.3 scale with the circle unrotated. The local
    /// seat's wheel moves to the centre and grows to full size in 1 second. Another seat's wheel
    /// keeps its place for that second, because it tweens to the scale it already has. Both then
    /// continue in FH2Wheel_FadeToFort.
    /// </summary>
    private void FH2Wheel_FadeIn(int nReward_Index, int nSeatID, int winType)
    {
        _Fh2Wheel[nSeatID].transform.localPosition = _WheelKillFishData[nSeatID].GetDeadFishPos();
        _Fh2Wheel[nSeatID].transform.localScale = new Vector3(0.3f, 0.3f, 1);
        _Fh2Wheel_Circle[nSeatID].transform.eulerAngles = new Vector3(0f, 0f, 0f);

        if (nSeatID == FH2Data.GetSeatID())
        {
            TweenParms animP = new TweenParms();
            animP.Prop("localPosition", new Vector3(0.0f, 0.0f, 0f));
            animP.Prop("localScale", new Vector3(1.0f, 1.0f, 1f));
            animP.Ease(EaseType.EaseOutCirc);
            animP.OnComplete(FH2Wheel_FadeToFort, nReward_Index, nSeatID, winType);

            HOTween.To(_Fh2Wheel[nSeatID].transform, 1, animP);
        }
        else
        {
            TweenParms animP = new TweenParms();
            animP.Prop("localScale", new Vector3(0.3f, 0.3f, 1f));
            animP.Ease(EaseType.EaseOutCirc);
            animP.OnComplete(FH2Wheel_FadeToFort, nReward_Index, nSeatID, winType);

            HOTween.To(_Fh2Wheel[nSeatID].transform, 1, animP);
        }
    }

    /// <summary>
    /// Moves the wheel to the seat slot's WHEEL_POSITION at half scale in 1 second, then starts the
    /// spin.
    /// </summary>
    private void FH2Wheel_FadeToFort(TweenEvent data)
    {
        int nReward_Index = (int)((object[])data.parms)[0];
        int nSeatID = (int)((object[])data.parms)[1];
        int winType = (int)((object[])data.parms)[2];

        TweenParms animP = new TweenParms();
        animP.Prop("localPosition", FH2Def.WHEEL_POSITION[ConverRealSeat(nSeatID)]);
        animP.Prop("localScale", new Vector3(0.5f, 0.5f, 1f));
        animP.Ease(EaseType.EaseOutCirc);
        animP.OnComplete(FH2WheelRotation, nReward_Index, nSeatID, winType);

        HOTween.To(_Fh2Wheel[nSeatID].transform, 1, animP);
    }

    /// <summary>
    /// Spins the circle to 360 + index * 45 degrees over 3 + index * 45 / 360 seconds; index 2
    /// gives 450 degrees in 3.25 seconds. rotate_times only lengthens the time, not the angle.
    /// </summary>
    private void FH2WheelRotation(TweenEvent data)
    {
        int nReward_Index = (int)((object[])data.parms)[0];
        int nSeatID = (int)((object[])data.parms)[1];
        int winType = (int)((object[])data.parms)[2];

        int rotate_times = 3;
        float animTime = 1 * rotate_times + 1 * (nReward_Index * 45 / 360f);
        float targetRotation = 360 + nReward_Index * 45;

        TweenParms animP = new TweenParms();
        animP.Prop("eulerAngles", new Vector3(0f, 0f, targetRotation));
        animP.Ease(EaseType.EaseOutCirc);
        animP.OnComplete(FH2WheelShowLine, nSeatID, winType);

        HOTween.To(_Fh2Wheel_Circle[nSeatID].transform, animTime, animP);
    }

    /// <summary>
    /// Sends the line effect from the seat's wheel to its goal position in 0.5 seconds, and shows
    /// the payout when it arrives.
    /// </summary>
    private void FH2WheelShowLine(TweenEvent data)
    {
        int nSeatID = (int)((object[])data.parms)[0];
        int winType = (int)((object[])data.parms)[1];

        GameObject item = NGUITools.AddChild(_coinLayer, _FH2WheelLine, 30);

        item.SetActive(true);
        Vector3 fir_p = new Vector3(FH2Def.WHEEL_POSITION[ConverRealSeat(nSeatID)].x, FH2Def.WHEEL_POSITION[ConverRealSeat(nSeatID)].y, 0);
        Vector3 last_p = new Vector3(FH2Def.GOAL_POSITION[ConverRealSeat(nSeatID)].x, FH2Def.GOAL_POSITION[ConverRealSeat(nSeatID)].y, 0);
        item.transform.localPosition = fir_p;

        TweenParms animP = new TweenParms();
        animP.Prop("localPosition", last_p);
        animP.Ease(EaseType.EaseOutCirc);
        animP.OnComplete(FH2WheelShowMoney, item, nSeatID, winType);

        HOTween.To(item.transform, 0.5f, animP);
    }

    /// <summary>
    /// Shows the payout at the goal position and schedules EndFH2Wheel 4 seconds later with the
    /// line object, seat and win type packed in that order.
    /// </summary>
    private void FH2WheelShowMoney(TweenEvent data)
    {
        GameObject item = (GameObject)((object[])data.parms)[0];
        int nSeatID = (int)((object[])data.parms)[1];
        int winType = (int)((object[])data.parms)[2];

        FH2Tool.PlaySound(true, 23);

        Vector3 show_p = new Vector3(FH2Def.GOAL_POSITION[ConverRealSeat(nSeatID)].x, FH2Def.GOAL_POSITION[ConverRealSeat(nSeatID)].y, 0);
        WHeelMoneyShow(show_p, _WheelKillFishData[nSeatID].GetKillFishData().GetWheelMoney(), nSeatID);

        CoroutineV2.Action(EndFH2Wheel, new object[] {item, nSeatID, winType}, 4f).Start(FH2Data.mainCanvas);
    }

    /// <summary>
    /// Finishes the wheel: destroys the line, and shows the big win for win type 1 or the mega win
    /// for 2. It then tells the server the roulette is done, clears the seat's wheel data so
    /// CheckFH2Wheel accepts the next wheel, hides the wheel and dispatches Hide_WHEEL.
    /// </summary>
    private void EndFH2Wheel(object[] data)
    {
        GameObject item = (GameObject)data[0];
        int nSeatID = (int)data[1];
        int winType = (int)data[2];

        UnityEngine.Object.Destroy(item);

        //大獎連動
        if (winType == 1)
            _playerPanel.ShowBigWin(nSeatID);
        else if (winType == 2)
            _playerPanel.ShowMegaWin(nSeatID);

        NetSenderFH2.getInstance.sendFinishRoulette();

        _WheelKillFishData[nSeatID] = null;
        _Fh2Wheel[nSeatID].SetActive(false);

        FH2Event.DispatchEvent(FH2Event.Hide_WHEEL, FH2Tool.CreatFishMasterData(nSeatID));
    }

    #endregion

    /// <summary>
    /// Scheduled 2.7 seconds after the local player uses one of the three cards grouped together in
    /// OnEvent.
    /// </summary>
    private void DelayToOpenWeaponCancel()
    {
        _playerPanel.SetWeaponCancelEnable(true);
    }
}
