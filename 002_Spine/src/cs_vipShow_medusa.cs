/*
 * Runs a slot's VIP show that turns positions first showing symbol 6 into symbol 1 or 8. initData
 * loads the two effect templates, and registerVipShow builds a 20-slot replacement map from the
 * first and final results. createSymbolAnimObj places a hidden effect and a prize clone for the
 * final symbol at each replaced position. playMainShow plays the medusa sprite, and playPlateShow
 * plays and destroys each effect, hiding the main layer after the first one ends. initShow must
 * run before playMainShow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Timers;


#region cs_vipShow_medusa


public class cs_vipShow_medusa : cs_vipShow_base
{
    private GameObject _mainMedusa;
    private PackedSprite _mainMedusaScript;
    /// <summary>
    /// Maps a reel position to its effect clone so playPlateShow can reposition it; it is cleared
    /// at each createSymbolAnimObj.
    /// </summary>
    private Dictionary<int, GameObject> _aniDic = new Dictionary<int, GameObject>(); // 特效集合
    

    /// <summary>
    /// parms are [pin, target x, duration]; this method slides the pin linearly to (x,-280,-30) and
    /// calls hide on each update.
    /// </summary>
    void playAnim_Run(TweenEvent data)
    {
        GameObject pin = (GameObject)((object[])data.parms)[0];
        pin.SetActive(true);
        pin.GetComponent<PackedSprite>().Color = new Color(1, 1, 1, 1);

        float xx = (float)((object[])data.parms)[1];
        float yy = (float)((object[])data.parms)[2];
        PackedSprite pinScript = pin.GetComponent<PackedSprite>();

        TweenParms RetreatParms = new TweenParms();
        RetreatParms.Prop("localPosition", new Vector3(xx, -280, -30));
        RetreatParms.Ease(EaseType.Linear);
        RetreatParms.OnUpdate(hide, pin, pinScript);

        HOTween.To(pin.transform, yy, RetreatParms);  //發射時間
    }

    void hide(TweenEvent data)
    {
        GameObject pin = (GameObject)((object[])data.parms)[0];
        PackedSprite pinScript = (PackedSprite)((object[])data.parms)[1];

        // Starts a single 0.2s fade when x reaches 380; once alpha falls below 1, no further fades
        // start.
        if (pinScript.Color.a == 1)
        {
            if (pin.transform.localPosition.x >= 380)
            {
                TweenParms RetreatParms = new TweenParms();
                RetreatParms.Prop("Color", new Color(1, 1, 1, 0));
                RetreatParms.Ease(EaseType.Linear);
                HOTween.To(pinScript, 0.2f, RetreatParms);  //發射時間
            }
        }

    }

    void playPackedSpriteAni(TweenEvent data)
    {
        PackedSprite animSprite = (PackedSprite)((object[])data.parms)[0];
        int index = (int)((object[])data.parms)[1];

        animSprite.PlayAnim(index);
    }

    void stopPackedSpriteAni(TweenEvent data)
    {
        PackedSprite animSprite = (PackedSprite)((object[])data.parms)[0];
        animSprite.StopAnim();
    }

    void playEffectSound(TweenEvent data)
    {
        int number = (int)((object[])data.parms)[0];
        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", number), false);
    }

    void destoryAnimObj(TweenEvent data)
    {
        GameObject tmpAnim = (GameObject)((object[])data.parms)[0];
        GameObject.DestroyImmediate(tmpAnim);
    }

    /// <summary>
    /// Several plate sequences call this; the first to finish hides the main layer, and the
    /// activeSelf test makes the later calls do nothing.
    /// </summary>
    void stopMedusa()
    {
        if (_mainShowLayer.activeSelf)
        {
            _mainShowLayer.SetActive(false);
        }
    }



    protected override void createSymbolAnimObj()
    {
        _aniDic.Clear();
        GameObject base_location = GameObject.Find("prize_object");
        int beginSymbolLoc = 1;
        // "prize0" is only a starting value; each replaced position swaps it for the prize
        // matching its final symbol.
        GameObject tmp_genericPrize = (GameObject)base_location.transform.Find("prize" + (beginSymbolLoc - 1)).gameObject;

        for (int i = 0; i < _replaceSymbol.Length; i++)
        {
            int tmp_replace_symbol = _replaceSymbol[i];

            if (tmp_replace_symbol != -1)
            {
                //show fx animation obl
                GameObject _tmp_ani = (GameObject)GameObject.Instantiate(_plateAnimList[tmp_replace_symbol]);   //_replaceSymbol裡面裝的是index
                if (_tmp_ani == null)
                {
                    Debug.LogError("anim is Null");
                    return;
                }
                _tmp_ani.name = "symbolLoc_" + i;
                _tmp_ani.transform.parent = _plateShowLayer.transform;
                _tmp_ani.transform.localScale = new Vector3(1, 1, 1);
                _tmp_ani.transform.localPosition = _animPos[i];
                _aniDic.Add(i, _tmp_ani);
                _tmp_ani.SetActive(false);

                //show true prize object
                tmp_genericPrize = (GameObject)base_location.transform.Find("prize" + (slot_result.source_symbol_types[i] - 1)).gameObject;
                GameObject _true_symbol = (GameObject)GameObject.Instantiate(tmp_genericPrize);
                _true_symbol.transform.parent = _symbolLayer.transform;
                _true_symbol.transform.localScale = new Vector3(1, 1, 1);
                _true_symbol.transform.localPosition = _animPos[i];
                _trueSymbolList.Add(_true_symbol);
            }
        }
    }

    public override void initData(int slotID)
    {
        _slotId = slotID;

        // Only these two targets have effects. _plateAnimList[0] is anim_symbol_1 and [1] is
        // anim_symbol_8 when both children exist.
        int[] tmp_SymbolList = new int[] { 1, 8 };
        foreach (var tmp_symbol in tmp_SymbolList)
        {
            string animPath = string.Format("BaseGameObject/plateObject/anim_symbol_{0}", tmp_symbol);
            if (this.transform.Find(animPath) != null)
            {      
                GameObject animObj = this.transform.Find(animPath).gameObject;
                _plateAnimList.Add(animObj);
            }
        }
        // 5 is compared with the first symbol minus one, so symbol 6 is the only one that can be
        // replaced.
        _symbolIndexList.Add(5);
        changeShowData = cs_xml_data.getInstance.getVipShowDataBySlot(slotID);
    }

    public override void registerVipShow(cs_slots_result_data slots_result_data)
    {
        CurrentVIPAnimID = slots_result_data.vipAnim;
        slot_result = null;
        if (slots_result_data.vipAnim > 0)
        {
            slot_result = slots_result_data;

            if (slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
            {
                //change symbol
                int[] _tmp_slot_symbol_first = new int[slots_result_data.source_symbol_types_first.Length];
                int[] _tmp_slot_symbol_final = new int[slots_result_data.source_symbol_types.Length];

                // Fixed 20 slots. Results longer than 20 positions would overflow, and slots past
                // the result length stay -1.
                _replaceSymbol = new int[20]; 
                for (int i = 0; i < _replaceSymbol.Length; i++)
                {
                    _replaceSymbol[i] = -1;
                }

                // These strings collect the first and final symbols of every position for the
                // debug log below.
                string c = "first = ";
                string d = "final = ";


                for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
                {
                    _tmp_slot_symbol_first[i] = slots_result_data.source_symbol_types_first[i];
                    _tmp_slot_symbol_final[i] = slots_result_data.source_symbol_types[i];
                    c += " " + _tmp_slot_symbol_first[i];
                    d += " " + _tmp_slot_symbol_final[i];

                    int index = -1;
                    // 1 and 8 两种
                    if (_tmp_slot_symbol_first[i] - 1 != _tmp_slot_symbol_final[i] - 1)
                    {
                        if (_tmp_slot_symbol_first[i] - 1 == _symbolIndexList[0])
                        {
                            if (_tmp_slot_symbol_final[i] == 1)
                            {
                                index = 0;
                            }
                            if (_tmp_slot_symbol_final[i] == 8)
                            {
                                index = 1;
                            }
                        }
                    }

                    _replaceSymbol[i] = index;
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("_replace_symbol[i] = " + _replaceSymbol[i]);
                    }
                }

                if (GameConfig.DEBUG)
                {
                    Debug.Log(c);
                    Debug.Log(d);
                }
                createSymbolAnimObj();
                createGenericPrize();
            }
        }
    }

    public override void initShow()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== initShow ===");
        }

        _mainMedusa = _mainShowLayer.transform.Find("medusa").gameObject;
        _mainMedusaScript = _mainMedusa.GetComponent<PackedSprite>();
    }

    public override void playMainShow()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playMainShow ===");
        }

        _mainShowLayer.SetActive(true);

        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", 1), false);
        // Animation 0 keeps playing until stopMedusa hides the whole main layer at the end of the
        // plate show.
        _mainMedusaScript.PlayAnim(0);

    }

    public override void playPlateShow(bool isSpecialSymbol = false)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playPlateShow ===");
        }

        _plateShowLayer.SetActive(true);

        // 20 matches the size of _replaceSymbol. Each effect is moved to the current _animPos
        // value before it becomes visible.
        for (int i = 0; i < 20; i++)
        {
            if (_aniDic.ContainsKey(i))
            {
                _aniDic[i].transform.localPosition = _animPos[i];
            }
        }

        for (int i = 0; i < _plateShowLayer.transform.childCount; i++)
        {
            GameObject obj = _plateShowLayer.transform.GetChild(i).gameObject;
            obj.SetActive(true);
            PackedSprite spriteScript = obj.GetComponent<PackedSprite>();

            Sequence plateShowSeq = new Sequence(new SequenceParms().AutoKill(true));
            plateShowSeq.AppendCallback(playPackedSpriteAni, spriteScript, 0);

            // Each effect plays for 1s, is destroyed, and then stopMedusa runs. With no plate
            // children, no sequence runs and the main layer stays visible.
            plateShowSeq.AppendInterval(1f); //the delay
            plateShowSeq.AppendCallback(destoryAnimObj, obj);

            plateShowSeq.AppendCallback(stopMedusa);
            
            plateShowSeq.Play();
        }
    }

    public override void playSubShow_before(bool isFastspin = false)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playSubShow_before ===");
        }
        // isFastspin is not read; playSubShow_after likewise only activates the sub layer.
        _subShowLayer.SetActive(true);
    }

    public override void playSubShow_after(bool isFastspin = false)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playSubShow_after ===");
        }
        _subShowLayer.SetActive(true);
    }

    public override void reset()
    {
    }
}

#endregion
