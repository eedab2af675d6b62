/*
 * Tweens this object's localPosition, relative to its parent, to the vector in to, with the
 * HOTweener delay, loop, ease and completion settings.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

[AddComponentMenu("HOTween/Tween/Position")]
public class HOTweenPosition : HOTweener
{
    //=================== Attribute ======================
    public Vector3 to;

    //==================== variable ======================
    private Transform mTrans;
    private TweenParms mTweenParms;
    //===================== Property =====================

    public Transform cachedTransform { get { if (mTrans == null) { mTrans = transform; } return mTrans; } }

    //===================== interface ====================
    public override TweenParms tweenParms()
    {
        // A new TweenParms is built on each call, so HOTweenSequence, which calls this and applies
        // it to the sequence's transform, gets the current to value.
        mTweenParms = new TweenParms().
            Prop("localPosition", to).
            Delay(delay).
            Loops(loop, loop_type).
            Ease(ease_method).
            OnComplete(onComplete);
        return mTweenParms;
    } 

    //===================== override =====================
	void Start () 
    {
        tweener = HOTween.To(cachedTransform, duration, tweenParms());
	}
	
	//===================== function =====================
    
}
