/*
 * Runs a slot machine with 15 result cells in five columns of three, each column with one extra
 * plate, plus a strip of six upper plates whose symbols can fire guns that turn lower cells into
 * wilds. initPlate builds both plate sets and Start records UI positions, and runSlot returns
 * early until both have happened. runSlot unpacks the upper symbols from ShowDataA, sets every
 * plate's final frame, works out which cells each gun will convert, then starts the two spin
 * coroutines. When the reels stop, afterStop plays the gun sequence in playChangeWilds and only
 * then hands over to base.afterStop. _is_change records whether the free-game layout is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_slot_manager_ragnarok : cs_slot_manager
{
    /// <summary>
    /// Public wrapper over _boyAniStep. Within this class only Start and initSlotState write the
    /// field, and both reset it to 0; any other writer goes through this setter.
    /// </summary>
    public int boyAniStep
    {
        get
        {
            return this._boyAniStep;
        }
        set
        {
            this._boyAniStep = value;
        }
    }

    /// <summary>
    /// Exposes _totalAniStep. boyCorssOver sets it to the number of gun entries it mapped, and
    /// Start and initSlotState reset it to 0.
    /// </summary>
    public int totalAniStep
    {
        get
        {
            return this._totalAniStep;
        }
        set
        {
            this._totalAniStep = value;
        }
    }

    /// <summary>
    /// Unity calls Start before the first frame. It clears the per-spin wild state and records the
    /// original local positions of the news, tournament and side bar panels. The set...Position
    /// methods shift those panels 1000 to the right and later restore them to these recorded
    /// values.
    /// </summary>
    private void Start()
    {
        this.list_wilds.Clear();
        this.list_other_wild.Clear();
        this._is_change = false;
        this._boyAniStep = 0;
        this._totalAniStep = 0;
        this.news_org_pos = cs_slot_main.getInstance.getNguiNews.UIObj.transform.localPosition;
        cs_ngui_tournament_inFishHunterGame nguiTournamentInGame = cs_slot_main.getInstance.getNguiTournamentInGame;
        // The tournament panel is optional. If it is absent, tournament_org_pos stays
        // Vector3.zero, and setTournamentPosition and setBossFightPosition then restore panels to
        // that value.
        if (nguiTournamentInGame != null)
        {
            this.tournament_org_pos = cs_slot_main.getInstance.getNguiTournamentInGame.panelGameObj.transform.localPosition;
        }
        this.sidebar_org_pos = cs_slot_main.getInstance.getNguiSideBar.panelGameObj.transform.localPosition;
        // _is_change_up is set only by initPlate, when a free spin is already in progress. This
        // branch therefore depends on initPlate having run before Start, and it shows the
        // free-game layout straight away on the player's seat.
        if (this.isPlayer() && this._is_change_up)
        {
            this.resetPosition(1);
            cs_slot_main.getInstance.changeRagnarokBG(1);
            this.setFreeGameStateForSPlate(1);
            this.setNewsPosition(1);
        }
        this._stop_conut = 0;
        // runSlot returns without doing anything until this flag and IsPrePareInitPlate are both
        // set.
        this.IsPrePareStart = true;
    }

    /// <summary>
    /// Builds the lower grid and the upper strip from the same prefab. start_frame holds 1-based
    /// symbol types. Its first 15 entries seed the result cells, and its last five entries seed
    /// upper plates 1 to 5, with plate 1 taking the very last entry.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        this.prizeMgr = (this.getCsSlotPrizeManager() as cs_slot_prize_manager_ragnarok);
        int x = start_frame.Length;
        int index = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        // _slot_id is looked up from the current table's bet id.
        this._slot_id = cs_xml_data.getInstance.getSlotID(index);
        this.MAX_PLATE = this._width * this._height;
        this._slot_plate = new GameObject[this.MAX_PLATE];
        this._scrpit_plate = new cs_slot_plate[this.MAX_PLATE];
        // Maps the column-major loop index i*_height+j to a plate id. The table is laid out in
        // groups of four, so with _height 4 the first plate of each column gets id 15+i and the
        // other three get that column's result cells 3i, 3i+1 and 3i+2. For example, column 2
        // yields 17, 6, 7 and 8. The table has 20 entries, one per plate of a five-by-four grid.
        this._plate_id = new int[]
        {
            15,
            0,
            1,
            2,
            16,
            3,
            4,
            5,
            17,
            6,
            7,
            8,
            18,
            9,
            10,
            11,
            19,
            12,
            13,
            14
        };
        // FINAL_X and READY_X bound the upper strip's horizontal travel. It runs from OP_XS to one
        // full strip width further on, which is _widthS plates of OFF_XS each.
        this.FINAL_X = this.OP_XS + this.OFF_XS * (float)this._widthS;
        this.READY_X = this.OP_XS;
        for (int i = 0; i < this._width; i++)
        {
            for (int j = 0; j < this._height; j++)
            {
                float num = this.OP_X + this.OFF_X * (float)i;
                float num2 = this.OP_Y + this.OFF_Y * (float)j;
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(obj);
                gameObject.AddComponent<cs_slot_plate>();
                gameObject.transform.parent = base.gameObject.transform;
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.transform.localPosition = new Vector3(num, num2, 0f);
                // Plates are named and stored by plate id, not by loop index. As a result,
                // _slot_plate[n] and _scrpit_plate[n] are result cell n for every n below 15.
                gameObject.transform.name = "plate_" + this._plate_id[i * this._height + j];
                gameObject.GetComponent<cs_slot_plate>().addCycleNum(i);
                this._scrpit_plate[this._plate_id[i * this._height + j]] = gameObject.GetComponent<cs_slot_plate>();
                this._slot_plate[this._plate_id[i * this._height + j]] = gameObject;
                IconSprite component = gameObject.GetComponent<IconSprite>();
                // Result cells show start_frame minus one, because frames are 0-based and symbol
                // types are 1-based; symbol type 1 becomes frame 0. The extra plates 15 to 19 get
                // a random frame in [0, symbol_type_num).
                if (this._plate_id[i * this._height + j] < 15)
                {
                    int frame = start_frame[this._plate_id[i * this._height + j]] - 1;
                    component.SetFrame(frame);
                }
                else
                {
                    int frame = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    component.SetFrame(frame);
                }
                // Positions are added only for ids below 15. Those ids rise in loop order, so
                // _prize_position[n] is the position of cell n.
                if (this._plate_id[i * this._height + j] < 15)
                {
                    this.getCsSlotPrizeManager()._prize_position.Add(new Vector3(num, num2, 0f));
                }
            }
        }
        // Remembering that a free spin was already running lets Start switch to the free-game
        // layout at once.
        if (cs_slot_main.getInstance.checkFreeSpin())
        {
            this._is_change_up = true;
        }
        // This second pass builds the upper strip. _plate_id_2 is the identity, so each plate id
        // equals the loop index k*_heightS+l, and plateID is the column k.
        this.MAX_PLATE_2 = this._widthS * this._heightS;
        this._slot_plate_2 = new GameObject[this.MAX_PLATE_2];
        this._plate_id_2 = new int[]
        {
            0,
            1,
            2,
            3,
            4,
            5
        };
        for (int k = 0; k < this._widthS; k++)
        {
            for (int l = 0; l < this._heightS; l++)
            {
                float num3 = this.OP_XS + this.OFF_XS * (float)k;
                float num4 = this.OP_YS + this.OFF_YS * (float)l;
                GameObject gameObject2 = UnityEngine.Object.Instantiate(obj) as GameObject;
                gameObject2.AddComponent<cs_slot_plate_ragnarok>();
                gameObject2.transform.parent = base.gameObject.transform;
                if (this.isPlayer())
                {
                    gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                // The strip plates sit at local z -10, while the lower grid plates sit at z 0.
                gameObject2.transform.localPosition = new Vector3(num3, num4, -10f);
                // The plate in column 0 is squeezed to a fifth of its width on x.
                if (k == 0)
                {
                    gameObject2.transform.localScale = new Vector3(0.2f, 1f, 1f);
                }
                gameObject2.transform.name = "super_plate_" + this._plate_id_2[k * this._heightS + l];
                gameObject2.GetComponent<cs_slot_plate_ragnarok>().addCycleNum(1);
                gameObject2.GetComponent<cs_slot_plate_ragnarok>().plateID = k;
                gameObject2.GetComponent<cs_slot_plate_ragnarok>().initSpriteRenderer();
                this._slot_plate_2[this._plate_id_2[k * this._heightS + l]] = gameObject2;
                IconSprite component2 = gameObject2.GetComponent<IconSprite>();
                cs_slot_plate_ragnarok component3 = gameObject2.GetComponent<cs_slot_plate_ragnarok>();
                // Plates 1 to 5 take 13 plus a start_frame entry counted from the end: plate 1
                // uses the last entry and plate 5 the fifth from last. For an entry of 9 the frame
                // is 22, which is the value of gun_108_indx.
                if (this._plate_id_2[k * this._heightS + l] > 0)
                {
                    int num5 = 13 + start_frame[x - this._plate_id_2[k * this._heightS + l]];
                    component2.SetFrame(num5);
                    component3.plateIndex = num5;
                    // Frames 22, 23 and 24 are the gun indices. Finding one sets _is_check_change,
                    // which runSlot turns into _is_change on its next non-free spin.
                    if (num5 == 22 || num5 == 23 || num5 == 24)
                    {
                        this._is_check_change = true;
                    }
                    if (num5 == 22 || num5 == 23 || num5 == 24)
                    {
                        // Outside a running free spin, a gun frame is not shown as it is. The
                        // player's plate shows frame 21, and other seats show the frame plus 26,
                        // so 22 becomes 48. plateIndex still keeps the unshifted value.
                        if (!this._is_change_up)
                        {
                            if (this.isPlayer())
                            {
                                component2.SetFrame(21);
                            }
                            else
                            {
                                component2.SetFrame(num5 + 26);
                            }
                        }
                    }
                }
                else
                {
                    // Plate 0 starts on a random symbol frame.
                    int num6 = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    component2.SetFrame(num6);
                    component3.plateIndex = num6;
                }
                // All six plate ids are below 6, so every strip plate adds its position. Later
                // code indexes _prize_position_s by plateID, which equals the plate id when
                // _heightS is 1.
                if (this._plate_id_2[k * this._heightS + l] < 6)
                {
                    this._prize_position_s.Add(new Vector3(num3, num4, 0f));
                }
            }
        }
        // Setting IsPrePareInitPlate allows runSlot to proceed.
        this.getCsSlotPrizeManager().seatID = this._seat_id;
        this._stop_conut = 0;
        this.IsPrePareInitPlate = true;
    }

    /// <summary>
    /// Resets the machine between spins. Prize cleanup runs only while a prize layer is showing:
    /// every lower plate is re-enabled, the lines and prize layers are cleared, the wild lists and
    /// animation steps are reset, and the last free spin icon is forgotten. Coroutines are stopped
    /// and the stop counter is reset in every case.
    /// </summary>
    public override void initSlotState()
    {
        if (this.getCsSlotPrizeManager().isPrizeLayer())
        {
            this._run_prize_animation = false;
            for (int i = 0; i < this.MAX_PLATE; i++)
            {
                this._slot_plate[i].SetActive(true);
            }
            this.hideAllLine();
            this.getCsSlotPrizeManager().clearPrizeLayer();
            this.getCsSlotPrizeManager().clearReelPrizeLayer();
            cs_slot_prize_manager_ragnarok cs_slot_prize_manager_ragnarok = this.getCsSlotPrizeManager() as cs_slot_prize_manager_ragnarok;
            cs_slot_prize_manager_ragnarok.clearEffect();
            this.list_wilds.Clear();
            this.list_other_wild.Clear();
            this._boyAniStep = 0;
            this._totalAniStep = 0;
            this.loc_last_freespin_icon = -1;
            if (this.isPlayer())
            {
                // The player's seat also hides the score panel and sends notification 1048, the
                // same notification playOverall sends when it ends.
                cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightScore(false, 0.0, 0.0, 1);
                ((Subject)GameStateSubject.Instance).SubjectNotify(1048, null);
            }
        }
        // StopAllCoroutines already stops both spin coroutines; the two named stops run after it.
        base.StopAllCoroutines();
        base.StopCoroutine("spinPlatePlane");
        base.StopCoroutine("spinPlatePlaneS");
        this._animation_name = string.Empty;
        this._stop_conut = 0;
    }

    /// <summary>
    /// Starts a spin from a server result. Order matters here. State is reset, the end callback is
    /// chosen, the upper symbols are decoded, final frames are set and gun targets are worked out,
    /// all before either spin coroutine starts. Those coroutines and playChangeWilds read the state
    /// this method leaves behind.
    /// </summary>
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {
        if (!this.IsPrePareStart)
        {
            return;
        }
        if (!this.IsPrePareInitPlate)
        {
            return;
        }
        // Only the first 15 symbol types belong to the lower grid. A longer array is cut to 15 in
        // place on the result object, and both history lists are emptied.
        if (slots_result_data.source_symbol_types.Length > 15)
        {
            int[] source_symbol_types = new int[15];
            Array.Copy(slots_result_data.source_symbol_types, 0, source_symbol_types, 0, 15);
            slots_result_data.source_symbol_types = source_symbol_types;
            this.list_result_data.Clear();
            this.list_result_up_data.Clear();
        }
        this._slots_result_data = null;
        this._is_free_spin = free_spin;
        this.initSlotState();
        // _lightShows, _changeWilds and _odds all have five entries, one per column.
        for (int i = 0; i < this._lightShows.Length; i++)
        {
            this._lightShows[i] = -1;
            this._changeWilds[i] = 0;
            this._odds[i] = 0;
        }
        if (this.isPlayer())
        {
            this._boyCorssOver.Clear();
        }
        this.hideAllLine();
        // The end-of-spin callback depends on the free spin state and on special_event: a value of
        // 1 picks the jackpot variant.
        if (!this._is_free_spin)
        {
            this._spinEndCallback = new spinEndCallback(this.onSpinComplete);
            if (slots_result_data.special_event == 1)
            {
                this._spinEndCallback = new spinEndCallback(this.onJackpotSpinComplete);
            }
        }
        else
        {
            this._spinEndCallback = new spinEndCallback(this.onFreeSpinComplete);
            if (slots_result_data.special_event == 1)
            {
                this._spinEndCallback = new spinEndCallback(this.onJackpotFreeSpinComplete);
            }
        }
        this.getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, this.seatID);
        this.is_UpAndDown_index = 0;
        // Each ShowType 11 entry carries upper symbols to keep for the end of free spins. Every
        // other entry becomes is_UpAndDown_index, so the last non-11 entry wins, and an empty
        // ShowType leaves the index at 0.
        for (int j = 0; j < slots_result_data.ShowType.Length; j++)
        {
            if (slots_result_data.ShowType[j] == 11)
            {
                // Unpacks five symbols from the packed value. Each step keeps the low four bits,
                // adds 13, and shifts the value right by 8, so bits 4 to 7 of each byte are
                // ignored. ShowDataA is changed in place.
                for (int k = 0; k < 5; k++)
                {
                    long num = slots_result_data.ShowDataA[j];
                    int num2 = (int)(num & 15L);
                    this.last_freespin_upData[k] = 13 + num2;
                    slots_result_data.ShowDataA[j] = slots_result_data.ShowDataA[j] >> 8;
                }
                // Entry 5 copies entry 4, because the narrow plate 0 reads index 5.
                this.last_freespin_upData[this.last_freespin_upData.Length - 1] = this.last_freespin_upData[this.last_freespin_upData.Length - 2];
            }
            else
            {
                this.is_UpAndDown_index = j;
            }
        }
        // Applies the same decoding to the current upper symbols. For example, 0x0102030409 yields
        // 22, 17, 16, 15 and 14 in entries 0 to 4, and entry 5 repeats 14. If ShowDataA is null,
        // all six entries stay 0.
        int[] array = new int[6];
        for (int l = 0; l < 5; l++)
        {
            if (slots_result_data.ShowDataA != null)
            {
                long num = slots_result_data.ShowDataA[this.is_UpAndDown_index];
                int num3 = (int)(num & 15L);
                array[l] = 13 + num3;
                slots_result_data.ShowDataA[this.is_UpAndDown_index] = slots_result_data.ShowDataA[this.is_UpAndDown_index] >> 8;
            }
        }
        array[array.Length - 1] = array[array.Length - 2];
        // The player's free spin total starts from ShowDataB at the chosen index. playChangeWilds
        // later adds this spin's line win to that same value.
        if (this.isPlayer() && slots_result_data.ShowDataB != null)
        {
            long win_value = slots_result_data.ShowDataB[this.is_UpAndDown_index];
            cs_slot_main.getInstance.setFreeSpinTotalWin((double)win_value, 0.0);
        }
        // The body changes state at most once, because the first pass clears _is_check_change. A
        // gun seen at init time during a normal spin turns _is_change on here.
        for (int m = 0; m < 5; m++)
        {
            if (this._is_check_change)
            {
                if (!this._is_free_spin)
                {
                    if (!this._is_change)
                    {
                        this._is_change = true;
                        this._is_check_change = false;
                    }
                }
            }
        }
        // Lower plates get 0-based final frames. When source_symbol_types_first is present, it
        // supplies a second frame for the same cell.
        for (int n = 0; n < slots_result_data.source_symbol_types.Length; n++)
        {
            cs_slot_plate component = this._slot_plate[n].GetComponent<cs_slot_plate>();
            component._final_plate = slots_result_data.source_symbol_types[n] - 1;
            if (slots_result_data.source_symbol_types_first != null)
            {
                component._final_plate_first = slots_result_data.source_symbol_types_first[n] - 1;
            }
        }
        // Upper plates read the decoded array from the end: plateID p takes array[5 - p]. So plate
        // 5 gets entry 0, and the narrow plate 0 gets entry 5.
        for (int num4 = 0; num4 < array.Length; num4++)
        {
            cs_slot_plate_ragnarok component2 = this._slot_plate_2[num4].GetComponent<cs_slot_plate_ragnarok>();
            component2._final_plate = array[5 - component2.plateID];
        }
        // _lightShows[c] records the last cell in column c (cells 3c to 3c+2) that holds symbol
        // type 2, using source_symbol_types_first when it is given. For example, a type 2 symbol
        // at cell 7 sets _lightShows[2] to 7.
        if (slots_result_data.win_line_value > 0.0 || slots_result_data.scatter)
        {
            for (int num5 = 0; num5 < slots_result_data.source_symbol_types.Length; num5++)
            {
                int num6 = slots_result_data.source_symbol_types[num5];
                if (slots_result_data.source_symbol_types_first != null)
                {
                    num6 = slots_result_data.source_symbol_types_first[num5];
                }
                if (num6 == 2)
                {
                    if (num5 < 3)
                    {
                        this._lightShows[0] = num5;
                    }
                    else if (num5 < 6)
                    {
                        this._lightShows[1] = num5;
                    }
                    else if (num5 < 9)
                    {
                        this._lightShows[2] = num5;
                    }
                    else if (num5 < 12)
                    {
                        this._lightShows[3] = num5;
                    }
                    else
                    {
                        this._lightShows[4] = num5;
                    }
                }
            }
        }
        // flag becomes the isMove argument for findSpookyNightPlateIcon. It is false when this
        // spin enters the free-game layout and true otherwise.
        bool flag = true;
        // This is the first free spin while the normal layout is showing. spinPlatePlaneS will not
        // spin the strip, so the final frames are applied now, with gun frames shifted by 26 on
        // other seats.
        if (this._is_free_spin && !this._is_change)
        {
            for (int num7 = 0; num7 < 6; num7++)
            {
                cs_slot_plate_ragnarok component3 = this._slot_plate_2[num7].GetComponent<cs_slot_plate_ragnarok>();
                component3._final_plate = array[5 - component3.plateID];
                if (!this.isPlayer())
                {
                    if (component3._final_plate == 22 || component3._final_plate == 23 || component3._final_plate == 24)
                    {
                        component3._final_plate += 26;
                    }
                }
                component3.changeFinalEndPlate();
            }
            flag = false;
            cs_slot_main.getInstance.setpookyNightFreespinBG(false);
        }
        // This is the first normal spin after free spins. The strip shows the symbols saved from
        // the type 11 entry when there are any, with the narrow plate 0 always taking the current
        // array[5]; otherwise it shows the current decode.
        if (!this._is_free_spin && this._is_change)
        {
            for (int num8 = 0; num8 < 6; num8++)
            {
                cs_slot_plate_ragnarok component4 = this._slot_plate_2[num8].GetComponent<cs_slot_plate_ragnarok>();
                if (this.last_freespin_upData[0] > 0)
                {
                    component4._final_plate = this.last_freespin_upData[5 - component4.plateID];
                    if (component4.plateID == 0)
                    {
                        component4._final_plate = array[5];
                    }
                }
                else
                {
                    component4._final_plate = array[5 - component4.plateID];
                }
                if (!this.isPlayer())
                {
                    if (component4._final_plate == 22 || component4._final_plate == 23 || component4._final_plate == 24)
                    {
                        component4._final_plate += 26;
                    }
                }
                component4.changeFinalEndPlate();
            }
            flag = true;
        }
        // For a line win without a bonus, each column holding a type 2 cell takes its gun or
        // symbol code from the upper strip through findSpookyNightPlateIcon. Those cells are
        // passed to the prize manager unless the result is a scatter.
        if (slots_result_data.win_line_value > 0.0)
        {
            if (!slots_result_data.bonus)
            {
                List<int> list = new List<int>();
                for (int num9 = 0; num9 < slots_result_data.source_symbol_types.Length; num9++)
                {
                    int num10 = slots_result_data.source_symbol_types[num9];
                    if (slots_result_data.source_symbol_types_first != null)
                    {
                        num10 = slots_result_data.source_symbol_types_first[num9];
                    }
                    if (num10 == 2)
                    {
                        if (num9 < 3)
                        {
                            this._changeWilds[0] = this.findSpookyNightPlateIcon(num9, flag);
                            list.Add(num9);
                        }
                        else if (num9 < 6)
                        {
                            this._changeWilds[1] = this.findSpookyNightPlateIcon(num9, flag);
                            list.Add(num9);
                        }
                        else if (num9 < 9)
                        {
                            this._changeWilds[2] = this.findSpookyNightPlateIcon(num9, flag);
                            list.Add(num9);
                        }
                        else if (num9 < 12)
                        {
                            this._changeWilds[3] = this.findSpookyNightPlateIcon(num9, flag);
                            list.Add(num9);
                        }
                        else
                        {
                            this._changeWilds[4] = this.findSpookyNightPlateIcon(num9, flag);
                            list.Add(num9);
                        }
                    }
                }
                if (!slots_result_data.scatter)
                {
                    this.prizeMgr.createFreeSpinWildsAni(list);
                    // The player's seat queues each gun value, in column order, for boyCorssOver.
                    if (this.isPlayer())
                    {
                        for (int num11 = 0; num11 < this._changeWilds.Length; num11++)
                        {
                            if (this._changeWilds[num11] == 108 || this._changeWilds[num11] == 109 || this._changeWilds[num11] == 110)
                            {
                                this._boyCorssOver.Add(this._changeWilds[num11]);
                            }
                        }
                    }
                }
                list.Clear();
                list = null;
            }
        }
        this._slots_result_data = slots_result_data;
        // The history lists are restarted once they hold one spin's worth of entries, so
        // in normal play they hold the current spin only.
        if (this.list_result_data.Count >= 15)
        {
            this.list_result_data.Clear();
            this.list_result_up_data.Clear();
        }
        // The histories hold 0-based frames for the lower grid and the decoded strip values.
        // checkIconData reads them after the guns have fired.
        for (int num12 = 0; num12 < this._slots_result_data.source_symbol_types.Length; num12++)
        {
            this.list_result_data.Add(this._slots_result_data.source_symbol_types[num12] - 1);
        }
        for (int num13 = 0; num13 < array.Length; num13++)
        {
            this.list_result_up_data.Add(array[num13]);
        }
        // array2 marks the cells a 108 or 110 gun will already cover. num14 counts the 109
        // columns, which share the list_wilds cells between them.
        int[] array2 = new int[15];
        float num14 = 0f;
        this.show_gun_109_count = 0;
        this.step_109 = 0;
        for (int num15 = 0; num15 < this._changeWilds.Length; num15++)
        {
            if (this._changeWilds[num15] == 108 || this._changeWilds[num15] == 109 || this._changeWilds[num15] == 110)
            {
                // For any gun column, every lower column is scanned. A column of three type 1
                // symbols goes whole into list_other_wild, and single type 1 cells go into
                // list_wilds. The Contains checks prevent repeats when several gun columns rescan
                // the grid.
                for (int num16 = 0; num16 < this._slots_result_data.source_symbol_types.Length; num16++)
                {
                    if (num16 % 3 == 0)
                    {
                        if (this._slots_result_data.source_symbol_types[num16] == 1 && this._slots_result_data.source_symbol_types[num16 + 1] == 1 && this._slots_result_data.source_symbol_types[num16 + 2] == 1)
                        {
                            if (!this.list_other_wild.Contains(num16))
                            {
                                this.list_other_wild.Add(num16);
                                this.list_other_wild.Add(num16 + 1);
                                this.list_other_wild.Add(num16 + 2);
                            }
                        }
                        else
                        {
                            if (this._slots_result_data.source_symbol_types[num16] == 1 && !this.list_wilds.Contains(num16))
                            {
                                this.list_wilds.Add(num16);
                            }
                            if (this._slots_result_data.source_symbol_types[num16 + 1] == 1 && !this.list_wilds.Contains(num16 + 1))
                            {
                                this.list_wilds.Add(num16 + 1);
                            }
                            if (this._slots_result_data.source_symbol_types[num16 + 2] == 1 && !this.list_wilds.Contains(num16 + 2))
                            {
                                this.list_wilds.Add(num16 + 2);
                            }
                        }
                    }
                }
            }
            // A 108 in column c covers cells 3c to 3c+2.
            if (this._changeWilds[num15] == 108)
            {
                int num17 = 3 * num15;
                array2[num17] = 1;
                array2[num17 + 1] = 1;
                array2[num17 + 2] = 1;
            }
            // A 110 covers its own column and both neighbours, clipped at the edges. Column 0
            // covers cells 0 to 5, column 4 covers cells 9 to 14, and column 2 covers cells 3 to
            // 11.
            if (this._changeWilds[num15] == 110)
            {
                if (num15 == 0)
                {
                    array2[0] = 1;
                    array2[1] = 1;
                    array2[2] = 1;
                    array2[3] = 1;
                    array2[4] = 1;
                    array2[5] = 1;
                }
                if (num15 == 4)
                {
                    array2[12] = 1;
                    array2[13] = 1;
                    array2[14] = 1;
                    array2[11] = 1;
                    array2[10] = 1;
                    array2[9] = 1;
                }
                if (num15 == 1 || num15 == 2 || num15 == 3)
                {
                    int num18 = 3 * num15;
                    array2[num18 - 1] = 1;
                    array2[num18 - 2] = 1;
                    array2[num18 - 3] = 1;
                    array2[num18] = 1;
                    array2[num18 + 1] = 1;
                    array2[num18 + 2] = 1;
                    array2[num18 + 3] = 1;
                    array2[num18 + 4] = 1;
                    array2[num18 + 5] = 1;
                }
            }
            if (this._changeWilds[num15] == 109)
            {
                num14 += 1f;
            }
        }
        // Cells of full wild columns that no 108 or 110 covers go into list_wilds, so a 109 can
        // hit them cell by cell.
        for (int num19 = 0; num19 < array2.Length; num19++)
        {
            if (this.list_other_wild.Contains(num19) && array2[num19] == 0 && !this.list_wilds.Contains(num19))
            {
                this.list_wilds.Add(num19);
            }
        }
        // After the shuffle, show_gun_109_count splits list_wilds evenly over the 109 guns,
        // rounding up. For example, 7 cells and two 109s give batches of 4 and 3. With no 109 the
        // count stays 0.
        this.shuffle<int>(this.list_wilds);
        if (num14 > 1f)
        {
            this.show_gun_109_count = Mathf.CeilToInt((float)this.list_wilds.Count / num14);
        }
        else if (num14 == 1f)
        {
            this.show_gun_109_count = this.list_wilds.Count;
        }
        // When there is no 108 or 110, every full wild column cell is also appended. These entries
        // come after the shuffled ones and are not counted in show_gun_109_count.
        bool flag2 = true;
        for (int num20 = 0; num20 < this._changeWilds.Length; num20++)
        {
            if (this._changeWilds[num20] == 108 || this._changeWilds[num20] == 110)
            {
                flag2 = false;
                break;
            }
        }
        if (flag2)
        {
            for (int num21 = 0; num21 < this.list_other_wild.Count; num21++)
            {
                if (!this.list_wilds.Contains(this.list_other_wild[num21]))
                {
                    this.list_wilds.Add(this.list_other_wild[num21]);
                }
            }
        }
        // StartCoroutine runs each coroutine up to its first yield immediately. spinPlatePlaneS
        // therefore flips _is_change before this method returns, after all the reads of _is_change
        // above.
        this.loc_last_freespin_icon = this.checkIsLastFreeSpin();
        base.StartCoroutine("spinPlatePlaneS");
        base.StartCoroutine("spinPlatePlane");
    }

    /// <summary>
    /// Returns the code shown on the upper plate that lines up with a lower cell. The code is the
    /// integer before the first '_' in the plate's sprite name, so those names must start with
    /// digits or int.Parse throws. For column 4 with plateID 0, the code comes from _final_plate
    /// instead: 22, 23 and 24 map to 108, 109 and 110, and anything else maps to 99. The method
    /// returns 0 when no plate matches.
    /// </summary>
    private int findSpookyNightPlateIcon(int index, bool isMove = true)
    {
        // num is a plate offset: 0 while the strip moves and 1 when it stays put. Column c =
        // index/3 reads plateID 4 - c + num. For example, cell 7 is in column 2 and reads plateID
        // 2, or plateID 3 when the strip does not move.
        int num = (!isMove) ? 1 : 0;
        int result = 0;
        if (index < 3)
        {
            for (int i = 0; i < this._slot_plate_2.Length; i++)
            {
                cs_slot_plate_ragnarok component = this._slot_plate_2[i].GetComponent<cs_slot_plate_ragnarok>();
                if (component.plateID == 4 + num)
                {
                    SpriteRenderer component2 = this._slot_plate_2[i].GetComponent<SpriteRenderer>();
                    string[] array = component2.sprite.name.Split(new char[]
                    {
                        '_'
                    });
                    result = int.Parse(array[0]);
                }
            }
        }
        else if (index < 6)
        {
            for (int j = 0; j < this._slot_plate_2.Length; j++)
            {
                cs_slot_plate_ragnarok component3 = this._slot_plate_2[j].GetComponent<cs_slot_plate_ragnarok>();
                if (component3.plateID == 3 + num)
                {
                    SpriteRenderer component4 = this._slot_plate_2[j].GetComponent<SpriteRenderer>();
                    string[] array2 = component4.sprite.name.Split(new char[]
                    {
                        '_'
                    });
                    result = int.Parse(array2[0]);
                }
            }
        }
        else if (index < 9)
        {
            for (int k = 0; k < this._slot_plate_2.Length; k++)
            {
                cs_slot_plate_ragnarok component5 = this._slot_plate_2[k].GetComponent<cs_slot_plate_ragnarok>();
                if (component5.plateID == 2 + num)
                {
                    SpriteRenderer component6 = this._slot_plate_2[k].GetComponent<SpriteRenderer>();
                    string[] array3 = component6.sprite.name.Split(new char[]
                    {
                        '_'
                    });
                    result = int.Parse(array3[0]);
                }
            }
        }
        else if (index < 12)
        {
            for (int l = 0; l < this._slot_plate_2.Length; l++)
            {
                cs_slot_plate_ragnarok component7 = this._slot_plate_2[l].GetComponent<cs_slot_plate_ragnarok>();
                if (component7.plateID == 1 + num)
                {
                    SpriteRenderer component8 = this._slot_plate_2[l].GetComponent<SpriteRenderer>();
                    string[] array4 = component8.sprite.name.Split(new char[]
                    {
                        '_'
                    });
                    result = int.Parse(array4[0]);
                }
            }
        }
        else
        {
            // Column 4 reads plateID 0 when the strip moves or plateID 1 when it does not. Only
            // those two plateIDs produce a result.
            for (int m = 0; m < this._slot_plate_2.Length; m++)
            {
                cs_slot_plate_ragnarok component9 = this._slot_plate_2[m].GetComponent<cs_slot_plate_ragnarok>();
                if (component9.plateID == num)
                {
                    if (component9.plateID == 0)
                    {
                        if (component9._final_plate == 22)
                        {
                            result = 108;
                        }
                        else if (component9._final_plate == 23)
                        {
                            result = 109;
                        }
                        else if (component9._final_plate == 24)
                        {
                            result = 110;
                        }
                        else
                        {
                            result = 99;
                        }
                    }
                    else if (component9.plateID == 1)
                    {
                        SpriteRenderer component10 = this._slot_plate_2[m].GetComponent<SpriteRenderer>();
                        string[] array5 = component10.sprite.name.Split(new char[]
                        {
                            '_'
                        });
                        result = int.Parse(array5[0]);
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Spins the lower grid column by column, including each column's extra plate. Spin always
    /// receives true for fastSpin. The result's fastspin flag instead decides whether the columns
    /// start together or 0.15 s apart.
    /// </summary>
    protected override IEnumerator spinPlatePlane()
    {
        bool fastSpin = this._slots_result_data.fastspin;
        bool special_fast = false;
        if (fastSpin)
        {
            fastSpin = true;
            special_fast = true;
        }
        else if (!fastSpin)
        {
            fastSpin = true;
            special_fast = false;
        }
        for (int i = 0; i < this._width; i++)
        {
            // j runs over the loop indices of column i, and _plate_id turns them into plate ids,
            // as in initPlate.
            for (int j = i * this._height; j < this._height + i * this._height; j++)
            {
                cs_slot_plate cs_slot_plate = this._slot_plate[this._plate_id[j]].GetComponent<cs_slot_plate>();
                cs_slot_plate.Spin(fastSpin, false);
            }
            if (!special_fast)
            {
                yield return new WaitForSeconds(0.15f);
            }
        }
        yield break;
    }



    /// <summary>
    /// Switches layouts and spins the upper strip. Entering free spins shows the free-game layout
    /// on the player's seat and leaves the strip still. Leaving free spins restores the normal
    /// layout and spins the strip only when saved symbols exist. runSlot has already set the final
    /// frames for the cases where the strip stays still.
    /// </summary>
    private IEnumerator spinPlatePlaneS()
    {
        bool _isMove = true;
        if (this._is_free_spin)
        {
            if (!this._is_change)
            {
                if (this.isPlayer())
                {
                    this.resetPosition(1);
                    cs_slot_main.getInstance.changeRagnarokBG(1);
                    this.setFreeGameStateForSPlate(1);
                    this.setNewsPosition(1);
                }
                this._is_change = true;
                _isMove = false;
            }
        }
        if (!this._is_free_spin)
        {
            if (this._is_change)
            {
                if (this.isPlayer())
                {
                    this.resetPosition(0);
                    cs_slot_main.getInstance.changeRagnarokBG(0);
                    this.setFreeGameStateForSPlate(0);
                    this.setNewsPosition(0);
                }
                this._is_change = false;
                _isMove = false;
                // A non-zero first entry means a type 11 entry supplied saved symbols, and the
                // strip spins to them.
                if (this.last_freespin_upData[0] != 0)
                {
                    _isMove = true;
                }
            }
        }
        // Any strip spin starts 0.15 s after the layout change, with all plates starting together.
        yield return new WaitForSeconds(0.15f);
        bool fastSpin = this._slots_result_data.fastspin;
        if (_isMove)
        {
            for (int i = 0; i < this._widthS; i++)
            {
                for (int j = i * this._heightS; j < this._heightS + i * this._heightS; j++)
                {
                    cs_slot_plate_ragnarok cs_slot_plate_ragnarok = this._slot_plate_2[this._plate_id_2[j]].GetComponent<cs_slot_plate_ragnarok>();
                    cs_slot_plate_ragnarok.Spin(fastSpin, false);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Runs when the reels stop. Instead of finishing at once, it starts playChangeWilds, which
    /// calls base.afterStop through ate at its end. A stop count above _width*_height is only
    /// logged in debug builds and otherwise ignored.
    /// </summary>
    protected override void afterStop()
    {
        if (this._stop_conut > this._width * this._height)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("exeed... stop_conut : " + this._stop_conut);
            }
            return;
        }

        base.StartCoroutine("playChangeWilds");
    }

    /// <summary>
    /// Wraps up a free spin. With win lines, all lines blink twice (0.25 s on, 0.2 s off), taking
    /// 1.2 s including the surrounding waits; without win lines it waits 0.55 s. The player's seat
    /// then shows the free spin background, waits 1 s and sends action 9.
    /// </summary>
    protected override IEnumerator playFreeSpinAnimationThenSend()
    {
        int[] win_line = new int[this._slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = this._slots_result_data.win_line_datas[i].win_line_id;
        }
        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);
            for (int j = 0; j < 2; j++)
            {
                for (int k = 0; k < win_line.Length; k++)
                {
                    this.showPrizelLine(win_line[k]);
                }
                yield return new WaitForSeconds(0.25f);
                for (int l = 0; l < win_line.Length; l++)
                {
                    this.hidePrizelLine(win_line[l]);
                }
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.55f);
        }
        if (this.isPlayer())
        {
            cs_slot_main.getInstance.setpookyNightFreespinBG(true);
            yield return new WaitForSeconds(1f);
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
        }
        if (this.isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
        yield break;
    }

    /// <summary>
    /// Blinks the win lines twice in the same way as the free spin version, waiting 1.5 s in all
    /// before the player's seat sends action 9. With no win lines the loops do nothing, but the
    /// waits still run.
    /// </summary>
    protected override IEnumerator playLinePrizeAnimationThenSend()
    {
        int[] win_line = new int[this._slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = this._slots_result_data.win_line_datas[i].win_line_id;
        }
        // hideReelEffect runs as its own coroutine alongside the blinking.
        if (this.getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            base.StartCoroutine(this.hideReelEffect(0.5f));
        }
        yield return new WaitForSeconds(0.1f);

        for (int j = 0; j < 2; j++)
        {
            for (int k = 0; k < win_line.Length; k++)
            {
                this.showPrizelLine(win_line[k]);
            }
            yield return new WaitForSeconds(0.25f);
            for (int l = 0; l < win_line.Length; l++)
            {
                this.hidePrizelLine(win_line[l]);
            }
            yield return new WaitForSeconds(0.2f);
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }
        yield return new WaitForSeconds(0.5f);
        if (this.isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
        yield break;
    }

    /// <summary>
    /// Five or more winning lines play a different sound, and only the player's seat plays it.
    /// </summary>
    public override void playSound_winLine()
    {
        if (this.isPlayer())
        {
            if (this._slots_result_data.win_line_number >= 5)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
            }
            else
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
            }
        }
    }

    /// <summary>
    /// playSound already checks isPlayer, so the check here only repeats it.
    /// </summary>
    public override void playSound_winScatter()
    {
        if (this.isPlayer())
        {
            this.playSound(cs_slot_manager_ragnarok.SoundType.EnterFreeSpin);
        }
    }

    public override void bindSlotVipAnimManager()
    {
    }

    /// <summary>
    /// Plays the sequence that follows a stop. For a plain spin it plays the shot at lit columns,
    /// reveals the upper symbols and their odds, then fires each gun column in order, with timed
    /// waits before converting cells. A scatter plays its own shot and reveal instead. Afterwards
    /// the player's seat shows the last free spin icon and updates the free spin total, and ate
    /// hands over to base.afterStop.
    /// </summary>
    private IEnumerator playChangeWilds()
    {
        // isPlayerWilds selects the free-game variant of the shot and icon effects.
        bool isPlayerWilds = false;
        if (this.isPlayer() && this._is_change)
        {
            isPlayerWilds = true;
        }
        if (!this._slots_result_data.scatter && !this._slots_result_data.bonus)
        {
            cs_slot_plate_ragnarok[] obj_will_show_ani = new cs_slot_plate_ragnarok[5];
            // The body runs only for the first lit column and then breaks. The wild animation
            // setup and the 1 s wait therefore happen once per spin.
            for (int i = 0; i < this._lightShows.Length; i++)
            {
                if (this._lightShows[i] > -1)
                {
                    int num2 = 0;
                    // Non-zero _changeWilds values are packed into consecutive prize manager
                    // slots. For example, values in columns 1 and 3 go to slots 0 and 1.
                    for (int j = 0; j < this._changeWilds.Length; j++)
                    {
                        if (this._changeWilds[j] > 0)
                        {
                            this.prizeMgr.setFreeSpinWildsAni(num2, this._changeWilds[j]);
                            num2++;
                        }
                    }
                    this.prizeMgr.showAllWildsAni();
                    this.prizeMgr.hideFreeSpinWildsAni();
                    for (int j = 0; j < this._lightShows.Length; j++)
                    {
                        if (this._lightShows[j] > -1 && this.isPlayer())
                        {
                            this.prizeMgr.showShotEffect(this._lightShows[j], isPlayerWilds);
                        }
                    }
                    yield return new WaitForSeconds(1f);
                    this.playSound(cs_slot_manager_ragnarok.SoundType.Shot);
                    break;
                }
            }
            // One extra 0.4 s pause is added when any column is lit.
            for (int i = 0; i < this._lightShows.Length; i++)
            {
                if (this._lightShows[i] > -1)
                {
                    yield return new WaitForSeconds(0.4f);
                    break;
                }
            }
            // Each lit column c reveals the upper plate with plateID 5 - c. On the player's seat
            // it also records that plate's odds from the sprite name prefix. showFirstMultipleCoin
            // runs after each such column, using the odds gathered so far.
            for (int i = 0; i < this._lightShows.Length; i++)
            {
                if (this._lightShows[i] > -1)
                {
                    for (int j = 0; j < this._slot_plate_2.Length; j++)
                    {
                        cs_slot_plate_ragnarok cs_slot_plate_ragnarok = this._slot_plate_2[j].GetComponent<cs_slot_plate_ragnarok>();
                        if (cs_slot_plate_ragnarok.plateID > 0)
                        {
                            if (cs_slot_plate_ragnarok.plateID + i == 5)
                            {
                                SpriteRenderer component = this._slot_plate_2[j].GetComponent<SpriteRenderer>();
                                string[] array = component.sprite.name.Split(new char[]
                                {
                                    '_'
                                });
                                if (this.isPlayer())
                                {
                                    this._odds[i] = this.setOddsData(array[0]);
                                }
                                this.prizeMgr.showUpIconEffect(this._prize_position_s[cs_slot_plate_ragnarok.plateID], array[0], cs_slot_plate_ragnarok._isFreeGame);
                                this.prizeMgr.showUpIconEffect(this._prize_position_s[cs_slot_plate_ragnarok.plateID], "cycle", cs_slot_plate_ragnarok._isFreeGame);
                                obj_will_show_ani[i] = cs_slot_plate_ragnarok;
                            }
                        }
                    }
                    if (this.isPlayer())
                    {
                        this.showFirstMultipleCoin();
                    }
                }
            }
            int wilds_count = 0;
            // Each gun column plays its animation, converts cells at the point set by a fixed
            // wait, then waits out the rest. For a 108 on the player's seat this is 0.4 s, then
            // 1.9 s, then the conversion, then 0.9 s and 0.1 s: 3.3 s in all. Other seats skip the
            // icon, the sound and the 0.4 s wait.
            for (int i = 0; i < this._changeWilds.Length; i++)
            {
                if (this._changeWilds[i] == 108 || this._changeWilds[i] == 109 || this._changeWilds[i] == 110)
                {
                    if (this.isPlayer())
                    {
                        if (this._changeWilds[i] == 108)
                        {
                            // _prize_position_s[5 - i] is the position of the upper plate above
                            // column i.
                            this.prizeMgr.showUpIconAni(this._prize_position_s[5 - i], this._changeWilds[i], this._ani_time_108);
                        }
                        if (this._changeWilds[i] == 109)
                        {
                            this.prizeMgr.showUpIconAni(this._prize_position_s[5 - i], this._changeWilds[i], this._ani_time_109);
                        }
                        if (this._changeWilds[i] == 110)
                        {
                            this.prizeMgr.showUpIconAni(this._prize_position_s[5 - i], this._changeWilds[i], this._ani_time_110);
                        }
                        yield return new WaitForSeconds(0.4f);
                        this.showGunSound(this._changeWilds[i]);
                    }
                    if (this._changeWilds[i] == 108)
                    {
                        yield return new WaitForSeconds(1.9f);
                    }
                    if (this._changeWilds[i] == 109)
                    {
                        yield return new WaitForSeconds(1.1f);
                    }
                    if (this._changeWilds[i] == 110)
                    {
                        yield return new WaitForSeconds(1.7f);
                    }
                    // showGunForWilds converts the cells. For a 109, each call takes the next
                    // batch of list_wilds.
                    this.showGunForWilds(i, this._changeWilds[i]);
                    wilds_count++;
                    if (this._changeWilds[i] == 108)
                    {
                        float next_step_time = this._ani_time_108 - 1.9f;
                        yield return new WaitForSeconds(next_step_time);
                        yield return new WaitForSeconds(0.1f);
                    }
                    if (this._changeWilds[i] == 109)
                    {
                        float next_step_time = this._ani_time_109 - 1.1f;
                        yield return new WaitForSeconds(next_step_time);
                        yield return new WaitForSeconds(0.9f);
                    }
                    if (this._changeWilds[i] == 110)
                    {
                        float next_step_time = this._ani_time_110 - 1.7f;
                        yield return new WaitForSeconds(next_step_time);
                        yield return new WaitForSeconds(0.3f);
                    }
                    // checkIconData runs only when column 4 holds a gun, after that gun's
                    // animation has finished.
                    if (i == this._changeWilds.Length - 1)
                    {
                        yield return new WaitForSeconds(0.2f);
                        this.checkIconData();
                    }
                }
            }
        }
        if (this._slots_result_data.scatter)
        {
            if (this.getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
            {
                base.StartCoroutine(this.hideReelEffect(0.5f));
            }
            SlotsWinScatterData win_scatter_data = this._slots_result_data.win_scatter_data;
            // Shot effects play at every scatter cell, on the player's seat only.
            for (int i = 0; i < win_scatter_data.loc.Length; i++)
            {
                if (this.isPlayer())
                {
                    this.prizeMgr.showShotEffect(win_scatter_data.loc[i], isPlayerWilds);
                }
            }
            this.getCsSlotPrizeManager().showPrize(0, 0);
            yield return new WaitForSeconds(1f);
            this.playSound(cs_slot_manager_ragnarok.SoundType.Shot);
            yield return new WaitForSeconds(0.4f);

            for (int i = 0; i < this._lightShows.Length; i++)
            {
                if (this._lightShows[i] > -1)
                {
                    for (int j = 0; j < this._slot_plate_2.Length; j++)
                    {
                        cs_slot_plate_ragnarok cs_slot_plate_ragnarok2 = this._slot_plate_2[j].GetComponent<cs_slot_plate_ragnarok>();
                        if (cs_slot_plate_ragnarok2.plateID > 0)
                        {
                            if (cs_slot_plate_ragnarok2.plateID + i == 5)
                            {
                                SpriteRenderer component2 = this._slot_plate_2[j].GetComponent<SpriteRenderer>();
                                string[] array2 = component2.sprite.name.Split(new char[]
                                {
                                    '_'
                                });
                                this.prizeMgr.showUpIconEffect(this._prize_position_s[cs_slot_plate_ragnarok2.plateID], array2[0], cs_slot_plate_ragnarok2._isFreeGame);
                                this.prizeMgr.showUpIconEffect(this._prize_position_s[cs_slot_plate_ragnarok2.plateID], "cycle", cs_slot_plate_ragnarok2._isFreeGame);
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);
            this.getCsSlotPrizeManager().hidePrize(0);
            // The scatter cells' plates are re-enabled once the prize is hidden.
            for (int i = 0; i < win_scatter_data.loc.Length; i++)
            {
                this._slot_plate[win_scatter_data.loc[i]].SetActive(true);
            }
        }
        if (this.isPlayer())
        {
            // When checkIsLastFreeSpin found a type 3 cell, its end animation, the Fire sound and
            // its effect play over 2.4 s before the effects are cleared.
            if (this.loc_last_freespin_icon != -1)
            {
                this.prizeMgr.showEndIconAni(this.loc_last_freespin_icon, isPlayerWilds);
                yield return new WaitForSeconds(0.2f);
                this.playSound(cs_slot_manager_ragnarok.SoundType.Fire);
                this.prizeMgr.showLastIconEffect(this.loc_last_freespin_icon, isPlayerWilds);
                yield return new WaitForSeconds(2.2f);
                this.prizeMgr.clearEffect();
            }
            // The new total is ShowDataB at is_UpAndDown_index plus this spin's line win. For 500
            // and 120, the panel gets 620, with 120 shown as this spin's part.
            if (this._slots_result_data.ShowDataB != null)
            {
                double t_win_line_value = this._slots_result_data.win_line_value;
                double previous_total = (double)this._slots_result_data.ShowDataB[this.is_UpAndDown_index];
                double total_win = previous_total + t_win_line_value;
                cs_slot_main.getInstance.setFreeSpinTotalWin(total_win, t_win_line_value);
            }
        }

        // This call must come last, because it runs the base.afterStop step that the override
        // deferred.
        ate();
        yield break;
    }

    /// <summary>
    /// Applies one gun's conversion to lower cells, giving each hit cell the wild effect. A plate
    /// whose sprite is named 12 moves to frame 25, one named 14 keeps its frame, and any other
    /// moves to frame 0, the frame of symbol type 1. A 108 hits its target column, a 110 hits the
    /// target and its neighbours within 0 to 4, and a 109 hits the next batch of list_wilds.
    /// </summary>
    private void showGunForWilds(int target, int which)
    {
        switch (which)
        {
            case 108:
                for (int j = 0; j < 3; j++)
                {
                    int num = target * 3 + j;
                    this.prizeMgr.showFreeSpinWildsEffect(num, 108, this.isPlayer());
                    SpriteRenderer component = this._slot_plate[num].GetComponent<SpriteRenderer>();
                    cs_slot_plate component2 = this._slot_plate[num].GetComponent<cs_slot_plate>();
                    if (component.sprite.name.Equals("12"))
                    {
                        component2._final_plate = 25;
                    }
                    else if (!component.sprite.name.Equals("14"))
                    {
                        component2._final_plate = 0;
                    }
                    component2.changeFinalEndPlate();
                }
                break;
            case 109:
                // Batch step_109 covers [step*count, (step+1)*count), clipped to the list length.
                // With a count of 4, the second call takes entries 4 to 7. step_109 rises even
                // when the batch is empty.
                for (int k = this.step_109 * this.show_gun_109_count; k < (this.step_109 + 1) * this.show_gun_109_count; k++)
                {
                    if (k >= this.list_wilds.Count)
                    {
                        break;
                    }
                    int num2 = this.list_wilds[k];
                    this.prizeMgr.showFreeSpinWildsEffect(num2, 109, this.isPlayer());
                    SpriteRenderer component3 = this._slot_plate[num2].GetComponent<SpriteRenderer>();
                    cs_slot_plate component4 = this._slot_plate[num2].GetComponent<cs_slot_plate>();
                    if (component3.sprite.name.Equals("12"))
                    {
                        component4._final_plate = 25;
                    }
                    else if (!component3.sprite.name.Equals("14"))
                    {
                        component4._final_plate = 0;
                    }
                    component4.changeFinalEndPlate();
                }
                this.step_109++;
                break;
            case 110:
                // For target 0, only columns 0 and 1 fall inside the 0 to 4 range.
                for (int l = -1; l < 2; l++)
                {
                    int num3 = target + l;
                    if (num3 > -1 && num3 < 5)
                    {
                        for (int m = 0; m < 3; m++)
                        {
                            int num4 = num3 * 3 + m;
                            this.prizeMgr.showFreeSpinWildsEffect(num4, 110, this.isPlayer());
                            SpriteRenderer component5 = this._slot_plate[num4].GetComponent<SpriteRenderer>();
                            cs_slot_plate component6 = this._slot_plate[num4].GetComponent<cs_slot_plate>();
                            if (component5.sprite.name.Equals("12"))
                            {
                                component6._final_plate = 25;
                            }
                            else if (!component5.sprite.name.Equals("14"))
                            {
                                component6._final_plate = 0;
                            }
                            component6.changeFinalEndPlate();
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Turns the queued gun values into codes: 108 becomes 0, 109 becomes 2 and 110 becomes 1. It
    /// sets _totalAniStep to their count and passes the first code, plus stepData's slots 1 to 3,
    /// to showBoyCorssOver. The array has three entries, so _boyCorssOver must hold no more than
    /// three values, or the copy goes out of range.
    /// </summary>
    private void boyCorssOver()
    {
        if (this._boyCorssOver.Count > 0)
        {
            int[] array = new int[]
            {
                -1,
                -1,
                -1
            };
            int num = 0;
            for (int i = 0; i < this._boyCorssOver.Count; i++)
            {
                array[i] = this._boyCorssOver[i];
                if (array[i] == 108)
                {
                    array[i] = 0;
                    num++;
                }
                else if (array[i] == 109)
                {
                    array[i] = 2;
                    num++;
                }
                else if (array[i] == 110)
                {
                    array[i] = 1;
                    num++;
                }
            }
            this._totalAniStep = num;
            int[] array2 = this.stepData(array);
            this.playSound(cs_slot_manager_ragnarok.SoundType.Smile);
            this.prizeMgr.showBoyCorssOver(array[0], array2[1], array2[2], array2[3]);
        }
    }

    /// <summary>
    /// Encodes each adjacent pair (step[i-1], step[i]) into an output slot. Equal codes put the
    /// code in slot 3, and a 0 followed by 1 or 2 puts the later code in slot 1. A move from 1 or 2
    /// to 0 puts 0 in slot 2, and 2 to 1 or 1 to 2 put the later code in slot 2. Pairs are visited
    /// from the end, so earlier pairs overwrite later ones. Slot 0 is never set, and -1 padding
    /// matches nothing. For example, [0, 1, -1] gives [-1, 1, -1, -1].
    /// </summary>
    private int[] stepData(int[] step)
    {
        int[] array = new int[]
        {
            -1,
            -1,
            -1,
            -1
        };
        for (int i = step.Length - 1; i >= 0; i--)
        {
            if (i != 0)
            {
                if (step[i] == 0)
                {
                    if (step[i - 1] == 0)
                    {
                        array[3] = 0;
                    }
                    else if (step[i - 1] == 1)
                    {
                        array[2] = 0;
                    }
                    else if (step[i - 1] == 2)
                    {
                        array[2] = 0;
                    }
                }
                else if (step[i] == 1)
                {
                    if (step[i - 1] == 0)
                    {
                        array[1] = 1;
                    }
                    else if (step[i - 1] == 1)
                    {
                        array[3] = 1;
                    }
                    else if (step[i - 1] == 2)
                    {
                        array[2] = 1;
                    }
                }
                else if (step[i] == 2)
                {
                    if (step[i - 1] == 0)
                    {
                        array[1] = 2;
                    }
                    else if (step[i - 1] == 1)
                    {
                        array[2] = 2;
                    }
                    else if (step[i - 1] == 2)
                    {
                        array[3] = 2;
                    }
                }
            }
        }
        return array;
    }

    /// <summary>
    /// These pass straight through to the prize manager, which initPlate assigns.
    /// </summary>
    public void showGunFx(string type)
    {
        this.prizeMgr.showGunFx(type);
    }

    public void dissGunFx()
    {
        this.prizeMgr.dissGunFx();
    }

    /// <summary>
    /// showRayLight also plays the gun sound for the given code.
    /// </summary>
    public void showRayLight(int type)
    {
        this.prizeMgr.showRayLight(type);
        this.showGunSound(type);
    }

    /// <summary>
    /// Picks a gun sound from a gun value (108 to 110) or a code from 0 to 2, pairing 0 with 108, 1
    /// with 109 and 2 with 110. Chinese and Simplified use one of three random variants: variant v
    /// gives enum 10+3v for a 108, so v = 1 with a 109 yields 14, which is Gun_109_2. Any other
    /// value plays SoundType.Null.
    /// </summary>
    private void showGunSound(int type)
    {
        SoundType st = cs_slot_manager_ragnarok.SoundType.Null;
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            switch (type)
            {
                case 0:
                case 108:
                    st = cs_slot_manager_ragnarok.SoundType.Gun_108;
                    break;
                case 1:
                case 109:
                    st = cs_slot_manager_ragnarok.SoundType.Gun_109;
                    break;
                case 2:
                case 110:
                    st = cs_slot_manager_ragnarok.SoundType.Gun_110;
                    break;
                default:
                    break;
            }
        }
        else
        {
            int num = UnityEngine.Random.Range(0, 3);
            int num2 = num * 3;
            switch (type)
            {
                case 0:
                case 108:
                    st = (cs_slot_manager_ragnarok.SoundType)(10 + num2);
                    break;
                case 1:
                case 109:
                    st = (cs_slot_manager_ragnarok.SoundType)(11 + num2);
                    break;
                case 2:
                case 110:
                    st = (cs_slot_manager_ragnarok.SoundType)(12 + num2);
                    break;
                default:
                    break;
            }
        }
        this.playSound(st);
    }

    /// <summary>
    /// Shows the first score: the line win minus the bet times the summed odds. For a bet of 10 and
    /// odds of 100 the odds part is 1000, so a 1500 win shows 500. A negative difference shows the
    /// bet instead, and an odds part of 0 shows nothing. play_bet is truncated to an int first.
    /// </summary>
    private void showFirstMultipleCoin()
    {
        int num = (int)this._slots_result_data.play_bet * (this._odds[0] + this._odds[1] + this._odds[2] + this._odds[3] + this._odds[4]);
        if (num == 0)
        {
            return;
        }
        double num2 = this._slots_result_data.win_line_value - (double)num;
        if (num2 < 0.0)
        {
            num2 = (int)this._slots_result_data.play_bet;
        }
        cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightFirstScore(true, num2);
    }

    /// <summary>
    /// Uses the same split as showFirstMultipleCoin and also passes the full line win and the odds
    /// part to the final score display.
    /// </summary>
    private void showMultipleCoin()
    {
        int num = (int)this._slots_result_data.play_bet * (this._odds[0] + this._odds[1] + this._odds[2] + this._odds[3] + this._odds[4]);
        if (num == 0)
        {
            return;
        }
        double num2 = this._slots_result_data.win_line_value - (double)num;
        if (num2 < 0.0)
        {
            num2 = (int)this._slots_result_data.play_bet;
        }
        cs_slot_main.getInstance.getNguiSlotMenu.showSpookyNightScore(true, num2, this._slots_result_data.win_line_value, num);
    }

    /// <summary>
    /// Maps an upper sprite prefix to its odds multiplier. Names outside 100 to 106 give 0 and add
    /// nothing to the odds.
    /// </summary>
    private int setOddsData(string value)
    {
        int result = 0;
        switch (value)
        {
            case "100":
                result = 3000;
                break;
            case "101":
                result = 2000;
                break;
            case "102":
                result = 1000;
                break;
            case "103":
                result = 800;
                break;
            case "104":
                result = 500;
                break;
            case "105":
                result = 300;
                break;
            case "106":
                result = 100;
                break;
        }
        return result;
    }

    /// <summary>
    /// A win line id of 255 anywhere among the lines triggers the overall win sequence and its
    /// sounds.
    /// </summary>
    public override void doBeforeEntering()
    {
        bool flag = false;
        int[] array = new int[this._slots_result_data.win_line_number];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = this._slots_result_data.win_line_datas[i].win_line_id;
            if (array[i] == 255)
            {
                flag = true;
            }
        }
        if (flag)
        {
            base.StartCoroutine("playOverall");

            playSound_winLine();
            playSound(cs_slot_manager_ragnarok.SoundType.Full);
        }
    }

    /// <summary>
    /// On the player's seat, sends notification 1033 with the first win line's symbol, then after
    /// 1.2 s sends 1048, which initSlotState also sends.
    /// </summary>
    private IEnumerator playOverall()
    {
        if (this.isPlayer())
        {
            System.Collections.ArrayList args = new System.Collections.ArrayList();
            args.Add(this._slots_result_data.win_line_datas[0].win_symbol);
            GameStateSubject.Instance.SubjectNotify(1033, args);
            yield return new WaitForSeconds(1.2f);
            ((Subject)GameStateSubject.Instance).SubjectNotify(1048, null);
        }
        yield break;
    }

    /// <summary>
    /// On a line win, the player's seat shows the final score split. On a big win it also plays the
    /// Smile sound one time in ten, since Random.Range(0, 100) gives 0 to 99 and only values below
    /// 10 pass.
    /// </summary>
    public override void doBeforeLeaving()
    {
        if (this.isPlayer())
        {
            if (this._slots_result_data.win_line_value > 0.0)
            {
                this.showMultipleCoin();
                int num = UnityEngine.Random.Range(0, 100);
                bool flag = num < 10;
                if (this.isBigWin() && flag)
                {
                    this.playSound(cs_slot_manager_ragnarok.SoundType.Smile);
                }
            }
        }
    }

    /// <summary>
    /// Fisher-Yates shuffle in place. Each position, counting from the end, swaps with a random
    /// index at or before it.
    /// </summary>
    private void shuffle<T>(IList<T> deck)
    {
        System.Random random = new System.Random();
        for (int i = deck.Count - 1; i > 0; i--)
        {
            int index = random.Next(i + 1);
            T value = deck[i];
            deck[i] = deck[index];
            deck[index] = value;
        }
    }

    /// <summary>
    /// Sound names are "bonus_" plus the enum's integer value, so SoundType's member order decides
    /// which clip plays. Other seats stay silent.
    /// </summary>
    private void playSound(cs_slot_manager_ragnarok.SoundType sound)
    {
        if (this.isPlayer())
        {
            int num = (int)sound;
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", num), false);
        }
    }

    /// <summary>
    /// Moves the lower grid into place for a layout. Type 0 is the normal position. Any other value
    /// shifts every plate, the spin bounds FINAL_Y and READY_Y, the line layer and the prize
    /// manager down by 50.5 in local y. Each plate's own resetPosition runs after the plate is
    /// moved, and both layers take the line layer's x and z.
    /// </summary>
    public void resetPosition(int type)
    {
        float num = 50.5f;
        if (type == 0)
        {
            num = 0f;
        }
        this.FINAL_Y = this.OP_Y + this.OFF_Y * (float)this._height - num;
        this.READY_Y = this.OP_Y - num;
        for (int i = 0; i < this._width; i++)
        {
            for (int j = 0; j < this._height; j++)
            {
                float num2 = this.OP_X + this.OFF_X * (float)i;
                float num3 = this.OP_Y + this.OFF_Y * (float)j - num;
                GameObject gameObject = this._scrpit_plate[this._plate_id[i * this._height + j]].gameObject;
                gameObject.transform.localPosition = new Vector3(num2, num3, 0f);
                this._scrpit_plate[this._plate_id[i * this._height + j]].resetPosition();
            }
        }
        Vector3 position = this.getCsSlotLineLayer().GetPosition();
        Vector3 localPosition = this.getCsSlotPrizeManager().transform.localPosition;
        this.getCsSlotLineLayer().SetPosition(new Vector3(position.x, -num, position.z));
        this.getCsSlotPrizeManager().transform.localPosition = new Vector3(position.x, -num, position.z);
    }

    /// <summary>
    /// change 1 marks every strip plate as free game, and any other value clears that mark. Each
    /// plate then refreshes its background and position.
    /// </summary>
    public void setFreeGameStateForSPlate(int change)
    {
        bool flag = false;
        if (change == 1)
        {
            flag = true;
        }
        for (int i = 0; i < this._slot_plate_2.Length; i++)
        {
            cs_slot_plate_ragnarok component = this._slot_plate_2[i].GetComponent<cs_slot_plate_ragnarok>();
            component._isFreeGame = flag;
            component.changeBG();
            component.resetPos();
        }
    }

    /// <summary>
    /// Shifts the news panel 1000 to the right for change 1. Otherwise it restores the position
    /// recorded in Start, so Start must have run first.
    /// </summary>
    public void setNewsPosition(int change)
    {
        Transform transform = cs_slot_main.getInstance.getNguiNews.UIObj.transform;
        if (change == 1)
        {
            transform.localPosition = new Vector3(this.news_org_pos.x + 1000f, this.news_org_pos.y, this.news_org_pos.z);
        }
        else
        {
            transform.localPosition = this.news_org_pos;
        }
    }

    /// <summary>
    /// Uses the unions battle panel when it exists, otherwise the tournament panel. With neither,
    /// transform stays null and the position assignment throws. Both panels restore to
    /// tournament_org_pos, which Start took from the tournament panel.
    /// </summary>
    public void setTournamentPosition(int change)
    {
        Transform transform = null;
        if (cs_slot_main.getInstance.getNguiTournamentInGame != null)
        {
            transform = cs_slot_main.getInstance.getNguiTournamentInGame.panelGameObj.transform;
        }
        if (cs_slot_main.getInstance.getNguiUnionsBattleInGame != null)
        {
            transform = cs_slot_main.getInstance.getNguiUnionsBattleInGame.panelGameObj.transform;
        }
        if (change == 1)
        {
            transform.localPosition = new Vector3(this.tournament_org_pos.x + 1000f, this.tournament_org_pos.y, this.tournament_org_pos.z);
        }
        else
        {
            transform.localPosition = this.tournament_org_pos;
        }
    }

    /// <summary>
    /// Applies the same shift to the boss fight panel, which also restores to tournament_org_pos.
    /// </summary>
    public void setBossFightPosition(int change)
    {
        Transform transform = cs_slot_main.getInstance.getNguiBossFightInGame.panelGameObj.transform;
        if (change == 1)
        {
            transform.localPosition = new Vector3(this.tournament_org_pos.x + 1000f, this.tournament_org_pos.y, this.tournament_org_pos.z);
        }
        else
        {
            transform.localPosition = this.tournament_org_pos;
        }
    }

    /// <summary>
    /// Applies the same shift to the side bar, which restores to the position recorded in Start.
    /// </summary>
    public void setSideBarPosition(int change)
    {
        Transform transform = cs_slot_main.getInstance.getNguiSideBar.panelGameObj.transform;
        if (change == 1)
        {
            transform.localPosition = new Vector3(this.sidebar_org_pos.x + 1000f, this.sidebar_org_pos.y, this.sidebar_org_pos.z);
        }
        else
        {
            transform.localPosition = this.sidebar_org_pos;
        }
    }

    /// <summary>
    /// Leaves the free-game layout outside a spin. Each strip plate shows the saved type 11 symbol
    /// for its slot (index 5 - plateID) when that is non-zero, otherwise its current frame. Gun
    /// frames 22 to 24 are left unchanged, and other seats get the frame plus 26. The method ends
    /// with initSlotState, which also stops any running coroutines.
    /// </summary>
    public void closeSanguoHeroesSecne()
    {
        this.resetPosition(0);
        cs_slot_main.getInstance.changeRagnarokBG(0);
        this.setFreeGameStateForSPlate(0);
        for (int i = 0; i < this._slot_plate_2.Length; i++)
        {
            GameObject gameObject = this._slot_plate_2[i];
            cs_slot_plate_ragnarok component = gameObject.GetComponent<cs_slot_plate_ragnarok>();
            IconSprite component2 = gameObject.GetComponent<IconSprite>();
            int now_plate = component._now_plate;
            int plateID = component.plateID;
            int num = 5 - plateID;
            if (this.last_freespin_upData[num] != 0)
            {
                now_plate = this.last_freespin_upData[num];
            }
            component._isFreeGame = false;
            if (now_plate == 22 || now_plate == 23 || now_plate == 24)
            {
            }
            else if (this.isPlayer())
            {
                component2.SetFrame(now_plate);
            }
            else
            {
                component2.SetFrame(now_plate + 26);
            }
            component.resetPos();
        }
        this.setNewsPosition(0);
        this.initSlotState();
    }

    /// <summary>
    /// A zero in entry 0 tells runSlot and spinPlatePlaneS that no symbols are saved.
    /// </summary>
    private void resetLastFreeSpinUpData()
    {
        for (int i = 0; i < this.last_freespin_upData.Length; i++)
        {
            this.last_freespin_upData[i] = 0;
        }
    }

    /// <summary>
    /// After the guns fire, puts lower cells back on the recorded result where they differ, but
    /// only when the spin had a line win. Frame 25 is accepted where frame 0 was expected. Entry i
    /// of list_result_data is compared with _slot_plate[i]. Upper plate 1 is then forced to
    /// recorded entry 4, with the +26 shift on other seats.
    /// </summary>
    private void checkIconData()
    {
        for (int i = 0; i < this.list_result_data.Count; i++)
        {
            cs_slot_plate component = this._slot_plate[i].GetComponent<cs_slot_plate>();
            if (component._now_plate != this.list_result_data[i])
            {
                if (component._now_plate == 25 && this.list_result_data[i] == 0)
                {
                    continue;
                }
                if (this._slots_result_data.win_line_value > 0.0)
                {
                    component._final_plate = this.list_result_data[i];
                    component.changeFinalEndPlate();
                }
            }
        }
        for (int j = 0; j < this.list_result_up_data.Count; j++)
        {
            cs_slot_plate_ragnarok component2 = this._slot_plate_2[j].GetComponent<cs_slot_plate_ragnarok>();
            if (component2.plateID == 1 && component2._final_plate != this.list_result_up_data[4])
            {
                component2._final_plate = this.list_result_up_data[4];
                if (!this.isPlayer())
                {
                    if (component2._final_plate == 22 || component2._final_plate == 23 || component2._final_plate == 24)
                    {
                        component2._final_plate += 26;
                    }
                }
                component2.changeFinalEndPlate();
            }
        }
    }

    /// <summary>
    /// During a free spin, returns the first cell holding symbol type 3, or -1 if there is none.
    /// playChangeWilds plays the end icon at that cell.
    /// </summary>
    private int checkIsLastFreeSpin()
    {
        int result = -1;
        if (this._is_free_spin)
        {
            for (int i = 0; i < this._slots_result_data.source_symbol_types.Length; i++)
            {
                int num = this._slots_result_data.source_symbol_types[i];
                if (num == 3)
                {
                    result = i;
                    return result;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Gives playChangeWilds a way to reach base.afterStop, which this class overrides.
    /// </summary>
    private void ate()
    {
        base.afterStop();
    }

    /// <summary>
    /// The number of strip plates, _widthS*_heightS, set in initPlate.
    /// </summary>
    private int MAX_PLATE_2;

    private GameObject[] _slot_plate_2;

    private int[] _plate_id_2;

    /// <summary>
    /// Upper strip origin, spacing and plate counts, all read by initPlate.
    /// </summary>
    public float OP_XS = -1f;

    public float OP_YS = -1f;

    public float OFF_XS = -1f;

    public float OFF_YS = -1f;

    public int _widthS = -1;

    public int _heightS = -1;

    public float FINAL_X;

    public float READY_X;


    /// <summary>
    /// True while the free-game layout is showing. spinPlatePlaneS and runSlot flip it.
    /// </summary>
    private bool _is_change;
    /// <summary>
    /// Set by initPlate when the strip starts on a gun frame.
    /// </summary>
    private bool _is_check_change;
    private cs_slot_prize_manager_ragnarok prizeMgr;
    private int _boyAniStep;
    private int _totalAniStep;
    private ParticleSystem[] _lightEffects = new ParticleSystem[5];
    /// <summary>
    /// Per column, the last cell holding symbol type 2 in this spin, or -1.
    /// </summary>
    private int[] _lightShows = new int[]
    {
        -1,
        -1,
        -1,
        -1,
        -1
    };
    /// <summary>
    /// Per column, the code findSpookyNightPlateIcon returned; the values 108 to 110 are guns.
    /// </summary>
    private int[] _changeWilds = new int[5];
    /// <summary>
    /// Per column odds from setOddsData, recorded on the player's seat only.
    /// </summary>
    private int[] _odds = new int[5];
    /// <summary>
    /// Gun values in column order, queued for boyCorssOver.
    /// </summary>
    private List<int> _boyCorssOver = new List<int>();
    public List<Vector3> _prize_position_s = new List<Vector3>();
    private float[] delay_wilds_time = new float[]
    {
        1f,
        1f,
        1f,
        1f,
        1f
    };
    /// <summary>
    /// The full length of each gun's upper animation. playChangeWilds waits for the part after
    /// conversion, which is this value minus its fixed lead time.
    /// </summary>
    private float _ani_time_108 = 2.8f;
    private float _ani_time_109 = 2.2f;
    private float _ani_time_110 = 2.8f;
    /// <summary>
    /// Lower plate scripts indexed by plate id, used by resetPosition.
    /// </summary>
    private cs_slot_plate[] _scrpit_plate;
    /// <summary>
    /// The ShowType entry used for this spin's strip symbols and free spin totals.
    /// </summary>
    private int is_UpAndDown_index;
    /// <summary>
    /// Cells a 109 gun may convert, consumed in shuffled batches.
    /// </summary>
    private List<int> list_wilds = new List<int>();
    /// <summary>
    /// Cells of lower columns that hold symbol type 1 in all three rows.
    /// </summary>
    private List<int> list_other_wild = new List<int>();
    private List<int> list_result_data = new List<int>();
    private List<int> list_result_up_data = new List<int>();
    private Vector3 news_org_pos = Vector3.zero;
    private Vector3 tournament_org_pos = Vector3.zero;
    private Vector3 sidebar_org_pos = Vector3.zero;
    /// <summary>
    /// Strip symbols from a ShowType 11 entry, indexed like the decoded array (plate p reads index
    /// 5 - p). All entries are zero when none were saved.
    /// </summary>
    private int[] last_freespin_upData = new int[6];
    /// <summary>
    /// The cell of the last free spin icon, or -1 when there is none.
    /// </summary>
    private int loc_last_freespin_icon = -1;

    /// <summary>
    /// Batch size and batch counter for 109 guns.
    /// </summary>
    private int show_gun_109_count;
    private int step_109;
    /// <summary>
    /// Set by initPlate when a free spin is already running.
    /// </summary>
    private bool _is_change_up;

    private bool IsPrePareStart;
    private bool IsPrePareInitPlate;

    /// <summary>
    /// Offset added to a packed four-bit value to get a strip frame.
    /// </summary>
    private const int special_start_index = 13;

    private const int base_icon_count = 15;

    private const int up_icon_count = 5;

    private const int special_icon_index = 2;

    private const int wild_icon_index = 1;

    private const int gun_108 = 108;

    private const int gun_108_indx = 22;

    private const int gun_109 = 109;

    private const int gun_109_index = 23;

    private const int gun_110 = 110;

    private const int gun_110_index = 24;

    /// <summary>
    /// Members are numbered from 0 in declaration order, so Gun_108_1 is 10. showGunSound's 10+3v
    /// arithmetic and playSound's clip names both depend on this order.
    /// </summary>
    private enum SoundType
    {
        Null,
        Gun_108,
        Gun_109,
        Gun_110,
        EnterFreeSpin,
        Smile,
        Shot,
        WinLine,
        Full,
        Fire,
        Gun_108_1,
        Gun_109_1,
        Gun_110_1,
        Gun_108_2,
        Gun_109_2,
        Gun_110_2,
        Gun_108_3,
        Gun_109_3,
        Gun_110_3
    }
}
