/*
 * Runs one slot machine board: it builds the plates, spins them column by column and, once they
 * stop, picks and plays the win display. initPlate must run first, because it fills _slot_plate
 * through _plate_id and caches the beer effects that runSlot, freeSpinAnimation and closeEffect
 * use later. runSlot stores the result, sets each plate's final frame, picks a spin-end callback
 * and starts spinPlatePlane. afterStop fires that callback, sets _animation_name and
 * _run_prize_animation, and may call changeState so Update later starts a coin display. Cells of
 * symbol type 1 are read four per reel, and GetRealIconNumber, setLastIcon and setPreviousIcon
 * turn their neighbour patterns into frames or per-reel values.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Works on result cells grouped four per reel: cell loc belongs to the group that starts at loc /
/// 4 * 4. Plates 20 to 24 are extra plates that get random frames and no prize position.
/// </summary>
public class cs_slot_manager_beergirl : cs_slot_manager
{
    /// <summary>
    /// Set to true by goNextState once the beer fill sequence ends. While it is false, runSlot
    /// turns every beer effect fully on at the start of each free spin.
    /// </summary>
    private bool _isFreeSpinAnimationFinish;
    /// <summary>
    /// The symbol types passed to initPlate. The first runSlot uses them as the outgoing layout,
    /// because no _slots_result_data exists yet.
    /// </summary>
    private int[] _start_frame;
    /// <summary>
    /// True only on the spin where free spin switches from off to on. spinPlatePlane spins column 2
    /// on that spin and skips it on later free spins.
    /// </summary>
    private bool isFirstFreeSpin;
    /// <summary>
    /// Holds one object for each child beer_effect_1 to beer_effect_5, filled by initPlate. Each
    /// has a light sprite and a beer child that holds beer_1 to beer_6.
    /// </summary>
    private GameObject[] _beer_effect = new GameObject[5];
    /// <summary>
    /// The next beer_N index that goNextState reveals. It runs from 1 to 7 and goes back to 1 when
    /// the sequence ends.
    /// </summary>
    private int beerCount = 1;
    /// <summary>
    /// Path of the beer child that goNextState revealed last; it is cleared when the sequence ends.
    /// </summary>
    private string beerString = string.Empty;

    /// <summary>
    /// Builds every plate from the obj template, places it on the grid, sets its first frame from
    /// start_frame and records the prize positions. start_frame holds 1-based symbol types for
    /// plates 0 to 19.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // Finds the slot id for the table's bet and the VIP change-show settings. _vipMode keeps
        // its previous value when this slot has no change-show data.
        int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(betId);
        _isVipSlot = cs_xml_data.getInstance.isVipSlot(_slot_id) > 0;
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);
        cs_changeshow_data_xml changeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        if (changeShowData != null)
        {
            _vipMode = changeShowData.getShowType;
        }
        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[MAX_PLATE];
        // Maps loop order to plate ids. The loop visits indices 0, 1, 2 and so on in order, so the
        // board reads ids 20, 0, 1, 2, 3, 21, 4 and onward. With a _height of 5, row 0 of each
        // column is an extra plate and rows 1 to 4 are its result cells. For example, column 1 row
        // 2 reads entry 7 and gets plate 5.
        _plate_id = new int[] { 20, 0, 1, 2, 3, 21, 4, 5, 6, 7, 22, 8, 9, 10, 11, 23, 12, 13, 14, 15, 24, 16, 17, 18, 19 };

        for (int column = 0; column < _width; column++)
        {
            for (int row = 0; row < _height; row++)
            {
                int plateId = _plate_id[column * _height + row];
                float posX = OP_X + OFF_X * column;
                float posY = OP_Y + OFF_Y * row;

                GameObject plate = Instantiate<GameObject>(obj);
                plate.AddComponent<cs_slot_plate_beergirl>();
                plate.transform.parent = gameObject.transform;
                plate.transform.localPosition = new Vector3(posX, posY, 0f);
                plate.transform.localScale = new Vector3(1f, 1f, 1f);
                plate.transform.name = "plate_" + plateId;
                plate.GetComponent<cs_slot_plate_beergirl>().addCycleNum(column);
                // Plates are stored by id, not by loop order, so _slot_plate[k] is always the
                // plate named plate_k.
                _slot_plate[plateId] = plate;

                PackedSprite sprite = plate.GetComponent<PackedSprite>();
                // Frames are 0-based and symbol types are 1-based, so type 5 shows frame 4. Type 1
                // would give frame 0, so it is drawn instead with the frame GetRealIconNumber
                // picks from its reel neighbours.
                if (plateId < 20)
                {
                    if (start_frame[plateId] - 1 != 0)
                    {
                        sprite.SetFrame("slot", start_frame[plateId] - 1);
                    }
                    else
                    {
                        sprite.SetFrame("slot", GetRealIconNumber(plateId, start_frame));
                    }
                }
                else
                {
                    // Extra plates show a random frame from 0 to symbol_type_num - 1, because
                    // Random.Range with int bounds excludes the upper bound.
                    int randomFrame = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    sprite.SetFrame("slot", randomFrame);
                }

                if (plateId < 20)
                {
                    // Only result plates get a prize position. Ids below 20 appear in increasing
                    // order in the loop, so _prize_position[k] is the position of plate k.
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(posX, posY, 0f));
                }
            }
        }

        getCsSlotPrizeManager().seatID = _seat_id;
        _start_frame = start_frame;

        // Each beer_effect_N child must exist and have a beer child holding beer_1 to beer_6. If
        // one is missing, Transform.Find returns null and the gameObject access throws. All beers
        // and all effects start hidden.
        for (int effectIndex = 0; effectIndex < 5; effectIndex++)
        {
            string effectName = string.Format("beer_effect_{0}", effectIndex + 1);
            _beer_effect[effectIndex] = transform.Find(effectName).gameObject;
            GameObject beerRoot = _beer_effect[effectIndex].transform.Find("beer").gameObject;
            for (int beerIndex = 1; beerIndex < 7; beerIndex++)
            {
                string beerName = string.Format("beer_{0}", beerIndex);
                beerRoot.transform.Find(beerName).gameObject.SetActive(false);
            }
            _beer_effect[effectIndex].SetActive(false);
        }
    }

    /// <summary>
    /// Starts one spin for slots_result_data. It stores the result, picks the spin-end callback and
    /// the final frame of each result plate, then starts spinPlatePlane. free_spin marks whether
    /// this spin belongs to a free spin round.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        // In fast spin every reel's previous_count is 7. Otherwise it grows by 5 per reel, so reel
        // 0 gets 7 and reel 4 gets 27.
        if (cs_main.getInstance.getCsGc.isFastSpin)
        {
            for (int reel = 0; reel < previous_count.Length; reel++)
            {
                previous_count[reel] = 7;
            }
        }
        else
        {
            for (int reel = 0; reel < previous_count.Length; reel++)
            {
                previous_count[reel] = 7 + reel * 5;
            }
        }

        // setLastIcon reads the outgoing layout: the last result if there is one, or the initPlate
        // frames on the very first spin. setPreviousIcon reads the incoming result.
        if (_slots_result_data != null)
        {
            setLastIcon(_slots_result_data.source_symbol_types);
        }
        else
        {
            setLastIcon(_start_frame);
        }
        setPreviousIcon(slots_result_data.source_symbol_types);
        // The field stays null until the end of runSlot, where the new result is stored.
        _slots_result_data = null;

        // Example: if the previous spin was normal and this one is free, the flag is true. On the
        // second of two free spins in a row it is false.
        isFirstFreeSpin = _is_free_spin != free_spin && free_spin;
        _is_free_spin = free_spin;

        // Until goNextState has finished the beer fill, every free spin starts with all five
        // effects on, light frame 7 and all six beers shown.
        if (_is_free_spin && !_isFreeSpinAnimationFinish)
        {
            for (int effectIndex = 0; effectIndex < _beer_effect.Length; effectIndex++)
            {
                _beer_effect[effectIndex].SetActive(true);
                _beer_effect[effectIndex].transform.Find("light").gameObject.GetComponent<PackedSprite>().SetFrame("lighteffect", 7);
                for (int beerIndex = 1; beerIndex < 7; beerIndex++)
                {
                    string beerPath = string.Format("beer/beer_{0}", beerIndex);
                    _beer_effect[effectIndex].transform.Find(beerPath).gameObject.SetActive(true);
                }
            }
        }

        initSlotState();
        hideAllLine();

        // There are four callbacks: one for a normal spin and one for a free spin, each replaced
        // by its jackpot variant when special_event is 1. afterStop calls the chosen one once and
        // then clears it.
        if (!_is_free_spin)
        {
            _spinEndCallback = new spinEndCallback(onSpinComplete);
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new spinEndCallback(onJackpotSpinComplete);
            }
        }
        else
        {
            _spinEndCallback = new spinEndCallback(onFreeSpinComplete);
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new spinEndCallback(onJackpotFreeSpinComplete);
            }
        }

        getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

        // The VIP show is registered only for the player's own seat. The raw final frames below
        // apply to any seat whose packet type is normal.
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
        {
            _vipShow.registerVipShow(slots_result_data);
        }

        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            // In this branch each frame is the result type minus one, with no type-1 substitution,
            // and the first-stage types are stored as well.
            for (int slot = 0; slot < slots_result_data.source_symbol_types.Length; slot++)
            {
                cs_slot_plate plate = _slot_plate[slot].GetComponent<cs_slot_plate>();
                plate._vipMode = _vipMode;
                plate._final_plate = slots_result_data.source_symbol_types[slot] - 1;
                plate._final_plate_first = slots_result_data.source_symbol_types_first[slot] - 1;
            }
        }
        else
        {
            // Otherwise type-1 cells take the frame GetRealIconNumber picks, the same rule
            // initPlate uses.
            for (int slot = 0; slot < slots_result_data.source_symbol_types.Length; slot++)
            {
                cs_slot_plate plate = _slot_plate[slot].GetComponent<cs_slot_plate>();
                int frame = slots_result_data.source_symbol_types[slot] - 1;
                if (frame != 0)
                {
                    plate._final_plate = frame;
                }
                else
                {
                    plate._final_plate = GetRealIconNumber(slot, slots_result_data.source_symbol_types);
                }
            }
        }

        // spinPlatePlane reads _slots_result_data, so the result must be stored before the
        // coroutine starts.
        _slots_result_data = slots_result_data;
        StartCoroutine("spinPlatePlane");
        if (_isChangeShowSlot)
        {
            StartCoroutine(playVipSubAnimation(isPlayer()));
        }
    }

    /// <summary>
    /// Each frame it starts the queued prize coroutine once, then advances the coin counter for the
    /// current _state.
    /// </summary>
    protected override void Update()
    {
        // _run_prize_animation is a one-shot flag that is cleared before the coroutine named in
        // _animation_name starts. A coroutine that sets the flag again, as playFullPrizeAnimation
        // does, is started again on a later frame.
        if (_run_prize_animation)
        {
            _run_prize_animation = false;
            StartCoroutine(_animation_name);
        }

        // States 2, 5, 6 and 8 wait 100 Update calls and state 3 waits 15 before starting their
        // coin display. Once _state_frame reaches the threshold it stops counting, so each display
        // starts only once. The delay is counted in frames, not seconds.
        switch (_state)
        {
            case 2:
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 big win");
                        }
                        StartCoroutine(playBigWinCoin(isPlayer(), 0f));
                    }
                }
                break;
            case 5:
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 mega win");
                        }
                        StartCoroutine(playMegaWinCoin(isPlayer(), 0f));
                    }
                }
                break;
            case 3:
                if (_state_frame < 15)
                {
                    _state_frame++;
                    if (_state_frame >= 15)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 Jackpot");
                        }
                        StartCoroutine(playJackpotCoin(isPlayer(), 0f));
                    }
                }
                break;
            case 6:
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 grand win");
                        }
                        StartCoroutine(playGrandCoin(isPlayer(), 0f));
                    }
                }
                break;
            case 8:
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 minor win");
                        }
                        StartCoroutine(playMinorCoin(isPlayer(), 0f));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs after the reels stop. It fires the spin-end callback, notifies listeners of the win,
    /// picks the prize display and queues it for Update.
    /// </summary>
    protected override void afterStop()
    {
        // The callback is cleared after use, so it runs at most once per spin.
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        // Listeners for notification 999 get a list holding the seat id and then win_line_value.
        ArrayList notifyArgs = new ArrayList();
        notifyArgs.Add(_seat_id);
        notifyArgs.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify(999, notifyArgs);

        // When AmounPayCount reaches amountPay1ShowNum, the overlay coroutine starts at once and
        // the full prize display is queued beside it. A threshold of 0 turns this branch off.
        // Example: with a threshold of 3, a count of 4 takes this branch and a count of 2 falls
        // through.
        int amountPayShowNum = cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum;
        if (_slots_result_data.AmounPayCount >= amountPayShowNum && amountPayShowNum != 0)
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
                if (isPlayer())
                {
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                }

                // The checks run in priority order: bonus, scatter, special_event 1, special_event
                // 2, isBigWin, free spin, auto spin, then the default. Only the first match
                // applies, so a bonus spin never reaches the jackpot state.
                if (_slots_result_data.bonus)
                {
                    _animation_name = "playBonusAnimationThenSend";
                    playSound_winBonus();
                    // A bonus with special_event 5 enters state 6 and one with event 6 enters
                    // state 8, so Update later starts playGrandCoin or playMinorCoin. Any other
                    // bonus only plays the bonus animation.
                    if (_slots_result_data.special_event == 5)
                    {
                        changeState(6);
                        if (isPlayer())
                        {
                            playSlotAnimation(1400, new object[0]);
                        }
                    }
                    else if (_slots_result_data.special_event == 6)
                    {
                        changeState(8);
                        if (isPlayer())
                        {
                            playSlotAnimation(1500, new object[0]);
                        }
                    }
                }
                else if (_slots_result_data.scatter)
                {
                    _animation_name = "playFreeSpinAnimationThenSend";
                    playSound_winScatter();
                    if (isPlayer())
                    {
                        playSlotAnimation(800, new object[0]);
                    }
                }
                else if (_slots_result_data.special_event == 1)
                {
                    _animation_name = "playFullPrizeAnimation";
                    // changeState(3) makes Update start playJackpotCoin after 15 frames. States 5
                    // and 2 below wait 100 frames before their coin display.
                    changeState(3);
                    playSound_winJackpot();
                    if (isPlayer())
                    {
                        playSlotAnimation(1300, new object[0]);
                    }
                }
                else if (_slots_result_data.special_event == 2)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(5);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(1200, new object[0]);
                    }
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(2);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(1100, new object[0]);
                    }
                }
                else if (_is_free_spin)
                {
                    // In free spin, or during the player's auto spin, the shorter line display
                    // runs once and sends action 9 itself when it ends.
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
                    // The default queues the repeating full display. For the player's seat, action
                    // 9 is sent now rather than after the animation.
                    _animation_name = "playFullPrizeAnimation";
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                        playSound_winLine();
                        playSlotAnimation(600, new object[0]);
                    }
                }

                _run_prize_animation = true;
                if (isPlayer())
                {
                    // closeBGMusicVol is called with false before the choice and with true here,
                    // both only for the player's seat.
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
                }
            }
        }
        else if (isPlayer())
        {
            // With no win at all, the player's seat sends action 9 right away.
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        // Multiplier coins show only for the player, only when the free spin multiplier is above 1
        // and the spin won something.
        if (isPlayer() && _slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0)
        {
            showGetMultipleCoin();
        }
        // Resets the counter for the next spin, including the counts spinPlatePlane added for
        // skipped plates.
        _stop_conut = 0;
    }

    /// <summary>
    /// If there are winning lines, blinks them all twice. Then it hides the cells in
    /// win_bonus_data.loc while prize 0 shows for 1.7 s, turns them back on and waits 1.8 s more.
    /// </summary>
    protected override IEnumerator playBonusAnimationThenSend()
    {
        // Line ids are copied from the first win_line_number entries of win_line_datas.
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int lineIndex = 0; lineIndex < win_line.Length; lineIndex++)
        {
            win_line[lineIndex] = _slots_result_data.win_line_datas[lineIndex].win_line_id;
        }

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            // The reel effect is hidden 0.5 s in, running alongside the blinking.
            StartCoroutine(hideReelEffect(0.5f));
        }

        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);
            // Each blink shows all lines together for 0.25 s and hides them for 0.2 s, so two
            // blinks take 0.9 s.
            for (int blink = 0; blink < 2; blink++)
            {
                foreach (int lineId in win_line)
                {
                    showPrizelLine(lineId, null);
                }
                yield return new WaitForSeconds(0.25f);
                foreach (int lineId in win_line)
                {
                    hidePrizelLine(lineId, null);
                }
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.5f);
        }

        SlotsWinBonusData bonusData = _slots_result_data.win_bonus_data;
        // The loc values index _slot_plate directly, so they must be result plate ids from 0 to
        // 19. These plates are hidden while the prize layer shows.
        foreach (int loc in bonusData.loc)
        {
            _slot_plate[loc].SetActive(false);
        }
        getCsSlotPrizeManager().showPrize(0, 0);
        yield return new WaitForSeconds(1.7f);
        getCsSlotPrizeManager().hidePrize(0);
        foreach (int loc in bonusData.loc)
        {
            _slot_plate[loc].SetActive(true);
        }
        yield return new WaitForSeconds(1.8f);
    }

    /// <summary>
    /// Blinks every winning line, then goes through the lines one at a time: it hides the line's
    /// winning plates, shows its prize for 2.4 s of blinking, restores the plates and waits 0.5 s.
    /// At the end it sets _run_prize_animation, so Update starts whatever coroutine _animation_name
    /// names again.
    /// </summary>
    protected override IEnumerator playFullPrizeAnimation()
    {
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            // delayPlayPayoutTime from the machine config sets when the reel effect is hidden.
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
        }

        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int lineIndex = 0; lineIndex < win_line.Length; lineIndex++)
        {
            win_line[lineIndex] = _slots_result_data.win_line_datas[lineIndex].win_line_id;
        }

        _cs_slot_prize_manager.addFreeSpinTimes();
        yield return new WaitForSeconds(0.1f);

        for (int blink = 0; blink < 2; blink++)
        {
            foreach (int lineId in win_line)
            {
                showPrizelLine(lineId, null);
            }
            yield return new WaitForSeconds(0.25f);
            foreach (int lineId in win_line)
            {
                hidePrizelLine(lineId, null);
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.2f);

        // When the reel prize system is active, all reel prizes show together for 1 s before the
        // pass through each line.
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            getCsSlotPrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1f);
            getCsSlotPrizeManager().hideAllReelPrize();
        }

        // wild_loc collects each type-1 cell that lies on at least one winning line, once only.
        List<int> wild_loc = new List<int>();
        List<int> big_wild_loc = new List<int>();
        for (int lineIndex = 0; lineIndex < _slots_result_data.win_line_number; lineIndex++)
        {
            SlotsWinLineData lineData = _slots_result_data.win_line_datas[lineIndex];
            foreach (int loc in lineData.win_locIDs)
            {
                if (_slots_result_data.source_symbol_types[loc] == 1 && !wild_loc.Contains(loc))
                {
                    wild_loc.Add(loc);
                }
            }
        }

        // A reel counts as big wild only when all four cells, reelStart to reelStart + 3, are in
        // wild_loc. big_wild_loc holds the reel's first cell, such as 8 for cells 8 to 11.
        for (int reelStart = 0; reelStart < 20; reelStart += 4)
        {
            if (wild_loc.Contains(reelStart) && wild_loc.Contains(reelStart + 1) && wild_loc.Contains(reelStart + 2) && wild_loc.Contains(reelStart + 3))
            {
                big_wild_loc.Add(reelStart);
            }
        }

        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];
            int wildloc;

            for (int symbol = 0; symbol < line_data.win_symbol_number; symbol++)
            {
                int loc = line_data.win_locIDs[symbol];
                // Winning plates that are not type 1 are hidden while the prize shows. A type-1
                // plate is hidden only as part of a fully wild reel, which hides all four plates.
                // Example: loc 9 gives 9 / 4 * 4 = 8, so plates 8 to 11 are hidden if big_wild_loc
                // contains 8.
                if (_slots_result_data.source_symbol_types[loc] - 1 != 0)
                {
                    _slot_plate[loc].SetActive(false);
                }
                else
                {
                    wildloc = loc / 4 * 4;
                    if (big_wild_loc.Contains(wildloc))
                    {
                        for (int offset = 0; offset < 4; offset++)
                        {
                            _slot_plate[wildloc + offset].SetActive(false);
                        }
                    }
                }

                // In VIP mode 2, each winning cell also gets the VIP plate show, for the player's
                // seat only.
                if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
                {
                    _vipShow.onPlateShowByIndex(loc);
                }
            }

            // Other seats always get prize animation 0 instead of the result's vipAnim.
            if (isPlayer())
            {
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
            }
            else
            {
                getCsSlotPrizeManager().showPrize(i, 0);
            }

            // Three blinks of 0.3 s on and 0.5 s off keep each line's prize up for 2.4 s.
            for (int blink = 0; blink < 3; blink++)
            {
                showPrizelLine(win_line[i], null);
                yield return new WaitForSeconds(0.3f);
                hidePrizelLine(win_line[i], null);
                yield return new WaitForSeconds(0.5f);
            }

            getCsSlotPrizeManager().hidePrize(i);

            // Every winning plate is turned back on, whatever its type, along with the rest of any
            // fully wild reel.
            for (int symbol = 0; symbol < line_data.win_symbol_number; symbol++)
            {
                int loc = line_data.win_locIDs[symbol];
                _slot_plate[loc].SetActive(true);
                if (_slots_result_data.source_symbol_types[loc] - 1 == 0)
                {
                    wildloc = loc / 4 * 4;
                    if (big_wild_loc.Contains(wildloc))
                    {
                        for (int offset = 0; offset < 4; offset++)
                        {
                            _slot_plate[wildloc + offset].SetActive(true);
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);
        }

        _run_prize_animation = true;
    }

    /// <summary>
    /// Waits delayTime seconds, then hides every reel prize. It is started beside the prize
    /// coroutines so the hide happens while they run.
    /// </summary>
    protected override IEnumerator hideReelEffect(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        getCsSlotPrizeManager().hideAllReelPrize();
    }

    /// <summary>
    /// Starts the plates column by column, 0.15 s apart. It reaches each column's plates through
    /// _plate_id, so every plate in the column spins, extra plates included.
    /// </summary>
    protected override IEnumerator spinPlatePlane()
    {
        bool fastSpin = _slots_result_data.fastspin;

        for (int column = 0; column < _width; column++)
        {
            for (int slot = column * _height; slot < _height + column * _height; slot++)
            {
                cs_slot_plate plate = _slot_plate[_plate_id[slot]].GetComponent<cs_slot_plate>();
                // In VIP mode 2 the change-show data is fetched for every plate. The column equal
                // to getSpSymbolRow gets the special flag, and with no data no column gets it.
                if (_isChangeShowSlot && _vipMode == 2)
                {
                    cs_changeshow_data_xml changeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
                    if (changeShowData != null)
                    {
                        plate.Spin(fastSpin, column == changeShowData.getSpSymbolRow);
                    }
                    else
                    {
                        plate.Spin(fastSpin, false);
                    }
                }
                else if (_is_free_spin)
                {
                    // On free spins after the first, column 2 does not spin and keeps its current
                    // frames. Each of its plates still adds one to _stop_conut.
                    if (column == 2 && !isFirstFreeSpin)
                    {
                        _stop_conut++;
                    }
                    else
                    {
                        plate.Spin(fastSpin, false);
                    }
                }
                else
                {
                    plate.Spin(fastSpin, false);
                }
            }
            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// Follows the bonus animation's pattern but uses win_scatter_data.loc. After a final 0.8 s it
    /// calls freeSpinAnimation, which starts the beer fill and later sends action 9.
    /// </summary>
    protected override IEnumerator playFreeSpinAnimationThenSend()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int lineIndex = 0; lineIndex < win_line.Length; lineIndex++)
        {
            win_line[lineIndex] = _slots_result_data.win_line_datas[lineIndex].win_line_id;
        }

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }

        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);
            for (int blink = 0; blink < 2; blink++)
            {
                foreach (int lineId in win_line)
                {
                    showPrizelLine(lineId, null);
                }
                yield return new WaitForSeconds(0.25f);
                foreach (int lineId in win_line)
                {
                    hidePrizelLine(lineId, null);
                }
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.2f);
        }

        SlotsWinScatterData scatterData = _slots_result_data.win_scatter_data;
        foreach (int loc in scatterData.loc)
        {
            _slot_plate[loc].SetActive(false);
        }
        getCsSlotPrizeManager().showPrize(0, 0);
        yield return new WaitForSeconds(1.7f);
        getCsSlotPrizeManager().hidePrize(0);
        foreach (int loc in scatterData.loc)
        {
            _slot_plate[loc].SetActive(true);
        }
        yield return new WaitForSeconds(0.8f);
        freeSpinAnimation();
    }

    /// <summary>
    /// Plays the free spin sound for the player's seat and turns on all five effects with their
    /// light animation. It then schedules goNextState 0.1 s later on a HOTween sequence that kills
    /// itself when done.
    /// </summary>
    private void freeSpinAnimation()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1), false);
        }

        foreach (GameObject effect in _beer_effect)
        {
            effect.SetActive(true);
            effect.transform.Find("light").gameObject.GetComponent<PackedSprite>().PlayAnim("lighteffect");
        }

        Sequence sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.AppendInterval(0.1f);
        sequence.AppendCallback(new TweenDelegate.TweenCallback(goNextState));
        sequence.Play();
    }

    /// <summary>
    /// Picks the frame for a type-1 cell from its place in its reel group (index % 4) and which
    /// other cells of that group are also type 1. The results are frames 17 to 20. Example: index 4
    /// is first in group 4 to 7; if data[5] and data[6] are 1 and data[7] is not, it returns 18. A
    /// combination not listed, such as place 0 with only the third cell type 1, returns 0.
    /// </summary>
    private int GetRealIconNumber(int index, int[] data)
    {
        int iconNumber = 0;
        switch (index % 4)
        {
            case 0:
            {
                bool wildB = data[index + 1] == 1;
                bool wildC = data[index + 2] == 1;
                bool wildD = data[index + 3] == 1;
                if (wildB && wildC && wildD)
                {
                    iconNumber = 17;
                }
                else if (wildB && wildC && !wildD)
                {
                    iconNumber = 18;
                }
                else if (wildB && !wildC && !wildD)
                {
                    iconNumber = 19;
                }
                else if (!wildB && !wildC && !wildD)
                {
                    iconNumber = 20;
                }
                else if (!wildB && !wildC && wildD)
                {
                    iconNumber = 20;
                }
                else if (wildB && !wildC && wildD)
                {
                    iconNumber = 19;
                }
                else if (!wildB && wildC && wildD)
                {
                    iconNumber = 20;
                }
                break;
            }
            case 1:
            {
                bool wildA = data[index - 1] == 1;
                bool wildC = data[index + 1] == 1;
                bool wildD = data[index + 2] == 1;
                if (wildA && wildC && wildD)
                {
                    iconNumber = 18;
                }
                else if (!wildA && wildC && wildD)
                {
                    iconNumber = 17;
                }
                else if (wildA && wildC && !wildD)
                {
                    iconNumber = 19;
                }
                else if (wildA && !wildC && !wildD)
                {
                    iconNumber = 20;
                }
                else if (wildA && !wildC && wildD)
                {
                    iconNumber = 20;
                }
                break;
            }
            case 2:
            {
                bool wildA = data[index - 2] == 1;
                bool wildB = data[index - 1] == 1;
                bool wildD = data[index + 1] == 1;
                if (wildA && wildB && wildD)
                {
                    iconNumber = 19;
                }
                else if (wildA && wildB && !wildD)
                {
                    iconNumber = 20;
                }
                else if (!wildA && wildB && wildD)
                {
                    iconNumber = 18;
                }
                else if (!wildA && !wildB && wildD)
                {
                    iconNumber = 17;
                }
                else if (wildA && !wildB && wildD)
                {
                    iconNumber = 17;
                }
                break;
            }
            case 3:
            {
                bool wildA = data[index - 3] == 1;
                bool wildB = data[index - 2] == 1;
                bool wildC = data[index - 1] == 1;
                if (wildA && wildB && wildC)
                {
                    iconNumber = 20;
                }
                else if (!wildA && wildB && wildC)
                {
                    iconNumber = 19;
                }
                else if (!wildA && !wildB && wildC)
                {
                    iconNumber = 18;
                }
                else if (!wildA && !wildB && !wildC)
                {
                    iconNumber = 17;
                }
                else if (wildA && !wildB && !wildC)
                {
                    iconNumber = 17;
                }
                else if (wildA && wildB && !wildC)
                {
                    iconNumber = 17;
                }
                else if (wildA && !wildB && wildC)
                {
                    iconNumber = 18;
                }
                break;
            }
        }
        return iconNumber;
    }

    /// <summary>
    /// For each reel of four cells, stores a value from 0 to 3 in last_icon, based on how many
    /// leading cells are type 1. The first three give 1, the first two give 2 and only the first
    /// gives 3, while all four or none give 0. Example: types 1, 1, 5, 7 give 2. data's length must
    /// be a multiple of 4.
    /// </summary>
    private void setLastIcon(int[] data)
    {
        for (int reelStart = 0; reelStart < data.Length; reelStart += 4)
        {
            bool wildA = data[reelStart] == 1;
            bool wildB = data[reelStart + 1] == 1;
            bool wildC = data[reelStart + 2] == 1;
            bool wildD = data[reelStart + 3] == 1;
            int reel = reelStart / 4;

            if (wildA && wildB && wildC && wildD)
            {
                last_icon[reel] = 0;
            }
            else if (wildA && wildB && wildC && !wildD)
            {
                last_icon[reel] = 1;
            }
            else if (wildA && wildB && !wildC && !wildD)
            {
                last_icon[reel] = 2;
            }
            else if (wildA && wildB && !wildC && wildD)
            {
                last_icon[reel] = 2;
            }
            else if (wildA && !wildB && !wildC && !wildD)
            {
                last_icon[reel] = 3;
            }
            else if (wildA && !wildB && !wildC && wildD)
            {
                last_icon[reel] = 3;
            }
            else if (wildA && !wildB && wildC && wildD)
            {
                last_icon[reel] = 3;
            }
            else
            {
                last_icon[reel] = 0;
            }
        }
    }

    /// <summary>
    /// Mirrors setLastIcon, counting type-1 cells from the bottom of the reel into previous_icon.
    /// Three trailing give 1, two give 2, one gives 3, and all four or none give 0. Example: types
    /// 4, 3, 1, 1 give 2.
    /// </summary>
    private void setPreviousIcon(int[] data)
    {
        for (int reelStart = 0; reelStart < data.Length; reelStart += 4)
        {
            bool wildA = data[reelStart] == 1;
            bool wildB = data[reelStart + 1] == 1;
            bool wildC = data[reelStart + 2] == 1;
            bool wildD = data[reelStart + 3] == 1;
            int reel = reelStart / 4;

            if (wildA && wildB && wildC && wildD)
            {
                previous_icon[reel] = 0;
            }
            else if (!wildA && wildB && wildC && wildD)
            {
                previous_icon[reel] = 1;
            }
            else if (!wildA && !wildB && wildC && wildD)
            {
                previous_icon[reel] = 2;
            }
            else if (wildA && !wildB && wildC && wildD)
            {
                previous_icon[reel] = 2;
            }
            else if (!wildA && !wildB && !wildC && wildD)
            {
                previous_icon[reel] = 3;
            }
            else if (wildA && !wildB && !wildC && wildD)
            {
                previous_icon[reel] = 3;
            }
            else if (wildA && wildB && !wildC && wildD)
            {
                previous_icon[reel] = 3;
            }
            else
            {
                previous_icon[reel] = 0;
            }
        }
    }

    /// <summary>
    /// Each call reveals one beer on all five effects, from beer_1 to beer_6, and reschedules
    /// itself 0.1 s later. The call after beer_6 resets the counters, sends action 9 for the
    /// player's seat and marks the free spin animation done. Started from freeSpinAnimation, the
    /// whole fill takes about 0.7 s.
    /// </summary>
    private void goNextState()
    {
        if (beerCount < 7)
        {
            beerString = string.Format("beer/beer_{0}", beerCount);
            foreach (GameObject effect in _beer_effect)
            {
                effect.transform.Find(beerString).gameObject.SetActive(true);
            }
            beerCount++;

            Sequence sequence = new Sequence(new SequenceParms().AutoKill(true));
            sequence.AppendInterval(0.1f);
            sequence.AppendCallback(new TweenDelegate.TweenCallback(goNextState));
            sequence.Play();
        }
        else
        {
            beerCount = 1;
            beerString = string.Empty;
            if (GameConfig.DEBUG)
            {
                Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
            }
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
            _isFreeSpinAnimationFinish = true;
        }
    }

    /// <summary>
    /// For each cached effect, turns off beer_2 to beer_6 and the effect itself. The null check
    /// covers calls made before initPlate has filled _beer_effect.
    /// </summary>
    public override void closeEffect()
    {
        for (int effectIndex = 0; effectIndex < _beer_effect.Length; effectIndex++)
        {
            for (int beerIndex = 1; beerIndex < 6; beerIndex++)
            {
                string beerPath = string.Format("beer/beer_{0}", beerIndex + 1);
                if (_beer_effect[effectIndex] != null)
                {
                    _beer_effect[effectIndex].transform.Find(beerPath).gameObject.SetActive(false);
                    _beer_effect[effectIndex].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Handles one plate's prize display. It plays the icon sound when the plate is the final plate
    /// of a small AmounPay win, briefly hides symbol types 15 to 17, and always shows the reel
    /// prize layer for the plate.
    /// </summary>
    public override void ForceShowPrize(GameObject objPlate)
    {
        // IndexOf returns the plate's id, because _slot_plate is indexed by id. It returns -1 if
        // objPlate is not one of the plates.
        int plateIndex = System.Array.IndexOf(_slot_plate, objPlate);
        int finalPlateIndex = _cs_slot_prize_manager.getFinalplateIndex();

        // The sound plays only when AmounPayCount is above 0 and below amountPay1ShowNum, such as
        // 2 with a threshold of 3. Larger counts take the overlay path in afterStop.
        if (isPlayer() && plateIndex == finalPlateIndex && _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_icon_{0}", objPlate.GetComponent<Plate>()._final_plate), false);
            _cs_slot_prize_manager.resetFinalplateIndex();
        }

        if (plateIndex < 20)
        {
            int symbolType = _slots_result_data.source_symbol_types[plateIndex];
            // Types 15, 16 and 17 hide their plate, and EnableSlotPlate brings it back after 0.5
            // s.
            if (symbolType == 15 || symbolType == 16 || symbolType == 17)
            {
                _slot_plate[plateIndex].SetActive(false);
                if (isPlayer())
                {
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_icon_{0}", objPlate.GetComponent<Plate>()._final_plate), false);
                }
                StartCoroutine("EnableSlotPlate", plateIndex);
            }
        }

        _cs_slot_prize_manager.showReelPrizeLayer(plateIndex);
    }

    /// <summary>
    /// Shows the reel prize layer for order, then after 0.5 s turns the plate back on and stops
    /// that layer. It is started by name, with order as its single argument.
    /// </summary>
    private IEnumerator EnableSlotPlate(int order)
    {
        _cs_slot_prize_manager.showReelPrizeLayer(order);
        yield return new WaitForSeconds(0.5f);
        _slot_plate[order].SetActive(true);
        _cs_slot_prize_manager.stopReelPrizeLayer(order);
    }

    /// <summary>
    /// Adds free spin times, blinks all winning lines twice over 0.9 s, then sends action 9 for the
    /// player's seat. Unlike playFullPrizeAnimation it never sets _run_prize_animation, so it runs
    /// only once.
    /// </summary>
    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int lineIndex = 0; lineIndex < win_line.Length; lineIndex++)
        {
            win_line[lineIndex] = _slots_result_data.win_line_datas[lineIndex].win_line_id;
        }

        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }

        _cs_slot_prize_manager.addFreeSpinTimes();
        yield return new WaitForSeconds(0.1f);

        for (int blink = 0; blink < 2; blink++)
        {
            foreach (int lineId in win_line)
            {
                showPrizelLine(lineId, null);
            }
            yield return new WaitForSeconds(0.25f);
            foreach (int lineId in win_line)
            {
                hidePrizelLine(lineId, null);
            }
            yield return new WaitForSeconds(0.2f);
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
    }
}
