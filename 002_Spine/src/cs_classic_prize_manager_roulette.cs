/*
 * A roulette variant of the slot prize manager that works on the inherited _prize_layer array.
 * registerPrizeLayer only sizes the array, so its entries stay null, and showPrize and hidePrize
 * skip null entries. registerRewardPrizeLayer fills a single layer with highlight clones for the
 * given reward locations through creatPrizeLayerForMe. showPrize plays the show animation on each
 * clone and, for a VIP show of type 2, hides the clone of the matching symbol.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_classic_prize_manager_roulette : cs_slot_prize_manager
{
    private int[] cLoc;
    private int[] cLocSymbol;

    /// <summary>
    /// Bonus takes precedence over scatter, and each gets one slot; otherwise there is one slot per
    /// win line. With none of these, the existing array is left as it is.
    /// </summary>
    public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId)
    {
        if (slots_result_data.bonus == true)
        {
            SlotsWinBonusData line_data = slots_result_data.win_bonus_data;
            _prize_layer = new GameObject[1];
        }
        else if (slots_result_data.scatter == true)
        {

            SlotsWinScatterData line_data = slots_result_data.win_scatter_data;
            _prize_layer = new GameObject[1];
        }
        else if (slots_result_data.win_line_number > 0)
        {
            _prize_layer = new GameObject[slots_result_data.win_line_number];
        }
    }

    public override void showPrize(int index, int vipAnim = 0)
    {
        if (_prize_layer[index] == null)
        {
            return;
        }

        _prize_layer[index].SetActive(true);
        for (int ii = 0; ii < _prize_layer[index].transform.childCount; ii++)
        {
            GameObject nPrizGo = _prize_layer[index].transform.GetChild(ii).gameObject;
            PackedSprite nPrizPs = nPrizGo.GetComponent("PackedSprite") as PackedSprite;
            nPrizPs.PlayAnim((int)AnimType.ANI_SHOW_PRIZE);

            // Reads one character after "prize", so "prize3(Clone)" gives 3.
            int nPrizIdx = int.Parse(nPrizGo.name.Substring("prize".Length, 1));
            if (vipAnim != 0) //VIP效果或安慰效果
            {
                cs_changeshow_data_xml itemChanShowData = cs_xml_data.getInstance.getVipChangeShowData("xml_id", vipAnim);
                if (itemChanShowData != null)
                {
                    if (itemChanShowData.getShowType == 2)
                    {
                        // The returned symbol index is compared after subtracting 1, so a value of
                        // 4 hides the clone whose name digit is 3. Hidden clones skip the
                        // Animation restart.
                        int nSymbolIndex = cs_xml_data.getInstance.getVipShowType2True(vipAnim, true);
                        if (nPrizIdx == (nSymbolIndex - 1))
                        {
                            nPrizGo.SetActive(false);
                            continue;
                        }
                    }
                }
            }
            if (nPrizGo.transform.Find("ani") != null)
            {
                GameObject nAnimGo = nPrizGo.transform.Find("ani").gameObject;
                nAnimGo.GetComponent<Animation>().Stop();
                nAnimGo.GetComponent<Animation>()["prize" + nPrizIdx + "_ani"].time = 0f;
                nAnimGo.GetComponent<Animation>().Play("prize" + nPrizIdx + "_ani");
            }
        }
    }

    public override void hidePrize(int index)
    {
        if (_prize_layer[index] == null)
        {
            return;
        }

        _prize_layer[index].SetActive(false);
    }

    /// <summary>
    /// An empty array leaves _prize_layer untouched. Slot 0 gets reward highlights with no source
    /// symbol types, so each clone's template follows the REWARD status alone.
    /// </summary>
    public void registerRewardPrizeLayer(int[] cPrizeLoc, int seatID)
    {
        if (cPrizeLoc.Length > 0)
        {
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayerForMe(cPrizeLoc.Length, (int)cs_game_data.symbol_Status.REWARD, cPrizeLoc, seatID);
            return;
        }
    }

    /// <summary>
    /// Clones are scaled 1 for the player's own seat and 1.5 for other seats. The layer sits at
    /// local (-1, 1, -20) and stays hidden until shown. Locations listed in hideIconIds are
    /// skipped.
    /// </summary>
    private GameObject creatPrizeLayerForMe(int symbol_number, int symbol, int[] locIDs, int sID, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null)
    {
        GameObject prize_layer = new GameObject();

        prize_layer.transform.parent = this.gameObject.transform;
        prize_layer.transform.localScale = new Vector3(1f, 1f, 1f);
        prize_layer.transform.localPosition = new Vector3(-1f, 1f, -20f);

        for (int i = 0; i < symbol_number; ++i)
        {
            if (hideIconIds != null && hideIconIds.Contains(locIDs[i]))
            {
                continue;
            }

            GameObject prize_object = null;
            bool isCommon = false;
            int prize_type;
            // Without source_symbol_types, every clone uses the symbol argument, or 3 + nowRandom
            // % 4 when the symbol is above FREE_SPIN; with nowRandom 9 that is template 4.
            if (source_symbol_types == null)
            {
                if (symbol > (int)cs_game_data.symbol_Status.FREE_SPIN)    //3號 BONUS 
                {
                    prize_type = 3 + nowRandom % 4;
                }
                else
                {
                    prize_type = symbol;
                }
            }
            else
            {
                // Template indices are the source type minus one, so a source value of 5 gives 4
                // before the FREE_SPIN check. Above FREE_SPIN, a template in _prize_buffer_common
                // is used when present; otherwise 3 + nowRandom % 4 picks one.
                prize_type = (int)source_symbol_types[locIDs[i]] - 1;
                if (prize_type > (int)cs_game_data.symbol_Status.FREE_SPIN)
                {
                    if (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(prize_type) == true)
                    {
                        isCommon = true;
                    }
                    else
                    {
                        prize_type = 3 + (nowRandom % 4);
                    }
                }
            }

            if (isCommon == true)
            {
                prize_object = Instantiate(_prize_buffer_common[prize_type]);
            }
            else
            {
                prize_object = Instantiate(_prize_buffer[prize_type]);
            }

            if (prize_object == null)
            {
                Debug.LogError("plate is Null");
                return null;
            }

            prize_object.transform.parent = prize_layer.transform;
            if (sID == cs_player_self_data.getInstance.SeatID)
            {
                prize_object.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                prize_object.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            }

            prize_object.transform.localPosition = _prize_position[locIDs[i]];
            prize_object.SetActive(true);
            // Tests the symbol argument rather than prize_type. It reaches the PackedSprite on the
            // clone's first grandchild and plays ANI_SPIN_NULL with that symbol.
            if (symbol > (int)cs_game_data.symbol_Status.FREE_SPIN && prize_object.transform.childCount > 0 && prize_object.transform.GetChild(0) != null)
            {
                GameObject prize_object_1 = prize_object.transform.GetChild(0).gameObject;
                if (prize_object_1.transform.GetChild(0) != null)
                {
                    GameObject prize_object_img = prize_object_1.transform.GetChild(0).gameObject;
                    PackedSprite nPrizPs = prize_object_img.GetComponent("PackedSprite") as PackedSprite;
                    nPrizPs.PlayAnim((int)AnimType.ANI_SPIN_NULL, symbol);
                }
            }
        }

        prize_layer.SetActive(false);

        return prize_layer;
    }
}
