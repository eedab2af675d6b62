/*
 * Runs one seat's slot board. It builds the reel cells, loads a server result into them, spins and
 * stops them, then picks and plays a win presentation before asking the server for the next step.
 * For the local player it also keeps up to four cloned boards for free spins, each with its own
 * prize manager and line layer, and switches the view between the main board and those clones.
 * runSlot loads the result and starts spinPlatePlane. Every stopped cell calls SlotStop, and once
 * all cells on all active boards have stopped, afterStop runs the chosen callback and animation.
 * initSlotState, run at the start of each spin, clears the previous round's overlays, lines and
 * coroutines, and initPlate must run before everything else.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides the base slot manager's setup, spin, stop and prize-animation hooks. For seats other
/// than the local player (isPlayer false), the free-spin clones, door and machineJP objects are not
/// built, and the free-spin paths either use the main board or return early.
/// </summary>
public class cs_slot_manager_chilli : cs_slot_manager
{

 #region Struct
    /// <summary>
    /// Pair of objects under one child of Background/machineJP: ShowMjpAnima hides bgObj and shows
    /// aniObj, and HideAllMjpAnima reverses that.
    /// </summary>
    private struct MachineJpAniInfo
    {
        public GameObject bgObj;
        public GameObject aniObj;
    }  
#endregion

#region Variable
    //免費模式，盤面主要的結構
    private readonly Dictionary<int, List<int>> MULTI_PLATE_TYPE_COLUMNS = new Dictionary<int, List<int>>
    {
        {0, new List<int>{0 }},
        {1, new List<int>{3 ,4 }},
        {2, new List<int>{2 ,4 }},
        {3, new List<int>{0 ,3 }},
        {4, new List<int>{0 ,4 }},
        {5, new List<int>{1 ,3 }},
        {6, new List<int>{1 ,4 }},
        {7, new List<int>{0 ,3 ,4 }}
    };

    /// <summary>
    /// Fifteen single-bit masks, one per result cell; GetLockColumnPos tests entry i against
    /// ShowDataB[0] to decide whether cell i is locked.
    /// </summary>
    private readonly long[] bit_right ={0x0001, 0x0002, 0x0004, 0x0008, 0x0010, 0x0020, 0x0040, 0x0080, 0x0100, 0x0200, 0x0400, 0x0800, 0x1000, 0x2000, 0x4000};

    /// <summary>
    /// Number of free-spin board clones built in initPlate; showFreeSpinMultiPlate activates the
    /// first multiCount of them and hides the rest.
    /// </summary>
    private const int MULTI_PLATE_MAX_COUNT = 4;
    GameObject _main_plate_combin;
    /// <summary>
    /// Guards initMultiPlate so the clones are scaled and the free-spin root hidden only on the
    /// first call.
    /// </summary>
    bool _is_init_plate = false; // 免費模式初始化

    /// <summary>
    /// Boards spinning this round: multi_count from the result for the local player's free spins,
    /// otherwise 1. SlotStop multiplies the cell count by it to know when every board has stopped.
    /// </summary>
    private int _multi_plate_count = 1; //免費模式轉盤個數
    private Transform _free_spin_pos_root;
    private GameObject[] _free_spin_multi_plate;
    private cs_slot_prize_manager_chilli[] _free_spin_prize_managers;
    private cs_slot_line_layer_chilli[] _free_spin_line_layers;
    /// <summary>
    /// Keyed by board index 0 to 3; each array is indexed by plate id and filled by finding the
    /// clone's children named plate_&lt;id&gt;.
    /// </summary>
    private Dictionary<int, GameObject[]> _free_spin_slot_plates; // 免費模式的 plate : { combineNum, plates}
    private List<Transform> _free_spin_positions;       
    /// <summary>
    /// Win line ids of the main board, filled by PlayWinLineAnima and read by
    /// playFullPrizeAnimation, so the latter must run the former first.
    /// </summary>
    private int[] _win_line; // 中獎線路
    /// <summary>
    /// Rebuilt by PlayMultiWinLineAnima on every call; a board with no wins gets an empty array,
    /// which the later index checks skip.
    /// </summary>
    private Dictionary<int, int[]> _free_spin_win_lines; // 免費模式的中獎線路 { combineNum, winLines[]}

    private GameObject _door_obj; // 門物件
    private Animator _door_animator; // 門動畫

    /// <summary>
    /// Symbol value in its 1-based result form (compared before the minus one), taken from the
    /// first earlyPlaySymbol entry; cells with it drive the fire flag and reel prize numbering.
    /// </summary>
    private int _early_symbol;
    /// <summary>
    /// Largest per-board win line count in the current free spin; playFullPrizeAnimation steps line
    /// indices up to it.
    /// </summary>
    private int _line_max_count;
    /// <summary>
    /// Set by afterStop branches and consumed by CheckAndPlayWinLineSound, so the win sound plays
    /// at most once per time it is set.
    /// </summary>
    private bool _is_play_win_line_sound;
    /// <summary>
    /// One entry per child of machineJP, built only for the local player; special events 5 to 9
    /// select entries 0 to 4.
    /// </summary>
    private MachineJpAniInfo[] _mjp_animas;

    /// <summary>
    /// True when at least three cells across all spinning boards show the early symbol; reset at
    /// the start of each runSlot.
    /// </summary>
    public bool  GetIsShowFireAni { get; private set; }
#endregion

#region Override
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // The table's bet id selects the slot id, which then decides whether VIP display is on
        // and, when VIP show data exists, which VIP mode SlotStop uses; _vipMode keeps its
        // previous value when no data is found.
        var betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(betID);
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);

        _early_symbol = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol[0];
        
        var cs =cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        if(cs != null)
            _vipMode = cs.getShowType;

        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[MAX_PLATE];
        // Maps loop order to plate ids: index i * _height + j is column i, row j. The table runs
        // in groups of four, one id from 15 to 19 followed by three ids from 0 to 14. Ids 0 to 14
        // are result cells fed from start_frame, and ids 15 to 19 are extra cells that get random
        // symbols.
        _plate_id = new int[] { 15, 0, 1, 2, 16, 3, 4, 5, 17, 6, 7, 8, 18, 9, 10, 11, 19, 12, 13, 14 };

        _main_plate_combin = transform.Find("plate_combination").gameObject;
        // Boards of other seats are shifted up 85 units inside the machine.
        if (!isPlayer())
        {
            _main_plate_combin.transform.localPosition = new Vector3(0.0f, 85.0f, 0.0f);
        }

        for (int i = 0; i < _width; ++i)
        {
            for (int j = 0; j < _height; ++j)
            {
                float pos_x = OP_X + OFF_X * i;
                float pos_y = OP_Y + OFF_Y * j;

                GameObject o = Instantiate(obj, _main_plate_combin.transform) as GameObject;
                o.AddComponent<cs_slot_plate_chilli>();
                o.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                o.transform.localPosition = new Vector3(pos_x, pos_y, 0.0f);

                // Cells are stored by plate id, not loop order, so _slot_plate[id] lines up with
                // result arrays indexed the same way.
                int id = _plate_id[i * _height + j];
                o.transform.name = "plate_" + id;

                cs_slot_plate_chilli plate = o.GetComponent<cs_slot_plate_chilli>();
                plate.addCycleNum(i);

                _slot_plate[id] = o;

                int icon_id = 0;
                if (id < 15)
                {
                    // Result symbols are 1-based and plate icons 0-based, so start_frame values
                    // are decremented; start_frame needs entries for ids 0 to 14.
                    icon_id = start_frame[id] - 1;
                }
                else
                {
                    // Extra cells pick a uniformly random entry from symbolList; Random.Range with
                    // int bounds excludes the upper bound, so idx stays in range.
                    int idx = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
                    idx  = Random.Range(0 , idx);
                    icon_id = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[idx] -1;
                }

                plate.setPlateIcon(icon_id);

                // Only result cells add prize positions, and they are added in column-by-column
                // loop order rather than id order.
                if (id < 15)
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(pos_x, pos_y, 0.0f));
            }
        }

        getCsSlotPrizeManager().seatID = _seat_id;

        // The root is switched on during setup so that clones placed under it are active when
        // GetComponentInChildren searches them, since that call skips inactive objects by default.
        // initMultiPlate hides the root again on first use.
        _free_spin_pos_root = transform.Find("free_spin_pos_parents");
        _free_spin_pos_root.gameObject.SetActive(true);

        // The line layer and prize manager are moved under the main board before it is cloned
        // below, so every clone carries its own copy, which the GetComponentInChildren calls then
        // find.
        _slot_line_layer.transform.parent = _main_plate_combin.transform;
        _slot_line_layer.transform.localPosition = new Vector3(0.0f, -76f, -5f);

        getCsSlotPrizeManager().transform.parent = _main_plate_combin.transform;
        getCsSlotPrizeManager().transform.localPosition = Vector3.zero;
 
        if (isPlayer())
        {
            _free_spin_positions = new List<Transform>();

            _free_spin_multi_plate = new GameObject[MULTI_PLATE_MAX_COUNT];
            _free_spin_prize_managers = new cs_slot_prize_manager_chilli[MULTI_PLATE_MAX_COUNT];
            _free_spin_line_layers = new cs_slot_line_layer_chilli[MULTI_PLATE_MAX_COUNT];
            _free_spin_slot_plates = new Dictionary<int, GameObject[]>();
            _free_spin_win_lines = new Dictionary<int, int[]>();

            // Each child of the root is a possible board anchor; showFreeSpinMultiPlate picks
            // anchors using an offset that depends on the board count.
            for (int i = 0;i < _free_spin_pos_root.childCount; i++)
            {
                _free_spin_positions.Add(_free_spin_pos_root.GetChild(i));
            }

            for (int i = 0; i < MULTI_PLATE_MAX_COUNT; ++i)
            {
                _free_spin_slot_plates[i] = new GameObject[MAX_PLATE];

                // Clones start at scale zero, so they stay invisible until initMultiPlate sets
                // them to half size.
                GameObject obj_instance = Instantiate(_main_plate_combin) as GameObject;
                obj_instance.transform.parent = _free_spin_pos_root;
                obj_instance.transform.position = Vector3.zero;
                obj_instance.transform.localScale = Vector3.zero;
                obj_instance.gameObject.SetActive(true);
                _free_spin_multi_plate[i] = obj_instance;
                _free_spin_prize_managers[i] = obj_instance.GetComponentInChildren<cs_slot_prize_manager_chilli>();
                // Gives each clone's prize manager a back-reference to this manager.
                _free_spin_prize_managers[i].SetCsSlotChilli = this;
                _free_spin_line_layers[i] = obj_instance.GetComponentInChildren<cs_slot_line_layer_chilli>();

                for (int j = 0; j < MAX_PLATE; ++j)
                {
                    string plate_name = string.Format("plate_{0}", j);
                    // Clone cells keep the plate_<id> names set above, so lookup by name yields
                    // the same id order as _slot_plate; a missing name leaves t_plate null and
                    // this line throws.
                    Transform t_plate = obj_instance.transform.Find(plate_name);
                    _free_spin_slot_plates[i][j] = t_plate.gameObject;
                }
            }

            // 門物件底下，有門兩扇門
            _door_obj = transform.Find("doorObj").gameObject;
            _door_animator = _door_obj.GetComponent<Animator>();
            // Each machineJP child must have fire_bg and fire_ani children; Find returns null
            // otherwise and the .gameObject access throws.
            Transform t_machineJp = Background.transform.Find("machineJP");
            _mjp_animas = new MachineJpAniInfo[t_machineJp.childCount];
            for(int i = 0; i < t_machineJp.childCount; ++i)
            {
                _mjp_animas[i].bgObj = t_machineJp.GetChild(i).Find("fire_bg").gameObject;
                _mjp_animas[i].aniObj = t_machineJp.GetChild(i).Find("fire_ani").gameObject;
            }
        }
    }

    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        // The stored result is cleared first and reassigned only after the cells are loaded, just
        // before the board view is switched and spinning starts.
        _slots_result_data = null;
        _is_free_spin = free_spin;
        // Must be set before initSlotState, which clears exactly that many free-spin boards.
        _multi_plate_count = (_is_free_spin && isPlayer()) ? slots_result_data.multi_count : 1;
        // Also stops every coroutine left from the previous round and clears the chosen animation
        // name.
        initSlotState();
        hideAllLine();

        if (!_is_free_spin)
        {
            // The chosen callback runs once in afterStop; special_event 1 selects the jackpot
            // variant in both main and free spins.
            _spinEndCallback = onSpinComplete;
            if (slots_result_data.special_event == 1)
                _spinEndCallback = onJackpotSpinComplete;
        }
        else
        {
            _spinEndCallback = onFreeSpinComplete;
            if (slots_result_data.special_event == 1)
                _spinEndCallback = onJackpotFreeSpinComplete;
        }

        GetIsShowFireAni = false;
        int earlyCount = 0;
        if (!_is_free_spin)
        {
            // Counts early symbols on the main result; three or more anywhere on the board set
            // GetIsShowFireAni.
            var sumbs = slots_result_data.source_symbol_types;
            for(int i = 0; i < sumbs.Length; ++i)
            {
                if (sumbs[i] == _early_symbol)
                    earlyCount++;
            }
            if (earlyCount >= 3) GetIsShowFireAni = true;

            // main spin
            // 獎項顯示配置
            var prize_manager = (cs_slot_prize_manager_chilli)getCsSlotPrizeManager();
            prize_manager.registerPrizeLayer(slots_result_data, seatID);
            // Reel prize numbering restarts at 1 on the main board.
            prize_manager.SetAllReelPrizeNumber(1);            

            // 停輪顯示配置
            int reelPrizeNum = 1;           
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; ++i)
            {
                cs_slot_plate_chilli plate = _slot_plate[i].GetComponent<cs_slot_plate_chilli>();
                int symbol = slots_result_data.source_symbol_types[i];
                // _final_plate holds the 0-based icon the cell stops on; result index i addresses
                // the cell with plate id i.
                plate._final_plate = symbol - 1;
                // When the reel prize system is active, each early-symbol cell gets the next
                // number in id order; for example early symbols at ids 2, 7 and 11 receive 1, 2
                // and 3.
                if (prize_manager.isReelPrizeSystemAndisReelPrize() && symbol == _early_symbol)
                {
                    plate.setReelPrizeNum(reelPrizeNum);
                    reelPrizeNum++;
                }
                
                // Logs stop icons 11, 12 and 13, which are result symbols 12 to 14.
                if (plate._final_plate > 10 && plate._final_plate < 14)
                {
                    Debug.LogWarning("symbol ID : " + plate._final_plate);
                }
            }
        }
        else
        {
            // free spin
            if (isPlayer())
            {
                // In free spin, early symbols are counted over all boards together, so two on one
                // board and one on another also set the flag.
                for (int multiNum = 0; multiNum < _multi_plate_count; ++multiNum)
                {
                    for(int i = 0; i < slots_result_data.multi_source_symbol_types[multiNum].Length; ++i)
                    {
                        if (slots_result_data.multi_source_symbol_types[multiNum][i] == _early_symbol)
                            earlyCount++;
                    }
                }
                if (earlyCount >=3)
                    GetIsShowFireAni = true;

                // 獎項顯示配置
                int prizeNumber = 1;       
                int reelPrizeNum = 1;
                // Both counters carry across boards: SetAllReelPrizeNumber returns the next number
                // to use, and reelPrizeNum keeps rising, so board 1 continues numbering where
                // board 0 ended.
                for (int i = 0; i < _multi_plate_count; ++i)
                {
                    _free_spin_prize_managers[i].registerMultiPrizeLayer(slots_result_data, seatID, i);
                    prizeNumber = _free_spin_prize_managers[i].SetAllReelPrizeNumber(prizeNumber);
                    for (int j = 0; j < slots_result_data.multi_source_symbol_types[i].Length; ++j)
                    {
                        cs_slot_plate_chilli plate = _free_spin_slot_plates[i][j].GetComponent<cs_slot_plate_chilli>();

                        int symbol = slots_result_data.multi_source_symbol_types[i][j];
                        plate._final_plate = symbol - 1;
                        if (_free_spin_prize_managers[i].isReelPrizeSystemAndisReelPrize() && symbol == _early_symbol)
                        {
                            plate.setReelPrizeNum(reelPrizeNum);
                            reelPrizeNum++;
                        }
                    }
                }
            }
        }

        _slots_result_data = slots_result_data;

        // Non-free spins and other seats use the main board; it is re-enabled only if a previous
        // free spin hid it.
        if (!_is_free_spin || !isPlayer())
        {
            if (!_main_plate_combin.activeSelf)
            {
                _main_plate_combin.SetActive(true);
                _free_spin_pos_root.gameObject.SetActive(false);
            }
        }
        else
        {
            // If the main board is still showing because doBeforeFreeSpin did not switch the view
            // first, the clones are laid out with type 0 and the view switches here.
            if (_main_plate_combin.activeSelf)
            {
                showFreeSpinMultiPlate(_slots_result_data.multi_count);
                showFreeSpin(true);
            }
        }

        // Stop counter reset before spinning; SlotStop counts up from zero.
        _stop_conut = 0;
        StartCoroutine(spinPlatePlane());
    }
    protected override IEnumerator spinPlatePlane()
    {
        bool fastSpin = _slots_result_data.fastspin;

        List<int> typeColumns = null; // 免費模式初始轉盤會使用

        // For the local player's free spins, columns listed by GetLockColumnPos(0) do not spin,
        // and each of their cells counts as stopped immediately.
        if (_is_free_spin && isPlayer())
        {
            typeColumns = GetLockColumnPos(0);
        }

        // Walks columns left to right, then each column's cells, and for each cell every active
        // board. It waits 0.05 s before the next column, so the reels start in a staggered sweep.
        for (int i = 0; i < _width; ++i)
        {
            for (int j = i * _height; j < (_height + i * _height); ++j)
            {
                for (int multiNum = 0; multiNum < _multi_plate_count; ++multiNum)
                {
                    // j walks loop order, so _plate_id converts it to the plate id the cells are
                    // stored under.
                    int plateID = _plate_id[j];

                    Plate script;
                    if (!_is_free_spin || !isPlayer())
                    {
                        script = _slot_plate[plateID].GetComponentInChildren<Plate>();
                    }
                    else
                    {
                        script = _free_spin_slot_plates[multiNum][plateID].GetComponentInChildren<Plate>();
                    }

                    // Other seats in free spin do not spin: each cell waits 0.1 s and is counted
                    // as stopped, with _multi_plate_count always 1 for them.
                    if (_is_free_spin && !isPlayer())
                    {
                        yield return new WaitForSeconds(0.1f);
                        SlotStop();
                    }
                    else
                    {
                        // A null list spins every cell, and so does an empty list.
                        if (typeColumns == null || !typeColumns.Contains(i))
                        {
                            script.Spin(fastSpin);
                        }
                        else
                        {
                            // A locked cell is counted as stopped right away, so SlotStop's total
                            // still reaches every cell on every board.
                            SlotStop();
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    protected override void afterStop()
    {
        // The callback is cleared after one call, so a second afterStop for the same result does
        // not repeat it.
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        _is_play_win_line_sound = false;
        bool run_prize = false;
        // A prize is pending if the main manager, or the manager of any active free-spin board,
        // has a prize layer.
        if (!_is_free_spin || !isPlayer())
        {
            run_prize = getCsSlotPrizeManager().isPrizeLayer();
        }
        else
        {
            for (int i = 0; i < _multi_plate_count; ++i)
            {
                if(_free_spin_prize_managers[i].isPrizeLayer())
                {
                    run_prize = true;
                    break;
                }
            }
        }

        // Event 999 carries the seat id and win value; with a free-spin prize it is delayed 2 s,
        // otherwise it is sent at once.
        ArrayList _args = new ArrayList ();
		_args.Add (_seat_id);
		_args.Add (_slots_result_data.win_line_value);

        if (_is_free_spin && run_prize)
        {
            StartCoroutine(delayShowWinMoney(2.0f, _args));
        }
        else
        {
            GameStateSubject.Instance.SubjectNotify(999, _args);
        }

        // Presentation runs only when a prize layer exists or the win value is positive; otherwise
        // the local player requests the next state with action 9 straight away.
        if (run_prize || _slots_result_data.win_line_value > 0)
        {
            bool isWinLine = false;
            // isWinLine is true if any board reports at least one win line.
            if (!_is_free_spin)
            {
                isWinLine = _slots_result_data.win_line_number > 0;
            }
            else
            {
                for(int i = 0; i < _slots_result_data.multi_win_line_number.Length; ++i)
                {
                    if (_slots_result_data.multi_win_line_number[i] > 0)
                    {
                        isWinLine = true;
                        break;
                    }
                }
            }

            if (isWinLine || _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0 || _slots_result_data.win_line_value > 0)
            {
                // For the local player's free spins, closeBGMusicVol(true) is called 2 s later.
                if (isPlayer() && _is_free_spin)
                {
                    StartCoroutine(delayCloseMusic(2.0f));
                }

                // Branches are checked in priority order: bonus, scatter, special events 1, 2 and
                // 5 to 9, big win, free spin, auto spin, then the default. Only the first match
                // applies, and each stores a method name in _animation_name.
                if (_slots_result_data.bonus)
                {
                    _animation_name = "playBonusAnimationThenSend";

                    if (isPlayer())
                    {
                        _is_play_win_line_sound = true;
                        if (!_is_free_spin)
                            cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                    }
                }
                else if (_slots_result_data.scatter)
                {
                    _animation_name = "playFreeSpinAnimationThenSend";

                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        playSound_winScatter();
                        playSlotAnimation(800);
                    }
                }
                else if (_slots_result_data.special_event == 1)
                {
                    // Special event 1 uses state 3 and calls the jackpot sound for every seat, not
                    // only the local player.
                    _animation_name = "playFullPrizeAnimation";
                    changeState(3);

                    playSound_winJackpot();

                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        playSlotAnimation(1300);
                    }
                }
                else if (_slots_result_data.special_event == 2)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(5);

                    if (isPlayer())
                    {
                        _is_play_win_line_sound = true;
                        playSlotAnimation(1200);
                    }
                }
                else if(_slots_result_data.special_event == 5)
                {
                    // Special events 5 to 9 map to states 6 to 10 and machineJP entries 0 to 4;
                    // events 8 and 9 show the fire without a playSlotAnimation call.
                    _animation_name = "playFullPrizeAnimation";
                    changeState(6);

                    PlaySoundMachineJP();

                    if(isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        playSlotAnimation(1400);
                        ShowMjpAnima(0);
                    }                    
                }
                else if(_slots_result_data.special_event == 6)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(7);

                    PlaySoundMachineJP();

                    if(isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        playSlotAnimation(1600);
                        ShowMjpAnima(1);
                    }
                }
                else if (_slots_result_data.special_event == 7)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(8);

                    PlaySoundMachineJP();

                    if(isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        playSlotAnimation(1500);
                        ShowMjpAnima(2);
                    }
                }
                else if (_slots_result_data.special_event == 8)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(9);

                    PlaySoundMachineJP();

                    if(isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        ShowMjpAnima(3);
                    }
                }
                else if (_slots_result_data.special_event == 9)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(10);

                    PlaySoundMachineJP();

                    if(isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        ShowMjpAnima(4);
                    }
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(2);

                    if (isPlayer())
                    {
                        _is_play_win_line_sound = true;
                        playSlotAnimation(1100);
                    }
                }
                else if (_is_free_spin)
                {
                    // Free-spin and auto-spin line wins use the animation that sends the
                    // next-state action itself once it finishes.
                    _animation_name = "playLinePrizeAnimationThenSend";
                    
                    if (isPlayer())
                    {
                        _is_play_win_line_sound = true;    
                    }
                }
                else if(isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";

                    if (isPlayer())
                    {
                        _is_play_win_line_sound = true;    
                    }
                }
                else
                {
                    // Default win: playFullPrizeAnimation does not send the next-state action, so
                    // the local player schedules it here after 1.5 s.
                    _animation_name = "playFullPrizeAnimation";

                    if (isPlayer())
                    {
                        StartCoroutine(delayCallNextState(1.5f));
                        _is_play_win_line_sound = true;
                        playSlotAnimation(600);
                    }
                }

                _run_prize_animation = true;
            }
        } else{
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
	}

    /// <summary>
    /// Waits, then sends event 999. Like the other delay coroutines below, it is cancelled if
    /// initSlotState stops all coroutines first.
    /// </summary>
    IEnumerator delayShowWinMoney(float time, ArrayList _args)
    {
        yield return new WaitForSeconds(time);
        GameStateSubject.Instance.SubjectNotify(999, _args);
    }

    /// <summary>
    /// Calls closeBGMusicVol(true) once the delay has passed.
    /// </summary>
    IEnumerator delayCloseMusic(float time){
        yield return new WaitForSeconds(time);
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
    }

    /// <summary>
    /// Requests the next state with action 9 once the delay has passed.
    /// </summary>
    IEnumerator delayCallNextState(float time)
    {
        yield return new WaitForSeconds(time);
        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

    protected override IEnumerator playFullPrizeAnimation()
    {
        if (!_is_free_spin)
        {
            // Reel prizes play first, then all lines blink together, then each line plays on its
            // own; PlayWinLineAnima must run before the loop because it fills _win_line.
            yield return StartCoroutine(PlayAllReelPrizeAnima());
            yield return StartCoroutine(PlayWinLineAnima());

            // For each win line in turn: hide its winning cells so the prize overlay shows, blink
            // the line three times (0.3 s on, 0.5 s off), remove the overlay, restore the cells,
            // then pause 0.5 s. Each line takes about 2.9 s.
            for(int index = 0; index < _win_line.Length; ++index)
            {
                SlotsWinLineData line_data = _slots_result_data.win_line_datas[index];
                for (int i = 0; i < line_data.win_symbol_number; ++i)
                {
                    _slot_plate[line_data.win_locIDs[i]].SetActive(false);
                }

                // Only the local player sees the result's VIP animation variant; other seats pass
                // 0.
                if (isPlayer())
                {
                    getCsSlotPrizeManager().showPrize(index, _slots_result_data.vipAnim);
                }
                else
                {
                    getCsSlotPrizeManager().showPrize(index, 0);
                }

                for (int i = 0; i < 3; ++i)
                {
                    showPrizelLine(_win_line[index]);
                    yield return new WaitForSeconds(0.3f);
                    hidePrizelLine(_win_line[index]);
                    yield return new WaitForSeconds(0.5f);
                }

                getCsSlotPrizeManager().hidePrize(index);

                for (int i = 0; i < line_data.win_symbol_number; ++i)
                {
                    _slot_plate[line_data.win_locIDs[i]].SetActive(true);
                }

                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            // Other seats have no free-spin boards, so nothing plays for them.
            if (!isPlayer())
            {
                yield break;
            }

            yield return StartCoroutine(PlayMultiAllReelPrizeAnima());
            yield return StartCoroutine(PlayMultiWinLineAnima());

            // Boards have different line counts. With 3 lines on board 0 and 1 on board 1,
            // _line_max_count is 3, and at indices 1 and 2 the length check skips board 1 while
            // board 0 keeps going.
            for (int index = 0; index < _line_max_count; ++index)
            {
                // 一格，會有數個combine的假輪軸
                // 所以要中獎線數，走全局的最大值
                // 顯示上，使用combine自己的線對應的輪軸
                
                for (int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
                {
                    int[] line_ids = _free_spin_win_lines[combinNum];
                    if (index >= line_ids.Length)
                    { 
                        continue;
                    }

                    SlotsWinLineData line_data = _slots_result_data.multi_win_line_datas[combinNum][index];

                    GameObject[] slot_plate = _free_spin_slot_plates[combinNum];

                    for (int i = 0; i < line_data.win_symbol_number; ++i)
                    {
                        slot_plate[line_data.win_locIDs[i]].SetActive(false);
                    }

                    _free_spin_prize_managers[combinNum].showPrize(index, _slots_result_data.vipAnim);
                }
                
                // All boards blink their current line together, three times.
                for (int count = 0; count < 3; ++count)
                {
                    for(int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
                    {
                        int[] line_ids = _free_spin_win_lines[combinNum];
                        if (index >= line_ids.Length)
                        { 
                            continue;
                        }

                        setFreeSpinLine(combinNum, line_ids[index], true);
                    }

                    yield return new WaitForSeconds(0.3f);

                    for(int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
                    {
                        int[] line_ids = _free_spin_win_lines[combinNum];
                        if (index >= line_ids.Length)
                        { 
                            continue;
                        }

                        setFreeSpinLine(combinNum, line_ids[index], false);
                    }

                    yield return new WaitForSeconds(0.5f);
                }

                // The overlay is removed and the cells restored per board, mirroring the hiding
                // step above.
                for(int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
                {
                    int[] line_ids = _free_spin_win_lines[combinNum];
                    if (index >= line_ids.Length)
                    { 
                        continue;
                    }
                    _free_spin_prize_managers[combinNum].hidePrize(index);

                    SlotsWinLineData line_data = _slots_result_data.multi_win_line_datas[combinNum][index];

                    GameObject[] slot_plate = _free_spin_slot_plates[combinNum];

                    for (int i = 0; i < line_data.win_symbol_number; ++i)
                    {
                        slot_plate[line_data.win_locIDs[i]].SetActive(true);
                    }
                }
                
                yield return new WaitForSeconds(0.5f);
            }
        }

        _run_prize_animation = true;
    }

    private void initMultiPlate()
    {
        // Runs once: hides the free-spin root and grows the clones from zero to half size; later
        // calls return at once.
        if (_is_init_plate)
            return;

        _is_init_plate = true;

        _free_spin_pos_root.gameObject.SetActive(false);

        // Null for other seats, which have no clones.
        if (_free_spin_multi_plate != null)
        {
            for (int i = 0; i < _free_spin_multi_plate.Length; ++i)
            {
                _free_spin_multi_plate[i].transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
            }
        }
    }

    public override void initSlotState()
    {
        // Clears only boards that have a prize layer or reel prize pending; a board with neither
        // is left as it is.
        if (!_is_free_spin || !isPlayer())
        {
            if (getCsSlotPrizeManager().isPrizeLayer() || getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
            {
                _run_prize_animation = false;

                // initPrizeAndLinePoolPos
                for (int i = 0; i < MAX_PLATE; ++i)
                {
                    // Re-enables cells hidden by prize animations and hides each cell's first
                    // child, if it has one.
                    _slot_plate[i].SetActive(true);
                    
                    if(_slot_plate[i].transform.childCount != 0)
                    {
                        _slot_plate[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }

                hideAllLine();

                getCsSlotPrizeManager().clearPrizeLayer();
                getCsSlotPrizeManager().clearReelPrizeLayer();
            }
        }
        else      
        {
            // Free-spin boards are cleared up to _multi_plate_count, which is why runSlot sets
            // that count before calling here.
            for (int combin = 0; combin < _multi_plate_count; ++combin)
            {
                if (_free_spin_prize_managers[combin].isPrizeLayer() || _free_spin_prize_managers[combin].isReelPrizeSystemAndisReelPrize())
                {
                    _run_prize_animation = false;

                    // 初始化 獎項和線 的 plate
                    for (int i = 0; i < MAX_PLATE; ++i)
                    {
                        _free_spin_slot_plates[combin][i].SetActive(true);
                        if(_free_spin_slot_plates[combin][i].transform.childCount != 0)
                        {
                            _free_spin_slot_plates[combin][i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }

                    _free_spin_line_layers[combin].HideAll();

                    _free_spin_prize_managers[combin].clearPrizeLayer();
                    _free_spin_prize_managers[combin].clearReelPrizeLayer();
                }
            }
        }

        HideAllMjpAnima();
        
        // Stops every coroutine on this component, including pending delayed sends, music calls
        // and any running spin or prize animation.
        StopAllCoroutines();
        _animation_name = string.Empty;
    }

    public override void SlotStop(int plateIndex = -1)
    {
        // Every cell on every active board calls this once, whether it spun or was locked; for
        // example five columns of four cells on two boards reach the total at the 40th call.
        _stop_conut++;

        playSound_reelStop();

        if (_stop_conut >= (_width * _height * _multi_plate_count))
        {
            GameStateSubject.Instance.SubjectNotify(1015, null);

            // With VIP display on and a VIP animation in the result, mode 1 or 2 runs its VIP
            // coroutine; mode 0 or any other value goes straight to afterStop.
            if (_isChangeShowSlot && _slots_result_data.vipAnim > 0)
            {
                switch (_vipMode)
                {
                    case 0:
                    default:
                        {
                            afterStop();
                            break;
                        }
                    case 1:
                        {
                            StartCoroutine(playVipAction_mode1(isPlayer()));
                            break;
                        }
                    case 2:
                        {
                            StartCoroutine(playVipAction_mode2(isPlayer()));
                            break;
                        }
                }
            }
            else
            {
                afterStop();
            }
        }
    }
#endregion

#region 免費模式顯示

    private void showFreeSpinMultiPlate(int multiCount, int multiType = 0)
    {
        // Also performs the first-use setup of the clones.
        initMultiPlate();

        // 特定column鎖定
        List<int> typeColumns = GetLockColumnPos(multiType);
        // With no server lock data, a multiType missing from the type table yields null, and
        // nothing is laid out.
        if (typeColumns == null)
        {
            return;
        }
        // Anchor offset by board count: 1 or 2 boards use anchors from 0, 3 boards use anchors 2
        // to 4, and 4 boards use anchors 5 to 8. The anchor root therefore needs at least nine
        // children for four boards.
        int basePosCount = 0;
        switch (multiCount)
        {
            case 3:
                {
                    basePosCount = 2;
                }
                break;
            case 4:
                {
                    basePosCount = 5;
                }
                break;
        }

        // Boards beyond multiCount are hidden.
        for(int i = 0; i < MULTI_PLATE_MAX_COUNT; ++i)
        {
            GameObject obj = _free_spin_multi_plate[i];
            if(i < multiCount)
            {
                obj.SetActive(true);
                // 免費轉盤位置設定
                obj.transform.parent = _free_spin_positions[i + basePosCount];
                obj.transform.localPosition = Vector3.zero;

                // 轉盤圖
                for (int width = 0; width < _width; ++width)
                {
                    for (int height = width * _height; height < (_height + width * _height); ++height)
                    {
                        cs_slot_plate_chilli plate = _free_spin_slot_plates[i][_plate_id[height]].GetComponentInChildren<cs_slot_plate_chilli>();

                        // 主動設定某個一格轉盤的圖
                        if (typeColumns.Contains(width))
                        {
                            // These are the same columns that spinPlatePlane leaves unspun.
                            plate.setPlateIcon(0);
                        }
                        else
                        {
                            plate.setPlateIcon(-1);
                        }
                    }
                }
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }
#endregion

#region 播放中獎動畫
    protected override IEnumerator playBonusAnimationThenSend(){
        if (!_is_free_spin)
        {
            yield return StartCoroutine(PlayAllReelPrizeAnima());
            yield return StartCoroutine(PlayWinLineAnima());

            if (isPlayer())
                playSound_winBonus();

            // Bonus cells are hidden while prize 0 shows for 1.7 s, then restored.
            SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;
            for (int i = 0; i < bonus_data.loc.Length; ++i)
            {
                _slot_plate[bonus_data.loc[i]].SetActive(false);
            }
            getCsSlotPrizeManager().showPrize(0,0);
            yield return new WaitForSeconds(1.7f);
            getCsSlotPrizeManager().hidePrize(0);

            for (int i = 0; i < bonus_data.loc.Length; ++i)
            {
                _slot_plate[bonus_data.loc[i]].SetActive(true);
            }
        }
        else
        {
            if (!isPlayer())
            {
                yield break;
            }

            yield return StartCoroutine(PlayMultiAllReelPrizeAnima());
            yield return StartCoroutine(PlayMultiWinLineAnima());
            
            if (isPlayer())
                playSound_winBonus();

            // Only boards with an entry in multiLoc show the bonus, and all of them share one 1.7
            // s wait.
            for (int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
            {
                SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;
                if (!bonus_data.multiLoc.ContainsKey(combinNum))
                {
                    continue;
                }

                for (int i = 0; i < bonus_data.multiLoc[combinNum].Count; ++i)
                {
                    _free_spin_slot_plates[combinNum][bonus_data.multiLoc[combinNum][i]].SetActive(false);
                }
                _free_spin_prize_managers[combinNum].showPrize(0, 0);
            }
            
            yield return new WaitForSeconds(1.7f);

            for (int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
            {
                SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;
                if (!bonus_data.multiLoc.ContainsKey(combinNum))
                {
                    continue;
                }

                _free_spin_prize_managers[combinNum].hidePrize(0);

                for (int i = 0; i < bonus_data.multiLoc[combinNum].Count; ++i)
                {
                    _free_spin_slot_plates[combinNum][bonus_data.multiLoc[combinNum][i]].SetActive(true);
                }
            }
        }

        // After a final 0.5 s the local player requests the next state.
        yield return new WaitForSeconds(0.5f);
        if (GameConfig.DEBUG)
        {
            Debug.Log("playBonusAnimationThenSend 結束準備進入下一個狀態");
        }
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
    }

    protected override IEnumerator playLinePrizeAnimationThenSend(){
        // Plays the reel prizes and the combined line blink, then the local player sends action 9;
        // other seats in free spin return without sending.
        if (!_is_free_spin)
        {
            yield return StartCoroutine(PlayAllReelPrizeAnima());
            yield return StartCoroutine(PlayWinLineAnima());
        }
        else
        {
            if (!isPlayer())
            {
                yield break;
            }

            yield return StartCoroutine(PlayMultiAllReelPrizeAnima());
            yield return StartCoroutine(PlayMultiWinLineAnima());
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

    private void setFreeSpinLine(int combinNum, int prize_line, bool isOn)
    {
        // Shows or hides one line id on the line layer of the given board.
        cs_slot_line_layer_chilli line = _free_spin_line_layers[combinNum];

        if (isOn)
        {
            line.Show(prize_line);
        }
        else
        {
            line.Hide(prize_line);
        }
    }
#endregion

#region cs_game_state_chilli呼叫
    public void doBeforeFreeSpin(ArrayList args)
    {
        if (!isPlayer())
        {
            return;
        }
        // args must hold boxed ints at index 0 and 1, the board count and type, or the unboxing
        // casts throw. Afterwards the main board is hidden, so runSlot does not lay the boards out
        // again.
        int multiCount = (int)args[0];
        int multiType = (int)args[1];
        showFreeSpinMultiPlate(multiCount, multiType);
        showFreeSpin(true);
    }

    public override void doBeforeLeaving()
    {
        // Local player only; the door sequence ends by requesting the next state.
        if (!isPlayer())
        {
            return;
        }

        StartCoroutine(PlayDoorAnimation());
    }

    IEnumerator PlayDoorAnimation()
    {
        // The door covers the board. The view switches back to the main board behind it at 0.6 s,
        // DoorOpen plays at 1.0 s, and the door hides at 1.5 s, before the state is reset and
        // action 9 is sent.
        _door_obj.SetActive(true);

        yield return new WaitForSeconds(0.6f);

        showFreeSpin(false);

        yield return new WaitForSeconds(0.4f);

        _door_animator.Play("DoorOpen");

        yield return new WaitForSeconds(0.5f);

        _door_obj.SetActive(false);

        initSlotState();

        // 請求下一個state
        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

    private void showFreeSpin(bool isOn)
    {
        if (!isPlayer())
        {
            return;
        }

        // Shows either the main board or the free-spin root, never both.
        _main_plate_combin.SetActive(!isOn);
        _free_spin_pos_root.gameObject.SetActive(isOn);
    }
#endregion

    /// <summary>
    /// 轉盤固定
    /// </summary>
    private List<int> GetLockColumnPos(int multiType = 0)
    {
        // Builds the list of columns that stay fixed. When the result's ShowType[0] is 1, bit i of
        // ShowDataB[0] marks cell i, and only every third cell (0, 3, 6, ...) is read as its
        // column's flag; for example ShowDataB[0] = 0x0009 sets cells 0 and 3, giving columns 0
        // and 1.
        int[] lockPos = new int[15];
        List<int> typeColumns = null;
        if (_slots_result_data != null && _slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("ShowType A = " + _slots_result_data.ShowDataA[0] + ", ShowType B = " + _slots_result_data.ShowDataB[0]);
            }

            // 特定column鎖定
            if (_slots_result_data.ShowDataA[0] == 1)
            {
                // Lock bits are read only when ShowDataA[0] is 1. Otherwise every cell stays 0 and
                // an empty, non-null list is returned, so nothing is locked but the boards are
                // still laid out.
                for (int i = 0; i < bit_right.Length; i++)
                {
                    //lock
                    if ((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0)
                        lockPos[i] = 1;
                    //unlock
                    else
                        lockPos[i] = 0;
                }
            }
            
            typeColumns = new List<int>();
            // 只拿width
            for (int i = 0; i < lockPos.Length; i += 3)
            {
                // Stops after the last column: with _width 5, cells 0 to 12 are read.
                if (i >= _width * 3)
                {
                    break;
                }

                if (lockPos[i] == 1)
                {
                    typeColumns.Add(i / 3);
                }
            }
        }
        else
        {
            // Without server lock data, the fixed table maps multiType to columns, for example
            // type 7 to columns 0, 3 and 4, and an unknown type returns null. spinPlatePlane
            // passes 0, which gives column 0.
            if (MULTI_PLATE_TYPE_COLUMNS.ContainsKey(multiType))
            {
                typeColumns = MULTI_PLATE_TYPE_COLUMNS[multiType];
            }
        }

        return typeColumns;
    }

    private void PlaySoundMachineJP()
    {
        // Local player only; plays the bonus_2 effect for every machineJP event.
        if(!isPlayer())
        {
            return;
        }
        string musicName = string.Format("bonus_{0}",2);
        cs_main.getInstance.getCsAudioM.playEffectSound(musicName, false);
    }

    /// <summary>
    /// 播主轉盤 的條獎動畫
    /// </summary>
    IEnumerator PlayAllReelPrizeAnima()
    {
        // Runs only when a reel prize is reported. Cells showing the early symbol are hidden for
        // 1.5 s while the reel prize overlay plays, then every cell is re-enabled and shows its
        // reel prize number.
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            for (var sum = 0; sum < _slots_result_data.source_symbol_types.Length; ++sum)
            {
                if (_slots_result_data.source_symbol_types[sum] == _early_symbol)
                {
                    _slot_plate[sum].SetActive(false);
                }
            }

            getCsSlotPrizeManager().showAllReelPrize();
            yield return new WaitForSeconds(1.5f);
            getCsSlotPrizeManager().hideAllReelPrize();

            for (var sum = 0; sum < _slot_plate.Length; ++sum)
            {
                GameObject plateObj = _slot_plate[sum];

                plateObj.SetActive(true);

                ShowPlateReelNum(plateObj);
            }
        }
    }

    /// <summary>
    /// 播多轉盤 的條獎動畫
    /// </summary>
    IEnumerator PlayMultiAllReelPrizeAnima()
    {
        // Same sequence across boards with one shared 1.5 s wait; here the hidden cells are those
        // whose result value is 15.
        if (!isPlayer())
        {
            yield break;
        }

        for (int combin = 0; combin < _multi_plate_count; ++combin)
        {
            if (_free_spin_prize_managers[combin].isReelPrizeSystemAndisReelPrize())
            {
                for (var sum = 0; sum < _slots_result_data.multi_source_symbol_types[combin].Length; ++sum)
                {
                    if (_slots_result_data.multi_source_symbol_types[combin][sum] == 15)
                    {
                        _free_spin_slot_plates[combin][sum].SetActive(false);
                    }
                }

                _free_spin_prize_managers[combin].showAllReelPrize();
            }
        }

        yield return new WaitForSeconds(1.5f);

        for (int combin = 0; combin < _multi_plate_count; ++combin)
        {
            if (_free_spin_prize_managers[combin].isReelPrizeSystemAndisReelPrize())
            {

                _free_spin_prize_managers[combin].hideAllReelPrize();
                
                for (var sum = 0; sum < _free_spin_slot_plates[combin].Length; ++sum)
                {
                    GameObject plateObj = _free_spin_slot_plates[combin][sum];

                    plateObj.SetActive(true);

                    ShowPlateReelNum(plateObj);
                }
            }
        }
    }

    private void ShowPlateReelNum(GameObject plateObj)
    {
        // Cells without the plate component are skipped.
        cs_slot_plate_chilli plateSc = plateObj.transform.GetComponent<cs_slot_plate_chilli>();

        if (plateSc != null)
            plateSc.showReelPrizeNum();
    }

    IEnumerator PlayWinLineAnima()
    {
        // Copies the first win_line_number line ids from the result, so win_line_datas must hold
        // at least that many entries.
        _win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < _win_line.Length; ++i)
        {
            _win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        // 反應時間
        yield return new WaitForSeconds(0.25f);

        // 以中獎線為主
        if (_win_line.Length > 0)
        {
            // After a 0.25 s pause, all lines blink together twice, 0.3 s on and 0.3 s off; with
            // no win lines only the pause happens.
            CheckAndPlayWinLineSound();
            for (int count = 0; count < 2; ++count)
            {
                for (int i = 0; i < _win_line.Length; ++i)
                {
                    showPrizelLine(_win_line[i]);
                }

                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < _win_line.Length; ++i)
                {
                    hidePrizelLine(_win_line[i]);
                }

                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    IEnumerator PlayMultiWinLineAnima()
    {
        if (!isPlayer())
        {
            yield break;
        }

        // Resets and rebuilds the per-board line ids and _line_max_count, which
        // playFullPrizeAnimation reads afterward.
        _line_max_count = 0;
        _free_spin_win_lines.Clear();

        for(int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
        {
            int[] temp_win_line = new int[_slots_result_data.multi_win_line_number[combinNum]];

            if(temp_win_line.Length > _line_max_count)
            {
                _line_max_count = temp_win_line.Length;
            }

            for (int i = 0; i < temp_win_line.Length; ++i)
            {
                temp_win_line[i] = _slots_result_data.multi_win_line_datas[combinNum][i].win_line_id;
            }

            _free_spin_win_lines.Add(combinNum, temp_win_line);
        }

        // 反應時間
        yield return new WaitForSeconds(0.25f);

        if (_line_max_count > 0)
        {
            // The sound plays once for all boards, then every board blinks its lines together
            // twice.
            CheckAndPlayWinLineSound();
            for (int count = 0; count < 2; ++count)
            {
                for(int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
                {
                    int[] temp_win_line = _free_spin_win_lines[combinNum];
                    for (int i = 0; i < temp_win_line.Length; ++i)
                    {
                        setFreeSpinLine(combinNum, temp_win_line[i], true);
                    }
                }

                yield return new WaitForSeconds(0.3f);

                for(int combinNum = 0; combinNum < _multi_plate_count; ++combinNum)
                {
                    int[] temp_win_line = _free_spin_win_lines[combinNum];
                    for (int i = 0; i < temp_win_line.Length; ++i)
                    {
                        setFreeSpinLine(combinNum, temp_win_line[i], false);
                    }
                }

                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    private void CheckAndPlayWinLineSound()
    {
        // Clears the flag before playing, so the second line animation in one round stays silent;
        // main spins also call closeBGMusicVol().
        if (isPlayer() && _is_play_win_line_sound)
        {
            _is_play_win_line_sound = false;
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
            if (!_is_free_spin)
                cs_main.getInstance.getCsAudioM.closeBGMusicVol();
        }
    }

    private void ShowMjpAnima(int mjpType)
    {
        // Ignores indexes past the number of machineJP children; other seats return at once, since
        // _mjp_animas is built only for the local player.
        if(!isPlayer() || mjpType >= _mjp_animas.Length)
        {
            return;
        }
        _mjp_animas[mjpType].bgObj.SetActive(false);
        _mjp_animas[mjpType].aniObj.SetActive(true);
    }

    private void HideAllMjpAnima()
    {
        if(!isPlayer())
        {
            return;
        }
        // Restores every machineJP background and hides its fire; initSlotState calls this on each
        // spin.
        for(int i = 0; i < _mjp_animas.Length; ++i)
        {
            _mjp_animas[i].bgObj.SetActive(true);
            _mjp_animas[i].aniObj.SetActive(false);
        }
    }
}
