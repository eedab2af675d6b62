/*
 * Tweens this object's localPosition along the waypoints in to, using the delay, loop, ease and
 * completion settings inherited from HOTweener.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

[AddComponentMenu("HOTween/Tween/Path")]
public class HOTweenPath : HOTweener
{
    //=================== Attribute ======================
    public PathType pathType = PathType.Curved;
    public bool relative;
    public bool isLookAt;
    public Vector3 lookAt;
    public bool isClosePath;
    public Vector3[] to;

    //==================== variable ======================
    Transform mTrans;
    TweenParms mTweenParms;
    //===================== Property =====================

    public Transform cachedTransform { get { if (mTrans == null) { mTrans = transform; } return mTrans; } }

    //===================== interface ====================
    public override TweenParms tweenParms()
    {
        // The parameters are rebuilt on every call, so edits to to, relative, pathType, lookAt or
        // the flags apply to the next tween. LookAt and ClosePath are added only when their flags
        // are set.
        PlugVector3Path plug = new PlugVector3Path(to, relative, pathType);
        if (isLookAt)
            plug = plug.LookAt(lookAt);
        if (isClosePath)
            plug = plug.ClosePath();
        mTweenParms = new TweenParms().
            Prop("localPosition", plug).
            Delay(delay).
            Loops(loop, loop_type).
            Ease(ease_method).
            OnComplete(onComplete);
        return mTweenParms;
    }

    //===================== override =====================
    void Start ()
    {
        // Start starts this object's own tween; HOTweenSequence instead calls tweenParms and
        // applies the result to its own transform.
        tweener = HOTween.To(cachedTransform, duration, tweenParms());
    }
	
	//===================== function =====================
}
