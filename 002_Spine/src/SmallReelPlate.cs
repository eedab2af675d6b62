/*
 * Animates one reel column of three symbol sprites with HOTween sequences. InitPlate lays the
 * sprites out, records a start point above them plus the three slots and a lowered bounce point
 * per slot, and collects the usable icon indices. InitSharedMaterial then assigns materials and
 * first icons. Spin builds one sequence per sprite: each sprite slides to the bottom point, then
 * in every cycle jumps above the view, gets a new icon and scrolls down, and finally settles in
 * its slot with a bounce. Only the middle sprite receives _final_plate and reports bounce, last
 * step and stop through the delegates, tagged with the plate's ID.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
///     Plate 的衍生
///     特別的 SmallPlate
///     讓圖動起來
/// </summary>
public class SmallReelPlate : Plate
{
    /// <summary>
    /// Styles combine as bits; the default enables both.
    /// </summary>
    [Flags]
    public enum SpinStyle
    {
        PreSpin = 1,
        SlowStop = 2
    }


    public delegate void SmallReelStop(int ID);

    public delegate void SmallReelStep(int ID, int PlateIndex);
    public delegate void SmallReelBounce(int ID);
    public delegate void SmallReelLastStep(int ID);

    public SmallReelBounce OnBounce;

    public SmallReelStop OnStop;

    public SmallReelStep OnStep;

    public SmallReelStop OnLastStep;


    protected const int ActorSymbolCount = 3;

    /// <summary>
    /// The middle of the three sprites is the one that shows the result.
    /// </summary>
    protected const int MainActorIndex = 1;

    private SpinStyle _spinStyle = SpinStyle.PreSpin | SpinStyle.SlowStop;

    public int Cycle = 3;
    /// <summary>
    /// Distance between neighbouring slots; also used as the stencil height.
    /// </summary>
    public float HeightOffset = 145.0f;
    public float Duration = 0.1f;
    protected List<int> _currentPlate = new List<int>();
    protected List<SpriteRenderer> _rSymbols = new List<SpriteRenderer>(ActorSymbolCount);

    private float _preSpinDuration;
    public float PreSpinDenominator = 3.0f;
    private Vector3 _preSpinOffset;

    private List<int> _symbolList = new List<int>();

    // 拿來控制Icon，因為Icon可能會不統一，透過此方式去Call出Icon
    private IconSprite _iconSprite;

    // 從 四個座標點進去，並行走 Cycle 點也就是之間不管轉幾圈  每圈都要依序經過4個點，最後才會顯示的出來
    private List<Vector3> SymbolPosition = new List<Vector3>(4);

    /// <summary>
    /// Each slot position lowered by a quarter of HeightOffset, used as the overshoot before
    /// settling.
    /// </summary>
    private List<Vector3> EndEffectPosition = new List<Vector3>(3);

    private List<Transform> _tSymbols = new List<Transform>(3);
    private MaterialPropertyBlock _tempMPB;

    /// <summary>
    ///     要不要每一圈開始前都必需要跑一次OnBeginCycle(),預設為要跑
    /// </summary>
    private bool _isNeedBeginCycle = true;

    public void SetSpinStyle(SpinStyle style)
    {
        _spinStyle = style;
    }

    public List<int> CurrentPlateID
    {
        get { return _currentPlate; }
        set { _currentPlate = value; }
    }

    public List<SpriteRenderer> RSymbols
    {
        get { return _rSymbols; }
    }

    public bool IsNeedBeginCycle
    {
        get { return _isNeedBeginCycle; }
        set { _isNeedBeginCycle = value; }
    }

    /// <summary>
    ///     初始化盤面，把非main做滾起來，調整為滿版並且動畫p開始動之後
    ///     *注意不論如何始終最後一個也就是第4個p是用於Spin依時間繞圈圈用的
    /// </summary>
    public void InitPlate(int FinalPlate)
    {
        // With HeightOffset 145 and PreSpinDenominator 3, the pre-spin offset is (0, -48.33, 0)
        // and its duration is 0.1 / 3 ≈ 0.033 s.
        PreCalculatePreSpin();
        _iconSprite = GetComponent<IconSprite>();

        // SymbolPosition[0] sits at 2 × HeightOffset, one slot above the top sprite. The loop then
        // adds slots at HeightOffset × (1 − i): 145, 0 and −145, giving four points in total.
        SymbolPosition.Add(new Vector3(0, HeightOffset * 2, 0));
        for (int i = 0; i < ActorSymbolCount; i++)
        {
            // Children named s00, s01 and s02 must exist, since Find's result is used without a
            // check.
            var s = transform.Find(string.Format("s{0}", i.ToString("00")));
            s.localPosition = new Vector3(0, HeightOffset * (1 - i), 0);

            SymbolPosition.Add(s.localPosition);
            EndEffectPosition.Add(s.localPosition + new Vector3(0, -HeightOffset / 4, 0));

            _tSymbols.Add(s);
            _rSymbols.Add(s.GetComponent<SpriteRenderer>());
            // -1 marks a slot with no icon until one is applied.
            _currentPlate.Add(-1);
        }

        // Only indices with a non-null icon are collected, so random picks never land on an empty
        // icon slot; the list is built only once.
        if (_symbolList.Count == 0 && _iconSprite.iconList.Length != 0)
        {
            for (var index = 0; index < _iconSprite.iconList.Length; index++)
                if (_iconSprite.iconList[index] != null)
                    _symbolList.Add(index);
        }


        // This icon index is applied directly to the middle sprite, so it must be a valid index
        // into iconList.
        _final_plate = FinalPlate;
    }


    /**
     * 初始化Stencil Material
     */

    public void InitSharedMaterial(Material stencilMaterial, Material bonusMaterial)
    {
        //initiate stencil scale
        var stencil = transform.Find("stencil").GetComponent<SpriteRenderer>();
        stencil.size = new Vector2(stencil.size.x, HeightOffset);
        stencil.sharedMaterial = stencilMaterial;

        for (var i = 0; i < ActorSymbolCount; i++)
        {
            // InitPlate must run first, because it fills _rSymbols and _symbolList.
            _rSymbols[i].sharedMaterial = bonusMaterial;

            if (i == MainActorIndex)
            {
                ApplyFinalPlateOrRand(MainActorIndex);
            }
            else
            {
                ChangePlate(i);
            }
        }
    }

    public void Reset()
    {
        // After Reset, a valid result must be set again before the middle sprite is applied, since
        // -1 is not a usable icon index.
        _final_plate = -1;
        _final_plate_first = -1;
    }

    private void PreCalculatePreSpin()
    {
        _preSpinOffset = new Vector3(0, -HeightOffset / PreSpinDenominator, 0);
        _preSpinDuration = Duration / PreSpinDenominator;
    }

    public override void Spin(bool isFastSpin, bool specialIcon = false)
    {
        for (var i = 0; i < ActorSymbolCount; i++)
        {
            var sequence = new Holoville.HOTween.Sequence();

            // Subtracting the negative offset lifts the sprite above its slot by HeightOffset /
            // PreSpinDenominator before it starts falling.
            if ((_spinStyle & SpinStyle.PreSpin) == SpinStyle.PreSpin)
            {
                // 1. PreSpin Action (Bounce Back)
                sequence.Append(HOTween.To(_tSymbols[i], Duration,
                    new TweenParms().Prop("localPosition", SymbolPosition[i + 1] - _preSpinOffset)
                        .Ease(EaseType.EaseOutCubic)));
            }
            else
            {
                // close prespin
                _preSpinDuration = 0;
            }

            // 2. Shoot up
            sequence.Append(HOTween.To(_tSymbols[i], Duration * (ActorSymbolCount - i - 1) + _preSpinDuration,
                new TweenParms().Prop("localPosition", SymbolPosition[3])
                    .Ease(EaseType.Linear)));

            // Before the loop, sprite i has reached SymbolPosition[3] after Duration × (2 − i)
            // plus the pre-spin time. Each cycle then jumps instantly to SymbolPosition[0] and
            // moves one slot per Duration, so the three slots take Duration × 3.
            for (var j = 0; j < Cycle; j++)
            {
                sequence.Append(HOTween.To(_tSymbols[i], 0.0f,
                    new TweenParms().Prop("localPosition", SymbolPosition[0])
                        .Ease(EaseType.Linear)));

                if (_isNeedBeginCycle)
                {
                    sequence.AppendCallback(OnBeginCycle, i, j);
                }

                // On the last cycle, SlowStop halts one slot above the sprite's own slot. For
                // example, with i = 1 it stops at 145 after 0.1 s, then glides to −36.25 over 0.5
                // s and rises to 0 over 0.1 s.
                if (j == Cycle - 1)
                {
                    if ((_spinStyle & SpinStyle.SlowStop) == SpinStyle.SlowStop)
                    {
                        sequence.Append(HOTween.To(_tSymbols[i], Duration * i, new TweenParms().Prop("localPosition", SymbolPosition[i])
                            .Ease(EaseType.Linear)
                            .OnStepComplete(OnSpinLastStep, i)));
                    }
                    else
                    {
                        sequence.Append(HOTween.To(_tSymbols[i], Duration * (i + 1), new TweenParms().Prop("localPosition", SymbolPosition[i + 1])
                            .Ease(EaseType.Linear)
                            .OnStepComplete(OnSpinLastStep, i)));
                    }
                }
                else
                {
                    sequence.Append(HOTween.To(_tSymbols[i], Duration * ActorSymbolCount, new TweenParms().Prop("localPosition", SymbolPosition[3])
                            .Ease(EaseType.Linear)
                            .OnStepComplete(OnSpinStep, i)));
                }
            }

            // 3. SlowStop
            if ((_spinStyle & SpinStyle.SlowStop) == SpinStyle.SlowStop)
            {
                sequence.Append(HOTween.To(_tSymbols[i], Duration * 5, new TweenParms().Prop("localPosition", EndEffectPosition[i])
                    .Ease(EaseType.Linear)));
                sequence.AppendCallback(OnSpinBounce, i);

                sequence.Append(HOTween.To(_tSymbols[i], Duration, new TweenParms().Prop("localPosition", SymbolPosition[i + 1])
                    .Ease(EaseType.Linear)));
            }
            else
            {
                // Without SlowStop, the bounce is reported first, and the sprite then dips a
                // quarter slot and returns over Duration each.
                sequence.AppendCallback(OnSpinBounce, i);
                sequence.Append(HOTween.To(_tSymbols[i], Duration, new TweenParms().Prop("localPosition", EndEffectPosition[i])
                        .Ease(EaseType.Linear)));

                sequence.Append(HOTween.To(_tSymbols[i], Duration, new TweenParms().Prop("localPosition", SymbolPosition[i + 1])
                    .Ease(EaseType.Linear)));
            }

            sequence.AppendCallback(OnSpinComplete, i);

            // The three sequences run side by side, and each one finishes on its own.
            sequence.Play();
        }
    }

    protected virtual void OnBeginCycle(TweenEvent e)
    {
        // parms holds the extra arguments given to AppendCallback or OnStepComplete, in order: the
        // actor index and then the cycle index.
        var actorIndex = (int)((object[])e.parms)[0];

        var cycleIndex = (int)((object[])e.parms)[1];

        // Icons change while the sprite is above view; only the last cycle puts the result on the
        // middle sprite.
        if (cycleIndex == Cycle - 1)
        {
            ApplyFinalPlateOrRand(actorIndex);
        }
        else
        {
            ChangePlate(actorIndex);
        }
    }

    public override void changeFinalEndPlate()
    {
        ApplyFinalPlateOrRand(MainActorIndex);
    }

    public virtual void ApplyFinalPlateOrRand(int actor)
    {
        if (actor == MainActorIndex)
        {
            _currentPlate[actor] = _final_plate;
            _rSymbols[actor].sprite = _iconSprite.iconList[_final_plate];
        }
        else
        {
            // Sprites other than the middle one get a random usable icon, even in the final cycle.
            _currentPlate[actor] = _symbolList[UnityEngine.Random.Range(0, _symbolList.Count)];
            _rSymbols[actor].sprite = _iconSprite.iconList[_currentPlate[actor]];
        }
    }

    protected virtual void ChangePlate(int actor)
    {
        _currentPlate[actor] = _symbolList[UnityEngine.Random.Range(0, _symbolList.Count)];
        _rSymbols[actor].sprite = _iconSprite.iconList[_currentPlate[actor]];

        SetShowTypeInt(0, true);
    }


    public void SetTintLevel(int actor, float tintLevel)
    {
    }

    protected virtual void OnSpinBounce(TweenEvent e)
    {
        var actor = (int)((object[])e.parms)[0];

        // Only the middle sprite raises the bounce event, so listeners get one call per spin.
        if (actor == MainActorIndex && OnBounce != null)
        {
            OnBounce(ID);
        }
    }

    protected virtual void OnSpinComplete(TweenEvent e)
    {
        var actor = (int)((object[])e.parms)[0];

        if (actor == MainActorIndex && OnStop != null)
        {
            OnStop(ID);
        }
    }

    protected virtual void OnSpinStep(TweenEvent e)
    {
        var actor = (int)((object[])e.parms)[0];

        // Unlike the other events, this fires for every sprite on each cycle except the last.
        if (OnStep != null)
        {
            OnStep(ID, actor);
        }
    }

    protected virtual void OnSpinLastStep(TweenEvent e)
    {
        var actor = (int)((object[])e.parms)[0];

        if (actor == MainActorIndex && OnLastStep != null)
        {
            OnLastStep(ID);
        }
    }

    public virtual void ChangeRSymbol(int actor, int symbol)
    {
        // symbol indexes _symbolList rather than iconList. For example, if icon 1 is null,
        // _symbolList is [0, 2, 3] and symbol 1 shows icon 2.
        _currentPlate[actor] = _symbolList[symbol];
        _rSymbols[actor].sprite = _iconSprite.iconList[_currentPlate[actor]];
    }
}
