/*
 * Runs one slot board on top of cs_slot_manager. It builds the plate grid, starts and stops the
 * reels, picks a prize animation from each spin result, and runs the free-spin and big-wild
 * effects. initPlate has to run before Start, because Start reads the plates and start frames that
 * initPlate stores in order to place big wilds on the opening board. runSlot records a result,
 * resets state, picks an end callback and launches spinPlatePlane; each stopping plate calls
 * SlotStop, and once every plate has stopped, afterStop fires the callback and names the prize
 * coroutine to run. The coroutines share _slots_result_data and hide plates while they play,
 * restoring them before they end; the StopAllCoroutines call in initSlotState cuts any of them
 * short on the next spin.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using System.Collections;
using System.Collections.Generic;

public class cs_slot_manager_richdiva : cs_slot_manager
{
    /// <summary>
    /// Vertical local offset given to each big-wild full-body object relative to the plate it is
    /// parented under; getBigWildDiffY exposes the same value.
    /// </summary>
    private const float _BIG_WILD_DIFF_Y = -162f;

    public float getBigWildDiffY { get { return _BIG_WILD_DIFF_Y; } }

    /// <summary>
    /// Set only when the background chain in showEffectBackground reaches its end. runSlot checks
    /// it, so a free spin that starts before that point switches every effect and background on at
    /// once. Being private, nothing outside this class clears it.
    /// </summary>
    private bool _isFreeSpinAnimationFinish;
    /// <summary>
    /// Symbol types (1-based) of the opening board, kept by initPlate for Start and read in groups
    /// of four, one group per column's result cells.
    /// </summary>
    private int[] _start_frame;

    private GameObject _fullBodyObj;
    /// <summary>
    /// One clone of the fever object's free_spin_effect per column, created in Start and indexed by
    /// column.
    /// </summary>
    private GameObject[] _free_spin_effect = new GameObject[5];
    /// <summary>
    /// Number of the next back_N child that showEffectBackground switches on; it runs from 1 to 6
    /// and goes back to 1 when the chain ends.
    /// </summary>
    private int effectCount = 1;
    private string effectString = string.Empty;

    /// <summary>
    /// Clones the free-spin effect once per column, with x from OP_X + OFF_X * column and y copied
    /// from the template, and hides each clone along with all of its background children. It then
    /// caches the fullBody template. If initPlate has already stored start frames, it puts a
    /// full-body big wild on the first plate of every column whose four start symbols are all 1:
    /// for column c it checks _start_frame[4c..4c+3] and attaches the object to plate 4c.
    /// </summary>
    private void Start()
    {
        Transform effect = cs_slot_main.getInstance.feverObject.transform.Find("free_spin_effect");

        for (int i = 0; i < _width; i++)
        {
            GameObject free_spin_effect = Instantiate(effect.gameObject) as GameObject;
            free_spin_effect.transform.parent = transform;
            free_spin_effect.transform.localPosition = new Vector3(OP_X + OFF_X * i, effect.localPosition.y, 0);
            free_spin_effect.transform.localScale = Vector3.one;
            _free_spin_effect[i] = free_spin_effect;
            free_spin_effect.SetActive(false);

            Transform backgroundParent = free_spin_effect.transform.Find("background");

            // An effect without a background child is still kept; only the child reset is skipped.
            if (backgroundParent == null)
                continue;

            for (int j = 0; j < backgroundParent.childCount; j++)
            {
                Transform children = backgroundParent.GetChild(j);
                children.gameObject.SetActive(false);
            }
        }

        _fullBodyObj = cs_slot_main.getInstance.feverObject.transform.Find("fullBody").gameObject;

        // Null when Start runs before initPlate, in which case no opening big wild is placed.
        if (_start_frame != null)
        {
            for (int i = 0; i < _start_frame.Length; i += 4)
            {
                if (_start_frame[i] == 1 && _start_frame[i + 1] == 1 && _start_frame[i + 2] == 1 && _start_frame[i + 3] == 1)
                {
                    CreateFullBody(_slot_plate[i]);
                }
            }
        }
    }

    /// <summary>
    /// Reads the bet's slot id and its VIP change-show settings, then creates _width * _height
    /// plates from obj. Each plate gets a cs_slot_plate_richdiva carrying its column number and
    /// sits at OP_X + OFF_X * column, OP_Y + OFF_Y * row. Plate ids 0 to 19 are result cells and
    /// start on start_frame; the other ids get a random frame.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {

        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        _isVipSlot = cs_xml_data.getInstance.isVipSlot(_slot_id) > 0 ? true : false;
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);

        cs_changeshow_data_xml changeshow_setting = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        if (changeshow_setting != null)
        {
            // _vipMode is read later: mode 2 changes how spinPlatePlane spins the plates, and mode
            // 4 makes SlotStop reveal big wilds during a VIP free spin.
            _vipMode = changeshow_setting.getShowType;
        }

        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[MAX_PLATE];

        // Maps grid position (column * _height + row) to plate id. With five rows, row 0 of column
        // c is the extra plate 20 + c and rows 1 to 4 are result cells 4c to 4c + 3; for example
        // column 2 reads entries 10 to 14, which are 22, 8, 9, 10, 11. Because plates are stored
        // by id, _slot_plate[n] is result cell n for every n below 20.
        _plate_id = new int[] { 20, 0, 1, 2, 3, 21, 4, 5, 6, 7, 22, 8, 9, 10, 11, 23, 12, 13, 14, 15, 24, 16, 17, 18, 19 };

        for (int i = 0; i < _width; i++)
        {
            for (int k = 0; k < _height; k++)
            {

                float x = OP_X + OFF_X * i;
                float y = OP_Y + OFF_Y * k;

                GameObject p = (GameObject)Instantiate(obj);
                p.AddComponent<cs_slot_plate_richdiva>();
                p.transform.parent = gameObject.transform;

                int z = 0;
                p.transform.localPosition = new Vector3(x, y, z);
                p.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                int plate_id = _plate_id[i * _height + k];

                p.transform.name = "plate_" + plate_id;
                p.GetComponent<cs_slot_plate_richdiva>().addCycleNum(i);

                _slot_plate[plate_id] = p;

                IconSprite _Iconsprite = p.GetComponent<IconSprite>();
                if (plate_id < 20)
                {
                    // Result symbol types are 1-based and frames are 0-based, so type 1 shows
                    // frame 0.
                    _Iconsprite.SetFrame(start_frame[plate_id] - 1);
                }
                else
                {
                    // Random.Range with int arguments excludes the upper bound, so the frame lies
                    // in 0 to symbol_type_num - 1.
                    int frame = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    _Iconsprite.SetFrame(frame);
                }

                // Positions are appended in loop order, which visits cells 0 to 19 in increasing
                // order, so each list index matches its result cell id.
                if (plate_id < 20)
                {
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(x, y, 0));
                }
            }
        }

        getCsSlotPrizeManager().seatID = _seat_id;

        // Stored last so that Start, if it runs after this, can build big wilds for the opening
        // board.
        _start_frame = start_frame;
    }

    #region Slot

    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        _slots_result_data = null;
        _is_free_spin = free_spin;

        // A free spin that arrives before the background chain has finished turns on every effect
        // and back_1 to back_6 straight away, instead of stepping them in.
        if (_is_free_spin && !_isFreeSpinAnimationFinish)
        {
            for (int i = 0; i < _free_spin_effect.Length; i++)
            {
                _free_spin_effect[i].SetActive(true);
                for (int j = 1; j < 7; j++)
                {
                    string str = string.Format("background/back_{0}", j);
                    _free_spin_effect[i].transform.Find(str).gameObject.SetActive(true);
                }
            }
        }

        // initSlotState calls StopAllCoroutines, so it must run before spinPlatePlane and the VIP
        // coroutine are started below, or it would stop them too.
        initSlotState();

        hideAllLine();

        if (!_is_free_spin)
        {
            _spinEndCallback = onSpinComplete;

            // special_event 1 swaps the end callback for its jackpot variant, in both normal and
            // free spins.
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = onJackpotSpinComplete;
            }
        }
        else
        {
            _spinEndCallback = onFreeSpinComplete;

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = onJackpotFreeSpinComplete;
            }
        }

        getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
        {
            _vipShow.registerVipShow(slots_result_data);
        }

        // Normal VIP packets also pass the first-pass symbols and the VIP mode into each plate;
        // otherwise only the final frame is set. Index i is both the result cell and the plate id,
        // following the _plate_id layout.
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate p = _slot_plate[i].GetComponent<cs_slot_plate>();
                p._vipMode = _vipMode;
                p._final_plate = slots_result_data.source_symbol_types[i] - 1;
                p._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
            }
        }
        else
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate p = _slot_plate[i].GetComponent<cs_slot_plate>();
                int frame_num = slots_result_data.source_symbol_types[i] - 1;
                p._final_plate = frame_num;
            }
        }

        // Assigned only after every plate has its final frame and just before spinPlatePlane
        // starts, which reads the fast-spin flag from it.
        _slots_result_data = slots_result_data;
        StartCoroutine("spinPlatePlane");

        if (_isChangeShowSlot)
        {
            StartCoroutine(playVipSubAnimation(isPlayer()));
        }
    }

    /// <summary>
    /// Clears the previous spin's presentation. If a prize layer is up, every plate a prize
    /// animation hid is reactivated and the lines and prize layers are cleared. For the local
    /// player's VIP slot, the VIP layer is reset and plate scales are restored. StopAllCoroutines
    /// then ends any prize, VIP or spin coroutine still running on this component.
    /// </summary>
    public override void initSlotState()
    {
        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;

            for (int i = 0; i < MAX_PLATE; ++i) _slot_plate[i].SetActive(true);
            hideAllLine();

            getCsSlotPrizeManager().clearPrizeLayer();
            getCsSlotPrizeManager().clearReelPrizeLayer();
        }

        if (_isChangeShowSlot && isPlayer())
        {
            _vipShow.hideVipAnimLayer();
            _vipShow.reset();

            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].transform.localScale = Vector3.one;
            }
        }

        StopAllCoroutines();

        _animation_name = string.Empty;
    }

    /// <summary>
    /// Called once per stopping plate. _stop_conut counts these calls, and the end logic runs once
    /// the count reaches _width * _height, for example on the 25th call for a 5 by 5 grid;
    /// afterStop sets the count back to 0.
    /// </summary>
    public override void SlotStop(int plateIndex = -1)
    {
        _stop_conut++;

        playSound_reelStop(-1);

        if (_stop_conut >= _width * _height)
        {
            GameStateSubject.Instance.SubjectNotify((int)GameState.SLOT_END_ALL_STATE, null);

            // During a free spin with VIP animation, mode 4 waits for the big wild reveal before
            // afterStop. Mode 0 and every other mode go straight on.
            if (_isChangeShowSlot && _slots_result_data.vipAnim > 0 && _is_free_spin)
            {
                switch (_vipMode)
                {
                    case 0:
                    default:
                        {
                            afterStop();
                        }
                        break;

                    case 4:
                        {
                            StartCoroutine(playVipAction_mode1(isPlayer()));
                        }
                        break;
                }
            }
            else
            {
                afterStop();
            }
        }
    }

    /// <summary>
    /// Waits 0.5 s. For the local player it then shows the big wilds and waits 0.8 s more; for
    /// other seats it starts playOtherPlayersVipAction in parallel. After a further 1.0 s it calls
    /// afterStop, so the stop is delayed by 2.3 s for the local player and 1.5 s for others, by
    /// which time the other-seat coroutine (1.3 s in) has sent its closing notice.
    /// </summary>
    protected override IEnumerator playVipAction_mode1(bool isPlayer)
    {
        yield return new WaitForSeconds(0.5f);

        if (isPlayer)
        {
            CheckNeedCreateBigWild();
            yield return new WaitForSeconds(0.8f);
        }
        else
        {
            StartCoroutine(playOtherPlayersVipAction());
        }

        yield return new WaitForSeconds(1.0f);

        afterStop();
    }

    /// <summary>
    /// Brackets the big-wild reveal for another seat with two PLAY_VIP_SUB_ACTION notices carrying
    /// seat, slot and a flag: true before the reveal and false 0.8 s later. RemoveAt(2) followed by
    /// Add keeps the flag in third place.
    /// </summary>
    protected override IEnumerator playOtherPlayersVipAction()
    {
        ArrayList args = new ArrayList();
        args.Add(_seat_id);
        args.Add(_slot_id);
        args.Add(true);
        GameStateSubject.Instance.SubjectNotify((int)GameState.PLAY_VIP_SUB_ACTION, args);

        CheckNeedCreateBigWild();
        yield return new WaitForSeconds(0.8f);

        args.RemoveAt(2);
        args.Add(false);
        GameStateSubject.Instance.SubjectNotify((int)GameState.PLAY_VIP_SUB_ACTION, args);
    }

    /// <summary>
    /// Checks only the first cell of each group of four (indexes 0, 4, 8 and so on). Where that
    /// cell's type is 1, it puts a full-body object on that plate and plays its showBigWild state;
    /// the sound plays only for the local player. Unlike Start and playFullPrizeAnimation, it does
    /// not check the other three cells of the column.
    /// </summary>
    private void CheckNeedCreateBigWild()
    {
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i += 4)
        {
            if (_slots_result_data.source_symbol_types[i] == 1)
            {
                GameObject obj = CreateFullBody(_slot_plate[i]);

                Animator animator = obj.transform.GetComponent<Animator>();

                if (animator != null)
                {
                    animator.Play("showBigWild");

                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 2), false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clones the cached fullBody template under plateObj, so hiding that plate also hides the
    /// clone, and offsets it by _BIG_WILD_DIFF_Y on y and -2 on z.
    /// </summary>
    private GameObject CreateFullBody(GameObject plateObj)
    {
        GameObject full = Instantiate(_fullBodyObj) as GameObject;
        full.transform.parent = plateObj.transform;
        full.transform.localScale = Vector3.one;
        full.transform.localPosition = new Vector3(0, _BIG_WILD_DIFF_Y, -2);
        full.SetActive(true);

        return full;
    }

    /// <summary>
    /// Fires and clears the end callback so it runs once per spin, then posts the seat's win value.
    /// It then picks the coroutine name for _animation_name in this priority: amount-pay overlay,
    /// bonus, scatter, jackpot (special_event 1), overall prize (2), big win, and finally a plain
    /// line win. For the local player, a spin with no win and a manual non-free-spin line win both
    /// send action 9 here; the other branches do not send it in this method.
    /// </summary>
    protected override void afterStop()
    {
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        ArrayList args = new ArrayList();
        args.Add(_seat_id);
        args.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify((int)GameState.UPDATE_STATE_SCORE, args);

        // A threshold of 0 disables the overlay path. Reaching a nonzero threshold starts the
        // overlay coroutine directly and also names the full prize animation.
        if (_slots_result_data.AmounPayCount >= cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum && cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum != 0)
        {
            StartCoroutine("playOverlayAnimationThenSend");
            _animation_name = "playFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
            playSound_winOverall();
        }
        else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0)
        {
            if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
            {
                //有玩到產生中獎時將背景音樂關閉

                if (isPlayer())
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

                if (_slots_result_data.bonus)
                {
                    _animation_name = "playBonusAnimationThenSend";

                    playSound_winBonus();

                    // special_event 5 and 6 pick the two bonus states; any other value keeps the
                    // bonus animation without a state change.
                    if (_slots_result_data.special_event == 5)
                    {
                        changeState((int)SLOT_STATE.RICH_DIVA_FULL_BONUS);
                        if (isPlayer())
                            playSlotAnimation((int)SlotAnimationCheckID.CHECK_SUPERBONUS);
                    }
                    else if (_slots_result_data.special_event == 6)
                    {
                        changeState((int)SLOT_STATE.RICH_DIVA_GOLDEN_BONUS);
                        if (isPlayer())
                            playSlotAnimation((int)SlotAnimationCheckID.CHECK_FULLSUPERBONUS);
                    }
                }
                else if (_slots_result_data.scatter)
                {
                    _animation_name = "playFreeSpinAnimationThenSend";

                    playSound_winScatter();

                    if (isPlayer())
                        playSlotAnimation((int)SlotAnimationCheckID.CHECK_FREESPIN);
                }
                else if (_slots_result_data.special_event == 1)
                {
                    _animation_name = "playFullPrizeAnimation";

                    changeState((int)SLOT_STATE.JACKPOT);

                    playSound_winJackpot();

                    if (isPlayer())
                        playSlotAnimation((int)SlotAnimationCheckID.CHECK_LINE);
                }
                else if (_slots_result_data.special_event == 2)
                {
                    _animation_name = "playFullPrizeAnimation";

                    changeState((int)SLOT_STATE.OVERALL_PRIZE);

                    playSound_winLine();

                    if (isPlayer())
                        playSlotAnimation((int)SlotAnimationCheckID.CHECK_SUPERRICH);
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullPrizeAnimation";

                    changeState((int)SLOT_STATE.BIG_WIN);

                    playSound_winLine();

                    if (isPlayer())
                        playSlotAnimation((int)SlotAnimationCheckID.CHECK_BIGPRIZE);
                }
                else
                {
                    // A plain line win in free spin or auto spin uses the line prize coroutine. A
                    // manual spin uses the full prize animation and, for the local player, sends
                    // action 9 first.
                    if (_is_free_spin)
                    {
                        _animation_name = "playLinePrizeAnimationThenSend";

                        playSound_winLine();
                    }
                    else
                    {
                        if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                        {
                            //AutoSpin
                            _animation_name = "playLinePrizeAnimationThenSend";

                            playSound_winLine();
                        }
                        else
                        {
                            _animation_name = "playFullPrizeAnimation";

                            if (isPlayer())
                            {
                                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                                playSound_winLine();
                                playSlotAnimation((int)SlotAnimationCheckID.CHECK_OTHER);
                            }
                        }
                    }
                }

                _run_prize_animation = true;

                if (isPlayer())
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
            }
        }
        else
        {
            if (isPlayer())
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        // The multiplier coin effect needs both a multiplier above 1 and a nonzero win, and shows
        // only for the local player.
        if (isPlayer() && (_slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0))
        {
            showGetMultipleCoin();
        }

        // Resetting here readies the count for the next spin's SlotStop calls.
        _stop_conut = 0;
    }

    /// <summary>
    /// When there are winning lines, blinks them all together twice (0.25 s on, 0.2 s off). It then
    /// hides the bonus cells listed in win_bonus_data.loc while prize 0 plays for 1.7 s, shows them
    /// again and holds for 1.8 s. With lines the run lasts 0.1 + 0.9 + 0.5 + 1.7 + 1.8 = 5.0 s;
    /// without lines it lasts 3.5 s.
    /// </summary>
    protected override IEnumerator playBonusAnimationThenSend()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        // The reel prize effect is hidden 0.5 s in, running in parallel with the line blinking.
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }

        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);

            int count = 0;

            while (count < 2)
            {
                for (int i = 0; i < win_line.Length; i++)
                {
                    showPrizelLine(win_line[i]);
                }

                yield return new WaitForSeconds(0.25f);

                for (int i = 0; i < win_line.Length; i++)
                {
                    hidePrizelLine(win_line[i]);
                }

                yield return new WaitForSeconds(0.2f);

                count++;
            }

            yield return new WaitForSeconds(0.5f);
        }

        SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;

        for (int i = 0; i < bonus_data.loc.Length; i++)
        {
            _slot_plate[bonus_data.loc[i]].SetActive(false);    // 隱藏要消失的Bonus
        }

        getCsSlotPrizeManager().showPrize(0);

        yield return new WaitForSeconds(1.7f);                  // 等特效播放完

        getCsSlotPrizeManager().hidePrize(0);

        for (int i = 0; i < bonus_data.loc.Length; i++)
        {
            _slot_plate[bonus_data.loc[i]].SetActive(true);     // 顯示要消失的Bonus
        }

        yield return new WaitForSeconds(1.8f);

    }

    /// <summary>
    /// Blinks all lines twice, shows any reel prizes for 1 s, then steps through each winning line.
    /// Each line's cells are hidden while its prize layer plays and the line blinks three times
    /// (0.3 s on, 0.5 s off, 2.4 s in total); the cells are then restored, with a 0.5 s gap before
    /// the next line.
    /// </summary>
    protected override IEnumerator playFullPrizeAnimation()
    {
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
        }

        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        yield return new WaitForSeconds(0.1f);

        int count = 0;
        while (count < 2)
        {
            for (int i = 0; i < win_line.Length; i++)
            {
                showPrizelLine(win_line[i]);
            }

            yield return new WaitForSeconds(0.25f);

            for (int i = 0; i < win_line.Length; i++)
            {
                hidePrizelLine(win_line[i]);
            }

            yield return new WaitForSeconds(0.2f);

            count++;
        }

        yield return new WaitForSeconds(0.2f);

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            getCsSlotPrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1.0f);
            getCsSlotPrizeManager().hideAllReelPrize();
        }

        // Collects the first cell index of each column whose four result symbols are all 1,
        // meaning the column holds a full big wild.
        List<int> big_wild_loc = new List<int>();


        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i += 4)
        {
            int[] data = _slots_result_data.source_symbol_types;

            if (data[i] == 1 &&
                data[i + 1] == 1 &&
                data[i + 2] == 1 &&
                data[i + 3] == 1
                )
            {
                big_wild_loc.Add(i);
            }
        }

        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                // Type 0 is symbol 1, the wild. Non-wild cells are simply hidden. A wild cell
                // stays visible unless its column is a full big wild; in that case all four plates
                // of the column are hidden, and the full-body object on the first plate goes with
                // them.
                int type = _slots_result_data.source_symbol_types[line_data.win_locIDs[j]] - 1;

                if (type != 0)
                {
                    _slot_plate[line_data.win_locIDs[j]].SetActive(false);
                    continue;
                }

                // Integer division rounds down to the column's first cell: cell 9 gives 9 / 4 * 4
                // = 8, so plates 8 to 11.
                int hideStartLoc = line_data.win_locIDs[j] / 4 * 4;

                if (big_wild_loc.Contains(hideStartLoc))
                {
                    for (int k = 0; k < 4; k++)
                    {
                        _slot_plate[hideStartLoc + k].SetActive(false);
                    }
                }
            }

            // Only the local player's prize display receives the VIP animation value.
            if (isPlayer())
            {
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
            }
            else
            {
                getCsSlotPrizeManager().showPrize(i);
            }

            int time = 0;
            while (time < 3)
            {
                showPrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.3f);

                hidePrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.5f);

                time++;
            }

            getCsSlotPrizeManager().hidePrize(i);

            // Restores exactly the plates hidden above, using the same wild and big-wild tests.
            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(true);

                if (_slots_result_data.source_symbol_types[line_data.win_locIDs[j]] - 1 != 0)
                {
                    continue;
                }

                int hideStartLoc = line_data.win_locIDs[j] / 4 * 4;

                if (big_wild_loc.Contains(hideStartLoc))
                {
                    for (int k = 0; k < 4; k++)
                    {
                        _slot_plate[hideStartLoc + k].SetActive(true);
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);
        }

        _run_prize_animation = true;

    }

    /// <summary>
    /// Hides all reel prizes after delayTime seconds; callers start it as its own coroutine so
    /// their own timing goes on.
    /// </summary>
    protected override IEnumerator hideReelEffect(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        getCsSlotPrizeManager().hideAllReelPrize();
    }

    /// <summary>
    /// Starts the plates column by column. For column i it spins the plates whose ids sit at
    /// entries i * _height to i * _height + _height - 1 of _plate_id, including the extra plate,
    /// then waits 0.15 s. With five columns, the last column starts 0.6 s after the first.
    /// </summary>
    protected override IEnumerator spinPlatePlane()
    {
        bool fastSpin = _slots_result_data.fastspin;

        for (int i = 0; i < _width; i++)
        {
            for (int j = i * _height; j < _height + i * _height; j++)
            {
                cs_slot_plate p = _slot_plate[_plate_id[j]].GetComponent<cs_slot_plate>();

                #region CHANGE SHOW SETTING

                // In VIP mode 2 the settings are fetched for every plate. Plates of the column
                // whose index equals getSpSymbolRow get a true second Spin argument and all others
                // get false; without settings, the plain spin is used.
                if (_isChangeShowSlot && _vipMode == 2) // 2是消失符號模式
                {
                    cs_changeshow_data_xml changesetting = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
                    if (changesetting != null)
                    {
                        if (i == changesetting.getSpSymbolRow)
                        {
                            p.Spin(fastSpin, true);
                        }
                        else
                        {
                            p.Spin(fastSpin, false);
                        }
                    }
                    else
                    {
                        p.Spin(fastSpin);
                    }
                }
                else
                {
                    p.Spin(fastSpin);
                }
                #endregion
            }

            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// Follows the same shape as the bonus coroutine, but for scatter. It runs the optional double
    /// line blink, hides the cells in win_scatter_data.loc while prize 0 plays for 1.7 s, and
    /// restores them. After 0.8 s more, freeSpinAnimation starts the effect and background
    /// sequence.
    /// </summary>
    protected override IEnumerator playFreeSpinAnimationThenSend()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }

        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);

            int count = 0;

            while (count < 2)
            {
                for (int i = 0; i < win_line.Length; i++)
                {
                    showPrizelLine(win_line[i]);
                }

                yield return new WaitForSeconds(0.25f);

                for (int i = 0; i < win_line.Length; i++)
                {
                    hidePrizelLine(win_line[i]);
                }

                yield return new WaitForSeconds(0.2f);

                count++;
            }
            yield return new WaitForSeconds(0.2f);
        }

        SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;

        for (int i = 0; i < Scatter_data.loc.Length; i++)
        {
            _slot_plate[Scatter_data.loc[i]].SetActive(false);  // 隱藏要消失的Scatter
        }

        getCsSlotPrizeManager().showPrize(0);

        yield return new WaitForSeconds(1.7f);                  // 等特效播放完

        getCsSlotPrizeManager().hidePrize(0);

        for (int i = 0; i < Scatter_data.loc.Length; i++)
        {
            _slot_plate[Scatter_data.loc[i]].SetActive(true);   // 顯示要消失的Scatter
        }

        yield return new WaitForSeconds(0.8f);

        freeSpinAnimation();
    }

    /// <summary>
    /// Shows every column effect and plays the freeSpinEffect state on its light child while
    /// showEffectBackground steps the backgrounds in; the sound plays only for the local player.
    /// </summary>
    private void freeSpinAnimation()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1), false);
        }

        showEffectBackground();

        for (int i = 0; i < _free_spin_effect.Length; i++)
        {
            _free_spin_effect[i].SetActive(true);
            _free_spin_effect[i].transform.Find("light").GetComponent<Animator>().Play("freeSpinEffect");
        }
    }

    /// <summary>
    /// Calls itself every 0.1 s through a HOTween sequence that kills itself when done. Each call
    /// with effectCount below 7 turns on back_{effectCount} in every effect and advances the
    /// counter, so back_1 appears at once and back_6 0.5 s later. The seventh call, at 0.6 s,
    /// resets the counter and path, sends action 9 for the local player and sets
    /// _isFreeSpinAnimationFinish.
    /// </summary>
    private void showEffectBackground()
    {
        if (effectCount < 7)
        {
            effectString = string.Format("background/back_{0}", effectCount);

            for (int i = 0; i < _free_spin_effect.Length; i++)
            {
                _free_spin_effect[i].transform.Find(effectString).gameObject.SetActive(true);
            }

            effectCount++;


            var delayShowBackground = new Sequence(new SequenceParms().AutoKill(true));
            delayShowBackground.AppendInterval(0.1f);
            delayShowBackground.AppendCallback(showEffectBackground);
            delayShowBackground.Play();
        }
        else
        {
            effectCount = 1;
            effectString = string.Empty;

            if (GameConfig.DEBUG)
            {
                Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
            }

            if (isPlayer())
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);

            _isFreeSpinAnimationFinish = true;
        }
    }

    /// <summary>
    /// Hides every free-spin effect and its back_0 to back_6 children, skipping any that are not
    /// found; _isFreeSpinAnimationFinish is left as it is. For a local player not on auto spin who
    /// won lines this spin, it then sets _animation_name to the full prize animation and raises
    /// _run_prize_animation.
    /// </summary>
    public override void closeEffect()
    {
        for (int i = 0; i < _free_spin_effect.Length; i++)
        {
            _free_spin_effect[i].SetActive(false);
            for (int j = 0; j < 7; j++)
            {
                string str = string.Format("background/back_{0}", j);
                Transform children = _free_spin_effect[i].transform.Find(str);
                if (children != null)
                {
                    children.gameObject.SetActive(false);
                }
            }
        }

        if (isPlayer() && !cs_main.getInstance.getCsGc.AutoSpinSwitch)
        {
            if (_slots_result_data.win_line_number > 0)
            {
                _animation_name = "playFullPrizeAnimation";
                _run_prize_animation = true;
            }
        }
    }

    #endregion
}
