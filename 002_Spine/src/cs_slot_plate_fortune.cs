/*
 * Drives one reel cell of a five-column slot layout through a spin. Spin builds a HOTween sequence
 * that repeatedly drops the cell to the bottom, snaps it to the top and slides it back to rest,
 * and each snap fires a callback that swaps the sprite frame. The cycle index picks the callback,
 * so the first, second-to-last and last snaps show stored, stacked or final icons instead of
 * random ones. Gold bullion overlays are cloned from a template under the fever object. Random
 * flags for them live in the manager's stack_line array, which every cell at the same x position
 * reads. spinFinish resets the per-spin state and reports the stop to the manager.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;




/// <summary>
/// Frames are set on a PackedSprite in the "slot" animation. Plates plate_15 to plate_19 and
/// plate_2, 5, 8, 11 and 14 get column-specific handling, and every other plate gets random
/// symbols.
/// </summary>
public class cs_slot_plate_fortune : cs_slot_plate
{
    /// <summary>
    /// Unity calls Start once before the first Update. It must run before Spin, because every tween
    /// target and duration is derived here from the starting localPosition and the manager's
    /// FINAL_Y and READY_Y.
    /// </summary>
    private void Start()
    {
        //取的爸爸物件 為manager
        _slot_manager = this.gameObject.transform.parent.gameObject;
        //取的manager中的 cs_slot_manager  component
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
        //原始位置
        _original_position = this.gameObject.transform.localPosition;
        //底部的y值
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);
        //頂部的y值
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);
        //距離
        _oTof = Vector3.Distance(_original_position, _final_position);
        //距離2
        _rToo = Vector3.Distance(_ready_position, _original_position);
        //取的自己的 sprite
        _cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();

        // -1 marks "not set", and the end-of-spin callbacks test for it before using these values
        // as frames.
        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;
    }

    public override void Spin(bool isFastSpin, bool specialIcon = false)
    {
        this.CYCLE = (isFastSpin) ? this.CYCLE_FASTSPIN : this.CYCLE_NORMAL;
        // timer is seconds per unit of distance, since each leg's duration is distance times
        // timer; a 600-unit drop with timer 0.001 takes 0.6 s.
        float timer = (isFastSpin) ? this.ath : TIMER;

        // Plates 15 to 19 take the frame stored in last_spin_icon for columns 0 to 4, or a random
        // one when that entry is 0, before the sequence starts.
        switch (this.gameObject.name)
        {
            case "plate_15": getRandomIconID(0); break;
            case "plate_16": getRandomIconID(1); break;
            case "plate_17": getRandomIconID(2); break;
            case "plate_18": getRandomIconID(3); break;
            case "plate_19": getRandomIconID(4); break;
        }

        //使用數列動畫
        Sequence mySequence = new Sequence(new SequenceParms());
        Transform _dilei = this.gameObject.transform;

        // Each cycle appends three legs: a linear drop to _final_position, a zero-length jump to
        // _ready_position whose OnStepComplete swaps the frame, and a slide back to
        // _original_position. For CYCLE 5 the snaps call changePlateToStockIcon (i=0), the
        // middle-cycle callback (i=1, 2), changeLastPlateForStack (i=3) and changeFirstEndPlate
        // (i=4). With CYCLE 2 they are changeLastPlateForStack then changeFirstEndPlate, and with
        // CYCLE 1 only the i=0 branch runs.
        for (int i = 0; i < this.CYCLE; i++)
        {
            mySequence.Append(
            HOTween.To(_dilei, _oTof * timer, new TweenParms().Prop("localPosition", this._final_position).Ease(EaseType.Linear))
            );

            if (i == 0)
            {
                if (this.CYCLE == 2)
                {
                    //[CYCLE == 2]
                    mySequence.Append(
                    HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changeLastPlateForStack))
                    );
                }
                else
                {
                    mySequence.Append(
                    HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateToStockIcon))
                    );
                }
            }
            else if (i == this.CYCLE - 2)
            {
                // For CYCLE 2, i=0 equals CYCLE-2 but the first branch takes it, so this branch
                // only sees i of 1 or more.
                if (i > 0)
                {
                    //該輪for的結束,換最後一圖
                    mySequence.Append(
                        HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changeLastPlateForStack))
                    );
                }
            }
            else if (i == this.CYCLE - 1)
            {
                //該輪for的結束,換圖           
                mySequence.Append(
                HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate))
                );

            }
            else
            {
                // specialIcon only affects the middle cycles; the first, second-to-last and last
                // snaps ignore it.
                if (specialIcon)
                {
                    mySequence.Append(
                        HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon))
                    );
                }
                else
                {
                    //其他輪換圖
                    mySequence.Append(
                    HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate))
                    );
                }

            }

            // The return leg's duration scales with _rToo, the ready-to-rest distance, at the same
            // per-unit timer.
            mySequence.Append(
             HOTween.To(_dilei, _rToo * timer, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear))
            );
        }

        // After the last cycle the cell is already at _original_position, so this 0.1 s tween
        // holds it in place and delays spinFinish by that amount.
        mySequence.Append(
            HOTween.To(_dilei, 0.1f, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear))
        );

        // The callback is appended after every tween, so spinFinish runs only once the whole
        // sequence has played.
        mySequence.AppendCallback(new TweenDelegate.TweenCallback(spinFinish));
        mySequence.Play();
    }

    // 換為最後一層
    protected virtual void changeLastPlateForStack()
    {
        // The cast truncates x to an int, so a cell must sit at exactly -384, -192, 0, 192 or 384
        // to match; these are columns 0 to 4. stack_icon is read at 3*column+2, so x=192 is column
        // 3 and reads stack_icon[11]. Any other x adds no overlay.
        switch ((int)this.gameObject.transform.localPosition.x)
        {
            case -384:
                if (_cs_slot_manager.stack_icon[2] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case -192:
                if (_cs_slot_manager.stack_icon[5] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case 0:
                if (_cs_slot_manager.stack_icon[8] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case 192:
                if (_cs_slot_manager.stack_icon[11] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case 384:
                if (_cs_slot_manager.stack_icon[14] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
        }
        // Runs for every x, after any fake overlay, so the frame change and the stack_line roll
        // still happen.
        changePlateToStockIcon();
    }

    // 換為 StockIcon
    protected virtual void changePlateToStockIcon()
    {
        // Plates 2, 5, 8, 11 and 14 consume last_spin_icon for columns 0 to 4. Setting the entry
        // to 0 after use makes later getRandomIconID calls for that column pick a random symbol.
        switch (this.gameObject.name)
        {
            case "plate_2":
                getRandomIconID(0);
                _cs_slot_manager.last_spin_icon[0] = 0;
                break;
            case "plate_5":
                getRandomIconID(1);
                _cs_slot_manager.last_spin_icon[1] = 0;
                break;
            case "plate_8":
                getRandomIconID(2);
                _cs_slot_manager.last_spin_icon[2] = 0;
                break;
            case "plate_11":
                getRandomIconID(3);
                _cs_slot_manager.last_spin_icon[3] = 0;
                break;
            case "plate_14":
                getRandomIconID(4);
                _cs_slot_manager.last_spin_icon[4] = 0;
                break;
                //無輪盤轉動,產生圖產生隨機圖
            default:
                // The integer overload of Random.Range excludes its maximum, so any index from 0
                // to Length-1 can be picked. The list value minus one is the frame, so an entry of
                // 1 shows frame 0.
                int num = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;

                int getRandomNum = Random.Range(0, num);

                _cs_PackedSprite.SetFrame("slot", cs_main.getInstance.getCsGc.getMachineConfig.symbolList[getRandomNum] - 1);
                break;
        }
        // Called for every plate, not only the column plates, so any snap that reaches here may
        // add a fake overlay.
        GenerateFakeBullion();
    }

    // 依照幾輪轉動結果一起換圖
    protected virtual void getRandomIconID(int iconIndex)
    {
        // 0 means no stored symbol. Otherwise the stored value minus one is the frame, so a stored
        // 7 shows frame 6.
        if (_cs_slot_manager.last_spin_icon[iconIndex] != 0)
        {
            _cs_PackedSprite.SetFrame("slot", _cs_slot_manager.last_spin_icon[iconIndex] - 1);
        }
        else
        {
            int num = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;

            int getRandomNum = Random.Range(0, num);

            _cs_PackedSprite.SetFrame("slot", cs_main.getInstance.getCsGc.getMachineConfig.symbolList[getRandomNum] - 1);
        }

    }

    // 換圖,依照stock有無
    protected override void changePlate()
    {
        // The current bet ID is mapped to a slot ID through cs_xml_data. Only slot ID 84 gets the
        // stacked-overlay handling below, while every slot gets the random frame at the end.
        cs_player_self_data sData = cs_player_self_data.getInstance;
        int other_use_index = (int)sData.table_Info.getBetID();

        int slot_id = cs_xml_data.getInstance.getSlotID(other_use_index);


        if (slot_id == 84)
        {
            string idName = this.gameObject.name;
            // Random.Range(0, 10) yields 0 to 9, so num > 7 (8 or 9) sets the column's flag with a
            // 2 in 10 chance.
            int num = Random.Range(0, 10);

            // Only the column plates write the roll, and only when stack_icon exists. Other plates
            // keep whatever stack_line value their column last received.
            if (_cs_slot_manager.stack_icon != null)
            {
                switch (idName)
                {
                    case "plate_2":
                        if (num > 7)
                        {
                            _cs_slot_manager.stack_line[0] = 1;
                        }
                        else
                        {
                            _cs_slot_manager.stack_line[0] = 0;
                        }
                        break;
                    case "plate_5":
                        if (num > 7)
                        {
                            _cs_slot_manager.stack_line[1] = 1;
                        }
                        else
                        {
                            _cs_slot_manager.stack_line[1] = 0;
                        }
                        break;
                    case "plate_8":
                        if (num > 7)
                        {
                            _cs_slot_manager.stack_line[2] = 1;
                        }
                        else
                        {
                            _cs_slot_manager.stack_line[2] = 0;
                        }
                        break;
                    case "plate_11":
                        if (num > 7)
                        {
                            _cs_slot_manager.stack_line[3] = 1;
                        }
                        else
                        {
                            _cs_slot_manager.stack_line[3] = 0;
                        }
                        break;
                    case "plate_14":
                        if (num > 7)
                        {
                            _cs_slot_manager.stack_line[4] = 1;
                        }
                        else
                        {
                            _cs_slot_manager.stack_line[4] = 0;
                        }
                        break;

                }


            }

            // Every plate at the same x reads the flag its column plate last wrote, so all cells
            // of a flagged column that pass through here get an overlay.
            switch ((int)this.gameObject.transform.localPosition.x)
            {
                case -384:
                    if (_cs_slot_manager.stack_line[0] == 1)
                    {
                        CreateFakeGoldBullion();
                    }
                    break;
                case -192:
                    if (_cs_slot_manager.stack_line[1] == 1)
                    {
                        CreateFakeGoldBullion();
                    }
                    break;
                case 0:
                    if (_cs_slot_manager.stack_line[2] == 1)
                    {
                        CreateFakeGoldBullion();
                    }
                    break;
                case 192:
                    if (_cs_slot_manager.stack_line[3] == 1)
                    {
                        CreateFakeGoldBullion();
                    }
                    break;
                case 384:
                    if (_cs_slot_manager.stack_line[4] == 1)
                    {
                        CreateFakeGoldBullion();
                    }
                    break;
            }
        }



        //get the random number
        int num2 = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;

        int getRandomNum = Random.Range(0, num2);

        int fram_num = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[getRandomNum] - 1;

        _cs_PackedSprite.SetFrame("slot", fram_num);

    }

    /// <summary>
    /// This is the last-cycle callback. With no first-frame value it defers to changeFinalEndPlate
    /// and, for plates 15 to 19 only, destroys all children, which removes their overlays. Unity's
    /// Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay stable
    /// while the loop runs.
    /// </summary>
    public override void changeFirstEndPlate()
    {
        if (_final_plate_first == -1)//如果沒有設定終局
        {
            changeFinalEndPlate();

            if (this.gameObject.transform.childCount > 0)
            {
                for (int i = 0; i < this.gameObject.transform.childCount; i++)
                {
                    if (this.gameObject.name == "plate_15" || this.gameObject.name == "plate_16" || this.gameObject.name == "plate_17" || this.gameObject.name == "plate_18" || this.gameObject.name == "plate_19")
                    {
                        GameObject.Destroy(this.gameObject.transform.GetChild(i).gameObject);
                    }

                }
            }
        }
        else//設定終局 最後一輪
        {
            // In VIP mode 2, a first-frame value of 109 (one less than 110) is replaced by
            // symbol_type_num before it is shown.
            if (_vipMode == 2)
            {
                if ((_final_plate_first + 1) == 110)
                {
                    _final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
                }
            }

            // _final_plate_first is used directly as a frame index, with no minus-one offset.
            _cs_PackedSprite.SetFrame("slot", _final_plate_first);
        }
    }

    public override void changeFinalEndPlate()
    {
        int fram_num;
        if (_final_plate == -1)//沒有設定終局 結束停在的圖
        {
            //get the random number
            fram_num = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
        }
        else//有設定終局,停在的圖
        {
            // With a final frame set, the cell shows it and drops its existing children. If
            // stock_icon was raised, it adds one real gold_bullion overlay and then clears
            // stock_icon, so a later call does not add a second one.
            fram_num = _final_plate;
            _cs_PackedSprite.SetFrame("slot", fram_num);
            if (this.gameObject.transform.childCount > 0)
            {
                for (int i = 0; i < this.gameObject.transform.childCount; i++)
                {
                    GameObject.Destroy(this.gameObject.transform.GetChild(i).gameObject);
                }
            }
            if (stock_icon)
            {
                //產生停留顯示bar
                GameObject parent = this.gameObject;
                cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;

                // Find returns the template child by name, and Instantiate copies it. The copy is
                // parented to this cell at z -10 relative to it, with unit scale.
                GameObject obj = (GameObject)GameObject.Instantiate(
                                    (GameObject)cs_slot_main.getInstance.feverObject.transform.Find("gold_bullion").gameObject);

                obj.name = "gold_bullion";
                obj.transform.parent = parent.transform;
                obj.transform.localPosition = new Vector3(0, 0, -10);
                obj.transform.localScale = new Vector3(1, 1, 1);
                stock_icon = false;
            }
        }
    }

    protected override void spinFinish()
    {
        // Clearing these two fields means the next spin ends through changeFinalEndPlate unless
        // they are set again; _final_plate keeps its value.
        _vipMode = -1;
        _final_plate_first = -1;
        // Puts the cell exactly at its rest position before the manager is told it stopped.
        this.gameObject.transform.localPosition = _original_position;

        cs_slot_manager mg = _slot_manager.GetComponent<cs_slot_manager>();
        // SlotStop gets -1 here. ForceShowPrize runs only when the machine config has a non-null
        // earlyPlaySymbol.
        mg.SlotStop(-1);

        if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
        {
            mg.ForceShowPrize(this.gameObject);
        }
    }

    /// <summary>
    /// Clones the gold_bullion template as a child named gold_bullion(fake), which tells it apart
    /// from the overlay changeFinalEndPlate adds. Both kinds can be removed by the child-destroying
    /// loops at the end of a spin.
    /// </summary>
    private void CreateFakeGoldBullion()
    {
        //產生停留顯示bar
        GameObject parent = this.gameObject;
        cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;

        GameObject obj = (GameObject)GameObject.Instantiate(
                            (GameObject)cs_slot_main.getInstance.feverObject.transform.Find("gold_bullion").gameObject);

        obj.name = "gold_bullion(fake)";
        obj.transform.parent = parent.transform;
        obj.transform.localPosition = new Vector3(0, 0, -10);
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Uses the same roll-then-check logic as the slot 84 block of changePlate, but without the
    /// slot ID condition. changePlateToStockIcon calls it after every frame change.
    /// </summary>
    public void GenerateFakeBullion()
    {
        string idName = this.gameObject.name;
        int num = Random.Range(0, 10);

        if (_cs_slot_manager.stack_icon != null)
        {
            switch (idName)
            {
                case "plate_2":
                    if (num > 7)
                    {
                        _cs_slot_manager.stack_line[0] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line[0] = 0;
                    }
                    break;
                case "plate_5":
                    if (num > 7)
                    {
                        _cs_slot_manager.stack_line[1] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line[1] = 0;
                    }
                    break;
                case "plate_8":
                    if (num > 7)
                    {
                        _cs_slot_manager.stack_line[2] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line[2] = 0;
                    }
                    break;
                case "plate_11":
                    if (num > 7)
                    {
                        _cs_slot_manager.stack_line[3] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line[3] = 0;
                    }
                    break;
                case "plate_14":
                    if (num > 7)
                    {
                        _cs_slot_manager.stack_line[4] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line[4] = 0;
                    }
                    break;
            }
        }

        // Only the five column x positions can add an overlay, and only when that column's
        // stack_line entry is 1.
        switch ((int)this.gameObject.transform.localPosition.x)
        {
            case -384:
                if (_cs_slot_manager.stack_line[0] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case -192:
                if (_cs_slot_manager.stack_line[1] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case 0:
                if (_cs_slot_manager.stack_line[2] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case 192:
                if (_cs_slot_manager.stack_line[3] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
            case 384:
                if (_cs_slot_manager.stack_line[4] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;
        }
    }
}
