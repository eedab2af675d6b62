/*
 * Extends the nine-square main controller with a wager scratch-board phase shared across five
 * seats. Awake replaces the shared instance and spawns a prize object. loadPatchData builds the
 * background, the plates and one wager board per seat, and it must run before any method that
 * indexes _wagerManager. Server events reach initWager, setWagerStart, setWagerInfo and
 * setSpinInfo, and endWanger switches a seat back from wager view to slot view. FixedUpdate
 * advances the frame timers for three auto-wager modes. The Enable flags gate the three server
 * requests so that each request goes out once per enabling.
 */
using UnityEngine;
using System.Collections;

public class cs_superEight_main : cs_nineSquare_main
{
    /// <summary>
    /// Placed as the only element of the data sent with SUPEREIGHT_SELECT_WAGER when the
    /// auto-select timer fires.
    /// </summary>
    private const int AUTO_SELCET = 1;

    /// <summary>
    /// Sent as the second argument of the select-wager action in SedSeverSelectIndex.
    /// </summary>
    public int playerSelectIndex;

    /// <summary>
    /// One board per seat, indexed by seat id 0 to 4, created in loadPatchData.
    /// </summary>
    private cs_superEight_wagerManager[] _wagerManager;
    private cs_ngui_superEight_wager_menu _cs_ngui_superEight_wager_menu;
    private GameObject _wager_obj;
    /// <summary>
    /// Each SedSever method clears its own flag before it sends, so a second call sends nothing
    /// until the flag is set again.
    /// </summary>
    public bool EnableActWager;
    public bool EnableSelect;
    public bool EnableWagerBank;

    /// <summary>
    /// Read and cleared by SedSeverCollectWagerBank, where a non-null result whose win type is not
    /// WAGER_FULLNESS suppresses the collect request.
    /// </summary>
    public cs_wager_result_data PlayerWagerResult;

    //改寫singleton
    public static cs_superEight_main GetMain
    {
        // Returns null when _instance is not a cs_superEight_main, because of the as-cast; the
        // error is logged only in debug builds.
        get
        {
            if (_instance == null && GameConfig.DEBUG)
            {
                Debug.LogError("superEight_main instance == null");
            }
            return _instance as cs_superEight_main;
        }
    }

    protected override void Awake()
    {
        _gambleType = -1;
        base.Awake();
        // Rebinds the shared _instance to this object's nine-square main component, which is what
        // GetMain casts.
        _instance = base.gameObject.GetComponent<cs_nineSquare_main>();

        string path = "_prefab/prize_generic";
        GameObject res = ResourcesBundleLoader.Load(path) as GameObject;
        GameObject newObj = (GameObject)Instantiate(res);

        // The copy has no parent, so these local values are relative to the scene root.
        newObj.transform.localScale = new Vector3(1, 1, 1);
        newObj.transform.localPosition = new Vector3(0, 0, 0);

        newObj.transform.name = "prize_generic_object";
    }

    /// <summary>
    /// Runs once per fixed step. The three auto modes are checked in order (enter, star, select),
    /// and only the first one that is set advances, each using the shared AutoSpinTimer. Example:
    /// with AutoSpinDelayFrame 47, the menu hides once the timer reaches 32 (47 − 15) and the
    /// action fires at 47.
    /// </summary>
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // 自動spin關著就離開
        cs_nineSquare_control nine_square_control = cs_main.getInstance.getCsNSc;
        // With the auto switch off, no mode advances and the timer stays where it is.
        if (!nine_square_control.AutoWagerSwitch) return;

        // 進入wager自動選擇
        if (nine_square_control.isAutoEnterWager) // 判斷是否開啟autoWager
        {
            // 自動spin計時
            nine_square_control.AutoSpinTimer++;

            // 還沒隱藏掉WagerBtn
            if (nine_square_control.isShowWagerBtn)
            {
                // 自動spin 時間47 往前推15 就隱藏掉 
                if (nine_square_control.AutoSpinTimer >= (nine_square_control.AutoSpinDelayFrame - 15))
                {
                    // Clearing isShowWagerBtn makes the hide notification go out once, not on
                    // every later step.
                    nine_square_control.isShowWagerBtn = false;
                    GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_WAGER_MENU_HIDE_UI, null);
                }
            }

