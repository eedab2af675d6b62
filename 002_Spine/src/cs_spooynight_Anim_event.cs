/*
 * Animation-event handlers: showRayLight forwards its type to the slot main's ray light at index
 * 0, and the other two activate the target or fx_boom child under main_parent.
 */
using UnityEngine;

public class cs_spooynight_anim_event : MonoBehaviour {
    public GameObject main_parent;

    private void showRayLight( int type )
    {
        cs_slot_main.getInstance.showRayLight(0, type);
    }

    private void showRayLight2( int type )
    {
        main_parent.transform.Find("target").gameObject.SetActive(true);
    }

    private void showBoom()
    {
        main_parent.transform.Find("fx_boom").gameObject.SetActive(true);
    }
}
