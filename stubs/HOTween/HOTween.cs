// Stand-in for HOTween v1 (Holoville.HOTween): the static entry points, enums, callbacks and the hidden driver that
// advances every tween on the engine's frame clock (Time.deltaTime).
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInQuart, EaseOutQuart, EaseInOutQuart, EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseInExpo, EaseOutExpo, EaseInOutExpo, EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseInElastic, EaseOutElastic, EaseInOutElastic, EaseInBack, EaseOutBack, EaseInOutBack, EaseInBounce, EaseOutBounce, EaseInOutBounce }
    public enum LoopType { Restart, Yoyo, YoyoInverse }
    public enum PathType { Linear, Curved }
    public enum CallbackType { OnStart, OnUpdate, OnStepComplete, OnComplete }

    public class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }

    public class TweenEvent
    {
        public readonly IHOTweenComponent tween;
        public readonly object[] parms;
        internal TweenEvent(IHOTweenComponent tween, object[] parms) { this.tween = tween; this.parms = parms; }
    }

    public interface IHOTweenComponent
    {
        float duration { get; }
        bool hasStarted { get; }
        void Pause();
        void Restart();
    }

    public static class HOTween
    {
        internal static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
        internal static bool overwriteManager;
        static HOTweenRunner runner;

        // permanentInstance/renameInstance only concern the hidden driver object, which is always kept across scenes here.
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) => overwriteManager = allowOverwriteManager;

        public static Tweener To(object target, float duration, TweenParms parms) => new Tweener(target, duration, parms);
        public static Tweener To(object target, float duration, string propName, object endValue) => To(target, duration, new TweenParms().Prop(propName, endValue));

        internal static void Register(ABSTweenComponent c)
        {
            if (!tweens.Contains(c)) tweens.Add(c);
            if (runner == null) { var go = new GameObject("HOTween"); UnityEngine.Object.DontDestroyOnLoad(go); runner = go.AddComponent<HOTweenRunner>(); }
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                try { t.Tick(dt); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static int Each(Func<ABSTweenComponent, bool> match, Action<ABSTweenComponent> act)
        {
            int n = 0;
            foreach (var t in tweens.ToArray()) if (!t.killed && match(t)) { act(t); n++; }
            return n;
        }

        public static int Kill() => Each(t => true, t => t.Kill());
        // A tween passed in is killed itself; any other object kills the tweens (and sequences holding tweens) of that target.
        public static int Kill(object target) => Each(t => t == target || t.IsLinkedTo(target), t => t.Kill());
        public static int Pause() => Each(t => true, t => t.Pause());
        public static bool IsTweening(object target) => Each(t => !t._isPaused && !t._isComplete && t.IsLinkedTo(target), t => { }) > 0;
    }

    // Hidden driver: the engine's frame loop calls Update, which advances every tween.
    internal class HOTweenRunner : MonoBehaviour
    {
        void Update() => HOTween.Update(Time.deltaTime);
    }
}
