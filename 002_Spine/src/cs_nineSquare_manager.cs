/*
 * Drives one nine-plate slot machine seat. It builds a 3x3 grid of plate objects, gives each plate
 * its end frame from a server result, counts plate stops, then picks and plays a win presentation.
 * Progress goes out through cs_net_sender_slots actions and GameStateSubject notifications.
 * runSlot(result) turns the result into end frames, highlight positions and line ids, and the
 * int[] overload starts every plate; each plate stop calls stop(), and the ninth stop fires the
 * spin callback and names a coroutine that Update launches. Win tiers run through _state and
 * _state_frame: changeState sets them, Update counts frames and starts one coin coroutine, and
 * that coroutine resets both when it is done. Sounds, local message windows and most actions
 * belong only to the seat matching the local player, but fastSpinStop and setFastSpinState send
 * action 11 without that check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ------------------------------------------------------------------
// Description : 9宮格機台Manager，管控使用的進入點
// ------------------------------------------------------------------
public class cs_nineSquare_manager : UniversalSlotManager
{
    // States of changeState: 1 the spin finished, 2 win, 3 jackpot, 5 mega win.
    public class _State
    {
        public const int FINISH_SPIN = 1;
        public const int WIN = 2;
        public const int JACKPOT = 3;
        public const int MEGA_WIN = 5;
    }

    /// <summary>
    /// Set by runSlot to the completion handler for the kind of spin (normal, free, bonus, or their
    /// jackpot variants). stop() invokes it once all plates have stopped and then nulls it, so
    /// later stop calls cannot fire it again.
    /// </summary>
    protected nineSquarreSpinEndCallback _spinEndCallback;

    /// <summary>
    /// Latest server result. isBigWin, checkLine, stop and every win coroutine read it, so runSlot
    /// must store it before any plate stops.
    /// </summary>
    protected cs_slots_result_data _slots_result_data = null;

    /// <summary>
    /// Set from runSlot's arguments. When no higher win tier applies, stop() uses this flag and the
    /// bonus flag to pick the single-pass line flash over the looping one.
    /// </summary>
    protected bool _is_free_spin = false;

    protected bool _is_bonus_spin = false;

    /// <summary>
    /// True when the result names a rabbit position in 0..8. It makes stop() respin that plate once
    /// instead of finishing; rabbitSpin clears it so the respun plate's stop finishes the spin.
    /// </summary>
    protected bool _is_rabbit_spin = false;

    /// <summary>
    /// Handoff flag to Update: the next Update clears it and starts the coroutine named by
    /// _animation_name. playFullPrizeAnimation sets it again at its end, which is what makes that
    /// animation repeat.
    /// </summary>
    protected bool _run_prize_animation = false;

    /// <summary>
    /// Current win tier. Update only acts on 2, 3, 5, 6, 7, 8 and 9; the coin coroutines set it
    /// back to 0.
    /// </summary>
    protected int _state = 0;

    /// <summary>
    /// Update's per-tier counter. It either counts Update calls up to a delay (15 or 100), or is
    /// set to 1 to mark that the coin coroutine has started; either way the tier starts its
    /// coroutine only once.
    /// </summary>
    protected int _state_frame = 0;

    /// <summary>
    /// Scene object named prize_object, found globally in initPlate. It is passed in the overall
    /// and fever notifications and checked for an anim_jp child.
    /// </summary>
    protected GameObject _overallPlate = null;

    protected const int MAX_PLATE = 9;
    // Values of _state (changeState) that the game managers name: the spin finished, then the
    // win shown (the cases of Update's switch).
    protected const int STATE_WIN_NO = 1;
    protected const int STATE_WIN_BIG = 2;
    protected const int STATE_WIN_JACKPOT = 3;
    protected const int STATE_WIN_MEGAWIN = 5;
    protected const int STATE_WIN_GRAND = 6;
    protected const int STATE_WIN_MAJOR = 7;
    protected const int STATE_WIN_MINOR = 8;
    protected const int STATE_WIN_MINI = 9;

    /// <summary>
    /// Counts stop() calls. Only the finishing path resets it, so in a rabbit spin the count
    /// carries from 9 to 10 on the respun plate's stop.
    /// </summary>
    protected int _stopCount = 0;

    /// <summary>
    /// Win line ids (0..7) for the line layer, built by runSlot and drawn by every flash coroutine.
    /// </summary>
    protected int[] _prize_line = null;

    /// <summary>
    /// Plate indexes the prize manager frames during flashes. initSlotState clears it; the int[]
    /// runSlot replaces it only with a non-null array.
    /// </summary>
    protected int[] _prize_frame = null;

    /// <summary>
    /// Number of on/off flashes in the line animations. Each flash is 0.3 s shown plus 0.1 s
    /// hidden, so the default 3 flashes take 1.2 s.
    /// </summary>
    protected int _show_line_count = 3;

    /// <summary>
    /// Extra pause after the flashes in playLinePrizeAnimationThenSend, before the player sends
    /// action 9.
    /// </summary>
    protected float _show_line_count_time = 0.2f;

    /// <summary>
    /// Coroutine name Update starts by string. It must match an IEnumerator method of this class or
    /// a subclass; stop() sets it and initSlotState empties it.
    /// </summary>
    protected string _animation_name = string.Empty;

    /// <summary>
    /// Read from the current bet in initPlate when cs_main exists, and -1 otherwise. It chooses the
    /// plates' spin mode and the XML data the big win uses.
    /// </summary>
    protected int _slot_id = -1;

    /// <summary>
    /// Maps spawn index i to a layout slot in LocalPlsition's row-major list. Spawn indexes 0, 1, 2
    /// go to slots 0, 3, 6 (the left column, top to bottom), so a plate index equals column*3 +
    /// row.
    /// </summary>
    protected int[] _plate_id = null;

    /// <summary>
    /// Plate clones in spawn order, allocated in Awake and filled in initPlate. setJpFrameShow
    /// toggles some of them by index.
    /// </summary>
    protected GameObject[] _slot_plate = null;

    /// <summary>
    /// Background objects under PlateBg, one per spawn index. setPlateType plays their sprite
    /// animation.
    /// </summary>
    protected GameObject[] _slot_plateBg = null;

    protected bool _isFastSpin = false;

    public bool isFastSpin { get { return _isFastSpin; } }

    /// <summary>
    /// True from the int[] runSlot until all plates stop, or until fast spin is switched on mid
    /// spin. It tells setFastSpinState whether a spin is running.
    /// </summary>
    protected bool _isSpin = false;

    /// <summary>
    /// Plate scripts by spawn index. Every loop over nine plates reads them, so initPlate must have
    /// run first.
    /// </summary>
    protected cs_nineSquare_plate[] _cs_nineSquare_plate = null;

    public cs_nineSquare_plate[] getCsNineSquarePlate { get { return _cs_nineSquare_plate; } }

    protected cs_nineSquare_line_layer _cs_nineSquare_line_layer = null;

    public cs_nineSquare_line_layer getCsNineSquareLineLayer()
    {
        // Found once by child name under this object, then cached.
        if (_cs_nineSquare_line_layer == null)
        {
            _cs_nineSquare_line_layer = this.transform.Find("panel_nineSquare_line").gameObject.GetComponent<cs_nineSquare_line_layer>();
        }
        return _cs_nineSquare_line_layer;
    }

    /// <summary>
    /// Public and lazily filled by getCsNineSquarePrizeManager. When it is null, the child
    /// slot_prize_manager supplies the component.
    /// </summary>
    public INineSquarePrizeManager _cs_nineSquare_prize_manager = null;

    public INineSquarePrizeManager getCsNineSquarePrizeManager()
    {
        if (_cs_nineSquare_prize_manager == null)
        {
            _cs_nineSquare_prize_manager = this.transform.Find("slot_prize_manager").gameObject.GetComponent<INineSquarePrizeManager>();
        }
        return _cs_nineSquare_prize_manager;
    }

    /// <summary>
    /// Label of the last step reached; it is only written to debug logs.
    /// </summary>
    protected string _curState = string.Empty;


    /// <summary>
    /// Compares this machine's seat with the local player's seat. It gates sounds, message windows
    /// and most server actions throughout the class.
    /// </summary>
    public bool isPlayer()
    {
        return (this._seat_id == cs_player_self_data.getInstance.SeatID) ? true : false;
    }

    /// <summary>
    /// Call after Awake with a plate prefab and at least nine start frames. It clones the prefab
    /// nine times under this object, places clone i at layout slot _plate_id[i], names it by that
    /// slot plus one (clone 1 becomes plate_4), and initialises its plate script and background.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        _curState = "initPlate";//初始化盤面界面
        // The prize manager gets the seat before any plate exists, so its later displays know
        // which seat they belong to.
        getCsNineSquarePrizeManager().seatID = _seat_id;
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        if (cs_main.getInstance != null)
        {
            int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID((int)bet_id);
        }

        _overallPlate = GameObject.Find("prize_object");

        // Transposes spawn order to the row-major positions. For example, spawn 3 lands on slot 1
        // (top middle) and spawn 5 on slot 7 (bottom middle).
        _plate_id = new int[9] { 0, 3, 6, 1, 4, 7, 2, 5, 8 };
        Vector3[] vector = setLocalPlsition();
        for (int i = 0; i < MAX_PLATE; i++)
        {
            GameObject go = Instantiate(obj) as GameObject;
            go.transform.parent = this.gameObject.transform;
            go.transform.localScale = new Vector3(1, 1, 1); //設定區域大小
            go.transform.localPosition = vector[_plate_id[i]];
            go.transform.name = "plate_" + (_plate_id[i] + 1);
            // Must be stored before getPlateScript, which reads _slot_plate[i] to find the script.
            _slot_plate[i] = go;
            cs_nineSquare_plate csNSP = getPlateScript(i);
            csNSP.ID = i;
            // True when _slot_id is 57, or 67 or more except 118. So 66 gives false, 67 true, 118
            // false, and the -1 left when cs_main is absent gives false.
            bool normalSpinSatte = ((_slot_id >= 67 && _slot_id != 118) || _slot_id == 57) ? true : false;
            csNSP.initSlot(start_frame[i], _plate_id[i] + 1, normalSpinSatte);
            _cs_nineSquare_plate[i] = csNSP;
            // Needs _slot_plateBg to have been allocated in Awake.
            setPlateBgByIndex(i);
        }

    }

    /// <summary>
    /// Expects children PlateBg/UnitPlateBg0 to UnitPlateBg8. The background follows the spawn
    /// index, not the layout slot.
    /// </summary>
    protected virtual void setPlateBgByIndex(int i)
    {
        _slot_plateBg[i] = this.transform.Find("PlateBg/UnitPlateBg" + i.ToString()).gameObject;
    }

	/// <summary>
	/// Overridable lookup of the plate script inside a clone; the base version takes the first one
	/// in its children.
	/// </summary>
	protected virtual cs_nineSquare_plate getPlateScript(int index)
    {
        return _slot_plate[index].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
	}

	protected virtual Vector3[] setLocalPlsition()
	{
		return LocalPlsition();
	}

    /// <summary>
    /// Nine positions in row-major order, spaced 261 apart horizontally and 174 vertically with the
    /// centre at the origin. z grows by 70 per row from the top row (-30) to the bottom row (110).
    /// </summary>
    static Vector3[] LocalPlsition()
    {
		Vector3[] vector = new Vector3[9]{    new Vector3(-261f, 174f, -30), new Vector3(0f, 174f, -30), new Vector3(261f, 174f, -30),
                new Vector3(-261f, 0f, 40), new Vector3(0f, 0f, 40), new Vector3(261f, 0f, 40),
                new Vector3(-261f, -174f, 110), new Vector3(0f, -174f, 110), new Vector3(261f, -174f, 110)};

        return vector;
    }

    /// <summary>
    /// Allocates the three per-plate arrays. It must run before initPlate writes into them and
    /// before any plate loop reads them.
    /// </summary>
    protected virtual void Awake()
    {
        _slot_plate = new GameObject[MAX_PLATE];
        _slot_plateBg = new GameObject[MAX_PLATE];
        _cs_nineSquare_plate = new cs_nineSquare_plate[MAX_PLATE];
        for (int i = 0; i < MAX_PLATE; i++)
        {
            _cs_nineSquare_plate[i] = null;
            _slot_plate[i] = null;
            _slot_plateBg[i] = null;
        }
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Runs every frame. It first hands a pending animation name to StartCoroutine, then advances
    /// the current win tier. Each tier starts its coin coroutine once, either on its first frame
    /// (marking _state_frame as 1) or after a count of Update calls; the counter then stays put
    /// until changeState or the coroutine resets it.
    /// </summary>
    protected virtual void Update()
    {
        if (_run_prize_animation)
        {
            _run_prize_animation = false;
            // Started by name, so an override of the named coroutine in a subclass is the one that
            // runs.
            StartCoroutine(_animation_name);
        }

        switch (_state)
        {
            // Big win. With overall type 1..13 the coins start at once, because on stop()'s path
            // the overall display has already run before changeState(2). Otherwise the looping
            // line flash plays for 100 Update calls first, about 1.7 s at 60 frames per second.
            case 2:
                if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType < 14)
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        StartCoroutine(playBigWinCoin(isPlayer()));
                    }
                }
                else
                {
                    if (_state_frame < 100)
                    {
                        _state_frame++;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("顯示 big win");
                            }
                            StartCoroutine(playBigWinCoin(isPlayer()));
                        }
                    }
                }
                break;

            // Mega win uses the same two paths as big win, with playMegaWinCoin.
            case 5:
                if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType < 14)
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        StartCoroutine(playMegaWinCoin(isPlayer()));
                    }
                }
                else
                {
                    if (_state_frame < 100)
                    {
                        _state_frame++;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("顯示 mega win");
                            }
                            StartCoroutine(playMegaWinCoin(isPlayer()));
                        }
                    }
                }
                break;

            // Jackpot always waits 15 Update calls, whatever the overall type, while
            // playFullPrizeAnimation begins its flashes.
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
                        StartCoroutine(playJackpotCoin(isPlayer()));
                    }
                }
                break;

            // Grand, and below it major (7), minor (8) and mini (9), invert the test. Overall type
            // 0 or below waits 100 Update calls; any positive type, including 14 and up, starts at
            // once.
            case 6:
                if (_slots_result_data.overallType <= 0)
                {
                    if (_state_frame < 100)
                    {
                        _state_frame++;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("無全盤 顯示 grand win");
                            }
                            StartCoroutine(playGrandCoin(isPlayer()));
                        }
                    }
                }
                else
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 grand win");
                        }
                        StartCoroutine(playGrandCoin(isPlayer()));
                    }
                }
                break;

            case 8:
                if (_slots_result_data.overallType <= 0)
                {
                    if (_state_frame < 100)
                    {
                        _state_frame++;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("無全盤 顯示 minor win");
                            }
                            StartCoroutine(playMinorCoin(isPlayer()));
                        }
                    }
                }
                else
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 minor win");
                        }
                        StartCoroutine(playMinorCoin(isPlayer()));
                    }
                }
                break;

            case 7:
                if (_slots_result_data.overallType <= 0)
                {
                    if (_state_frame < 100)
                    {
                        _state_frame++;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("無全盤 顯示 major win");
                            }
                            StartCoroutine(playMajorCoin(isPlayer()));
                        }
                    }
                }
                else
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 major win");
                        }
                        StartCoroutine(playMajorCoin(isPlayer()));
                    }
                }
                break;

            case 9:
                if (_slots_result_data.overallType <= 0)
                {
                    if (_state_frame < 100)
                    {
                        _state_frame++;
                        if (_state_frame >= 100)
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("無全盤 顯示 mini win");
                            }
                            StartCoroutine(playMiniCoin(isPlayer()));
                        }
                    }
                }
                else
                {
                    if (_state_frame == 0)
                    {
                        _state_frame = 1;
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 mini win");
                        }
                        StartCoroutine(playMiniCoin(isPlayer()));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Flashes the win lines and frames, optionally plays the JP icon sequence, then asks Update to
    /// start it again. Without the JP sequence and with defaults, one round is 0.1 + 1.2 + 1 = 2.3
    /// s.
    /// </summary>
    protected virtual IEnumerator playFullPrizeAnimation()
    {
        _curState = "playFullPrizeAnimation";//中獎連線
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);

        // Each pass shows lines and frames for 0.3 s and hides both for 0.1 s, so a pass always
        // ends with everything hidden.
        for (int count = 0; count < _show_line_count; count++)
        {
            getCsNineSquareLineLayer().showLineEffect(_prize_line);
            getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
            yield return new WaitForSeconds(0.3f);
            getCsNineSquareLineLayer().hiddenLine();
            getCsNineSquarePrizeManager().hiddenAllPrize_frame();
            yield return new WaitForSeconds(0.1f);
        }

        // Runs only for special event 1 when prize_object has a child named anim_jp. The corner
        // and centre plates are hidden for 0.8 s while the icon plays, then shown for 1 s; a round
        // then takes 3.1 s.
        if (_slots_result_data.special_event == 1 && GMethod.CheckChildInParent("anim_jp", _overallPlate.transform))
        {
            setJpFrameShow(false);

            getCsNineSquarePrizeManager().showJpIconAnim();
            yield return new WaitForSeconds(0.8f);

            setJpFrameShow(true);
            yield return new WaitForSeconds(1f);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }

        // Update restarts this coroutine by name on its next call, so the flashes repeat until
        // initSlotState stops the coroutines and clears this flag.
        _run_prize_animation = true;
    }

    /// <summary>
    /// Spawn indexes 0, 2, 4, 6, 8 map through _plate_id to slots 0, 6, 4, 2, 8: the four corners
    /// and the centre. initSlotState calls this with true so they are visible again for each spin.
    /// </summary>
    protected virtual void setJpFrameShow(bool show)
    {
        _slot_plate[0].gameObject.SetActive(show);
        _slot_plate[2].gameObject.SetActive(show);
        _slot_plate[4].gameObject.SetActive(show);
        _slot_plate[6].gameObject.SetActive(show);
        _slot_plate[8].gameObject.SetActive(show);
    }

    /// <summary>
    /// Overall-result presentation: it flashes the lines, shows the overall display for 2.5 s, then
    /// moves on to a win tier or sends action 9. It plays once, about 4.1 s before that decision
    /// with defaults.
    /// </summary>
    IEnumerator playOverallAnimationThenSend()
    {
        _curState = "playOverallAnimationThenSend";//全盤事件
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.1f);

        for (int count = 0; count < _show_line_count; count++)
        {
            getCsNineSquareLineLayer().showLineEffect(_prize_line);
            getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
            yield return new WaitForSeconds(0.3f);
            getCsNineSquareLineLayer().hiddenLine();
            getCsNineSquarePrizeManager().hiddenAllPrize_frame();
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.3f);

        // Only types 1..13 show the overall display; other values go straight to the 2.5 s wait
        // and the tier decision.
        int type = _slots_result_data.overallType;
        if (type >= 1 && type < 14)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("_______________中獎_seatID = " + _seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            }
            if (isPlayer())
            {
                playSound_winOverall();
                ArrayList myArgs = new ArrayList();
                myArgs.Add(_seat_id);
                myArgs.Add(type);
                myArgs.Add(_overallPlate);
                GameStateSubject.Instance.SubjectNotify(1033, myArgs);

                // Types 12 and 13 also send 1036 with the same seat, type and prize_object
                // arguments, after 1033.
                if (type == 12 || type == 13)   //點滿
                {
                    GameStateSubject.Instance.SubjectNotify(1036, myArgs);
                }
            }
            else
            {
                // For another seat, notification 1006 carries only the seat, and the prize manager
                // draws the overall on this machine.
                GameStateSubject.Instance.SubjectNotify(1006, new ArrayList() { _seat_id });
                getCsNineSquarePrizeManager().showOverall(type, _overallPlate);
            }
        }

        yield return new WaitForSeconds(2.5f);

        // The local player's display is closed through notification 1039; another seat's through
        // hideOverall on the prize manager.
        if (isPlayer())
            GameStateSubject.Instance.SubjectNotify(1039, null);
        else
            getCsNineSquarePrizeManager().hideOverall();


        // Checks run in the same order stop() uses: special event 2 (mega), then big win. Only
        // when neither applies does the player send action 9 here.
        if (_slots_result_data.special_event == 2)//mega兌獎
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
                Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");//全盤結束自動發送
            }
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, (int)0, (int)0);
            }
        }
    }

    /// <summary>
    /// Fever presentation for bonus or scatter results that stop() chose. It flashes once for 0.5
    /// s, then tells the player's UI which fever was won. It does not loop and sends no action
    /// itself.
    /// </summary>
    IEnumerator playGetFeverAnimationThenSend()
    {
        _curState = "playGetFeverAnimationThenSend";//特殊連線事件
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
        yield return new WaitForSeconds(0.1f);

        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
        yield return new WaitForSeconds(0.5f);
        getCsNineSquareLineLayer().hiddenLine();
        getCsNineSquarePrizeManager().hiddenAllPrize_frame();
        if (isPlayer())
        {
            // Bonus wins over scatter when both are set: 1 for bonus, 2 for scatter only, 0 for
            // neither.
            int feverType = 0;
            if (_slots_result_data.bonus)
                feverType = 1;
            else if (_slots_result_data.scatter)
                feverType = 2;
            ArrayList myArgs = new ArrayList();
            myArgs.Add(_seat_id);
            myArgs.Add(feverType);
            myArgs.Add(_overallPlate);
            GameStateSubject.Instance.SubjectNotify(1034, myArgs);
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Single-pass line flash used for free spins, bonus spins and auto spin. With defaults it
    /// lasts 0.1 + 1.2 + 0.2 = 1.5 s, after which the player sends action 9; it does not set
    /// _run_prize_animation, so it does not repeat.
    /// </summary>
    protected virtual IEnumerator playLinePrizeAnimationThenSend()
    {
        _curState = "playLinePrizeAnimationThenSend";//線賞事件(單針中獎)
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }
        yield return new WaitForSeconds(0.1f);

        for (int count = 0; count < _show_line_count; count++)
        {
            getCsNineSquareLineLayer().showLineEffect(_prize_line);
            getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
            yield return new WaitForSeconds(0.3f);
            getCsNineSquareLineLayer().hiddenLine();
            getCsNineSquarePrizeManager().hiddenAllPrize_frame();
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(_show_line_count_time);

        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }
        // 為什麼需要加isPlayer判斷(question reason : 因為只有player可以貢獻服務器封包)
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, (int)0, (int)0);
        }
    }

    /// <summary>
    /// Big win coins for 5.5 s, as a message window for the local player or coins on the machine
    /// for other seats. It then closes the window, stops the sound and resets the tier.
    /// </summary>
    protected virtual IEnumerator playBigWinCoin(bool isPlayer)//演出Big win
    {
        _curState = "playBigWinCoin";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        // play_bet is cast to Int64 before the three-way multiply, and the product is kept as
        // double for the ratio below.
        double total_bet = (Int64)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
        cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);
        int coin_type = 0; //0 = copper , 1 = silver
        float wait_time = 5.0f;
        // Silver is tested first, so a ratio above both thresholds is silver, and a ratio below
        // copper still stays copper (0). Example: bet 10 × 9 lines × mul 1 = 90 and a win of 1800
        // give ratio 20, which is silver when getSilverBigWinMul is 20 or less.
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
        // The local player gets message 61 carrying the win, total bet and slot id; other seats
        // get coins from the prize manager for the same 5.5 s.
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning(_slots_result_data.win_line_value);
            }
            args.Add(_slots_result_data.win_line_value);
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning(total_bet);
            }
            args.Add(total_bet);
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning(_slot_id);
            }
            args.Add(_slot_id);

            cs_main.getInstance.getCsMM.addMessage(61, args);
            GMethod.askRateUs();
            // Polls every 0.3 s until the message manager reports type 61 as its current message.
            // Only then is the window object fetched and the display timer below started.
            while (cs_main.getInstance.getCsMM.GetMsgType() != 61)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;
            playSound_winBigWin(coin_type);
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        // Notification 1007 with the seat goes out for every seat, local or not.
        GameStateSubject.Instance.SubjectNotify(1007, tempArgs);
        // wait_time is 5 s on both coin branches, so the display lasts 5 × 1.1 = 5.5 s.
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType() + " <------------------------");
                Debug.Log("_cs_ngui_message_big_win (2) : " + _cs_ngui_message_big_win + " <------------------------");
            }
            // The cast to cs_ngui_message_big_win gives null if the current message is some other
            // type by now; then only an error is logged.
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
        // The tier is reset before the final 3 s wait, so Update goes idle while this coroutine
        // finishes, and a changeState made during those 3 s is not held back.
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Same shape as playBigWinCoin, without the bet ratio: coin type 3, message 65, notification
    /// 1009, and 10 × 1.1 = 11 s on screen.
    /// </summary>
    protected virtual IEnumerator playMegaWinCoin(bool isPlayer)//演出Mega win
    {
        _curState = "playMegaWinCoin";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        int coin_type = 3; //0 = copper , 1 = silver ,   2 = jackpot ,  3 = mega
        float wait_time = 10.0f;
        ArrayList args = new ArrayList();
        cs_ngui_message_mega_win mega_win = null;
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playMegaWinCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
            }
            args.Add(_slots_result_data.win_line_value);
            cs_main.getInstance.getCsMM.addMessage(65, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 65)
            {
                yield return new WaitForSeconds(0.3f);
            }
            mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;
            playSound_winMegaWin();
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1009, tempArgs);
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (mega_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 mega_win : (hideCoin now !!)");
                }
                mega_win.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winMegaWin();
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }
    /// <summary>
    /// Same shape with coin type 2, message 62, notification 1008, and 15 × 1.1 = 16.5 s on screen;
    /// the JP sound starts once the window shows.
    /// </summary>
    protected virtual IEnumerator playJackpotCoin(bool isPlayer)//演出Jackpot
    {
        _curState = "playJackpotCoin";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        int coin_type = 2; //0 = copper , 1 = silver ,   2 = jackpot
        float wait_time = 15.0f;
        ArrayList args = new ArrayList();
        cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
            }
            args.Add(_slots_result_data.win_line_value);
            cs_main.getInstance.getCsMM.addMessage(62, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 62)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot;
            playSound_winJackpot_sound();
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1008, tempArgs);
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_jackpot != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_jackpot.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winJackpot_sound();
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// 最高jp表演
    /// </summary>
    /// <param name="isPlayer"></param>
    /// <returns></returns>
    protected virtual IEnumerator playGrandCoin(bool isPlayer)//演出Jackpot
    {
        // The grand, minor, major and mini tiers all use coin type 4, so their sounds take the
        // silver branch because coinType > 0. Like big, mega and jackpot, these reset _state
        // before the last 3 s wait.
        int coin_type = 4; //0 = copper , 1 = silver ,   2 = jackpot
        // Grand tier: message 108 and 16.5 s on screen. Its seat notification goes through the
        // overridable ShowOtherMachineJP rather than a direct SubjectNotify.
        float wait_time = 15.0f;
        ArrayList args = new ArrayList();
        cs_ngui_message_grand_win _cs_ngui_message_grand_win = null;
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
            }
            args.Add(_slots_result_data.win_line_value);
            cs_main.getInstance.getCsMM.addMessage(108, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 108)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_grand_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_grand_win;
            playSound_winBigWin(coin_type);
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }
        ShowOtherMachineJP();
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_grand_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_grand_win.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(coin_type);
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }
    /// <summary>
    /// 關閉大jp的倒數
    /// </summary>
    protected virtual void ShowOtherMachineJP()
    {
        // Sends notification 1111 with this seat; playGrandCoin calls it for every seat before the
        // display wait.
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1111, tempArgs);
    }
    /// <summary>
    /// Minor tier, same shape as the grand: message 109, notification 1112, 16.5 s on screen.
    /// </summary>
    protected virtual IEnumerator playMinorCoin(bool isPlayer)//演出Jackpot
    {
        int coin_type = 4; //0 = copper , 1 = silver ,   2 = jackpot
        float wait_time = 15.0f;
        ArrayList args = new ArrayList();
        cs_ngui_message_minor_win _cs_ngui_message_minor_win = null;
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
            }
            args.Add(_slots_result_data.win_line_value);
            cs_main.getInstance.getCsMM.addMessage(109, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 109)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_minor_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_minor_win;
            playSound_winBigWin(coin_type);
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }


        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1112, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_minor_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_minor_win.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(coin_type);
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }
    /// <summary>
    /// Major tier, same shape: message 112, notification 1115, 16.5 s on screen, with no debug log
    /// of the win value.
    /// </summary>
    protected virtual IEnumerator playMajorCoin(bool isPlayer)//演出Jackpot
    {
        int coin_type = 4; //0 = copper , 1 = silver ,   2 = jackpot
        float wait_time = 15.0f;
        ArrayList args = new ArrayList();
        cs_ngui_message_major_win _cs_ngui_message_major_win = null;
        if (isPlayer)
        {
            args.Add(_slots_result_data.win_line_value);
            cs_main.getInstance.getCsMM.addMessage(112, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 112)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_major_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_major_win;
            playSound_winBigWin(coin_type);
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1115, tempArgs);
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_major_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_major_win.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(coin_type);
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }
    /// <summary>
    /// Mini tier, same shape: message 117, notification 1116, 16.5 s on screen. Its window is a
    /// cs_ngui_message_machine_jp and is closed with HideCoin.
    /// </summary>
    protected virtual IEnumerator playMiniCoin(bool isPlayer)//演出Jackpot
    {
        int coin_type = 4; //0 = copper , 1 = silver ,   2 = jackpot
        float wait_time = 15.0f;
        ArrayList args = new ArrayList();
        cs_ngui_message_machine_jp _cs_ngui_message_mini_win = null;
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playMiniCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
            }
            args.Add(_slots_result_data.win_line_value);
            cs_main.getInstance.getCsMM.addMessage(117, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 117)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_mini_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_machine_jp;
            playSound_winBigWin(coin_type);
        }
        else
        {
            getCsNineSquarePrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1116, tempArgs);
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_mini_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_mini_win.HideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(coin_type);
        }
        _state = 0;
        _state_frame = 0;
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Puts the machine back to idle between spins. It clears lines, the JP icon, frames and
    /// effects, shows the plates the JP sequence may have hidden, and closes the player's overall
    /// display via 1039. It then stops every coroutine on this component and resets each plate and
    /// the spin-local fields; _state, _state_frame, _stopCount and _spinEndCallback are not
    /// touched.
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
        getCsNineSquarePrizeManager().hideEffect();
        if (isPlayer())
        {
            GameStateSubject.Instance.SubjectNotify(1039, null);
        }
        // Stops the looping flash, a pending fastSpinStop, coin shows and rabbitSpin alike. The
        // flag is cleared right after, so Update cannot restart the loop on its next call.
        StopAllCoroutines();
        _run_prize_animation = false;
        for (int i = 0; i < 9; i++)
        {
            getCsNineSquarePlate[i].resetSpin();
        }
        _is_rabbit_spin = false;
        _animation_name = string.Empty;
        _prize_frame = null;
    }

    //客戶端動畫測試用
    public void spin()
    {
        initSlotState();
        int[] finalPlate = new int[9] { 1, 11, 2, 11, 11,11, 11, 11, 11};// 自訂前9個盤面資料
        int[] prizzeLine = new int[3] { 0, 6, 7};//自訂中獎連線位置
        int[] bonus_spin_pos = new int[7] { 1, 3, 4, 5, 6, 7, 8};
        runSlot(finalPlate, prizzeLine, bonus_spin_pos);
    }

    /// <summary>
    /// Turns a server result into plate end frames, highlight positions and win line ids, picks the
    /// plate type and completion handler, then starts the spin through the int[] overload. The
    /// result is stored and initSlotState runs before anything else, because checkLine and the
    /// later stop() read the stored result.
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

        _is_free_spin = free_spin;
        _is_bonus_spin = bonus_spin;

        initSlotState();
        // Normal spin uses plate type 0, bonus spin 2 and free spin 1; when both flags are true,
        // the bonus branch is taken. Special event 1 swaps in the jackpot handler, which forwards
        // the stored result to the plain handler.
        if (!_is_free_spin && !_is_bonus_spin)
        {
            setPlateType(0);
            _spinEndCallback = delegate (cs_slots_result_data spin_result) { onSpinComplete(spin_result); };
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = delegate (cs_slots_result_data spin_result) { onJackpotSpinComplete(spin_result); };
            }
        }
        else if (_is_bonus_spin)
        {
            setPlateType(2);
            _spinEndCallback = delegate (cs_slots_result_data spin_result) { onBonusSpinComplete(spin_result); };
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = delegate (cs_slots_result_data spin_result) { onJackpotBonusSpinComplete(spin_result); };
            }
        }
        else if (_is_free_spin)
        {
            setPlateType(1);
            _spinEndCallback = delegate (cs_slots_result_data spin_result) { onFreeSpinComplete(spin_result); };
            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = delegate (cs_slots_result_data spin_result) { onJackpotFreeSpinComplete(spin_result); };
            }
        }

        // A full copy of the server symbols, so the rabbit override below does not change
        // source_symbol_types, which rabbitSpin still needs.
        int[] finalPlate = new int[slots_result_data.source_symbol_types.Length];
        List<int> bonus_plate = new List<int>();
        for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
        {
            int type = slots_result_data.source_symbol_types[i];
            finalPlate[i] = type;
            // Highlight positions: a normal spin collects plates showing symbol 4 or 5, a bonus
            // spin collects every plate whose symbol is not 0, and a free spin collects none here.
            if (!_is_bonus_spin && !_is_free_spin)
            {
                if (type == 4 || type == 5) //bonus or free spin
                {
                    bonus_plate.Add(i);
                }
            }
            else if (_is_bonus_spin)
            {
                if (type != 0) // no bell
                {
                    bonus_plate.Add(i);
                }
            }
        }

        // A bonus result always adds the centre plate 4, even if it was already collected above.
        if (slots_result_data.bonus)
        {
            bonus_plate.Add(4);
        }

        // ToArray makes a separate array, so clearing the list next leaves bonus_spin_pos intact.
        int[] bonus_spin_pos = bonus_plate.ToArray(); // bonus ,free spin ,bell image position
        bonus_plate.RemoveRange(0, bonus_plate.Count);
        // Outside bonus spins a lone symbol is not highlighted. Without bonus, fewer than 2
        // positions gives null; with bonus, the added centre is not counted, so fewer than 2
        // others leaves just {4}. Example: symbols 4 at plates 1 and 7 keep {1, 7}, while a bonus
        // result with one symbol 5 at plate 3 gives {3, 4}, which becomes {4}.
        if (!_is_bonus_spin)
        {
            if (!slots_result_data.bonus && bonus_spin_pos.Length < 2) //no bonus && not enough 2
            {
                bonus_spin_pos = null;
            }
            else if (slots_result_data.bonus && bonus_spin_pos.Length - 1 < 2) //with bonus && not enough 2
            {
                bonus_spin_pos = null;
                bonus_spin_pos = new int[1] { 4 };
            }
        }

        List<int> prize_line = new List<int>();
        // Scatter results test the eight lines for three symbol-2 plates. With plate index
        // column*3 + row, the line ids are 0 middle row, 1 top row, 2 bottom row, 3 the diagonal
        // from top-left, 4 the diagonal from bottom-left, 5 left column, 6 middle column and 7
        // right column.
        if (slots_result_data.scatter)
        {
            if (checkLine(1, 4, 7, 2))
                bonus_plate.Add(0);

            if (checkLine(0, 3, 6, 2))
                bonus_plate.Add(1);

            if (checkLine(2, 5, 8, 2))
                bonus_plate.Add(2);

            if (checkLine(0, 4, 8, 2))
                bonus_plate.Add(3);

            if (checkLine(2, 4, 6, 2))
                bonus_plate.Add(4);

            if (checkLine(0, 1, 2, 2))
                bonus_plate.Add(5);

            if (checkLine(3, 4, 5, 2))
                bonus_plate.Add(6);

            if (checkLine(6, 7, 8, 2))
                bonus_plate.Add(7);

            prize_line = bonus_plate;
            for (int i = 0; i < bonus_plate.Count; i++)
            {
                int pos = bonus_plate[i];
                for (int j = 0; j < slots_result_data.win_line_number; j++)
                {
                    SlotsWinLineData line_data = slots_result_data.win_line_datas[j];
                    int line_index = line_data.win_line_id;
                    if (pos == line_index)
                        break;
                    prize_line.Add(line_index);
                }
            }
        }
        else if (slots_result_data.win_line_number > 0)
        {
            // Otherwise the server's win line ids are used, in the server's order.
            for (int i = 0; i < slots_result_data.win_line_number; i++)
            {
                SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
                prize_line.Add(line_data.win_line_id);
            }
        }
        else if (slots_result_data.win_line_number == 0 && slots_result_data.overallType >= 1 && slots_result_data.overallType < 14)
        {
            //單圖中獎全部折線
            for (int i = 0; i < 8; i++)
            {
                prize_line.Add(i);
            }
        }

        // Copied to an array before both lists are cleared.
        int[] prizzeLine = prize_line.ToArray();
        bonus_plate.RemoveRange(0, bonus_plate.Count);
        prize_line.RemoveRange(0, prize_line.Count);
        int rabbitPos = slots_result_data.rabbitReelPos;
        // A rabbit position 0..8 marks the spin and makes that plate stop first on frame 14;
        // rabbitSpin later respins it to the real symbol. A value outside that range, such as -1,
        // leaves the plate alone.
        if (rabbitPos >= 0 && rabbitPos < 9)
        {
            _is_rabbit_spin = true;
            finalPlate[rabbitPos] = 14;
        }
        runSlot(finalPlate, prizzeLine, bonus_spin_pos);
    }

    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        // Two-argument form: bonus spin is false.
        runSlot(slots_result_data, free_spin, false);
    }

    /// <summary>
    /// True only when all three plates hold the symbol. It reads the stored result, which runSlot
    /// sets before calling it.
    /// </summary>
    bool checkLine(int a, int b, int c, int symbol)
    {
        if (_slots_result_data.source_symbol_types[a] == symbol &&
            _slots_result_data.source_symbol_types[b] == symbol &&
            _slots_result_data.source_symbol_types[c] == symbol)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// final_plate needs at least nine entries. Each plate gets its end frame before spin() starts
    /// it.
    /// </summary>
    public virtual void runSlot(int[] final_plate, int[] prize_line, int[] prize_pos)
    {
        _curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        if (isPlayer())
        {
            // Only the local player's spin turns the background music volume up; stop() turns it
            // down again on a win.
            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);//轉動開啟背景音量
        }

        for (int i = 0; i < 9; i++)
        {
            getCsNineSquarePlate[i]._endFrame = final_plate[i];
            getCsNineSquarePlate[i].spin();
        }
        _prize_line = prize_line;
        // A null prize_pos leaves _prize_frame as it is; on the result path initSlotState has
        // already set it to null, so no frames are shown.
        if (prize_pos != null)
        {
            _prize_frame = prize_pos;
        }
        _isSpin = true;
        if (_isFastSpin)
        {
            // Started by string so that setFastSpinState can cancel it with StopCoroutine(string),
            // which in Unity only stops coroutines started by name.
            StartCoroutine("fastSpinStop");
        }
    }

    /// <summary>
    /// After 0.85 s, sends action 11 from this manager, whether or not it is the local player's
    /// seat.
    /// </summary>
    protected virtual IEnumerator fastSpinStop()
    {
        _curState = "fastSpinStop";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        yield return new WaitForSeconds(0.85f);

        cs_net_sender_slots.getInstance.sendAction(11, (int)0, (int)0);
    }

    /// <summary>
    /// Called once per plate stop, and plays the stop sound for the player each time. On the ninth
    /// call or later it either finishes the spin (callback, notification 999, choice of
    /// presentation) or, for a rabbit spin, starts the one-plate respin.
    /// </summary>
    public override void stop()
    {
        _stopCount++;
        playSound_reelStop();
        // With a rabbit spin the count is not reset, so the respun plate's stop raises it to 10.
        // Since rabbitSpin has cleared _is_rabbit_spin, that call takes the finishing path.
        if (_stopCount >= MAX_PLATE)
        {
            _isSpin = false;
            if (!_is_rabbit_spin)
            {
                _curState = "stop__is_rabbit_spin";

                if (GameConfig.DEBUG)
                {
                    Debug.Log("_curState = " + _curState);//固定順序中獎連線 => 轉動結束
                }
                _stopCount = 0;
                if (_spinEndCallback != null)
                {
                    // Fired before the seat and result checks below, and nulled so it runs once
                    // per spin.
                    _spinEndCallback(_slots_result_data);
                    _spinEndCallback = null;
                }

                // A seat of -1 gets only the callback: no notification and no presentation.
                if (_seat_id == -1)
                {
                    return;
                }

                if (_slots_result_data == null)
                {
                    Debug.Log("_slots_result_data = null");
                    return;
                }

                ArrayList args = new ArrayList();
                args.Add(_seat_id);
                args.Add(_slots_result_data.win_line_value);
                args.Add(_slots_result_data.bellCount);
                args.Add(_slots_result_data.starCount);
                // Notification 999 carries, in order, the seat, the win value, the bell count and
                // the star count.
                GameStateSubject.Instance.SubjectNotify(999, args);//停止轉動中圖結束

                if (GameConfig.DEBUG)
                {
                    Debug.Log("finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount + ",  bell : " + _slots_result_data.bellCount);
                }

                // Any line, win value, bonus or scatter counts as a win; otherwise the player only
                // sends action 9.
                if (_slots_result_data.win_line_number > 0 || _slots_result_data.win_line_value > 0 || _slots_result_data.bonus || _slots_result_data.scatter)
                { // 有中獎值
                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false); // 關閉轉動中背景音量
                    }

                    // Branches are tried in priority order: fever (bonus with 5 bells, or scatter
                    // with 5 stars), overall type 1..13, special event 1, special event 2, big
                    // win, then free, bonus and auto spin, and finally manual play. A bonus with
                    // fewer than 5 bells falls through to the later checks.
                    if (_slots_result_data.bonus && _slots_result_data.bellCount == 5)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("neneSquare________________bonus");
                        }
                        _animation_name = "playGetFeverAnimationThenSend";
                        playSound_getFever();
                    }
                    else if (_slots_result_data.scatter && _slots_result_data.starCount == 5)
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
                        //overall 的全盤事件
                        _animation_name = "playOverallAnimationThenSend";
                        playSound_winLine(); // overall triple 
                    }
                    else if (_slots_result_data.special_event == 1)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("neneSquare________________JP");
                        }
                        // Jackpot: the line flash repeats while Update counts 15 frames before
                        // playJackpotCoin starts.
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
                        // Mega: the flash repeats while Update waits, 100 frames when there is no
                        // overall type 1..13.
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
                        // Big win: playBigWinCoin later picks copper or silver from its own ratio
                        // against the XML thresholds.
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
                            Debug.Log("neneSquare________________normal spin(沒特殊事件)"); // 手動狀態
                        }
                        // Manual play repeats the full flash until the next spin's initSlotState,
                        // and the player sends action 9 at once instead of after an animation.
                        _animation_name = "playFullPrizeAnimation";
                        if (isPlayer())
                        {
                            cs_net_sender_slots.getInstance.sendAction(9, (int)0, (int)0);
                            playSound_winLine();
                        }
                    }

                    // Update starts the named coroutine on its next call.
                    _run_prize_animation = true;
                }
                else
                {
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(9, (int)0, (int)0);
                    }
                }
            }
            else
            {
                // Rabbit path: notification 1032 with the seat, then the respin starts after
                // rabbitSpin's 0.3 s delay; _stopCount stays at 9.
                ArrayList args = new ArrayList();
                args.Add(_seat_id);
                GameStateSubject.Instance.SubjectNotify(1032, args);
                StartCoroutine("rabbitSpin");
            }
        }
    }

    /// <summary>
    /// Respins only the rabbit plate. The plate is reset, given the real symbol from the result in
    /// place of the 14 it stopped on, flagged as a rabbit spin and spun again.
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
        getCsNineSquarePlate[rabbitPos].resetSpin();
        getCsNineSquarePlate[rabbitPos]._endFrame = finalPlate;
        getCsNineSquarePlate[rabbitPos].setRabbitSpin = true;
        getCsNineSquarePlate[rabbitPos].spin();
        // Cleared here so that the coming stop() of this plate takes the finishing path.
        _is_rabbit_spin = false;
        playSound_rabbitSpin();
    }

    /// <summary>
    /// One 1 s flash after a 0.5 s pause; the player then sends action 9 and the machine returns to
    /// idle through initSlotState.
    /// </summary>
    IEnumerator checkLineAndCallNext()
    {
        yield return new WaitForSeconds(0.5f);
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
        yield return new WaitForSeconds(1f);

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, (int)0, (int)0);
        }
        initSlotState();
    }

    /// <summary>
    /// True only when every plate's _runState is 1 or more; it stops at the first plate below 1.
    /// </summary>
    public virtual bool checkCanStop()
    {
        bool result = true;
        for (int i = 0; i < 9; i++)
        {
            int runState = getCsNineSquarePlate[i]._runState;
            if (runState < 1)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Sets the stop-pressed flag on three plate indexes. Indexes follow column*3 + row, so 0, 1, 2
    /// is the left column.
    /// </summary>
    public virtual void stopSpinRow(int a, int b, int c)
    {
        _curState = "stopSpinRow_手動停止軸";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        getCsNineSquarePlate[a]._isStopPressed = true;
        getCsNineSquarePlate[b]._isStopPressed = true;
        getCsNineSquarePlate[c]._isStopPressed = true;
    }

    /// <summary>
    /// Sets the stop-pressed flag on each plate that does not have it yet.
    /// </summary>
    public virtual void stopSpinAll()
    {
        _curState = "stopSpinAll_手動停止全部";
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        for (int i = 0; i < 9; i++)
        {
            if (!getCsNineSquarePlate[i]._isStopPressed)
            {
                getCsNineSquarePlate[i]._isStopPressed = true;
            }
        }
    }

    /// <summary>
    /// Calls stopByPlayer on all nine plates, without touching this manager's counters or flags.
    /// </summary>
    public virtual void leaveAndStopSpin()
    {
        for (int i = 0; i < 9; i++)
        {
            getCsNineSquarePlate[i].stopByPlayer();
        }
    }

    /// <summary>
    /// Passes the type to each plate. The backgrounds play sprite animation 1 for any type above 0
    /// (free or bonus) and animation 0 for normal play.
    /// </summary>
    protected virtual void setPlateType(int type)
    {
        for (int i = 0; i < 9; i++)
        {
            getCsNineSquarePlate[i].setPlateType(type);
            if (type > 0)
            {
                _slot_plateBg[i].GetComponent<PackedSprite>().PlayAnim(0, 1);
            }
            else
            {
                _slot_plateBg[i].GetComponent<PackedSprite>().PlayAnim(0, 0);
            }
        }
    }

    /// <summary>
    /// Outside a spin it only stores the flag, which the next runSlot reads. During a spin,
    /// switching on sends action 11 at once and clears _isSpin so another toggle cannot send it
    /// again; switching off cancels a pending fastSpinStop.
    /// </summary>
    public virtual void setFastSpinState(bool enable)
    {
        _curState = "setFastSpinState = " + enable;
        if (GameConfig.DEBUG)
        {
            Debug.Log("_curState = " + _curState);
        }

        _isFastSpin = enable;
        if (_isSpin)
        {
            if (_isFastSpin)
            {
                cs_net_sender_slots.getInstance.sendAction(11, (int)0, (int)0);
                _isSpin = false;
            }
            else if (!_isFastSpin)
            {
                StopCoroutine("fastSpinStop");
            }
        }
    }

    public virtual void changeState(int state)
    {
        // Only 1 to 10 are accepted; 0, negatives and 11 or more are ignored. States 1, 4 and 10
        // are stored, but Update has no case for them.
        if (state <= 0 || state >= 11)
        {
            return;
        }
        _state = state;
        // Resetting the counter lets Update start the new tier's coroutine from the beginning.
        _state_frame = 0;
    }

    /// <summary>
    /// Uses the same ratio as playBigWinCoin but compares it with
    /// _machineConfig.copper_big_win_mul, not the XML slot data. Example: total bet 90 and win 450
    /// give 5, which is a big win when the copper multiplier is 5 or less.
    /// </summary>
    public virtual bool isBigWin()
    {
        double total_bet = (Int64)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
        double mul = (_slots_result_data.win_line_value / total_bet);
        if (mul >= _machineConfig.copper_big_win_mul)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Normal spin completion: the local player sends action 4.
    /// </summary>
    public void onSpinComplete(cs_slots_result_data spin_result)
    {
        if (isPlayer())
        {
            _curState = "onSpinComplete";
            if (GameConfig.DEBUG)
            {
                Debug.Log("_curState = " + _curState);
            }

            cs_net_sender_slots.getInstance.sendAction(4, (int)0, (int)0);
        }
    }

    public void onJackpotSpinComplete(cs_slots_result_data spin_result)
    {
        // Passes the stored result, which is the same object stop() hands to the callback.
        onSpinComplete(_slots_result_data);
    }

    public virtual void onFreeSpinComplete(cs_slots_result_data spin_result)
    {
        // Free spin completion: the local player sends action 5.
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(5, (int)0, (int)0);
        }
    }

    public void onJackpotFreeSpinComplete(cs_slots_result_data spin_result)
    {
        onFreeSpinComplete(_slots_result_data);
    }

    public void onBonusSpinComplete(cs_slots_result_data spin_result)
    {
        // Bonus spin completion: the local player sends action 12.
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(12, (int)0, (int)0);
        }
    }

    public void onJackpotBonusSpinComplete(cs_slots_result_data spin_result)
    {
        onBonusSpinComplete(_slots_result_data);
    }

    public virtual void setMainPlateType(bool type)
    {
        // true selects the normal plate type 0; false selects type 1, the same type a free spin
        // uses.
        if (type)
        {
            setPlateType(0);
        }
        else
        {
            setPlateType(1);
        }
    }

    public virtual void setSpecailSpinState(bool state)
    {
    }

    public void playSound_reelStop()//紅色三角停下音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop", false);
        }
    }

    /// <summary>
    /// Five or more win lines play the many-line sound; fewer play the plain win sound.
    /// </summary>
    public virtual void playSound_winLine()//一般得獎音效
    {
        if (isPlayer())
        {
            if (_slots_result_data.win_line_number >= 5)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
            }
            else
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
            }
        }
    }

    public void playSound_winJackpot()//jp音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_jp", false);
        }
    }

    public void playSound_getFever()//贏得fever音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_feverGet", false);
        }
    }

    public void playSound_winOverall()//贏得全盤音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall", false);
        }
    }

    public void playSound_rabbitSpin()//兔子音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_rabbitSpin", false);
        }
    }

    /// <summary>
    /// Any coin type above 0 counts as silver here, so the grand, major, minor and mini tiers (type
    /// 4) play the silver clip.
    /// </summary>
    public void playSound_winBigWin(int coinType = 0)//copper贏得大獎音效
    {
        if (isPlayer())
        {
            if (coinType > 0) //silver
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
            }
            else //copper
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
            }
        }
    }

    /// <summary>
    /// Must be called with the same coin type that was played, so that the same clip is stopped.
    /// </summary>
    public void stopSound_winBigWin(int coinType = 0)//關閉copper贏得大獎音效
    {
        if (isPlayer())
        {
            if (coinType > 0) //silver
            {
                cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
            }
            else //copper
            {
                cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
            }
        }
    }

    public virtual void playSound_winMegaWin()//贏得MEGA WIN音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
        }
    }
    /// <summary>
    /// Paired with playSound_winMegaWin; playMegaWinCoin calls it after hiding the window.
    /// </summary>
    public virtual void stopSound_winMegaWin()//關閉MEGA WIN音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        }
    }

    public void playSound_winJackpot_sound()//贏得JP音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
        }
    }

    /// <summary>
    /// Paired with playSound_winJackpot_sound; playJackpotCoin calls it after hiding the window.
    /// </summary>
    public void stopSound_winJackpot_sound()//關閉JP音效
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
        }
    }
}
