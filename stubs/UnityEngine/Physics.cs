// Stand-in for the Unity engine (UnityEngine): colliders, Rigidbody (state holders), LayerMask (a name table),
// and Physics.Raycast against the enabled box and sphere colliders of active objects (real geometry, no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Physics.Raycast walks every active scene object whose layer is in the mask and asks each
    /// enabled collider for its own ray test, keeping the hits sorted by distance. LayerMask only
    /// maps names to layer numbers.
    /// </summary>
    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
        // Layers have no project settings here: a new name takes the next free user layer (8..31).
        public static int NameToLayer(string layerName)
        {
            int i = s_Names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            while (s_Names.Count < 8) s_Names.Add("");
            if (s_Names.Count >= 32) return -1;
            s_Names.Add(layerName);
            return s_Names.Count - 1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }


    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        // Returns the distance along the ray in world units, or -1.
        internal virtual float Intersect(Ray ray, out Vector3 normal) { normal = Vector3.zero; return -1f; }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float d = Intersect(ray, out Vector3 n);
            if (d < 0f || d > maxDistance) return false;
            hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = n };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
        internal override float Intersect(Ray ray, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 o = transform.InverseTransformPoint(ray.origin), e = transform.InverseTransformPoint(ray.GetPoint(1f)), d = e - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return -1f; continue; }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            if (tmax < 0f) return -1f;
            // A ray that starts inside the box hits at distance 0, and one that starts inside a
            // sphere reports its far-side exit, whereas Unity ignores colliders that contain the
            // ray's origin.
            float hit = Math.Max(tmin, 0f);
            Vector3 ln = Vector3.zero; ln[axis] = d[axis] > 0 ? -1f : 1f;
            normal = transform.TransformDirection(ln);
            return hit;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2f);
        internal override float Intersect(Ray ray, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            if (disc < 0f) return -1f;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) t = -b + (float)Math.Sqrt(disc);
            if (t < 0f) return -1f;
            normal = (ray.GetPoint(t) - c).normalized;
            return t;
        }
    }

    /// <summary>
    /// Raycasts never hit a capsule here, because it keeps the base test that returns -1, unlike
    /// Unity.
    /// </summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
    }


    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in PlayerLoopHost.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.m_Layer)) == 0) continue;
                foreach (var c in go.m_Components)
                    if (c is Collider col && col.enabled && col.Raycast(ray, out var h, maxDistance)) hits.Add(h);
            }
            // Unity returns RaycastAll hits in no set order; here they always come nearest first.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        /// <summary>
        /// The q argument is ignored and no collider here can be a trigger, whereas in Unity this
        /// argument decides whether triggers are hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => RaycastAll(ray, maxDistance, layerMask).Length > 0;
    }
}
