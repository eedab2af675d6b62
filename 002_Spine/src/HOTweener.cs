/*
 * Base component for HOTween-driven tweens, holding the shared loop, duration, easing, loop-type
 * and delay settings and a completion callback. A subclass builds its TweenParms from these
 * fields, creates tweener itself and passes onComplete as the completion handler, which forwards
 * to onFinished. play and restart drive that tweener and do nothing until a subclass has created
 * it.
 */
using UnityEngine;
using Holoville.HOTween;

public class HOTweener : MonoBehaviour, IHOTweener
{
    //===================== class & struct ===============
    #region 委派區
    public delegate void OnFinished(HOTweener tween);
    #endregion

    //=================== Attribute ======================
    public OnFinished onFinished;
    public int loop = 1;
    public float duration = 1.0f;
    public EaseType ease_method = EaseType.Linear;
    public LoopType loop_type;
    public float delay = 0.0f;

    //==================== variable ======================
    protected Tweener tweener;
    
    //===================== Property =====================

    //===================== interface ====================
    virtual public TweenParms tweenParms()
    {
        // Subclasses override this to supply their parameters.
        return null;
    }
    
    //===================== override =====================

    //===================== function =====================
    protected void onComplete()
    {
        // Raises onFinished with this component; with no listener nothing happens.
        if (onFinished != null)
            onFinished(this);
    }

    //===================== interface ====================
    public void play(bool forward = true)
    {
        // Ignored until a subclass assigns tweener.
        if (tweener == null)
            return;
        if (forward)
            tweener.PlayForward();
        else
            tweener.PlayBackwards();
    }

    public void restart()
    {
        if (tweener == null)
            return;
        tweener.Restart();
    }
}
