/*
 * Drives one nine-cell slot seat: it lays out the nine plates, spins them from a server result,
 * keeps locked cells still during respin or free-spin rounds, and picks the prize animation, sound
 * and state once every reel has stopped. runSlot(result) sets the end-of-spin callback, background
 * frame and lock state, then calls runSlot(frames) to start the reels. Each reel stop, and each
 * locked cell, calls stop(), which on the ninth call runs the win chain. Update starts queued
 * coroutines and counts frames for the win states. The done event goes to the server either from a
 * prize coroutine or from showLockFrameAndCallNext, and _callNextEvent decides which.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_moonRabbit_manager : cs_nineSquare_manager
{
    // ---------- 獎勵類型 ----------

    private const int REWARD_TYPE_RESPIN = 1;
    private const int REWARD_TYPE_FREESPIN = 2;
    private const int REWARD_TYPE_BONUS = 3;

    /// <summary>
    /// Lock-frame phase of the current round: NONE means no lock, IN means this result starts a
    /// respin or free spin and the frame is shown after the stop, and ING means a lock round is
    /// running and the locked cells do not spin.
    /// </summary>
    private const int LOCKFRAME_STATE_NONE = -1;
    private const int LOCKFRAME_STATE_IN = 1;
    private const int LOCKFRAME_STATE_ING = 2;

    /// <summary>
    /// When true, a prize coroutine or win state sends the next event, so showLockFrameAndCallNext
    /// must not send ACTION_DONE_EVENT.
    /// </summary>
    private bool _callNextEvent = false;
    private string _effectsound = string.Empty;
    /// <summary>
    /// Lock style passed to the prize manager: 1 for scatter or free spin, 0 for respin, and -1
    /// outside lock rounds, which also turns off the spin delay in callSpin.
    /// </summary>
    private int _rewardType = -1;
    private int _lockType = -1;
    private int[] _iconAnimPosAry = null;
    private int _lockFrameState = LOCKFRAME_STATE_NONE;
    /// <summary>
    /// Set when a result carries rabbitReelPos 254 and kept across rounds until a round with no
    /// lock state; while it is true, every ninth stop sends DOUBLE_PLAY_SLOT_SPIN with false.
    /// </summary>
    private bool _isReSpinBegin;

    // 鎖定位置
    private int[] _lockPosAry;

    // --------------------位移運算使用的===============================  
    private long[] bit_right =  { 0x01, 0x02, 0x04, 0x08,
                                 0x10,0x20, 0x40,0x80,
                                0x100};

	// --------------------背景圖===============================  
    private List<IconSprite> _backGroundSprites = new List<IconSprite>();

	/// <summary>
	/// Only the player's own seat collects the background sprites, so ChangeBackGround does nothing
	/// on other seats.
	/// </summary>
	protected override void Start()
	{
		if (isPlayer())
		{
			SaveBgIconSprite("_BgGroup/bg_straight_1");
			SaveBgIconSprite("_BgGroup/bg_straight_2");
			SaveBgIconSprite("_BgGroup/bg_up");
			SaveBgIconSprite("_BgGroup/bg_horizontal_1");
			SaveBgIconSprite("_BgGroup/bg_horizontal_2");
			SaveBgIconSprite("_BgGroup/bg_down");
			SaveBgIconSprite("_BgGroup/bg_left");
			SaveBgIconSprite("_BgGroup/bg_right");
		}
	}

	/// <summary>
	/// Looks up a child of the shared background by path and keeps its IconSprite; a missing child
	/// or component is skipped, so the list can hold fewer than eight sprites.
	/// </summary>
	private void SaveBgIconSprite(string path)
	{
		GameObject backGround = cs_nineSquare_main.getInstance.getBackGround;
		Transform bgTransform = backGround.transform.Find(path);

		if (bgTransform != null)
		{
			IconSprite iconSprite = bgTransform.GetComponent <IconSprite>();
			if (iconSprite != null)
			{
				_backGroundSprites.Add(iconSprite);
			}
		}
	}
	
	/// <summary>
	/// Sets every saved background sprite to the same frame; runSlot passes 0 for normal spins and
	/// 1 for free spins.
	/// </summary>
	private void ChangeBackGround(int index)
	{
		if (isPlayer())
		{
			for (int i = 0; i < _backGroundSprites.Count; i++)
			{
				_backGroundSprites[i].SetFrame(index);
			}
		}
	}

    /// <summary>
    /// Creates the nine plates from the prefab, places them on the grid and shows the starting
    /// symbols; start_frame must hold at least nine entries.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        string init_plate_debug = "初使盤面 = ";

        _curState = "initPlate";
        getCsNineSquarePrizeManager().seatID = _seat_id;

        if (GameConfig.DEBUG)
            Debug.Log("_curState = " + _curState);

        //取出台別資料
        if (cs_main.getInstance != null)
        {
            int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID(betID);
        }

        _overallPlate = GameObject.Find("prize_object");

        // Maps result index to grid cell in column order: index 1 uses cell 3, so it is placed at
        // LocalPlsition()[3], which is (-252, 18), and named plate_4.
        _plate_id = new int[]
        {
            0, 3, 6, 
            1, 4, 7, 
            2, 5, 8,
        };

        Vector3[] plate_local = setLocalPlsition();

        for (int i = 0; i < 9; i++)
        {
            init_plate_debug += start_frame[i] + ", ";
            GameObject a_plate = GameObject.Instantiate(obj) as GameObject;
            a_plate.transform.parent = gameObject.transform;
            a_plate.transform.localScale = new Vector3(1, 1, 1);
            a_plate.transform.localPosition = plate_local[_plate_id[i]];
            a_plate.transform.name = "plate_" + (_plate_id[i] + 1);
            _slot_plate[i] = a_plate;

            cs_nineSquare_plate plate = getPlateScript(i);

            // Symbol types start at 1 and frames at 0, and frame 13 is shown as frame 11: a start
            // value of 14 gives 13, which becomes 11.
            int plateIndex = start_frame[i] - 1;
            if (plateIndex == 13) plateIndex = 11;

            plate.initSlot(
                plateIndex,
                _plate_id[i] + 1,
                false);
            _cs_nineSquare_plate[i] = plate;

            setPlateBgByIndex(i);
        }

        if (GameConfig.DEBUG)
            Debug.LogWarning(init_plate_debug);

        if (isPlayer())
        {
            // Only the player's seat has its parent moved to the origin.
            gameObject.transform.parent.transform.localPosition = Vector3.zero;
        }
    }

    protected override Vector3[] setLocalPlsition()
    {
        return LocalPlsition();
    }

    /// <summary>
    /// Cell positions in row order, 225 units apart across and 155 down, with the centre cell at
    /// (-27, 18).
    /// </summary>
    private static Vector3[] LocalPlsition()
    {
        Vector3[] plate_local = new Vector3[]
        {
            new Vector3(-252, 173, 0), //plate 1
            new Vector3(-27, 173, 0),  //plate 2
            new Vector3(198, 173, 0),  //plate 3
            new Vector3(-252, 18, 0),  //plate 4  
            new Vector3(-27, 18, 0),   //plate 5
            new Vector3(198, 18, 0),   //plate 6
            new Vector3(-252, -137, 0), //plate 7
            new Vector3(-27, -137, 0),  //plate 8
            new Vector3(198, -137, 0),  //plate 9
        };
        return plate_local;
    }

    /// <summary>
    /// Each plate's script is cast to cs_goldenPig_plate and given the range 0 to 12 before use, so
    /// a prefab without that type fails here.
    /// </summary>
    protected override cs_nineSquare_plate getPlateScript(int index)
    {
        cs_nineSquare_plate a_plate = _slot_plate[index].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
        (a_plate as cs_goldenPig_plate).SetRange(0, 12);
        return a_plate;
    }

    /// <summary>
    /// Starts a queued prize coroutine by name once, then advances the current win state by one
    /// frame each Update.
    /// </summary>
    protected override void Update()
    {
        if (_run_prize_animation)
        {
            _run_prize_animation = false;
            if (_animation_name != string.Empty)
                StartCoroutine(_animation_name);
        }

        switch (_state)
        {
            case STATE_WIN_BIG:
                // If the result also has an overall type from 1 to 16, the big win coin starts on
                // the first frame; otherwise it starts after a count of 100 frames.
                if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType <= 16)
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        StartCoroutine(playBigWinCoin(isPlayer()));
                    }
                }
                else if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("顯示 big win");
                        StartCoroutine(playBigWinCoin(isPlayer()));
                    }
                }
                break;

            case STATE_WIN_MEGAWIN:
                if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType <= 16)
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        StartCoroutine(playMegaWinCoin(isPlayer()));
                    }
                }
                else if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("顯示 mega win");
                        StartCoroutine(playMegaWinCoin(isPlayer()));
                    }
                }
                break;

            case STATE_WIN_JACKPOT:
                // The jackpot coin waits only 15 frames, while grand, major and minor wait 100.
                if (_state_frame < 15)
                {
                    _state_frame += 1;
                    if (_state_frame >= 15)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("顯示 Jackpot");
                        StartCoroutine(playJackpotCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_GRAND:
                if (_state_frame < 100)
                {
                    _state_frame += 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("顯示 grand win");
                        StartCoroutine(playGrandCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_MAJOR:
                if (_state_frame < 100)
                {
                    _state_frame += 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("顯示 major win");
                        StartCoroutine(playMajorCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_MINOR:
                if (_state_frame < 100)
                {
                    _state_frame += 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("顯示 minor win");
                        StartCoroutine(playMinorCoin(isPlayer()));
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Clears the lock position, lock type, next-event flag and effect sound, and restores every
    /// plate's scale to one; _lockFrameState and _isReSpinBegin are not reset here.
    /// </summary>
    public override void initSlotState()
    {
        base.initSlotState();

        _lockPosAry = null;
        _lockType = -1;

        _callNextEvent = false;
        _effectsound = string.Empty;

        for (int i = 0; i < _slot_plate.Length; i++)
        {
            _slot_plate[i].gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 設置盤面
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        // Prepares a round from the server result and then starts the reels.
        _curState = "runSlot_設置盤面";

        if (GameConfig.DEBUG)
            Debug.Log("_curState = " + _curState);
        
        _slots_result_data = null;
        _slots_result_data = slots_result_data;
        _is_free_spin = free_spin;
        _is_bonus_spin = bonus_spin;

        initSlotState();


		// The end-of-spin callback follows free-spin and jackpot: normal, jackpot, free spin, or
		// jackpot during free spin.
		if (_is_free_spin == false)
		{
			_spinEndCallback = onSpinComplete;
        	if (slots_result_data.special_event == cs_main.SPECIAL_EVENT_JACKPOT)
			{
            	_spinEndCallback = onJackpotSpinComplete;
			}

			ChangeBackGround(0);
		}
		else
		{
			_spinEndCallback = onFreeSpinComplete;
        	if (slots_result_data.special_event == cs_main.SPECIAL_EVENT_JACKPOT)
			{
            	_spinEndCallback = onJackpotFreeSpinComplete;
			}
			ChangeBackGround(1);
		}

        // Turns symbol types into frames in the same way as initPlate.
        int[] start_frame = new int[slots_result_data.source_symbol_types.Length];
        for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
        {
            var frameVal = slots_result_data.source_symbol_types[i] - 1;
            if (frameVal == 13) frameVal = 11;
            start_frame[i] = frameVal;
        }

        // The lock state is set from the result. A rabbit position from 0 to 8 or a scatter starts
        // a lock (IN). Position 254 or a free spin continues one (ING). Anything else has no lock.
        _lockFrameState = LOCKFRAME_STATE_NONE;
        getCsPrizeManager().HideLockFrame();

        // 先判斷是否中掛
        if ((_slots_result_data.rabbitReelPos >= 0 && _slots_result_data.rabbitReelPos < 9) || _slots_result_data.scatter)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("<b><size=14><color=#FF6600> 中respin/freespin </color></size></b>");
            }
            _lockFrameState = LOCKFRAME_STATE_IN;
            // A scatter locks with type 1 and a rabbit position locks with type 0.
            _lockType = _slots_result_data.scatter ? 1 : 0;
            _lockPosAry = GetLockPos(slots_result_data);

        }
        else if (_slots_result_data.rabbitReelPos == 254 || _is_free_spin)   // 254這個值是表示在freespin中會出現的值
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("<b><size=14><color=#FF6600> respin/freespin ing </color></size></b>");
            }
            // In a continuing lock round the frame is shown at once without animation, and the
            // locked cells are known before the reels start.
            _lockFrameState = LOCKFRAME_STATE_ING;

            if (_slots_result_data.rabbitReelPos == 254)
            {
                _isReSpinBegin = true;
                ArrayList spinArgs = new ArrayList();
                spinArgs.Add(_seat_id);
                spinArgs.Add(true);
                GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_SPIN, spinArgs);
            }
            _lockPosAry = GetLockPos(slots_result_data);
            _lockType = _is_free_spin ? 1 : 0;

            getCsPrizeManager().ShowLockFrame(_lockPosAry, _lockType, false);
        }
        else
        {   
            // A round with no lock state ends the respin run, so stop() stops sending the spin-end
            // notice.
            if (_isReSpinBegin)
            {
                _isReSpinBegin = false;
            }

            if (GameConfig.DEBUG)
            {
                Debug.Log("<b><size=14><color=#FF6600> 無狀態 </color></size></b>");
            }
        }

        runSlot(start_frame, null, null);
    }

    /// <summary>
    /// Returns the plate indexes to lock. A scatter returns the scatter locations directly. A
    /// respin reward with ShowDataA 101 or 2 reads the ShowDataB bit mask. Any other case returns
    /// an empty array.
    /// </summary>
    private int[] GetLockPos(cs_slots_result_data slots_result_data)
    {
        if (slots_result_data.scatter)
            return slots_result_data.win_scatter_data.loc;

        int[] lockPos = new int[9];
        // The rest reads the _slots_result_data field, which runSlot has already set to the same
        // result.
        if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == REWARD_TYPE_RESPIN)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("ShowType A = " + _slots_result_data.ShowDataA[0] + ", ShowType B = " + _slots_result_data.ShowDataB[0]);
            }
            switch (_slots_result_data.ShowDataA[0])
            {
                case 101:   // 單行
                case 2:
                    // Bit i of ShowDataB marks plate i: a value of 0x05 locks plates 0 and 2, and
                    // bits above 0x100 are ignored.
                    for (int i = 0; i < bit_right.Length; i++)
                    {
                        if ((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0)
                        {
                            lockPos[i] = 1;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        string lockPosDebug = "showType鎖定位置 = ";
        List<int> resultList = new List<int>();
        for (int i = 0; i < lockPos.Length; i++)
        {
            if (lockPos[i] == 1)
            {
                resultList.Add(i);
                lockPosDebug += i + ", ";
            }
        }
        if (GameConfig.DEBUG)
            Debug.LogWarning("GetLockPos " + lockPosDebug);

        return resultList.ToArray();
    }

    /// <summary>
    /// 開始轉動
    /// </summary>
    public override void runSlot(int[] final_plate, int[] prize_line, int[] prize_pos)
    {
        // Sets each plate's end frame and spins all plates except the locked ones.
        _curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";

        if (GameConfig.DEBUG)
            Debug.Log("_curState = " + _curState);

        if (isPlayer())
            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);

        for (int i = 0; i < 9; i++)
        {
            getCsNineSquarePlate[i]._endFrame = final_plate[i];
            // A locked plate never spins and counts as stopped at once through stop(), so the
            // nine-stop count still completes.
            if (_lockFrameState == LOCKFRAME_STATE_ING)
            {
                bool alreadyPos = false;
                for (int j = 0; j < _lockPosAry.Length; j++)
                {
                    if (i == _lockPosAry[j])
                    {
                        alreadyPos = true;
                        break;
                    }
                }
                if (alreadyPos) stop();
                else StartCoroutine("callSpin", i);
            }
            else StartCoroutine("callSpin", i);
        }
        _isSpin = true;
        // In fast-spin mode a coroutine is also started to stop the reels early.
        if (_isFastSpin)
            StartCoroutine("fastSpinStop");
    }

    /// <summary>
    /// Spins one plate, after half a second in lock rounds and with a zero wait otherwise, so even
    /// the normal start comes a frame later.
    /// </summary>
    protected IEnumerator callSpin(int index)
    {
        float delayTime = 0;
        if (_lockType != -1)
        {
            delayTime = 0.5f;
        }
        yield return new WaitForSeconds(delayTime);
        getCsNineSquarePlate[index].spin();
    }

    /// <summary>
    /// 停止轉動
    /// </summary>
    public override void stop()
    {
        // Each call counts one stopped reel; the round is settled only on the ninth, and the count
        // then returns to zero.
        _stopCount++;
        playSound_reelStop();
        if (_stopCount >= 9)
        {
            _isSpin = false;
            _curState = "stop_spin";
            _stopCount = 0;

            // The end-of-spin callback runs once and is cleared, before the seat and result
            // checks.
            if (_spinEndCallback != null)
            {
                _spinEndCallback(_slots_result_data);
                _spinEndCallback = null;
            }

            // A seat id of -1 stops after the callback, so no notices, states or sounds follow.
            if (_seat_id == -1)
                return;

            if (_slots_result_data == null)
            {
                Debug.Log("_slots_result_data = null");
                return;
            }

            // 告訴cs_tower_of_treasure_manager(sub)，遊戲狀態結束
            if (_isReSpinBegin)
            {
                ArrayList spinArgs = new ArrayList();
                spinArgs.Add(_seat_id);
                spinArgs.Add(false);
                GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_SPIN, spinArgs);
            }

            // Tells listeners the line win value and the bell and star counts for this seat.
            ArrayList betArgs = new ArrayList();
            betArgs.Add(_seat_id);
            betArgs.Add(_slots_result_data.win_line_value);
            betArgs.Add(_slots_result_data.bellCount);
            betArgs.Add(_slots_result_data.starCount);

            GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_UPDATA_BET1, betArgs);

            if (GameConfig.DEBUG)
            {
                Debug.Log("finish spin, win_line_value = " +
                    _slots_result_data.win_line_value + ",   " +
                    "star :" + _slots_result_data.starCount + ",  " +
                    "bell : " + _slots_result_data.bellCount);
            }

            // The state goes back to no-win before the new result is settled, and computePlate
            // hands the result to the prize manager before doPrizeAnimation reads its groups.
            changeState(STATE_WIN_NO);

            computePlate();

            // Only the first matching case applies, in this order: bonus, scatter, overall type,
            // jackpot, mega win, grand, major, minor, big win, free spin, auto spin, then normal.
            if (_slots_result_data.bonus)
            {
                //碰撞到bonus
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________bonus");
                }
                _animation_name = "playBonusAnimationThenSend";
                _effectsound = "effect_slot_feverGet";
                _run_prize_animation = true;
                _callNextEvent = true;
            }
            else if (_slots_result_data.scatter)
            {
                // A scatter only sets a sound; it leaves _callNextEvent false, so
                // showLockFrameAndCallNext decides when the done event is sent.
                _effectsound = "effect_slot_feverGet";
            }
            else if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType <= 16 &&
                     _slots_result_data.overallType != 7 && _slots_result_data.overallType != 8 && _slots_result_data.overallType != 9)
            {
                //碰撞到OverallType
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);
                }
                _animation_name = "playOverallAnimationThenSend";
                _effectsound = CheckWinSound();
                _run_prize_animation = true;
                _callNextEvent = true;
            }
            else if (_slots_result_data.special_event == cs_main.SPECIAL_EVENT_JACKPOT)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________JP");
                }
                // The win states here start their coin effects from Update after the frame count,
                // and _callNextEvent stops the plain done event from being sent.
                changeState(STATE_WIN_JACKPOT);
                _effectsound = "effect_slot_overall";
                _callNextEvent = true;
            }
            else if (_slots_result_data.special_event == cs_main.SPECIAL_EVENT_MEGA_WIN)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________Mega Win");
                }
                changeState(STATE_WIN_MEGAWIN);
                _effectsound = CheckWinSound();
                _callNextEvent = true;
            }
            else if (_slots_result_data.special_event == cs_main.SPECIAL_EVENT_GRAND) //大獎
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________機台JP1");
                }
                changeState(STATE_WIN_GRAND);
                _effectsound = "effect_slot_overall";
                _callNextEvent = true;

                if (isPlayer())
                    GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_64_GRAND, null);

            }
            else if (_slots_result_data.special_event == cs_main.SPECIAL_EVENT_MAJOR) //特獎
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________機台JP2");
                }
                changeState(STATE_WIN_MAJOR);
                _effectsound = "effect_slot_overall";
                _callNextEvent = true;

                if (isPlayer())
                    GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_64_MAJOR, null);

            }
            else if (_slots_result_data.special_event == cs_main.SPECIAL_EVENT_MINOR) //小獎
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________機台JP3");
                }
                changeState(STATE_WIN_MINOR);
                _effectsound = "effect_slot_overall";
                _callNextEvent = true;

                if (isPlayer())
                    GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_64_MINOR, null);

            }
            else if (isBigWin())
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________Big Win");
                }
                changeState(STATE_WIN_BIG);
                _effectsound = CheckWinSound();

                _run_prize_animation = true;
                _callNextEvent = true;
            }
            else if (_is_free_spin)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________free spining");
                }
                _effectsound = CheckWinSound();
            }
            else if ((isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch))
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________auto spin");
                }
                _effectsound = CheckWinSound();
            }
            else
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("neneSquare________________normal spin(沒特殊事件)");
                }
                _effectsound = CheckWinSound();
            }

            // Only the player hears the effect, and a sound name also calls
            // closeBGMusicVol(false).
            if (isPlayer() && _effectsound != string.Empty)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound(_effectsound, false);
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            }

            doPrizeAnimation();

            // Prize icons and the lock frame or done event run after every case, including bonus
            // and overall.
            StartCoroutine("showLockFrameAndCallNext");
        }
    }

    /// <summary>
    /// Waits 1.7 seconds for the bonus animation, then the player's seat sends the done event.
    /// </summary>
    protected virtual IEnumerator playBonusAnimationThenSend()
    {
        if (GameConfig.DEBUG)
            Debug.Log("playBonusAnimationThenSend");

        yield return new WaitForSeconds(1.7f);

        if (isPlayer())
            cs_net_sender_slots.getInstance.sendAction(cs_main.ACTION_DONE_EVENT, 0, 0);
    }

    protected virtual IEnumerator playFreeSpinAnimationThenSend()
    {
        yield break;
    }

    protected override IEnumerator playFullPrizeAnimation()
    {
        yield break;
    }

    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        yield break;
    }

    /// <summary>
    /// Shows the overall prize for 2.5 seconds after a 2 second wait. The player's seat uses a
    /// notice and other seats call the prize manager. Afterwards it moves to mega win or big win,
    /// or the player sends the done event.
    /// </summary>
    IEnumerator playOverallAnimationThenSend()
    {
        _curState = "playOverallAnimationThenSend";

        if (GameConfig.DEBUG)
            Debug.Log("_curState = " + _curState);

        yield return new WaitForSeconds(2.0f);

        int type = _slots_result_data.overallType;

        if (GameConfig.DEBUG)
            Debug.Log("_______________中獎_seatID = " + _seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);


        if (isPlayer())
        {
            ArrayList arg = new ArrayList();
            arg.Add(_seat_id);
            arg.Add(type);
            arg.Add(_overallPlate);

            GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_OVERALL, arg);
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall", false);
        }
        else
        {
            getCsNineSquarePrizeManager().showOverall(type, _overallPlate);
        }

        yield return new WaitForSeconds(2.5f);
        if (isPlayer())
            GameStateSubject.Instance.SubjectNotify(GameStateSubject.DOUBLE_PLAY_SLOT_HIDE_OVERALL, null);
        else
            getCsNineSquarePrizeManager().hideOverall();

        if (_slots_result_data.special_event == cs_main.SPECIAL_EVENT_MEGA_WIN)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________" +
                    "Mega Win");
            }
            // The mega or big win state then runs through Update, and this coroutine sends no done
            // event in those cases.
            changeState(STATE_WIN_MEGAWIN);
        }
        else if (isBigWin())
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("neneSquare________________" +
                    "Big Win");
            }
            changeState(STATE_WIN_BIG);
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
            }
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(cs_main.ACTION_DONE_EVENT, 0, 0);
                if (GameConfig.DEBUG)
                    Debug.Log("!!!!!!!!!!!!!!!中獎_seatID = " + _seat_id + "!!!!!!!!!!!!!!!自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
        }
    }

    /// <summary>
    /// 顯示挑框及下一個事件( 結尾 _run_prize_animation = true | _animation_name = 動畫名 |  || _callNextEvent = true || )
    /// </summary>
    IEnumerator showLockFrameAndCallNext()
    {
        // When a lock starts, the frame is shown with animation for 1.5 seconds, and the done
        // event is sent only if no prize animation is named and no later event is pending.
        if (_lockFrameState == LOCKFRAME_STATE_IN)
        {
            getCsPrizeManager().ShowLockFrame(_lockPosAry, _lockType, true);
            yield return new WaitForSeconds(1.5f);
            if (isPlayer() && _animation_name == string.Empty && !_callNextEvent)
            {
                cs_net_sender_slots.getInstance.sendAction(cs_main.ACTION_DONE_EVENT, 0, 0);
            }
        }
        else
        {
            // Without a new lock, a line win adds a 1.5 second pause before the done event, and a
            // round with no win sends it at once.
            if (_slots_result_data.win_line_value > 0)
                yield return new WaitForSeconds(1.5f);

            if (isPlayer() && !_callNextEvent)
            {
                cs_net_sender_slots.getInstance.sendAction(cs_main.ACTION_DONE_EVENT, 0, 0);
            }
        }
    }

    protected override void setPlateType(int type)
    {
    }

    void computePlate()
    {
        getCsPrizeManager().computePlate(_slots_result_data);
    }

    /// <summary>
    /// Shows icon effects for each prize group that has children, numbering only the non-empty
    /// groups: with group sizes 0, 2 and 1, the second group gets 1 and the third gets 2.
    /// </summary>
    private void doPrizeAnimation()
    {
        cs_moonRabbit_prize_manager csToBPrizeM = getCsPrizeManager();
        int PrizeCnt = csToBPrizeM.prizeGroup.Length;
        int starNo = 1;
        for (int i = 0; i < PrizeCnt; i++)
        {
            if (csToBPrizeM.prizeGroup[i].transform.childCount > 0)
            {
                showIconEffect(csToBPrizeM.prizeGroup[i], starNo);
                starNo++;
            }
        }
    }
    
    /// <summary>
    /// The plate index is read from the sixth character of each child's name, so a child whose name
    /// has 3 at that place maps to plate 3; only a single digit is read, and int.Parse throws if it
    /// is not a digit.
    /// </summary>
    private void showIconEffect(GameObject prizeGroup, int starNo)
    {
        int cnt = prizeGroup.transform.childCount;
        Transform child;
        int selectIconID;
        int frame = -1;

        cs_moonRabbit_prize_manager csToBPrizeM = getCsPrizeManager();

        for (int j = 0; j < cnt; j++)
        {
            child = prizeGroup.transform.GetChild(j);
            selectIconID = int.Parse(child.name.Substring(5, 1));
            // The frame follows the same rule as initPlate, where frame 13 is shown as 11.
            frame = _slots_result_data.source_symbol_types[selectIconID] - 1;
            if (frame == 13) frame = 11;
            csToBPrizeM.showIconEffect(selectIconID, _slot_plate[selectIconID], starNo, frame);
        }
    }

    /// <summary>
    /// Returns null if the seat's prize manager is not a cs_moonRabbit_prize_manager, and callers
    /// use the result without checking.
    /// </summary>
    private cs_moonRabbit_prize_manager getCsPrizeManager()
    {
        return getCsNineSquarePrizeManager() as cs_moonRabbit_prize_manager;
    }

    //每一局結果都會去計算,再由背景決定要不要撥放音效,
    private string CheckWinSound()
    {
        // Other seats always get no sound. A win with five or more lines gets the many-line sound,
        // a smaller win gets the other win sound, and no win gets an empty name, so stop() plays
        // nothing.
        if (isPlayer())
        {
            //贏分大於0
            if (_slots_result_data.win_line_value > 0)
            {
                //贏的條線大於等於5條
                if (_slots_result_data.win_line_number >= 5)
                {
                    return "slot_many_line";
                }
                else
                {
                    return "effect_slot_super_eight_win";
                }
            }
            else
            {
                return string.Empty;
            }
        }
        return string.Empty;
    }


    /// <summary>
    /// The mega win sound plays and stops only on the player's own seat.
    /// </summary>
    public override void playSound_winMegaWin()
    {
        if (isPlayer())
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
    }

    public override void stopSound_winMegaWin()
    {
        if (isPlayer())
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
    }

}
