/*
 * Builds and drives the win-highlight layer of a twelve-location prize board. Start maps location
 * ids to local positions, collects the frame, special-frame and extra-frame objects, fills the
 * prize template buffers and clones the JP anchor animations. registerPrizeLayer then turns a spin
 * result into hidden layers of cloned prize plates through creatPrizeLayer. When the machine
 * config has early-play symbols, it also builds a reel layer through creatReelPrizeLayer. Paired
 * show/hide methods toggle frames, spawn or wind down the coin particle effect and the overall
 * icon panel, and hideEffect tears those effects down together. Start must run before most other
 * members, since they read the arrays it fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NineSquarePrizeManagerPanda : cs_nineSquare_prize_manager
{
    /// <summary>
    /// Common prize templates keyed by prize number minus one, so the child "prize5" under
    /// prize_object is stored at key 4. creatPrizeLayer looks them up with a source symbol type
    /// minus one. Only numbers above 3 are kept.
    /// </summary>
    private Dictionary<int, GameObject> _prize_buffer_common = new Dictionary<int, GameObject>();
    /// <summary>
    /// Highlight frames for locations 0..11, indexed by location id; Start fills them and hides
    /// them.
    /// </summary>
    private GameObject[] _frame = null;
    private GameObject[] _specialFrame = null;
    /// <summary>
    /// Background tiles UnitPlateBg9..11 for the extra column, stored at index location id minus 9.
    /// </summary>
    private GameObject[] _extraFrame = null;

    protected override void Start()
    {
        const int inCount = 12;
        // offsetVec lists the 3x3 grid row by row, followed by the right-hand column; offsetSP
        // reorders it so location ids run column by column. Location 1 takes offsetVec[3] = (-435,
        // -4), directly below location 0, and locations 9..11 take the column at x = 362.
        int[] offsetSP = new int[] { 0, 3, 6, 1, 4, 7, 2, 5, 8, 9, 10, 11 };
        Vector3[] offsetVec = new Vector3[]
        {
            new Vector3(-435, 170, -30),
            new Vector3(-174, 170, -30),
            new Vector3(87, 170, -30),
            new Vector3(-435, -4, -30),
            new Vector3(-174, -4, -30),
            new Vector3(87, -4, -30),
            new Vector3(-435, -174, -30),
            new Vector3(-174, -174, -30),
            new Vector3(87, -174, -30),
            new Vector3(362, 170, -30),
            new Vector3(362, -4, -30),
            new Vector3(362, -174, -30),
        };

        for (int i = 0; i < offsetVec.Length; i++)
        {
            _prize_position.Add(offsetVec[offsetSP[i]]);
        }

        GameObject generic_prize_parent = GameObject.Find("prize_generic_object");
        // If either parent is missing, Start stops here, so the frames, buffers and JP lists it
        // would set stay null.
        if (generic_prize_parent == null)
        {
            Debug.LogError("prize_generic_object is null");
            return;
        }
        GameObject prize_parent = GameObject.Find("prize_object");
        if (prize_parent == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }
        // Slots 0..11 first get frame0..frame11. The loop further down overwrites slots 0..6 with
        // prize templates, so slots 7..11 keep these frame objects, the same ones _frame holds.
        _prize_buffer = new GameObject[inCount];
        for (int i = 0; i < inCount; i++)
        {
            _prize_buffer[i] = transform.Find("frame" + i).gameObject;
            _prize_buffer[i].SetActive(false);
        }

        int count = prize_parent.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = prize_parent.transform.GetChild(i);
            int outIndex;
            // The text after "prize" must parse as a number; names whose suffix is not numeric
            // fail TryParse and are skipped. Child numbers must be unique, because Dictionary.Add
            // throws on a repeated key.
            if (int.TryParse(child.name.Substring("prize".Length), out outIndex) && outIndex > 3)
            {
                _prize_buffer_common.Add(outIndex - 1, child.gameObject);
            }
        }

        string str = "_prefab/sm2/inGame/other_game_big_win";
        _effect_coin_org = ResourcesBundleLoader.Load(str, typeof(GameObject)) as GameObject;

        str = "_prefab/sm2/inGame/panel_nineSquare_overall";
        _obj_overall_org = ResourcesBundleLoader.Load(str, typeof(GameObject)) as GameObject;

        const int count1 = 7;

        // Slots 0..2 take prize0..prize2 from prize_object and slots 3..6 take prize3..prize6 from
        // prize_generic_object. creatPrizeLayer picks slot 3 + nowRandom % 4 from the generic ones
        // for higher symbols.
        for (int i = 0; i < count1; i++)
        {
            GameObject go = null;
            if (i < 3)
            {
                go = prize_parent.transform.Find(string.Format("prize{0}", i)).gameObject;
            }
            else
            {
                go = generic_prize_parent.transform.Find(string.Format("prize{0}", i)).gameObject;
            }
            _prize_buffer[i] = go;
            if (go == null)
            {
                Debug.LogError(string.Format("prize {0} is null : {1} ", (i < 3) ? string.Empty : "generic", i));
            }
        }

        _frame = new GameObject[12];
        for (int i = 0; i < _frame.Length; i++)
        {
            _frame[i] = transform.Find("frame" + i).gameObject;
            _frame[i].SetActive(false);
        }

        _specialFrame = new GameObject[12];
        for (int i = 0; i < _specialFrame.Length; i++)
        {
            _specialFrame[i] = transform.Find("specialframe" + i).gameObject;
            _specialFrame[i].SetActive(false);
        }

        // Extra frames come from the sibling PlateBg object, not from this object's own children.
        _extraFrame = new GameObject[3];
        for (int i = 0; i < _extraFrame.Length; i++)
        {
            _extraFrame[i] = transform.parent.Find("PlateBg").Find("UnitPlateBg" + (i + 9)).gameObject;
            _extraFrame[i].SetActive(false);
        }

        // JP anchors are set up only when prize_object has an anim_jp child. The anchor and sprite
        // lists are created in the same branch that assigns _obj_jp_anim, and the JP show/hide
        // methods check that field before touching the lists.
        if (GMethod.CheckChildInParent("anim_jp", prize_parent.transform))
        {
            _obj_jpAnchorList = new List<GameObject>();
            _ps_jpAnimList = new List<PackedSprite>();
            _obj_jp_anim = prize_parent.transform.Find("anim_jp").gameObject;

            // Anchors anchor0..anchor4 are optional. Each one found gets its own clone of anim_jp,
            // and the two lists grow in step so one index pairs an anchor with its sprite.
            for (int i = 0; i < 5; i++)
            {
                if (GMethod.CheckChildInParent("anchor" + i, transform.transform.Find("jp_anim_anchor").transform))
                {
                    GameObject obj_anchor = this.transform.transform.Find("jp_anim_anchor/anchor" + i).gameObject;
                    obj_anchor.SetActive(false);
                    _obj_jpAnchorList.Add(obj_anchor);

                    GameObject obj_anim = GameObject.Instantiate(_obj_jp_anim) as GameObject;
                    // Parenting with zero local position and unit scale puts the clone exactly on
                    // its anchor.
                    obj_anim.transform.parent = obj_anchor.transform;
                    obj_anim.transform.localScale = Vector3.one;
                    obj_anim.transform.localPosition = Vector3.zero;

                    _ps_jpAnimList.Add(obj_anim.transform.GetComponent<PackedSprite>());
                }
            }
        }
    }

    #region 遊戲高亮效果
    /// <summary>
    /// Location ids must be in 0..11; a null array shows nothing. Frames switched on here stay on
    /// until hiddenAllPrize_frame.
    /// </summary>
    public override void showPrize_frame(int[] lind_id)
    {
        if (lind_id == null)
        {
            return;
        }
        for (int i = 0; i < lind_id.Length; i++)
        {
            _frame[lind_id[i]].SetActive(true);
        }
    }

    public override void hiddenAllPrize_frame()
    {
        for (int i = 0; i < _frame.Length; i++)
        {
            _frame[i].SetActive(false);
        }
    }

    /// <summary>
    /// Same contract as showPrize_frame, applied to the special frame set.
    /// </summary>
    public override void showSpecialFrame(int[] lind_id)
    {
        if (lind_id == null)
        {
            return;
        }
        for (int i = 0; i < lind_id.Length; i++)
        {
            _specialFrame[lind_id[i]].SetActive(true);
        }
    }

    public override void hiddenAllSpecailFrame()
    {
        for (int i = 0; i < _specialFrame.Length; i++)
        {
            _specialFrame[i].SetActive(false);
        }
    }

    public override void showExtraFrame(int id)
    {
        // Only ids 9..11, the extra column, have a background tile. For example, id 10 gives index
        // 1, which is UnitPlateBg10; ids below 9 are ignored.
        int index = id - 9;
        if (index < 0)
        {
            return;
        }
        _extraFrame[index].SetActive(true);
    }

    public override void hiddenAllExtraFrame()
    {
        for (int i = 0; i < _extraFrame.Length; i++)
        {
            _extraFrame[i].SetActive(false);
        }
    }

    #endregion

    #region 顆粒特效
    public override void showCoin(int coinType, float coinTime = 0)
    {        
        if (GameConfig.DEBUG)
        {
            Debug.Log("showCoin : " + coinType + " (coinType)");
        }

        // -1 means no coin effect, the same value hideCoin writes back into _coin_type.
        if (coinType == -1)
        {
            return;
        }

        if (_effect_coin_org == null)
        {
            return;
        }
        _coin_type = coinType;
        // Each call clones a new effect, and only the latest one is tracked in _effect_coin.
        // Earlier clones stay as children of this object until destroyCoin removes them by name.
        _effect_coin = GameObject.Instantiate(_effect_coin_org) as GameObject;
        _effect_coin.transform.parent = gameObject.transform;
        if (GameConfig.DEBUG)
        {
            Debug.Log(_effect_coin.transform.parent);
        }
        // 220f / 3 evaluates to about 73.3; the z of -200 compares with -20 for the prize layers.
        _effect_coin.transform.localPosition = new Vector3(0, 220f / 3, -200);
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_effect_coin, DefNguiOrder.NINESQUARE_FEVERGET, 6);

        _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
        _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

        // All particle groups start hidden, then only the pair for the coin type is enabled: 0
        // copper, 1 silver, 2 gold with firework, 3 diamond with firework. _effect_coin_now_1 and
        // _effect_coin_now_2 record that pair for hideCoin. Any other type leaves every group
        // hidden and both references null.
        _effect_firework.SetActive(false);
        _effect_diamond.SetActive(false);
        _effect_coin_gold.SetActive(false);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);
        _effect_coin_now_1 = null;
        _effect_coin_now_2 = null;

        if (_coin_type == 0)
        {
            _effect_coin_copper.SetActive(true);
            _effect_coin_now_1 = _effect_coin_copper;
        }
        else if (_coin_type == 1)
        {
            _effect_coin_silver.SetActive(true);
            _effect_coin_now_1 = _effect_coin_silver;
        }
        else if (_coin_type == 2)
        {
            _effect_coin_gold.SetActive(true);
            _effect_firework.SetActive(true);
            _effect_coin_now_1 = _effect_coin_gold;
            _effect_coin_now_2 = _effect_firework;
        }
        else if (_coin_type == 3)
        {
            _effect_diamond.SetActive(true);
            _effect_firework.SetActive(true);
            _effect_coin_now_1 = _effect_diamond;
            _effect_coin_now_2 = _effect_firework;
        }

        // A positive coinTime starts IEnumeratorCoin; zero or less starts no coroutine.
        if (coinTime > 0)
        {
            StartCoroutine(IEnumeratorCoin(coinTime));
        }
    }

    /// <summary>
    /// Lets the effect wind down instead of cutting it off: with loop turned off, each particle
    /// system finishes its current cycle while the objects stay alive for destroyCoin. With no
    /// effect or no active group it returns early and _coin_type is left unchanged.
    /// </summary>
    public override void hideCoin()
    {
        if (_effect_coin == null )
        {
            return;
        }

        if (_effect_coin_now_1 == null)
        {
            return;
        }

        ParticleSystem[] pList = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pList.Length; i++)
        {
            // MainModule is a struct, but its setters write straight through to the particle
            // system, so assigning loop on this local copy takes effect.
            ParticleSystem.MainModule main = pList[i].main;
            main.loop = false;
        }

        if (_effect_coin_now_2 != null)
        {
            ParticleSystem[] pList2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < pList2.Length; i++)
            {
                ParticleSystem.MainModule main = pList2[i].main;
                main.loop = false;
            }
        }

        _coin_type = -1;
    }

    public override void destroyCoin()
    {
        // Removes every child carrying Unity's clone name for the coin prefab, which also catches
        // clones from repeated showCoin calls. Destroy is deferred to the end of the frame, so the
        // children stay in place while this loop walks childCount.
        if (GMethod.CheckChildInParent("other_game_big_win(Clone)", transform))
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject pt = transform.GetChild(i).gameObject;
                if (pt.name == "other_game_big_win(Clone)")
                {
                    GameObject.Destroy(pt);
                }
            }
            _effect_coin = null;
        }

        if (_effect_firework != null)
        {
            _effect_firework.SetActive(false);
        }
    }
    #endregion

    #region overall圖示効果
    public override void showOverall(int overall_type, GameObject obj)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("showOvarall : " + overall_type + " (Type)");
        }
        // Valid types are 1..13; any other value shows no panel.
        if ((overall_type < 1) || (overall_type >= 14))
        {
            return;
        }
        if (_obj_overall_org == null)
        {
            return;
        }

        bool isOverall = true;
        // The background image is allowed only when the current bet's slot id is 33 or 118. For
        // every other slot, 85 included, isOverall ends false and types 7..13 show without the
        // background.
        int sub_GameId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(sub_GameId);
        if (slotID != 33 && slotID != 118)
        {
            isOverall = false;
        }

        if (slotID == 85)
        {
            isOverall = false;
        }

        // Only the newest panel is kept in _obj_overall, and hideOverall destroys that one.
        _obj_overall = GameObject.Instantiate(_obj_overall_org) as GameObject;
        _obj_overall.transform.name = "overall_obj_" + _seat_id;
        _obj_overall.transform.parent = gameObject.transform;
        if (GameConfig.DEBUG)
        {
            Debug.Log(_obj_overall.transform.parent);
        }
        _obj_overall.transform.localPosition = new Vector3(0, 0, -200);
        _obj_overall.transform.localEulerAngles = Vector3.zero;
        _obj_overall.transform.localScale = Vector3.one;

        _obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;
        _obj_imgBg = _obj_overall.transform.Find("scale/sprite_imageBg").gameObject;
        _obj_imgBg.SetActive(false);

        GameObject cloneObj;
        GameObject go = null;

        // Type 1 clones the caller's normal_fruit child as it is. Every other type clones the
        // normal child and picks a PackedSprite animation from the type.
        if (overall_type == 1)
        {
            go = obj.transform.Find("normal_fruit").gameObject;
            cloneObj = GameObject.Instantiate(go) as GameObject;
        }
        else
        {
            go = obj.transform.Find("normal").gameObject;
            cloneObj = GameObject.Instantiate(go) as GameObject;

            PackedSprite ps = cloneObj.GetComponent<PackedSprite>();

            GMethod.SM2AdjustRenderQueue(go, DefNguiOrder.NINESQUARE_FEVERGET, 1);
            // Types 2..12 call PlayAnim(0, type - 2), so type 7 passes 5, and type 13 uses the
            // one-argument PlayAnim. Types 7..13 also show the background when isOverall is true.
            switch (overall_type)
            {
                case 2:
                    ps.PlayAnim(0, 0);
                    break;
                case 3:
                    ps.PlayAnim(0, 1);
                    break;
                case 4:
                    ps.PlayAnim(0, 2);
                    break;
                case 5:
                    ps.PlayAnim(0, 3);
                    break;
                case 6:
                    ps.PlayAnim(0, 4);
                    break;
                case 7:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0, 5);
                    break;
                case 8:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0, 6);
                    break;
                case 9:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0, 7);
                    break;
                case 10:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0, 8);
                    break;
                case 11:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0, 9);
                    break;
                case 12:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0, 10);
                    break;
                case 13:
                    if (isOverall)
                    {
                        _obj_imgBg.SetActive(true);
                    }
                    ps.PlayAnim(0);
                    break;
                default:
                    break;
            }
        }

        cloneObj.transform.parent = _obj_img.transform;
        // Pop-in effect: scale runs from 0.1 to 1.2 over 0.25 s with cubic ease-out, then settles
        // to 0.89 over 0.1 s with back ease-out, played as one HOTween sequence.
        cloneObj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        cloneObj.transform.localPosition = Vector3.zero;
        Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
        seq.Append(Holoville.HOTween.HOTween.To(cloneObj.gameObject.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(Holoville.HOTween.EaseType.EaseOutCubic)));
        seq.Append(Holoville.HOTween.HOTween.To(cloneObj.gameObject.transform, 0.1f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.89f, 0.89f, 0.89f)).Ease(Holoville.HOTween.EaseType.EaseOutBack)));
        seq.Play();
    }

    public override void hideOverall()
    {
        if (_obj_overall == null)
        {
            return;
        }
        // The field is cleared before Destroy, so a second call returns early instead of
        // destroying the same object again.
        GameObject go = _obj_overall;
        _obj_overall = null;
        GameObject.Destroy(go);
    }
    #endregion

    #region 其他特效
    public override void hideEffect()
    {
        // Stopping coroutines first ends any pending IEnumeratorCoin. hideCoin must come before
        // destroyCoin: destroyCoin clears _effect_coin, after which hideCoin would return early
        // and _coin_type would not be reset.
        StopAllCoroutines();
        hideOverall();
        hideCoin();
        destroyCoin();
    }
    #endregion

    #region Jp 玩家按鈕特效
    public override void showJpIconAnim()
    {
        if(_obj_jp_anim == null)
        {
            return;
        }

        for (int index = 0; index < _obj_jpAnchorList.Count; index++)
        {
            GameObject go = _obj_jpAnchorList[index];
            go.SetActive(true);

            PackedSprite ps = _ps_jpAnimList[index];
            ps.PlayAnim(0);
            // Each sprite's completion callback hides all anchors, so the first animation to
            // finish ends every JP icon at once.
            ps.SetAnimCompleteDelegate((sp) => hideJpIconAnim());
        }
    }

    public override void hideJpIconAnim(SpriteBase sp = null)
    {
        if (_obj_jp_anim == null)
        {
            return;
        }


        for (int index = 0; index < _obj_jpAnchorList.Count; index++)
        {
            GameObject go = _obj_jpAnchorList[index];
            go.SetActive(false);

            PackedSprite ps = _ps_jpAnimList[index];
            ps.StopAnim();
        }
    }
    #endregion

    #region 盤面生成
    /// <summary>
    /// The branches are exclusive and checked in order: bonus, scatter, overall type 13, then win
    /// lines. A result matching none leaves _prize_layer as it was. The reel layer is built first,
    /// independently, whenever the machine config has earlyPlaySymbol.
    /// </summary>
    public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId)
    {
        if (cs_main.getInstance.getCsNSc.getMachineConfig.earlyPlaySymbol != null)
        {
            _reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
            // creatReelPrizeLayer returns its own array, which replaces the one allocated just
            // above.
            _reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
        }

        if (slots_result_data.bonus == true)
        {
            SlotsWinBonusData zdata = slots_result_data.win_bonus_data;
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(zdata.loc.Length, 2, zdata.loc, null, false, null);
        }
        else if (slots_result_data.scatter == true)
        {
            SlotsWinScatterData zdata = slots_result_data.win_scatter_data;
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(zdata.loc.Length, 1, zdata.loc, null, false, null);
        }
        else if (slots_result_data.overallType == 13)
        {
            // Overall type 13 highlights every location whose source symbol type is 3, drawn with
            // symbol 2 as for a bonus.
            List<int> jpLoc = new List<int>();
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                if (slots_result_data.source_symbol_types[i] == 3)
                {
                    jpLoc.Add(i);
                }
            }

            int[] jpLocArr = jpLoc.ToArray();

            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(jpLocArr.Length, 2, jpLocArr, null, false, null);
        }
        else if (slots_result_data.win_line_number > 0)
        {
            _prize_layer = new GameObject[slots_result_data.win_line_number];
            List<int> hideIconIds = null;
            // Only for this client's own seat during a VIP reel change: locations in the changed
            // reels are left out of the win-line plates.
            if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE
                && slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID)
            {
                hideIconIds = new List<int>();
                int[] reels = SlotsVIPReelChange.GetSingleReelCollection();

                for (int i = 0; i < reels.Length; i++)
                {
                    if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, reels[i]))
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Each reel holds three locations, matching the column-by-column
                            // numbering from Start, so reel index 2 hides locations 3, 4 and 5.
                            hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(reels[i]) - 1) * 3 + j);
                        }
                    }
                }
            }

            for (int ind = 0; ind < slots_result_data.win_line_number; ind++)
            {
                // nowRandom advances by FloorToInt(Random.value * 3) + 1 per line; a value of 0.5
                // adds 2. Generic symbols on successive lines can therefore land on different
                // templates through 3 + nowRandom % 4.
                nowRandom = nowRandom + Mathf.FloorToInt(UnityEngine.Random.value * 3) + 1;
                SlotsWinLineData ldata = slots_result_data.win_line_datas[ind];
                _prize_layer[ind] = creatPrizeLayer(ldata.win_symbol_number, ldata.win_symbol, ldata.win_locIDs, slots_result_data.source_symbol_types, false, hideIconIds);
            }
        }
    }

    /// <summary>
    /// Builds one hidden layer of prize plate clones, one per entry of locIDs[0..symbol_number-1],
    /// each placed at that location's entry in _prize_position. locIDs must hold at least
    /// symbol_number entries, and the caller decides when to activate the layer.
    /// </summary>
    protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null)
    {
        GameObject prizeLayer = new GameObject();
        prizeLayer.transform.parent = gameObject.transform;

        prizeLayer.transform.localScale = new Vector3(1, 1, 1);
        prizeLayer.transform.localPosition = new Vector3(0, 0, -20);

        for (int ind = 0; ind < symbol_number; ind++)
        {
            // Locations hidden by the VIP reel change get no plate.
            if (hideIconIds != null && hideIconIds.Contains(locIDs[ind]))
            {
                continue;
            }

            GameObject plate = null;

            int buffer_index;
            bool useCommonBuffer = false;
            // Without source types, symbols 0..2 use their own prize slot and higher symbols a
            // generic slot 3..6. With source types, the type minus one is the index. Type 6 gives
            // 5, which uses _prize_buffer_common[5] when prize6 exists under prize_object,
            // otherwise a generic slot.
            if (source_symbol_types == null)
            {
                if (symbol > 2)
                {
                    buffer_index = 3 + (nowRandom % 4);
                }
                else
                {
                    buffer_index = symbol;
                }
            }
            else
            {
                buffer_index = source_symbol_types[locIDs[ind]] - 1;

                if (buffer_index > 2)
                {
                    if (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(buffer_index))
                    {
                        useCommonBuffer = true;
                    }
                    else
                    {
                        buffer_index = 3 + nowRandom % 4;
                    }
                }
            }

            if (useCommonBuffer)
            {
                plate = GameObject.Instantiate(_prize_buffer_common[buffer_index]) as GameObject;
            }
            else
            {
                plate = GameObject.Instantiate(_prize_buffer[buffer_index]) as GameObject;
            }

            if (plate == null)
            {
                Debug.LogError("plate is Null");
                // A failed clone makes the whole call return null.
                return null;
            }
            plate.transform.parent = prizeLayer.transform;

            if (symbol == 2)//是否為集合Scatter期間
            {
                plate.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                plate.transform.localScale = new Vector3(1, 1, 1);
            }

            plate.transform.localPosition = _prize_position[locIDs[ind]];
            plate.SetActive(true);

            // Symbols above 2 get their inner unit rotated 90 degrees about z and its UnitPlate1
            // sprite set to a symbol frame. Symbols 201 and 202 show each location's own source
            // type. Any other symbol shows itself on the first three plates and the source type at
            // locIDs[3] from the fourth plate on, which needs source_symbol_types.
            if (symbol > 2)
            {
                if (plate.transform.childCount > 0 && plate.transform.GetChild(0) != null)
                {
                    GameObject in_plateRoot = plate.transform.GetChild(0).gameObject;
                    if (in_plateRoot.transform.GetChild(0) != null)
                    {
                        GameObject in_plateUnit = in_plateRoot.transform.GetChild(0).gameObject;
                        in_plateUnit.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                        PackedSprite in_ps = (in_plateUnit.transform.GetChild(0).transform.GetChild(0).transform.Find("UnitPlate1")).GetComponent("PackedSprite") as PackedSprite;
                        if (symbol != 201 && symbol != 202)
                        {
                            if (ind < 3)
                            {
                                in_ps.PlayAnim(0, symbol);
                            }
                            else
                            {
                                in_ps.PlayAnim(0, source_symbol_types[locIDs[3]]);
                            }
                        }
                        else if (symbol == 202 || symbol == 201)
                        {
                            in_ps.PlayAnim(0, source_symbol_types[locIDs[ind]]);
                        }
                    }
                }
            }
        }
        // Returned hidden so the caller controls when the layer appears.
        prizeLayer.SetActive(false);
        return prizeLayer;
    }

    /// <summary>
    /// For each location, the first entry of _sprcial_icon_order that equals its symbol, at
    /// position j, selects template _prize_buffer[7 + j]; a symbol equal to the second entry clones
    /// slot 8. Non-special locations get null. _final_prize_index ends at the last special location
    /// found.
    /// </summary>
    private GameObject[] creatReelPrizeLayer(int[] plate_list)
    {        
        int length = plate_list.Length;
        GameObject[] totalSpclIconList = new GameObject[length];

        // Any earlier reel layer is destroyed, so only the newest ReelPrizeLayer is kept under
        // this object.
        if (_reel_prize_main != null)
        {
            GameObject.Destroy(_reel_prize_main);
        }
        _reel_prize_main = new GameObject();
        _reel_prize_main.name = "ReelPrizeLayer";
        _reel_prize_main.transform.parent = gameObject.transform;
        _reel_prize_main.transform.localScale = new Vector3(1, 1, 1);
        _reel_prize_main.transform.localPosition = new Vector3(0, 0, -20);

        for (int i = 0; i < length; i++)
        {
            GameObject go;

            int[] arr = _sprcial_icon_order;

            for (int j = 0; j < arr.Length; j++)
            {
                if (plate_list[i] == arr[j])
                {
                    go = GameObject.Instantiate(_prize_buffer[7 + j]) as GameObject;
                    _final_prize_index = i;                    
                }
                else
                {
                    go = null;
                }

                totalSpclIconList[i] = go;

                if (go != null)
                {
                    go.transform.parent = _reel_prize_main.transform;
                    go.transform.localScale = new Vector3(1, 1, 1);
                    go.transform.localPosition = _prize_position[i];
                    go.SetActive(false);
                    // Stops at the first match, so each location gets at most one clone.
                    break;
                }                
            }
        }
        return totalSpclIconList;
    }

    /// <summary>
    /// True once registerPrizeLayer has built the reel layer, which happens only when
    /// earlyPlaySymbol was set.
    /// </summary>
    public override bool isAllReelPrize()
    {        
        if (_reel_prize_list != null && _reel_prize_main != null)
        {
            return true;
        }
        return false;
    }
    #endregion
}
