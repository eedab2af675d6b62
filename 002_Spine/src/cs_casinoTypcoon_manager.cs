/*
 * Runs one seat's twelve-plate slot board: nine plates in a 3x3 grid and three side plates, each
 * side plate with a curtain. initPlate builds the plates and curtains.
 * runSlot(cs_slots_result_data, ...) takes a result, picks a spin-end callback, and then spins,
 * special-spins or stops each plate. stop() counts plate stops until all twelve are in, then runs
 * the callback, notifies listeners, opens the curtains and stores the name of a prize coroutine in
 * _animation_name with _run_prize_animation set. The prize coroutines hide the winning plates
 * while prize animations play, and several of them end by sending action 9 for the local player
 * only. initSlotState resets the board before every spin, while _is_free_spin_special carries
 * lock-spin state from one spin to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_casinoTypcoon_manager : cs_nineSquare_manager
{
    /// <summary>
    /// Set after a spin whose result locked any plates, and cleared only when
    /// playGetFeverAnimationThenSend finishes. While it is set, locked plates stop at once in the
    /// next runSlot instead of running specialspin, and initSlotState does not reset it.
    /// </summary>
    private bool _is_free_spin_special;

    /// <summary>
    /// Nine grid plates (instances 0 to 8) plus three side plates (instances 9 to 11); stop() also
    /// waits for this many calls.
    /// </summary>
    private const int MAX_PLATE = 12;// 盤面個數


    /// <summary>
    /// runSlot sets frame 0 on this sprite for normal spins and frame 1 for free spins.
    /// </summary>
    private IconSprite _bg_sprite;
    private Animator _free_spin_ani;
    private const int MAX_WIN_LINE = 15;// 最大遊戲線個數
    /// <summary>
    /// Indexed by instance order, not by board position, so index 1 holds the plate at grid
    /// position 3; win_locIDs, scatter locations and symbol-type indices all index this array
    /// directly.
    /// </summary>
    private GameObject[] _plate_objs = new GameObject[MAX_PLATE];// 轉盤
    /// <summary>
    /// Built in initPlate in the same order as instances 9 to 11, so curtain c belongs to location
    /// c + 9.
    /// </summary>
    private _curtain_info[] _bet_curtain = new _curtain_info[3];

    /// <summary>
    /// Returns the field itself, not a copy, so callers can replace the stored plate references;
    /// entries stay null until initPlate fills them.
    /// </summary>
    public cs_casinoTycoon_plate[] getCsCasinoTycoonPlate
    {
        get
        {
            return _cs_casino_tycoon_plate;
        }
    }

    /// <summary>
    /// Builds the board once: it clones the plate prefab twelve times, places each clone by
    /// _plate_id, starts it on its start frame and records its prize position. It then places the
    /// three curtains over the side plates and caches the background sprite and the free-spin
    /// animator.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {

        _curState = "initPlate";

        getCsNineSquarePrizeManager().seatID = _seat_id;

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        // The slot ID is refreshed only when the main instance exists; otherwise the previous
        // _slot_id stays, and playBigWinCoin later reads the big-win multipliers with it.
        if (cs_main.getInstance != null)
        {
            int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        }

        // GameObject.Find searches the whole scene by name and returns an active object or null;
        // the result is passed along with the overall-prize notifications and to showOverall.
        _overallPlate = GameObject.Find("prize_object");

        // Maps instance index to board position and walks the grid column by column: instances 0,
        // 1 and 2 land on positions 0, 3 and 6, the left column from top to bottom. The side
        // plates keep positions 9 to 11.
        _plate_id = new int[] {
            0, 3, 6, 1, 4, 7, 2, 5, 8,
            9,10,11
        };

        // Positions 0 to 8 form a 3x3 grid in row order, 232 units between columns and 146 between
        // rows; positions 9 to 11 form a fourth column at x 310 with the deeper z of -120.
        Vector3[] orin_pos = new Vector3[]{ new Vector3(-386.0f, 158.0f, -30.0f) , new Vector3(-154.0f, 158.0f,-30.0f) , new Vector3(78.0f, 158.0f, -30.0f),
                                            new Vector3(-386.0f, 12.0f, -30.0f)  , new Vector3(-154.0f, 12.0f,-30.0f)  , new Vector3(78.0f, 12.0f, -30.0f),
                                            new Vector3(-386.0f, -134.0f, -30.0f), new Vector3(-154.0f,-134.0f,-30.0f) , new Vector3(78.0f,-134.0f, -30.0f) ,
                                            new Vector3(310.0f, 158.0f, -120.0f)  , new Vector3(310.0f, 12.0f, -120.0f), new Vector3(310.0f, -134.0f, -120.0f)
                                        };

        cs_nineSquare_prize_manager manager = (cs_nineSquare_prize_manager)getCsNineSquarePrizeManager();

        for (int i = 0; i < MAX_PLATE; i++)
        {
            // Each plate is a fresh copy of the prefab, parented under this board at unit scale;
            // for i = 1 the copy goes to orin_pos[3] = (-386, 12) and is named plate_4.
            GameObject plate_obj = UnityEngine.GameObject.Instantiate(obj) as GameObject;

            plate_obj.transform.parent = gameObject.transform;
            plate_obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            plate_obj.transform.localPosition = orin_pos[_plate_id[i]];
            plate_obj.transform.name = "plate_" + (_plate_id[i] + 1);
            _plate_objs[i] = plate_obj;

            // The plate component may sit on the clone or on any of its children; if none is
            // found, the calls below throw.
            cs_casinoTycoon_plate plate = _plate_objs[i].gameObject.GetComponentInChildren<cs_casinoTycoon_plate>();
            // Only the grid plates get SetRange(1, 14); the three side plates skip it.
            if (i < 9)
            {
                plate.SetRange(1, 14);
            }
            // start_frame is read by instance index and must hold at least twelve entries; the
            // second argument is the 1-based board position, the same number used in the object
            // name.
            plate.initSlot(start_frame[i], _plate_id[i] + 1, false);
            _cs_casino_tycoon_plate[i] = plate;

            // Prize positions are appended in instance order, and each entry carries that plate's
            // board position.
            manager._prize_position.Add(orin_pos[_plate_id[i]]);
        }

        _bg_sprite = transform.Find("PlateBg/UnitPlateBg").GetComponent<IconSprite>();

        Transform curtain = transform.Find("bet_root/curtain");

        // The first curtain reuses the existing bet_root/curtain transform, and the other two are
        // cloned under the same parent. Each curtain is moved onto its side plate's position,
        // orin_pos[c + 9].
        for (int c = 0; c < _bet_curtain.Length; c++)
        {
            Transform currentCurtain;
            Vector3 pos = Vector3.zero;
            if (c + 9 < orin_pos.Length)
                pos = orin_pos[c + 9];
            if (c == 0)
            {
                curtain.localPosition = pos;
                currentCurtain = curtain;
            }
            else
            {
                Transform tr = (Transform)GameObject.Instantiate(curtain, curtain.parent);
                tr.localPosition = pos;
                currentCurtain = tr;
            }
            _curtain_info ci = new _curtain_info(currentCurtain);
            _bet_curtain[c] = ci;
        }

        // initSlotState hides this free-spin door animator, and playGetFeverAnimationThenSend
        // shows it and plays it.
        _free_spin_ani = transform.Find("PlateBg/free_spin_anima").GetComponent<Animator>();
    }

    /// <summary>
    /// Shows either the single prize 0, when the result flags it, or each win line in turn, and
    /// ends with a one-second pause before setting _run_prize_animation.
    /// </summary>
    protected override IEnumerator playFullPrizeAnimation()
    {
        _curState = "playFullPrizeAnimation";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        // ShowType[0] equal to 1 together with ShowDataA[0] equal to 1 takes the single prize-0
        // path; a non-null ShowType must have at least one element here, and so must ShowDataA.
        if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == 1)
        {
            if (isPlayer())
            {
                getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
            }
            else
            {
                getCsNineSquarePrizeManager().showPrize(0, 0);
            }

            // The corner and centre plates stay hidden for the second that prize 0 is shown, then
            // come back.
            setJpFrameShow(false);

            yield return new WaitForSeconds(1.0f);

            getCsNineSquarePrizeManager().hidePrize(0);
            setJpFrameShow(true);
        }
        else
        {
            getCsNineSquareLineLayer().showLineEffect(_prize_line);

            // Only the length of this array is used. The loop runs once per win line, hiding that
            // line's win_locIDs plates while prize i shows for 0.5 s and then restoring them for
            // another 0.5 s, so two lines take 2 s before the 0.3 s pause.
            int[] win_line = new int[_slots_result_data.win_line_number];
            for (int i = 0; i < win_line.Length; i++)
            {
                SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

                for (int j = 0; j < line_data.win_symbol_number; j++)
                {
                    _plate_objs[line_data.win_locIDs[j]].SetActive(false);
                }

                if (isPlayer())
                {
                    getCsNineSquarePrizeManager().showPrize(i, _slots_result_data.vipAnim);
                }
                else
                {
                    getCsNineSquarePrizeManager().showPrize(i, 0);
                }

                yield return new WaitForSeconds(0.5f);

                getCsNineSquarePrizeManager().hidePrize(i);

                for (int j = 0; j < line_data.win_symbol_number; j++)
                {
                    _plate_objs[line_data.win_locIDs[j]].SetActive(true);
                }

                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(0.3f);

            getCsNineSquareLineLayer().hiddenLine();
        }

        yield return new WaitForSeconds(1.0f);

        _run_prize_animation = true;

        yield break;
    }

    /// <summary>
    /// Instances 0, 2, 4, 6 and 8 sit at board positions 0, 6, 4, 2 and 8, which are the four grid
    /// corners and the centre; the edge-middle plates and side plates are not touched.
    /// </summary>
    protected override void setJpFrameShow(bool show)
    {
        _plate_objs[0].gameObject.SetActive(show);
        _plate_objs[2].gameObject.SetActive(show);
        _plate_objs[4].gameObject.SetActive(show);
        _plate_objs[6].gameObject.SetActive(show);
        _plate_objs[8].gameObject.SetActive(show);
    }

    /// <summary>
    /// Plays an overall win: a short line flash, the all-reel prize if there is one, prize 0 over
    /// every symbol-type-3 cell, and then the overall display. It routes to mega win (state 5), big
    /// win (state 2) or, for the local player, action 9, and finally stores playOverallAnimation as
    /// the animation name.
    /// </summary>
    private IEnumerator playOverallAnimationThenSend()
    {
        _curState = "playOverallAnimationThenSend";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);

        getCsNineSquareLineLayer().showLineEffect(_prize_line);

        yield return new WaitForSeconds(0.3f);

        getCsNineSquareLineLayer().hiddenLine();

        yield return new WaitForSeconds(0.1f);

        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();

            yield return new WaitForSeconds(1.0f);

            getCsNineSquarePrizeManager().hideAllReelPrize();
        }

        // Collects the cells whose source symbol type is 3; these indices address _plate_objs, so
        // they cannot go past eleven.
        List<int> pos = new List<int>();
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_slots_result_data.source_symbol_types[i] == 3)
            {
                pos.Add(i);
            }
        }
        int[] posArray = pos.ToArray();

        for (int j = 0; j < posArray.Length; j++)
        {
            _plate_objs[posArray[j]].SetActive(false);
        }

        if (isPlayer())
        {
            getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
        }
        else
        {
            getCsNineSquarePrizeManager().showPrize(0, 0);
        }

        yield return new WaitForSeconds(1.0f);

        getCsNineSquarePrizeManager().hidePrize(0);
        for (int j = 0; j < posArray.Length; j++)
        {
            _plate_objs[posArray[j]].SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);

        // Types 1 to 13 count as overall wins, the same range stop() uses to choose this
        // coroutine.
        int type = _slots_result_data.overallType;

        if (type >= 1 && type < 14)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("_______________中獎_seatID = " + _seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
            // The local player raises notification 1033 with seat, type and prize_object, and
            // types 12 and 13 also raise 1036 with the same arguments; other seats draw the
            // overall display through the prize manager instead.
            if (isPlayer())
            {
                playSound_winOverall();
                ArrayList tempArgs = new ArrayList();
                tempArgs.Add(_seat_id);
                tempArgs.Add(type);
                tempArgs.Add(_overallPlate);
                GameStateSubject.Instance.SubjectNotify(1033, tempArgs);
                if (type == MAX_PLATE || type == 13)
                {
                    GameStateSubject.Instance.SubjectNotify(1036, tempArgs);
                }
            }
            else
            {
                getCsNineSquarePrizeManager().showOverall(type, _overallPlate);
            }
        }

        yield return new WaitForSeconds(2.5f);

        // After 2.5 s the overall display is removed the same way it was shown: notification 1039
        // for the player, hideOverall for everyone else.
        if (isPlayer())
        {
            GameStateSubject.Instance.SubjectNotify(1039);
        }
        else
        {
            getCsNineSquarePrizeManager().hideOverall();
        }

        // special_event 2 is checked before isBigWin; action 9 is sent here only when neither
        // applies and the seat is the local player.
        if (_slots_result_data.special_event == 2)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________Mega Win");
            }
            changeState(5);
        }
        else if (isBigWin())
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________Big Win");
            }
            changeState(2);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
            }

            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                if (GameConfig.DEBUG)
                {
                    Debug.Log("!!!!!!!!!!!!!!!中獎_seatID = " + _seat_id + "!!!!!!!!!!!!!!!自己 seatID = " + cs_player_self_data.getInstance.SeatID);
                }
            }
        }

        // Switches the stored name to the replay coroutine, which repeats the line and symbol-3
        // sequence without the overall display and without any send.
        _animation_name = "playOverallAnimation";

        _run_prize_animation = true;

        yield break;
    }

    /// <summary>
    /// Replays an overall win without network sends. It clears special frames, shows the win lines
    /// and steps through each line as prize i + 1, while prize 0 is used for the symbol-type-3
    /// cells afterwards.
    /// </summary>
    private IEnumerator playOverallAnimation()
    {
        _curState = "playOverallAnimationThenSend";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();

        getCsNineSquareLineLayer().showLineEffect(_prize_line);

        yield return new WaitForSeconds(0.3f);

        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _plate_objs[line_data.win_locIDs[j]].SetActive(false);
            }

            if (isPlayer())
            {
                getCsNineSquarePrizeManager().showPrize(i + 1, _slots_result_data.vipAnim);
            }
            else
            {
                getCsNineSquarePrizeManager().showPrize(i + 1, 0);
            }

            yield return new WaitForSeconds(0.5f);

            getCsNineSquarePrizeManager().hidePrize(i + 1);

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _plate_objs[line_data.win_locIDs[j]].SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);
        }

        getCsNineSquareLineLayer().hiddenLine();

        yield return new WaitForSeconds(0.3f);

        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();

            yield return new WaitForSeconds(1.0f);

            getCsNineSquarePrizeManager().hideAllReelPrize();
        }

        List<int> pos = new List<int>();
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_slots_result_data.source_symbol_types[i] == 3)
            {
                pos.Add(i);
            }
        }
        int[] posArray = pos.ToArray();

        for (int j = 0; j < posArray.Length; j++)
        {
            _plate_objs[posArray[j]].SetActive(false);
        }


        if (isPlayer())
        {
            getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
        }
        else
        {
            getCsNineSquarePrizeManager().showPrize(0, 0);
        }   
        
        yield return new WaitForSeconds(1.0f);


        getCsNineSquarePrizeManager().hidePrize(0);
        for (int j = 0; j < posArray.Length; j++)
        {
            _plate_objs[posArray[j]].SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);

        _run_prize_animation = true;

        yield break;
    }

    /// <summary>
    /// Used both for a bonus with five bells and for scatter results. It hides the scatter plates
    /// while prize 0 shows, then opens the free-spin door, clears _is_free_spin_special and, for
    /// the local player, sends action 9; it never sets _run_prize_animation.
    /// </summary>
    private IEnumerator playGetFeverAnimationThenSend()
    {
        _curState = "playGetFeverAnimationThenSend";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);

        getCsNineSquareLineLayer().showLineEffect(_prize_line);

        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();

            yield return new WaitForSeconds(1.0f);

            getCsNineSquarePrizeManager().hideAllReelPrize();
        }

        yield return new WaitForSeconds(0.5f);

        // scatter_data.loc holds instance indices, and win_scatter_data has to be set whenever
        // this coroutine runs, or the loop throws.
        SlotsWinScatterData scatter_data = _slots_result_data.win_scatter_data;

        for (int i = 0; i < scatter_data.loc.Length; i++)
        {
            _plate_objs[scatter_data.loc[i]].SetActive(false);
        }

        if (isPlayer())
        {
            getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
        }
        else
        {
            getCsNineSquarePrizeManager().showPrize(0, 0);
        }

        yield return new WaitForSeconds(1.0f);

        getCsNineSquarePrizeManager().hidePrize(0);
        for (int i = 0; i < scatter_data.loc.Length; i++)
        {
            _plate_objs[scatter_data.loc[i]].SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);

        _free_spin_ani.gameObject.SetActive(true);

        // The local player gets the zoomed door clip and the bonus_1 effect, while other seats get
        // the plain door clip with no sound.
        if (isPlayer())
        {
            _free_spin_ani.Play("open door & zoom in");
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
        }
        else
        {
            _free_spin_ani.Play("open door");
        }

        yield return new WaitForSeconds(2.0f);

        _is_free_spin_special = false;
        if (GameConfig.DEBUG)
        {
            Debug.Log("playBonusAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        yield break;
    }

    /// <summary>
    /// Blinks the win lines twice, 0.25 s on and 0.25 s off, clears prize frames and sends action 9
    /// for the local player; with the two 0.1 s waits the whole run takes 1.2 s. stop() chooses it
    /// for free, bonus and auto spins.
    /// </summary>
    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        _curState = "playLinePrizeAnimationThenSend";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < 2; i++)
        {
            getCsNineSquareLineLayer().showLineEffect(_prize_line);

            yield return new WaitForSeconds(0.25f);

            getCsNineSquareLineLayer().hiddenLine();

            yield return new WaitForSeconds(0.25f);
        }

        getCsNineSquarePrizeManager().hiddenAllPrize_frame();

        yield return new WaitForSeconds(0.1f);


        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        yield break;
    }

    /// <summary>
    /// Picks a coin tier from the ratio of win to bet and shows big-win coins for wait_time * 1.1 =
    /// 5.5 s. The local player sees them through a message window and other seats through the prize
    /// manager; the coroutine then resets _state and _state_frame and waits 3 s more.
    /// </summary>
    protected override IEnumerator playBigWinCoin(bool isPlayer)
    {
        _curState = "playBigWinCoin";

        if (GameConfig.DEBUG)
            Debug.Log("_curState = " + _curState);

        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();

        // Casting play_bet to long first makes the product integer-wide before it becomes a
        // double; a bet of 100 on 15 lines at multiplier 2 gives 3000.
        double total_bet = (long)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;

        cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);

        int coin_type = 0;
        float wait_time = 5.0f;

        // The division is in doubles, so a win of 30000 on that bet gives ratio 10 and the silver
        // tier when getSilverBigWinMul is at most 10. A zero total bet gives infinity or NaN, and
        // NaN fails both tests, which leaves coin_type at 0.
        if ((_slots_result_data.win_line_value / total_bet) >= _data.getSilverBigWinMul)
        {
            coin_type = 1;
            wait_time = 5.0f;
        }
        else if ((_slots_result_data.win_line_value / total_bet) >= _data.getCopperBigWinMul)
        {
            coin_type = 0;
        }

        ArrayList args = new ArrayList();
        cs_ngui_message_big_win _cs_ngui_message_big_win = null;

        if (isPlayer)
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning(_slots_result_data.win_line_value);
            args.Add(_slots_result_data.win_line_value);
            if (GameConfig.DEBUG)
                Debug.LogWarning(total_bet);
            args.Add(total_bet);
            if (GameConfig.DEBUG)
                Debug.LogWarning(_slot_id);
            args.Add(_slot_id);
            // Message 61 is queued, and the loop then polls every 0.3 s until it becomes the
            // current message type, so this coroutine waits for as long as earlier messages hold
            // the screen.
            cs_main.getInstance.getCsMM.addMessage(61, args, MsgUniqueType.NORMAL, null);

            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 61)
            {
                yield return new WaitForSeconds(0.3f);
            }

            // The as cast yields null when the current message object is some other type; in that
            // case the later hideCoin step only logs an error.
            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;

            playSound_winBigWin(coin_type);
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        // Notification 1007 with the seat is raised for every seat, player or not.
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add((int)_seat_id);
        GameStateSubject.Instance.SubjectNotify(1007, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (GameConfig.DEBUG)
                Debug.Log("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType().ToString() + " <------------------------");

            if (GameConfig.DEBUG)
                Debug.Log("_cs_ngui_message_big_win (2) : " + _cs_ngui_message_big_win + " <------------------------");

            // 如果是大獎 isPlayer = true Type 會是 61

            if (_cs_ngui_message_big_win != null)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("停止 big win : (hideCoin now !!)");
                _cs_ngui_message_big_win.hideCoin();
            }
            else
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());

            }

            stopSound_winBigWin(coin_type);
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3.0f);

        yield break;
    }

    /// <summary>
    /// Returns the board to its idle look before each spin: curtains show their icons, the door is
    /// hidden, lines, frames and effects are cleared, and corner and centre plates are shown. It
    /// also stops every coroutine on this component, which cancels any running prize animation or
    /// fastSpinStop, and resets all twelve plates.
    /// </summary>
    public override void initSlotState()
    {
        _curState = "initSlotState 初始遊戲狀態";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        SetBetCurtainAni(false);

        _free_spin_ani.gameObject.SetActive(false);

        getCsNineSquareLineLayer().hiddenLine();
        getCsNineSquarePrizeManager().hideJpIconAnim(null);
        setJpFrameShow(true);

        getCsNineSquarePrizeManager().hiddenAllPrize_frame();
        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        getCsNineSquarePrizeManager().hiddenAllExtraFrame();
        getCsNineSquarePrizeManager().hideEffect();

        if (isPlayer())
        {
            GameStateSubject.Instance.SubjectNotify(1039);
        }

        // All plates are reactivated only when a prize layer exists; a prize coroutine stopped
        // partway can leave some of them hidden.
        if (getCsNineSquarePrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;
            for (int i = 0; i < MAX_PLATE; i++)
            {
                _plate_objs[i].SetActive(true);
            }
            getCsNineSquarePrizeManager().clearPrizeLayer();

            getCsNineSquarePrizeManager().clearReelPrizeLayer();
        }

        // StopAllCoroutines affects only coroutines started on this MonoBehaviour; it runs after
        // the layers are cleared and before the plates are reset.
        StopAllCoroutines();

        _run_prize_animation = false;


        for (int i = 0; i < MAX_PLATE; i++)
        {
            getCsCasinoTycoonPlate[i].resetSpin();
        }

        _is_rabbit_spin = false;

        _animation_name = string.Empty;

        _prize_frame = null;
    }

    /// <summary>
    /// Entry point for a new result. It stores the result and spin flags, resets the board, chooses
    /// the spin-end callback, shows locked frames, registers the prize layer and collects winning
    /// line IDs, then hands the symbol types to the plate-level runSlot.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        _curState = "runSlot_設置盤面";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        _slots_result_data = slots_result_data;

        _is_free_spin = free_spin;

        _is_bonus_spin = bonus_spin;

        initSlotState();

        // special_event 1 replaces the normal or free-spin callback with its jackpot form; the
        // background shows frame 0 for a normal spin and frame 1 for a free spin.
        if (!_is_free_spin)
        {
            _spinEndCallback = new nineSquarreSpinEndCallback(onSpinComplete);

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new nineSquarreSpinEndCallback(onJackpotSpinComplete);
            }

            _bg_sprite.SetFrame(0);
        }
        else
        {
            _spinEndCallback = new nineSquarreSpinEndCallback(onFreeSpinComplete);

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new nineSquarreSpinEndCallback(onJackpotFreeSpinComplete);
            }

            _bg_sprite.SetFrame(1);
        }

        // The copy is passed on as final_plate and read by instance index for all twelve plates,
        // so source_symbol_types needs at least twelve entries.
        int[] result_plate = new int[_slots_result_data.source_symbol_types.Length];
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            result_plate[i] = _slots_result_data.source_symbol_types[i];
        }

        List<int> frame_array = new List<int>();

        // ShowDataA[0] equal to 3 marks locked cells in the ShowDataB[0] mask. With value 2050,
        // bits 2048 and 2 give indices 0 and 10, and these become _prize_frame and special frames;
        // the plate-level runSlot decodes the same mask into _lock_pos.
        if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == 3)
        {
            int[] ShowData = new int[MAX_PLATE];

            for (int i = 0; i < _bits.Length; i++)
            {
                if ((_slots_result_data.ShowDataB[0] & _bits[i]) > 0)
                {
                    ShowData[i] = 1;
                }
            }

            for (int i = 0; i < ShowData.Length; i++)
            {
                if (ShowData[i] == 1)
                {
                    frame_array.Add(i);
                }
            }

            if (frame_array != null)
            {
                _prize_frame = frame_array.ToArray();
                getCsNineSquarePrizeManager().showSpecialFrame(_prize_frame);
            }
        }

        getCsNineSquarePrizeManager().registerPrizeLayer(slots_result_data, seatID);

        List<int> prize_array = new List<int>();

        // Scatter results and results without lines leave _prize_line empty, and the prize
        // coroutines pass that array to showLineEffect.
        if (!slots_result_data.scatter && slots_result_data.win_line_number > 0)
        {
            for (int i = 0; i < slots_result_data.win_line_number; i++)
            {
                SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
                prize_array.Add(line_data.win_line_id);
            }
        }

        _prize_line = prize_array.ToArray();

        // prize_line and prize_pos are passed as null; the overload below ignores them and reads
        // _prize_line and _slots_result_data instead.
        runSlot(result_plate, null, null);
    }

    /// <summary>
    /// Sets every plate's end frame and starts it; _slots_result_data must already be set by the
    /// other overload. Side plates 9 to 11 never spin: they take their end frame and call stop()
    /// directly, so three of the twelve stops are counted here.
    /// </summary>
    public override void runSlot(int[] final_plate, int[] prize_line, int[] prize_pos)
    {
        _curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
        }

        _lock_pos.Clear();

        if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == 3)
        {
            for (int i = 0; i < _bits.Length; i++)
            {
                if ((_slots_result_data.ShowDataB[0] & _bits[i]) > 0)
                {
                    _lock_pos.Add(i);
                }
            }
        }

        // Grid plates not in _lock_pos spin normally. Locked plates run specialspin on the first
        // spin that has locks, and on later spins, while _is_free_spin_special stays set, they
        // call stop() at once like the side plates.
        for (int i = 0; i < MAX_PLATE; i++)
        {
            getCsCasinoTycoonPlate[i]._endFrame = final_plate[i];

            if (i >= 9 && i < MAX_PLATE)
            {
                getCsCasinoTycoonPlate[i].SetPlateEndFrame();

                stop();
            }
            else if (!_lock_pos.Contains(i))
            {
                getCsCasinoTycoonPlate[i].spin();
            }
            else if (!_is_free_spin_special)
            {
                getCsCasinoTycoonPlate[i].specialspin();
            }
            else
            {
                stop();
            }
        }

        // The flag is set after the loop, so the spin that first reports locks still uses
        // specialspin.
        if (_lock_pos.Count > 0)
        {
            _is_free_spin_special = true;
        }

        _isSpin = true;

        // With fast spin already on, fastSpinStop is started by name, so setFastSpinState and
        // initSlotState can stop it.
        if (_isFastSpin)
        {
            StartCoroutine("fastSpinStop");
        }
    }

    /// <summary>
    /// Counts plate stops and does nothing more until the count reaches twelve. Then it resets the
    /// counter, runs the stored callback once and clears it, sends listeners notification 999 with
    /// seat, win value, bell count and star count, opens the curtains and picks a prize coroutine
    /// name.
    /// </summary>
    public override void stop()
    {
        _stopCount++;

        playSound_reelStop();

        if (_stopCount >= MAX_PLATE)
        {
            _isSpin = false;

            _curState = "stop__is_rabbit_spin";

            if (GameConfig.DEBUG)
            {
                Debug.Log("_curState = " + _curState);
            }

            _stopCount = 0;

            if (_spinEndCallback != null)
            {
                _spinEndCallback(_slots_result_data);
                _spinEndCallback = null;
            }
            // Seat -1 or an absent result ends this call after the callback, with no notification,
            // curtain or prize selection.
            if (_seat_id == -1)
            {
                return;
            }
            if (_slots_result_data == null)
            {
                Debug.Log("_slots_result_data = null");
                return;
            }

            ArrayList tempArgs = new ArrayList();
            tempArgs.Add((int)_seat_id);
            tempArgs.Add(_slots_result_data.win_line_value);
            tempArgs.Add(_slots_result_data.bellCount);
            tempArgs.Add(_slots_result_data.starCount);
            GameStateSubject.Instance.SubjectNotify(999, tempArgs);

            if (GameConfig.DEBUG)
            {
                Debug.Log("finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount
                               + ",  bell : " + _slots_result_data.bellCount);
            }

            //停轉同時 收蓆子

            SetBetCurtainAni(true, _slots_result_data);

            // Any line, positive win value, bonus flag or scatter flag counts as a win; otherwise
            // only the local player's action 9 is sent.
            if (_slots_result_data.win_line_number > 0 || _slots_result_data.win_line_value > 0 || _slots_result_data.bonus || _slots_result_data.scatter)
            {
                if (isPlayer())
                {
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                }

                // The branches are checked in order and the first match wins. A bonus needs
                // exactly five bells here, so a bonus with another bell count falls through to the
                // later checks; jackpot, mega win and big win also change state to 3, 5 and 2.
                if (_slots_result_data.bonus && _slots_result_data.bellCount == 5)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________bonus");
                    }

                    _animation_name = "playGetFeverAnimationThenSend";
                    playSound_getFever();

                }
                else if (_slots_result_data.scatter)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________free spin");
                    }

                    _animation_name = "playGetFeverAnimationThenSend";
                    playSound_getFever();
                }
                else if (_slots_result_data.overallType > 0 && _slots_result_data.overallType < 14)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);
                    }
                    _animation_name = "playOverallAnimationThenSend";
                    playSound_winLine();
                }
                else if (_slots_result_data.special_event == 1)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________JP");
                    }

                    _animation_name = "playFullPrizeAnimation";
                    changeState(3);
                    playSound_winJackpot();
                }
                else if (_slots_result_data.special_event == 2)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________Mega Win");
                    }

                    _animation_name = "playFullPrizeAnimation";
                    changeState(5);
                    playSound_winLine();
                }
                else if (isBigWin())
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________Big Win");
                    }

                    _animation_name = "playFullPrizeAnimation";
                    changeState(2);
                    playSound_winLine();
                }
                else if (_is_free_spin)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________free spining");
                    }
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else if (_is_bonus_spin)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________bonus_spin");
                    }
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else if (isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________auto spin");
                    }

                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("neneSquare________________normal spin(沒特殊事件)");
                    }

                    // The plain case sends action 9 at once for the local player; the free, bonus
                    // and auto spin branches leave that send to playLinePrizeAnimationThenSend.
                    _animation_name = "playFullPrizeAnimation";

                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                        playSound_winLine();
                    }
                }
                // CheckShowFrame runs for every win branch before _run_prize_animation is set.
                CheckShowFrame();

                _run_prize_animation = true;
            }
            else
            {
                if (isPlayer())
                {
                    cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when every plate has a _runState of at least 1; the first plate below 1
    /// ends the scan with false.
    /// </summary>
    public override bool checkCanStop()
    {
        bool canStop = true;

        for (int i = 0; i < MAX_PLATE; i++)
        {
            int runState = getCsCasinoTycoonPlate[i]._runState;
            
            if (runState < 1)
            {
                canStop = false;
                break;
            }
        }

        return canStop;
    }

    /// <summary>
    /// The three arguments are plate instance indices and must be within 0 to 11; only the
    /// stop-pressed flags change here.
    /// </summary>
    public override void stopSpinRow(int col1, int col2, int col3)
    {
        _curState = "stopSpinRow_手動停止軸";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        getCsCasinoTycoonPlate[col1]._isStopPressed = true;
        getCsCasinoTycoonPlate[col2]._isStopPressed = true;
        getCsCasinoTycoonPlate[col3]._isStopPressed = true;
    }

    public override void stopSpinAll()
    {
        _curState = "stopSpinAll_手動停止全部";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        // Raises the stop-pressed flag on every plate that does not have it yet; nothing else
        // changes.
        for (int i = 0; i < MAX_PLATE; i++)
        {
            if (!getCsCasinoTycoonPlate[i]._isStopPressed)
            {
                getCsCasinoTycoonPlate[i]._isStopPressed = true;
            }
        }
    }

    /// <summary>
    /// Calls stopByPlayer on all twelve plates without touching _stopCount or the stored callback.
    /// </summary>
    public override void leaveAndStopSpin()
    {
        for (int i = 0; i < MAX_PLATE; i++)
        {
            getCsCasinoTycoonPlate[i].stopByPlayer();
        }
    }

    /// <summary>
    /// Changes the setting during a spin. Enabling it during a free spin starts fastSpinStop,
    /// enabling it otherwise sends action 11 at once, and both cases clear _isSpin so that toggling
    /// again in the same spin does nothing. Disabling stops a pending fastSpinStop, which works by
    /// name because it was started by name.
    /// </summary>
    public override void setFastSpinState(bool enable)
    {
        _curState = "setFastSpinState = " + enable;

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        _isFastSpin = enable;

        if (_isSpin)
        {
            if (_isFastSpin && _is_free_spin)
            {
                StartCoroutine("fastSpinStop");
                _isSpin = false;
            }
            else if (_isFastSpin)
            {
                cs_net_sender_slots.getInstance.sendAction(11, 0, 0);
                _isSpin = false;
            }
            else if (!_isFastSpin)
            {
                StopCoroutine("fastSpinStop");
            }
        }
    }

    /// <summary>
    /// Waits 0.85 s and then sends action 11; initSlotState or setFastSpinState(false) can cancel
    /// it during the wait.
    /// </summary>
    protected override IEnumerator fastSpinStop()
    {
        _curState = "fastSpinStop";

        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.85f);

        cs_net_sender_slots.getInstance.sendAction(11, 0, 0);

        yield break;
    }

    /// <summary>
    /// Only the local player hears the slot_win effect.
    /// </summary>
    public override void playSound_winLine()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
        }
    }

    /// <summary>
    /// With active set to false, shows each curtain's icon and hides its animator. With active set
    /// and a result given, shows the animators and plays curtainWin on the curtains whose side
    /// plate is part of a win line, and curtainAni on the rest.
    /// </summary>
    private void SetBetCurtainAni(bool active, cs_slots_result_data resultData = null)
    {
        // 中獎珠
        List<int> prizeList = null;
        if (active && resultData != null)
        {
            prizeList = new List<int>();
            int[] win_line = new int[resultData.win_line_number];
            for (int i = 0; i < win_line.Length; i++)
            {
                SlotsWinLineData line_data = resultData.win_line_datas[i];
                for (int j = 0; j < line_data.win_symbol_number; j++)
                {
                    int prize = line_data.win_locIDs[j];
                    // Only locations above 8, the side plates, count here; each is added once even
                    // when several lines use it.
                    if (prize > 8 && !prizeList.Contains(prize))
                    {
                        prizeList.Add(prize);
                    }
                }
            }
        }
        for (int i = 0; i < _bet_curtain.Length; i++)
        {
            _curtain_info ci = _bet_curtain[i];
            ci.iconObj.SetActive(!active);
            ci.ani.gameObject.SetActive(active);

            // Without result data the curtains only switch between icon and animator and no clip
            // is played; initSlotState relies on this with active set to false.
            if (prizeList == null) continue;

            // Curtain i belongs to location i + 9: with win locations 0, 4 and 10, curtain 1 plays
            // curtainWin and curtains 0 and 2 play curtainAni.
            if (prizeList.Contains(i + 9))
            {
                ci.ani.Play("curtainWin");
            }
            else
            {
                ci.ani.Play("curtainAni");
            }
        }
    }

    /// <summary>
    /// Holds the two children of one curtain. root.Find returns null when the icon or ani child is
    /// absent, and the constructor then throws; copies of the struct share the same GameObject and
    /// Animator references, so the local copy in SetBetCurtainAni still drives the stored objects.
    /// </summary>
    private struct _curtain_info
    {
        public GameObject iconObj;
        public Animator ani;
        public _curtain_info(Transform root)
        {
            iconObj = root.Find("icon").gameObject;
            ani = root.Find("ani").GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Builds the prize-frame list from the ShowDataB[0] mask when ShowDataA[0] is 1, then adds
    /// every symbol-type-3 cell when overallType is 13, so a cell in both appears twice. An empty
    /// list leaves all frames unchanged; otherwise special frames are hidden before the prize
    /// frames are shown.
    /// </summary>
    private void CheckShowFrame()
    {
        int[] frame = null;

        List<int> frame_array = new List<int>();

        if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == 1)
        {
            for (int i = 0; i < _bits.Length; i++)
            {
                if ((_slots_result_data.ShowDataB[0] & _bits[i]) > 0)
                {
                    frame_array.Add(i);
                }
            }
        }

        if (_slots_result_data.overallType == 13)
        {
            for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
            {
                if (_slots_result_data.source_symbol_types[i] == 3)
                {
                    frame_array.Add(i);
                }
            }
        }

        if (frame_array.Count == 0)
        {
            return;
        }

        frame = frame_array.ToArray();

        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();

        getCsNineSquarePrizeManager().showPrize_frame(frame);
    }

    #region private value
    /// <summary>
    /// _bits[i] is 2 to the power of 11 - i, so mask bit 2048 means index 0 and bit 1 means index
    /// 11, covering all twelve locations.
    /// </summary>
    private long[] _bits = new long[] { 2048, 1024, 512, 256, 128, 64, 32, 16, 8, 4, 2, 1 };
    /// <summary>
    /// Refilled from the mask at the start of each plate-level runSlot.
    /// </summary>
    private List<int> _lock_pos = new List<int>();
    #endregion private value

    /// <summary>
    /// Filled by initPlate in instance order, parallel to _plate_objs.
    /// </summary>
    private cs_casinoTycoon_plate[] _cs_casino_tycoon_plate = new cs_casinoTycoon_plate[MAX_PLATE];
}
