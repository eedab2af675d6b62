// Stand-in for HOTween v1 (Holoville.HOTween): Tweener, Sequence, their parameters and timing (delay, loops and loop
// types, callbacks, play/pause/backwards/restart/kill) and the ease equations.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

namespace Holoville.HOTween.Core
{
    public abstract class ABSTweenComponentParms<T> where T : ABSTweenComponentParms<T>
    {
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal readonly Callback[] callbacks = new Callback[4];

        T Set(CallbackType type, TweenDelegate.TweenCallback cb, TweenDelegate.TweenCallbackWParms cbw, object[] parms) { callbacks[(int)type] = new Callback(cb, cbw, parms); return (T)this; }
        public T Delay(float delay) { this.delay = delay; return (T)this; }
        public T Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return (T)this; }
        public T AutoKill(bool active = true) { autoKill = active; return (T)this; }
        public T OnStart(TweenDelegate.TweenCallback cb) => Set(CallbackType.OnStart, cb, null, null);
        public T OnStart(TweenDelegate.TweenCallbackWParms cb, params object[] parms) => Set(CallbackType.OnStart, null, cb, parms);
        public T OnUpdate(TweenDelegate.TweenCallback cb) => Set(CallbackType.OnUpdate, cb, null, null);
        public T OnUpdate(TweenDelegate.TweenCallbackWParms cb, params object[] parms) => Set(CallbackType.OnUpdate, null, cb, parms);
        public T OnStepComplete(TweenDelegate.TweenCallback cb) => Set(CallbackType.OnStepComplete, cb, null, null);
        public T OnStepComplete(TweenDelegate.TweenCallbackWParms cb, params object[] parms) => Set(CallbackType.OnStepComplete, null, cb, parms);
        // An anonymous `delegate { }` fits both forms; it is taken as the plain callback.
        [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        public T OnComplete(TweenDelegate.TweenCallback cb) => Set(CallbackType.OnComplete, cb, null, null);
        public T OnComplete(TweenDelegate.TweenCallbackWParms cb, params object[] parms) => Set(CallbackType.OnComplete, null, cb, parms);

        internal void ApplyTo(ABSTweenComponent c)
        {
            c.delay = delay; c.loops = loops; c.loopType = loopType; c.autoKillOnComplete = autoKill;
            Array.Copy(callbacks, c.callbacks, callbacks.Length);
        }
    }

    internal sealed class Callback
    {
        readonly TweenDelegate.TweenCallback cb; readonly TweenDelegate.TweenCallbackWParms cbw; readonly object[] parms;
        public Callback(TweenDelegate.TweenCallback cb, TweenDelegate.TweenCallbackWParms cbw, object[] parms) { this.cb = cb; this.cbw = cbw; this.parms = parms; }
        public void Invoke(IHOTweenComponent source) { cb?.Invoke(); cbw?.Invoke(new TweenEvent(source, parms)); }
    }

    // Time model: fullElapsed runs from 0 to loops * duration (forever when loops < 0); each loop renders a fraction of
    // one pass, backwards on the odd loops of Yoyo/YoyoInverse.
    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        public string id = "";
        public bool autoKillOnComplete = true;
        public int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay, delayCount, _duration, fullElapsed;
        internal int completedLoops;
        internal bool killed, started, _isPaused, _isComplete, _isReversed;
        internal Sequence owner;
        internal readonly Callback[] callbacks = new Callback[4];

        public float duration => _duration;
        internal float fullDuration => loops < 0 ? float.PositiveInfinity : _duration * loops;
        public bool hasStarted => started;

        public void Play() { if (!killed) _isPaused = false; }
        public void PlayForward() { _isReversed = false; Play(); }
        public void PlayBackwards() { _isReversed = true; Play(); }
        public void Pause() => _isPaused = true;
        public void Restart() { if (killed) return; Rewound(); _isReversed = false; _isPaused = false; }
        public void Kill() { killed = true; HOTween.tweens.Remove(this); }
        public void ApplyCallback(CallbackType type, TweenDelegate.TweenCallback cb) => callbacks[(int)type] = new Callback(cb, null, null);
        // Sends the tween to the given time without firing callbacks; one sent to its end stays alive, so it can be played
        // backwards from there. True when it stands at its end.
        public bool GoTo(float time) { bool kill = autoKillOnComplete; autoKillOnComplete = false; GoTo(time, false); autoKillOnComplete = kill; return _isComplete; }

