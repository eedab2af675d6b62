/*
 * Runs a 3x3 slot machine with a respin feature on its middle column. initPlate builds the plate
 * grid. runSlot stores each spin result, picks the end-of-spin callback and starts spinPlatePlane,
 * which spins the columns one after another. Each plate reports back through stop, and once every
 * plate has stopped, afterStop picks the win presentation or tidies up after a respin. The state
 * shared across spins (_run, spined_count, _isReSpinBegin, _stop_conut) decides which multiplier
 * effect (x1, x2 or x3) is shown on the center plate. initSlotState clears all of that when it is
 * called with init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_classic_manager_whitesnake : cs_classic_manager
{
    /// <summary>
    /// State argument for initSlotState: init also resets respin state and effects, while spin_init
    /// only clears a showing prize layer.
    /// </summary>
    const int init = 0;
    const int spin_init = 1;

    /// <summary>
    /// The integer value of each member is passed as the effect id to the effect calls of
    /// cs_classic_main, through bindEffectType.
    /// </summary>
    private enum EffectType
    {
        Jp = 0,
        x1 = 1,
        None = 2,
        Light = 3,
        Frame = 4,
        x2 = 5,
        x3 = 6,
    }

    /// <summary>
    /// The integer value of each member becomes the number in the sound name built by playSound, so
    /// x2 plays "bonus_2".
    /// </summary>
    private enum SoundType
    {
        Respin = 1,
        x2 = 2,
        x3 = 3,
        xUp = 4,
        Normal = 5,
        jp = 6,
    }

    /// <summary>
    /// Frame set names handed to the plates: the middle column turns with C and lands on A, and the
    /// other plates turn with D and land on B.
    /// </summary>
    private string showTypeA = "showTypeA";
    private string showTypeB = "showTypeB";
    private string showTypeC = "showTypeC";
    private string showTypeD = "showTypeD";

    //中區一排
    private int[] _plate_mid_row = new int[] { 1, 4, 7 };//一排
    //中區
    private int[] _plate_mid;
    /// <summary>
    /// The center plate of the grid (index 4), where every respin light, frame and multiplier
    /// effect is anchored.
    /// </summary>
    private GameObject _classic_plate_mid;
    private cs_classic_plate script_mid;


    /// <summary>
    /// Holds Vector3.zero and nothing in this class assigns or reads it.
    /// </summary>
    private Vector3 org_mid = Vector3.zero;


    /// <summary>
    /// Set only when a regular, non-free spin lands a scatter. runSlot clears it on every other
    /// spin, and initSlotState clears it on a full reset.
    /// </summary>
    private bool _isReSpinBegin = false;
    /// <summary>
    /// Respin round counter. It is compared against spined_count to detect a new respin round,
    /// increased on each free spin and zeroed by afterStop and initSlotState.
    /// </summary>
    private int _run = 0;

    /// <summary>
    /// Copy of the spin count kept by the classic main object, refreshed at the start of runSlot.
    /// It picks the multiplier effect and sound.
    /// </summary>
    private int spined_count=0;


    /// <summary>
    /// Delay before STOP_AUTO is sent after a win. afterStop raises it to 1.5 on any winning
    /// result, and since it is private and never set back here, later spins keep 1.5.
    /// </summary>
    private float _prize_f = 0.5f;

    /// <summary>
    /// Instantiates MAX_PLATE copies of obj under this object, column by column, and places plate
    /// (i, j) at OP + OFF * index. Column i gets i extra spin cycles, so the right-hand columns
    /// stop later. Each plate gets its frame sets, its first frame from start_frame, and a prize
    /// position recorded in creation order.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        int bet_ID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(bet_ID);
        cs_changeshow_data_xml _vip_changeshows = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);


        // MAX_PLATE must not exceed the 9 ids in _plate_id below, or the lookups of _plate_id[id]
        // run past its end.
        MAX_PLATE = _width * _height;
        _classic_plate = new GameObject[MAX_PLATE];

        _plate_id = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8};
        // With a _height of 3, these are the three plates of column 1, the middle column that
        // stays still during free spins.
        _plate_mid = new int[] { 3, 4, 5 };

        //generate 3 x 3 matrix slot
        for (int i = 0; i < _width; i++)
        {
            for (int j = 0; j < _height; j++)
            {
                // Ids run down each column first: with a _height of 3, column 1 row 2 gives id 5.
                int id = i * _height + j;
                float op_x = OP_X + (OFF_X * i);
                float op_y = OP_Y + (OFF_Y * j);
                GameObject plate_obj = (GameObject)Instantiate(obj);

                plate_obj.AddComponent<cs_classic_plate>();
                plate_obj.transform.parent = this.gameObject.transform;
                plate_obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                plate_obj.transform.localPosition = new Vector3(op_x, op_y, 0);
                plate_obj.transform.name = "plate_" + _plate_id[id].ToString();
                cs_classic_plate cs_plate = plate_obj.GetComponent<cs_classic_plate>();

                //前置速度控制
                cs_plate.addCycleNum(i);
                // The else branch runs for every id that does not match, but a later match
                // overwrites it and breaks out. So only the ids in _plate_mid end with C/A and 10
                // random frames, and all others end with D/B and 8.
                for (int p = 0; p < _plate_mid.Length; p++)
                {
                    if (id == _plate_mid[p])
                    {
                        cs_plate.setTurnType(showTypeC);
                        cs_plate.setFinishType(showTypeA);
                        cs_plate.random_count = 10;
                        break;
                    }
                    else
                    {
                        cs_plate.setTurnType(showTypeD);
                        cs_plate.setFinishType(showTypeB);
                        cs_plate.random_count = 8;
                    }
                }

                // _plate_id is the identity map, so each plate is stored at its own id, the same
                // index runSlot and the effect calls use.
                _classic_plate[_plate_id[id]] = plate_obj;

                if (_plate_id[id] < 9)
                {
                    int start = start_frame[_plate_id[id]];

                    // A negative start frame is clamped to 0. Every plate takes its first frame
                    // from showTypeA, including plates whose finish set is B.
                    start = start > 0 ? start : 0;
                    plate_obj.GetComponent<IconSprite2>().SetFrame(showTypeA, start);

                }

                //生成位置
                if (_plate_id[id] < 9)
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(op_x, op_y, 0f));
            }
        }

        // The center plate is cached because respin resets restore its final symbol through
        // script_mid.
        _classic_plate_mid = _classic_plate[_plate_mid[1]];
        script_mid = _classic_plate_mid.GetComponent<cs_classic_plate>();
    }




    /// <summary>
    /// Always clears a showing prize layer and its coroutines. Only the init state also tears down
    /// respin or free spin leftovers: it removes the seat's effects, restores the center symbol,
    /// reactivates the middle row and zeroes the counters.
    /// </summary>
    public override void initSlotState(int state = init)
    {
        if (getCsSlotPrizeManager().isPrizeLayer() == true)
        {
            _run_prize_animation = false;
            getCsSlotPrizeManager().clearPrizeLayer();

            StopAllCoroutines();
            _animation_name = string.Empty;
        }

        if (state == init)
        {
            if (_isReSpinBegin || _is_free_spin)
            {
                StopAllCoroutines();
                cs_classic_main.getInstance.destroyAllEffect(_seat_id);

                // The center plate may have been hidden or swapped for a multiplier effect, so its
                // result symbol is applied again before the row is shown.
                script_mid.changeFinalEndPlate();
                ShowMidRowALLPlates();

                _isReSpinBegin = false;
                _stop_conut = 0;

                _run = 0;

                spined_count = 0;
            }
        }
    }


    /// <summary>
    /// Takes a new result. If the last result differed in scatter or had winning lines, it first
    /// clears the effects left from that result. It then picks the end callback by free spin and
    /// jackpot, gives each plate its target symbol, updates the respin counters and starts the
    /// column spin.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        spined_count = cs_main.getInstance.getCsClassic.spinedCount;

        if (_slots_result_data != null)
        {
            // A scatter change means a respin sequence started or ended, so the old effects are
            // removed and _run catches up with the shared count.
            if (slots_result_data.scatter != _slots_result_data.scatter)
            {
                StopAllCoroutines();
                cs_classic_main.getInstance.destroyAllEffect(_seat_id);

                ShowMidRowALLPlates();

                _run = spined_count;
            }


            if (_slots_result_data.win_line_number > 0)
            {
                StopAllCoroutines();
                cs_classic_main.getInstance.destroyAllEffect(_seat_id);
                ShowMidRowALLPlates();
            }
        }

        // The old result is dropped before initSlotState, so nothing below reads stale data while
        // the new result is being set up.
        _slots_result_data = null;
        _is_free_spin = free_spin;
        initSlotState(spin_init);

        // Four cases: onSpinComplete or onJackpotSpinComplete for a normal spin, and
        // onFreeSpinComplete or onJackpotFreeSpinComplete for a free spin.
        if (_is_free_spin == false)
        {
            _spinEndCallback = onSpinComplete;

            if (slots_result_data.special_event == (int)cs_main.SPECIAL_EVENT.JACKPOT)
            {
                _spinEndCallback = onJackpotSpinComplete;
            }
        }
        else
        {
            _spinEndCallback = onFreeSpinComplete;
            if (slots_result_data.special_event == (int)cs_main.SPECIAL_EVENT.JACKPOT)
            {
                _spinEndCallback = onJackpotFreeSpinComplete;
            }
        }




        getCsSlotPrizeManager().registerClassicPrizeLayer(slots_result_data);

        // Indexes _classic_plate directly, which works because _plate_id is the identity map. A
        // result longer than the grid would overrun the array.
        for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
        {
            cs_classic_plate cs_plate = _classic_plate[i].GetComponent<cs_classic_plate>();

            // Any symbol of 0 or below is stored as 0, so a plate never ends on a negative frame.
            // Only -1, which is set in the plate's Start, makes the plate choose a random symbol.
            int final_plate = slots_result_data.source_symbol_types[i];

            //event 值等於1時為rejack或其他 event 
            if (final_plate > 0)
            {
                cs_plate._final_plate = final_plate;
            }
            else
            {
                cs_plate._final_plate = 0;
            }
        }

        _slots_result_data = slots_result_data;

        //一般旋轉結果中有出現scatter第一次
        if (_is_free_spin == false && _slots_result_data.scatter == true)
        {
            // A scatter on a regular spin opens the respin sequence, and the next spin is counted
            // from 1.
            _isReSpinBegin = true;
            _run = 1;
        }
        else
        {
            _isReSpinBegin = false;
        }

        //第二次開始 host server add respin num 加一
        if (_is_free_spin == true && _run != spined_count)
        {
            // A change in the shared count marks a new respin round, so the pass animation runs
            // for it.
            _run = spined_count;

            //輔助播放動畫用
            StartCoroutine(playPassAnimation());
        }

        if (_is_free_spin == true)
        {
            // During a free spin the middle column does not spin, so its stops are counted in
            // advance: 3 counted here plus the 6 spinning plates reach the 9 that stop expects on
            // the 3x3 grid.
            _stop_conut = _width;
            _run++;
        }

        StartCoroutine(spinPlatePlane());
    }

    /// <summary>
    /// In a free spin it first plays the respin effect and waits 1.3 s. It then starts each
    /// column's plates, pausing 0.15 s between columns on a normal spin and 0 s on a free spin.
    /// </summary>
    protected override IEnumerator spinPlatePlane()
    {
        if (_is_free_spin)
        {
            //播動畫
            StartCoroutine(playRespinAnimationRun());
            yield return new WaitForSeconds(1.3f);
        }

        bool fastSpin = _slots_result_data.fastspin;
        float time = 0.15f;

        if (_is_free_spin)
            time = 0.0f;

        for (int colume = 0; colume < _width; colume++)
        {
            // Column 1 keeps its symbols during respins, which is why runSlot pre-counts its
            // stops.
            if (colume == 1 && _is_free_spin)
                continue;

            // Covers the _height ids of one column: for column 2 with a _height of 3, ids 6, 7 and
            // 8.
            for (int id_plate = colume * _height; id_plate < _height + (colume * _height); id_plate++)
            {
                cs_classic_plate cs_plate = _classic_plate[_plate_id[id_plate]].GetComponent<cs_classic_plate>();
                cs_plate.Spin(fastSpin);
            }

            yield return new WaitForSeconds(time);
        }
    }


    /// <summary>
    /// Called by each plate when its spin sequence ends, and plays the stop sound only for the
    /// local player.
    /// </summary>
    public override void stop(GameObject panel_object)
    {
        _stop_conut++;

        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop");
        }

        // Only the stop that completes the full count triggers the notification and afterStop. On
        // a normal spin that is the 9th plate; on a free spin it is the 6th, because 3 were
        // pre-counted.
        if (_stop_conut == (_width * _height))
        {
            GameStateSubject.Instance.SubjectNotify(1015, (ArrayList)null);

            afterStop();
        }
    }

    /// <summary>
    /// Runs the stored end callback once and clears it, then reports the seat and win value. With a
    /// prize layer and winning lines, it picks the presentation coroutine and state. With no prize
    /// layer, it undoes the respin effects after a free spin and sends STOP_AUTO for the player.
    /// Either way, it resets the stop counter for the next spin.
    /// </summary>
    protected override void afterStop()
    {
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        ArrayList arr = new ArrayList();
        arr.Add(_seat_id);
        arr.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify(999, arr);

        if (getCsSlotPrizeManager().isPrizeLayer() == true)
        {
            bool can_stop = true;
            bool run_icon_animation = true;

            if (_slots_result_data.win_line_number > 0)
            {
                _prize_f = 1.5f;
                //聽不到轉輪停駐聲音
                if (isPlayer())
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

                //mark scatter has a special animation

                //進入 freegame 需要做特別設置
                if (_slots_result_data.scatter)
                {
                    can_stop = true;
                    run_icon_animation = true;
                }

                // Each _animation_name value is the name of a coroutine defined in this class.
                if (_slots_result_data.special_event == (int)cs_main.SPECIAL_EVENT.JACKPOT)
                {
                    _animation_name = "playFullDClassicJPAnimation";
                    playSound(SoundType.jp);
                }
                else if (_slots_result_data.special_event == (int)cs_main.SPECIAL_EVENT.NORMAL_BONUS)
                {
                    _animation_name = "playFullClassicPrizeAnimation_WhiteSnake";

                    // A normal bonus moves to state 5 and a big win to state 2. A plain win stays
                    // in place and sends STOP_AUTO after _prize_f.
                    changeState(5);
                    playSound(SoundType.Normal);
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullClassicPrizeAnimation_WhiteSnake";

                    changeState(2);
                    playSound(SoundType.Normal);
                }
                else
                {
                    _animation_name = "playFullClassicPrizeAnimation_WhiteSnake";
                    if (isPlayer())
                    {
                        StartCoroutine(delaySendProduct());
                        playSound(SoundType.Normal);
                    }
                }

                _run_prize_animation = can_stop;
                _run_icon_animation = run_icon_animation;
            }
        }
        else
        {
            // With no prize to show, a free spin ends by removing the center multiplier and frame,
            // restoring the center symbol and reactivating the middle row.
            if (_is_free_spin)
            {
                _run = 0;

                cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x1));

                cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));

                cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
                cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));

                script_mid.changeFinalEndPlate();
                ShowMidRowALLPlates();
            }

            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(cs_net_sender_slots.ACTION_CODE.STOP_AUTO);
            }
        }

        // Reset here so that a spin started later counts from zero, unless runSlot pre-counts
        // again.
        _stop_conut = 0;
    }

    /// <summary>
    /// Converts an EffectType to the integer id that the effect calls of cs_classic_main take.
    /// </summary>
    private int bindEffectType(EffectType effect)
    {
        return (int)effect;
    }

    private void playSound(SoundType sound)
    {
        int fileid = (int)sound;

        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", fileid));
        }
    }


    /// <summary>
    /// Runs when a free spin starts a new respin round. It sets the middle column to frame 0 of its
    /// finish set and flashes the Light effect for 0.6 s. For the player it also adds the Frame,
    /// then shows a multiplier based on spined_count.
    /// </summary>
    private IEnumerator playPassAnimation()
    {
        for (int i = 0; i < _plate_mid.Length; i++)
        {
            cs_classic_plate cs_plate = _classic_plate[_plate_mid[i]].GetComponent<cs_classic_plate>();
            cs_plate.changePlateIcon(0);
        }

        cs_classic_main.getInstance.createEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
        cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));

        if (isPlayer())
        {
            cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
            cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
        }

        if (_isReSpinBegin)
        {
            if (spined_count == 0)
            {
                cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x1));
                cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x1));
            }
        }
        else
        {
            // A spined_count of 1 or 2 shows x2, 3 or more shows x3, and 0 shows none.
            if (spined_count == 1)
            {
                cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
                cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
            }
            else if (spined_count == 2)
            {
                cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
                cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
            }
            else if (spined_count >= 3)
            {
                cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
                cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
            }
        }

        yield return new WaitForSeconds(0.6f);
        cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
    }

    /// <summary>
    /// Blinks prize 0 twice, visible for 0.25 s and hidden for 0.2 s. For the player it then waits
    /// _prize_f and sends STOP_AUTO.
    /// </summary>
    private IEnumerator playClassicPrizeAnimationAndSend()
    {
        int count = 0;
        while (count < 2)
        {
            getCsSlotPrizeManager().showClassicPrize(0, 0);
            yield return new WaitForSeconds(0.25f);

            getCsSlotPrizeManager().hidePrize(0);
            yield return new WaitForSeconds(0.2f);

            count++;
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("playClassicPrizeAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            yield return new WaitForSeconds(_prize_f);
            cs_net_sender_slots.getInstance.sendAction(cs_net_sender_slots.ACTION_CODE.STOP_AUTO);
        }
    }


    private IEnumerator delaySendProduct()
    {
        yield return new WaitForSeconds(_prize_f);

        cs_net_sender_slots.getInstance.sendAction(cs_net_sender_slots.ACTION_CODE.STOP_AUTO);
    }




    /// <summary>
    /// For the player, and once per result because the flag is cleared, it marks the symbols of the
    /// first win line only. It then shows the prize for 0.5 s, hides it for 0.5 s, and sets
    /// _run_prize_animation back to true.
    /// </summary>
    private IEnumerator playFullClassicPrizeAnimation_WhiteSnake()
    {
        if (isPlayer() && _run_icon_animation == true)
        {
            _run_icon_animation = false;


            //預設id
            int effect_id = -1;
            int symbol_id = 0;

            //mark uniq icon base [0] need enum icon-type id
            if (_slots_result_data.win_line_number > 0)
            {
                // Only win_line_datas[0] is inspected, so symbols that appear only on other lines
                // get no icon effect.
                SlotsWinLineData win_line_data = _slots_result_data.win_line_datas[0];
                for (int i = 0; i < win_line_data.win_locIDs.Length; i++)
                {
                    symbol_id = _slots_result_data.source_symbol_types[win_line_data.win_locIDs[i]];

                    // Symbols 1, 5, 9 and 10 map to effect ids 7 to 10. These ids lie outside the
                    // EffectType values and are passed straight to createEffect.
                    switch (symbol_id)
                    {
                        case 1:
                            effect_id = 7;
                            break;
                        case 5:
                            effect_id = 8;
                            break;
                        case 9:
                            effect_id = 9;
                            break;
                        case 10:
                            effect_id = 10;
                            break;
                        default:
                            effect_id = -1;
                            break;
                    }


                    //非上述的icon跳轉場放袋星
                    if (effect_id == -1)
                    {
                        // Symbols 2, 11, 12 and 13 get nothing. Every other unmapped symbol gets a
                        // scale tween.
                        switch (symbol_id)
                        {
                            case 2://蛇蛇
                            case 12://A
                            case 11:
                            case 13:
                                continue;
                            default:
                                showClassicPlateTweenScale(win_line_data.win_locIDs[i]);
                                break;
                        }


                    }
                    else
                    {
                        // The effect replaces the icon, so the plate is deactivated, and it stays
                        // inactive until something calls SetActive(true) on it.
                        cs_classic_main.getInstance.createEffect(seatID, win_line_data.win_locIDs[i], effect_id);
                        cs_classic_main.getInstance.showEffect(seatID, win_line_data.win_locIDs[i], effect_id);

                        //mark 注意 特殊動畫取代icon 須設定false
                        _classic_plate[win_line_data.win_locIDs[i]].SetActive(false);

                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("[whitesnake] plate_" + win_line_data.win_locIDs[i].ToString() + " SetActive(false)");
                        }

                    }
                }
            }

            yield return new WaitForSeconds(1.0f);
        }

        getCsSlotPrizeManager().showClassicPrize(0, 0);

        yield return new WaitForSeconds(0.5f);
        getCsSlotPrizeManager().hidePrize(0);
        yield return new WaitForSeconds(0.5f);

        _run_prize_animation = true;
    }

    /// <summary>
    /// Plays at the start of each free spin. count is the round index, so a spined_count of 3 gives
    /// 2, the x3 effect and "bonus_3". Rounds 1 and later also hide the center plate behind the
    /// multiplier. The Light effect is removed after 0.4 s.
    /// </summary>
    private IEnumerator playRespinAnimationRun()
    {
        int count = spined_count - 1;

        cs_classic_main.getInstance.createEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
        cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
        if (isPlayer())
        {
            cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
            cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
        }

        if (count == 0)
        {
            playSound(SoundType.Respin);

            cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x1));
            cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x1));
        }
        else if (count == 1)
        {
            playSound(SoundType.x2);
            cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
            cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));

            _classic_plate[_plate_mid[1]].SetActive(false);
        }
        else if (count == 2)
        {
            playSound(SoundType.x3);
            cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
            cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));

            _classic_plate[_plate_mid[1]].SetActive(false);
        }
        else if (count >= 3)
        {
            //解決uniq js來不及播音效的問題
            if (count == 3)
            {
                // Exactly round 3 repeats the x3 sound, and later rounds use xUp.
                playSound(SoundType.x3);
            }
            else
            {
                playSound(SoundType.xUp);
            }

            cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
            cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));

            _classic_plate[_plate_mid[1]].SetActive(false);
        }

        yield return new WaitForSeconds(0.4f);
        cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
    }

    /// <summary>
    /// For the player: shows the Jp effect on every winning location of every line with the middle
    /// row hidden, waits 2 s, then removes the effects and shows the row again. It then shows the
    /// jackpot spine for 3.5 s, moves to state 3 and hides the spine 0.5 s later. Other seats move
    /// to state 3 at once.
    /// </summary>
    private IEnumerator playFullDClassicJPAnimation()
    {

        if (isPlayer())
        {
            for (int line_index = 0; line_index < _slots_result_data.win_line_number; line_index++)
            {
                SlotsWinLineData win_line_data = _slots_result_data.win_line_datas[line_index];
                for (int icon_index = 0; icon_index < win_line_data.win_symbol_number; icon_index++)
                {
                    cs_classic_main.getInstance.createEffect(seatID, win_line_data.win_locIDs[icon_index], bindEffectType(EffectType.Jp));
                    cs_classic_main.getInstance.showEffect(seatID, win_line_data.win_locIDs[icon_index], bindEffectType(EffectType.Jp));
                }
            }

            HideMidRowALLPlates();

            yield return new WaitForSeconds(2.0f);

            for (int line_index = 0; line_index < _slots_result_data.win_line_number; line_index++)
            {
                SlotsWinLineData win_line_data = _slots_result_data.win_line_datas[line_index];
                for (int icon_index = 0; icon_index < win_line_data.win_symbol_number; icon_index++)
                {
                    cs_classic_main.getInstance.destroyEffect(seatID, win_line_data.win_locIDs[icon_index], bindEffectType(EffectType.Jp));
                }
            }

            ShowMidRowALLPlates();

            cs_classic_main.getInstance.ShowSpineJP();
            yield return new WaitForSeconds(3.5f);


            changeState(3);

            yield return new WaitForSeconds(0.5f);

            cs_classic_main.getInstance.HideSpineJP();
        }
        else
        {
            changeState(3);
        }
    }

    //parent to run
    public void showClassicPlateTweenScale(int index)
    {
        if (_classic_plate.Length < index)
            return;

        // Restarts the first TweenScale found on the plate or its children from its start, so
        // repeated wins replay the whole scale.
        TweenScale cs_scale = _classic_plate[index].GetComponentInChildren<TweenScale>();
        cs_scale.ResetToBeginning();
        cs_scale.PlayForward();
    }

    /// <summary>
    /// Reactivates plates 1, 4 and 7, which with a _height of 3 is row 1 of each column. The center
    /// plate hidden by the respin and jackpot effects is among them.
    /// </summary>
    public void ShowMidRowALLPlates()
    {
        for (int i = 0; i < 3; i++)
        {
            if (_classic_plate[_plate_mid_row[i]].activeSelf == false)
                _classic_plate[_plate_mid_row[i]].SetActive(true);
        }
    }

    /// <summary>
    /// Deactivates the same three plates without checking their current state.
    /// </summary>
    public void HideMidRowALLPlates()
    {
        for (int i = 0; i < 3; i++)
        {
            _classic_plate[_plate_mid_row[i]].SetActive(false);
        }
    }
}
