/*
 * Sends NotifyKind and an argument list to AnimatorSubject.Instance.SubjectNotify when Notify is
 * called. The args are cleared after each Notify unless PreserveArgs set them; in that case they
 * survive exactly one Notify.
 */
using System;
using System.Collections;
using UnityEngine;


public class cs_animator_notifier : MonoBehaviour
{
    [Range(2000, 2010)] public int NotifyKind = 2000;

    private System.Collections.ArrayList _args;

    private bool _preserve = false;

    public ArrayList args
    {
        get { return _args; }
        set { _args = value; }
    }

    public void PreserveArgs(System.Collections.ArrayList arrayList)
    {
        _preserve = true;
        this.args = arrayList;
    }

    public void Notify()
    {
        if (NotifyKind == 2000)
        {
            // 2000 is the lowest allowed value and the default; it is logged as an error but still
            // sent.
            Debug.LogError("[cs_animatior_notifier] Default Notifykind. Prefab value lost? name: " + this.name);
        }

        AnimatorSubject.Instance.SubjectNotify(NotifyKind, _args);
            
        if (!_preserve)
        {
            _args = null;
        }
        else
        {
            _preserve = false;
        }
    }
}