        void Rewound() { delayCount = 0; if (started) GoTo(0, false); completedLoops = 0; _isComplete = false; ResetLoop(true); }
        internal void Fire(CallbackType type) => callbacks[(int)type]?.Invoke(this);

        // One frame of a top-level tween: a tween whose target was destroyed is killed; delay first, then time forward or
        // backward.
        internal void Tick(float dt)
        {
            if (TargetGone()) { Kill(); return; }
            if (_isPaused || (_isComplete && !_isReversed)) return;
            if (delayCount < delay) { delayCount += dt; if (delayCount < delay) return; dt = delayCount - delay; }
            if (!_isReversed) { GoTo(fullElapsed + dt, true); return; }
            GoTo(fullElapsed - dt, true);
            if (fullElapsed <= 0) _isPaused = true;
        }

        internal void GoTo(float t, bool fire, bool toEnd = false)
        {
            if (!started) { started = true; Startup(); if (fire) Fire(CallbackType.OnStart); }
            float full = fullDuration;
            t = t < 0 ? 0 : t > full ? full : t;
            bool done = loops >= 0 && (toEnd || t >= full); // a tween of no length completes once its delay is over
            int loop = done ? loops : _duration > 0 ? (int)(t / _duration) : 0;
            if (loop < completedLoops) completedLoops = loop;
            while (completedLoops < loop)
            {
                Render(1f, completedLoops, fire);
                completedLoops++;
                if (fire) Fire(CallbackType.OnStepComplete);
                if (loops < 0 || completedLoops < loops) ResetLoop(loopType == LoopType.Restart);
            }
            fullElapsed = t;
            if (!done) Render(_duration > 0 ? (t - loop * _duration) / _duration : 0f, loop, fire);
            if (fire) Fire(CallbackType.OnUpdate);
            if (!done) { _isComplete = false; return; }
            if (_isComplete) return;
            _isComplete = true;
            if (autoKillOnComplete && owner == null) Kill();
            if (fire) Fire(CallbackType.OnComplete);
        }

        internal bool Backward(int loopIndex) => loopType != LoopType.Restart && (loopIndex & 1) == 1;
        internal virtual bool TargetGone() => false;
        internal virtual void Startup() { }
        internal virtual void ResetLoop(bool rewind) { }
        internal abstract void Render(float fraction, int loopIndex, bool fire);
        internal abstract bool IsLinkedTo(object target);
    }
}

namespace Holoville.HOTween
{
    public class TweenParms : ABSTweenComponentParms<TweenParms>
    {
        internal readonly List<PropTween> props = new List<PropTween>();
        internal EaseType ease = EaseType.EaseOutQuad;
        public TweenParms Prop(string propName, object endValue) => Prop(propName, endValue, false);
        public TweenParms Prop(string propName, object endValue, bool isRelative) { props.Add(new PropTween(propName, endValue, isRelative)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
    }

    public class SequenceParms : ABSTweenComponentParms<SequenceParms> { }

    public class Tweener : ABSTweenComponent
    {
        internal readonly object target;
        internal readonly List<PropTween> props;
        internal EaseType easeType;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target; _duration = duration;
            parms.ApplyTo(this);
            easeType = parms.ease;
            props = new List<PropTween>();
            foreach (var p in parms.props) props.Add(p.Copy());
            HOTween.Register(this);
        }

        internal override bool TargetGone() => target is UnityEngine.Object o && o == null;
        internal override bool IsLinkedTo(object target) => ReferenceEquals(this.target, target);

        internal override void Startup()
        {
            props.RemoveAll(p => !p.Startup(target));
            if (!HOTween.overwriteManager || owner != null) return;
            foreach (var other in HOTween.tweens.ToArray())
            {
                if (!(other is Tweener tw) || tw == this || tw.killed || !tw.started || !ReferenceEquals(tw.target, target)) continue;
                tw.props.RemoveAll(p => props.Exists(q => q.name == p.name));
                if (tw.props.Count == 0) tw.Kill();
            }
        }

        internal override void Render(float fraction, int loopIndex, bool fire)
        {
            if (TargetGone()) return;
            float e = !Backward(loopIndex) ? Ease.Apply(easeType, fraction) : loopType == LoopType.Yoyo ? Ease.Apply(easeType, 1f - fraction) : 1f - Ease.Apply(easeType, fraction);
            foreach (var p in props) p.Apply(target, e);
        }
    }

    public class Sequence : ABSTweenComponent
    {
        sealed class Item { public float time; public ABSTweenComponent tween; public Callback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float seqTime;

