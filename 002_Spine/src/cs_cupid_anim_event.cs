/*
 * Animation-event handlers that switch _go_stick on or off. showStick and hideStick also set this
 * object to the opposite state, so exactly one of the two is active after either call.
 */
using UnityEngine;

public class cs_cupid_anim_event : MonoBehaviour
{
    public GameObject _go_stick;

    private void showStick()
    {
        _go_stick.SetActive(false);
        this.gameObject.SetActive(true);
    }

    private void hideStick()
    {
        _go_stick.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void showArrow()
    {
        _go_stick.SetActive(true);
    }

    private void hideArrow()
    {
        _go_stick.SetActive(false);
    }
}
