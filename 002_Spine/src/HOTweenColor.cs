/*
 * Tweens a color and applies it to every NGUI widget and packed sprite under this object. On Start
 * the current from color is applied once, then HOTween moves the public from field toward to using
 * the base class's duration, delay, loops and easing, and recolors the children on every update.
 * HOTweenAnimEvent only pairs a source GameObject with optional parameters.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class HOTweenAnimEvent
{
    public GameObject sourse;
    public object[] param;
    public HOTweenAnimEvent(GameObject go, object[] o = null)
    {
        sourse = go;
        param = o;
    }
}
#region Tween Color

/// <summary>
/// Tween the color of the child widgets and packed sprites.
/// </summary>

[AddComponentMenu("HOTween/Tween/Color")]
public class HOTweenColor : HOTweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(0f, 0f, 0f, 1f);

    /// <summary> For tweening convenience. </summary>
    public new Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    Transform mTrans;
    TweenParms mTweenParms;
    UIWidget[] _uiwidget;
    PackedSprite[] _packedSprite;
    public override TweenParms tweenParms()
    {
        // The tweened property is the from field itself, driven toward to, so OnUpdateColor can
        // read from as the current color.
        mTweenParms = new TweenParms()
            .Prop("from", to)
            .Delay(delay)
            .Loops(loop, loop_type)
            .Ease(ease_method)
            .OnComplete(onComplete)
            ;
        return mTweenParms;
    }

    void OnUpdateColor()
    {
        // Children are looked up once and cached, so widgets or sprites added later are not
        // colored.
        if (_uiwidget == null)
        {
            _uiwidget = GetComponentsInChildren<UIWidget>();
        }

        if (_packedSprite == null)
        {
            _packedSprite = GetComponentsInChildren<PackedSprite>();
        }

        foreach (var item in _uiwidget)
        {
            item.color = from;
        }

        foreach (var item in _packedSprite)
        {
            item.SetColor(from);
        }
    }

    void Start()
    {
        OnUpdateColor();
        // Applying the start color first means it shows even during the delay; the update callback
        // is added after tweenParms builds the parameters.
        tweener = HOTween.To(this, duration, tweenParms().OnUpdate(OnUpdateColor));
    }
}
#endregion
