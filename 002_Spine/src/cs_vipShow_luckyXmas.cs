/*
 * Runs a bell-themed VIP show in which replaced positions and unchanged bell positions both end up
 * showing a "prize15" clone. initData fills parallel lists that pair the shared FxAnim template
 * with each fake symbol. registerVipShow maps changed positions to template indices and records
 * unchanged positions whose first symbol is 15. It then builds the clones and activates the
 * plate-layer children. The sub-show steps toggle and animate the BigBell objects that initShow
 * located.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

#region cs_vipShow_luckyXmas


public class cs_vipShow_luckyXmas : cs_vipShow_base
{
    private GameObject _bigBell;
    private GameObject _bigBellLight;
    private List<int> _bellNotVipShowPos;
    /// <summary>
    /// Null until the first normal-packet registration, and it keeps that spin's list until the
    /// next normal packet replaces it.
    /// </summary>
    public List<int> GetBellNotVipShow {get{ return _bellNotVipShowPos;}}


    public override void initData(int slotID)
    {
        _slotId = slotID;
        int[] tmp_SymbolList = cs_xml_data.getInstance.getVipShowAllFake(_slotId);

        // Each fake symbol adds the same FxAnim object once more, so entry j of _plateAnimList and
        // of _symbolIndexList belong together. Symbols are kept 1-based here, unlike in the other
        // shows.
        foreach (var tmp_symbol in tmp_SymbolList)
        {
            string animPath = "BaseGameObject/plateObject/FxAnim";
            if (this.transform.Find(animPath) != null)
            {
                GameObject animObj = this.transform.Find(animPath).gameObject;
                animObj.transform.localScale = new Vector3(1, 1, 1);
                _plateAnimList.Add(animObj);
                _symbolIndexList.Add(tmp_symbol);
            }
        }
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

                _replaceSymbol = new int[slots_result_data.source_symbol_types.Length];
                _bellNotVipShowPos = new List<int>();

                for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
                {
                    _tmp_slot_symbol_first[i] = slots_result_data.source_symbol_types_first[i];
                    _tmp_slot_symbol_final[i] = slots_result_data.source_symbol_types[i];
                    int index = -1;
                    // Example: first [15,3,15], final [15,7,15], _symbolIndexList [3]. Position 1
                    // changed and matches j=0, so it gets 0; positions 0 and 2 are unchanged
                    // bells, giving _bellNotVipShowPos [0,2] and _replaceSymbol [-1,0,-1].
                    if (_tmp_slot_symbol_first[i] != _tmp_slot_symbol_final[i])
                    {
                        for (int j = 0; j < _symbolIndexList.Count; j++)
                        {
                            int tmp_symbol = _symbolIndexList[j];
                            if (_tmp_slot_symbol_first[i] == tmp_symbol)
                            {
                                index = j;
                            }
                        }
                    }else if(slots_result_data.source_symbol_types_first[i] == 15)
                    {
                        _bellNotVipShowPos.Add(i);
                    }

                    _replaceSymbol[i] = index;
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("_replace_symbol[i] = " + _replaceSymbol[i]);
                    }
                }
                // createSymbolAnimObj reads _bellNotVipShowPos, so the list must be rebuilt above
                // before this call.
                createSymbolAnimObj();
                createGenericPrizeFixVer();
            }
        }
    }

    protected void createGenericPrizeFixVer()
    {
        // Activates every plate-layer child, including the effects createSymbolAnimObj just made
        // hidden; they stay unseen while the layer itself is inactive.
        for (int i = 0; i < _plateShowLayer.transform.childCount; i++)
        {
            GameObject tmp_symbol = _plateShowLayer.transform.GetChild(i).gameObject;
            tmp_symbol.SetActive(true);
        }
    }

    public override void showTrueSymbolAnim()
    {
        if (_hideSymbolLayer)
            _plateShowLayer.SetActive(false);

        _symbolLayer.SetActive(true);

        for (int i = 0; i < _trueSymbolList.Count; i++)
        {
            GameObject tmp_ani = _trueSymbolList[i];
            if (tmp_ani)
            {
                tmp_ani.SetActive(true);
            }
        }

        // This sound plays on every call, whatever the number of bells.
        playSound_bellMoreThanFive();
    }
    
    public void playSound_bellMoreThanFive()
    {
        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("freespin_bonus_{0}", 2), false);
    }

    protected override void createSymbolAnimObj()
    {
        GameObject base_location = GameObject.Find("prize_object");
        int prefabId = 15;
        // "prize15" is the single template used for both replaced positions and the unchanged bell
        // positions.
        GameObject tmp_genericPrize = (GameObject)base_location.transform.Find("prize" + prefabId).gameObject;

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
                _tmp_ani.transform.parent = _plateShowLayer.transform;
                _tmp_ani.transform.localScale = new Vector3(1, 1, 1);
                _tmp_ani.transform.localPosition = _animPos[i];
                _tmp_ani.SetActive(false);

                //show true prize object
                GameObject _true_symbol = (GameObject)GameObject.Instantiate(tmp_genericPrize);
                _true_symbol.transform.parent = _symbolLayer.transform;
                _true_symbol.transform.localScale = new Vector3(1, 1, 1);
                _true_symbol.transform.localPosition = _animPos[i];
                _true_symbol.SetActive(true);
                _trueSymbolList.Add(_true_symbol);
            }
        }

        //Bell Not Vip Animsapwn
        for (int i = 0; i < _bellNotVipShowPos.Count; i++)
        {
            GameObject _true_symbol = (GameObject)GameObject.Instantiate(tmp_genericPrize);
            _true_symbol.transform.parent = _symbolLayer.transform;
            _true_symbol.transform.localScale = new Vector3(1, 1, 1);
            _true_symbol.transform.localPosition = _animPos[_bellNotVipShowPos[i]];
            _true_symbol.SetActive(true);
            _trueSymbolList.Add(_true_symbol);
        }
    }

    public override void initShow()
    {
        // GameObject.Find returns only active objects, so both must be active when initShow runs;
        // later calls work through these cached references.
        _bigBell = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/BigBell");
        _bigBellLight = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/BigBellLight");
    }

    public override void playPlateShow(bool isSpecialSymbol = false)
    {
        _plateShowLayer.SetActive(true);
        for (int i = 0; i < _plateShowLayer.transform.childCount; i++)
        {
            GameObject tmp_symbol = _plateShowLayer.transform.GetChild(i).gameObject;
            tmp_symbol.SetActive(true);
        }
    }

    public override void playMainShow()
    {
    }

    /// <summary>
    /// isFastspin is not read. Both objects are shown and their Animator states restarted, and
    /// playSubShow_after hides them again.
    /// </summary>
    public override void playSubShow_before(bool isFastspin)
    {
        _bigBell.SetActive(true);
        _bigBellLight.SetActive(true);

        _bigBell.GetComponent<Animator>().Play("bigBell");
        _bigBellLight.GetComponent<Animator>().Play("WinLightRoll");
    }

    public override void playSubShow_after(bool isFastspin)
    {
        _bigBell.SetActive(false);
        _bigBellLight.SetActive(false);
    }

    public override void reset()
    {
        
    }
}

#endregion
