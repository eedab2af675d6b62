// Stand-in for the Spine 3.7 runtime (spine-csharp + spine-unity): no skeleton is posed or drawn; animations are named
// entries on tracks that run for a set time on the frame clock and raise Complete.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    // Types named by the Spine interfaces kept in the game tree; the game itself uses none of their members.
    public class ExposedList<T> { }
    public class Event { }
    public class AtlasPage { }
    public class RegionAttachment { }
    public class MeshAttachment { }
    public class BoundingBoxAttachment { }
    public class PathAttachment { }
    public class PointAttachment { }
    public class ClippingAttachment { }

    public class Skin
    {
        internal readonly string name;
        internal Skin(string name) { this.name = name; }
    }

    public class Skeleton
    {
        internal Skin skin;
        /// <summary>
        /// Any skin name is accepted here; the spine-csharp SetSkin throws when the skeleton data
        /// has no skin of that name.
        /// </summary>
        public void SetSkin(string skinName) => skin = new Skin(skinName);
    }

    public class TrackEntry
    {
        internal string name;
        internal float duration, trackTime, startAt;
        internal int completedLoops;
        internal TrackEntry next;
        public bool Loop { get; set; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;
        public float TimeScale { get; set; } = 1f;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly Spine.Unity.SkeletonDataAsset data;

        public AnimationState(Spine.Unity.SkeletonDataAsset data) { this.data = data; }

        /// <summary>
        /// A name missing from the data asset, or any name when there is no asset, runs for
        /// DefaultDuration here, whereas the real SetAnimation throws for an animation the skeleton
        /// data does not have.
        /// </summary>
        TrackEntry NewEntry(string name, bool loop) => new TrackEntry { name = name, Loop = loop, duration = data != null ? data.Duration(name) : Spine.Unity.SkeletonDataAsset.DefaultDuration };

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            return tracks[trackIndex] = NewEntry(animationName, loop);
        }

        // A queued entry starts once the last one has run for `delay` seconds, or, for delay <= 0, at the end of its
        // (current) pass plus delay.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var last = tracks[trackIndex];
            if (last == null) { var first = SetAnimation(trackIndex, animationName, loop); first.trackTime = -System.Math.Max(delay, 0f); return first; }
            while (last.next != null) last = last.next;
            var entry = NewEntry(animationName, loop);
            float pass = last.Loop && last.duration > 0 ? last.duration * (1 + (int)(System.Math.Max(last.trackTime, 0f) / last.duration)) : last.duration;
            entry.startAt = delay > 0 ? delay : System.Math.Max(pass + delay, 0f);
            last.next = entry;
            return entry;
        }

        public void ClearTracks() => tracks.Clear();

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var e = tracks[i];
                if (e == null) continue;
                e.trackTime += delta;
                if (e.trackTime >= 0 && e.duration > 0)
                {
                    int passes = (int)(e.trackTime / e.duration);
                    if (!e.Loop && passes > 1) passes = 1;
                    while (e.completedLoops < passes) { e.completedLoops++; Complete?.Invoke(e); if (tracks.Count <= i || tracks[i] != e) break; }
                }
                else if (e.trackTime >= 0 && e.completedLoops == 0) { e.completedLoops = 1; Complete?.Invoke(e); }
                if (tracks.Count > i && tracks[i] == e && e.next != null && e.trackTime >= e.next.startAt)
                {
                    tracks[i] = e.next;
                    e.next.trackTime = e.trackTime - e.next.startAt;
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class MeshGenerator { }

    // Lengths of the skeleton's named animations in seconds; a name not listed runs for DefaultDuration.
    public class SkeletonDataAsset : ScriptableObject
    {
        public const float DefaultDuration = 1f;
        public string[] animationNames = new string[0];
        public float[] animationDurations = new float[0];
        internal float Duration(string name)
        {
            int i = System.Array.IndexOf(animationNames, name);
            return i >= 0 && i < animationDurations.Length ? animationDurations[i] : DefaultDuration;
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        internal Skeleton skeleton;
        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

        public virtual void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite) return;
            skeleton = new Skeleton();
        }

        public virtual void Awake() => Initialize(false);
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        Spine.AnimationState animationState;
        public Spine.AnimationState state { get { Initialize(false); return animationState; } }
        public Spine.AnimationState AnimationState => state;

        public override void Initialize(bool overwrite)
        {
            if (animationState != null && !overwrite) return;
            base.Initialize(overwrite);
            animationState = new Spine.AnimationState(skeletonDataAsset);
        }

        public void ClearState() => animationState?.ClearTracks();

        void Update() => state.Update(Time.deltaTime);
    }
}
