/*
 * Chooses which UI atlas bundle a multi-language sprite loads, from the slot machine tied to the
 * player's current bet, before any machine is entered. Awake reads the bet ID from the player's
 * table info, maps it to a slot ID through the XML data, and rewrites the sprite's atlas name.
 * Start then removes this component, so the work runs once per object.
 */
using UnityEngine;

public class cs_changeUIBundleName : MonoBehaviour
{
    void Awake()
    {
        int nBetID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int nSlotID = cs_xml_data.getInstance.getSlotID(nBetID);
        string strUIBundleName = string.Empty;

        UISprite_MultiLang sprite = gameObject.GetComponent<UISprite_MultiLang>();

        // A slot ID of zero or below, or an object without the sprite, leaves the atlas name as it
        // was.
        if (nSlotID > 0 && sprite != null)
        {
            strUIBundleName = whichUIBundleName(nSlotID);
            sprite.atlas_name = strUIBundleName;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Only this component is removed; the sprite and its game object stay alive with the new
        // atlas name.
        Destroy(this);
    }

    // 尚未進機器時，依機台種類判別使用哪個 UI bundle
    string whichUIBundleName(int _slotID)
    {
        string strUIBundleName = string.Empty;

        switch (_slotID)
        {
            case (int)cs_b_def.e_SlotID.UNIT_NINESQUARE:
                strUIBundleName = "_nineSquare_2dui";
                break;
            case (int)cs_b_def.e_SlotID.UNIT_MAHJONG:
                strUIBundleName = "_nineSquare_mahjong_2dui";
                break;
            case (int)cs_b_def.e_SlotID.UNIT_XIYOUJI:
                strUIBundleName = "_nineSquare_xiyouji_2dui";
                break;
            case (int)cs_b_def.e_SlotID.UNIT_PILI:
                strUIBundleName = "_nineSquare_pili_2dui";
                break;
            case (int)cs_b_def.e_SlotID.UNIT_LUCKYDINER:
                strUIBundleName = "_nineSquare_luckydiner_2dui";
                break;
            case (int)cs_b_def.e_SlotID.UNIT_SHERLOCK:
                strUIBundleName = "_nineSquare_sherlock_2dui";
                break;

            // PACHISLOT
            case (int)cs_b_def.e_SlotID.PACHI_SLOT_ATLAS:
                strUIBundleName = "_pachislot_billing_atlas";
                break;
            case (int)cs_b_def.e_SlotID.PACHI_SLOT_PILI:
                strUIBundleName = "_pachislot_billing_pili";
                break;

            case (int)cs_b_def.e_SlotID.SLOT_MASTER_UNIT_XIYOUJI:
                strUIBundleName = "_nineSquare_2dui";
                break;
        }

        // A slot ID with no case here falls through and returns an empty string, which Awake still
        // assigns to the sprite.
        return strUIBundleName;
    }
}