        public Sequence() : this(null) { }
        public Sequence(SequenceParms parms)
        {
            _isPaused = true;
            parms?.ApplyTo(this);
            HOTween.Register(this);
        }

        static float Length(ABSTweenComponent t) => t.loops < 0 ? t._duration : t.fullDuration;

        public float Append(IHOTweenComponent twMember) => Insert(_duration, twMember);
        public float Insert(float time, IHOTweenComponent twMember)
        {
            var tw = (ABSTweenComponent)twMember;
            HOTween.tweens.Remove(tw);
            tw.owner = this;
            items.Add(new Item { time = time, tween = tw });
            _duration = Math.Max(_duration, time + Length(tw));
            return _duration;
        }
        public float AppendCallback(TweenDelegate.TweenCallback callback) => AddCallback(new Callback(callback, null, null));
        public float AppendCallback(TweenDelegate.TweenCallbackWParms callback, params object[] parms) => AddCallback(new Callback(null, callback, parms));
        public float AppendInterval(float duration) => _duration += duration;
        float AddCallback(Callback cb) { items.Add(new Item { time = _duration, callback = cb }); return _duration; }

        internal override bool IsLinkedTo(object target) => items.Exists(i => i.tween != null && (i.tween == target || i.tween.IsLinkedTo(target)));

        // Each member is run to its end in order and then rewound in reverse order, so members that follow one another
        // on the same property take their start values from the end of the one before.
        internal override void Startup()
        {
            foreach (var i in items) if (i.tween != null) i.tween.GoTo(Length(i.tween), false, true);
            for (int n = items.Count - 1; n >= 0; n--) if (items[n].tween != null) items[n].tween.GoTo(0, false);
            seqTime = 0;
        }

        // A Restart loop (or Restart()) rewinds the members; a Yoyo loop runs back through them, re-arming callbacks.
        internal override void ResetLoop(bool rewind)
        {
            if (!rewind) return;
            for (int n = items.Count - 1; n >= 0; n--) if (items[n].tween != null && items[n].tween.started) items[n].tween.GoTo(0, false);
            foreach (var i in items) i.fired = false;
            seqTime = 0;
        }

        internal override void Render(float fraction, int loopIndex, bool fire)
        {
            float st = (Backward(loopIndex) ? 1f - fraction : fraction) * _duration;
            bool forward = st >= seqTime;
            for (int k = 0; k < items.Count; k++)
            {
                var i = items[forward ? k : items.Count - 1 - k];
                if (i.tween == null)
                {
                    if (st < i.time) i.fired = false;
                    else if (fire && forward && !i.fired) { i.fired = true; i.callback.Invoke(this); }
                    continue;
                }
                if (i.tween.killed) continue;
                float len = Length(i.tween), lt = Math.Clamp(st - i.time, 0f, len);
                bool atEnd = st >= i.time + len && (len > 0 || st > i.time || st >= _duration);
                if (lt != i.tween.fullElapsed || atEnd != i.tween._isComplete) i.tween.GoTo(lt, fire, atEnd);
            }
            seqTime = st;
        }
    }
}

namespace Holoville.HOTween.Core.Easing
{
    // Robert Penner's ease equations over a 0..1 fraction.
    internal static class Ease
    {
        const float Overshoot = 1.70158f;
        static float Bounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
        }
        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1 - MathF.Cos(t * MathF.PI / 2);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
                case 6: return 1 - MathF.Sqrt(Math.Max(0, 1 - t * t));
                case 7: return t <= 0 || t >= 1 ? t : -MathF.Pow(2, 10 * (t - 1)) * MathF.Sin(((t - 1) - 0.075f) * (2 * MathF.PI) / 0.3f);
                case 8: return t * t * ((Overshoot + 1) * t - Overshoot);
                default: return 1 - Bounce(1 - t);
            }
        }
        public static float Apply(EaseType type, float t)
        {
            if (type == EaseType.Linear) return t;
            int family = ((int)type - 1) / 3, kind = ((int)type - 1) % 3;
            if (kind == 0) return In(family, t);
            if (kind == 1) return 1 - In(family, 1 - t);
            // Each half of an in-out ease reuses the in curve, so EaseInOutBack keeps the 1.70158
            // overshoot and EaseInOutElastic keeps the 0.3 period. HOTween instead follows
            // Penner's equations, which use 1.70158 × 1.525 and 0.45 for these two.
            return t < .5f ? In(family, t * 2) / 2 : 1 - In(family, (1 - t) * 2) / 2;
        }
    }
}
