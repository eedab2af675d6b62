/*
 * On wake, reads the slot ID for the current bet and, for SLOT_ID.EIGHT only, zeroes this object's
 * local position.
 */
using UnityEngine;

public class AdjustInGameAnchor : MonoBehaviour {
    private void Awake() {
        int betID = (int) cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(betID);

        //祖玛的話 要把Demo中的btn_FVR归零; 因為父層Demo的Transform会影响Btn
        if (slotID == (int) cs_global_data.SLOT_ID.EIGHT) {
            transform.localPosition = Vector3.zero;
        }
    }
}