            // 自動spin 時間 47
            if (nine_square_control.AutoSpinTimer >= nine_square_control.AutoSpinDelayFrame)
            {
                // The mode flag is cleared before notifying so this branch does not fire again on
                // the next step; the timer itself is not reset here.
                nine_square_control.isAutoEnterWager = false;
                GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_AUTO_WAGER, null);
            }
        }
        else if (nine_square_control.isAutoStarWager)
        {
            // 自動spin計時
            nine_square_control.AutoSpinTimer++;

            // 還沒隱藏掉WagerBtn
            if (nine_square_control.isShowWagerBtn)
            {
                // 自動spin 時間47 往前推15 就隱藏掉 
                if (nine_square_control.AutoSpinTimer >= (nine_square_control.AutoSpinDelayFrame - 15))
                {
                    nine_square_control.isShowWagerBtn = false;
                    GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_WAGER_MENU_HIDE_UI2, null);
                }
            }

            // 自動spin 時間 47
            if (nine_square_control.AutoSpinTimer >= nine_square_control.AutoSpinDelayFrame)
            {
                nine_square_control.isAutoStarWager = false;
                GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_AUTO_STAR_WAGER, null);
            }
        }

        // 選擇盤面刮板自動選擇
        else if (nine_square_control.isAutoSelectWager)
        {
            // 自動spin計時
            nine_square_control.AutoSpinTimer++;

            // 自動spin 時間 47
            if (nine_square_control.AutoSpinTimer >= nine_square_control.AutoSpinDelayFrame)
            {
                // Select mode has no early hide step; it only waits for the full delay.
                nine_square_control.isAutoSelectWager = false;
                ArrayList data = new ArrayList();
                data.Add(AUTO_SELCET);
                GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_SELECT_WAGER, data);
            }
        }

    }

    /// <summary>
    /// Past the base call, the rest runs only in the tournament lobby, outside a tournament, for a
    /// seat other than the player's own. It closes that seat's wager view if one is running, stops
    /// its board, and sets the board's seatID to -1.
    /// </summary>
    public override void initDisplayInfo(int seatId)
    {
        base.initDisplayInfo(seatId);

        //比賽場來源，不予處理
        if (_isTournament) return;

        //非比賽用 lobby 時，無需處理
        if (GameConfig.TOURNAMENT_LOBBY == false) return;

        //clear way 自己的資料
        if (seatId == _playerSelfData.SeatID) return;

        // The wager view is ended first so the seat's slot board is moved back before the wager
        // board stops.
        if (_wagerManager[seatId].isWagerIng)
        {
            ((cs_superEight_manager)_cs_nineSquare_manager[seatId]).endWanger();
            _wagerManager[seatId].LeaveAndStopSpin();
            _wagerManager[seatId].isWagerIng = false;
        }
        _wagerManager[seatId].LeaveAndStopSpin();
        _wagerManager[seatId].seatID = -1;
    }

    //transmit GameState setSpinInfo
    public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        // 是否還在wager階段
        if (seat_id != _playerSelfData.SeatID && _wagerManager[seat_id].isWagerIng)
        {
            // 此操作會改變isWagerIng 的狀態
            endWanger(seat_id);

            // 強制改成結束wagerIng的狀態 spin無需判斷
            _wagerManager[seat_id].isWagerIng = false;

            // 在轉動wager中，而且執行到spin，un lock statte
            ArrayList data = new ArrayList();
            // The data list holds the seat id followed by -1.
            data.Add(seat_id);
            data.Add(-1);
            GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_LOCK_SPIN_BUTTON_ONLY, data);
        }
        base.setSpinInfo(seat_id, slots_result_data, free_spin, bonus_spin);
    }

    ///////////////////////////////////////////////////////////////
    ///                     InGame Function                     ///
    ///////////////////////////////////////////////////////////////
    protected override void loadPatchData()
    {
        cs_g_assetbundle_manager cs_am = cs_main.getInstance.getCsAM;
        if (cs_am != null)
        {

            GameObject main_object = _main.transform.Find("main_object").gameObject;
            //setBG Effect
            GameObject background = cs_am.GameBundle.GetGameObject(SlotRequest.Key.background.ToString());
            GameObject newBackground = (GameObject)Instantiate(background);
            newBackground.transform.parent = main_object.transform; //父物件
            newBackground.transform.localScale = background.transform.localScale; //大小
            newBackground.transform.localPosition = background.transform.localPosition; //位置


            //setPrize Effect
            GameObject prize = cs_am.GameBundle.GetGameObject(SlotRequest.Key.prize.ToString());
            GameObject newPrize = (GameObject)Instantiate(prize);
            newPrize.transform.localScale = new Vector3(1, 1, 1);
            newPrize.transform.localPosition = new Vector3(0, -1000, 0);
            newPrize.transform.name = "prize_object";

            //setPlat Effect
            GameObject plat = cs_am.GameBundle.GetGameObject(SlotRequest.Key.plate.ToString());
            cs_nineSquare_control ns_control = cs_main.getInstance.getCsNSc;
            NineSquareLayout[] startLayout = ns_control.getStartLayout;
            // One plate per nine-square game, each using the start frame at the same index, so
            // startLayout needs at least as many entries as _nineSquare_game.
            for (int i = 0; i < _nineSquare_game.Length; i++)
            {
                _cs_nineSquare_manager[i].initPlate(plat, startLayout[i].start_frame);
            }

            //setSound
            cs_main.getInstance.getCsAudioM.loadPatchDataSuperEight(cs_am.GameBundle.GetGameObject(SlotRequest.Key.patch_music.ToString()));

            //wager首要初始化
            _wager_obj = _main.transform.Find("main_wager").gameObject;
            // The wager root stays hidden until initWager runs for the player's own seat.
            _wager_obj.SetActive(false);
            // init wager effect
            GameObject wagerBg = cs_am.GameBundle.GetGameObject(Slot86Request.ExKey.wager_bg.ToString());
            GameObject wagerBgNew = (GameObject)Instantiate(wagerBg);
            wagerBgNew.transform.parent = _wager_obj.transform;

            // init 刮板物件
            int newNormalSeatId = 1;
            GameObject kindWagerObj = cs_am.GameBundle.GetGameObject(Slot86Request.ExKey.panel_kind_wager.ToString());
            // Always five boards, one per seat, whether or not the seat is occupied.
            _wagerManager = new cs_superEight_wagerManager[5];
            Vector3 otherKindWagerObjLocalScale = new Vector3((float)1.1, (float)1.1, (float)1.0);
            Vector3 otherKindWagerObjLocalPosition = new Vector3((float)-229.0, (float)78.0, (float)1.0);
            for (int i = 0; i < 5; i++)
            {
                GameObject manager_obj = (GameObject)Instantiate(kindWagerObj);

                if (i == _playerSelfData.SeatID)
                {
                    manager_obj.transform.parent = this._nineSquare_game[0].transform;
                    manager_obj.transform.localScale = kindWagerObj.transform.localScale;
                    manager_obj.transform.localPosition = kindWagerObj.transform.localPosition;
                }
                else if (!(_isTournament && GameConfig.TOURNAMENT_LOBBY))
                {
                    manager_obj.transform.parent = this._nineSquare_game[newNormalSeatId].transform;
                    manager_obj.transform.localScale = otherKindWagerObjLocalScale;
                    manager_obj.transform.localPosition = otherKindWagerObjLocalPosition;
                    newNormalSeatId++;
                }

                _wagerManager[i] = manager_obj.GetComponent<cs_superEight_wagerManager>();
                _wagerManager[i].seatID = i;
            }

            // init 刮板
            int[] winLineNum = new int[] { 4, 5, 6, 7 };
            for (int i = 0; i < 5; i++)
            {
                _wagerManager[i].InitPlate(plat, winLineNum);
            }

            _cs_ngui_superEight_wager_menu = new cs_ngui_superEight_wager_menu();
            _cs_ngui_superEight_wager_menu.create(DefNguiNameID.NINESQUARE_MENU, true);
            // The menu is created hidden and stays inactive until something else shows it.
            _cs_ngui_superEight_wager_menu.panelGameObj.SetActive(false);
            _cs_ngui_superEight_wager_menu.panelGameObj.transform.localPosition = new Vector3(0, 1f, 0);

            cs_am.clearBuffer();
        }
    }

    /// <summary>
    /// Before the base spin, it blocks entering a wager, collects any pending wager bank (the
    /// method checks and clears its own flag), and cancels auto-enter.
    /// </summary>
    public override void onSpin(bool isAuto)
    {
        EnableActWager = false;
        if (EnableWagerBank)
        {
            SedSeverCollectWagerBank();
        }
        cs_nineSquare_control nine_square_control = cs_main.getInstance.getCsNSc;
        nine_square_control.isAutoEnterWager = false;
        base.onSpin(isAuto);
    }

    /// <summary>
    /// The wager bank flag is cleared as well, so a later spin or endWanger does not also send a
    /// collect request.
    /// </summary>
    public void SedSeverActWager()
    {
        if (EnableActWager)
        {
            EnableActWager = false;
            EnableWagerBank = false;
            cs_net_sender_slots.getInstance.sendAction((int)DefGame.SLOT_74_ACT_KEY_ENTER_WAGER, 0, 0);
        }
    }

    /// <summary>
    /// Sends the index stored in playerSelectIndex through the singleton, not through a parameter.
    /// </summary>
    public void SedSeverSelectIndex()
    {
        if (EnableSelect)
        {
            EnableSelect = false;
            EnableWagerBank = false;
            cs_net_sender_slots.getInstance.sendAction((int)DefGame.SLOT_74_ACT_KEY_SELECT_WAGER, GetMain.playerSelectIndex, 0);
        }
    }

    /// <summary>
    /// With no stored result, the request is always sent. With a stored result, it is sent only
    /// when the result is a WAGER_FULLNESS win. In both cases the stored result is dropped.
    /// </summary>
    public void SedSeverCollectWagerBank()
    {
        if (EnableWagerBank)
        {
            EnableWagerBank = false;
            if (PlayerWagerResult != null)
            {
                // 不是中獎就不送了
                if (PlayerWagerResult.cWinType != (int)DefGame.WAGER_FULLNESS)
                {
                    PlayerWagerResult = null;
                    return;
                }
                PlayerWagerResult = null;
            }
            cs_net_sender_slots.getInstance.sendAction((int)DefGame.SLOT_74_ACT_KEY_COLLECT_WAGER_BANK, 0, 0);
        }
    }

    //轉動前換数據
    public override void wagerMenuDoCollectWagerBank(double value)
    {
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
        GameStateSubject.Instance.SubjectNotify((int)DefSubject.SUPEREIGHT_WAGER, null);
        endWanger(_playerSelfData.SeatID);
        cs_nineSquare_control nine_square_control = cs_main.getInstance.getCsNSc;
        nine_square_control.isAutoStarWager = false;
        nine_square_control.isAutoSelectWager = false;
        if (value > 0)
        {
            PlayInfoSubject.Instance.SubjectNotify((int)DefSubject.SUBJECT_PLAYINFO_GET_FREE_COLIN, new ArrayList { value });
        }
    }

    /// <summary>
    /// Every game except index 0 (the player's own) is moved to x 580.5 and shrunk to 0.22 scale,
    /// keeping its y and z.
    /// </summary>
    protected override void otherPos()
    {
        for (int i = 1; i < _nineSquare_game.Length; i++)
        {
            Vector3 pos = _nineSquare_game[i].transform.localPosition;
            _nineSquare_game[i].transform.localPosition = new Vector3(580.5f, pos.y, pos.z);
            _nineSquare_game[i].transform.localScale = new Vector3(0.22f, 0.220f, 1);
        }
    }

    protected override string otherMaskPath()
    {
        return "_prefab/sp/inGame/mask/other_superEight_mask";
    }

    /// <summary>
    /// For the player's own seat, it swaps the screen to wager mode: it hides the other-seat menu,
    /// shows the wager root, and switches the tournament, boss and unions UI. For any seat, it
    /// moves the seat's slot board off view and resets that seat's wager board.
    /// </summary>
    public override void initWager(int seat_id)
    {
        if (seat_id == _playerSelfData.SeatID)
        {
            if (_cs_ngui_nineSquare_other_menu != null)
            {
                _cs_ngui_nineSquare_other_menu.panelGameObj.SetActive(false);
            }

            _wager_obj.SetActive(true);

            if (GameConfig.TOURNAMENT_LOBBY && this._isTournament)
            {
                this.getNguiTournamentInGame.changeMode(true);
            }

            if (this._isBossFight)
            {
                HideBoss();
                this._cs_ngui_bossFight_inGame.IsInNoBossState = true;
            }

            if (this._isUnionsBattle)
            {
                this.getNguiUnionsBattleInGame.changeMode(true);
            }
        }

        ((cs_superEight_manager)_cs_nineSquare_manager[seat_id]).initWager();
        _wagerManager[seat_id].InitWager();
    }

    /// <summary>
    /// The halfway check comes first so a seat that missed initWager is set up before its board
    /// starts.
    /// </summary>
    public override void setWagerStart(int seat_id)
    {
        OtherHalfwayCheck(seat_id);

        _wagerManager[seat_id].StarWager();
    }

    //針對中途進入遊戲的玩家，判斷該位置上是否需要轉動刮盤
    private void OtherHalfwayCheck(int seat_id)
    {
        if (seat_id != _playerSelfData.SeatID)
        {
            if (_isTournament == true || _isBossFight == true) return;

            if (_wagerManager[seat_id].isWagerIng == false)
            {
                ((cs_superEight_manager)_cs_nineSquare_manager[seat_id]).initWager();
                _wagerManager[seat_id].InitWager();
                _wagerManager[seat_id].isWagerIng = true;
            }
        }
    }

    /// <summary>
    /// Uses the same halfway check as setWagerStart, so a late joiner can receive results for a
    /// wager it never saw start.
    /// </summary>
    public override void setWagerInfo(int seat_id, cs_wager_result_data wager_result_data)
    {
        OtherHalfwayCheck(seat_id);

        _wagerManager[seat_id].RunWager(wager_result_data);
    }

    /// <summary>
    /// For the player's own seat, it restores the slot screen. It re-arms auto spin with an
    /// 85-frame delay when the switch is on, collects the wager bank if still enabled, and restores
    /// the tournament, boss and unions UI. For any seat, it moves the slot board back and ends the
    /// wager board.
    /// </summary>
    public void endWanger(int seat_id)
    {
        if (seat_id == _playerSelfData.SeatID)
        {
            getNguiNews.RestorePositionAndScale();

            if (_cs_ngui_nineSquare_other_menu != null)
            {
                _cs_ngui_nineSquare_other_menu.panelGameObj.SetActive(true);
            }

            _wager_obj.SetActive(false);

            // wagerMenu 佈景
            cs_nineSquare_control ns_control = cs_main.getInstance.getCsNSc;
            if (ns_control.AutoSpinSwitch)
            {
                ns_control.isAutoSpin = true;
                ns_control.AutoSpinDelayFrame = 85;
            }

            SedSeverCollectWagerBank();

            if (GameConfig.TOURNAMENT_LOBBY && this._isTournament)
            {
                this.getNguiTournamentInGame.changeMode(false);
                this.getNguiTournamentInGame.panelGameObj.transform.localPosition = new Vector3(8f, 0.0f, 0.0f);
            }

            if (this._isBossFight)
            {
                this._cs_ngui_bossFight_inGame.IsInNoBossState = false;

                InGameBossData data = this._cs_bossfight_data.InGameBossData;

                // The boss is shown again only for a positive state other than 4.
                if (data.State > 0 && data.State != 4)
                {
                    ShowBoss();
                    HideOtherGamePlayer();
                }
            }

            if (this._isUnionsBattle)
            {
                this.getNguiUnionsBattleInGame.changeMode(false);
                this.getNguiUnionsBattleInGame.panelGameObj.transform.localPosition = Vector3.zero;
            }
        }

        ((cs_superEight_manager)_cs_nineSquare_manager[seat_id]).endWanger();
        _wagerManager[seat_id].EndWanger();
    }

    protected override void ceratNuneSquareMenu()
    {
        this._cs_ngui_nineSquare_menu = new cs_ngui_superEight_menu();
        this._cs_ngui_nineSquare_menu.create(DefNguiNameID.NINESQUARE_MENU, true);
    }

    /// <summary>
    /// Returns the bundle's object itself; the caller is responsible for instancing it.
    /// </summary>
    protected override GameObject createKindObj()
    {
        cs_g_assetbundle_manager cs_am = cs_main.getInstance.getCsAM;
        GameObject kindObj = cs_am.GameBundle.GetGameObject(SlotRequest.Key.panel_kind.ToString());
        return kindObj;
    }

    protected override void createOtherMenu()
    {
        this._cs_ngui_nineSquare_other_menu = new cs_ngui_superEight_other_menu();
        this._cs_ngui_nineSquare_other_menu.create(DefNguiNameID.NINESQUARE_OTHER_MENU, true);
    }

    protected override void createOverallEffect()
    {
        this._cs_ngui_nineSquare_feverGet = new cs_ngui_superEight_feverGet();
        this._cs_ngui_nineSquare_feverGet.create(DefNguiNameID.SUPEREIGHT_WIGHT, true);
    }

    public override void destroyAudio()
    {
        cs_main.getInstance.getCsAudioM.unloadSuperEightData();
    }

    protected override void createMask(GameObject main_object)
    {
        //nothing todo
    }

    /// <summary>
    /// Destroys the wager menu before the base teardown, because the base class does not know about
    /// that field.
    /// </summary>
    protected override void V_Destroy()
    {
        if (_cs_ngui_superEight_wager_menu != null)
        {
            _cs_ngui_superEight_wager_menu.destroy();
        }

        base.V_Destroy();
    }

    /// <summary>
    /// Reads the player's own seat board, so it needs loadPatchData to have run.
    /// </summary>
    public bool SelfisStarWager()
    {
        return _wagerManager[_playerSelfData.SeatID].isStarWager;
    }

    /// <summary>
    /// The boss UI is shown only when the wager root exists and is not active in the hierarchy, so
    /// it stays hidden during the player's own wager. A missing boss UI is logged as an error.
    /// </summary>
    protected override void ShowBoss()
    {
        Debug.LogWarning("3x3 super8 main ShowBoss");
        if (this._cs_ngui_bossFight_inGame != null)
        {
            if (_wager_obj != null)
            {
                if (!_wager_obj.activeInHierarchy)
                {
                    this._cs_ngui_bossFight_inGame.ShowUI(this._cs_bossfight_data.InGameBossData.State);
                }
            }
        }
        else
        {
            Debug.LogError("_cs_ngui_bossFight_inGame = null");
            return;
        }
    }
}
