/*
 * Reel manager for this 3x3 game. Each reel calls stop as it halts, and on the ninth call the
 * manager either starts the rabbit spin or ends the spin. Ending it runs the end-of-spin callback
 * once, broadcasts the result through GameStateSubject, and chooses a prize animation name, sounds
 * and a doll reaction from the result data. setPlateType switches reel backgrounds between normal
 * and fever frames, and playGetFeverAnimationThenSend is the coroutine for the fever trigger.
 */
using System.Collections;
using UnityEngine;

public class ThirteenbirdsSlotManager : cs_nineSquare_manager {
	protected override Vector3[] setLocalPlsition()
	{
		// Positions are row-major from top-left to bottom-right, 231 apart horizontally and 151
		// vertically, so index 4 is the center at the origin.
		return new Vector3[]{ new Vector3(-231f, 151f, 0f), new Vector3(0f, 151f, 0f), new Vector3(231f, 151f, 0f), new Vector3(-231f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(231f, 0f, 0f), new Vector3(-231f, -151f, 0f), new Vector3(0f, -151f, 0f), new Vector3(231f, -151f, 0f) };
	}

    //指定盤面開始停止動畫
    public override void stop()
    {
        // The reel-stop sound plays on every call; the count reaching 9 means all nine reels have
        // stopped.
        _stopCount++;
        playSound_reelStop();
        if (_stopCount >= 9)
        {
            _isSpin = false;
            if(! _is_rabbit_spin ){
                _curState = "stop__is_rabbit_spin";
                if (GameConfig.DEBUG) Debug.Log("_curState = " + _curState);

                // The counter is reset here, before the callback and any early return, so the next
                // spin counts from zero.
                _stopCount = 0;

                //[刷新畫面顯示]呼叫場景執行"stop"連帶所有牌全部停下後告知結算牌相關數值
                if (_spinEndCallback != null)
                {
                    _spinEndCallback(_slots_result_data);
                    // The callback is cleared after use so it fires at most once per registration.
                    _spinEndCallback = null;
                }

                // Seat -1 means nobody sits here, so the spin ends without a broadcast.
                if(_seat_id == -1){
                    return;
                }

                if(_slots_result_data == null){
                    Debug.Log("_slots_result_data = null");
                    return;
                }

                //[遊戲數值呼叫]設定遊戲狀態
                ArrayList _arrayList = new ArrayList();
                // Listeners of notify 999 read these by position: seat, win value, bell count,
                // star count.
                _arrayList.Add(_seat_id);
                _arrayList.Add(_slots_result_data.win_line_value);
                _arrayList.Add(_slots_result_data.bellCount);
                _arrayList.Add(_slots_result_data.starCount);
                GameStateSubject.Instance.SubjectNotify(999, _arrayList);
                if (GameConfig.DEBUG) Debug.Log("finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount + ",  bell : " + _slots_result_data.bellCount);

                //開啟遮罩以及判斷是否免費啟動
                if (_slots_result_data.win_line_number > 0 ||
                    _slots_result_data.win_line_value > 0 ||
                    _slots_result_data.bonus ||
                    _slots_result_data.scatter)
                {
                    // Only the local player's seat gets the happy doll reaction and the background
                    // music call.
                    if(isPlayer()){
                        cs_nineSquare_main.getInstance.getBackGround.GetComponent<ThirteenbirdsBackground>().PlayDollHappy();

                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                    }

                    // The cases are checked in order and the first match wins: five bells with
                    // bonus, five stars with scatter, overall types 1 to 13, jackpot, mega win,
                    // big win, free spin, bonus spin, the player's auto spin, then the plain case.
                    // Bonus with only four bells, for example, falls through to the later checks.
                    if (_slots_result_data.bonus && _slots_result_data.bellCount == 5)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________bonus");
                        _animation_name = "playGetFeverAnimationThenSend";
                        playSound_getFever();
                    }
                    else if (_slots_result_data.scatter && _slots_result_data.starCount == 5)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________free spin");
                        _animation_name = "playGetFeverAnimationThenSend";
                        playSound_getFever();
                    }
                    else if (_slots_result_data.overallType > 0 && _slots_result_data.overallType < 14)
                    {
                        //overall_type：
                        //1~8：輪盤
                        //9：組發財
                        //10：全大牌
                        //11：六條(不用)
                        //12：四條(不用)
                        //13：Full House(不用)
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);
                        _animation_name = "playOverallAnimationThenSend";
                        playSound_winLine();
                    }
                    else if (_slots_result_data.special_event == 1)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________JP");
                        _animation_name = "playFullPrizeAnimation";
                        changeState(3);//進入JackpopTrigger音效
                        playSound_winJackpot();
                    }
                    else if (_slots_result_data.special_event == 2)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________Mega Win");
                        _animation_name = "playFullPrizeAnimation";
                        changeState(5);//進入MegaWin音效
                        playSound_winLine();
                    }
                    else if (isBigWin())
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________Big Win");
                        _animation_name = "playFullPrizeAnimation";
                        changeState(2);//進入BigWin音效
                        playSound_winLine();
                    }
                    else if (_is_free_spin)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________free spining");
                        _animation_name = "playLinePrizeAnimationThenSend";
                        playSound_winLine();
                    }
                    else if (_is_bonus_spin)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________bonus_spin");
                        _animation_name = "playLinePrizeAnimationThenSend";
                        playSound_winLine();
                    }
                    else if (isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch == true)
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________auto spin");
                        _animation_name = "playLinePrizeAnimationThenSend";
                        playSound_winLine();
                    }
                    else
                    {
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________normal spin(沒特殊事件)");
                        _animation_name = "playFullPrizeAnimation";
                        if (isPlayer())
                        {
                            // Only this plain win case and the no-win case below send action 9
                            // from here, and only for the player's seat.
                            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);//_slots_result_data.net_index 當場景轉換則 linux會傳送錯誤請求關連參數
                            playSound_winLine();
                        }
                    }
                    // Set for every winning branch, including the non-player plain case that sends
                    // nothing.
                    _run_prize_animation = true;
                }
                else if(isPlayer()){
                    cs_nineSquare_main.getInstance.getBackGround.GetComponent<ThirteenbirdsBackground>().PlayDollSad();
                    cs_net_sender_slots.getInstance.sendAction(9, 0, 0);//_slots_result_data.net_index 當場景轉換則 linux會傳送錯誤請求關連參數
                }
            }
            else{
                // In the rabbit branch the result data must be present, since its rabbit reel
                // position selects which reel background switches to frame 2.
                if(isPlayer()){
                    cs_nineSquare_main.getInstance.getBackGround.GetComponent<ThirteenbirdsBackground>().PlayDollShock();
                }

                //改變白兔卷軸
                _slot_plateBg[_slots_result_data.rabbitReelPos].GetComponent<IconSprite>().SetFrame(2);

                //改變按鈕顏色 (請在此指定按鈕顏色改變之呼叫內容)
                GameStateSubject.Instance.SubjectNotify(1032, new ArrayList{ _seat_id });//告知選單釋放非屬searchLight按鈕顏色

                // Started by name, so it runs the coroutine method called rabbitSpin on this
                // component.
                StartCoroutine("rabbitSpin");
            }
        }
    }

    //設定滾輪半透明
    protected override void setPlateType(int type)
    {
        for(int i = 0; i < 9; i++){
            getCsNineSquarePlate[i].setPlateType(type);
            // A positive type shows background frame 1 on all nine reels. Zero or negative shows
            // frame 0 and also stops the fever effect on the background.
            if(type > 0){
                _slot_plateBg[i].GetComponent<IconSprite>().SetFrame(1);
            }
            else{
                _slot_plateBg[i].GetComponent<IconSprite>().SetFrame(0);
            }
        }
        if (type > 0){
        }
        else{
            cs_nineSquare_main.getInstance.getBackGround.GetComponent<ThirteenbirdsBackground>().StopEffectFever();
        }
    }

    /// <summary>
    /// fever開關啟動特效
    /// </summary>
    IEnumerator playGetFeverAnimationThenSend()
    {
        _curState = "playGetFeverAnimationThenSend";
        if (GameConfig.DEBUG) Debug.Log("_curState = " + _curState);

        // The sequence waits 0.1 s, shows the win lines and prize frames for 0.5 s, and hides
        // them. It then runs the player's notify and fever effect, and waits a final 1 s before
        // the coroutine ends.
        yield return new WaitForSeconds(0.1f);
        
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
        
        yield return new WaitForSeconds(0.5f);

        getCsNineSquareLineLayer().hiddenLine();
        getCsNineSquarePrizeManager().hiddenAllPrize_frame();

        if(isPlayer()){
            // The kind sent with notify 1034 is 1 for bonus, 2 for scatter only, and 0 for
            // neither; bonus wins when both are set.
            int tmp = 0;
            if(_slots_result_data.bonus){
                tmp = 1;
            }
            else if(_slots_result_data.scatter){
                tmp = 2;
            }

            ArrayList _arrayList2 = new ArrayList();
            _arrayList2.Add(_seat_id);
            _arrayList2.Add(tmp);
            _arrayList2.Add(_overallPlate);

            GameStateSubject.Instance.SubjectNotify(1034, _arrayList2);//停止選單上所有searchLight(光暈特效)

            cs_nineSquare_main.getInstance.getBackGround.GetComponent<ThirteenbirdsBackground>().PlayEffectFever();
        }

        yield return new WaitForSeconds(1f);
    }
}
