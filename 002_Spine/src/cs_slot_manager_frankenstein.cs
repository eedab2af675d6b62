/*
 * Runs one seat's board in a monster-themed slot game: it builds 23 plates, spins them from a
 * server result, and plays the win presentation once every plate has stopped. Control flows from
 * runSlot, which picks a one-shot end callback and starts spinPlatePlane. Each stopping plate
 * reports to SlotStop. The last stop leads through an optional monster show
 * (playSpecailShowTypeAnimation) or change show (PlayChangeShow) into afterStop, which sets
 * _animation_name for the prize coroutines. _slots_result_data, _freeSpinState and
 * _freeSpinMosterType are shared across these steps. Free-spin rounds move _freeSpinState from
 * NONE to FIRST to RUN until setSpecialShow resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_slot_manager_frankenstein : cs_slot_manager
{
    /// <summary>
    /// Created in Start; every visual effect, monster display and menu update goes through it.
    /// </summary>
    private cs_slot_view_frankenstein _view;

    /// <summary>
    /// There are 23 plates in all. The first plate of each column has an ID of 18 or more and sits
    /// outside the result, so the 18 result cells form a 3-4-4-4-3 grid.
    /// </summary>
    private int[] _numOfCol = { 4, 5, 5, 5, 4 }; //總共會有幾個col
    /// <summary>
    /// _firstid[i] is the sum of _numOfCol before column i, which is where column i starts in
    /// _plate_id; for example, column 2 starts at 4+5 = 9.
    /// </summary>
    private int[] _firstid = { 0, 4, 9, 14, 19 };
    /// <summary>
    /// Holds the last monster bitfield read from ShowDataB. A new monster show plays only when the
    /// incoming value differs; setSpecialShow resets it to 0.
    /// </summary>
    private long _tempMosterType = 0;           //前次秀的怪物
    /// <summary>
    /// Set to 2, 3 or 4 from the decoded bitfield, or 0 by setSpecialShow. InquireIconHide uses it
    /// to hide two to four cells of the middle column.
    /// </summary>
    private int _freeSpinMosterType = 0;        //當次秀的怪物
    private bool _bFreeSpinEnd = false;         //判斷是否在free spin 後外觀需為藍色
    /// <summary>
    /// runSlot moves this from NONE to FIRST, and spinPlatePlane moves it from FIRST to RUN;
    /// setSpecialShow puts it back to NONE.
    /// </summary>
    protected int _freeSpinState = 0;           //0：非FreeSpin；1：FreeSpin第一次；2：FreeSpin第二次之後
    protected const int FREE_SPIN_NONE = 0;     //0：非Free Spin
    protected const int FREE_SPIN_FIRST = 1;    //1：Free Spin第一次
    protected const int FREE_SPIN_RUN = 2;      //2：Free Spin第二次之後
    /// <summary>
    /// Limits the full-board show to once per spin. runSlot clears it, and either line-prize
    /// animation sets it after the show.
    /// </summary>
    private bool _bAllPlatePlayTime = false;
    /// <summary>
    /// Guards StopAllCoroutines in initSlotState, so the opening coroutine is never stopped before
    /// it finishes.
    /// </summary>
    private bool _bOpenningEnd = false;

    /// <summary>
    /// These IDs go to PlaySoundByDefine, which plays the clip named bonus_ followed by the ID.
    /// </summary>
    private const int SOUND_FREESPIN_INTO_LIGHTNING = 1;
    private const int SOUND_LAUGHTER = 2;
    private const int SOUND_HOWL = 3;
    private const int SOUND_SQUINT = 4;
    private const int SOUND_LIGHTNING = 5;

    private void Start()
    {
        _view = new cs_slot_view_frankenstein(isPlayer(), gameObject);
        _view.init();
        // Only the local player sees the opening; other seats count as finished at once.
        if (isPlayer())
            StartCoroutine(OpeningShow());
        else
            _bOpenningEnd = true;
    }

    //遊戲初始開場
    IEnumerator OpeningShow()
    {
        _bOpenningEnd = false;
        _view.OpeningUIHide();
        // The whole opening lasts 5 seconds (1.5 + 2 + 1.5) before action 9 is sent.
        PlaySoundByDefine(SOUND_LAUGHTER);
        yield return new WaitForSeconds(1.5f);
        PlaySoundByDefine(SOUND_LIGHTNING);
        yield return new WaitForSeconds(2f);
        _view.OpeningEndUIShow();
        _view.PlayShakeEffect();
        yield return new WaitForSeconds(1.5f);
        _view.DestoryOpeningShow();
        // Action 9 is sent only after the show, the same call that the win presentations make when
        // they finish.
        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        _bOpenningEnd = true;
    }

    // Use this for initialization
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // The table's bet ID selects the slot ID, which in turn sets the VIP and change-show flags
        // that runSlot and initSlotState read.
        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        _isVipSlot = cs_xml_data.getInstance.isVipSlot(_slot_id) > 0;
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);

        cs_changeshow_data_xml _changeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        // _vipMode keeps its previous value when no change-show data exists for this slot.
        if (_changeShowData != null) {
            _vipMode = _changeShowData.getShowType;
        }

        // MAX_PLATE is added to rather than assigned, so reaching 23 assumes it starts at zero.
        for (int i = 0; i < _numOfCol.Length; i++) {
            MAX_PLATE += _numOfCol[i];
        }
        _slot_plate = new GameObject[MAX_PLATE];


        // Plate IDs are listed in column order. IDs 18 to 22 are the first slot of each column,
        // and 0 to 17 are the result cells. For example, column 2 row 3 reads _plate_id[9+3] = 9.
        _plate_id = new int[] { 18, 0, 1, 2, 19, 3, 4, 5, 6, 20, 7, 8, 9, 10, 21, 11, 12, 13, 14, 22, 15, 16, 17 };
        // _width must equal _numOfCol.Length (5), because the inner loop indexes _numOfCol[i].
        for (int i = 0; i < _width; i++)
        {
            for (int j = 0; j < _numOfCol[i]; j++)
            {
                float x = (OP_X + OFF_X * i);
                float y = (OP_Y + OFF_Y * j);
                // The inner columns 1 to 3, which hold five plates instead of four, are shifted 70
                // units in y.
                if (i > 0 && i < 4)
                    y += 70;
                GameObject plate = (GameObject)Instantiate(obj);
                // The local player and other seats get different plate components. col and plateNo
                // give each plate its column and its result index.
                if (isPlayer())
                {
                    plate.AddComponent<cs_slot_plate_frankenstein>();
                    plate.GetComponent<cs_slot_plate_frankenstein>().col = i;
                    plate.GetComponent<cs_slot_plate_frankenstein>().plateNo = _plate_id[_firstid[i] + j];
                }
                else
                {
                    plate.AddComponent<cs_slot_plate_frankenstein_other>();
                    plate.GetComponent<cs_slot_plate_frankenstein_other>().col = i;
                    plate.GetComponent<cs_slot_plate_frankenstein_other>().plateNo = _plate_id[_firstid[i] + j];
                }
                plate.transform.parent = gameObject.transform;
                plate.transform.localScale = new Vector3(1, 1, 1);
                plate.transform.localPosition = new Vector3(x, y, 5);
                plate.transform.name = "plate_" + _plate_id[_firstid[i] + j];
                // On other seats the extra plates (ID 18 and up) are scaled to zero, so only
                // result cells show there.
                if (_plate_id[_firstid[i] + j] >= 18 && !isPlayer())
                    plate.transform.localScale = Vector3.zero;
                plate.GetComponent<cs_slot_plate_frankenstein>().addCycleNum(i);

                // _slot_plate is indexed by plate ID, not by creation order, so _slot_plate[k]
                // matches result index k throughout this class.
                _slot_plate[_plate_id[_firstid[i] + j]] = plate;

                IconSprite spr_slot = plate.GetComponent<IconSprite>();
                if (spr_slot != null)
                {
                    // Result cells take their start frame from start_frame, which is 1-based,
                    // hence the -1. Extra plates get a random symbol frame.
                    if (_plate_id[_firstid[i] + j] < 18)
                    {
                        spr_slot.SetFrame(start_frame[_plate_id[_firstid[i] + j]] - 1);
                    }
                    else
                    {
                        int rndInt = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num); 
                        spr_slot.SetFrame(rndInt); 
                    }
                }
                // Only the 18 result cells register a prize position, and they are added in column
                // order.
                if (_plate_id[_firstid[i] + j] < 18)
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(x, y, 0));
            }
        }

        getCsSlotPrizeManager().seatID = _seat_id;
    }

    public override void initSlotState()
    {
        // Once setSpecialShow has flagged the end of free spins, the monsters are closed at the
        // next reset and the flag is cleared.
        if (_bFreeSpinEnd)
        {
            //初始化開關怪
            _view.CloseAllMonster();
            _bFreeSpinEnd = false;
        }
        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;

            // Every plate is reactivated, because prize animations deactivate winning plates.
            for (int i = 0; i < MAX_PLATE; i++)
                _slot_plate[i].SetActive(true);

            hideAllLine();
            getCsSlotPrizeManager().clearPrizeLayer();
            getCsSlotPrizeManager().clearReelPrizeLayer();
        }
        // Undoes change-show edits on the player's machine by setting each plate's scale to one
        // and hiding its first child.
        if (_isChangeShowSlot && isPlayer())
        {
            _vipShow.hideVipAnimLayer();
            _vipShow.reset();
            for (int i = 0; i < _slot_plate.Length; i++) {
                _slot_plate[i].transform.localScale = Vector3.one;
                if (_slot_plate[i].transform.childCount > 0) {
                    _slot_plate[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        // Stops every coroutine on this component, including an unfinished win presentation or
        // monster show. It is skipped while the opening is still running.
        if (_bOpenningEnd)
            StopAllCoroutines();
        _animation_name = string.Empty;
    }

    //開始摇轉
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        // Cleared first and assigned again only once the plates and prize layer are set up, just
        // before spinPlatePlane starts and reads it.
        _slots_result_data = null;
        _is_free_spin = free_spin;
        _bAllPlatePlayTime = false;

        // Resetting here stops the previous round's coroutines before the new spin coroutine is
        // started below.
        initSlotState();
        hideAllLine();

        // Picks the callback that afterStop invokes once; special_event 1 selects the jackpot
        // variant.
        if (!_is_free_spin)
        {
            _spinEndCallback = onSpinComplete;
            if (slots_result_data.special_event == 1)
                _spinEndCallback = onJackpotSpinComplete;
        }
        else
        {
            _spinEndCallback = onFreeSpinComplete;

            if (slots_result_data.special_event == 1)
                _spinEndCallback = onJackpotFreeSpinComplete;

            //在freespin轉動前先注意，進入怪獸freespin的流程，FREE_SPIN_FIRST為第一次進入freespin，之後再次freespin則為FREE_SPIN_RUN
            if (isPlayer() && _freeSpinState == FREE_SPIN_NONE)
                _freeSpinState = FREE_SPIN_FIRST;
        }

        getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
            _vipShow.registerVipShow(slots_result_data);

        // In a normal-packet change-show round each plate gets both its final symbol and the first
        // symbol shown; other rounds set only the final one. Symbol types are 1-based and frames
        // 0-based, hence the -1.
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            //如果是ChangeShow就將顯示出來的首張圖放到Plate上面
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate_frankenstein _plate = _slot_plate[i].GetComponentInChildren<cs_slot_plate_frankenstein>();
                _plate._vipMode = _vipMode;
                _plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
                _plate._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
            }
        }
        else
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate_frankenstein _plate = _slot_plate[i].GetComponentInChildren<cs_slot_plate_frankenstein>();
                _plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }

        _slots_result_data = slots_result_data;
        StartCoroutine("spinPlatePlane");
    }

    //開始摇盤
    protected override IEnumerator spinPlatePlane()
    {
        // The intro takes 4 seconds (2 + 1 + 1) before any reel moves. The menu gets a zero win
        // and play_bet*60, so a play_bet of 5 gives 300; the int cast applies to play_bet before
        // the multiplication.
        if (_freeSpinState == FREE_SPIN_FIRST)
        {
            _freeSpinState = FREE_SPIN_RUN;
            if (isPlayer())
            {
                _view.SetMenuInfo(0, (int)_slots_result_data.play_bet * 60, 60, _slots_result_data.play_bet);
                _view.ShowFreeSpinOpenAnim();
                yield return new WaitForSeconds(2.0f);
                _view.ShowPinkStyle();
                yield return new WaitForSeconds(1.0f);
                _view.HideFreeSpinOpenAnim();
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                _view.ShowOtherPinkStyle();
            }
        }

        bool bSquint = InquireSquint();
        bool fastSpin = _slots_result_data.fastspin;
        // indexOfCol tracks where the current column starts in _plate_id, so it always equals
        // _firstid[i].
        int indexOfCol = 0;
        for (int i = 0; i < _numOfCol.Length; i++)
        {
            for (int j = 0; j < _numOfCol[i]; j++)
            {
                cs_slot_plate_frankenstein _plate = _slot_plate[_plate_id[j + indexOfCol]].GetComponent<cs_slot_plate_frankenstein>();
                // Hides the icon on the middle-column cells that the current monster covers.
                _plate.hideicon = InquireIconHide(_freeSpinMosterType, _plate_id[j + indexOfCol]);
                // The squint effect applies only to the last column (i = 4), only outside free
                // spins and only on the player's machine. The light and sound run for each plate
                // of that column, and those plates use SpinAndSnowShow instead of Spin.
                if (i == _numOfCol.Length - 1 && bSquint && (_freeSpinState == FREE_SPIN_NONE) && isPlayer())
                {
                    //取消跑動，顯示特效
                    _view.ShowSquintLight();
                    _plate.SpinAndSnowShow(fastSpin);
                    PlaySoundByDefine(SOUND_SQUINT);
                }
                else
                    _plate.Spin(fastSpin);
            }
            indexOfCol += _numOfCol[i];
            // Columns start 0.15 s apart, so the last column starts 0.6 s after the first.
            yield return new WaitForSeconds(0.15f);
        }
    }

    private bool InquireIconHide(int freeSpinMosterType, int plateID)
    {
        bool bIconHide = false;
        // Maps the monster type to the result cells it covers in column 2 (IDs 7 to 10). Type 2
        // hides 7 and 8, type 3 hides 7 to 9, and type 4 hides 7 to 10. Any other type, including
        // 0, hides nothing.
        switch (freeSpinMosterType)
        {
            case 2:
                if (plateID == 7 || plateID == 8)
                    bIconHide = true;
                break;
            case 3:
                if (plateID == 7 || plateID == 8 || plateID == 9)
                    bIconHide = true;
                break;
            case 4:
                if (plateID == 7 || plateID == 8 || plateID == 9 || plateID == 10)
                    bIconHide = true;
                break;
        default:
            bIconHide = false;
            break;
        }
        return bIconHide;
    }

    //斜眼特效偵測，當第1Reel的某個mecha與第3Reel的某個mecha符號相同時
    private bool InquireSquint()
    {
        // Becomes true when any result cell of column 0 (IDs 0 to 2) and any of column 2 (IDs 7 to
        // 10) hold raw symbol type 2. The loop keeps running after a match, but the result cannot
        // change back.
        bool bSquint = false;
        bool bReel1Mecha = false;
        bool bReel3Mecha = false;
        int iCol = 0;

        int[] source_symbol_types = _slots_result_data.source_symbol_types;
        // An empty result logs an error and counts as no squint.
        if (source_symbol_types.Length == 0)
        {
            Debug.LogError("_slots_result_data.source_symbol_types 長度為0");
            return false;
        }

        for (int i = 0; i < _numOfCol.Length; i++)
        {
            for (int j = 0; j < _numOfCol[i]; j++)
            {
                int iPlateID = _plate_id[j + iCol];
                // Extra plates have no entry in the result array, so they are skipped.
                if (iPlateID >= 18)
                    continue;

                if (i == 0 && source_symbol_types[iPlateID] == 2)
                    bReel1Mecha = true;
                if (i == 2 && source_symbol_types[iPlateID] == 2)
                    bReel3Mecha = true;
                if (bReel1Mecha && bReel3Mecha)
                {
                    bSquint = true;
                }
            }
            iCol += _numOfCol[i];
        }

        return bSquint;
    }

    //是否滿輪怪
    private bool InquireAllPlate()
    {
        bool bAllPlate = false;
        // True only when every entry is symbol type 15, so one other symbol prevents the
        // full-board show. An empty array also returns true, because a count of 0 equals a length
        // of 0.
        int iSymbolCount = 0;

        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_slots_result_data.source_symbol_types[i] == 15)
                iSymbolCount++;
        }
        if (iSymbolCount == _slots_result_data.source_symbol_types.Length)
            bAllPlate = true;

        return bAllPlate;
    }

    public override void SlotStop(int plateIndex = -1)
    {
        // Each plate reports its stop here. The round finishes when the count reaches MAX_PLATE
        // (23), and afterStop resets the count.
        _stop_conut++;
        playSound_reelStop();

        if (_stop_conut >= MAX_PLATE)
        {
            GameStateSubject.Instance.SubjectNotify(1015, null);

            if (isPlayer())
            {
                _view.HideSquintLight();
            }
            // After the last stop, a monster bitfield show (ShowTypeSize > 0) takes priority, then
            // the change show, then a direct afterStop. Each path ends in afterStop.
            if (_slots_result_data.ShowTypeSize > 0)
            {
                StartCoroutine(playSpecailShowTypeAnimation());
            }
            else
            {
                if (_isChangeShowSlot && _slots_result_data.vipAnim > 0)
                {
                    StartCoroutine(PlayChangeShow(isPlayer(), false));
                }
                else
                    afterStop();
            }
        }
    }

    protected override void afterStop()
    {
        // The callback is cleared after one use, so a later afterStop in the same round cannot
        // fire it again.
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        // Notifies observers with event 999 and the list [seat ID, win value].
        ArrayList arrayList = new ArrayList();
        arrayList.Add(_seat_id);
        arrayList.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify(999, arrayList);

        //在freespin轉動時，更新proctol與內外圍分數
        if (_freeSpinState == FREE_SPIN_RUN)
        {
            _view.SetMenuInfo(_slots_result_data.win_line_value, (int)_slots_result_data.play_bet * 60, 60, _slots_result_data.play_bet);
        }

        // The first matching case sets _animation_name, in this order: scatter, special_event 1,
        // special_event 2, big win, free spin, player auto spin, then the default. Only the
        // player's default branch and the no-win branch send action 9 here; the two ThenSend
        // animations send it when they finish.
        if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0)
        {
            if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
            {
                if (isPlayer())
                {
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                }

                if (_slots_result_data.scatter)
                {
                    _animation_name = "playFreeSpinAnimationThenSend";

                    if (isPlayer())
                        playSlotAnimation(800);
                }
                else if (_slots_result_data.special_event == 1)
                {
                    _animation_name = "playFullPrizeAnimation";

                    changeState((int)SlotState.JACKPOT_WIN);
                    playSound_winJackpot();

                    if (isPlayer())
                        playSlotAnimation(1300);
                }
                else if (_slots_result_data.special_event == 2)
                {
                    _animation_name = "playFullPrizeAnimation";

                    changeState((int)SlotState.SUPER_WIN);
                    playSound_winLine();

                    if (isPlayer())
                        playSlotAnimation(1200);
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullPrizeAnimation";

                    changeState((int)SlotState.BIG_WIN);
                    playSound_winLine();

                    if (isPlayer())
                        playSlotAnimation(1100);
                }
                else if (_is_free_spin)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else
                {
                    _animation_name = "playFullPrizeAnimation";

                    if (isPlayer()) {
                        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);

                        playSound_winLine();
                        playSlotAnimation(600);
                    }
                }

                _run_prize_animation = true;
            }
        }
        else
        {
            if (isPlayer())
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        // The multiplier coin shows only on the player's machine for a winning round whose
        // FreeSpinMultiple is above 1, for example 2.
        if (isPlayer() && _slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0)
            showGetMultipleCoin();

        // Resets the stop counter for the next spin.
        _stop_conut = 0;
    }

    protected override IEnumerator playFullPrizeAnimation()
    {
        //滿盤表演
        if (InquireAllPlate() && _bAllPlatePlayTime == false && isPlayer())
        {
            _view.OpenAllPlate();
            yield return new WaitForSeconds(3.5f);
            _view.CloseAllPlate();
            _bAllPlatePlayTime = true;
        }
       
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
        }

        // win_line_number sizes the array, so win_line_datas must hold at least that many entries.
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;

        yield return new WaitForSeconds(0.8f);

        // The win is expressed as a multiple of the total stake. For example, bet 10 × 25 lines ×
        // 1 = 250, and a win of 5000 gives 20, which shows the lightning plate when
        // copper_big_win_mul is 20 or lower.
        double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
        double mul = _slots_result_data.win_line_value / total_bet;

        if (isPlayer() && mul >= _machineConfig.copper_big_win_mul)
        {
            _view.ShowLightningPlate();
            yield return new WaitForSeconds(1.15f);
        }
        //把所中獎線畫出來
        for (int i = 0; i < win_line.Length; i++)
        {
            showPrizelLine(win_line[i]);
        }
        yield return new WaitForSeconds(1.1f);

        for (int i = 0; i < win_line.Length; i++)
        {
            hidePrizelLine(win_line[i]);
        }
        if (isPlayer() && mul >= _machineConfig.copper_big_win_mul)
        {
            _view.HideLightningPlate();
        }

        // Each line takes its turn: its winning plates are hidden while the prize layer shows
        // them, then restored, for about 4 s per line (3.5 + 0.5). Other seats show the prize
        // without a VIP animation.
        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];
            for (int j = 0; j < line_data.win_symbol_number; j++)
                _slot_plate[line_data.win_locIDs[j]].SetActive(false);

            if (isPlayer())
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
            else
                getCsSlotPrizeManager().showPrize(i, (int)VIPAnimType.None);

            showPrizelLine(win_line[i]);
            yield return new WaitForSeconds(3.5f);
            hidePrizelLine(win_line[i]);
            getCsSlotPrizeManager().hidePrize(i);

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            getCsSlotPrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(0.8f);
            getCsSlotPrizeManager().hideAllReelPrize();
        }

        _run_prize_animation = true;
    }

    private IEnumerator playSpecailShowTypeAnimation()
    {
        bool bChangeShow = _isChangeShowSlot && _slots_result_data.vipAnim > 0;

        // For non-players no monster show plays; afterStop is called at once for a round with
        // ShowTypeSize > 0.
        if (isPlayer())
        {
            int iCnt;
            long icol;
            long[] icolofshow = new long[3];
            // Three 4-bit fields are read from showdata: bits 11 to 14, 7 to 10 and 3 to 6, each
            // shifted down to a value from 0 to 15.
            long[] col = { 0x7800, 0x780, 0x78 };
            int[] bit_right = { 11, 7, 3 };

            long showdata = _slots_result_data.ShowDataB[(int)ShowDataIndex.MonsterShow];
            //出現HOWL LAUGH怪獸獸
            if (_tempMosterType != showdata)
            {
                _tempMosterType = showdata;

                PlayLightning();

                _view.CloseAllMonster();
                for (iCnt = 0; iCnt < 3; iCnt++)
                {
                    icolofshow[iCnt] = showdata & col[iCnt];
                    if (icolofshow[iCnt] > 0)
                    {
                        icolofshow[iCnt] = icolofshow[iCnt] >> bit_right[iCnt];
                        icol = icolofshow[iCnt];

                        // Field values 12, 14 and 15 select monster types 2, 3 and 4. A later
                        // field overrides an earlier one, and if no field matches, the previous
                        // type stays. For example, showdata 0x7000 gives a first field of 14, so
                        // type 3.
                        switch (icol)
                        {
                            case 12:
                                _freeSpinMosterType = 2;
                                break;
                            case 14:
                                _freeSpinMosterType = 3;
                                break;
                            case 15:
                                _freeSpinMosterType = 4;
                                break;
                            default:
                                break;
                        }
                    }
                }

                _view.ShowMosterByType(_freeSpinMosterType);
                _view.PlayIdleAction(_freeSpinMosterType);
                PlaySoundByDefine(SOUND_FREESPIN_INTO_LIGHTNING);

                // The total wait before afterStop is 3 s (1.36 + 1.64). With a change show, the
                // howl here replaces the one PlayChangeShow would play, hence isWithSpecialShow is
                // true.
                yield return new WaitForSeconds(1.36f);
                PlaySoundByDefine(SOUND_HOWL);
                _view.PlayShakeEffect();

                if (bChangeShow)
                {
                    StartCoroutine(PlayChangeShow(isPlayer(), true));
                }
                else
                {
                    yield return new WaitForSeconds(1.64f);
                    afterStop();
                }
            }
            else
            {
                if (bChangeShow)
                {
                    StartCoroutine(PlayChangeShow(isPlayer(), false));
                }
                else
                    afterStop();
            }
        }
        else
            afterStop();
    }

    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        //滿盤表演
        if (InquireAllPlate() && _bAllPlatePlayTime == false && isPlayer())
        {
            _view.OpenAllPlate();
            yield return new WaitForSeconds(3.5f);
            _view.CloseAllPlate();
            _bAllPlatePlayTime = true;
        }

        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }

        yield return new WaitForSeconds(0.1f);

        bool fastSpin = _slots_result_data.fastspin;
        // Lines flash twice, or once on a fast spin, and each flash stays shown for 0.45 s.
        for (int i = 0; i < (fastSpin ? 1 : 2); i++)
        {
            //把所中獎線畫出來
            for (int j = 0; j < win_line.Length; j++)
            {
                showPrizelLine(win_line[j]);
            }
            yield return new WaitForSeconds(0.45f);

            for (int j = 0; j < win_line.Length; j++)
            {
                hidePrizelLine(win_line[j]);
            }
        }

        if (GameConfig.DEBUG)
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");

        // Action 9 is sent only after the flashes, and only from the player's machine.
        if(isPlayer())
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

    protected override IEnumerator playFreeSpinAnimationThenSend()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        // Started without waiting, so it runs alongside the flashes below.
        StartCoroutine(hideReelEffect(0.5f));

        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < 2; i++)
            {
                //把所中獎線畫出來
                for (int j = 0; j < win_line.Length; j++)
                {
                    showPrizelLine(win_line[j]);
                }
                yield return new WaitForSeconds(0.45f);

                for (int j = 0; j < win_line.Length; j++)
                {
                    hidePrizelLine(win_line[j]);
                }
            }
            yield return new WaitForSeconds(0.2f);
        }

        // The scatter plates stay hidden while prize 0 plays over them for 1.7 s, then they are
        // restored.
        SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
        for (int i = 0; i < Scatter_data.loc.Length; i++)
            _slot_plate[Scatter_data.loc[i]].SetActive(false);

        //播放定點圖示動畫
        PlaySoundByDefine(SOUND_LAUGHTER);
        getCsSlotPrizeManager().showPrize(0);

        yield return new WaitForSeconds(1.7f);
        getCsSlotPrizeManager().hidePrize(0);

        for (int i = 0; i < Scatter_data.loc.Length; i++)
            _slot_plate[Scatter_data.loc[i]].SetActive(true);

        yield return new WaitForSeconds(0.8f);

        if (GameConfig.DEBUG)
            Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");

        if (isPlayer())
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

    //bugID 4937/顯示怪獸場景
    public override void setSpecialShow()
    {
        // Switches to the blue style and resets all monster and free-spin state; _bFreeSpinEnd
        // makes the next initSlotState close the monsters.
        _view.ShowBlueStyle();
        _bFreeSpinEnd = true;
        _freeSpinMosterType = 0;
        _tempMosterType = 0;
        _freeSpinState = 0;
    }

    protected override IEnumerator hideReelEffect(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // sound_once is set here and cleared again by ForceShowPrize.
        if (isPlayer() && !sound_once)
        {
            sound_once = true;
        }
        getCsSlotPrizeManager().changeAllReelPrize();

        yield return new WaitForSeconds(0.4f);
        getCsSlotPrizeManager().hideAllReelPrize();
    }

    //判斷是否播chane show 的流程
    protected IEnumerator PlayChangeShow(bool isPlayer, bool isWithSpecialShow)
    {
        if (isPlayer)
        {
            // With isWithSpecialShow the howl has already played in playSpecailShowTypeAnimation,
            // so it is skipped here, as is the speed-line reset at the end.
            if (!isWithSpecialShow)
            {
                _view.PlayHowlAndIdleAction(_freeSpinMosterType);
                PlaySoundByDefine(SOUND_HOWL);
            }
            _needShowVipEndAnim = true;
            // Entries other than -1 mark replaced cells. Index i is the plate ID, so
            // _slot_plate[i] is hidden while its replacement animates.
            int[] _replaceAry = _vipShow.getReplaceSymbolAry();
            yield return new WaitForSeconds(0.75f);
            //播放變換符號爆炸
            _vipShow.showTrueSymbolAnim();
            yield return new WaitForSeconds(0.25f);
            for (int i = 0; i < _replaceAry.Length; i++)
            {
                if (_replaceAry[i] != -1)
                {
                    _slot_plate[i].SetActive(false);
                }
            }

            yield return new WaitForSeconds(3.0f);
            _vipShow.hideTrueSymbolLayer();
            // All plates return and switch to their final end symbol. The whole show takes 5 s
            // (0.75 + 0.25 + 3 + 1) before afterStop.
            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].SetActive(true);
                _slot_plate[i].GetComponentInChildren<Plate>().changeFinalEndPlate();
            }

            yield return new WaitForSeconds(1.0f);
            if (!isWithSpecialShow){
                _view.ResetMosterSpeedLineStartDelay();
            }
            afterStop();
        }
        else
            afterStop();
    }

    //支持禮包功能，強制秀禮包
    public override void ForceShowPrize(GameObject objPlate)
    {
        // IndexOf returns -1 when objPlate is not in _slot_plate.
        int index = System.Array.IndexOf(_slot_plate, objPlate);
        int finalPlateIndx = _cs_slot_prize_manager.getFinalplateIndex();

        // When the player's final plate is reached with an AmounPayCount from 1 to
        // amountPay1ShowNum − 1, sound_once and the final plate index are reset.
        if (isPlayer() &&  index == finalPlateIndx && _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < _machineConfig.amountPay1ShowNum)
        {
            sound_once = false;
            _cs_slot_prize_manager.resetFinalplateIndex();
        }
        _cs_slot_prize_manager.showReelPrizeLayer(index);
    }

    private void PlaySoundByDefine(int defID)
    {
        if (isPlayer())
        {
            // Only the player's machine plays effect sounds; for example, SOUND_HOWL plays
            // bonus_3.
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", defID));
        }
    }

    public override void bindSlotVipAnimManager()
    {
        // Must run after initPlate, because it copies positions from _slot_plate.
        GameObject loadVipItem = cs_main.getInstance.getCsAM.GameBundle.GetGameObject(SlotRequest.Key.vipAnim.ToString());
        GameObject vipItem = (GameObject)Instantiate(loadVipItem);
        vipItem.transform.parent = gameObject.transform;
        vipItem.transform.localScale = Vector3.one;
        vipItem.transform.localPosition = new Vector3(0, 0, -25);
        vipItem.transform.name = "_vipShow_object";
        _vipShow = vipItem.transform.GetComponent<cs_vipShow_base>();
        _vipShow.initData(_slot_id);
        _vipShow.initShow();
        
        // Only the 18 result cells get an animation position, indexed by plate ID.
        for (int i = 0; i < 18; i++)
        {
            _vipShow._animPos[i] = _slot_plate[i].transform.localPosition;
        }
    }

    //怪物替換前閃電表演
    private void PlayLightning()
    {
        // The effect hides itself 1.5 s later through CloseLightning.
        _view.ShowMosterChangeEffect();
        StartCoroutine("CloseLightning");
    }

    IEnumerator CloseLightning()
    {
        yield return new WaitForSeconds(1.5f);
        _view.HideMosterChangeEffect();
    }
}
