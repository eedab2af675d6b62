/*
 * Tweens several transform properties at once in one tween. Each eTween in tween is paired with
 * the vector at the same index in to and becomes a localPosition, localEulerAngles or localScale
 * target.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;
using System.Linq;
using System;

[AddComponentMenu("HOTween/Tween/Spawn")]
public class HOTweenSpawn : HOTweener
{
    //=================== Attribute ======================
    public enum eTween
    {        
        Position,
        Rotation,
        Scale,       
    }
    public List<eTween> tween = new List<eTween>();
    public List<Vector3> to = new List<Vector3>();

    //==================== variable ======================
    private Dictionary<eTween, Vector3> dict;
    private Transform mTrans;
    private TweenParms mTweenParms;
    //===================== Property =====================

    public Transform cachedTransform { get { if (mTrans == null) { mTrans = transform; } return mTrans; } }

    //===================== interface ====================
    public override TweenParms tweenParms()
    {
        // The parameters are built once and cached, so changes to tween or to after the first call
        // have no effect.
        if (mTweenParms == null)
        {
            mTweenParms = new TweenParms();

            // On a count mismatch no properties are added, but delay, loops, ease and completion
            // are still set.
            if (tween.Count == to.Count)
            {
                // IndexOf finds the first match and ToDictionary throws on a repeated key, so each
                // eTween may appear only once. For example, tween [Scale, Position] with to
                // [(2,2,2), (0,5,0)] sets localScale (2,2,2) and localPosition (0,5,0).
                dict = tween.ToDictionary(x => x, x => to[tween.IndexOf(x)]);
                if (dict.Count > 0)
                {
                    foreach (KeyValuePair<eTween, Vector3> tmp in dict)
                    {
                        switch (tmp.Key)
                        {
                            case eTween.Position:
                                mTweenParms = mTweenParms.Prop("localPosition", tmp.Value);
                                break;
                            case eTween.Rotation:
                                mTweenParms = mTweenParms.Prop("localEulerAngles", tmp.Value);
                                break;
                            case eTween.Scale:
                                mTweenParms = mTweenParms.Prop("localScale", tmp.Value);
                                break;
                        }
                    }      
                }             
            }
            else
            {
                Debug.LogError("數量不相同");
            }
            mTweenParms = mTweenParms.Delay(delay).
                Loops(loop, loop_type).
                Ease(ease_method).
                OnComplete(onComplete);
        }
        return mTweenParms;
    }

    //===================== override =====================
	void Start () 
    {
        tweener = HOTween.To(cachedTransform, duration, tweenParms());
	}
	
	//===================== function =====================
    
}
