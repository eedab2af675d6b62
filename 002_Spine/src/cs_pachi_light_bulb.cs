/*
 * Drives one pachislot light bulb by fading the alpha and setting the color of its child sprites
 * according to a Pattern. The light control hands each bulb a Pattern through Play. Play builds a
 * HOTween sequence that tweens this component's own alpha property, and that property's setter
 * writes each value to every light sprite, so the tween and the sprites stay in step. Tween
 * parameters are cached per quantized alpha level and reused across plays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// This script belongs to a LightBulb Prefab.
/// 
/// </summary>
public class cs_pachi_light_bulb : MonoBehaviour
{
    public cs_pachi_light_control lightControl;
    public int bulbID;

    /// <summary>
    /// Light sprites (Color, Color2, Center, Center2) all take the alpha; the color sprites hold
    /// only Color and Color2 and take the tint.
    /// </summary>
    UISprite[] _lightSpriteArr;
    UISprite[] _colorSpriteArr;

    public Pattern currentPattern;

    int _beatIndex;

    Dictionary<byte, TweenParms> _twParamCache;
    Tweener _twBegin;
    Tweener _twMid;
    Tweener _twEnd;
    Sequence _seqLight;

    float _alpha;
    public float alpha
    {
        get
        {
            return _alpha;
        }
        set
        {
            _alpha = value;
            for (int i = _lightSpriteArr.Length - 1; i >= 0; i--)
            {
                _lightSpriteArr[i].alpha = _alpha;
            }
        }
    }

    Color _color;
    public Color color
    {
        get
        {
            return _color;
        }
        set
        {
            _color = value;
            for (int i = _colorSpriteArr.Length - 1; i >= 0; i--)
            {
                _colorSpriteArr[i].color = _color;
            }
        }
    }

    #region MonoB API
    void Awake()
    {
        int index = 0;
        int colorIndex = 0;
        // The light array is sized by child count, while the color array starts empty and grows by
        // one for each colored child found.
        _lightSpriteArr = new UISprite[transform.childCount];
        _colorSpriteArr = new UISprite[colorIndex];
        Transform tf = transform.Find("Color");
        if (tf != null)
        {
            _lightSpriteArr[index] = tf.GetComponent<UISprite>();
            Array.Resize<UISprite>(ref _colorSpriteArr, colorIndex + 1);
            _colorSpriteArr[colorIndex] = _lightSpriteArr[index];
            index++;
            colorIndex++;
        }
        tf = transform.Find("Color2");
        if (tf != null)
        {
            _lightSpriteArr[index] = tf.GetComponent<UISprite>();
            Array.Resize<UISprite>(ref _colorSpriteArr, colorIndex + 1);
            _colorSpriteArr[colorIndex] = _lightSpriteArr[index];
            index++;
            colorIndex++;
        }
        tf = transform.Find("Center");
        if (tf != null)
        {
            _lightSpriteArr[index] = tf.GetComponent<UISprite>();
            index++;
        }
        tf = transform.Find("Center2");
        if (tf != null)
        {
            _lightSpriteArr[index] = tf.GetComponent<UISprite>();
            index++;
        }
        _twParamCache = new Dictionary<byte, TweenParms>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region Internal Methods
    TweenParms GetTweenParms(float alpha)
    {
        if (alpha < 0) alpha = 0;
        if (alpha > 1f) alpha = 1f;
        byte absAlpha = (byte)(alpha * 255);
        // Alpha is clamped to 0..1 and truncated to a byte, so the cache holds at most 256
        // entries. For example, 0.5 becomes 127 and tweens to 127/255, about 0.498.
        if (_twParamCache.ContainsKey(absAlpha))
        {
            return _twParamCache[absAlpha];
        }
        else
        {
            TweenParms tp = new TweenParms().Prop("alpha", absAlpha / 255f).Ease(EaseType.Linear);
            _twParamCache.Add(absAlpha, tp);
            return tp;
        }
    }
    #endregion

    #region External Methods
    public void Play(Pattern pattern)
    {
        currentPattern = pattern;

        UnityEngine.Color colorHexUint = GMethod.hexToRGB(currentPattern.nColor);
        this.color = new UnityEngine.Color(colorHexUint.r, colorHexUint.g, colorHexUint.b, _alpha);

        // Killing the running sequence first keeps an earlier pattern from competing with the new
        // one over the alpha property.
        if (_seqLight != null) _seqLight.Kill();

        _seqLight = new Sequence();
        if (currentPattern.nNoteType == NotationEditorDef.NoteType_OnOff ||
            currentPattern.nNoteType == NotationEditorDef.NoteType_On)
        {
            // With a real fade-in time the bulb restarts from dark; with a near-zero time the
            // tween snaps to the target alpha.
            if (currentPattern.fTimeToMax > 0.0001f)
            {
                this.alpha = 0f;
            }
            _twBegin = HOTween.To(this, currentPattern.fTimeToMax, GetTweenParms(currentPattern.fAlpha));
            _seqLight.Append(_twBegin);
        }
        if (currentPattern.nNoteType == NotationEditorDef.NoteType_OnOff)
        {
            // Tweening to the alpha it has just reached holds the light steady for fTimeToKeep.
            _twMid = HOTween.To(this, currentPattern.fTimeToKeep, GetTweenParms(currentPattern.fAlpha));
            _seqLight.Append(_twMid);
        }
        if (currentPattern.nNoteType == NotationEditorDef.NoteType_OnOff ||
            currentPattern.nNoteType == NotationEditorDef.NoteType_Off)
        {
            // For Off patterns the fade runs from whatever alpha the bulb has now down to 0.
            // FromTo and other types build an empty sequence and only change the color.
            _twEnd = HOTween.To(this, currentPattern.fTimeToMin, GetTweenParms(0f));
            _seqLight.Append(_twEnd);
        }

        _seqLight.PlayForward();
    }
    #endregion
}
