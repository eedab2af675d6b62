/*
 * Sets weapon type 1. When bSendEvent is set, it plays two sounds a second apart, tags itself
 * "cannon", and dispatches event 54 one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FH2Laser : FH2MapCannon
{
    void Start()
    {
        _weaponType = 1;

        if (bSendEvent)
        {
            StartCoroutine(DelayToSendKillFishs());
        }
    }

    IEnumerator DelayToSendKillFishs()
    {
        FH2Tool.PlaySound(true, 11);
        yield return new WaitForSeconds(1);

        FH2Tool.PlaySound(true, 12);
        gameObject.tag = "cannon";

        yield return new WaitForSeconds(1);
        FH2Event.DispatchEvent(54, null);
    }
}
