/*
 * When the scene starts, maps the table's bet ID to a slot ID and adds the matching slot main
 * component to the "_InGame" object: cs_slot_main_huga for slot IDs 90 and 106, cs_slot_main
 * otherwise. It then disables itself.
 */
using UnityEngine;

public class SlotMainFactory : MonoBehaviour {
    void Start () {
        uint curBetID = cs_player_self_data.getInstance.table_Info.getBetID();
        int curSlotID = cs_xml_data.getInstance.getSlotID((int)curBetID);
        GameObject inGame = GameObject.Find("_InGame");
        IGameMain slotMain;
        switch (curSlotID)
        {
            case 90:// BreadWinner
            case 106:// BreadWinner2
                slotMain = inGame.AddComponent<cs_slot_main_huga>();
                break;

            default:
                slotMain = inGame.AddComponent<cs_slot_main>();
                break;
        }

        this.enabled = false;
	}
}
