/*
 * Drives one fortune-style slot board: it builds the grid of plates, starts a spin from a server
 * result, counts reel stops, and then picks and plays the win presentation. runSlot copies the
 * result into the plates and chooses a spin-end callback. Each plate stop calls SlotStop, which
 * after the last stop reaches afterStop directly, through a VIP coroutine, or through
 * playSpecailShowTypeAnimation. afterStop runs the callback once, announces the finished spin, and
 * sets _animation_name to one of the prize coroutines such as playFullPrizeAnimation. State for
 * one spin lives in _slots_result_data, stack_icon and _stop_conut, and initSlotState must run
 * before a new spin because it stops every coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_slot_manager_fortune : cs_slot_manager
{

    GameObject _bg_in;
    GameObject _bg_out;
    GameObject _get_Mat_obj;
    /// <summary>
    /// Set in runSlot when two or more full stacks appear; cleared only once the big-win trailer
    /// has been shown.
    /// </summary>
    bool stack_icon_show_bigwin = false;
    bool reset_stop_count;

    /// <summary>
    /// The own seat gets a copy of the fever object's background_in placed under its own, scaled
    /// 1.18 by 1.19 and pushed 35 units back on z; any other seat just hides its background_in.
    /// </summary>
    void Start()
    {
        if (!isPlayer()) {
            _bg_in = transform.Find("background_in").gameObject;
            _bg_in.gameObject.SetActive(false);
        }

        if (isPlayer())
        {
            _bg_in = transform.Find("background_in").gameObject;
            GameObject _bg = Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("background_in").gameObject) as GameObject;
            _bg.transform.parent = _bg_in.transform;
            _bg.transform.localScale = new Vector3(1.18f, 1.19f, 1.0f);
            _bg.transform.localPosition = new Vector3(0.0f, 0.0f, -35.0f);
        }
    }

    /// <summary>
    /// Reads the slot id and VIP settings for the table's bet, then lays out _width by _height
    /// plates column by column. _plate_id turns the grid index i * _height + j into a plate index.
    /// With a height of 4, row 0 of columns 0 to 4 gets plates 15 to 19 and the other rows get 0 to
    /// 14. For example, column 1 row 2 gives grid index 6, which maps to plate 4.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        int _table_bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(_table_bet_id);
        _isVipSlot = (cs_xml_data.getInstance.isVipSlot(_slot_id) > 0) ? true : false;
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);
        cs_changeshow_data_xml changeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        // Without a change-show entry, _vipMode keeps whatever value it already had.
        if (changeShowData !=null)
        {
            _vipMode = changeShowData.getShowType;
        }

        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[MAX_PLATE];
        _plate_id = new int[20] { 15, 0, 1, 2, 16, 3, 4, 5, 17, 6, 7, 8, 18, 9, 10, 11, 19, 12, 13, 14 };
        for (int i = 0; i < _width; i++)
        {
            for (int j = 0; j < _height; j++)
            {
                float x = OP_X + OFF_X * i;
                float y = OP_Y + OFF_Y * j;

                GameObject slot = Instantiate(obj) as GameObject;
                slot.AddComponent<cs_slot_plate_fortune>();
                slot.transform.parent = this.gameObject.transform;
                slot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                slot.transform.localPosition = new Vector3(x, y, 0.0f);
                // Plate names and array slots use the plate index, not the grid index, so
                // _slot_plate[0..14] line up with source_symbol_types and stack_icon.
                slot.transform.name = "plate_" + _plate_id[i * _height + j];
                slot.GetComponent<cs_slot_plate_fortune>().addCycleNum(i);
                _slot_plate[_plate_id[i * _height + j]] = slot;
                PackedSprite packedSprite = slot.GetComponent<PackedSprite>();

                if (_plate_id[i * _height + j] < 15)
                {
                    // Start frames are one-based, so a start_frame value of 1 shows sprite frame
                    // 0; only plates 0 to 14 also register a prize position, in loop order.
                    packedSprite.SetFrame("slot", (start_frame[_plate_id[i * _height + j]] - 1));
                }
                else
                {
                    // Range excludes the upper bound, so the extra plates 15 to 19 show a random
                    // frame from 0 to symbol_type_num - 1.
                    int rand = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    packedSprite.SetFrame("slot", rand);
                }

                if (_plate_id[i * _height + j] < 15)
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(x, y, 0.0f));
            }
        }

        getCsSlotPrizeManager().seatID = _seat_id;
    }

    /// <summary>
    /// Clears the previous result first, resets the board, then prepares stack flags, the big-win
    /// trailer, the spin-end callback and each plate's final symbol before storing the result and
    /// starting spinPlatePlane. source_symbol_types values are one-based and are stored on the
    /// plates minus one.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        _slots_result_data = null;
        _is_free_spin = free_spin;

        // initSlotState ends with StopAllCoroutines, so it has to run before spinPlatePlane and
        // the VIP coroutine are started below.
        initSlotState();
        hideAllLine();

        if (slots_result_data.ShowTypeSize > 0)
        {
            // stack_icon only changes when the result carries show data; otherwise it keeps its
            // earlier flags.
            int[] data = GMethod.getShowDataFromResult(slots_result_data.ShowDataB[0], 2);
            for (int i = 0; i < stack_icon.Length; i++)
            {
                stack_icon[i] = data[i];
            }
        }

        int  stock_icon_num = 0;
        // Counts full stacks, meaning each group of three flags (0-2, 3-5, ...) that are all 1.
        // Flags 1,1,1,0,1,1,1,1,1 give full groups 0-2 and 6-8, so stock_icon_num is 2 and the
        // big-win flag is set.
        for (int i = 0; i < stack_icon.Length; i+=3)
        {
            if (stack_icon[i] == 1 && stack_icon[i + 1] == 1 && stack_icon[i + 2] == 1)
            {
                stock_icon_num++;
            }
        }

        if (stock_icon_num >= 2)
        {
            stack_icon_show_bigwin = true;
        }

        // The trailer needs both the flag and a win above 1000 times the bet: a win of 1500 on a
        // bet of 1 passes, 900 does not.
        if ((slots_result_data.win_line_value / slots_result_data.play_bet) > 1000 & stack_icon_show_bigwin)
        {
            if (isPlayer()) {
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_big_win_predict",false);

            }

            getCsSlotPrizeManager().showBigWinTrailer();
            stack_icon_show_bigwin = false;
        }

        // Picks one of four callbacks from two flags, free spin or not and special_event 1 or not;
        // afterStop calls it once and then drops it.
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

        #region vip產品 盤面over_lay相關設定和動畫
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
        {
            //有VIP動畫且是自己
            _vipShow.registerVipShow(slots_result_data);
        }
        #endregion

        #region 判斷是否要每個轉軸轉動後不同轉速
        // VIP normal packets also hand this board's _vipMode to each plate, but this path sets no
        // stock_icon flags.
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            //有VIP動畫且是不足前15圖示累積成本次的中獎機會
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate slotPlateCp = _slot_plate[i].GetComponent<cs_slot_plate>();
                slotPlateCp._vipMode = this._vipMode; //賦予這種VIPMode
                slotPlateCp._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }
        else
        {
            for (int n = 0; n < slots_result_data.source_symbol_types.Length; n++)
            {
                cs_slot_plate slotPlateCp = _slot_plate[n].GetComponent<cs_slot_plate>();
                slotPlateCp._final_plate = slots_result_data.source_symbol_types[n] - 1;

                // Stack flags are applied only when this result carried show data.
                if (slots_result_data.ShowTypeSize > 0)
                {
                    if (stack_icon[n] == 1)
                    {
                        slotPlateCp.stock_icon = true;
                    }
                }
            }
        }
        #endregion

        // The result is stored only now, after every plate has its final symbol; SlotStop and
        // afterStop read it from here.
        _slots_result_data = slots_result_data;
        StartCoroutine("spinPlatePlane");

        if (_isChangeShowSlot)
        {
            //vip板子開始轉
            StartCoroutine(playVipSubAnimation(isPlayer()));
        }
    }
    /// <summary>
    /// Used for the full-board amount-pay case in afterStop. After the configured payout delay it
    /// shows the extra overlay for 2 seconds. It then moves to state 5 for special_event 2 or state
    /// 2 for a big win; otherwise the own seat alone sends action 9. The overlay is hidden one
    /// second later in every case.
    /// </summary>
    IEnumerator playOverlayAnimationThenSend()
    {
        yield return new WaitForSeconds((float)cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);
        getCsSlotPrizeManager().showOtherOverlay();
        yield return new WaitForSeconds(2.0f);

        if (_slots_result_data.special_event == 2)
        {
            changeState(5);
        }
        else if (isBigWin())
        {
            changeState(2);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playOverlayAnimationThenSend 結束準備進入下一個狀態");
            }
            if (isPlayer()){
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
        yield return new WaitForSeconds(1.0f);
        getCsSlotPrizeManager().hideOtherOverall();
    }

    /// <summary>
    /// Same branching as playOverlayAnimationThenSend but without the overlay; afterStop starts it
    /// when a win line with id 255 comes with no amount-pay count.
    /// </summary>
    IEnumerator playNormalOverlayAnimationThenSend()
    {
        yield return new WaitForSeconds((float)cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);
        if (_slots_result_data.special_event == 2)
        {
            changeState(5);
        }
        else if (isBigWin())
        {
            changeState(2);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playNormalOverlayAnimationThenSend 結束準備進入下一個狀態");
            }
            if (isPlayer()){
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
    }
    /// <summary>
    /// Runs once all plates have stopped, either straight from SlotStop or after the special-icon
    /// show. It fires the spin-end callback, broadcasts the seat id and line win, and then chooses
    /// the presentation: full amount-pay, a line-255 win, or the general win branch. That branch
    /// ranks bonus, scatter, special_event 1, special_event 2, big win, and last plain line wins.
    /// With no prize layer and no win value, the own seat only asks the server for the next state.
    /// </summary>
    protected override void afterStop()
    {
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            // Cleared right after the call so a second afterStop for the same spin does not fire
            // it again.
            _spinEndCallback = null;
        }
        System.Collections.ArrayList _arrayList = new System.Collections.ArrayList();
        _arrayList.Add(_seat_id);
        _arrayList.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify((int)cs_event_define.PLATFORM_SPIN_FINISH, _arrayList);

        //測試服、、達到滿版特色數量要執行的動畫
        if (_slots_result_data.AmounPayCount >= cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum && cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum != 0)
        {
            // Reached when the amount-pay count meets the configured threshold; a threshold of 0
            // turns this branch off.
            StartCoroutine("playOverlayAnimationThenSend");
            _animation_name = "playFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
            playSound_winOverall();
        }
        else
        {
            // Taken only when there is no amount-pay count and the first listed win line exists
            // and has id 255.
            if (_slots_result_data.AmounPayCount == 0 && _slots_result_data.win_line_datas.Length > 0 &&
                _slots_result_data.win_line_datas[0].win_line_id == 255)
            {//playNormalFullPrizeAnimation
                StartCoroutine("playNormalOverlayAnimationThenSend");
                _animation_name = "playNormalFullPrizeAnimation";
                _run_prize_animation = true;
                playSound_winLine();
            }
            else
            {
                // If a prize layer or win exists but no line, bonus, scatter or amount-pay count
                // is set, nothing is chosen here and no next-state action is sent.
                if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0d)
                {
                    if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus
                        || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
                    {
                        if (isPlayer())
                        {
                            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                        }

                        if (_slots_result_data.bonus)
                        {
                            _animation_name = "playBonusAnimationThenSend";
                            playSound_winBonus();
                        }
                        else if (_slots_result_data.scatter)
                        {
                            _animation_name = "playFreeSpinAnimationThenSend";
                            playSound_winScatter();
                            if (isPlayer()){
                                playSlotAnimation(800);
                            }
                        }
                        else if (_slots_result_data.special_event == 1)
                        {
                            _animation_name = "playFullPrizeAnimation";
                            changeState(3);
                            playSound_winJackpot();
                            if (isPlayer()){
                                playSlotAnimation(1300);
                            }
                        }
                        else if (_slots_result_data.special_event == 2)
                        {
                            _animation_name = "playFullPrizeAnimation";
                            changeState(5);
                            playSound_winLine();
                            if (isPlayer()){
                                playSlotAnimation(1200);
                            }
                        }
                        else if (isBigWin())
                        {
                            _animation_name = "playFullPrizeAnimation";
                            changeState(2);
                            playSound_winLine();
                            if (isPlayer()){
                                playSlotAnimation(1100);
                            }

                        }
                        else
                        {
                            if (_is_free_spin)
                            {
                                _animation_name = "playLinePrizeAnimationThenSend";
                                playSound_winLine();
                            }
                            else
                            {
                                // A manual spin on the own seat sends the next-state action at
                                // once and plays the full animation; auto-spin uses the line
                                // animation instead.
                                if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                                {
                                    _animation_name = "playLinePrizeAnimationThenSend";
                                    playSound_winLine();
                                }
                                else
                                {
                                    _animation_name = "playFullPrizeAnimation";
                                    if (isPlayer())
                                    {
                                        cs_net_sender_slots.getInstance.sendAction((int)cs_slot_define.EVENT_ID.SHORT_SLOT_GAME_NEXT_STATE, 0, 0);
                                        playSound_winLine();
                                        playSlotAnimation(600);
                                    }
                                }
                            }
                        }
                        // Set for every case in this branch, including other seats, where only
                        // _animation_name changes.
                        _run_prize_animation = true;
                    }
                }
                else
                {
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction((int)cs_slot_define.EVENT_ID.SHORT_SLOT_GAME_NEXT_STATE, 0, 0);
                    }
                }
            }
        }

        //加總乘積顯示
        if (isPlayer() && _slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0)
        {
            // Only for the own seat, when a multiplier above 1 applied to a nonzero win.
            showGetMultipleCoin();
        }

        //ShowType特別圖示表演
        if (_slots_result_data.ShowTypeSize == 0)
        {
            // With show data, SlotStop already reset the counter before it started the
            // special-icon show.
            _stop_conut = 0;
        }
    }

    /// <summary>
    /// Highlights every plate whose stack flag is set and clears that flag so it is not shown
    /// again. It then waits one second and hands over to afterStop. SlotStop starts it once all
    /// reels have stopped on a result with show data.
    /// </summary>
    IEnumerator playSpecailShowTypeAnimation()
    {
        for (int i = 0; i < _slot_plate.Length; i++)
        {
            if (_slots_result_data.ShowTypeSize > 0 && i < stack_icon.Length && stack_icon[i] == 1)
            {
                getCsSlotPrizeManager().ShowSpecailIcon(_slot_plate[i], isPlayer());
                stack_icon[i] = 0;
            }
        }
        yield return new WaitForSeconds(1.0f);
        afterStop();
    }

    protected override IEnumerator playFullPrizeAnimation()
    {
        //是否有開啟WaitPool，有的話要先把WaitPool的Icon隱藏掉
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            // Started alongside this coroutine rather than waited for.
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
        }

        // Only the first win_line_number entries are used, so win_line_datas must hold at least
        // that many.
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        yield return new WaitForSeconds(0.1f);

        for (int count = 0; count < 2; count++)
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
        }

        yield return new WaitForSeconds(0.2f);

        #region 測試服特別圖示表演及 WaitPool
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            // Plates whose symbol type is 15 stay hidden while the reel-prize art plays;
            // afterwards every plate is shown again, not only those.
            for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
            {
                if (_slots_result_data.source_symbol_types[i] == 15)
                {
                    _slot_plate[i].SetActive(false);
                }
            }

            getCsSlotPrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1.0f);
            getCsSlotPrizeManager().hideAllReelPrize();

            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }
        #endregion

        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(false);

                #region 顯示VIP金莊
                if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
                {
                    _vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
                }
                #endregion
            }

            // Other seats always pass 0 for vipAnim, so only the own seat gets the VIP prize art.
            if (isPlayer())
            {
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
            }
            else
            {
                getCsSlotPrizeManager().showPrize(i, 0);
            }

            for (int count = 0; count < 3; count++)
            {
                showPrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.3f);

                hidePrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.5f);
            }

            getCsSlotPrizeManager().hidePrize(i);

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);
        }

        _run_prize_animation = true;
    }

    /// <summary>
    /// Same sequence as playFullPrizeAnimation with shorter waits. The opening show and hide loops
    /// have no yield, so they finish within one frame. Each line then takes 0.7 seconds (3 x 0.2 +
    /// 0.1).
    /// </summary>
    protected IEnumerator playNormalFullPrizeAnimation()
    {
        //是否有開啟WaitPool，有的話要先把WaitPool的Icon隱藏掉
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
        }

        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        for (int count = 0; count < 2; count++)
        {
            for (int i = 0; i < win_line.Length; i++)
            {
                showPrizelLine(win_line[i]);
            }

            for (int i = 0; i < win_line.Length; i++)
            {
                hidePrizelLine(win_line[i]);
            }
        }

        #region 測試服特別圖示表演及 WaitPool
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
            {
                if (_slots_result_data.source_symbol_types[i] == 15)
                {
                    _slot_plate[i].SetActive(false);
                }
            }

            getCsSlotPrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1.0f);
            getCsSlotPrizeManager().hideAllReelPrize();

            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }
        #endregion

        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(false);

                #region 顯示VIP金莊
                if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
                {
                    _vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
                }
                #endregion
            }

            if (isPlayer())
            {
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
            }
            else {
                getCsSlotPrizeManager().showPrize(i, 0);
            }           

            for (int count = 0; count < 3; count++)
            {
                showPrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.1f);

                hidePrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.1f);
            }

            getCsSlotPrizeManager().hidePrize(i);

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(true);
            }

            yield return new WaitForSeconds(0.1f);
        }
        _run_prize_animation = true;
    }
    /// <summary>
    /// Shows every plate again and, if a prize layer is up, hides the lines and clears the prize
    /// and reel-prize layers. For the own VIP seat it also resets the VIP layer, each plate's scale
    /// and each plate's first child. It ends by stopping every coroutine on this component and
    /// clearing _animation_name, which ends any prize animation still running from the last spin.
    /// </summary>
    public override void initSlotState()
    {
        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;

            for (int i = 0; i < MAX_PLATE; i++)
            {
                _slot_plate[i].SetActive(true);
            }

            hideAllLine();
            getCsSlotPrizeManager().clearPrizeLayer();
            getCsSlotPrizeManager().clearReelPrizeLayer();
        }
        else
        {
            for (int i = 0; i < MAX_PLATE; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }

        #region T#vip產品 初始化
        if (_isChangeShowSlot && isPlayer() )
        {
            _vipShow.hideVipAnimLayer();
            _vipShow.reset();
            Vector3 rv3 = new Vector3(1f, 1f, 1f);
            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].transform.localScale = rv3;
                if (_slot_plate[i].transform.childCount > 0)
                {
                    _slot_plate[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        #endregion

        StopAllCoroutines();
        _animation_name = string.Empty;
    }

    /// <summary>
    /// Handles a click on a plate; indexClicked is -1 when the object is not in _slot_plate. On the
    /// own seat, clicking the plate the prize manager marks as final plays that plate's icon sound,
    /// but only for an amount-pay count above 0 and below the full-board threshold. The mark is
    /// then reset, so the sound plays once. Plates 0 to 14 holding symbol type 15 are hidden and
    /// brought back by EnableSlotPlate.
    /// </summary>
    public override void ForceShowPrize(GameObject objPlate)
    {
        int indexClicked = System.Array.IndexOf(_slot_plate, objPlate);
        int finalIndex = _cs_slot_prize_manager.getFinalplateIndex();

        if (isPlayer() && indexClicked == finalIndex && 
            _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_icon_{0}", objPlate.GetComponent<Plate>()._final_plate),false);
            _cs_slot_prize_manager.resetFinalplateIndex();
        }

        if (indexClicked < 15 && _slots_result_data.source_symbol_types[indexClicked] == 15)
        {
            _slot_plate[indexClicked].SetActive(false);
            StartCoroutine("EnableSlotPlate", indexClicked);
        }
    }

    /// <summary>
    /// Shows the reel-prize layer at the plate's index for half a second, then shows the plate
    /// again and stops that layer.
    /// </summary>
    IEnumerator EnableSlotPlate(int order)
    {
        _cs_slot_prize_manager.showReelPrizeLayer(order);

        yield return new WaitForSeconds(0.5f);
        _slot_plate[order].SetActive(true);
        _cs_slot_prize_manager.stopReelPrizeLayer(order);
    }

    /**關於盤面速度控制*/
    public override void SlotStop(int plateIndex = -1)
    {
        // Each stopped plate calls this once; the board is done when the count reaches _width *
        // _height.
        _stop_conut++;
        playSound_reelStop(-1);
        if (_stop_conut >= _width * _height)
        {
            GameStateSubject.Instance.SubjectNotify((int)cs_event_define.PLATFORM_SPIN_CALLBACK, null);

            #region VIP產品 =》是否是VIP產品
            // VIP results reset the counter here and leave the rest to the mode's coroutine or to
            // afterStop.
            if (_isChangeShowSlot && _slots_result_data.vipAnim > 0)
            {
                _stop_conut = 0;
                switch (_vipMode)
                {
                    // Mode 0 and any other mode value go straight to the normal result handling.
                    // Modes 1 and 2 play their VIP actions first.
                    case 0: //一般VIP產品模式（自己是VIP位置，且有打中VIP模式）
                    default:
                        afterStop();
                        break;

                    case 1:
                        StartCoroutine(playVipAction_mode1(isPlayer()));
                        break;

                    case 2:
                        StartCoroutine(playVipAction_mode2(isPlayer()));
                        break;
                }
            }
            else
            #endregion
            {
                // With show data, last_spin_icon gets one entry per stack: the symbol of the
                // stack's first plate if its flag is set, else 0. For i = 6 with stack_icon[6] =
                // 1, last_spin_icon[2] takes source_symbol_types[6]. The counter is reset before
                // the special show, which calls afterStop when it finishes.
                if (_slots_result_data.ShowTypeSize > 0)
                {
                    for (int i = 0; i < 15; i += 3)
                    {
                        if (stack_icon[i] == 1)
                        {
                            last_spin_icon[i / 3] = _slots_result_data.source_symbol_types[i];
                        }
                        else
                        {
                            last_spin_icon[i / 3] = 0;
                        }
                    }
                    _stop_conut = 0;
                    StartCoroutine("playSpecailShowTypeAnimation");
                }
                else
                {
                    afterStop();
                }
            }
        }
    }
}
