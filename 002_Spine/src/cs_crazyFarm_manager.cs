/*
 * Drives a nine-cell slot board for one seat. It builds the nine reel plates, spins them from a
 * server result, counts reel stops, then picks one follow-up presentation and reports back to the
 * server. runSlot(cs_slots_result_data) resets per-spin state, chooses the end-of-spin callback
 * and background frame, and decides which cells stay locked; runSlot(int[]) then spins only the
 * unlocked reels. When all nine reels have stopped, stop() notifies listeners, computes prizes,
 * sets _animation_name, _state or a sound, and starts showLockFrameAndCallNext. Update() then
 * starts the named coroutine and counts frames for the win states; the background sprites and
 * jackpot tweens cached in Start() exist only for the local player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// crazy farm
/// </summary>
public class cs_crazyFarm_manager : cs_nineSquare_manager {
    //const
    const int REWARD_TYPE_RESPIN = 1;
    const int REWARD_TYPE_FREESPIN = 2;
    const int REWARD_TYPE_BONUS = 3;

    /// <summary>
    /// Lock-frame phases: NONE means no lock, IN means stop() found a newly won respin or free spin
    /// and showLockFrameAndCallNext shows the frame, and ING means a lock carries into the current
    /// spin so locked reels do not spin.
    /// </summary>
    const int LOCKFRAME_STATE_NONE = -1;
    const int LOCKFRAME_STATE_IN = 1;
    const int LOCKFRAME_STATE_ING = 2;

    //var
    private bool _callNextEvent = false;
    private int _lockFrameState = LOCKFRAME_STATE_NONE;
    private int[] _iconAnimPosAry = null;
    /// <summary>
    /// Chosen in stop() and played only when it is not empty; CheckWinSound returns empty for other
    /// seats or when nothing is won.
    /// </summary>
    private string _effectsound = string.Empty;  //先暫存動畫中音樂停下來

    /// <summary>
    /// Set when a result carries rabbitReelPos 254 and cleared by a later result with rabbitReelPos
    /// of 9 or more and no scatter; while it is set, every full stop sends FortuneBoardUpdate with
    /// false.
    /// </summary>
    private bool _isReSpinBegin;    //現在是否狀態屬於respin

    private int _rewardType = -1;
    /// <summary>
    /// Board indexes 0..8 to keep locked, from GetLockPos. _lockType is 0 or 1 when passed to
    /// ShowLockFrame, and -1 when there is no lock; callSpin adds a 0.5 s delay whenever it is not
    /// -1.
    /// </summary>
    private int[] _lockPosAry = null;
    private int _lockType = -1;

    /// <summary>
    /// One bit per board position: bit i of ShowDataB[0] marks position i. For example,
    /// ShowDataB[0] = 5 (binary 101) marks positions 0 and 2.
    /// </summary>
    private long[] bit_right = { 1, 2, 4, 8, 16, 32, 64, 128, 256 };  

    /// <summary>
    /// Filled by Start in the order the paths are listed; missing objects are skipped, so the count
    /// can be below eight.
    /// </summary>
    private List<IconSprite> _backGroundSprites = new List<IconSprite>();

    private TweenRotation _bladeAnima;
    /// <summary>
    /// Four number tweens indexed by the type given to PlayMjpAnima (0..3, used for special_event
    /// 5..8).
    /// </summary>
    private TweenScale[] _mjpScaleAnimas = new TweenScale[4];
    /// <summary>
    /// start();
    /// </summary>
    protected override void Start()
    {
        // Background lookups run only for the local player, so _bladeAnima and _mjpScaleAnimas
        // stay null for other seats; every method that uses them checks isPlayer() first.
        if (isPlayer()) {
            var backObj = cs_nineSquare_main.getInstance.getBackGround;

            SaveBgIconSprite("_BgGroup/bg_straight_1", backObj);
            SaveBgIconSprite("_BgGroup/bg_straight_2", backObj);
            SaveBgIconSprite("_BgGroup/bg_up", backObj);
            SaveBgIconSprite("_BgGroup/bg_horizontal_1", backObj);
            SaveBgIconSprite("_BgGroup/bg_horizontal_2", backObj);
            SaveBgIconSprite("_BgGroup/bg_down", backObj);
            SaveBgIconSprite("_BgGroup/bg_left", backObj);
            SaveBgIconSprite("_BgGroup/bg_right", backObj);

            // For languages other than the two Chinese settings, the num label under each bg_i
            // child of mjpBg is moved to (-70, 46).
            if (Localization.language != "Chinese" && Localization.language != "Simplified") {
                var mjp = backObj.transform.Find("_BgGroup/mjpBg");
                if (mjp != null) {
                    for (int i = 0; i < mjp.childCount - 1; i++) {
                        var numObj = mjp.transform.Find(string.Format("bg_{0}/num", i));
                        numObj.localPosition = new Vector3(-70, 46, 0);
                    }
                }
            }

            // Caches one TweenScale for each of bg_0..bg_3 and the blade rotation tween so
            // PlayMjpAnima and StopMjpAnima can toggle them without searching again.
            for (int i = 0; i < _mjpScaleAnimas.Length; i++) {
                _mjpScaleAnimas[i] = backObj.transform.Find(string.Format("_BgGroup/mjpBg/bg_{0}/num", i)).GetComponent<TweenScale>();
            }
            _bladeAnima = backObj.transform.Find("_BgGroup/Farm/blade").GetComponent<TweenRotation>();
        }
    }

    /// <summary>
    /// Adds the IconSprite found at path under bgRoot only if both the child and the component
    /// exist, so a missing path is ignored.
    /// </summary>
    void SaveBgIconSprite(string path, GameObject bgRoot) {
        var iconGo = bgRoot.transform.Find(path);
        if (iconGo != null) {
            var sprite = iconGo.GetComponent<IconSprite>();
            if (sprite != null) {
                _backGroundSprites.Add(sprite);
            }
        }
    }

    /// <summary>
    /// Sets every cached background sprite to the same frame; runSlot passes 0 for a normal spin
    /// and 1 for a free spin. Other seats return at once because they have no cached sprites.
    /// </summary>
    void ChangeBackGround(int index) {
        if (isPlayer() == false) return;

        for (int i = 0; i < _backGroundSprites.Count; i++) {
            _backGroundSprites[i].SetFrame(index);
        }
    }

    #region public
    /// <summary>
    /// 初始化盤面
    /// </summary>
    /// <param name="obj"> 盤面gameObject </param>
	/// <param name="start_frame"> 起始動畫名 </param>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        string debugLog = "初使盤面 = ";

        // _curState only records the current step for the debug logs.
        _curState = "initPlate";
        getCsNineSquarePrizeManager().seatID = this._seat_id;

        if (GameConfig.DEBUG) UnityEngine.Debug.Log("_curState = " + _curState);

        if (cs_main.getInstance != null)
        {
            // The slot id comes from the table's current bet id, looked up in the XML data.
            int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        }

        // 宣告盤面物件
        _overallPlate = GameObject.Find("prize_object");

        // 宣告左中右轉輪轉動對應
        _plate_id = new int[] {0, 3, 6,
							   1, 4, 7,
							   2, 5, 8};

        // 宣告盤面位置表
        Vector3[] plate_local_positions = setLocalPlsition();

        // 依序宣告 9 個盤面
        for (int i = 0; i < 9; i++)
        {
            // start_frame must hold at least nine values, indexed in the same column order as
            // _plate_id.
            debugLog += start_frame[i] + ", ";
            // 生成並初始化
            GameObject temp_plate = UnityEngine.Object.Instantiate(obj) as GameObject;
            temp_plate.transform.parent = gameObject.transform;
            temp_plate.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Slot i goes to grid cell _plate_id[i]. The grid is stored by rows, so slots 0..2
            // fill the left column from top to bottom and slots 3..5 fill the middle one. For
            // example, i = 1 goes to cell 3 at (-252, 18) and is named plate_4.
            temp_plate.transform.localPosition = plate_local_positions[_plate_id[i]];
            temp_plate.transform.name = "plate_" + (_plate_id[i] + 1);

            _slot_plate[i] = temp_plate;

            // 轉輪腳本
            cs_nineSquare_plate temp_nineSquare_plate = getPlateScript(i);
            // Symbol types start at 1 and frames at 0, so type 14 gives frame 13, which is then
            // drawn as frame 11.
            int frame = start_frame[i] - 1;
            if (frame == 13)  //避免超過 上下圖的總frame
            {
                frame = 11;
            }
            // Runs after getPlateScript has set the plate's frame range to 0..12, so the start
            // frame is set within that range.
            temp_nineSquare_plate.initSlot(frame, _plate_id[i] + 1, false);
            _cs_nineSquare_plate[i] = temp_nineSquare_plate;

            this.setPlateBgByIndex(i);   //設置背景圖
        }
        if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning(debugLog);

        // Only the local player's board parent is moved back to the origin.
        if (isPlayer()) this.transform.parent.transform.localPosition = Vector3.zero;
    }

    #endregion







    #region protected function


    /// <summary>
    /// Returns a 3x3 grid stored by rows: x is -252, -27 or 198 (225 apart) and y is 173, 18 or
    /// -137 (155 apart).
    /// </summary>
    protected override Vector3[] setLocalPlsition()
    {
        return LocalPlsition();
    }

    private static Vector3[] LocalPlsition()
    {
        Vector3[] plate_local_positions = {
			new Vector3( -252f, 173f, 0f ), new Vector3( -27f, 173f, 0f ), new Vector3( 198f, 173f, 0f ),
			new Vector3( -252f,  18f, 0f ), new Vector3( -27f,  18f, 0f ), new Vector3( 198f,  18f, 0f ),
			new Vector3( -252f, -137f, 0f ), new Vector3( -27f, -137f, 0f ), new Vector3( 198f, -137f, 0f )
		};
        return plate_local_positions;
    }

    protected override cs_nineSquare_plate getPlateScript(int index)
    {
        // Finds the plate script anywhere under the slot object and limits its frames to 0..12
        // before returning it.
        cs_nineSquare_plate temp_cs_nineSquare_plate = _slot_plate[index].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
        (temp_cs_nineSquare_plate as cs_goldenPig_plate).SetRange(0, 12);
    
        return temp_cs_nineSquare_plate;
    }


    /// <summary>
    /// 每禎跑 updata
    /// </summary>
    protected override void Update()
    {
        //如果動畫名字不是空值，開啟動畫協程
        if (_run_prize_animation)
        {
            // The flag is cleared before the coroutine starts, so each request starts it once.
            // Because the coroutine is started by name, the name must match a coroutine method
            // such as playBonusAnimationThenSend.
            _run_prize_animation = false;
            if (_animation_name != string.Empty)
            {
                StartCoroutine(_animation_name);
            }
        }

        //各中獎事件的動畫刷新讀秒效果
        switch (_state)
        {
            case STATE_WIN_BIG: //大獎
                // These counters run per frame, not per second. With overallType outside 1..16,
                // playBigWinCoin starts on the 100th Update. With an overall animation (1..16),
                // the coin effect starts on the first Update after the state is set, because
                // playOverallAnimationThenSend has already spent about 4.5 s.
                if (_slots_result_data.overallType < 1 || _slots_result_data.overallType > 16)
                {
                    if (_state_frame < 100)
                    {
                        _state_frame = _state_frame + 1;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 big win");
                            this.StartCoroutine(this.playBigWinCoin(isPlayer()));
                        }
                    }
                }
                else  //如果有大獎動畫，則讀秒數短一些
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        this.StartCoroutine(this.playBigWinCoin(isPlayer()));
                    }
                }
                break;

            case STATE_WIN_MEGAWIN: //超級獎
                if (_slots_result_data.overallType < 1 || _slots_result_data.overallType > 16)
                {
                    if (_state_frame < 100)
                    {
                        _state_frame = _state_frame + 1;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 mega win");
                            this.StartCoroutine(this.playMegaWinCoin(isPlayer()));
                        }
                    }
                }
                else  //如果有大獎動畫，則讀秒數短一些
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        this.StartCoroutine(this.playMegaWinCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_JACKPOT: //超級大獎
                // The jackpot waits only 15 frames and has no overall shortcut.
                if (_state_frame < 15)
                {
                    _state_frame = _state_frame + 1;
                    if (_state_frame >= 15)
                    {
                        if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 Jackpot");
                        this.StartCoroutine(this.playJackpotCoin(isPlayer()));
                    }
                }
                break;
            // Grand, major, minor and mini each start their coin coroutine after 100 frames;
            // stop() sets these states for special_event 5..8.
            case STATE_WIN_GRAND:   //grand
                if (_state_frame < 100)
                {
                    _state_frame = _state_frame + 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 grand win");
                        this.StartCoroutine(this.playGrandCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_MAJOR:   //major
                if (_state_frame < 100)
                {
                    _state_frame = _state_frame + 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 major win");
                        this.StartCoroutine(this.playMajorCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_MINOR:   //minor
                if (_state_frame < 100)
                {
                    _state_frame = _state_frame + 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 minor win");
                        this.StartCoroutine(this.playMinorCoin(isPlayer()));
                    }
                }
                break;
            case STATE_WIN_MINI:    //mini
                if (_state_frame < 100)
                {
                    _state_frame = _state_frame + 1;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG) UnityEngine.Debug.Log("顯示 mini win");
                        this.StartCoroutine(this.playMiniCoin(isPlayer()));
                    }
                }
                break;
        }
    }

    public override void initSlotState()
    {
        base.initSlotState();

        // Clearing the lock data here makes a spin with no lock start its reels without the 0.5 s
        // delay in callSpin.
        _lockPosAry = null;
        _lockType = -1;
        _callNextEvent = false;
        _effectsound = string.Empty;    //先暫存動畫中音樂停下來
        // Puts every plate back to unit scale and stops any jackpot tweens left from the previous
        // result.
        for (int i = 0; i < _slot_plate.Length; i++)
        {
            _slot_plate[i].gameObject.transform.localScale = Vector3.one;
        }
        StopMjpAnima();
    }

    /// <summary>
    /// 執行轉輪結果
    /// </summary>
    /// <param name="slots_result_data"> cs_slots_result_data </param>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        _curState = "runSlot_設置盤面";

        if (GameConfig.DEBUG) UnityEngine.Debug.Log("_curState = " + _curState);

        // The result is stored before initSlotState and the lock checks because both GetLockPos
        // and stop() read _slots_result_data.
        _slots_result_data = null;
        _slots_result_data = slots_result_data;
        _is_free_spin = free_spin;
        _is_bonus_spin = bonus_spin;


        initSlotState();

        // The callback is picked by free spin first and then by special_event 1. stop() calls it
        // once, when the ninth reel ends, and then clears it.
        if (_is_free_spin == false)
        {
            _spinEndCallback = new nineSquarreSpinEndCallback(onSpinComplete);
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new nineSquarreSpinEndCallback(onJackpotSpinComplete);
            }
            ChangeBackGround(0);
        }
        else
        {
            _spinEndCallback = new nineSquarreSpinEndCallback(onFreeSpinComplete);
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new nineSquarreSpinEndCallback(onJackpotFreeSpinComplete);
            }
            ChangeBackGround(1);
        }

        // 宣告到次目的盤面
        int[] final_plate = new int[slots_result_data.source_symbol_types.Length];
        // Same conversion as in initPlate: type minus 1, with 13 drawn as 11.
        for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
        {
            int temp_frame = slots_result_data.source_symbol_types[i] - 1;
            if (temp_frame == 13)  //避免超過 上下圖的總frame
            {
                temp_frame = 11;
            }
            final_plate[i] = temp_frame;
        }

        // 鎖圖演出
        _lockFrameState = LOCKFRAME_STATE_NONE;
        // Any lock frame from the last spin is hidden first; it is shown again below only when
        // this spin continues a lock.
        getCsPrizeManager().HideLockFrame();
        
        // A rabbitReelPos of 254, or any free spin, keeps the lock active for this spin (ING), so
        // runSlot(int[]) leaves the locked reels still.
        if (_slots_result_data.rabbitReelPos == 254 || _is_free_spin)
        {
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("<b><size=14><color=#FF6600> respin/freespin ing </color></size></b>");

            _lockFrameState = LOCKFRAME_STATE_ING;

            if (_slots_result_data.rabbitReelPos == 254)
            {
                // Paired with the FortuneBoardUpdate false that stop() sends once the reels
                // finish.
                _isReSpinBegin = true;
                var msgTemp = new ArrayList();
                msgTemp.Add(_seat_id);
                msgTemp.Add(true);
                GameStateSubject.Instance.SubjectNotify(SubjectEventId.FortuneBoardUpdate, msgTemp);
            }

            _lockPosAry = GetLockPos(slots_result_data);
            // 1 for a free spin and 0 otherwise; this value is passed to ShowLockFrame and turns
            // on the spin delay.
            _lockType = _is_free_spin ? 1 : 0;

            getCsPrizeManager().ShowLockFrame(_lockPosAry, _lockType, false);
        }
        else if (_slots_result_data.rabbitReelPos >= 9 && _slots_result_data.scatter == false)
        {
            if (_isReSpinBegin) {
                _isReSpinBegin = false;
            }
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("<b><size=14><color=#FF6600> 無狀態 </color></size></b>");
        }

        // The plate overload does the actual spinning; prize lines and positions are not used
        // here.
        runSlot(final_plate, null, null);
    }

    /// <summary>
    /// Scatter results lock the positions the server lists for the scatter win. Otherwise positions
    /// come only from ShowDataB bits, when ShowType[0] is 1 and ShowDataA[0] is 101 or 2. In any
    /// other case the result is an empty array, so nothing is locked.
    /// </summary>
    int[] GetLockPos(cs_slots_result_data slots_result_data) {
        if (slots_result_data.scatter) {
            return slots_result_data.win_scatter_data.loc;
        }
        else {
            var showTypePos = new int[9];

            if (_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1 /*免費遊戲展示*/) {
                if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning("ShowType A = " + _slots_result_data.ShowDataA[0] + ", ShowType B = " + _slots_result_data.ShowDataB[0]);

                if (_slots_result_data.ShowDataA[0] == 101 || _slots_result_data.ShowDataA[0] == 2) //ShowData: A=101, B為表示位置。A=2, B為狼的總共個數
                {
                    for (int i = 0; i < bit_right.Length; i++) {
                        if ((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0) {
                            showTypePos[i] = 1;
                        }
                    }
                }
            }

            string debugLog = "showType鎖定位置 = ";

            // The mask becomes ascending index values; for example, marks at 0 and 2 give [0, 2].
            var lockPosList = new List<int>();
            for (int i = 0; i < showTypePos.Length; i++)
            {
                if (showTypePos[i] == 1)
                {
                    lockPosList.Add(i);
                    debugLog += i + ", ";
                }
            }
            if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning("GetLockPos " + debugLog);

            return lockPosList.ToArray();
        }
    }

    public override void runSlot(int[] final_plate, int[] prize_line, int[] prize_pos)
    {
        _curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";

        if (GameConfig.DEBUG) UnityEngine.Debug.Log("_curState = " + _curState);

        if (isPlayer()) cs_main.getInstance.getCsAudioM.openBGMusicVol(true);

        for (int i = 0; i < 9; i++)
        {
            // The end frame is set even on locked reels, so every plate knows its final symbol.
            getCsNineSquarePlate[i]._endFrame = final_plate[i];

            if (_lockFrameState == LOCKFRAME_STATE_ING)
            {
                // True when slot index i appears anywhere in _lockPosAry.
                bool isLockIcon = _lockPosAry.Select((lockId, index) => i == lockId).Any(value => value);
                if (isLockIcon)
                {
                    // A locked reel never spins. It is counted as stopped right away so that
                    // stop() still reaches nine calls once the other reels finish.
                    stop();
                }
                else
                {
                    // Coroutines are started by name, so fastSpinStop and other name-based calls
                    // can refer to them.
                    StartCoroutine("callSpin", i);
                }
            }
            else
            {
                StartCoroutine("callSpin", i);
            }
            
        }
        _isSpin = true;

        if (_isFastSpin)
        {
            StartCoroutine("fastSpinStop");
        }

    }

    protected IEnumerator callSpin(int index){
        float delayTime=0f;
        // A lock is in place, so unlocked reels start half a second late; with no lock they start
        // on the next frame.
        if (_lockType != -1)
        {
            delayTime = 0.5f;
        }
        yield return new WaitForSeconds(delayTime);
        getCsNineSquarePlate[index].spin();

    }

    /// <summary>
    /// 3個轉輪stop1次
    /// 轉動中投幣可以使動畫轉完
    /// </summary>
    public override void stop()
    {
        // Each call counts one stopped reel, including locked reels counted in runSlot. The ninth
        // call resets the count and runs the end-of-spin work once.
        _stopCount++;
        playSound_reelStop();
        if (_stopCount >= 9)
        {
            _isSpin = false;
            _curState = "stop_spin";

            _stopCount = 0;

            if (_spinEndCallback != null)
            {
                _spinEndCallback(_slots_result_data);
                _spinEndCallback = null;
            }

            // Seat -1 only gets the callback; the notifications and animations below are skipped.
            if (_seat_id == -1) return;

            if (_slots_result_data == null)
            {
                Debug.Log("_slots_result_data = null");
                return;
            }
            
            if(_isReSpinBegin)
            {
                var msgTemp = new ArrayList();
                msgTemp.Add(_seat_id);
                msgTemp.Add(false);
                GameStateSubject.Instance.SubjectNotify(SubjectEventId.FortuneBoardUpdate, msgTemp);
            }

            // Listeners get the seat, win_line_value, bellCount and starCount, in that order.
            var prizeMsgTemp = new ArrayList();
            prizeMsgTemp.Add(_seat_id);
            prizeMsgTemp.Add(_slots_result_data.win_line_value);
            prizeMsgTemp.Add(_slots_result_data.bellCount);
            prizeMsgTemp.Add(_slots_result_data.starCount);

            // 發送 spin 事件結束
            GameStateSubject.Instance.SubjectNotify((int)SubjectEventId.spinEndComplete, prizeMsgTemp);
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount + ",  bell : " + _slots_result_data.bellCount);

            // 改變狀態至 轉動結束 ( STATE_WIN_NO )
            changeState(STATE_WIN_NO);

            // 比對圖案結果
            computePlate();

            // 產生 Bonus 圖形
            if (_slots_result_data.bonus)
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________bonus");
                // Update() starts this coroutine by name on its next frame.
                _animation_name = "playBonusAnimationThenSend";
                // 瞬間
                _effectsound = "effect_slot_feverGet";
                // 播放 連線中獎演出
                _run_prize_animation = true;


                _callNextEvent = true;
            }
            else if (_slots_result_data.scatter)
            {
                // Scatter sets only a sound and leaves _callNextEvent false, so
                // showLockFrameAndCallNext decides whether to report.
                _effectsound = "effect_slot_feverGet";
            }
                // 產生 overallType圖形
            else if (_slots_result_data.overallType > 0 && _slots_result_data.overallType <= 16 && _slots_result_data.overallType != 7 && _slots_result_data.overallType != 8 && _slots_result_data.overallType != 9)
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);
                _animation_name = "playOverallAnimationThenSend";
                // 瞬間
                _effectsound = CheckWinSound();

                // 播放 overall
                _run_prize_animation = true;

                _callNextEvent = true;
            }
            else if (_slots_result_data.special_event == 1)     //表示這次有JP
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________JP");
                // 改變狀態至 超級大獎轉動
                changeState(STATE_WIN_JACKPOT);
                _effectsound = "effect_slot_overall";
                _callNextEvent = true;
            }
            else if (_slots_result_data.special_event == 2)     //表示這次觸發MEGA Win 
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________Mega Win");
                // 改變狀態至 超級大獎轉動
                changeState(STATE_WIN_MEGAWIN);
                _effectsound = CheckWinSound();

                _callNextEvent = true;
            }
            else if (_slots_result_data.special_event == 5)     //表示這次機台JP1
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________機台JP1");
                // 改變狀態至 機台大獎轉動
                changeState(STATE_WIN_GRAND);
                _effectsound = "effect_slot_overall";

                _callNextEvent = true;
                // Types 0..3 in PlayMjpAnima match special_event 5..8; the MJP_* notices go out
                // only for the local player.
                PlayMjpAnima(0);
                if (isPlayer()) GameStateSubject.Instance.SubjectNotify(SubjectEventId.MJP_GRAN, null);
            }
            else if (_slots_result_data.special_event == 6)     //表示這次機台JP2
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________機台JP2");
                // 改變狀態至 機台大獎轉動
                changeState(STATE_WIN_MAJOR);
                _effectsound = "effect_slot_overall";

                _callNextEvent = true;
                PlayMjpAnima(1);
                if (isPlayer()) GameStateSubject.Instance.SubjectNotify(SubjectEventId.MJP_MAJOR, null);
            }
            else if (_slots_result_data.special_event == 7)     //表示這次機台JP3
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________機台JP3");
                // 改變狀態至 機台大獎轉動
                changeState(STATE_WIN_MINOR);
                _effectsound = "effect_slot_overall";

                _callNextEvent = true;
                PlayMjpAnima(2);
                if (isPlayer()) GameStateSubject.Instance.SubjectNotify(SubjectEventId.MJP_MINOR, null);
            }
            else if (_slots_result_data.special_event == 8)     //表示這次機台JP4
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________機台JP4");
                // 改變狀態至 機台大獎轉動
                changeState(STATE_WIN_MINI);
                _effectsound = "effect_slot_overall";

                _callNextEvent = true;
                PlayMjpAnima(3);
                if (isPlayer()) GameStateSubject.Instance.SubjectNotify(SubjectEventId.MJP_MINI, null);
            }
            else if (isBigWin()) //表示這次有中獎Big Win
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________Big Win");
                // 改變狀態至 大獎

                changeState(STATE_WIN_BIG);     
                _effectsound = CheckWinSound();

                // 播放 overall
                _run_prize_animation = true;

                _callNextEvent = true;
            }
            else if (_is_free_spin)
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________free spining");
                _effectsound = CheckWinSound();
            }
            else if (isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch)
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________auto spin");
                _effectsound = CheckWinSound();
            }
            else
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________normal spin(沒特殊事件)");
                _effectsound = CheckWinSound();
            }

            // Plays the chosen effect and calls closeBGMusicVol(false) only for the local player
            // and only when a sound was chosen.
            if (isPlayer() && _effectsound != string.Empty)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound(_effectsound, false);
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            }

            // rabbitReelPos 0..8, or a scatter, means this spin has just won a lock. The frame is
            // shown after the reels stop, and the next result keeps it as ING.
            if (_slots_result_data.rabbitReelPos >= 0 && _slots_result_data.rabbitReelPos < 9 || _slots_result_data.scatter)
            {
                if (GameConfig.DEBUG) UnityEngine.Debug.Log("<b><size=14><color=#FF6600> 中respin/freespin </color></size></b>");

                _lockFrameState = LOCKFRAME_STATE_IN;
                _lockType = _slots_result_data.scatter ? 1 : 0;
                _lockPosAry = GetLockPos(_slots_result_data);
            }

            // Prize effects start before the lock-frame coroutine, which waits before reporting to
            // the server.
            doPrizeAnimation();
            StartCoroutine("showLockFrameAndCallNext");
        }
    }

    /// <summary>
    /// Started by Update through _animation_name; waits 2.5 s, then the local player reports with
    /// sendAction(9, 0, 0).
    /// </summary>
    protected virtual IEnumerator playBonusAnimationThenSend()
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("playBonusAnimationThenSend");

        // 2.5秒後
        yield return new WaitForSeconds(2.5f);

        // 告知server已播放完畢
        if (isPlayer()) cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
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
    /// 跑 overall 動畫
    /// </summary>
    IEnumerator playOverallAnimationThenSend()
    {
        // Runs about 4.5 s in total: a 2 s wait, the overall display, then a 2.5 s wait before it
        // is hidden.
        _curState = "playOverallAnimationThenSend";
        if (GameConfig.DEBUG) UnityEngine.Debug.Log("_curState = " + _curState);

        // 2秒
        yield return new WaitForSeconds(2f);

        int type = _slots_result_data.overallType;

        if (GameConfig.DEBUG) UnityEngine.Debug.Log("_______________中獎_seatID = " + _seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);
        // The local player raises ShowGiftBag through GameStateSubject; other seats draw the
        // overall directly on the prize manager.
        if (isPlayer())
        {
            ArrayList msg = new ArrayList();
            msg.Add(_seat_id);
            msg.Add(type);
            msg.Add(this._overallPlate);
            GameStateSubject.Instance.SubjectNotify(SubjectEventId.ShowGiftBag, msg);

            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall", false);
        }
        else
        {
            getCsNineSquarePrizeManager().showOverall(type, this._overallPlate);
        }

        // 2.5秒後
        yield return new WaitForSeconds(2.5f);

        if (isPlayer())
        {
            GameStateSubject.Instance.SubjectNotify(SubjectEventId.OverallAnimationEnd, null);
        }
        else
        {
            getCsNineSquarePrizeManager().hideOverall();
        }

        // A mega or big win after the overall changes state, and Update() then starts its coin
        // effect at once. Only when neither applies does this coroutine report with sendAction(9,
        // 0, 0).
        if (_slots_result_data.special_event == 2)     //表示這次觸發MEGA Win 
        {
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________Mega Win");
            // 改變狀態至 超級大獎轉動
            changeState(STATE_WIN_MEGAWIN);
        }
        else if (isBigWin()) //表示這次有中獎Big Win
        {
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("neneSquare________________Big Win");
            // 改變狀態至 大獎
            changeState(STATE_WIN_BIG);
        }
        else
        {
            if (GameConfig.DEBUG) UnityEngine.Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
            // 告知server已播放完畢
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);

                if (GameConfig.DEBUG) UnityEngine.Debug.Log("!!!!!!!!!!!!!!!中獎_seatID = " + _seat_id + "!!!!!!!!!!!!!!!自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
        }
    }

    /// <summary>
    /// Reports when the spin is finished and nothing else will report. A new lock is shown with its
    /// animation, then after 1.5 s the report goes out only if no animation was named and
    /// _callNextEvent is false. With no new lock, the wait happens only on a line win.
    /// </summary>
    IEnumerator showLockFrameAndCallNext() {
        if (_lockFrameState == LOCKFRAME_STATE_IN)
        {
            getCsPrizeManager().ShowLockFrame(_lockPosAry, _lockType, true);
            yield return new WaitForSeconds(1.5f);
            if (isPlayer() && _animation_name == string.Empty && _callNextEvent == false)
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
        else
        {
            if (_slots_result_data.win_line_value > 0)
            {
                yield return new WaitForSeconds(1.5f);
            }
            if (isPlayer() && _callNextEvent == false)
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
    }

    /// <summary>
    /// 設定盤面類型
    /// </summary>
    /// <param name="type"> 0 free_spin
    ///						1 bonus_spin
    ///						2 normal </param>
    protected override void setPlateType(int type)
    {
    }


    /// <summary>
    /// 計算轉輪結果
    /// </summary>
    private void computePlate()
    {
        // Hands the whole result to the prize manager, which fills the prizeGroup objects that
        // doPrizeAnimation reads.
        getCsPrizeManager().computePlate(_slots_result_data);
    }

    /// <summary>
    /// 依據中獎線路執行動畫
    /// </summary>
    private void doPrizeAnimation()
    {
        // starNo counts only non-empty groups. For example, groups with 0, 2 and 1 children give
        // the second group number 1 and the third group number 2.
        var prizeManager = getCsPrizeManager();
        var prizeGroupCount = prizeManager.prizeGroup.Length;
        var starNo = 1;

        for (int i = 0; i < prizeGroupCount; i++)
        {
            if (prizeManager.prizeGroup[i].transform.childCount > 0)
            {
                showIconEffect(prizeManager.prizeGroup[i], starNo);
                starNo++;
            }
        }
    }
    
    // 撥放圖示特效
    private void showIconEffect(GameObject prizeGroup, int starNo)
    {
        int max_ele_count = prizeGroup.transform.childCount;
        Transform child;
        int id;
        int iconNum = -1;

        var prizeManager = getCsPrizeManager();
        for (int i = 0; i < max_ele_count; i++)
        {
            child = prizeGroup.transform.GetChild(i);
            // The sixth character of the child's name is read as a one-digit slot index and used
            // both into source_symbol_types and _slot_plate.
            id = int.Parse(child.name.Substring(5, 1));
            // Same symbol-to-frame conversion as in runSlot, with 13 drawn as 11.
            iconNum = _slots_result_data.source_symbol_types[id] - 1;
            if (iconNum == 13)  //避免超過 上下圖的總frame
            {
                iconNum = 11;
            }

            prizeManager.showIconEffect(id, _slot_plate[id], starNo, iconNum);
        }
    }

    private cs_crazyFarm_prize_manager getCsPrizeManager()
    {
        return this.getCsNineSquarePrizeManager() as cs_crazyFarm_prize_manager;
    }

    /// <summary>
    /// An empty string tells stop() to play nothing. Five or more winning lines give
    /// slot_many_line; 1 to 4 give effect_slot_super_eight_win.
    /// </summary>
    private string CheckWinSound()
    {
        if(false==isPlayer() ||0 >= _slots_result_data.win_line_value)
            return string.Empty;
        
        if (_slots_result_data.win_line_number >= 5)
        {
            return "slot_many_line";
        }

        return "effect_slot_super_eight_win";
    }

    public override void playSound_winMegaWin()
    {
        if(isPlayer())
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
    }

    public override void stopSound_winMegaWin()
    {
        if (isPlayer())
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
    }

    void PlayMjpAnima(int type) {
        // Other seats and type values of 4 or more do nothing. Otherwise the chosen number tween
        // and the blade rotation are both turned on.
        if (isPlayer() == false || type >= _mjpScaleAnimas.Length) {
            return;
        }
        _mjpScaleAnimas[type].enabled = true;
        _bladeAnima.enabled = true;
    }

    void StopMjpAnima() {
        // The blade tween acts as the "something is playing" flag. Once it is off the reset is
        // skipped, and otherwise all four scales and the blade rotation are put back.
        if (isPlayer() == false || _bladeAnima.enabled == false) {
            return;
        }
        for (int i = 0; i < _mjpScaleAnimas.Length; i++) {
            _mjpScaleAnimas[i].enabled = false;
            _mjpScaleAnimas[i].transform.localScale = Vector3.one;
        }
        _bladeAnima.enabled = false;
        _bladeAnima.transform.localRotation = Quaternion.identity;
    }

    #endregion
}
