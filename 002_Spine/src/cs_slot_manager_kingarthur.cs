/*
 * Drives one slot machine's reels, from building the plate grid through the spin and its stop to
 * the choice of win presentation. runSlot stores the result, marks stacked cells and picks the
 * end-of-spin callback. It then starts CheckShowBigWinTrailer, which may play a trailer before it
 * starts the spin itself. SlotStop counts stopped plates, and when every cell has stopped it runs
 * a VIP action, the sword show-type animation or afterStop directly. The sword animation fills
 * _sword_infos, LateUpdate trims the sword sprites while is_check_hide_sword is set, and afterStop
 * finally invokes the callback and chooses which prize coroutine name and state to use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class cs_slot_manager_kingarthur : cs_slot_manager
{
    /// <summary>
    /// One sword being raised during the show-type animation; hideY is the local height above which
    /// LateUpdate starts cutting the sprite's fill.
    /// </summary>
    private struct SwordInfo
    {
        public GameObject swordBgObj;
        public Transform swordTrans;
        public UISprite swordSprite;
        public float hideY;
    }

    /// <summary>
    /// Filled by SaveSwordHideInfo, read every frame by LateUpdate while the swords rise, and
    /// emptied once their objects are destroyed.
    /// </summary>
    private List<SwordInfo> _sword_infos;

    /// <summary>
    /// Set by CheckShowBigWinTrailer when at least two full stacked triplets appear in stack_icon.
    /// </summary>
    private bool stack_icon_show_bigwin = false;

    private bool reset_stop_count = false;

    /// <summary>
    /// Gates the fill trimming in LateUpdate; it is true only between the swords starting and the
    /// swordUp wait ending.
    /// </summary>
    private bool is_check_hide_sword = false;

    /// <summary>
    /// The height is one sword step, taken from the sword_bg0 sprite in Start; the up time is
    /// cached from the first swordUp clip found in SaveSwordHideInfo.
    /// </summary>
    private float _sword_obj_height = 0, _sword_up_time = 0;


    /// <summary>
    /// Length of the MerlineMaskFull clip; it stays 0 if the clip is not found, which makes the
    /// trailer wait in CheckShowBigWinTrailer zero.
    /// </summary>
    private float _bigWinTrailerTime = 0;

    public float getBigWinTrailerTime
    {
        get { return _bigWinTrailerTime; }
    }

    /// <summary>
    /// Reads measurements from the fever background object and adjusts shared UI pieces once,
    /// before any plate work depends on them.
    /// </summary>
    void Start()
    {
        //主背景裡的物件調整放在manager裡來做
        Transform sword_bg0 = cs_slot_main.getInstance.feverObject.transform.Find("sword_bg0");
        if (sword_bg0 != null)
        {
            // The first child's sprite height becomes the vertical distance between stacked swords
            // and the divisor for the fill ratio in LateUpdate.
            UISprite bg_icon = sword_bg0.GetChild(0).GetComponent<UISprite>();
            _sword_obj_height = bg_icon.localSize.y;
        }

        Transform merlineObj = cs_slot_main.getInstance.feverObject.transform.Find("merlineObj");
        if (merlineObj != null)
        {
            Animator bg_icon = merlineObj.GetChild(0).GetComponent<Animator>();
            if (bg_icon != null)
            {
                // The first clip with the matching name wins; if there is none, the trailer time
                // keeps its previous value.
                foreach (AnimationClip item in bg_icon.runtimeAnimatorController.animationClips)
                {
                    if (item.name.Equals("MerlineMaskFull"))
                    {
                        _bigWinTrailerTime = item.length;
                        break;
                    }
                }
            }
        }

        //中獎動畫面板調整
        GameObject uiRoot = GameObject.Find("slot_other_game");
        Transform tansMask = uiRoot.transform.Find("other_game_mask(Clone)");
        if (tansMask != null)
        {
            // Only z changes, so the mask keeps its x and y placement.
            tansMask.localPosition = new Vector3(tansMask.localPosition.x, tansMask.localPosition.y, -30);
        }

        //主要選單調整

        cs_ngui_slot_other_menu normal_Panel = cs_slot_main.getInstance.getNguiSlotOtherMenu;
        if (normal_Panel != null)
        {
            // Every menu child gets the same fixed position and size for its freespingame_obj
            // sprite.
            for (int i = 0; i < normal_Panel.panelGameObj.transform.childCount; i++)
            {
                UISprite freespingame_obj_icon = normal_Panel.panelGameObj.transform.GetChild(i).Find("freespingame_obj").GetComponent<UISprite>();
                freespingame_obj_icon.transform.localPosition = new Vector3(245, 50, 0);
                freespingame_obj_icon.width = 387;
                freespingame_obj_icon.height = 240;
            }
        }
    }

    void LateUpdate()
    {
        if (is_check_hide_sword)
        {
            for (int i = 0; i < _sword_infos.Count; i++)
            {
                SwordInfo info = _sword_infos[i];
                // Skips swords that are already destroyed and swords whose fill has already
                // reached 0.
                if (info.swordTrans == null || info.swordSprite.fillAmount == 0)
                {
                    continue;
                }

                // y is how far the sword has risen past its hide height; with a height of 100 and
                // hideY 100, a local y of 130 gives 30.
                float y = info.swordTrans.localPosition.y - info.hideY;
                if (y <= 0)
                {
                    continue;
                }

                // The fill drops linearly as the sword passes hideY: 30 of 100 gives 1 - 0.3 =
                // 0.7, and a full step above gives 0.
                info.swordSprite.fillAmount = 1 - y / _sword_obj_height;
            }
        }
    }

    /// <summary>
    /// 初始化轉輪
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="start_frame"></param>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // A fresh list per init, so swords from an earlier board are not tracked.
        _sword_infos = new List<SwordInfo>();

        // The bet id selects the slot id, which decides whether change-show is on and which VIP
        // mode applies.
        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);

        cs_changeshow_data_xml vipChangeData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        if (vipChangeData != null)
        {
            _vipMode = vipChangeData.getShowType;
        }

        // Plates are stored by plate id, not by creation order, so the array length must cover
        // every id in _plate_id.
        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[MAX_PLATE];
        //fever星的index假的，先令更成一樣的編號
        _plate_id = new int[]{15, 0, 1, 2,
                              16, 3, 4, 5,
                              17, 6, 7, 8,
                              18, 9, 10, 11,
                              19, 12, 13, 14 };
        // Since i*_height+j walks 0..MAX_PLATE-1 in order, the id table is read front to back. For
        // example, when _height is 4, column 1 reads ids 16, 3, 4 and 5.
        for (int i = 0; i < _width; i++)
        {
            for (int j = 0; j < _height; j++)
            {
                float x = OP_X + OFF_X * i;
                float y = OP_Y + OFF_Y * j;

                GameObject obj2 = Instantiate(obj);
                // The kingarthur plate component is added before addCycleNum, which receives the
                // column index i.
                obj2.AddComponent<cs_slot_plate_kingarthur>();
                obj2.transform.parent = this.gameObject.transform;
                obj2.transform.localScale = new Vector3(1f, 1f, 1f);
                obj2.transform.localPosition = new Vector3(x, y, 0);


                int plate_id = _plate_id[i * _height + j];
                obj2.name = "plate_" + plate_id;
                obj2.GetComponent<cs_slot_plate_kingarthur>().addCycleNum(i);
                // Slots 0 to 14 hold the result cells and 15 upward hold the extra cells, matching
                // source_symbol_types indices in runSlot.
                _slot_plate[plate_id] = obj2;


                IconSprite icon = obj2.GetComponent<IconSprite>();

                // Result cells take the server's 1-based start symbol minus one; extra cells get a
                // random frame in [0, symbol_type_num).
                if (plate_id < 15)
                {
                    icon.SetFrame(start_frame[plate_id] - 1);
                }
                else
                {
                    int rT = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    icon.SetFrame(rT);
                }


                //無id表示在特殊盤面上
                if (plate_id < 15)
                {
                    // Only result cells record a prize position. Because the table lists ids 0 to
                    // 14 in ascending order, list index equals plate id.
                    getCsSlotPrizeManager()._prize_position.Add(new Vector3(x, y, 0));
                }
            }
        }
        getCsSlotPrizeManager().seatID = _seat_id;
    }

    /// <summary>
    /// 開始旋轉輪軸
    /// </summary>
    /// <param name="slots_result_data"></param>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        // Cleared first and assigned only at the end, once every plate has its final symbol.
        _slots_result_data = null;
        _is_free_spin = free_spin;

        // initSlotState also stops all coroutines, which ends any trailer, sword or prize
        // coroutine left from the previous spin.
        initSlotState();
        hideAllLine();

        int[] stackIcon;
        // With a show type, stack flags come from the first ShowDataB entry. Otherwise a zero
        // array of the current stack_icon length is used, so stack_icon must already exist.
        if (slots_result_data.ShowTypeSize > 0)
        {
            //kingarthur的fever是中間三個一起擺，做個假的盤面
            stackIcon = GMethod.getShowDataFromResult(slots_result_data.ShowDataB[0], 2);
        }
        else
        {
            stackIcon = new int[stack_icon.Length];
        }
        stack_icon = stackIcon;

        //最後一顆轉輪轉完後的callback
        if (_is_free_spin == false)
        {
            // One of four callbacks is chosen: normal or free spin, each with a jackpot variant
            // when special_event is 1. afterStop invokes it.
            _spinEndCallback = new spinEndCallback(onSpinComplete);
            if (slots_result_data.special_event == 1)
                _spinEndCallback = new spinEndCallback(onJackpotSpinComplete);
        }
        else
        {
            _spinEndCallback = new spinEndCallback(onFreeSpinComplete);
            if (slots_result_data.special_event == 1)
                _spinEndCallback = new spinEndCallback(onJackpotFreeSpinComplete);
        }

        getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0)
        {
            if (isPlayer()) _vipShow.registerVipShow(slots_result_data);
        }

        // On the normal VIP packet path, only the final symbols are set; stacked cells are not
        // flagged as stock icons here.
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                //最終盤面的product+1是icon_index
                cs_slot_plate cs_plate = _slot_plate[i].GetComponent<cs_slot_plate>();
                cs_plate._vipMode = _vipMode;
                // Server symbol types are 1-based, so 1 becomes frame 0.
                cs_plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }
        else
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate cs_plate = _slot_plate[i].GetComponent<cs_slot_plate>();
                //最終盤面的product+1是icon_index
                cs_plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
                // Cells flagged 1 in stack_icon are marked stock_icon so the plate treats them as
                // part of a stack.
                if (slots_result_data.ShowTypeSize > 0)
                {
                    if (stack_icon[i] == 1)
                    {
                        cs_plate.stock_icon = true;
                    }
                }

            }
        }
        _slots_result_data = slots_result_data;

        // The spin itself starts inside this coroutine, after any trailer wait.
        StartCoroutine(CheckShowBigWinTrailer());

    }

    private IEnumerator CheckShowBigWinTrailer()
    {
        //根據盤面判斷盤面支數 0 12 a  3 4 b   6 7 c <<show index
        int stack_icon_line = 0;
        // Flags are read in consecutive triplets. For example, 1,1,1, 0,1,1, 1,1,1 counts two full
        // lines, which is enough for the trailer; the array length must be a multiple of three.
        for (int i = 0; i < stack_icon.Length; i += 3)
        {
            if (stack_icon[i] == 1 && stack_icon[i + 1] == 1 && stack_icon[i + 2] == 1)
                stack_icon_line++;
        }

        stack_icon_show_bigwin = false;
        if (stack_icon_line >= 2)
        {
            stack_icon_show_bigwin = true;
        }
        // The trailer plays only when win over bet exceeds 1000 and at least two stacks are full.
        if (_slots_result_data.win_line_value / _slots_result_data.play_bet > 1000d && stack_icon_show_bigwin)
        {
            if (isPlayer())
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_big_win_predict", false);
            getCsSlotPrizeManager().showBigWinTrailer();
            // Waits the length of the trailer clip so the spin begins after it.
            yield return new WaitForSeconds(_bigWinTrailerTime);
        }
        // The stop count is reset just before the spin so SlotStop counts this spin's stops from
        // zero.
        _stop_conut = 0;
        StartCoroutine("spinPlatePlane");
        if (_isChangeShowSlot)
            StartCoroutine(playVipSubAnimation(isPlayer()));
    }

    private IEnumerator playOverlayAnimationThenSend()
    {
        // Waits the configured payout delay and shows the overlay. After one more second it goes
        // to the special state, the big-win state or, for the local player, sends action 9.
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);

        getCsSlotPrizeManager().showOtherOverlay();
        yield return new WaitForSeconds(1.0f);
        if (_slots_result_data.special_event == 2)
        {
            changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_SPECIAL);
        }
        else if (isBigWin())
        {
            changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_BIG_WIN);
        }
        else
        {
            if (GameConfig.DEBUG) Debug.Log("playOverlayAnimationThenSend 結束準備進入下一個狀態");
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
    }

    private IEnumerator playNormalOverlayAnimationThenSend()
    {
        // Same decision as playOverlayAnimationThenSend, but with no overlay and no extra second.
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);
        if (_slots_result_data.special_event == 2)
        {
            changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_SPECIAL);
        }
        else if (isBigWin())
        {
            changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_BIG_WIN);
        }
        else
        {
            if (GameConfig.DEBUG) Debug.Log("playNormalOverlayAnimationThenSend 結束準備進入下一個狀態");
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }
    }

    protected override void afterStop()
    {

        // Invoked once, then cleared, so a repeated afterStop does not run the end callback twice.
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }


        // The payload is [seat id, line win value] for the seat chip update.
        ArrayList list = new ArrayList();
        list.Add(_seat_id);
        list.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify((int)GameState.GameStatePolarisSeatUpdateChips, list);



        // Amount-pay presentation when the count reaches the configured threshold; a threshold of
        // 0 turns this branch off.
        if (_slots_result_data.AmounPayCount >= cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum
            && cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum != 0)
        {
            StartCoroutine("playOverlayAnimationThenSend");
            _animation_name = "playFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();

            playSound_winOverall();

        }
        else if (_slots_result_data.AmounPayCount == 0 && _slots_result_data.win_line_datas.Length > 0 && _slots_result_data.win_line_datas[0].win_line_id == 255)
        {
            StartCoroutine("playNormalOverlayAnimationThenSend");
            _animation_name = "playNormalFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
        }
        else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0)
        {
            if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus
                || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
            {
                if (isPlayer())
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                // Priority order: bonus, scatter, jackpot (1), special (2), big win, free spin,
                // auto spin, then a manual spin.
                if (_slots_result_data.bonus)
                {
                    _animation_name = "playBonusAnimationThenSend";
                    playSound_winBonus();
                }
                else if (_slots_result_data.scatter)
                {
                    _animation_name = "playFreeSpinAnimationThenSend";
                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
                        playSlotAnimation(800);
                    }
                }
                else if (_slots_result_data.special_event == 1)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_JACK_POT);
                    playSound_winJackpot();
                    if (isPlayer())
                        playSlotAnimation(1300);
                }
                else if (_slots_result_data.special_event == 2)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_SPECIAL);
                    playSound_winLine();
                    if (isPlayer())
                        playSlotAnimation(1200);
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState((int)cs_slot_main.SLOT_STATE.SLOT_STATE_BIG_WIN);
                    playSound_winLine();
                    if (isPlayer())
                        playSlotAnimation(1100);
                }
                else if (_is_free_spin == true)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else
                {
                    // On a manual spin with no special case, the player sends action 9 at once and
                    // the full-prize animation runs alongside.
                    _animation_name = "playFullPrizeAnimation";
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                        playSound_winLine();
                        playSlotAnimation(600);
                    }
                }
                // Set for every win branch inside this block, so the named animation is marked to
                // run.
                _run_prize_animation = true;
            }
        }
        else
        {
            // No win at all: only the player's client sends action 9.
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            }
        }

        if (isPlayer() && _slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0)
            showGetMultipleCoin();
    }

    private IEnumerator playSpecailShowTypeAnimation()
    {
        // Each stacked cell's sword background child is collected and started; missing pieces of a
        // stack are filled in at the third cell.
        for (int i = 0; i < stack_icon.Length; i++)
        {
            if (_slots_result_data.ShowTypeSize > 0 && stack_icon[i] == 1)
            {
                GameObject plate_obj = _slot_plate[i];
                if (plate_obj.transform.childCount == 0) //回中那些沒有stack icon的位置
                    continue;
                Transform sword_bg = plate_obj.transform.GetChild(0);
                if (sword_bg == null)
                    continue;
                // The child name carries a number after ':' used as the sword's starting position;
                // if parsing fails, start_idx stays 0.
                string[] splitN = sword_bg.name.Split(':');
                if (splitN.Length < 2)
                    continue;
                string get_name = splitN[1];
                int start_idx = 0;
                int.TryParse(get_name, out start_idx);

                SaveSwordHideInfo(sword_bg, start_idx);
                // At the last cell of a triplet (i % 3 == 2), swords for positions start_idx+1
                // through 2 are added. With start_idx 0, sword_bg1 goes at -h and sword_bg2 at
                // -2h; with start_idx 1, sword_bg2 goes at -h.
                if (i % 3 == 2 && start_idx != 2) //把剩餘的補上劍
                {
                    for (int j = start_idx; j < 2; j++)
                    {
                        GameObject move_sword_bg_obj = CreateSwordObject(plate_obj, j + 1);
                        float y = 0;
                        if (start_idx == 0)
                        {
                            y = _sword_obj_height * -1 * (j + 1);
                        }
                        else
                        {
                            y = _sword_obj_height * -1 * j;
                        }
                        move_sword_bg_obj.transform.localPosition = new Vector3(0, y, 0); //原本的高度
                        // Order j+1 gives a hide height of h*(j+1), so each sword is cut one step
                        // higher than the one before it.
                        SaveSwordHideInfo(move_sword_bg_obj.transform, j + 1);
                    }
                }
            }
        }

        // Lets LateUpdate start trimming the rising swords.
        is_check_hide_sword = true;

        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1), false);
        }

        // Waits one swordUp clip length; it stays 0, and the wait is immediate, if no sword was
        // saved this time or before.
        yield return new WaitForSeconds(_sword_up_time);

        is_check_hide_sword = false;

        // Destroys every tracked sword object, including the plates' own sword children as well as
        // the extra clones.
        for (int i = 0; i < _sword_infos.Count; i++)
        {
            Destroy(_sword_infos[i].swordBgObj);
        }

        _sword_infos.Clear();


        // Hands off to the normal stop flow once the swords are gone.
        afterStop();
    }

    /// <summary>
    /// Records a sword with hideY = height * order, plays its swordUp state and caches the clip
    /// length only on the first call.
    /// </summary>
    private void SaveSwordHideInfo(Transform swordBg, int order)
    {
        SwordInfo info;
        info = new SwordInfo();
        info.swordBgObj = swordBg.gameObject;
        // The sword sprite is expected to be the first child of the sword background.
        info.swordTrans = swordBg.GetChild(0);
        info.swordSprite = info.swordTrans.GetComponent<UISprite>();
        info.hideY = _sword_obj_height * order;
        _sword_infos.Add(info);

        Animator bg_icon = swordBg.GetComponent<Animator>();
        bg_icon.Play("swordUp");
        if (_sword_up_time == 0)
        {
            foreach (AnimationClip item in bg_icon.runtimeAnimatorController.animationClips)
            {
                if (item.name.Equals("swordUp"))
                {
                    _sword_up_time = item.length;
                    break;
                }
            }
        }
    }

    private GameObject CreateSwordObject(GameObject plate, int idx)
    {
        // Clones the numbered sword background from the fever object and parents it to the plate
        // at unit scale; its caller sets the position.
        GameObject newObj = Instantiate(cs_slot_main.getInstance.feverObject.transform.Find(string.Format("sword_bg{0}", idx)).gameObject) as GameObject;
        newObj.transform.name = string.Format("sword_bg(extra)");
        newObj.transform.parent = plate.transform;
        newObj.transform.localScale = Vector3.one;
        return newObj;
    }

    protected override IEnumerator playFullPrizeAnimation()
    {
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime)); //在滿版特效演出前先隱藏萬用牌

        // Copies the first win_line_number line ids so each line can be shown or hidden by id.
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        yield return new WaitForSeconds(0.1f);

        // Blinks all win lines twice, 0.25 s on and 0.2 s off.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < win_line.Length; j++)
            {
                showPrizelLine(win_line[j]);
            }
            yield return new WaitForSeconds(0.25f);
            for (int j = 0; j < win_line.Length; j++)
            {
                hidePrizelLine(win_line[j]);
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        // For the reel prize, cells with symbol type 15 are hidden for one second under the full
        // mask, then every plate is reactivated.
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            //關掉要中獎的圖，出現一張萬用牌遮罩，100%
            for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
            {
                if (_slots_result_data.source_symbol_types[i] == 15)
                {
                    _slot_plate[i].SetActive(false);
                }
            }
            getCsSlotPrizeManager().showAllReelPrize(); //開放除了wild以外全黑
            yield return new WaitForSeconds(1.0f);

            getCsSlotPrizeManager().hideAllReelPrize(); //清空黑遮罩
            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }

        // Each line in turn hides its winning cells, shows its prize panel, blinks three times
        // (0.3 s on, 0.5 s off), then restores the cells.
        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];
            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                //除了 _slots_result_data.win_line_datas[i].win_line_type對應的icon不動其他都是透明，讓出空間給右上角的圖
                _slot_plate[line_data.win_locIDs[j]].SetActive(false);
                if (_isChangeShowSlot && _vipMode == cs_slot_manager.CHANGE_SHOW_MODE_2 && isPlayer() && _slots_result_data.vipAnim != 0)
                    _vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
            }

            if (isPlayer())
            {
                // Only the local player's panel receives vipAnim; other seats pass 0.
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim); //面版左邊的滿版
            }
            else
            {
                getCsSlotPrizeManager().showPrize(i, 0);
            }

            for (int j = 0; j < 3; j++)
            {
                showPrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.3f);
                hidePrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.5f);
            }
            getCsSlotPrizeManager().hidePrize(i);//將滿版移出場景外

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
        _run_prize_animation = true;
    }

    /// <summary>
    /// Same sequence as playFullPrizeAnimation with shorter waits; the opening blink has no waits,
    /// so those lines are shown and hidden within one frame.
    /// </summary>
    protected IEnumerator playNormalFullPrizeAnimation()
    {
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
            StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime)); //在滿版特效演出前先隱藏萬用牌
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < win_line.Length; j++)
            {
                showPrizelLine(win_line[j]);
            }

            for (int j = 0; j < win_line.Length; j++)
            {
                hidePrizelLine(win_line[j]);
            }
        }
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
            {
                if (_slots_result_data.source_symbol_types[i] == 15)
                {
                    _slot_plate[i].SetActive(false);
                }
            }
            getCsSlotPrizeManager().showAllReelPrize(); //開放除了wild以外全黑
            yield return new WaitForSeconds(1.0f);

            getCsSlotPrizeManager().hideAllReelPrize(); //清空黑遮罩
            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }

        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                //除了 _slots_result_data.win_line_datas[i].win_line_type對應的icon不動其他都是透明，讓出空間給右上角的圖
                _slot_plate[line_data.win_locIDs[j]].SetActive(false);
                if (_isChangeShowSlot && _vipMode == cs_slot_manager.CHANGE_SHOW_MODE_2 && isPlayer() && _slots_result_data.vipAnim != 0)
                    _vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
            }

            if (isPlayer())
            {
                getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim); //面版左邊的滿版
            }
            else
            {
                getCsSlotPrizeManager().showPrize(i, 0);
            }

            for (int j = 0; j < 3; j++)
            {
                showPrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.1f);
                hidePrizelLine(win_line[i]);
                yield return new WaitForSeconds(0.1f);
            }
            getCsSlotPrizeManager().hidePrize(i); //將滿版移出場景外

            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                _slot_plate[line_data.win_locIDs[j]].SetActive(true);
            }
            yield return new WaitForSeconds(0.1f);
        }
        _run_prize_animation = true;
    }

    /// <summary>
    /// Returns the board to its idle state: all plates are active, prize layers are cleared if
    /// present, and the VIP layer is reset.
    /// </summary>
    public override void initSlotState()
    {
        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;
            for (int i = 0; i < MAX_PLATE; i++)
            {
                _slot_plate[i].SetActive(true);
            }
            hideAllLine();
            getCsSlotPrizeManager().clearPrizeLayer();
            getCsSlotPrizeManager().clearReelPrizeLayer(); //萬用牌
        }
        else
        {
            for (int i = 0; i < MAX_PLATE; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }

        if (_isChangeShowSlot && isPlayer())
        {
            _vipShow.hideVipAnimLayer();
            _vipShow.reset();
            // For the VIP player, each plate returns to unit scale and its first child, if any, is
            // hidden.
            for (int i = 0; i < _slot_plate.Length; ++i)
            {
                _slot_plate[i].transform.localScale = Vector3.one;
                if (_slot_plate[i].transform.childCount > 0)
                    _slot_plate[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        // Stops every coroutine on this manager and clears the animation name, so callers must
        // start new coroutines after this call.
        StopAllCoroutines();
        _animation_name = string.Empty;

    }

    public override void ForceShowPrize(GameObject objPlate)
    {

        // Finds the plate's index; reset and wild handling below rely on it being a plate in
        // _slot_plate.
        int order = System.Array.IndexOf(_slot_plate, objPlate);
        //第一輪判斷萬用牌有沒有中獎
        int prizeIndex = _cs_slot_prize_manager.getFinalplateIndex();
        // The first-round index reset applies only to the player when amount pay is between 1 and
        // one below the show threshold.
        if (isPlayer() && order == prizeIndex && _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum)
        {
            _cs_slot_prize_manager.resetFinalplateIndex();
        }

        // A result cell with symbol type 15 is hidden while EnableSlotPlate plays its reel prize
        // layer for 0.5 s.
        if (order < 15 && _slots_result_data.source_symbol_types[order] == 15)
        {
            _slot_plate[order].SetActive(false);
            StartCoroutine("EnableSlotPlate", order);
        }
    }

    private IEnumerator EnableSlotPlate(int order)
    {
        _cs_slot_prize_manager.showReelPrizeLayer(order);
        yield return new WaitForSeconds(0.5f);
        _slot_plate[order].SetActive(true);
        _cs_slot_prize_manager.stopReelPrizeLayer(order);
    }

    public override void SlotStop(int plateIndex = -1)
    {

        // plateIndex is not used; every call counts one stop, and the reel-stop sound plays each
        // time.
        _stop_conut++;
        playSound_reelStop(-1);

        // Reacts only once all cells, extra cells included, have reported a stop.
        if (_stop_conut >= _width * _height)
        {

            GameStateSubject.Instance.SubjectNotify((int)GameState.GameStateStopslotPlane, null);

            if (_isChangeShowSlot && _slots_result_data.vipAnim > 0)
            {
                // In mode none, afterStop runs directly; modes 1 and 2 start their VIP coroutines,
                // and any other value does nothing.
                switch (_vipMode)
                {
                    case CHANGE_SHOW_MODE_NONE:
                        afterStop();
                        break;
                    case CHANGE_SHOW_MODE_1:
                        StartCoroutine(playVipAction_mode1(isPlayer()));
                        break;
                    case CHANGE_SHOW_MODE_2:
                        StartCoroutine(playVipAction_mode2(isPlayer()));
                        break;
                    default:
                        break;
                }
            }
            else if (_slots_result_data.ShowTypeSize > 0)
            {
                // Reads five triplets: reel r = i/3 stores the first cell's symbol when that cell
                // is stacked, otherwise 0.
                for (int i = 0; i < 15; i += 3)
                {
                    if (stack_icon[i] == 1)
                    {
                        //單輪的icon一律用第一個位置的判斷，之後的showtype加上去
                        last_spin_icon[i / 3] = _slots_result_data.source_symbol_types[i];
                    }
                    else
                    {
                        last_spin_icon[i / 3] = 0;
                    }
                }

                // The sword animation calls afterStop itself when it ends.
                StartCoroutine("playSpecailShowTypeAnimation");
            }
            else
            {
                afterStop();
            }
        }
    }

}
