/*
 * Drives the prize display of a nine-cell slot board. Start collects prize plate templates from
 * two scene roots, loads the big-win coin and overall-panel prefabs, and clones nine hidden win
 * frames and nine hidden trigger frames. registerPrizeLayer turns a spin result into hidden layer
 * objects, built by creatPrizeLayer from cloned templates placed at the cells of each win;
 * showPrize later activates one layer and restarts the animations of its plates. showOverall,
 * hideOverall, destroyCoin and hideEffect create and tear down the big-win panel and coin effects.
 * Start must have run first, since the other methods index the arrays it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Casino台風專用
/// </summary>
public class cs_casinoTypcoon_prize_manager : cs_nineSquare_prize_manager
{
    private GameObject _jackpot_prize_layer;
    /// <summary>
    /// Board cells used for the jackpot layer: cells 0, 2, 4, 6 and 8.
    /// </summary>
    private readonly int[] _JACKPOT_LOC = new int[5] { 0, 2, 4, 6, 8 };
    /// <summary>
    /// Extra plate templates keyed by their plate number minus one, so a cell whose symbol type is
    /// N uses the child named "prizeN".
    /// </summary>
    private Dictionary<int, GameObject> _prize_buffer_common = new Dictionary<int, GameObject>();
    private GameObject[] _frame;
    private GameObject[] _specialFrame;
    /// <summary>
    /// 儲存每個獎項物件
    /// </summary>
    private List<GameObject> _prize_list = new List<GameObject>();

    /// <summary>
    /// If either scene root is missing, Start returns before loading prefabs or building frames,
    /// and those fields stay unset.
    /// </summary>
    protected override void Start()
    {
        //取得所有可用的prize物件
        GameObject prize_root = null;
        
        //找出背景所有的獎項物件
        prize_root = GameObject.Find("prize_generic_object");
        if (prize_root == null)
        {
            Debug.LogError("prize_generic_object is null");
            return;
        }
        GameObject prize_root_2 = GameObject.Find("prize_object");
        if (prize_root_2 == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }
        int childCount = prize_root_2.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            Transform child = prize_root_2.transform.GetChild(i);
            int prizeNumber;
            // The text after "prize" in the child's name is parsed as a number; for example, a
            // child named "prize5" is stored under key 4, and children numbered 3 or lower are
            // skipped.
            if (int.TryParse(child.name.Substring("prize".Length), out prizeNumber))
            {
                if (prizeNumber > 3)
                {
                    _prize_buffer_common.Add(prizeNumber - 1, child.gameObject);
                }
            }
        }

        //取出共用部分
        string folder = "_prefab/sm2/inGame/other_game_big_win";
        _effect_coin_org = ResourcesBundleLoader.Load(folder, typeof(GameObject)) as GameObject;

        folder = "_prefab/sm2/inGame/panel_nineSquare_overall";
        _obj_overall_org = ResourcesBundleLoader.Load(folder, typeof(GameObject)) as GameObject;
        //預設一定要七個
        int count = 3 + 4;
        _prize_buffer = new GameObject[count];
        for (int i = 0; i < count; ++i)
        {
            GameObject result = null;
            if (i < 3)
                result = prize_root_2.transform.Find(string.Format("prize{0}", i)).gameObject;
            else
                result = prize_root.transform.Find(string.Format("prize{0}", i)).gameObject;
            _prize_buffer[i] = result;
            if (result == null)
                Debug.LogError(string.Format("prize {0} is null : {1} ", (i < 3 ? string.Empty : "generic"), i));
        }
        //取得所有的中獎框框
        _frame = new GameObject[9];
        // The template frame is only cloned, never shown; clone i sits at _prize_position[i], so
        // frame indices match board cell indices 0 to 8.
        var target_frame = transform.Find("frameRoot/frame").gameObject;
        for (int i = 0; i < _frame.Length; ++i)
        {
            var result = Instantiate(target_frame, target_frame.transform.parent);
            result.transform.localPosition = _prize_position[i];
            result.transform.localScale = target_frame.transform.localScale;
            result.SetActive(false);
            _frame[i] = result;
        }

        // 取得所有的trigger框框
        _specialFrame = new GameObject[9];
        // Same cloning as the win frames, giving one hidden trigger frame per cell.
        var target_specialFrame = transform.Find("frameRoot/specialframe").gameObject;
        for (int i = 0; i < _specialFrame.Length; ++i)
        {
            var result = Instantiate(target_specialFrame, target_specialFrame.transform.parent);
            result.transform.localPosition = _prize_position[i];
            result.transform.localScale = target_specialFrame.transform.localScale;
            result.SetActive(false);
            _specialFrame[i] = result;
        }
    }

    /// <summary>
    /// 顯示中獎框框
    /// </summary>
    /// <param name="lind_id"></param>
    public override void showPrize_frame(int[] lind_id)
    {
        // Frames are only switched on here; hiddenAllPrize_frame is the only call in this class
        // that switches them off.
        if (lind_id == null)
            return;
        for (int i = 0; i < lind_id.Length; ++i)
        {
            _frame[lind_id[i]].SetActive(true);
        }
    }

    public override void hiddenAllPrize_frame()
    {
        for (int i = 0; i < _frame.Length; ++i)
        {
            _frame[i].SetActive(false);
        }
    }

    /// <summary>
    /// 顯示trigger框框
    /// </summary>
    /// <param name="lind_id"></param>
    public override void showSpecialFrame(int[] lind_id)
    {
        if (lind_id == null) return;
        for (int i = 0; i < lind_id.Length; ++i)
        {
            _specialFrame[lind_id[i]].SetActive(true);
        }
    }
    public override void hiddenAllSpecailFrame()
    {
        for (int i = 0; i < _specialFrame.Length; ++i)
        {
            _specialFrame[i].SetActive(false);
        }
    }

    /// <summary>
    /// 移除特效
    /// </summary>
    public override void destroyCoin()
    {
        // Every child named "other_game_big_win(Clone)" is destroyed. Unity defers Destroy to the
        // end of the frame, so the index loop still visits each child.
        if (GMethod.CheckChildInParent("other_game_big_win(Clone)", transform))
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.name == "other_game_big_win(Clone)")
                {
                    GameObject.Destroy(child);
                }
            }
            _effect_coin = null;
        }

        if (_effect_firework != null)
            _effect_firework.SetActive(false);
    }

    /// <summary>
    /// 顯示大獎
    /// </summary>
    /// <param name="overall_type"></param>
    /// <param name="obj"></param>
    public override void showOverall(int overall_type, GameObject obj)
    {
        if (GameConfig.DEBUG)
            Debug.Log("showOvarall : " + overall_type + " (Type)");
        // Only overall types 1 through 13 create a panel; anything else returns silently.
        if (overall_type < 1 || overall_type >= 14)
            return;

        if (_obj_overall_org == null)
        {
            return;
        }

        //生成物件
        _obj_overall = Instantiate(_obj_overall_org);
        // The panel sits 200 units in front of this object on the local z axis, so it renders over
        // the prize layers, which sit at -20.
        _obj_overall.transform.parent = gameObject.transform;
        _obj_overall.transform.localPosition = new Vector3(0.0f, 0.0f, -200f);
        _obj_overall.transform.localEulerAngles = Vector3.zero;
        _obj_overall.transform.localScale = Vector3.one;

        //取出底圖位置
        _obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;
        _obj_imgBg = _obj_overall.transform.Find("scale/sprite_imageBg").gameObject;
        _obj_imgBg.SetActive(false);

        //取出實際的底圖物件
        GameObject new_img;
        GameObject img = null;
        // obj must have a child named "normal"; that child's clone becomes the picture inside the
        // panel.
        img = obj.transform.Find("normal").gameObject;
        new_img = Instantiate(img);
        new_img.transform.parent = _obj_img.transform;
        new_img.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        new_img.transform.localPosition = new Vector3(0f, -25f, 0f);
        //開始動畫
        var seq = new Sequence(new SequenceParms());
        seq.Append(HOTween.To(new_img.gameObject.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(0.7f, 0.7f, 0.7f))
            .Ease(EaseType.EaseOutCubic)));
        seq.Append(HOTween.To(new_img.gameObject.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f))
         .Ease(EaseType.EaseOutBack)));
        seq.Play();
    }

    public override void hideOverall()
    {
        if (_obj_overall == null)
            return;
        // The field is cleared before Destroy, so a repeated call finds null and returns.
        var reomve = _obj_overall;
        _obj_overall = null;
        Destroy(reomve);
    }

    public override void hideEffect()
    {
        // Coroutines are stopped first, so none of them can bring back an effect while the panel
        // and coins are being removed.
        StopAllCoroutines();
        hideOverall();
        hideCoin();
        destroyCoin();
    }

    /// <summary>
    /// 建立中獎圖層
    /// </summary>
    /// <param name="slots_result_data"></param>
    /// <param name="seatId"></param>
    public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId)
    {
        // The reel-prize layer is built only when the machine config defines earlyPlaySymbol.
        if (cs_main.getInstance.getCsNSc.getMachineConfig.earlyPlaySymbol != null)
        {
            _reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
            _reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
        }

        // Branch order sets priority: bonus, then scatter, then jackpot, then line wins. The
        // symbol argument passed is 2 for bonus, 1 for scatter and 0 for jackpot. If no branch
        // matches, _prize_layer keeps its previous value.
        if (slots_result_data.bonus)
        {
            SlotsWinBonusData bonus_data = slots_result_data.win_bonus_data;
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(bonus_data.loc.Length, 2, bonus_data.loc, null, false, null);
        }
        else if (slots_result_data.scatter)
        {
            SlotsWinScatterData scatter_data = slots_result_data.win_scatter_data;
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(scatter_data.loc.Length, 1, scatter_data.loc, null, false, null);
        }
        else if (slots_result_data.ShowType != null && slots_result_data.ShowType[0] == 1 && slots_result_data.ShowDataA[0] == 1L)
        {
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(_JACKPOT_LOC.Length, 0, _JACKPOT_LOC, null, false, null);
        }
        else if (slots_result_data.win_line_value > 0d)
        {
            _prize_list.Clear();
            // For overall type 13, an extra layer is added first. It marks every cell whose source
            // symbol type is 3, passed as symbol 2 so its plates are drawn at 1.2 scale.
            if (slots_result_data.overallType == 13)
            {
                List<int> free_game_loc = new List<int>();
                for (int i = 0; i < slots_result_data.source_symbol_types.Length; ++i)
                {
                    if (slots_result_data.source_symbol_types[i] == 3)
                    {
                        free_game_loc.Add(i);
                    }
                }
                int[] locIDs = free_game_loc.ToArray();
                _prize_list.Add(creatPrizeLayer(locIDs.Length, 2, locIDs, null, false, null));
            }

            if (slots_result_data.win_line_number > 0)
            {
                List<int> hideIconIds = null;
                // Cells are hidden only for the local player's seat when a reel-change VIP
                // animation is playing.
                if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE
                    && slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID)
                {
                    hideIconIds = new List<int>();
                    int[] reels = SlotsVIPReelChange.GetSingleReelCollection();
                    for (int i = 0; i < reels.Length; ++i)
                    {
                        if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, reels[i]))
                        {
                            for (int n = 0; n < 3; ++n)
                            {
                                // Each reel covers three consecutive cells; for example, a
                                // single-reel index of 2 hides cells 3, 4 and 5.
                                hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(reels[i]) - 1) * 3 + n);
                            }
                        }
                    }
                }

                for (int i = 0; i < slots_result_data.win_line_number; ++i)
                {
                    // Range(0, 2) on integers yields 0 or 1. This value is read by creatPrizeLayer
                    // to choose between fallback templates 5 and 6 for this line.
                    nowRandom = UnityEngine.Random.Range(0, 2);
                    SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
                    _prize_list.Add(creatPrizeLayer(line_data.win_symbol_number, line_data.win_symbol, line_data.win_locIDs, slots_result_data.source_symbol_types, false, hideIconIds));
                }
            }
            // Layer order is the optional type-13 layer followed by one layer per win line;
            // showPrize addresses layers by this index.
            _prize_layer = _prize_list.ToArray();
        }
    }
    
    /// <summary>
    /// 一般中獎位置
    /// </summary>
    /// <param name="symbol_number"></param>
    /// <param name="symbol"></param>
    /// <param name="locIDs"></param>
    /// <param name="source_symbol_types"></param>
    /// <returns></returns>
    protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null)
    {
        // The layer root sits 20 units forward on z, and every plate becomes its child.
        GameObject obj = new GameObject();
        obj.transform.parent = gameObject.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, -20f);

        for (int i = 0; i < symbol_number; ++i)
        {
            // Cells listed in hideIconIds get no plate, so the layer can have fewer children than
            // symbol_number.
            if (hideIconIds != null && hideIconIds.Contains(locIDs[i]))
            {
                continue;
            }

            GameObject plate = null;
            bool isCommon = false;
            int prizeIndex;
            // Without source types (bonus, scatter or jackpot), symbols above JACKPORT_2 pick a
            // random base template from all seven, and other symbols use the symbol value itself
            // as the template index.
            if (source_symbol_types == null)
            {
                //in BONUS game
                if (symbol > (int)PLATE_KIND.JACKPORT_2)
                {
                    prizeIndex = UnityEngine.Random.Range(0, _prize_buffer.Length);
                }
                else
                {
                    prizeIndex = symbol;
                }
            }
            else
            {
                //in one line game
                prizeIndex = source_symbol_types[locIDs[i]] - 1;
                if (prizeIndex > (int)cs_nineSquare_prize_manager.PLATE_KIND.JACKPORT_2)
                {
                    if (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(prizeIndex))
                    {
                        isCommon = true;
                    }
                    else
                    {
                        if (locIDs[i] > 8)
                        {
                            prizeIndex = 3;
                        }
                        else
                        {
                            prizeIndex = 5 + nowRandom;
                        }
                    }
                }
            }

            if (isCommon)
            {
                plate = Instantiate(_prize_buffer_common[prizeIndex]);
            }
            else
            {
                plate = Instantiate(_prize_buffer[prizeIndex]);
            }
            if (plate == null)
            {
                Debug.LogError("plate is Null");
                // When this returns null, registerPrizeLayer stores null for that layer.
                return null;
            }
            plate.transform.parent = obj.transform;
            // Plates for symbol 2 are drawn at 1.2 scale; all others are drawn at 1.
            if (symbol == 2)
            {
                plate.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                plate.transform.localScale = new Vector3(1, 1, 1);
            }
            plate.transform.localPosition = _prize_position[locIDs[i]];
            plate.SetActive(true);

            // For symbols above JACKPORT_2, the plate's first grandchild is rotated 90 degrees
            // about z, and the sprite on UnitPlate1 is given a frame.
            if (symbol > (int)PLATE_KIND.JACKPORT_2 && plate.transform.childCount > 0 && plate.transform.GetChild(0) != null)
            {
                GameObject plate_child = plate.transform.GetChild(0).gameObject;
                if (plate_child.transform.GetChild(0) != null)
                {
                    var rotationBase = plate_child.transform.GetChild(0);
                    rotationBase.localRotation = Quaternion.Euler(new Vector3(0, 0, 90f));
                    IconSprite _packed_sprite_unitPlate1 = rotationBase.Find("RotationBase/UnitGroup/UnitPlate1").GetComponent<IconSprite>();
                    if (symbol != (int)PLATE_KIND.MATCH3_GOLDEN && symbol != (int)PLATE_KIND.MATCH3_SILVER)
                    {
                        // For symbols other than the two match-3 kinds, the first three plates
                        // show the symbol itself and later plates show the source type at
                        // locIDs[3]. Match-3 symbols instead show each cell's own source type.
                        if (i < 3)
                        {
                            _packed_sprite_unitPlate1.SetFrame(symbol);
                        }
                        else
                        {
                            _packed_sprite_unitPlate1.SetFrame(source_symbol_types[locIDs[3]]);
                        }
                    }
                    else if (symbol == (int)PLATE_KIND.MATCH3_GOLDEN || symbol == (int)PLATE_KIND.MATCH3_SILVER)
                    {
                        _packed_sprite_unitPlate1.SetFrame(source_symbol_types[locIDs[i]]);
                    }
                }
            }
        }
        // The layer is built hidden; showPrize activates it.
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// 續轉圖示
    /// </summary>
    /// <param name="plate_list"></param>
    /// <returns></returns>
    private GameObject[] creatReelPrizeLayer(int[] plate_list)
    {
        int length = plate_list.Length;
        GameObject[] obj_list = new GameObject[length];

        // Only one reel-prize root exists at a time; the previous root and its plates are
        // destroyed before a new one is built.
        if (_reel_prize_main != null)
        {
            Destroy(_reel_prize_main);
        }
        _reel_prize_main = new GameObject();
        _reel_prize_main.name = "ReelPrizeLayer";
        _reel_prize_main.transform.parent = gameObject.transform;
        _reel_prize_main.transform.localScale = new Vector3(1, 1, 1);
        _reel_prize_main.transform.localPosition = new Vector3(0, 0, -20f);

        for (int i = 0; i < length; ++i)
        {
            GameObject plate;
            int[] temp = _sprcial_icon_order;
            // Each cell is compared with every entry of _sprcial_icon_order. A cell that matches
            // gets a hidden plate at its board position, and the last matching cell's index is
            // stored in _final_prize_index. Cells with no match stay null in the returned array.
            for (int t = 0; t < temp.Length; t++)
            {
                if (plate_list[i] == temp[t])
                {
                    plate = (GameObject)Instantiate(_prize_buffer[7 + t]);
                    _final_prize_index = i;
                }
                else
                {
                    plate = null;
                }

                if (plate != null)
                {
                    obj_list[i] = plate;
                    plate.transform.parent = _reel_prize_main.transform;
                    plate.transform.localScale = new Vector3(1, 1, 1);

                    plate.transform.localPosition = _prize_position[i];

                    plate.SetActive(false);
                }
            }
        }
        return obj_list;
    }

    /// <summary>
    /// 是否開啟轉輪表演
    /// </summary>
    /// <returns></returns>
    public override bool isAllReelPrize()
    {
        // Both the reel plate list and its root must exist, which happens only after
        // registerPrizeLayer ran with earlyPlaySymbol set.
        if (_reel_prize_list != null && _reel_prize_main != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 新的中獎邏輯
    /// </summary>
    /// <param name="index"></param>
    public override void showPrize(int index, int vipAnim = 0)
    {
        // Indices past the last layer are ignored.
        if (index >= _prize_layer.Length)
            return;
        _prize_layer[index].SetActive(true);
        for (int n = 0; n < _prize_layer[index].transform.childCount; ++n)
        {
            GameObject prize = _prize_layer[index].transform.GetChild(n).gameObject;
            PackedSprite slots = prize.GetComponent("PackedSprite") as PackedSprite;
            if (slots)
                slots.PlayAnim(0); // 播放一次
            // A single character after "prize" is read from the clone's name; for example,
            // "prize4(Clone)" gives 4. This number selects the "prize4_ani" clip below.
            int prizeNumber = int.Parse(prize.name.Substring("prize".Length, 1));
            if (vipAnim != 0)
            {
                var xml = cs_xml_data.getInstance.getVipChangeShowData("xml_id", vipAnim);
                // With a VIP animation of show type 2, the plate whose number equals the looked-up
                // result minus one is hidden and not animated.
                if (xml != null && xml.getShowType == 2)
                {
                    var result = cs_xml_data.getInstance.getVipShowType2True(vipAnim, true);
                    if (prizeNumber == result - 1)
                    {
                        prize.SetActive(false);
                        continue;
                    }
                }
            }
            if (prize.transform.Find("ani") != null)
            {
                GameObject effect_prize = prize.transform.Find("ani").gameObject;
                effect_prize.GetComponent<Animation>().Stop();
                // The clip is rewound to time 0 after Stop, so each showPrize call replays it from
                // the start.
                effect_prize.GetComponent<Animation>()["prize" + prizeNumber + "_ani"].time = 0.0f;
                effect_prize.GetComponent<Animation>().Play("prize" + prizeNumber + "_ani");
            }
        }
    }
}
