/*
 * Runs one seat's 3x3 slot board in super-eight mode. runSlot turns a server result into prize
 * line ids and a symbol array and starts the base spin. stop counts reel stops and, on the ninth,
 * reports the result and picks a prize path: overall effect, jackpot, mega win, big win, auto-spin
 * line flashing, or a plain win. Update starts the coroutine named in _animation_name whenever
 * _run_prize_animation is set, and it times the coin effects through _state. Several paths finish
 * by sending action 9 for the player's own seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_superEight_manager : cs_nineSquare_manager
{
    /// <summary>
    /// Chosen in stop and played only when this board is the player's own.
    /// </summary>
    private string _effectsound;

    protected override void Awake()
    {
        base.Awake();
    }

    //位置初始化設置
    protected override Vector3[] setLocalPlsition()
    {
        return LocalPlsition();
    }
    //靜態
    private static Vector3[] LocalPlsition()
    {
        Vector3[] result = new Vector3[] 
        {
                //第一排
                new Vector3(-289,   199.4f, 0),
                new Vector3(-64.5f, 199.4f, 0),
                new Vector3(161,    199.4f, 0),
                //第二排
                new Vector3(-289,   50, 0),
                new Vector3(-64.5f, 50, 0),
                new Vector3(161,    50, 0),
                //第三排
                new Vector3(-289,   -99.5f, 0),
                new Vector3(-64.5f, -99.5f, 0),
                new Vector3(161,    -99.5f, 0)
        };
        return result;
    }

    /// <summary>
    /// The flag is cleared before the coroutine starts, so each setting starts the coroutine once.
    /// Because StartCoroutine with a string looks the method up by name on this behaviour,
    /// _animation_name must match a coroutine method name exactly.
    /// </summary>
    protected override void Update()
    {
        if (_run_prize_animation)
        {
            _run_prize_animation = false;
            StartCoroutine(_animation_name);
        }

        switch (_state)
        {
            case _State.WIN:
                // For a free-spin overall type, _state_frame counts up to 75 and the coin effect
                // starts on the frame it reaches 75; after that the counter stays at 75 and the
                // effect is not restarted. For any other type, the effect starts on the first
                // frame with _state_frame 0, and setting it to 1 blocks a repeat.
                if (_slots_result_data.overallType == (int)PrizeLine.LineID_OV_FREE_SPIN)
                {
                    if (_state_frame < 75)
                    {
                        _state_frame++;
                        if (_state_frame >= 75)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("顯示 big win");
                            }
                            StartCoroutine(playBigWinCoin(isPlayer()));
                        }
                    }
                }
                else if (_state_frame == 0)
                {
                    _state_frame = 1;
                    StartCoroutine(playBigWinCoin(isPlayer()));
                }
                break;
            case _State.MEGA_WIN:
                if (_slots_result_data.overallType == (int)PrizeLine.LineID_OV_FREE_SPIN)
                {
                    if (_state_frame < 75)
                    {
                        _state_frame++;
                        if (_state_frame >= 75)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("顯示 mega win");
                            }
                            StartCoroutine(playMegaWinCoin(isPlayer()));
                        }
                    }
                }
                else if (_state_frame == 0)
                {
                    _state_frame = 1;
                    StartCoroutine(playMegaWinCoin(isPlayer()));
                }
                break;
            // The jackpot effect always waits 15 frames, whatever the overall type.
            case _State.JACKPOT:
                if (_state_frame < 15)
                {
                    _state_frame++;
                    if (_state_frame >= 15)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 Jackpot");
                        }
                        StartCoroutine(playJackpotCoin(isPlayer()));  
                    }
                }
                break;
        }
    }

    protected override void setPlateBgByIndex(int i) { }

    protected override cs_nineSquare_plate getPlateScript(int index)
    {
        // Each plate must carry a cs_superEight_plate component for this cast and SetRange call to
        // work.
        cs_nineSquare_plate plate = _slot_plate[index].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
        (plate as cs_superEight_plate).SetRange(0, 12);
        return plate;
    }

    /// <summary>
    /// Win line ids are taken from the first win_line_number entries of win_line_datas. The symbol
    /// types are copied into a new array before being handed to the base overload together with the
    /// line ids.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        _curState = "runSlot_設置盤面";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        _slots_result_data = null;
        _slots_result_data = slots_result_data;

        List<int> lineIDList = new List<int>();
        for (int i = 0; i < slots_result_data.win_line_number; i++)
        {
            SlotsWinLineData lineData = slots_result_data.win_line_datas[i];
            int lineId = lineData.win_line_id;
            lineIDList.Add(lineId);
        }
        _prize_line = lineIDList.ToArray();

        initSlotState();

        _spinEndCallback = onSpinComplete;

        // A jackpot result replaces the normal completion callback.
        if (slots_result_data.special_event == (int)DefGame.SLOT_TYPE_JACKPOT)
        {
            _spinEndCallback = onJackpotSpinComplete;
        }

        int[] map_result = new int[slots_result_data.source_symbol_types.Length];
        for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
        {
            int result_index = slots_result_data.source_symbol_types[i];
            map_result[i] = result_index;
        }
        runSlot(map_result, _prize_line, null);
    }

    //轉停
    public override void stop()
    {
        _stopCount++;

        playSound_reelStop();

        if (_stopCount >= 9)
        {
            _isSpin = false;
            _curState = "stop_spin";
            _stopCount = 0;

            // The callback runs and is cleared before the seat check, so it runs even for a board
            // with seat −1.
            if (_spinEndCallback != null)
            {
                _spinEndCallback(_slots_result_data);
                _spinEndCallback = null;
            }

            if (_seat_id == -1)
            {
                return;
            }

            if (_slots_result_data == null)
            {
                Debug.Log("_slots_result_data = null");
                return;
            }

            // The list holds, in order, seat id, win value, bell count and star count.
            ArrayList sendData = new ArrayList();
            sendData.Add(_seat_id);
            sendData.Add(_slots_result_data.win_line_value);
            sendData.Add(_slots_result_data.bellCount); //遊戲統計
            sendData.Add(_slots_result_data.starCount); //遊戲統計
            //line data
            GameStateSubject.Instance.SubjectNotify((int)DefSubject.NINESQUARE_FINISH_SPIN, sendData);
            if (GameConfig.DEBUG)
            {
                Debug.Log("finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount + ",  bell : " + _slots_result_data.bellCount);
            }

            changeState(_State.FINISH_SPIN);

            // Branches are checked in this order: an overall type strictly between NONE and
            // FREE_SPIN, jackpot, mega win, big win, auto spin on the player's own seat, then
            // plain. The jackpot, mega and big-win branches only change state, so Update starts
            // their coin effects; they do not set _run_prize_animation.
            if (_slots_result_data.win_line_value > 0)
            {
                computePlate();

                if (_slots_result_data.overallType > (int)PrizeLine.LineID_OV_NONE && _slots_result_data.overallType < (int)PrizeLine.LineID_OV_FREE_SPIN)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);
                    }

                    _animation_name = "playOverallAnimationThenSend";
                    _effectsound = "effect_slot_super_eight_big_win";
                    _run_prize_animation = true;
                }
                else if (_slots_result_data.special_event == (int)DefGame.SLOT_TYPE_JACKPOT)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________JP");
                    }
                    _animation_name = "playFullPrizeAnimation";
                    changeState(_State.JACKPOT);
                    _effectsound = "effect_slot_super_eight_big_win";
                }
                else if (_slots_result_data.special_event == (int)DefGame.SLOT_TYPE_MEGA_WIN)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________Mega Win");
                    }
                    _animation_name = "playFullPrizeAnimation";
                    changeState(_State.MEGA_WIN);
                    _effectsound = "effect_slot_super_eight_big_win";
                }
                else if (isBigWin())
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________Big Win");
                    }
                    _animation_name = "playFullPrizeAnimation";
                    changeState(_State.WIN);
                    _effectsound = "effect_slot_super_eight_big_win";
                }
                else if (isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________auto spin");
                    }
                    _animation_name = "playLinePrizeAnimationThenSend";
                    _effectsound = "effect_slot_super_eight_win";
                    _run_prize_animation = true;
                }
                else
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________normal spin(沒特殊事件)");
                    }
                    // On the plain path, the player's own seat sends action 9 at once, before the
                    // animation starts. Other seats keep whatever _effectsound was set earlier,
                    // but it is not played for them.
                    _animation_name = "playFullPrizeAnimation";
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(9);
                        _effectsound = "effect_slot_super_eight_win";
                    }
                    _run_prize_animation = true;
                }
                if (isPlayer())
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(_effectsound);
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
                }
                doPrizeAnimation();
            }
            else
            {
                // With no win, there is no animation, and only the player's own seat sends action
                // 9.
                if (isPlayer())
                {
                    cs_net_sender_slots.getInstance.sendAction(9);
                }
            }
        }
    }

    /// <summary>
    /// After a single flash it sets the flag again, so Update starts _animation_name on a later
    /// frame. While that name is unchanged, the one-flash cycle repeats.
    /// </summary>
    protected override IEnumerator playFullPrizeAnimation()
    {
        _curState = "playFullPrizeAnimation";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return showLineFrequency(1);

        _run_prize_animation = true;

    }

    /// <summary>
    /// Three flashes take about 1.2 s after the 0.1 s delay. Only then does the player's own seat
    /// send action 9.
    /// </summary>
    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        _curState = "playLinePrizeAnimationThenSend";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
        yield return new WaitForSeconds(0.1f); // delay for bonus number
        yield return showLineFrequency(3);

        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9);
        }
    }

    //7個symbol全中的效果
    IEnumerator playOverallAnimationThenSend()
    {
        _curState = "playOverallAnimationThenSend";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        getCsSuperEightPrizeManager().overallSet();

        yield return showLineFrequency(3);

        int type = _slots_result_data.overallType;
        if (type >= (int)PrizeLine.LineID_OV_JACKPOT && type < (int)PrizeLine.LineID_OV_FREE_SPIN)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("_______________中獎_seatID = " + this._seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
            // The player's own seat routes the effect through a notification carrying seat, type
            // and _overallPlate; other seats call the prize manager directly.
            if (isPlayer())
            {
                ArrayList sendData = new ArrayList();
                sendData.Add(_seat_id);
                sendData.Add(type);
                sendData.Add(_overallPlate);
                GameStateSubject.Instance.SubjectNotify((int)DefSubject.SLOT_NINESQUARE_PLAY_OVERALL_EFFECT, sendData);
            }
            else
            {
                getCsNineSquarePrizeManager().showOverall(type, _overallPlate);
            }
        }

        //wait overall effect finish
        yield return new WaitForSeconds(2.5f);

        if (isPlayer())
        {
            GameStateSubject.Instance.SubjectNotify((int)DefSubject.SLOT_NINESQUARE_HIDE_OVERALL_EFFECT, null);
        }
        else
        {
            getCsNineSquarePrizeManager().hideOverall();
        }

        if (_slots_result_data.special_event == (int)DefGame.SLOT_TYPE_JACKPOT)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________JP");
            }
            changeState(_State.JACKPOT);
        }
        else if (_slots_result_data.special_event == (int)DefGame.SLOT_TYPE_MEGA_WIN)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________Mega Win");
            }
            changeState(_State.MEGA_WIN);
        }
        else if (isBigWin())
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________Big Win");
            }
            changeState(_State.WIN);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
            }
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9);
                Debug.Log("!!!!!!!!!!!!!!!中獎_seatID = " + this._seat_id + "!!!!!!!!!!!!!!!自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
        }
    }

    //線跑特效 frequency:閃爍次數
    IEnumerator showLineFrequency(int frequency)
    {
        if (isPlayer())
        {
            int count = 0;
            while (count < frequency)
            {
                getCsNineSquareLineLayer().showLineEffect(_prize_line);
                yield return new WaitForSeconds(0.3f);
                getCsNineSquareLineLayer().hiddenLine();
                yield return new WaitForSeconds(0.1f);
                count++;
            }
        }
    }

    //指出是哪個盤面中線 中overall
    private void computePlate()
    {
        getCsSuperEightPrizeManager().computePlate(_slots_result_data);
    }

    //播放五星效果
    void doPrizeAnimation()
    {
        cs_superEight_prize_manager prizeManager = getCsSuperEightPrizeManager();
        int prizeGroupCount = prizeManager.prizeGroup.Length;
        int starNo = 1; //該效果的星星個數

        //播放當前指定的星星數效果
        for (int i = 0; i < prizeGroupCount; i++)
        {
            if (prizeManager.prizeGroup[i].transform.childCount > 0)
            {
                showIconEffect(prizeManager.prizeGroup[i], starNo);
                starNo++;
            }
        }
    }

    void showIconEffect(GameObject prizeGroup, int starNo)
    {
        int count = prizeGroup.transform.childCount;

        for (int i = 0; i < count; i++)
        {
            Transform child = prizeGroup.transform.GetChild(i);
            // The plate index is the single character at position 5 of the child's name. It must
            // be one digit, or int.Parse throws.
            int plate = int.Parse(child.name.Substring(5, 1));
            getCsSuperEightPrizeManager().showIconEffect(plate, _slot_plate[plate], starNo);
        }
    }

    private cs_superEight_prize_manager getCsSuperEightPrizeManager()
    {
        return (getCsNineSquarePrizeManager() as cs_superEight_prize_manager);
    }

    /// <summary>
    /// Moves the slot board far above the view while the wager board is shown; endWanger puts it
    /// back at (−124, 0, 0).
    /// </summary>
    public void initWager()
    {
        gameObject.transform.localPosition = new Vector3(0f, 10000f, 0f);
    }

    public void endWanger()
    {
        gameObject.transform.localPosition = new Vector3(-124f, 0f, 0f);
    }
}
