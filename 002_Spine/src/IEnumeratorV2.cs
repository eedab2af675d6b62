/*
 * Extends IEnumerator into a routine that can be paused, stopped, and started as a Unity Coroutine
 * on an optional target. Every Then method returns an IEnumeratorV2, so one expression can chain
 * actions, waits by time or frame count, and groups of routines run in parallel or in series.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IEnumeratorV2 : IEnumerator
{
#region property
    bool isDone { get; }        // done or not
    bool pause { get; set; }    // pause or not (read-write)
#endregion

#region method
    void Stop(bool force = true);
    Coroutine Start(object target = null);

#region ThenXXX
    IEnumeratorV2 Then(IEnumerator routine);

    IEnumeratorV2 ThenAction(Action action, float time = 0f);
    IEnumeratorV2 ThenAction(Action<object[]> action, object[] param, float time = 0f);

    IEnumeratorV2 ThenWaitTime(float time);
    IEnumeratorV2 ThenWaitFrame(int frame);

    IEnumeratorV2 ThenParallel(params IEnumerator[] routines);
    IEnumeratorV2 ThenParallel(IList<IEnumerator> routines);

    IEnumeratorV2 ThenSerial(params IEnumerator[] routines);
    IEnumeratorV2 ThenSerial(IList<IEnumerator> routines);
#endregion
#endregion
}
