/*
 * Runs a slot machine with two boards: a main board of reel plates whose ids 0 to 14 hold the
 * result symbols in groups of three cells (index / 3), and an up board whose icons are decoded
 * from ShowDataA and can hold guns that turn main-board cells into wilds. initPlate builds both
 * boards once. runSlot then stores each result, finds which groups hold symbol 2, reads the
 * up-board icon for each such group, works out which cells the guns may turn wild, and starts the
 * spin coroutines. When the reels stop, afterStop runs playChangeWilds, which plays the shot,
 * multiplier, gun and scatter animations, snaps plates to their result frames, and only then hands
 * over to base.afterStop. _is_change and _is_check_change carry the switched-board state from one
 * spin to the next, and list_wilds is filled in runSlot and used by showGunForWilds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_spookyNight_manager : cs_slot_manager {

    /// <summary>
    /// Offset added to each 4-bit up-board icon decoded in runSlot and to up-board start_frame
    /// values in initPlate to get an IconSprite frame; the gun frame constants below are frames in
    /// this offset range.
    /// </summary>
    const int special_start_index = 13;    
    /// <summary>
    /// Number of main-board result cells. runSlot trims source_symbol_types to this length, and
    /// only plate ids below it carry result symbols and prize positions.
    /// </summary>
    private const int base_icon_count = 15;
    /// <summary>
    /// Number of up-board icons decoded from one ShowDataA entry per result.
    /// </summary>
    private const int up_icon_count = 5;

    private const int special_icon_index = 2;
    /// <summary>
    /// Value in source_symbol_types that marks a wild. runSlot also uses it as the lower bound 1 of
    /// a Random.Range call.
    /// </summary>
    private const int wild_icon_index = 1;

    /// <summary>
    /// 砲台ID 108 , 109 , 110
    /// </summary>
    private const int gun_108 = 108;
    /// <summary>
    /// The three gun ids are the values stored in _changeWilds and _boyCorssOver. Each matching
    /// *_index is the up-board frame that findSpookyNightPlateIcon turns into that id, and
    /// initPlate arms _is_check_change when a starting up-board frame equals one of them.
    /// </summary>
    private const int gun_108_indx = 22; //108在inspactor的index
    private const int gun_109 = 109;
    private const int gun_109_index = 23;
    private const int gun_110 = 110;
    private const int gun_110_index = 24;

    /***** 原來的大盤面 *****/
    private int MAX_PLATE_2 = 0;
    /// <summary>
    /// Up-board plates and their id table, filled in initPlate. _slot_plate_2 is indexed by id, and
    /// each plate's plateID is its x column.
    /// </summary>
    private GameObject[] _slot_plate_2;
    private int[] _plate_id_2;

    /***** (slot: 原來的大盤面) 起始X軸位置 *****/
    public float FINAL_X = 0; //原始X軸位置

    /***** (slot: 原來的大盤面) 最終X軸位置 *****/
    public float READY_X = 0; //最終X軸位置

    // ***是否要改變為棟棟盤面(true:是 , false:否)*****/
    private bool _is_change = false;

    // ***是否要確認改變條件(true:是 , false:否)*****/
    private bool _is_check_change = false;

    //小弟Prize元件
    private cs_slot_prize_manager_spookynight prizeMgr;

    //播放動畫的步數
    private int _boyAniStep = 0;
    /// <summary>
    /// Set by boyCorssOver to the number of gun ids it mapped. Both step fields are reset in Start,
    /// and again when initSlotState finds a prize layer still shown.
    /// </summary>
    private int _totalAniStep = 0;

    /// <summary>
    /// 步數(小弟交叉拿槍動畫需要)
    /// </summary>
    public int boyAniStep
    {
        get { return _boyAniStep; }
        set { _boyAniStep = value; }
    }

    /// <summary>
    /// 總步數(小弟交叉拿槍動畫需要)
    /// </summary>
    public int totalAniStep
    {
        get { return _totalAniStep; }
        set { _totalAniStep = value; }
    }

    /// <summary>
    /// 44不重要欄位，inspector端需要賦值--s前綴為原來大盤面
    /// </summary>
    public float OP_XS = -1;


    /// <summary>
    /// 44不重要欄位，inspector端需要賦值--s前綴為原來大盤面
    /// </summary>
    public float OP_YS = -1;

    /// <summary>
    /// 44不重要欄位，inspector端需要賦值--s前綴為原來大盤面
    /// </summary>
    public float OFF_XS = -1;


    /// <summary>
    /// 44不重要欄位，inspector端需要賦值--s前綴為原來大盤面
    /// </summary>
    public float OFF_YS = -1;

    /// <summary>
    /// 44不重要欄位，inspector端需要賦值--s前綴為原來大盤面
    /// </summary>
    public int _widthS = -1;

    /// <summary>
    /// 44不重要欄位，inspector端需要賦值--s前綴為原來大盤面
    /// </summary>
    public int _heightS = -1;

    /// <summary>
    /// 棟棟盤面(5個位置動畫)
    /// </summary>
    private ParticleSystem[] _lightEffects = new ParticleSystem[5];

    /// <summary>
    /// 閃動的位置資料
    /// </summary>
    private int[] _lightShows = new int[] { -1, -1, -1, -1, -1 };

    /// <summary>
    /// 原始盤面被替換的icon資料
    /// </summary>
    private int[] _changeWilds = new int[5];

    /// <summary>
    /// icon高倍率資料
    /// </summary>
    int[] _odds = new int[5];
    /// <summary>
    /// 記錄1、2、3号位置有交叉拿槍的資料
    /// </summary>
    private List<int> _boyCorssOver = new List<int>();

    /// <summary>
    /// 原始盤面   
    /// </summary>
    public List<Vector3> _prize_position_s = new List<Vector3>();

    /// <summary>
    /// 波浪替換Wilds時的延遲時間
    /// </summary>
    float[] delay_wilds_time = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

    /// <summary>
    /// Result中需要替換Wilds的位置資料
    /// </summary>

    private List<int> list_wilds = new List<int>();

    /// <summary>
    /// step1驗證中發現735位置不正確需要替換成Wilds的位置資料
    /// </summary>
    private List<int> list_other_wild = new List<int>();

    /// <summary>
    /// Result frames (source symbols minus 1) kept from runSlot so that playChangeWilds can snap
    /// main plates back after the wild animations. runSlot rebuilds both lists on every call.
    /// </summary>
    private List<int> list_result_data = new List<int>();
    /// <summary>
    /// The six decoded up-board frames from runSlot. playChangeWilds reads only entry 4, the frame
    /// runSlot gave to plateID 1.
    /// </summary>
    private List<int> list_result_up_data = new List<int>();

    /// <summary>
    /// Resets the per-spin lists, counters and the switched-board flag. _is_check_change is set
    /// only in initPlate, so the background switch here happens only if initPlate has already run
    /// and found a gun frame on the up board.
    /// </summary>
    private void Start()
    {
        list_wilds.Clear();
        list_other_wild.Clear();
        _is_change = false;
        _boyAniStep = 0;
        _totalAniStep = 0;
        if (isPlayer() && _is_check_change)
        {
            cs_slot_main.getInstance.changeSpookyNightBG(1);
        }
    }


    /// <summary>
    /// Builds the main board from start_frame and the up board from the last entries of
    /// start_frame, and records prize positions for both boards.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // The cast uses as, so prizeMgr is null unless the prize manager is the spookynight type;
        // later wild, shot and gun calls all go through prizeMgr.
        prizeMgr = getCsSlotPrizeManager() as cs_slot_prize_manager_spookynight;
        int CNT = start_frame.Length;
        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[MAX_PLATE];
        // The id table is read as x*_height+y. Every fourth entry from the start (15 to 19) is a
        // plate outside the 15 result ids, so each run of four holds one extra plate followed by
        // three result plates. The table has 20 entries, so _width*_height must not exceed 20.
        _plate_id = new int[] { base_icon_count , 0, 1, 2, 16, 3, 4, 5, 17, 6, 7, 8, 18, 9, 10, 11, 19, 12, special_start_index, 14 };
        // FINAL_X is one full up-board width past the first up-board column. With OP_XS 0, OFF_XS
        // 100 and _widthS 6 it is 600, while READY_X stays at OP_XS.
        FINAL_X = OP_XS + OFF_XS * _widthS;
        READY_X = OP_XS;

        /***** (原來的大盤面) *****/
        for (int x = 0; x < _width; x++)
        {
            for (int y = 0; y < _height; y++)
            {
                float plate_x = OP_X + OFF_X * x;
                float plate_y = OP_Y + OFF_Y * y;
                GameObject plate = GameObject.Instantiate(obj) as GameObject;
                plate.AddComponent<cs_slot_plate>();
                plate.transform.parent = gameObject.transform;
                plate.transform.localScale = new Vector3(1f, 1f, 1f);
                plate.transform.localPosition = new Vector3(plate_x, plate_y, 0);
                plate.transform.name = "plate_" + _plate_id[x * _height + y];
                plate.GetComponent<cs_slot_plate>().addCycleNum(x);
                // Plates are stored by id, not by loop position, so _slot_plate[k] is the plate
                // for result cell k; the extra ids 15 and above land at the end of the array.
                _slot_plate[_plate_id[x * _height + y]] = plate;
                IconSprite iconSprite = plate.GetComponent<IconSprite>();

                if (_plate_id[x * _height + y] < 15)
                {
                    // start_frame holds 1-based symbol values, hence the -1, which matches the -1
                    // that runSlot applies to result symbols. Ids 15 and above get a random frame
                    // because start_frame only describes result cells.
                    iconSprite.SetFrame(start_frame[_plate_id[x * _height + y]] - 1);
                }
                else 
                {
                    // Random.Range with ints excludes its upper bound, so the frame lies between 0
                    // and symbol_type_num - 1.
                    int icon_randomIndex = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);

                    iconSprite.SetFrame(icon_randomIndex);
                }

                if (_plate_id[x * _height + y] < 15)
                {
                    // Positions are added in loop order, and the id table makes that order 0, 1, 2
                    // up to 14 for the ids below 15, so _prize_position[k] lines up with result
                    // cell k.
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(plate_x, plate_y, 0f));
                }
            }
        }

        /***** (棟棟盤面) *****/
        MAX_PLATE_2 = _widthS * _heightS;
        _slot_plate_2 = new GameObject[MAX_PLATE_2];
        // Up-board ids equal their loop position, so the board holds at most six plates. plateID
        // is the x column, and every plate gets addCycleNum(1).
        _plate_id_2 = new int[] { 0, 1, 2, 3, 4, 5 };
        for (int x = 0; x < _widthS; x++)
        {
            for (int y = 0; y < _heightS; y++)
            {
                float plate_x = OP_XS + OFF_XS * x;
                float plate_y = OP_YS + OFF_YS * y;

                GameObject plate = GameObject.Instantiate(obj) as GameObject;
                plate.AddComponent<cs_slot_plate_spookynight>();
                plate.transform.parent = gameObject.transform;
                plate.transform.localScale = new Vector3(1f, 1f, 1f);
                plate.transform.localPosition = new Vector3(plate_x, plate_y, -10f);
                //第一格需要做縮放 > 視覺0.95，1
                if (x == 0)
                {
                    plate.transform.localScale = new Vector3(0.95f, 1f, 1f);
                }
                plate.transform.name = "super_plate_" + _plate_id_2[x * _heightS + y];
                plate.GetComponent<cs_slot_plate_spookynight>().addCycleNum(1);
                plate.GetComponent<cs_slot_plate_spookynight>().plateID = x;
                _slot_plate_2[_plate_id_2[x * _heightS + y]] = plate;
                IconSprite iconSprite = plate.GetComponent<IconSprite>();

                if (_plate_id_2[x * _heightS + y] > 0)
                {
                    // Up plates with ids 1 to 5 take their frame from the end of start_frame: id 1
                    // from the last entry and id 5 from the fifth from last, plus
                    // special_start_index. A value that lands on a gun frame arms a board change
                    // for the next non-free spin.
                    int icon_index = special_start_index + start_frame[CNT - _plate_id_2[x * _heightS + y]];
                    iconSprite.SetFrame(icon_index);
                    if (icon_index == gun_108_indx || icon_index == gun_109_index || icon_index == gun_110_index)
                    {
                        _is_check_change = true;
                    }
                }
                else
                {
                    // Id 0 is not described by start_frame, so it gets a random frame the same way
                    // as the extra main-board plates.
                    int icon_randomIndex = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);

                    iconSprite.SetFrame(icon_randomIndex);
                }
                if (_plate_id_2[x * _heightS + y] < 6)
                {
                    // Every up plate is added because all ids are below 6, so _prize_position_s is
                    // in loop order. When _heightS is 1 that order equals plateID, which is how
                    // playChangeWilds indexes it.
                    _prize_position_s.Add(new Vector3(plate_x, plate_y, 0f));
                }
            }
        }

        getCsSlotPrizeManager().seatID = _seat_id;
    }

    public override void initSlotState()
    {
        // Old state is cleared only if a prize layer is still shown. In that case it reactivates
        // plates hidden for scatter, clears lines and effects, empties the wild lists and step
        // counters, and hides the player's score. Coroutines are stopped and the animation name is
        // reset on every call.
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
            var mgr = getCsSlotPrizeManager() as cs_slot_prize_manager_spookynight;
            mgr.clearEffect();
            list_wilds.Clear();
            list_other_wild.Clear();
            _boyAniStep = 0;
            _totalAniStep = 0;
            if (isPlayer())
            {
                cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightScore(false , 0 , 0 , 1);
            }
        }
        StopAllCoroutines();
        _animation_name = string.Empty;
    }
    /// <summary>
    /// 進來Result後執行順序  
    /// 一進來會檢查跑輪盤動畫的icon Idx Data(ex:json上有多少就依需求判斷有多少的data，不足15筆的情況下===因為沒有原始的前15位大盤面的idx data，需要自行補足)，
    /// 如果有補足過一部分，下次就不會在進入補足code，直接將原始idx依結果結束js放置data中，因有部分跑動畫的方式等關係，因此需要上述的補足方式顯示正確的跑動畫，
    /// 當結束跑輪盤後，確認是否有中獎位置，如果有要存放位置中需要隱藏與播放得獎者動畫
    /// </summary>
    /// <param name="slots_result_data"></param>
    /// <param name="free_spin"></param>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        /****** 還沒做補上對應 firsticon 的data ********/
        if (slots_result_data.source_symbol_types.Length > 15)
        {
            // A result longer than 15 symbols is cut in place to its first 15, and the kept frame
            // lists are cleared, so later loops over source_symbol_types cover only the result
            // cells.
            int[] res = new int[15];
            Array.Copy(slots_result_data.source_symbol_types, 0, res, 0, base_icon_count);
            slots_result_data.source_symbol_types = res;
            list_result_data.Clear();
            list_result_up_data.Clear();
        }

        // Cleared before initSlotState. It is assigned again further down, once the callback,
        // up-board and wild-target work is done.
        _slots_result_data = null;

        _is_free_spin = free_spin;

        initSlotState();

        // Per-spin arrays go back to their empty values: -1 for no lit group, 0 for no up-board
        // icon and 0 for no odds.
        for (int i = 0; i < _lightShows.Length; i++)
        {    
            _lightShows[i] = -1;
            _changeWilds[i] = 0;
            _odds[i] = 0;
        }

        if (isPlayer())
        {
            // _boyCorssOver is only refilled for the player, so it is only cleared for the player.
            _boyCorssOver.Clear();
        }

        hideAllLine();

        if (!_is_free_spin)
        {
            // The stop callback depends on whether this is a free spin and on special_event 1; the
            // jackpot variants replace the normal ones.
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

        //前圖
        getCsSlotPrizeManager().registerPrizeLayer(slots_result_data , seatID);

        //這局的棟棟盤面
        int[] up_plate_array = new int[6];
        // Finds the first ShowType entry equal to 10. If none matches, tmpp stays 0 and
        // ShowDataA[0] is decoded.
        int tmpp = 0;
        for (int j = 0; j < slots_result_data.ShowType.Length; j++)
        {
            if (slots_result_data.ShowType[j] == 10)
            {
                tmpp = j;
                break;
            }
        }
        for (int i = 0; i < up_icon_count; i++)
        {
            if (slots_result_data.ShowDataA != null)
            {
                // Each pass takes the low 4 bits, adds special_start_index, and shifts the entry
                // right by 8, so one long holds five icons a byte apart: 0x0403 decodes to 16,
                // then 17. The shift is written back into the result, so decoding the same result
                // twice gives different icons. If ShowDataA is null, all five stay 0.
                long icon = slots_result_data.ShowDataA[tmpp];
                int icon_data = (int)(icon & 0xF);

                up_plate_array[i] = special_start_index + icon_data;
                slots_result_data.ShowDataA[tmpp] = slots_result_data.ShowDataA[tmpp] >> 8;
            }
        }
        // Slot 5 copies slot 4. Each plate takes up_plate_array[5 - plateID], so plateID 0 and
        // plateID 1 get the same frame.
        up_plate_array[up_plate_array.Length - 1] = up_plate_array[up_plate_array.Length - 2];

        for (int i = 0; i < up_icon_count; i++)
        {
            // On a non-free spin, a board change armed in initPlate becomes _is_change. The first
            // pass clears _is_check_change, so the remaining passes do nothing.
            if (_is_check_change && !_is_free_spin && !_is_change)
            {
                _is_change = true;
                _is_check_change = false;
            }
        }

        //把原始大盤面runslots idx存進slot_plate
        for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
        {
            // Main plates 0 to 14 get their final frame as the result minus 1. _final_plate_first
            // is only set when the result carries a first array.
            cs_slot_plate tmpC = _slot_plate[i].GetComponent<cs_slot_plate>();

            tmpC._final_plate = slots_result_data.source_symbol_types[i] - 1;

            if (slots_result_data.source_symbol_types_first != null)
            {
                tmpC._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
            }
        }

        //把原始大盤面runslots idx存進slot_plate_2 > 因為它是棟棟盤面, 每一行滾輪會滾到初始化idx就會停止
        for (int i = 0; i < up_plate_array.Length; i++)
        {
            cs_slot_plate_spookynight tmpC = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
            // The order is reversed: plateID 5 gets up_plate_array[0] and plateID 1 gets
            // up_plate_array[4].
            tmpC._final_plate = up_plate_array[5 - tmpC.plateID];
        }


        //計算有幾個中linenumber曲線圖，以及icon為2的位置有哪幾個
        if (slots_result_data.win_line_value > 0)
        {
            // On a win, each symbol 2 lights its group (index / 3). _lightShows keeps the last
            // such index per group, so symbol 2 at cells 4 and 5 leaves _lightShows[1] = 5. When a
            // first array is present, it is checked instead of the final symbols.
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                int num = slots_result_data.source_symbol_types[i];
                
                if (slots_result_data.source_symbol_types_first != null)
                {
                    num = slots_result_data.source_symbol_types_first[i];
                }


                if (num == 2)
                {
                    if (i < 3)
                    {
                        _lightShows[0] = i;
                    }
                    else if (i < 6)
                    {
                        _lightShows[1] = i;
                    }
                    else if (i < 9)
                    {
                        _lightShows[2] = i;
                    }
                    else if (i < 12)
                    {
                        _lightShows[3] = i;
                    }
                    else if (i < 15)
                    {
                        _lightShows[4] = i;
                    }
                }
            }
        }

        // === v1.10新增棟棟免費遊戲初始化盤面 === start === 
        // 放在這邊是因為上方變數是全域的，不需要再次執行這些code
        // 如果盤面需要變化為棟棟免費遊戲時
        bool isMove = true;
        // These are the same tests that spinPlatePlaneS uses before it flips _is_change. In these
        // cases the up board is snapped straight to its frames instead of spun, and isMove false
        // makes findSpookyNightPlateIcon shift its plateID lookup by one.
        if (_is_free_spin && !_is_change)
        {
            // 特別注意，目前棟棟盤面的data是存分別存放於upPlateInitialInfo和slotData
            // _slot_plate_2 = upPlateInitialInfo
            // up_plate_array = slotData
            // 轉化為棟棟盤面，就必須把upPlateInitialInfo放入棟棟盤面的idx
            for (int i = 0; i < 6; i++)
            {
                cs_slot_plate_spookynight tmpC = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                tmpC._final_plate = up_plate_array[5 - tmpC.plateID];
                tmpC.changeFinalEndPlate();
            }

            // The free-spin background flag is set false only when a free spin first switches the
            // board.
            cs_slot_main.getInstance.setpookyNightFreespinBG(false);
            isMove = false;
        }

        if (!_is_free_spin && _is_change)
        {
            for (int i = 0; i < 6; i++)
            {
                cs_slot_plate_spookynight tmpC = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                tmpC._final_plate = up_plate_array[5 - tmpC.plateID];
                tmpC.changeFinalEndPlate();
            }

            isMove = false;
        }
        // === v1.10新增棟棟免費遊戲初始化盤面 === end ===

        /*紀錄Result中需要替換Wilds的位置*/
        if (slots_result_data.win_line_value > 0 && !slots_result_data.bonus)
        {
            // For each symbol 2 in a winning, non-bonus result, _changeWilds for that group gets
            // the up-board value over it: a gun id, a number parsed from a sprite name, 99, or 0
            // when no plate matches.
            List<int> create_wilds = new List<int>();
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                int num = slots_result_data.source_symbol_types[i];
                
                if (slots_result_data.source_symbol_types_first != null)
                {
                    num = slots_result_data.source_symbol_types_first[i];
                }

                if (num == 2)
                {
                    //取的棟棟盤面的idx，並存放到需要更換wilds的容器中
                    if (i < 3)
                    {
                        _changeWilds[0] = findSpookyNightPlateIcon(i, isMove);
                        create_wilds.Add(i);
                    }
                    else if (i < 6)
                    {
                        _changeWilds[1] = findSpookyNightPlateIcon(i, isMove);
                        create_wilds.Add(i);
                    }
                    else if (i < 9)
                    {
                        _changeWilds[2] = findSpookyNightPlateIcon(i, isMove);
                        create_wilds.Add(i);
                    }
                    else if (i < 12)
                    {
                        _changeWilds[3] = findSpookyNightPlateIcon(i, isMove);
                        create_wilds.Add(i);
                    }
                    else if (i < 15)
                    {
                        _changeWilds[4] = findSpookyNightPlateIcon(i, isMove);
                        create_wilds.Add(i);
                    }
                }
            }

            if (!slots_result_data.scatter)
            {
                // Wild animations and the player's gun list are only prepared when there is no
                // scatter. A gun id is added once for each group that holds it.
                prizeMgr.createFreeSpinWildsAni(create_wilds);
                if (isPlayer())
                {
                    for (int i = 0; i < _changeWilds.Length; i++)
                    {
                        if (_changeWilds[i] == gun_108 || _changeWilds[i] == gun_109 || _changeWilds[i] == gun_110)
                        {
                            _boyCorssOver.Add(_changeWilds[i]);
                        }
                    }
                }
            }

            create_wilds.Clear();
            create_wilds = null;
        }

        _slots_result_data = slots_result_data;

        //紀錄Result中需要替換Wilds的位置  
        if (list_result_data.Count > 0 || list_result_up_data.Count > 0)
        {
            list_result_data.Clear();
            list_result_up_data.Clear();
        }
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            // Frames are stored minus 1 to match _final_plate, so playChangeWilds can compare them
            // directly with _now_plate.
            list_result_data.Add(_slots_result_data.source_symbol_types[i] - 1);
        }
        for (int i = 0; i < up_plate_array.Length; i++)
        {
            list_result_up_data.Add(up_plate_array[i]);
        }

        for (int i = 0; i < _changeWilds.Length; i++)
        {
            if (_changeWilds[i] == gun_108 || _changeWilds[i] == gun_109 || _changeWilds[i] == gun_110)
            {
                // For each gun found, every group of three is scanned. An all-wild group goes
                // whole into list_other_wild; otherwise the group's single wilds go into
                // list_wilds. The Contains checks stop a second gun from adding repeats to either
                // list.
                for (int j = 0; j < _slots_result_data.source_symbol_types.Length; j++)
                {
                    //1把槍只要玩家圖示上下兩列超過兩個情況就需要判斷
                    if (j % 3 == 0)
                    {
                        //需要判斷如果是3個全wild，wild就會隨機出現位置，不允許wild替換自身
                        if (_slots_result_data.source_symbol_types[j] == wild_icon_index &&
                            _slots_result_data.source_symbol_types[j + 1] == wild_icon_index &&
                            _slots_result_data.source_symbol_types[j + 2] == wild_icon_index)
                        {
                            if (!list_other_wild.Contains(j))
                            {
                                list_other_wild.Add(j);
                                list_other_wild.Add(j + 1);
                                list_other_wild.Add(j + 2);
                            }
                        }
                        else
                        {
                            if (_slots_result_data.source_symbol_types[j] == wild_icon_index)
                            {
                                if (!list_wilds.Contains(j))
                                    list_wilds.Add(j);
                            }
                            if (_slots_result_data.source_symbol_types[j + 1] == wild_icon_index)
                            {
                                if (!list_wilds.Contains(j + 1))
                                    list_wilds.Add(j + 1);
                            }
                            if (_slots_result_data.source_symbol_types[j + 2] == wild_icon_index)
                            {
                                if (!list_wilds.Contains(j + 2))
                                    list_wilds.Add(j + 2);
                            }
                        }
                    }
                }
            }
        }
        //屬於例外狀況，需要從list_other_wild容器隨機挑選數個值導入list_wilds容器中
        if (list_other_wild.Count > 0)
        {
            // Cells from all-wild groups are picked at random. other_max is half the candidates
            // plus one, and when list_wilds is empty at least one cell is taken. One group gives 3
            // candidates and other_max 2, so 0 or 1 cell (exactly 1 if list_wilds is empty); two
            // groups give 6 and other_max 4, so up to 3 cells.
            int other_wild_count = 0;
            int other_max = list_other_wild.Count / 2 + 1;
            if (list_wilds.Count > 0)
            {
                other_wild_count = UnityEngine.Random.Range(0, other_max);
            }
            else
            {
                other_wild_count = UnityEngine.Random.Range(wild_icon_index, other_max);
            }
            // Shuffling before taking the first other_wild_count entries makes the picked cells a
            // random subset.
            shuffle(list_other_wild);
            if (other_wild_count > 0)
            {
                for (int i = 0; i < other_wild_count; i++)
                {
                    list_wilds.Add(list_other_wild[i]);
                }
            }
        }

        //可能活出現出第二把槍有可能沒有wilds圖示可以替換，因此這邊需要把依照已出現第二把槍情況下將可以出現替換的圖示是為wilds並出現在list_wilds之中

        bool isGun = true;

        // isGun stays true unless a 108 or 110 is among _changeWilds. With only 109 guns, or no
        // gun at all, every all-wild candidate is added to list_wilds, and the random pick above
        // only decides which of them are added first.
        for (int i = 0; i < _changeWilds.Length; i++)
        {
            if (_changeWilds[i] == gun_108 || _changeWilds[i] == gun_110)
            {
                isGun = false;
                break;
            }
        }

        if (isGun)
        {
            for (int i = 0; i < list_other_wild.Count; i++)
            {
                if (!list_wilds.Contains(list_other_wild[i]))
                {
                    list_wilds.Add(list_other_wild[i]);
                }
            }
        }

        // _wild marks list_wilds cells so the result can be checked cell by cell. Marked cells
        // whose result symbol is not wild are dropped, and unmarked wild cells are added unless
        // they belong to an all-wild group. This second step runs with or without guns.
        int[] _wild = new int[15];
        
        //開始依照congfic wildicon idx id 進行數值遷移修正
        for (int i = 0; i < list_wilds.Count; i++)
        {
            int num = list_wilds[i];
            _wild[num] = wild_icon_index;
        }

        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            if (_wild[i] == wild_icon_index && _slots_result_data.source_symbol_types[i] != wild_icon_index)
            {
                if (list_wilds.Contains(i))
                    list_wilds.Remove(i);
            }
            if (_wild[i] != wild_icon_index && _slots_result_data.source_symbol_types[i] == wild_icon_index)
            {
                if (!list_wilds.Contains(i) && !list_other_wild.Contains(i))
                {
                    list_wilds.Add(i);
                }
            }
        }

        _wild = null;

        // spinPlatePlane starts first. StartCoroutine then runs spinPlatePlaneS up to its first
        // yield at once, so _is_change flips before runSlot returns, but after isMove and
        // _changeWilds were computed above.
        StartCoroutine("spinPlatePlane");

        //如果棟棟盤面定為免費遊戲盤面切換者，盤面切換動畫將會延後
        //end_slots_result_data中會有兩組data，一組為source_symbol_types，一組為source_symbol_types_first。
        //source_symbol_types盤面中所有資料皆為正確
        StartCoroutine("spinPlatePlaneS");
    }



    private int findSpookyNightPlateIcon(int index, bool isMove = true)
    {
        // Maps a result index to the up plate over its group: group c reads plateID 4 - c, or 5 -
        // c when isMove is false. Index 7 is group 2, so it reads plateID 2 while moving or 3 when
        // snapped. The value is the number before the first '_' in the plate's sprite name, read
        // with int.Parse. If no plate matches, the result is 0.
        int _offset = isMove ? 0 : 1;

        int _result = 0;

        if (index < 3)
        {
            for (int i = 0; i < _slot_plate_2.Length; i++)
            {
                //取的棟棟盤面的cs_slot_plate_spookynight容器物件
                cs_slot_plate_spookynight tmpCS = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                if (tmpCS.plateID == 4 + _offset)
                {
                    SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                    string[] tmp = tmpSP.sprite.name.Split('_');
                    _result = int.Parse(tmp[0]);
                }
            }
        }
        else if (index < 6)
        {
            for (int i = 0; i < _slot_plate_2.Length; i++)
            {
                //取的棟棟盤面的cs_slot_plate_spookynight容器物件
                cs_slot_plate_spookynight tmpCS = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                if (tmpCS.plateID == 3 + _offset)
                {
                    SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                    string[] tmp = tmpSP.sprite.name.Split('_');
                    _result = int.Parse(tmp[0]);
                }
            }
        }
        else if (index < 9)
        {
            for (int i = 0; i < _slot_plate_2.Length; i++)
            {
                //取的棟棟盤面的cs_slot_plate_spookynight容器物件
                cs_slot_plate_spookynight tmpCS = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                if (tmpCS.plateID == 2 + _offset)
                {
                    SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                    string[] tmp = tmpSP.sprite.name.Split('_');
                    _result = int.Parse(tmp[0]);
                }
            }
        }
        else if (index < 12)
        {
            for (int i = 0; i < _slot_plate_2.Length; i++)
            {
                //取的棟棟盤面的cs_slot_plate_spookynight容器物件
                cs_slot_plate_spookynight tmpCS = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                if (tmpCS.plateID == 1 + _offset)
                {
                    SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                    string[] tmp = tmpSP.sprite.name.Split('_');
                    _result = int.Parse(tmp[0]);
                }
            }
        }
        else
        {
            for (int i = 0; i < _slot_plate_2.Length; i++)
            {
                //取的棟棟盤面的cs_slot_plate_spookynight容器物件
                cs_slot_plate_spookynight tmpCS = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();
                // Group 4 reads plateID 0 while moving and plateID 1 when snapped. PlateID 0 is
                // judged by its _final_plate rather than the sprite shown at call time: the three
                // gun frames become 108, 109 or 110, and any other frame becomes 99.
                if (tmpCS.plateID == _offset)
                {
                    if (tmpCS.plateID == 0)
                    {
                        if (tmpCS._final_plate == gun_108_indx)
                        {
                            _result = gun_108;
                        }
                        else if(tmpCS._final_plate == gun_109_index)
                        {
                            _result = gun_109;
                        }
                        else if (tmpCS._final_plate == gun_110_index)
                        {
                            _result = gun_110;
                        }
                        else
                        {
                            _result = 99;
                        }
                    }
                    else if (tmpCS.plateID == 1)
                    {
                        SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                        string[] tmp = tmpSP.sprite.name.Split('_');
                        _result = int.Parse(tmp[0]);
                    }
                }
            }
        }

        return _result;
    }

    protected override IEnumerator spinPlatePlane()
    {
        bool fastSpin = _slots_result_data.fastspin;

        // Spins the main board one x column at a time, 0.15 s apart, in the same id order
        // initPlate used, including the extra plates with ids 15 and above.
        for (int i = 0; i < _width; i++)
        {
            for (int j = i * _height; j < _height + i * _height; j++)
            {
                cs_slot_plate tmpC = _slot_plate[_plate_id[j]].GetComponent<cs_slot_plate>();

                tmpC.Spin(fastSpin, false);
            }
            yield return new UnityEngine.WaitForSeconds(0.15f);
        }
    }

    private IEnumerator spinPlatePlaneS()
    {
        // Flips _is_change to match the spin type and switches the player's background: 1 when a
        // free spin enters the switched board, 0 when a normal spin leaves it. A flip means
        // runSlot has already snapped the up board, so the board is not spun.
        bool _isMove = true;
        if (_is_free_spin && !_is_change)
        {
            if (isPlayer())
            {
                cs_slot_main.getInstance.changeSpookyNightBG(1);
            }
            _is_change = true;
            _isMove = false;
        }

        if (!_is_free_spin && _is_change)
        {
            if (isPlayer())
            {
                cs_slot_main.getInstance.changeSpookyNightBG(0);
            }
            _is_change = false;
            _isMove = false;
        }

        // After 0.15 s every up plate spins together, with no per-column stagger.
        yield return new WaitForSeconds(0.15f);

        bool fastSpin = _slots_result_data.fastspin;


        if (_isMove)
        {
            for (int i = 0; i < _widthS; i++)
            {
                for (int j = i * _heightS; j < _heightS + i * _heightS; j++)
                {
                    cs_slot_plate_spookynight tmpC = _slot_plate_2[_plate_id_2[j]].GetComponent<cs_slot_plate_spookynight>();
                    tmpC.Spin(fastSpin, false);
                }
            }
        }
    }


    /// <summary>
    /// 下一個狀態 : playFreeWinAni[playFreeSpinAnimationThenSend]or playLinePrizeAnimationThenSend or playScatterTableauAnimationThenSend
    /// </summary>
    protected override void afterStop()
    {
        // The wild sequence runs first. playChangeWilds calls base.afterStop at its end, so the
        // next state starts only after the wild, multiplier and scatter animations.
        StartCoroutine("playChangeWilds");
    }

    protected override IEnumerator playFreeSpinAnimationThenSend()
    {
        // Collects the winning line ids and blinks them twice (0.25 s on, 0.2 s off). The player
        // then gets the free-spin background, waits 2 s and sends action 9; other seats send
        // nothing.
        int[] win_line = new int[_slots_result_data.win_line_number];

        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        if (win_line.Length > 0)
        {
            yield return new UnityEngine.WaitForSeconds(0.1f);

            for (int t = 0; t < 2; t++)
            {
                for (int i = 0; i < win_line.Length; i++)
                {
                    showPrizelLine(win_line[i]);
                }

                yield return new UnityEngine.WaitForSeconds(0.25f);

                for (int i = 0; i < win_line.Length; i++)
                {
                    hidePrizelLine(win_line[i]);
                }

                yield return new UnityEngine.WaitForSeconds(0.2f);
            }
            yield return new UnityEngine.WaitForSeconds(0.2f);
        }

        if (isPlayer())
        {
            cs_slot_main.getInstance.setpookyNightFreespinBG(true);

            yield return new UnityEngine.WaitForSeconds(2f);
        }

        if (GameConfig.DEBUG)
            Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");

        if (isPlayer()) 
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
    }
    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];

        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        // Uses the same two blinks as the free-spin path, after hiding reel prize effects when
        // that system is active. The player sends action 9 after a further 0.5 s.
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }


        yield return new UnityEngine.WaitForSeconds(0.1f);

        for (int t = 0; t < 2; t++)
        {
            for (int i = 0; i < win_line.Length; i++)
            {
                showPrizelLine(win_line[i]);
            }

            yield return new UnityEngine.WaitForSeconds(0.25f);

            for (int i = 0; i < win_line.Length; i++)
            {
                hidePrizelLine(win_line[i]);
            }

            yield return new UnityEngine.WaitForSeconds(0.2f);
        }

        if (GameConfig.DEBUG)
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        yield return new UnityEngine.WaitForSeconds(0.5f);

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
    }

    public override void playSound_winLine()
    {
        if (isPlayer())
        {
            // Five or more winning lines pick the many-line sound instead of the plain win sound.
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

    public override void playSound_winScatter()
    {
        if (isPlayer())
        {
            playSound(SoundType.EnterFreeSpin);
        }
    }
    public override void bindSlotVipAnimManager()
    {

    }

    /// <summary>
    /// 替換Wilds動畫
    /// </summary>
    /// <returns></returns>
    IEnumerator playChangeWilds()
    {
        // Skipped entirely for scatter or bonus results. The loops that break on the first lit
        // group only check whether any group is lit, so the wild setup and each delay run once,
        // not once per group. setFreeSpinWildsAni gets a packed slot number and each nonzero
        // _changeWilds value in group order.
        if (!_slots_result_data.scatter && !_slots_result_data.bonus)
        {
            for (int z = 0; z < _lightShows.Length; z++)
            {
                if (_lightShows[z] > -1)
                {
                    int count = 0;
                    for (int x = 0; x < _changeWilds.Length; x++)
                    {
                        if (_changeWilds[x] > 0)
                        {
                            prizeMgr.setFreeSpinWildsAni(count, _changeWilds[x]);
                            count = count + 1;
                        }
                    }
                    prizeMgr.showAllWildsAni();
                    yield return new WaitForSeconds(0.8f);
                    playSound(SoundType.Shot);
                    break;
                }
            }

            // A shot effect plays on the lit result index of every lit group.
            for (int y = 0; y < _lightShows.Length; y++)
            {
                if (_lightShows[y] > -1)
                {
                    if (isPlayer())
                    {
                        prizeMgr.showShotEffect(_lightShows[y]);
                    }
                    else
                    {
                        prizeMgr.showShotEffect(_lightShows[y]);
                    }
                }
            }

            for (int z = 0; z < _lightShows.Length; z++)
            {
                if (_lightShows[z] > -1)
                {
                    yield return new WaitForSeconds(0.5f);
                    break;
                }
            }

            for (int y = 0; y < _lightShows.Length; y++)
            {
                if (_lightShows[y] > -1)
                {
                    // Lit group y pairs with the up plate whose plateID is 5 - y (15 / 3 is 5), so
                    // group 0 uses plateID 5 and group 4 uses plateID 1. This matches
                    // findSpookyNightPlateIcon when isMove is false. For the player,
                    // showFirstMultipleCoin runs after each lit group, so the shown amount
                    // reflects the odds gathered so far.
                    for (int i = 0; i < _slot_plate_2.Length; i++)
                    {
                        cs_slot_plate_spookynight tmpC = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();

                        if (tmpC.plateID > 0)
                        {
                            if (tmpC.plateID + y == 15 / 3)
                            {
                                SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                                string[] tmp = tmpSP.sprite.name.Split('_');
                                if (isPlayer())
                                {
                                    _odds[y] = setOddsData(tmp[0]);
                                }
                                prizeMgr.showUpIconEffect(_prize_position_s[tmpC.plateID], tmp[0]);
                                prizeMgr.showUpIconEffect(_prize_position_s[tmpC.plateID], "cycle");
                            }
                        }
                    }
                    if (isPlayer())
                    {
                        showFirstMultipleCoin();
                    }
                }
            }

            for (int z = 0; z < _lightShows.Length; z++)
            {
                if (_lightShows[z] > -1)
                {
                    yield return new WaitForSeconds(0.5f);
                    prizeMgr.hideFreeSpinWildsAni();
                    break;
                }
            }

            int wilds_count = 0;
            // Groups holding a gun fire in group order. The player sees the icon at
            // _prize_position_s[5 - i] and hears its sound 0.2 s later. After
            // delay_wilds_time[wilds_count] - 0.2 s (0.3 s with the defaults), showGunForWilds
            // changes the cells, followed by 0.8 s. wilds_count never passes 4 because there are
            // five groups.
            for (int i = 0; i < _changeWilds.Length; i++)
            {
                if (_changeWilds[i] == gun_108 || _changeWilds[i] == gun_109 || _changeWilds[i] == gun_110)
                {
                    if (isPlayer())
                    {
                        
                        prizeMgr.showUpIconAni(_prize_position_s[_changeWilds.Length  - i], _changeWilds[i]);
                        yield return new WaitForSeconds(0.2f);
                        showGunSound(_changeWilds[i]);
                    }

                    yield return new WaitForSeconds(delay_wilds_time[wilds_count] - 0.2f);
                    showGunForWilds(i, _changeWilds[i]);
                    wilds_count ++;
                    yield return new WaitForSeconds(0.8f);
                }
            }

        }

        //最後將所有left容器中的idx資料替換為source_symbol_types正確idx(來源為result runslot endded中的死板idx)
        for (int i = 0; i < list_result_data.Count; i++)
        {
            // After the animations, main plates whose frame differs from the result are snapped
            // back, but only on a winning result. A plate showing 25 is left alone when its result
            // frame is 0.
            cs_slot_plate tmpCS = _slot_plate[i].GetComponent<cs_slot_plate>();

            if (tmpCS._now_plate != list_result_data[i])
            {
                //例外狀況，25位置不允許替換為00的位置
                if (tmpCS._now_plate == 25 && list_result_data[i] == 0)
                    continue;
                if (_slots_result_data.win_line_value > 0)
                {
                    tmpCS._final_plate = list_result_data[i];
                    tmpCS.changeFinalEndPlate();
                }
            }
        }

        //最後將所有left容器中的idx資料替換為source_symbol_types正確idx(來源為result runslot endded中的死板idx)

        for (int i = 0; i < list_result_up_data.Count; i++)
        {
            // Only the plate with plateID 1 is corrected, against entry 4 of the decoded up-board
            // frames, the same frame runSlot gave it. The loop runs over six entries, so
            // _slot_plate_2 needs at least six plates.
            cs_slot_plate_spookynight tmpCS = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();

            if (tmpCS.plateID == 1)
            {
                if (tmpCS._final_plate != list_result_up_data[4])
                {
                    tmpCS._final_plate = list_result_up_data[4];
                    tmpCS.changeFinalEndPlate();
                }
            }
        }


        //播放scatter動畫
        if (_slots_result_data.scatter)
        {
            // Scatter runs even when the wild part was skipped. Scatter cells are hidden while the
            // prize shows; the shot and up-board effects play as above but without odds or score;
            // the cells are shown again after hidePrize.
            if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
            {
                StartCoroutine(hideReelEffect(0.5f));
            }

            SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;

            for (int i = 0; i < Scatter_data.loc.Length; i++)
            {
                _slot_plate[Scatter_data.loc[i]].SetActive(false);
            }
            getCsSlotPrizeManager().showPrize(0, 0);

            yield return new WaitForSeconds(0.7f);

            playSound(SoundType.Shot);
            for (int y = 0; y < _lightShows.Length; y++)
            {
                if (_lightShows[y] > -1)
                {
                    if (isPlayer())
                    {
                        prizeMgr.showShotEffect(_lightShows[y]);
                    }
                    else
                    {
                        prizeMgr.showShotEffect(_lightShows[y]);
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);

            for (int y = 0; y < _lightShows.Length; y++)
            {
                if (_lightShows[y] > -1)
                {
                    for (int i = 0; i < _slot_plate_2.Length; i++)
                    {
                        cs_slot_plate_spookynight tmpC = _slot_plate_2[i].GetComponent<cs_slot_plate_spookynight>();

                        if (tmpC.plateID > 0)
                        {
                            if (tmpC.plateID + y == 15 / 3)
                            {
                                SpriteRenderer tmpSP = _slot_plate_2[i].GetComponent<SpriteRenderer>();
                                string[] tmp = tmpSP.sprite.name.Split('_');
                                prizeMgr.showUpIconEffect(_prize_position_s[tmpC.plateID], tmp[0]);
                                prizeMgr.showUpIconEffect(_prize_position_s[tmpC.plateID], "cycle");
                            }
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);

            getCsSlotPrizeManager().hidePrize(0);

            for (int i = 0; i < Scatter_data.loc.Length; i++)
            {
                _slot_plate[Scatter_data.loc[i]].SetActive(true);
            }
        }



        base.afterStop();
    }

    /// <summary>
    /// 射出的砲台選項
    /// </summary>
    /// <param name="target">目標列</param>
    /// <param name="which">哪一個砲台動畫播報</param>
    private void showGunForWilds(int target, int which)
    {
        // Changes cells for one gun fired from group target. 108 covers that group's three cells;
        // 109 covers every cell in list_wilds, wherever it is; 110 covers the target group and its
        // neighbours, clipped to groups 0 to 4, so target 0 covers cells 0 to 5 and target 4
        // covers cells 9 to 14. Each cell gets the wild effect and is snapped to frame 25 if its
        // sprite is named exactly "12", kept if it is named "14", and set to frame 0 otherwise.
        switch (which)
        {
            case gun_108:
                //横的108
                for (int i = 0; i < 3; i++)
                {
                    int tmpIndex = target*3 + i;
                    prizeMgr.showFreeSpinWildsEffect(tmpIndex);
                    SpriteRenderer tmpSP = _slot_plate[tmpIndex].GetComponent<SpriteRenderer>();
                    cs_slot_plate tmpC = _slot_plate[tmpIndex].GetComponent<cs_slot_plate>();
                    if (tmpSP.sprite.name.Equals("12") == true)
                    {
                        tmpC._final_plate = 25;
                    }
                    else if(tmpSP.sprite.name.Equals("14") == true)
                    {
                        //do nothing
                    }
                    else
                    {
                        tmpC._final_plate = 0;
                    }
                    tmpC.changeFinalEndPlate();
                }
                break;
            case gun_109:
                for (int i = 0; i < list_wilds.Count; i++)
                {
                    int tmpIndex = list_wilds[i];
                    prizeMgr.showFreeSpinWildsEffect(tmpIndex);
                    SpriteRenderer tmpSP = _slot_plate[tmpIndex].GetComponent<SpriteRenderer>();
                    cs_slot_plate tmpC = _slot_plate[tmpIndex].GetComponent<cs_slot_plate>();
                    if (tmpSP.sprite.name.Equals("12") == true)
                    {
                        tmpC._final_plate = 25;
                    }
                    else if (tmpSP.sprite.name.Equals("14") == true)
                    {
                        //do nothing
                    }
                    else
                    {
                        tmpC._final_plate = 0;
                    }
                    tmpC.changeFinalEndPlate();
                }
                break;
            case gun_110:
                for (int i = -1; i < 2; i++)
                {
                    int tmpO = target + i;
                    if (tmpO > -1 && tmpO < 5)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            int tmpIndex = tmpO * 3 + j;
                            prizeMgr.showFreeSpinWildsEffect(tmpIndex);
                            SpriteRenderer tmpSP = _slot_plate[tmpIndex].GetComponent<SpriteRenderer>();
                            cs_slot_plate tmpC = _slot_plate[tmpIndex].GetComponent<cs_slot_plate>();
                            if (tmpSP.sprite.name.Equals("12") == true)
                            {
                                tmpC._final_plate = 25;
                            }
                            else if (tmpSP.sprite.name.Equals("14") == true)
                            {
                                //do nothing
                            }
                            else
                            {
                                tmpC._final_plate = 0;
                            }
                            tmpC.changeFinalEndPlate();
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    private void boyCorssOver()
    {
        // Turns the player's gun ids into step codes (108 to 0, 110 to 1, 109 to 2), counts them
        // into _totalAniStep, and passes the first code plus stepData's slots 1 to 3 to the prize
        // manager. For [108, 110], the codes are [0, 1, -1], the total is 2, and stepData returns
        // [-1, 1, -1, -1], so showBoyCorssOver gets (0, 1, -1, -1).
        if (_boyCorssOver.Count > 0)
        {
            int[] stepPro = new int[] { -1, -1, -1 };
            int totalStep = 0;
            for (int i = 0; i < _boyCorssOver.Count; i++)
            {
                stepPro[i] = _boyCorssOver[i];
                if (stepPro[i] == gun_108)
                {
                    stepPro[i] = 0;
                    totalStep = totalStep + 1;
                }
                else if (stepPro[i] == gun_109)
                {
                    stepPro[i] = 2;
                    totalStep = totalStep + 1;
                }
                else if (stepPro[i] == gun_110)
                {
                    stepPro[i] = 1;
                    totalStep = totalStep + 1;
                }
            }
            _totalAniStep = totalStep;
            int[] step = stepData(stepPro);
            playSound(SoundType.Smile);
            prizeMgr.showBoyCorssOver(stepPro[0], step[1], step[2], step[3]);
        }
    }

    private int[] stepData(int[] step)
    {
        // Looks at each neighbouring pair (previous, current), last pair first, and writes the
        // current code into one slot. Slot 3 is used when both codes are equal, slot 1 when the
        // previous code is 0 and the current is 1 or 2, and slot 2 for the other mixed pairs.
        // Pairs involving -1 write nothing, slot 0 is never written, and the earlier pair wins
        // when both pairs pick the same slot.
        int[] _step = new int[] { -1, -1, -1, -1 };
        for (int i = step.Length - 1; i >= 0; i--)
        {
            if (i == 0)
            {
                continue;
            }

            if (step[i] == 0)
            {
                if (step[i - 1] == 0)
                {
                    _step[3] = 0;
                }
                else if (step[i - 1] == 1)
                {
                    _step[2] = 0;
                }
                else if (step[i - 1] == 2)
                {
                    _step[2] = 0;
                }
            }
            else if (step[i] == 1)
            {
                if (step[i - 1] == 0)
                {
                    _step[1] = 1;
                }
                else if (step[i - 1] == 1)
                {
                    _step[3] = 1;
                }
                else if (step[i - 1] == 2)
                {
                    _step[2] = 1;
                }
            }
            else if (step[i] == 2)
            {
                if (step[i - 1] == 0)
                {
                    _step[1] = 2;
                }
                else if (step[i - 1] == 1)
                {
                    _step[2] = 2;
                }
                else if (step[i - 1] == 2)
                {
                    _step[3] = 2;
                }
            }
        }
        return _step;
    }

    /// <summary>
    /// status change
    /// </summary>
    /// <param name="type"></param>
    public void showGunFx(string type)
    {
        prizeMgr.showGunFx(type);
    }

    public void dissGunFx()
    {
        prizeMgr.dissGunFx();
    }

    public void showRayLight(int type)
    {
        // The same type goes to both the ray effect and showGunSound, which accepts 0, 1, 2 as
        // well as the gun ids.
        prizeMgr.showRayLight(type);
        showGunSound(type);
    }

    private void showGunSound(int type)
    {
        SoundType sound = SoundType.Null;

        // 0 or 108, 1 or 109, and 2 or 110 pick the matching gun sound. Any other value leaves
        // SoundType.Null, which playSound still plays as "bonus_7".
        switch (type)
        {
            case 0:
            case 108:
                sound = SoundType.Gun_108;
                break;
            case 1:
            case 109:
                sound = SoundType.Gun_109;
                break;
            case 2:
            case 110:
                sound = SoundType.Gun_110;
                break;
            default:
                break;
        }
        playSound(sound);
    }

    /// <summary>
    /// 顯示第一個顯示中獎的金額
    /// </summary>
    private void showFirstMultipleCoin()
    {
        // Shows the win without its multiplied part by subtracting the summed odds times the bet
        // from win_line_value. With odds 1000 in one group, a bet of 10 and a win of 12000, it
        // shows 2000. No odds means nothing is shown, and a negative remainder shows the bet
        // instead.
        int bet = (int)_slots_result_data.play_bet;
        int total = (_odds[0] + _odds[1] + _odds[2] + _odds[3] + _odds[4]) * bet;
        if (total == 0)
        {
            return;
        }
        double total_coin = _slots_result_data.win_line_value - (total);
        if (total_coin < 0)
        {
            //如果檢查到小於0代表沒有中獎須改點成下注金額表示
            total_coin = (int)_slots_result_data.play_bet;
        }
        cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightFirstScore(true, total_coin);
    }

    /// <summary>
    /// 顯示乘倍的金額
    /// </summary>
    private void showMultipleCoin()
    {
        // Uses the same remainder as showFirstMultipleCoin, but also passes the full win and the
        // multiplied amount to the score display.
        int bet = (int)_slots_result_data.play_bet;
        int total = (_odds[0] + _odds[1] + _odds[2] + _odds[3] + _odds[4])*bet;
        if (total == 0)
        {
            //沒有乘倍則不顯示
            return;
        }
        double total_coin = _slots_result_data.win_line_value - total;
        if (total_coin < 0)
        {
            //如果檢查到小於0代表沒有中獎須改點成下注金額表示
            total_coin = (int)_slots_result_data.play_bet;
        } 
        cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightScore(true, total_coin, _slots_result_data.win_line_value, total);
    }

    /// <summary>
    /// Maps the sprite-name prefixes "100" to "106" to odds from 3000 down to 100. Any other prefix
    /// gives 0 and adds nothing to the multiplied total.
    /// </summary>
    private int setOddsData(string value)
    {
        int _result = 0;
        switch (value)
        {
            case "100":
                _result = 3000;
                break;
            case "101":
                _result = 2000;
                break;
            case "102":
                _result = 1000;
                break;
            case "103":
                _result = 800;
                break;
            case "104":
                _result = 500;
                break;
            case "105":
                _result = 300;
                break;
            case "106":
                _result = 100;
                break;
        }
        return _result;
    }

    public override void doBeforeLeaving()
    {
        // Applies only to the player on a winning result. It shows the multiplied score and, on a
        // big win, plays the smile sound with a 10 in 100 chance (Random.Range(0, 100) below 10).
        if (isPlayer() && _slots_result_data.win_line_value > 0)
        {
            showMultipleCoin();
            int _randomN = UnityEngine.Random.Range(0, 100);
            bool _smileSoundBool = (_randomN < 10) ? true : false;
            if (isBigWin() && _smileSoundBool == true)
            {
                playSound(SoundType.Smile);
            }
        }
    }

    private void shuffle<T>(IList<T> deck)
    {
        // A Fisher-Yates shuffle in place: working from the end, each slot swaps with a random
        // slot at or before it. A new System.Random is created on each call, and lists of 0 or 1
        // items are left unchanged.
        System.Random rng = new System.Random();
        int n = deck.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = deck[k];
            deck[k] = deck[n];
            deck[n] = value;
        }
    }

    /// <summary>
    /// Values start at 1 and count up, and playSound turns them into clip names, so Shot is
    /// "bonus_6"; reordering the members changes which clip plays.
    /// </summary>
    private enum SoundType
    {
        Gun_108 = 1,
        Gun_109,
        Gun_110,
        EnterFreeSpin,
        Smile,
        Shot,
        Null
    }

    private void playSound(SoundType sound)
    {
        // Only the player hears these sounds; for other seats the call does nothing.
        if (isPlayer())
        {
            int tmpIndex = (int)sound;
            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + tmpIndex, false);
        }
    }
}
