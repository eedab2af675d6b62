// Stand-in for the Unity engine (UnityEngine): Animator, Animation (legacy), clips, ParticleSystem and audio.
// State holders that animate and play nothing; "playing" lasts for the clip/effect length on the frame clock
// (placeholder clips are 0 s long, so a one-shot ends at once).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        internal List<AnimationClip> m_Clips = new List<AnimationClip>();
        public AnimationClip[] animationClips => m_Clips.ToArray();
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Base;
            set { m_Base = value; m_Clips = value == null ? new List<AnimationClip>() : new List<AnimationClip>(value.m_Clips); }
        }
        RuntimeAnimatorController m_Base;
        public AnimationClip this[string name]
        {
            get => m_Overrides.TryGetValue(name, out var c) ? c : m_Clips.Find(x => x.name == name);
            set => m_Overrides[name] = value;
        }
        public AnimationClip this[AnimationClip clip] { get => this[clip.name]; set => this[clip.name] = value; }
    }


    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        int m_State; string m_StateName; float m_StartTime;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Hashes with a multiply-by-31 sum of the characters, which does not give the values
        /// Unity's StringToHash gives; ids from this method only agree with each other.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 0; foreach (char c in name ?? "") h = h * 31 + c; return h; } }
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { m_StateName = stateName; Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            m_State = stateNameHash;
            float len = StateLength();
            m_StartTime = Time.time - (float.IsInfinity(normalizedTime) ? 0f : normalizedTime) * len;
        }
        float StateLength()
        {
            if (runtimeAnimatorController == null || m_StateName == null) return 0f;
            var c = runtimeAnimatorController is AnimatorOverrideController o ? o[m_StateName] : runtimeAnimatorController.m_Clips.Find(x => x.name == m_StateName);
            return c == null ? 0f : c.length;
        }
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_Params[id] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => m_Params[id] = value;
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_Params[id] = value;
        public float GetFloat(string name) => m_Params.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f;
        /// <summary>
        /// The trigger stays set, because no state machine runs here to consume it on a transition
        /// as Unity does.
        /// </summary>
        public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;
        public void SetTrigger(int id) => m_Params[id] = true;
        /// <summary>
        /// Does nothing here, where Unity's Animator.Update steps the controller by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    [Serializable]
    public sealed class AnimationState
    {
        internal float m_StartTime;
        internal bool m_Playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get => m_Playing; set { if (value && !m_Playing) m_StartTime = Time.time - time / Speed(); m_Playing = value; } }
        public float speed { get; set; } = 1f;
        float Speed() => speed == 0f ? 1e-6f : speed;
        public float time { get => m_Playing ? (Time.time - m_StartTime) * speed : m_Time; set { m_Time = value; m_StartTime = Time.time - value / Speed(); } }
        float m_Time;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 1f; set => time = value * length; }
        public WrapMode wrapMode { get; set; }
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        internal bool Running => m_Playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length);
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        readonly List<AnimationState> m_Queue = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// A name with no state gets a new one here, with a zero-length clip unless it is the
        /// default clip; Unity's indexer returns null for such a name instead.
        /// </summary>
        public AnimationState this[string name] => State(name, true);
        AnimationState State(string name, bool create)
        {
            var s = m_States.Find(x => x.name == name);
            if (s == null && create)
            {
                var c = clip != null && clip.name == name ? clip : new AnimationClip { m_Name = name };
                s = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
                m_States.Add(s);
            }
            return s;
        }
        public AnimationClip GetClip(string name) => m_States.Find(x => x.name == name)?.clip ?? (clip != null && clip.name == name ? clip : null);
        void Advance()
        {
            if (m_Queue.Count == 0 || IsAnyRunning()) return;
            var next = m_Queue[0]; m_Queue.RemoveAt(0); Start(next);
        }
        bool IsAnyRunning() => m_States.Exists(s => s.Running);
        void Start(AnimationState s) { foreach (var o in m_States) if (o != s) o.m_Playing = false; s.m_Playing = true; s.time = 0f; }
        public bool Play() => clip != null ? Play(clip.name) : m_States.Count > 0 && Play(m_States[0].name);
        /// <summary>
        /// Always returns true and makes a state for any name, where Unity returns false for an
        /// animation it does not have.
        /// </summary>
        public bool Play(string animation) { m_Queue.Clear(); Start(State(animation, true)); return true; }
        /// <summary>
        /// The mode is ignored: every other state stops, even where Unity's StopSameLayer would
        /// stop only states on the same layer.
        /// </summary>
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation, PlayMode mode) => Play(animation);
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            var s = State(animation, true);
            if (queue == QueueMode.PlayNow || !IsAnyRunning()) Start(s); else m_Queue.Add(s);
            return s;
        }
        /// <summary>
        /// fadeLength is ignored, so the queued state starts with no blend, unlike Unity's
        /// cross-fade.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) => PlayQueued(animation, queue, mode);
        public void Stop() { m_Queue.Clear(); foreach (var s in m_States) { s.m_Playing = false; s.time = 0f; } }
        public void Stop(string name) { var s = State(name, false); if (s != null) { s.m_Playing = false; s.time = 0f; } }
        public void Rewind() { foreach (var s in m_States) s.time = 0f; }
        public void Rewind(string name) { var s = State(name, false); if (s != null) s.time = 0f; }
        /// <summary>
        /// Does nothing here; Unity's Sample applies the current states to the object's properties.
        /// </summary>
        public void Sample() { }
        public bool isPlaying { get { Advance(); return IsAnyRunning(); } }
        public bool IsPlaying(string name) { Advance(); var s = State(name, false); return s != null && s.Running; }
        public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public Color colorMax { get; set; }
            public MinMaxGradient(Color color) : this() { this.color = colorMax = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        public struct Burst
        {
            public float time { get; set; }
            public short minCount { get; set; }
            public short maxCount { get; set; }
            public Burst(float time, short count) : this() { this.time = time; minCount = maxCount = count; }
            public Burst(float time, short minCount, short maxCount) : this() { this.time = time; this.minCount = minCount; this.maxCount = maxCount; }
        }
        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem ps) { m_System = ps; }
            public bool loop { get => m_System.m_Loop; set => m_System.m_Loop = value; }
            public float duration { get => m_System.m_Duration; set => m_System.m_Duration = value; }
            public MinMaxCurve startLifetime { get => m_System.m_StartLifetime; set => m_System.m_StartLifetime = value; }
            public MinMaxCurve startDelay { get => m_System.m_StartDelay; set => m_System.m_StartDelay = value; }
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem ps) { m_System = ps; }
            public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
            public void SetBursts(Burst[] bursts) => m_System.m_Bursts = (Burst[])bursts.Clone();
            public void SetBursts(Burst[] bursts, int size) { m_System.m_Bursts = new Burst[size]; Array.Copy(bursts, m_System.m_Bursts, size); }
        }

        internal bool m_Loop = true, m_EmissionEnabled = true, m_Playing, m_Paused, m_Stopped;
        internal float m_Duration = 5f, m_SimulationSpeed = 1f, m_StartTime, m_PausedAt, m_StopTime;
        internal MinMaxCurve m_StartLifetime = 5f, m_StartDelay = 0f, m_StartSpeed = 5f, m_StartSize = 1f, m_Rate = 10f;
        internal MinMaxGradient m_StartColor = Color.white;
        internal int m_MaxParticles = 1000;
        internal ParticleSystemSimulationSpace m_Space;
        internal Burst[] m_Bursts = new Burst[0];

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        float Elapsed => ((m_Paused ? m_PausedAt : Time.time) - m_StartTime) * m_SimulationSpeed;
        float Span => m_StartDelay.constantMax + m_Duration + m_StartLifetime.constantMax;
        bool Emitting => m_Playing && !m_Stopped && (m_Loop || Elapsed < m_StartDelay.constantMax + m_Duration);
        public bool isPlaying => Emitting && !m_Paused;
        public bool isPaused => m_Paused;
        public float time { get => m_Playing ? Elapsed : 0f; set => m_StartTime = Time.time - value / Math.Max(m_SimulationSpeed, 1e-6f); }
        /// <summary>
        /// Reports 1 while emitting and 0 otherwise, not the number of live particles Unity counts.
        /// </summary>
        public int particleCount => isPlaying ? 1 : 0;
        [Obsolete] public bool loop { get => m_Loop; set => m_Loop = value; }
        [Obsolete] public float duration => m_Duration;
        [Obsolete] public float startLifetime { get => m_StartLifetime.constantMax; set => m_StartLifetime = value; }
        [Obsolete] public float startDelay { get => m_StartDelay.constantMax; set => m_StartDelay = value; }
        [Obsolete] public Color startColor { get => m_StartColor.color; set => m_StartColor = value; }
        [Obsolete] public float playbackSpeed { get => m_SimulationSpeed; set => m_SimulationSpeed = value; }
        [Obsolete] public bool enableEmission { get => m_EmissionEnabled; set => m_EmissionEnabled = value; }

        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren))
            {
                if (p.m_Paused) { p.m_StartTime += Time.time - p.m_PausedAt; p.m_Paused = false; }
                else if (!p.Emitting) { p.m_Playing = true; p.m_Stopped = false; p.m_StartTime = Time.time; }
            }
        }
        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Systems(withChildren))
            {
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Playing = false;
                else if (p.Emitting) { p.m_Stopped = true; p.m_StopTime = Time.time; }
                p.m_Paused = false;
            }
        }
        public void Pause(bool withChildren = true) { foreach (var p in Systems(withChildren)) if (!p.m_Paused) { p.m_Paused = true; p.m_PausedAt = Time.time; } }
        public void Clear(bool withChildren = true) { foreach (var p in Systems(withChildren)) if (p.m_Stopped) p.m_Playing = false; }
        /// <summary>
        /// Emits nothing and changes no state here; Unity spawns count particles at once.
        /// </summary>
        public void Emit(int count) { }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren)
        {
            foreach (var p in Systems(withChildren))
                if (p.m_Playing && (p.m_Stopped ? Time.time - p.m_StopTime < p.m_StartLifetime.constantMax : p.m_Loop || p.Elapsed < p.Span)) return true;
            return false;
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
    }

    public sealed class AudioSource : Behaviour
    {
        float m_StartTime; bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float time { get => m_Playing ? Time.time - m_StartTime : 0f; set => m_StartTime = Time.time - value; }
        public bool isPlaying => m_Playing && (loop || clip != null && Time.time - m_StartTime < clip.length);
        public void Play() { m_Playing = true; m_StartTime = Time.time; }
        /// <summary>
        /// The delay is ignored and playback starts at once; Unity waits that many samples first.
        /// </summary>
        public void Play(ulong delay) => Play();
        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged here, where Unity plays the clip on top of
        /// whatever is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() => m_Playing = false;
        /// <summary>
        /// Pause here is the same as Stop, so time reads 0 afterwards; Unity keeps the playback
        /// position.
        /// </summary>
        public void Pause() => m_Playing = false;
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
