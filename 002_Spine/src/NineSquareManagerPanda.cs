/*
 * Runs a twelve-cell slot board: a three-by-three grid plus a fourth column of three extra cells,
 * built once by initPlate. A server result enters through runSlot(cs_slots_result_data), which
 * resets the board, picks the plate type and end callback, and works out target symbols, prize
 * lines and frame positions before handing them to the int[] overload that starts every cell. Each
 * call to stop counts one finished cell. After twelve, it either respins a rabbit cell or names
 * one of the prize coroutines in _animation_name and raises _run_prize_animation. Those coroutines
 * share _slots_result_data, _prize_line and _prize_frame, hide and re-show winning cells around
 * each prize display, and the ones ending in ThenSend report GAME_COMPLETE or move to a win state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Overrides the base board manager's setup, spin, stop and prize-animation steps for this
/// twelve-cell layout; cells are addressed by creation index everywhere below.
/// </summary>
public class NineSquareManagerPanda : cs_nineSquare_manager {
    /// <summary>
    /// Records whether the result being replaced in runSlot had a positive win_line_value; it stays
    /// false until a second result arrives.
    /// </summary>
    bool _is_last_spin_win;
    /// <summary>
    /// Becomes true once a spin has had any cell marked in the dealer-special mask; while it is
    /// true, marked cells skip specialspin and are counted as stopped at once. It is cleared by
    /// setMainPlateType(false) and setSpecailSpinState.
    /// </summary>
    bool _is_free_spin_special;


    /// <summary>
    /// Nine grid cells plus three extra cells; this is every loop bound here and the number of stop
    /// calls that ends a spin.
    /// </summary>
    const int MAX_PLATE = 12;
    const int MAX_WIN_LINE = 15;

    /// <summary>
    /// Indexed by creation order, not by plate id; win_locIDs, scatter locations and bird positions
    /// from the server index this array directly.
    /// </summary>
    GameObject[] _slot_plate_panda = new GameObject[MAX_PLATE];               //123, 456, 789 0
    GameObject[] _slot_plateBg_panda = new GameObject[MAX_PLATE];            //常態背景
    /// <summary>
    /// Bit for cell index i is 2^(11-i), so a mask of 2049 (2048 + 1) marks cell indices 0 and 11.
    /// </summary>
    long[] bit_right = { 2048, 1024, 512, 256, 128, 64, 32, 16, 8, 4, 2, 1 };
    cs_nineSquare_plate[] _cs_nineSquare_plate_panda = new cs_nineSquare_plate[MAX_PLATE];
    /// <summary>
    /// Exposes the cell scripts in the same creation order as the GameObject array.
    /// </summary>
    public cs_nineSquare_plate[] getCsNineSquarePlatePanda { get { return _cs_nineSquare_plate_panda; } }

    #region init
    /// <summary>
    /// Instantiates one copy of obj per cell, places it from the position table through _plate_id,
    /// and stores both the GameObject and its plate script so later calls can address them by the
    /// same index.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame) {
 
        _curState = "initPlate";

        // Hands the seat id to the prize manager before any cell exists, so prize effects can tag
        // their seat.
        getCsNineSquarePrizeManager().seatID = _seat_id;
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        // The slot id is only refreshed when the main singleton exists; otherwise _slot_id keeps
        // whatever value it already had.
        if (cs_main.getInstance != null)
        {
            int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        }

        _overallPlate = GameObject.Find("prize_object");
        // Maps creation index to plate id: for example index 1 gets plate id 3, position (-435,
        // -4) and the name "plate_4". Indices 0 to 8 therefore walk the grid column by column, and
        // 9 to 11 fill the extra right column top to bottom.
        _plate_id = new int[] { 0, 3, 6, 1, 4, 7, 2, 5, 8, 9, 10, 11 };
        // Indexed by plate id: ids 0-2 are the top row (y 170), 3-5 the middle (y -4), 6-8 the
        // bottom (y -174), with x at -435, -174 and 87; ids 9-11 sit in a fourth column at x 362.
        Vector3[] position = new Vector3[]{ new Vector3(-435f, 170f, -30f),
            new Vector3(-174f, 170f, -30f),
            new Vector3(87f, 170f, -30f), 
            new Vector3(-435f, -4f, -30f), 
            new Vector3(-174f, -4f, -30f ), 
            new Vector3(87f, -4f, -30f), 
            new Vector3(-435f, -174f, -30f), 
            new Vector3(-174f, -174f, -30f), 
            new Vector3(87f, -174f, -30f),
            new Vector3(362f, 170f, -30f),
            new Vector3(362f, -4f, -30f),
            new Vector3(362f, -174f, -30f) };

        for (int i = 0; i < MAX_PLATE; i++) {
            GameObject tmp = GameObject.Instantiate(obj) as GameObject;
            // Parented under this manager, with scale reset to one so the copy keeps the prefab's
            // unscaled size under its new parent.
            tmp.transform.parent = gameObject.transform;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = position[_plate_id[i]];
            tmp.transform.name = "plate_" + (_plate_id[i] + 1);

            _slot_plate_panda[i] = tmp;
            // The prefab must carry a NineSquarePlatePanda somewhere in its hierarchy, or the
            // initSlot call below fails on a null reference.
            NineSquarePlatePanda plate = _slot_plate_panda[i].gameObject.GetComponentInChildren<NineSquarePlatePanda>();
            // The five-symbol flag depends only on _slot_id, so it has the same value for every
            // cell.
            bool isFiveSymbol = _slot_id >= 67 || _slot_id == 57 || _slot_id == 87;
            // start_frame needs at least twelve entries, read by creation index; the plate number
            // passed is the plate id plus one, matching the object name.
            plate.initSlot(start_frame[i], _plate_id[i] + 1, isFiveSymbol);
            _cs_nineSquare_plate_panda[i] = plate;
            // Backgrounds are found by child name using the creation index, not the plate id; a
            // missing child throws here.
            _slot_plateBg_panda[i] = transform.Find("PlateBg/UnitPlateBg" + i).gameObject;

        }


    }

    /// <summary>
    /// Shows the full replay of a line win: the line effect, the prize frames, an optional all-reel
    /// effect, then each winning line in turn. It raises _run_prize_animation at the end. With two
    /// lines and no all-reel prize the waits add up to 0.1 + 2 × 1.0 + 1.4 = 3.5 seconds.
    /// </summary>
    protected override IEnumerator playFullPrizeAnimation() {
        _curState = "playFullPrizeAnimation";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        List<int> frameList = new List<int>();
        // The mask is read only when ShowType[0] is 1 and ShowDataA[0] names the free-spin special
        // frame; ShowType is null-checked, but ShowDataA and ShowDataB are assumed to hold an
        // element 0.
        if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == (long)SpecialFrame.FreeSpinSpecial)
        {
            int[] frame = new int[MAX_PLATE];
            // The first pass turns each set bit into a flag per cell, and the second pass below
            // collects the flagged indices in ascending order.
            for (int i = 0; i < bit_right.Length; i++)
            {
                if ((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0)
                {
                    frame[i] = 1;
                }
            }

            for (int i = 0; i < frame.Length; i++)
            {
                if (frame[i] == 1)
                {
                    frameList.Add(i);
                }
            }
        }

        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        // Bird cells are added to the frames only when the whole board is a Bird overall;
        // otherwise only the mask cells remain.
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_slots_result_data.overallType == (int)OverallType.Bird && _slots_result_data.source_symbol_types[i] == (int)SymbolType.Bird)
            {
                frameList.Add(i);
            }
        }
        // frameList is a fresh list, so _prize_frame is always replaced here, possibly by an empty
        // array, and any positions set during runSlot are discarded.
        if (frameList != null)
        {
            _prize_frame = frameList.ToArray();
        }
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);

        // When every reel holds a prize, that effect plays for one second before the per-line
        // pass.
        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1);
            getCsNineSquarePrizeManager().hideAllReelPrize();
        }

        // This array is only used for its length, the number of winning lines.
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int line = 0; line < win_line.Length; line++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[line];
            for (int i = 0; i < line_data.win_symbol_number; i++)
            {
                // Locations 9 and above are the extra-column cells; their frames are all turned on
                // before the line loop and stay on through it.
                if (line_data.win_locIDs[i] >= 9)
                {
                    getCsNineSquarePrizeManager().showExtraFrame(line_data.win_locIDs[i]);
                }
            }
        }

        // For each line, the winning cells are hidden while the prize layer draws that line for
        // 0.5 s, then restored with a further 0.5 s gap.
        for (int line = 0; line < win_line.Length; line++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[line];
            for (int i = 0; i < line_data.win_symbol_number; i++)
            {
                // Cells are switched off rather than faded, so stopping this coroutine mid-line
                // leaves them inactive until initSlotState re-enables them.
                _slot_plate_panda[line_data.win_locIDs[i]].SetActive(false);
            }
            // Only the local player's seat passes its vipAnim value; other seats always show the
            // plain variant 0.
            if (isPlayer())
                getCsNineSquarePrizeManager().showPrize(line, _slots_result_data.vipAnim);
            else
                getCsNineSquarePrizeManager().showPrize(line, 0);
            yield return new WaitForSeconds(0.5f);
            getCsNineSquarePrizeManager().hidePrize(line);
            for (int i = 0; i < line_data.win_symbol_number; i++)
            {
                _slot_plate_panda[line_data.win_locIDs[i]].SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);


        }

        yield return new WaitForSeconds(0.3f);
        getCsNineSquareLineLayer().hiddenLine();
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(1);

        // Raised only after the last wait, so it signals that the whole replay has finished.
        _run_prize_animation = true;
    }

    /// <summary>
    /// Toggles the five cells named by the PlateId values; the other seven are untouched.
    /// </summary>
    protected override void setJpFrameShow(bool show)
    {
        _slot_plate_panda[(int)PlateId.lt].gameObject.SetActive(show);
        _slot_plate_panda[(int)PlateId.dr].gameObject.SetActive(show);
        _slot_plate_panda[(int)PlateId.rt].gameObject.SetActive(show);
        _slot_plate_panda[(int)PlateId.lb].gameObject.SetActive(show);
        _slot_plate_panda[(int)PlateId.rb].gameObject.SetActive(show);
    }

    #endregion

    #region special animation
    /// <summary>
    /// Presents an overall (whole-board) win once: frames and extra frames, the all-reel effect,
    /// the bird cells, then the overall announcement. It then moves to MEGA_WIN or BIG_WIN, or
    /// sends GAME_COMPLETE for the player, and finally marks playOverallAnimation as the replay.
    /// </summary>
    IEnumerator playOverallAnimationThenSend() {
        _curState = "playOverallAnimationThenSend";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);
        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        List<int> frameList = new List<int>();
        // Frame positions cover Bird cells only when the overall type is Bird; for other overall
        // types _prize_frame ends up empty.
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            int symbol = _slots_result_data.source_symbol_types[i];
            if (_slots_result_data.overallType == (int)OverallType.Bird && symbol == (int)SymbolType.Bird)
            {
                frameList.Add(i);
            }
        }
        if (frameList != null)
        {
            _prize_frame = frameList.ToArray();
        }
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int line = 0; line < win_line.Length; line++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[line];
            for (int i = 0; i < line_data.win_symbol_number; i++)
            {
                if (line_data.win_locIDs[i] >= 9)
                {
                    getCsNineSquarePrizeManager().showExtraFrame(line_data.win_locIDs[i]);
                }
            }
        }

        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);

        yield return new WaitForSeconds(0.3f);
        getCsNineSquareLineLayer().hiddenLine();
        yield return new WaitForSeconds(0.1f);


        // The all-reel effect runs after the lines are already hidden, unlike the full replay,
        // where it comes before the line pass.
        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1);
            getCsNineSquarePrizeManager().hideAllReelPrize();
        }
          
        // Unlike the frame list, this gathers every Bird cell whatever the overall type, and these
        // cells are hidden while prize 0 plays.
        List<int> pos = new List<int>();
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_slots_result_data.source_symbol_types[i] == (int)SymbolType.Bird)
            {
                pos.Add(i);
            }
        }

        int[] posArray = pos.ToArray();
        for (int i = 0; i < posArray.Length; i++)
        {
            _slot_plate_panda[posArray[i]].SetActive(false);
        }
        // Prize 0 stands for the overall display and is held for 0.8 s, longer than a single
        // line's 0.5 s.
        if (isPlayer())
            getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
        else
            getCsNineSquarePrizeManager().showPrize(0, 0);
        yield return new WaitForSeconds(0.8f);
        getCsNineSquarePrizeManager().hidePrize(0);
        for (int i = 0; i < posArray.Length; i++)
        {
            _slot_plate_panda[posArray[i]].SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);

        int type = _slots_result_data.overallType;

        // Only types from OverallType.one up to, but not including, OverallType.max are announced;
        // other values skip straight to the 2.5 s wait.
        if (type >= (int)OverallType.one && type < (int)OverallType.max)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("_______________中獎_seatID = " + _seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
            // The local player's announcement goes through GameStateSubject with the list [seat
            // id, overall type, prize_object]; other seats show it through their own prize
            // manager.
            if (isPlayer())
            {
                playSound_winOverall();

                ArrayList list = new ArrayList();
                list.Add(_seat_id);
                list.Add(type);
                list.Add(_overallPlate);
                GameStateSubject.Instance.SubjectNotify(SubjectEvent.IS_SHOW_OVERALL_ANIMATION, list);
                // The same list is sent a second time as FROG_SHOW_CRY when the type equals
                // MAX_PLATE (12) or Bird.
                if (type == MAX_PLATE || type == (int)OverallType.Bird)
                {
                    GameStateSubject.Instance.SubjectNotify(SubjectEvent.FROG_SHOW_CRY, list);//播放雷龍哀號
                }
            }
            else
                getCsNineSquarePrizeManager().showOverall(type, _overallPlate);
        }

        // The announcement stays up for 2.5 s before it is hidden by the same route that showed
        // it.
        yield return new WaitForSeconds(2.5f);

        if (isPlayer())
            GameStateSubject.Instance.SubjectNotify(SubjectEvent.HIDE_OVERALL_ANIMATION, null);//隱藏全面中文字
        else
            getCsNineSquarePrizeManager().hideOverall();

        // A special_event of 2 goes to MEGA_WIN ahead of the big-win check; only the remaining
        // case sends GAME_COMPLETE from here.
        if (_slots_result_data.special_event == 2)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________Mega Win");
            }
            changeState((int)SlotState.MEGA_WIN);

        }
        else if (isBigWin())
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________Big Win");
            }
            changeState((int)SlotState.BIG_WIN);
        }
        else
        {

            if (GameConfig.DEBUG)
            {
                Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
            }
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(ActionID.GAME_COMPLETE, 0, 0);
                if (GameConfig.DEBUG)
                {
                    Debug.Log("!!!!!!!!!!!!!!!中獎_seatID = " + _seat_id + "!!!!!!!!!!!!!!!自己 seatID = " + cs_player_self_data.getInstance.SeatID);
                }
            }
        }
        // Setting this name makes playLinePrizeAnimationThenSend keep it instead of switching to
        // playFullPrizeAnimation, so later replays reshow the overall.
        _animation_name = "playOverallAnimation";
        _run_prize_animation = true;
    }

    /// <summary>
    /// Replays the overall win's frames, all-reel effect and bird-cell prize without announcing,
    /// changing state or sending anything, then raises _run_prize_animation.
    /// </summary>
    IEnumerator playOverallAnimation()
    {
        _curState = "playOverallAnimationThenSend";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);
        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        List<int> frameList = new List<int>();
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            int symbol = _slots_result_data.source_symbol_types[i];
            if (_slots_result_data.overallType == (int)OverallType.Bird && symbol == (int)SymbolType.Bird)
            {
                frameList.Add(i);
            }
        }

        // Extra-column frames are turned on before _prize_frame is replaced, the reverse of the
        // order in the ThenSend version; both steps finish before any wait.
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int line = 0; line < win_line.Length; line++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[line];
            for (int i = 0; i < line_data.win_symbol_number; i++)
            {
                if (line_data.win_locIDs[i] >= 9)
                {
                    getCsNineSquarePrizeManager().showExtraFrame(line_data.win_locIDs[i]);
                }
            }
        }

        if (frameList != null)
        {
            _prize_frame = frameList.ToArray();
        }

        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);

        yield return new WaitForSeconds(0.3f);
        getCsNineSquareLineLayer().hiddenLine();
        yield return new WaitForSeconds(0.1f);


        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1);
            getCsNineSquarePrizeManager().hideAllReelPrize();
        }

        List<int> pos = new List<int>();
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_slots_result_data.source_symbol_types[i] == (int)SymbolType.Bird)
            {
                pos.Add(i);
            }
        }
        int[] posArray = pos.ToArray();
        for (int i = 0; i < posArray.Length; i++)
        {
            _slot_plate_panda[posArray[i]].SetActive(false);
        }

        if (isPlayer())
            getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
        else
            getCsNineSquarePrizeManager().showPrize(0, 0);

        yield return new WaitForSeconds(0.8f);
        getCsNineSquarePrizeManager().hidePrize(0);
        for (int i = 0; i < posArray.Length; i++)
        {
            _slot_plate_panda[posArray[i]].SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        _run_prize_animation = true;
    }

    /// <summary>
    /// Plays the bonus or free-spin trigger: line effect, the positions runSlot left in
    /// _prize_frame, the all-reel effect, and the scatter cells hidden under prize 0. For the
    /// player it then notifies the collect animation. It neither sends GAME_COMPLETE nor raises
    /// _run_prize_animation.
    /// </summary>
    IEnumerator playGetFeverAnimationThenSend() {
        _curState = "playGetFeverAnimationThenSend";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

       
        yield return new WaitForSeconds(0.1f);
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);

        if (getCsNineSquarePrizeManager().isAllReelPrize())
        {
            getCsNineSquarePrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1);
            getCsNineSquarePrizeManager().hideAllReelPrize();
        }

        yield return new WaitForSeconds(0.5f);
        SlotsWinScatterData scatter_data = _slots_result_data.win_scatter_data;
        // win_scatter_data.loc holds creation indices of the scatter cells; each is hidden for the
        // 0.5 s the prize shows and then restored.
        for (int i = 0; i < scatter_data.loc.Length; i++)
        {
            _slot_plate_panda[scatter_data.loc[i]].SetActive(false);
        }

        if (isPlayer())
            getCsNineSquarePrizeManager().showPrize(0, _slots_result_data.vipAnim);
        else
            getCsNineSquarePrizeManager().showPrize(0, 0);

        yield return new WaitForSeconds(0.5f);
        getCsNineSquarePrizeManager().hidePrize(0);
        for (int i = 0; i < scatter_data.loc.Length; i++)
        {
            _slot_plate_panda[scatter_data.loc[i]].SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);

        if (isPlayer())
        {

            // Bonus is checked first, so a result flagged as both bonus and scatter sends type 1;
            // a result with neither sends 0.
            int type = 0;
            if (_slots_result_data.bonus)
                type = 1;
            else if (_slots_result_data.scatter)
                type = 2;
            ArrayList list = new ArrayList();
            list.Add(_seat_id);
            list.Add(type);
            list.Add(_overallPlate);
            GameStateSubject.Instance.SubjectNotify(SubjectEvent.IS_SHOW_COLLECT_ANIMATION, list);                                                 //播放 FreeSpin or BonusGame Collect 動畫
        }
        yield return new WaitForSeconds(0.5f);

    }

    /// <summary>
    /// Used when a spin continues automatically: extra-column frames, the line effect and prize
    /// frames are shown for 0.3 s, then hidden, and the player's seat sends GAME_COMPLETE at once.
    /// The replay name is set afterwards.
    /// </summary>
    protected override IEnumerator playLinePrizeAnimationThenSend() {
        _curState = "playLinePrizeAnimationThenSend";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);
  

        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int line = 0; line < win_line.Length; line++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[line];
            for (int i = 0; i < line_data.win_symbol_number; i++)
            {
                if (line_data.win_locIDs[i] >= 9)
                {
                    getCsNineSquarePrizeManager().showExtraFrame(line_data.win_locIDs[i]);
                }
            }
        }

        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);

        yield return new WaitForSeconds(0.3f);
        getCsNineSquareLineLayer().hiddenLine();
        getCsNineSquarePrizeManager().hiddenAllPrize_frame();
        yield return new WaitForSeconds(0.1f);

        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(ActionID.GAME_COMPLETE, 0, 0);     //---------------------------------pro
        }

        // An overall replay name chosen earlier is kept; any other name becomes the full line
        // replay.
        if (_animation_name != "playOverallAnimation")
            _animation_name = "playFullPrizeAnimation";

        _run_prize_animation = true;
    }

    #endregion

    #region add coin
    /// <summary>
    /// Shows the big-win coin effect. total_bet is bet × lines × multiplier; for example 100 × 9 ×
    /// 1 = 900, so a win of 9000 gives a ratio of 10. That ratio is compared with the slot's silver
    /// and copper thresholds, and both branches keep a 5 s display time.
    /// </summary>
    protected override IEnumerator playBigWinCoin(bool isPlayer)
    {
        _curState = "playBigWinCoin";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
         
        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        double total_bet = (long)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
        cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);
        int coin_type = 0;
        float wait_time = 5f;
        // Silver is checked first, so a ratio meeting both thresholds gets coin type 1; anything
        // below silver ends as type 0.
        if (_slots_result_data.win_line_value / total_bet >= _data.getSilverBigWinMul)
        {
            coin_type = 1;
            wait_time = 5f;
        }
        else if (_slots_result_data.win_line_value / total_bet >= _data.getCopperBigWinMul)
        {
            coin_type = 0;
        }
        ArrayList args = new ArrayList();
        cs_ngui_message_big_win _cs_ngui_message_big_win = null;
        if (isPlayer)
        {
            if (GameConfig.DEBUG) Debug.LogWarning(_slots_result_data.win_line_value);
            args.Add(_slots_result_data.win_line_value);
            if (GameConfig.DEBUG) Debug.LogWarning(total_bet);
            args.Add(total_bet);
            if (GameConfig.DEBUG) Debug.LogWarning(_slot_id);
            args.Add(_slot_id);

            // For the player the big-win message is queued with [win, total bet, slot id], and the
            // loop below polls every 0.3 s until it is the current message; if it never becomes
            // current, the coroutine keeps waiting.
            cs_main.getInstance.getCsMM.addMessage((int)MsgType.BIG_WIN, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MsgType.BIG_WIN)
            {
                yield return new WaitForSeconds(0.3f);
            }
            // The as-cast yields null if the current message object is of another type, which the
            // hideCoin branch below checks for.
            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;

            playSound_winBigWin(coin_type);
        }
        else
        {
            // Other seats get the coin effect directly, timed to the same 5.5 s (5 × 1.1) wait
            // used below.
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        //show stage win coin
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(SubjectEvent.SHOW_STAGE_WINCOIN, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType() + " <------------------------");
            }
            if (GameConfig.DEBUG)
            {
                Debug.Log("_cs_ngui_message_big_win (2) : " + _cs_ngui_message_big_win + " <------------------------");
            }

            if (_cs_ngui_message_big_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 big win : (hideCoin now !!)");
                }
                _cs_ngui_message_big_win.hideCoin();
            }
            else
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }

            stopSound_winBigWin(coin_type);
        }
        // _state and _state_frame are reset before the final 3 s wait, so a state change made
        // elsewhere during that wait can be overwritten only before this point.
        _state = 0;
        _state_frame = 0;

        yield return new WaitForSeconds(3.0f);
    }
    #endregion
    /// <summary>
    /// Returns the board to idle: hides lines, frames, effects and the overall text. It stops every
    /// coroutine on this component, resets each cell's spin and clears the rabbit flag, the
    /// animation name and _prize_frame. runSlot calls it before setting up a new spin.
    /// </summary>
    public override void initSlotState()
    {
        _curState = "initSlotState 初始遊戲狀態";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
        getCsNineSquareLineLayer().hiddenLine();
        getCsNineSquarePrizeManager().hideJpIconAnim(null);
        setJpFrameShow(true);
        getCsNineSquarePrizeManager().hiddenAllPrize_frame();
        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        getCsNineSquarePrizeManager().hiddenAllExtraFrame();
        getCsNineSquarePrizeManager().hideEffect();
        if (isPlayer())
            GameStateSubject.Instance.SubjectNotify(SubjectEvent.HIDE_OVERALL_ANIMATION, null);  
        // Prize coroutines deactivate cells while a prize shows, so when a prize layer exists
        // every cell is re-enabled before the layers are cleared.
        if (getCsNineSquarePrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;
            for (int i = 0; i < MAX_PLATE; i++)
            {
                _slot_plate_panda[i].SetActive(true);
            }
            getCsNineSquarePrizeManager().clearPrizeLayer();
            getCsNineSquarePrizeManager().clearReelPrizeLayer();
        }

        // This also cancels fastSpinStop and rabbitSpin, so a pending forced completion or rabbit
        // respin from the last spin cannot fire into the new one.
        StopAllCoroutines();

        _run_prize_animation = false;

        for (int i = 0; i < MAX_PLATE; i++)
        {
            getCsNineSquarePlatePanda[i].resetSpin();
        }
        _is_rabbit_spin = false;
        _animation_name = string.Empty;
        _prize_frame = null;
    }

    /// <summary>
    /// Takes one server result and prepares the spin: it swaps in the result, resets, picks the
    /// plate type and end callback, copies target symbols, and builds frame positions and prize
    /// line ids. It applies the rabbit override and then starts the cells through the int[]
    /// overload.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        _curState = "runSlot_設置盤面";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        // The previous result's win is read before the field is overwritten; on the first call
        // there is no previous result and the flag keeps its value.
        if (_slots_result_data != null)
        {
            if (_slots_result_data.win_line_value > 0)
                _is_last_spin_win = true;
            else
                _is_last_spin_win = false;
        }
        _slots_result_data = null;
        _slots_result_data = slots_result_data;
        _is_free_spin = free_spin;
        _is_bonus_spin = bonus_spin;

        // The reset comes after the new result is stored and before _prize_frame is rebuilt below,
        // so the null it writes there does not survive into the spin.
        initSlotState();

        // Bonus is tested before free spin, so a call with both flags true uses the bonus plate
        // type and callbacks; in every branch a jackpot result switches to the jackpot variant of
        // the callback.
        if (!_is_free_spin && !_is_bonus_spin)
        {
            setPlateType((int)PlateType.normal);
            _spinEndCallback = onSpinComplete;

            if (slots_result_data.special_event == (int)SpecialEvent.JACKPOT)
            {
                _spinEndCallback = onJackpotSpinComplete;
            }
        }
        else if (_is_bonus_spin)
        {
            setPlateType((int)PlateType.bonus);
            _spinEndCallback = onBonusSpinComplete;

            if (slots_result_data.special_event == (int)SpecialEvent.JACKPOT)
            {
                _spinEndCallback = onJackpotBonusSpinComplete;
            }
        }
        else if (_is_free_spin)
        {
            setPlateType((int)PlateType.freeSpin);
            _spinEndCallback = onFreeSpinComplete;

            if (slots_result_data.special_event == (int)SpecialEvent.JACKPOT)
            {
                _spinEndCallback = onJackpotFreeSpinComplete;
            }
        }

        int[] symbol_position = new int[_slots_result_data.source_symbol_types.Length];
        List<int> list = new List<int>();
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            int symbol = _slots_result_data.source_symbol_types[i];
            symbol_position[i] = symbol;

            // In normal spins the loop only copies symbols; in free spins nothing is added either,
            // because only the bonus-spin test below adds positions.
            if (!(_is_bonus_spin || _is_free_spin)) 
                continue; 
            
            // During a bonus spin every cell that is not a Cannon becomes a frame position.
            if (_is_bonus_spin && symbol != (int)SymbolType.Cannon)
            {
                list.Add(i);
            }
        }

        // A bonus trigger adds cell 4 to the positions, at the end of the list.
        if (_slots_result_data.bonus)
        {
            list.Add(4);
        }

        int[] symbol_pos = list.ToArray();
        list.RemoveRange(0, list.Count);

        // Outside a bonus spin the list can only be empty or {4}: with no bonus the length is 0,
        // so the positions become null; with a bonus the length is 1 and 1 - 1 < 2, so they become
        // {4}.
        if (!_is_bonus_spin)
        {
            if (!_slots_result_data.bonus && symbol_pos.Length < 2)
            {
                symbol_pos = null;
            }
            else if (_slots_result_data.bonus && symbol_pos.Length - 1 < 2)
            {
                symbol_pos = null;
                symbol_pos = new int[] { 4 };
            }
        }

        List<int> frameList = new List<int>();
        // A dealer-special mask is decoded like the free-spin one; its cells are shown as special
        // frames straight away and stored in _prize_frame. A non-null position array passed on to
        // the overload replaces them.
        if (_slots_result_data.ShowType != null &&
            _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == (long)SpecialFrame.DealerSpecial)
        {
            int[] frame = new int[MAX_PLATE];
            for (int i = 0; i < bit_right.Length; i++)
            {
                if ((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0)
                {
                    frame[i] = 1;
                }
            }

            for (int i = 0; i < frame.Length; i++)
            {
                if (frame[i] == 1)
                {
                    frameList.Add(i);
                }
            }
            if (frameList != null)
            {
                _prize_frame = frameList.ToArray();
                getCsNineSquarePrizeManager().showSpecialFrame(_prize_frame);
            }
        }
        // The prize layer is registered with the full result and seat before the lines are
        // collected, so later showPrize calls can find it.
        getCsNineSquarePrizeManager().registerPrizeLayer(slots_result_data, seatID);



        // A scatter result leaves the line list empty; otherwise the server's win_line_id values
        // are taken in result order.
        List<int> line = new List<int>();
        if (slots_result_data.scatter)
        {
        
        }
        else if (slots_result_data.win_line_number > 0)
        {
            for (int i = 0; i < slots_result_data.win_line_number; i++)
            {
                SlotsWinLineData data = slots_result_data.win_line_datas[i];
                line.Add(data.win_line_id);
            }
        }
        int[] prize_line = line.ToArray();
        
        // ToArray made separate arrays, so clearing the lists does not affect prize_line or
        // symbol_pos.
        list.RemoveRange(0, list.Count);
        line.RemoveRange(0, line.Count);
        // A rabbit position from 0 to 8 replaces that cell's first target with the Rabbit symbol
        // and sets _is_rabbit_spin. For example, rabbitReelPos 4 shows Rabbit at cell 4, and
        // rabbitSpin later spins it to the real symbol; other values, including the extra cells,
        // are ignored.
        int rabbitPos = slots_result_data.rabbitReelPos;

        if (rabbitPos >= 0 && rabbitPos < 9)
        {
            _is_rabbit_spin = true;
            symbol_position[rabbitPos] = (int)SymbolType.Rabbit;
        }
        
        runSlot(symbol_position, prize_line, symbol_pos);
    }

    /// <summary>
    /// True only when all three given cells hold the given symbol in the current result.
    /// </summary>
    bool checkLine(int a, int b, int c, int symbol) {
        if (_slots_result_data.source_symbol_types[a] == symbol &&
            _slots_result_data.source_symbol_types[b] == symbol &&
            _slots_result_data.source_symbol_types[c] == symbol)
            return true;

        return false;
    }

    /// <summary>
    /// Starts every cell toward final_plate, which needs twelve entries by creation index, then
    /// stores the prize lines and positions used by the prize coroutines.
    /// </summary>
    public override void runSlot(int[] final_plate, int[] prize_line, int[] prize_pos) {
        _curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.openBGMusicVol();
        }

        // Cells marked in the dealer-special mask get 1 here and every other cell gets 0.
        int[] specialAnimation = new int[MAX_PLATE];
        if (_slots_result_data.ShowType != null &&
            _slots_result_data.ShowType[0] == 1 && _slots_result_data.ShowDataA[0] == (long)SpecialFrame.DealerSpecial)
        {
            for (int i = 0; i < bit_right.Length; i++)
            {
                if ((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0)
                {
                    specialAnimation[i] = 1;
                }
            }
        }

        // Unmarked cells spin normally; marked cells run specialspin on the first special spin,
        // and once _is_free_spin_special is set they call stop() directly, counting as finished
        // without spinning.
        for (int i = 0; i < MAX_PLATE; i++) {
            getCsNineSquarePlatePanda[i]._endFrame = final_plate[i];
            if (specialAnimation[i] == 0)
                getCsNineSquarePlatePanda[i].spin();
            else if (!_is_free_spin_special)
                getCsNineSquarePlatePanda[i].specialspin();
            else
                stop();
        }

        // The flag is set only after the loop, so every marked cell in this spin still uses
        // specialspin; only later spins take the direct-stop path.
        for (int i = 0; i < specialAnimation.Length; i++)
        {
            if (specialAnimation[i] == 1)
            {
                _is_free_spin_special = true;
            }
        }

        _prize_line = prize_line;
        // A null position array keeps whatever runSlot left in _prize_frame, such as the
        // dealer-special cells or null.
        if (prize_pos != null)
            _prize_frame = prize_pos;
        _isSpin = true;

        // With fast spin already on, a forced completion is requested 0.85 s after the cells
        // start.
        if (_isFastSpin)
            StartCoroutine("fastSpinStop");
    }

    /// <summary>
    /// Counts finished cells; the twelfth call ends the spin. If a rabbit cell is pending, the
    /// count is not reset, so the rabbit cell's own stop brings it to 13 and, with the flag cleared
    /// by rabbitSpin, runs the end-of-spin path.
    /// </summary>
    public override void stop()
    {
        _stopCount++;

        playSound_reelStop();

        if (_stopCount >= MAX_PLATE)
        {
            _isSpin = false;
            if (!_is_rabbit_spin)
            {
                _curState = "stop__is_rabbit_spin";
                if (GameConfig.DEBUG)
                {
                    Debug.Log("_curState = " + _curState);
                }

                _stopCount = 0;

                if (_spinEndCallback != null)
                {
                    // The end callback fires once per spin and is cleared, so extra stop calls
                    // above twelve cannot repeat it.
                    _spinEndCallback(_slots_result_data);
                    _spinEndCallback = null;
                }

                // A seat id of -1 ends here, after the callback but before any finish notification
                // or prize choice.
                if (_seat_id == -1)
                    return;

                if (_slots_result_data == null)
                {
                    Debug.Log("_slots_result_data = null");
                    return;
                }

                //send finish spin
                ArrayList data = new ArrayList();
                data.Add(_seat_id);
                data.Add(_slots_result_data.win_line_value);
                data.Add(_slots_result_data.bellCount);
                data.Add(_slots_result_data.starCount);

                GameStateSubject.Instance.SubjectNotify(SubjectEvent.FINISH_SPIN, data);
                if (GameConfig.DEBUG)
                {
                    Debug.Log("finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount + ",  bell : " + _slots_result_data.bellCount);
                }
                // Any line, win value, bonus or scatter leads to a prize animation; a spin with
                // none of these just sends GAME_COMPLETE for the player.
                if (_slots_result_data.win_line_number > 0 || _slots_result_data.win_line_value > 0 || _slots_result_data.bonus || _slots_result_data.scatter)
                {
                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);                       
                    }


                    // A bonus needs exactly five bells to count as a trigger here; a bonus with
                    // another bell count falls through to the checks below.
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
                    else if (_slots_result_data.overallType > 0 && _slots_result_data.overallType < (int)OverallType.max)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);
                        }
                        _animation_name = "playOverallAnimationThenSend";
                        playSound_winLine();
                    }
                    else if (_slots_result_data.special_event == (int)SpecialEvent.JACKPOT)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("neneSquare________________JP");
                        }
                        _animation_name = "playFullPrizeAnimation";
                        // Jackpot, mega and big wins change state while naming the full replay,
                        // which is not started from here.
                        changeState((int)SlotState.JP);
                        playSound_winJackpot();
                    }
                    else if (_slots_result_data.special_event == (int)SpecialEvent.MEGA_WIN)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("neneSquare________________Mega Win");
                        }
                        _animation_name = "playFullPrizeAnimation";
                        changeState((int)SlotState.MEGA_WIN);
                        playSound_winLine();
                    }
                    else if (isBigWin())
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("neneSquare________________Big Win");
                        }
                        _animation_name = "playFullPrizeAnimation";
                        changeState((int)SlotState.BIG_WIN);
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
                        // A plain manual win sends GAME_COMPLETE for the player immediately; the
                        // full replay is only named here.
                        _animation_name = "playFullPrizeAnimation";
                        if (isPlayer())
                        {
                            cs_net_sender_slots.getInstance.sendAction(ActionID.GAME_COMPLETE, 0, 0);     //------------------------pro
                            playSound_winLine();
                        }
                    }

                    _run_prize_animation = true;
                }
                else if (isPlayer())
                    cs_net_sender_slots.getInstance.sendAction(ActionID.GAME_COMPLETE, 0, 0);         //-----------------------pro
            }
            else
            {
                // With a rabbit pending, the other seats are notified and the rabbit cell is
                // respun after a short delay.
                ArrayList arg1 = new ArrayList();
                arg1.Add(_seat_id);
                GameStateSubject.Instance.SubjectNotify(SubjectEvent.IS_RABBIT_SPINNING, arg1);
                StartCoroutine("rabbitSpin");
            }
        }
    }
    /// <summary>
    /// After 0.3 s, respins the rabbit cell from its reset state to the result's real symbol, then
    /// clears _is_rabbit_spin so that cell's stop completes the spin.
    /// </summary>
    IEnumerator rabbitSpin()
    {
        _curState = "rabbitSpin";
        yield return new WaitForSeconds(0.3f);

        int rabbitPos = _slots_result_data.rabbitReelPos;
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState + ", rabbitPos = " + rabbitPos);
        }
        int finalPlate = _slots_result_data.source_symbol_types[rabbitPos];
        getCsNineSquarePlatePanda[rabbitPos].resetSpin();
        getCsNineSquarePlatePanda[rabbitPos]._endFrame = finalPlate;
        getCsNineSquarePlatePanda[rabbitPos].setRabbitSpin = true;
        getCsNineSquarePlatePanda[rabbitPos].spin();

        _is_rabbit_spin = false;
        playSound_rabbitSpin();
    }

    /// <summary>
    /// Shows the prize lines and frames for one second, sends GAME_COMPLETE for the player, then
    /// resets the board.
    /// </summary>
    IEnumerator checkLineAndCallNext() {
        yield return new WaitForSeconds(0.5f);

        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
        yield return new WaitForSeconds(1);

        if (isPlayer()) {
            cs_net_sender_slots.getInstance.sendAction(ActionID.GAME_COMPLETE, 0, 0);    //----------------pro
        }

        initSlotState();
    }

    /// <summary>
    /// True only when every cell's _runState is at least 1; the first cell below that ends the
    /// scan.
    /// </summary>
    public override bool checkCanStop() {
        bool state = true;

        for (int i = 0; i < MAX_PLATE; i++) {
            int runState = getCsNineSquarePlatePanda[i]._runState;
            if (runState < 1) {
                state = false;
                break;
            }
        }
        return state;
    }

    /// <summary>
    /// The three arguments are creation indices, so 0, 1 and 2 name the cells placed at plate ids
    /// 0, 3 and 6; the cells act on the flag on their own.
    /// </summary>
    public override void stopSpinRow(int row1, int row2, int row3) {
        _curState = "stopSpinRow_手動停止軸";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        getCsNineSquarePlatePanda[row1]._isStopPressed = true;
        getCsNineSquarePlatePanda[row2]._isStopPressed = true;
        getCsNineSquarePlatePanda[row3]._isStopPressed = true;
    }

    /// <summary>
    /// Marks every cell not yet marked; cells already pressed are left as they are.
    /// </summary>
    public override void stopSpinAll() {
        _curState = "stopSpinAll_手動停止全部";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
    
        for (int i = 0; i < MAX_PLATE; i++) {
            if (!getCsNineSquarePlatePanda[i]._isStopPressed)
                getCsNineSquarePlatePanda[i]._isStopPressed = true;
        }
    }

    /// <summary>
    /// Lets each cell stop through its own stopByPlayer when the seat is left mid-spin.
    /// </summary>
    public override void leaveAndStopSpin() {
        for (int i = 0; i < MAX_PLATE; i++) {
            getCsNineSquarePlatePanda[i].stopByPlayer();
        }
    }

    /// <summary>
    /// Sets each cell's type; the background plays the free-spin animation for any type above zero
    /// and the normal one otherwise.
    /// </summary>
    protected override void setPlateType(int type) {
        for (int i = 0; i < MAX_PLATE; i++) {
            getCsNineSquarePlatePanda[i].setPlateType(type);
            if (type > 0)
                _slot_plateBg_panda[i].GetComponent<PackedSprite>().PlayAnim(0, (int)PlateType.freeSpin);
            else
                _slot_plateBg_panda[i].GetComponent<PackedSprite>().PlayAnim(0, (int)PlateType.normal);

        }
    }

    /// <summary>
    /// Turning free-spin mode off also clears _is_free_spin_special, so the next dealer-special
    /// cells run specialspin again.
    /// </summary>
    public override void setMainPlateType(bool type)
    {
        getCsNineSquarePrizeManager().hiddenAllSpecailFrame();
        if(type)
            setPlateType((int)PlateType.freeSpin);
        else
        {
            setPlateType((int)PlateType.normal);
            _is_free_spin_special = false;
        }
        
    }

    /// <summary>
    /// Clears _is_free_spin_special, the same as leaving free-spin mode, without changing the plate
    /// type.
    /// </summary>
    public override void setSpecailSpinState(bool state)
    {
        _is_free_spin_special = false;
    }

    /// <summary>
    /// Only acts while spinning. Turning fast spin on during a free spin starts the 0.85 s timer;
    /// turning it on otherwise sends FORCE_TO_COMPLETE at once. Both clear _isSpin so a second
    /// toggle does not repeat it, and turning it off cancels a pending timer.
    /// </summary>
    public override void setFastSpinState(bool enable) {
        _curState = "setFastSpinState = " + enable;
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        _isFastSpin = enable;

        if (_isSpin)
        {
            if (_isFastSpin && _is_free_spin) {
                StartCoroutine("fastSpinStop");
                _isSpin = false;
            }
            else if (_isFastSpin) {
                cs_net_sender_slots.getInstance.sendAction(ActionID.FORCE_TO_COMPLETE, 0, 0);    //-------------------------------------pro
                _isSpin = false;
            }
            else if (!_isFastSpin){
                StopCoroutine("fastSpinStop");
            }
        }
    }

    /// <summary>
    /// Started by name so StopCoroutine("fastSpinStop") in setFastSpinState can cancel it before
    /// the 0.85 s wait ends.
    /// </summary>
    protected override IEnumerator fastSpinStop() {
        _curState = "fastSpinStop";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
        yield return new WaitForSeconds(0.85f);
        cs_net_sender_slots.getInstance.sendAction(ActionID.FORCE_TO_COMPLETE, 0, 0);    //-----------------pro
    }

    /// <summary>
    /// Only the local player's seat plays the line-win sound; other seats stay silent.
    /// </summary>
    public override void playSound_winLine() {
        if (isPlayer()) {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
        }
    }
}
