/*
 * Chains the tweens listed in HOTween_List into one HOTween Sequence applied to this object's
 * transform. It plays the sequence in Start and rebuilds it on every play call. It implements
 * IHOTweener, so FenmeRel_HOTweenAnimation can drive it like a single tween.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;

[AddComponentMenu("HOTween/Tween/Sequence")]
public class HOTweenSequence : MonoBehaviour, IHOTweener
{
    //=================== Attribute ======================
    public HOTweener[] HOTween_List;

    //==================== variable ======================
    private Transform mTrans;
    private Sequence mSeq;

    //===================== Property =====================
    public Transform cachedTransform { get { if (mTrans == null) { mTrans = transform; } return mTrans; } }
    public float duration
    {
        get
        {
            // Sums the durations of the non-null entries, e.g. 0.5 + 1.0 gives 1.5. HOTweenColor
            // entries count here even though initSEQ leaves them out, and entry delays are not
            // added.
            int count = HOTween_List.Length;
            if (count > 0)
            {
                float temp_duration = 0;
                for (int i = 0; i < count; i++)
                {
                    HOTweener tmp = HOTween_List[i];
                    if (tmp != null)
                        temp_duration += tmp.duration;
                }
                return temp_duration;
            }
            else
                return 0.0f;
        }
    }
    //===================== function =====================
	// Use this for initialization
	void Start () 
    {
        initSEQ().PlayForward();
	}
    private Sequence initSEQ()
    {
        int count = HOTween_List.Length;
        // Any previous sequence is killed first, so only the newest one drives the transform.
        if (mSeq != null)
            mSeq.Kill();
        Sequence seq = new Sequence(new SequenceParms());
        mSeq = seq;
        for (int i = 0; i < count; i++)
        {
            HOTweener tmp = HOTween_List[i];
            if (tmp != null)
            {
                TweenParms tp = tmp.tweenParms();
                if (tp != null)
                {
                    //unknow reason , it can't use in sequence
                    if (tmp.GetType().Equals(typeof(HOTweenColor)))
                    {
                        Debug.LogError("目前不提供插入color tween");                        
                    }
                    else
                    {                        
                        // Each entry's parameters are tweened on this sequence's transform, not on
                        // the entry's own, for that entry's duration and in list order.
                        seq.Append(HOTween.To(cachedTransform, tmp.duration, tp));
                    }
                }
            }
        }
        return seq;
    }

    //===================== interface ====================
    public void play(bool forward = true)
    {
        if (forward)
            initSEQ().PlayForward();
        else
        {
            Sequence seq = initSEQ();
            // Backward play jumps to the end first so that the whole sequence runs in reverse.
            seq.GoTo(seq.duration);
            seq.PlayBackwards();
        }
    }

    /// <summary>
    /// Does nothing, so a restart from FenmeRel_HOTweenAnimation leaves the sequence alone; only
    /// play() starts a new one.
    /// </summary>
    public void restart()
    {

    }
}
