/*
 * A scatter bonus with no visuals of its own. The first touch runs the base touch handling and
 * then calls End after that touch's accumulated waiting time plus 2.5 seconds. Later touches are
 * ignored until OnReset clears the lock, and the default result uses DefaultResultOrder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ScatterGameFiveDragon : cs_AbstructScatterGame
{
    #region Private Fields
    GameObject music;
    private bool locked;
    #endregion

    #region Override Methods

        protected override void OnInit(){}
    protected override void OnCreate() { }

    protected override IEnumerator OnStarGame() { yield break; }
    protected override void OnPlay() { }
    protected override void OnClose() { }

    protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
    {
        if (locked) { return; }
        locked = true;

        base.OnTouchActionDown(obj, e);

        // WaitingTime is read after the base handler has run, so it includes any time added to e
        // during that handling.
        DelayCall(e.WaitingTime + 2.5f, () => { End(); });
    }

    protected override IEnumerator OnSkip() { yield break; }

    protected override IEnumerator OnEnd(ScatterGameResult gameScript) { yield break; }

    protected override void OnReset() { locked = false; }

    protected override ScatterGameResult GetDefaultGameResult()
    {
        //Use DefaultResultOrder
        return GetGameResult(DefaultResultOrder);
    }
    #endregion
}
