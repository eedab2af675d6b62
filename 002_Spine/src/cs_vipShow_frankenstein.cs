/*
 * Runs one slot's VIP symbol-swap show. Awake caches four display layers and hides them. initData
 * turns the slot's configured fake symbols into zero-based indices and registers the FxAnim
 * template. registerVipShow compares each reel position's first and final symbol, and
 * createSymbolAnimObj puts clones on the symbol layer that showTrueSymbolAnim later reveals.
 * initData must run before registerVipShow, which reads both lists it fills.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

#region cs_vipShow_frankenstein


public class cs_vipShow_frankenstein : cs_vipShow_base
{
    void Awake()
    {
        _mainShowLayer = this.transform.Find("MainShowLayer").gameObject;
        _subShowLayer = this.transform.Find("SubShowLayer").gameObject;
        _plateShowLayer = this.transform.Find("PlateShowLayer").gameObject;
        _symbolLayer = this.transform.Find("SymbolLayer").gameObject;

        _plateAnimObj = this.transform.Find("BaseGameObject/plateObject").gameObject;

        _mainShowLayer.SetActive(false);
        _subShowLayer.SetActive(false);
        _plateShowLayer.SetActive(false);
        _symbolLayer.SetActive(false);

        //plate pos
        _animPos = new Vector3[18];
    }

    /// <summary>
    /// Appends to _plateAnimList and _symbolIndexList without clearing them, so a second call
    /// leaves duplicate entries; _animPos is reallocated as 18 zero vectors.
    /// </summary>
    public override void initData(int slotID)
    {
        _animPos = new Vector3[18];
        _slotId = slotID;

        int[] tmp_SymbolList = cs_xml_data.getInstance.getVipShowAllFake(_slotId);

        string animPath = "BaseGameObject/plateObject/FxAnim";
        // createSymbolAnimObj clones entry 0 of _plateAnimList, so this FxAnim child must exist
        // before any replacement is registered.
        if (this.transform.Find(animPath) != null)
        {            
            GameObject animObj = this.transform.Find(animPath).gameObject;
            animObj.transform.localScale = new Vector3(1, 1, 1);
            _plateAnimList.Add(animObj);
        }

        for (int i = 0; i < tmp_SymbolList.Length; i++)
        {
            int tmp_symbol = tmp_SymbolList[i];
            // Stored minus one, e.g. fake symbol 5 becomes 4, to match the first-symbol-minus-one
            // test in registerVipShow.
            _symbolIndexList.Add(tmp_symbol - 1);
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
                // source_symbol_types_first must be at least as long as source_symbol_types, since
                // both are indexed by the final array's length.
                int[] _tmp_slot_symbol_final = new int[slots_result_data.source_symbol_types.Length];

                _replaceSymbol = new int[slots_result_data.source_symbol_types.Length];

                for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
                {
                    _tmp_slot_symbol_first[i] = slots_result_data.source_symbol_types_first[i];
                    _tmp_slot_symbol_final[i] = slots_result_data.source_symbol_types[i];

                    int index = -1;
                    // Only positions whose symbol changed can get an effect. Example: first [3,5],
                    // final [3,7], list [4] gives position 0 the value -1, and position 1 gets 0
                    // because 5-1=4 at j=0. With duplicate list values the last j wins, as the
                    // loop never breaks.
                    if (_tmp_slot_symbol_first[i] != _tmp_slot_symbol_final[i])
                    {
                        for (int j = 0; j < _symbolIndexList.Count; j++)
                        {
                            int tmp_symbol = _symbolIndexList[j];
                            if (_tmp_slot_symbol_first[i] - 1 == tmp_symbol)
                            {
                                index = j;
                            }
                        }
                    }

                    _replaceSymbol[i] = index;
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("_replace_symbol[i] = " + _replaceSymbol[i]);
                    }
                }

                createSymbolAnimObj();
            }
        }
    }

    public override void showTrueSymbolAnim()
    {
        // The Unity truth test below skips clones that have been destroyed since creation.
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
    }

    /// <summary>
    /// Clones _plateAnimList[0] for each position whose entry is not -1, whatever index it holds,
    /// and places it at that position's _animPos entry; it stops at the first failed clone.
    /// </summary>
    protected override void createSymbolAnimObj()
    {
        for (int i = 0; i < _replaceSymbol.Length; i++)
        {
            int tmp_replace_symbol = _replaceSymbol[i];
            if (tmp_replace_symbol != -1)
            {
                GameObject _tmp_ani = (GameObject)GameObject.Instantiate(_plateAnimList[0]);
                if (_tmp_ani == null)
                {
                    Debug.LogError("anim is Null");
                    return;
                }
                _tmp_ani.transform.parent = _symbolLayer.transform;
                _tmp_ani.transform.localScale = new Vector3(1, 1, 1);
                _tmp_ani.transform.localPosition = _animPos[i];
                _tmp_ani.SetActive(true);
                _trueSymbolList.Add(_tmp_ani);
            }
        }
    }

    public override void initShow()
    {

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

    public override void playSubShow_before(bool isFastspin)
    {
    }

    public override void playSubShow_after(bool isFastspin)
    {
    }

    public override void reset()
    {
    }
}

#endregion
