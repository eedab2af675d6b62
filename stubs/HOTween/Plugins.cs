// Stand-in for HOTween v1 (Holoville.HOTween.Plugins): a tweened property or field found by reflection (numbers,
// vectors, colours, rects, rotations as Euler angles, strings) and the Vector3 path plugin.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Plugins.Core
{
    public abstract class ABSTweenPlugin
    {
        internal bool isRelative;
        internal abstract void Startup(object current);
        internal abstract object Evaluate(float e);
        internal abstract ABSTweenPlugin Copy();
    }
}

namespace Holoville.HOTween.Plugins
{
    public class PlugVector3Path : ABSTweenPlugin
    {
        readonly Vector3[] path;
        readonly PathType pathType;
        bool closed;
        // Orientation (OrientToPath/LookAt) is kept as state: nothing is drawn, and positions are what the game reads.
        internal bool orientToPath;
        internal Vector3? lookAtPoint;
        List<Vector3> points;
        float[] lengths;

        public PlugVector3Path(Vector3[] p_path, PathType p_type = PathType.Curved) : this(p_path, false, p_type) { }
        public PlugVector3Path(Vector3[] p_path, bool p_isRelative, PathType p_type = PathType.Curved) { path = p_path; isRelative = p_isRelative; pathType = p_type; }

        public PlugVector3Path ClosePath() { closed = true; return this; }
        /// <summary>
        /// Neither this nor LookAt ever turns the target in this stub, unlike HOTween, which
        /// rotates the tweened transform to face along the path or toward the given point.
        /// </summary>
        public PlugVector3Path OrientToPath() { orientToPath = true; return this; }
        public PlugVector3Path LookAt(Vector3 worldPosition) { lookAtPoint = worldPosition; return this; }

        internal override ABSTweenPlugin Copy() => new PlugVector3Path(path, isRelative, pathType) { closed = closed, orientToPath = orientToPath, lookAtPoint = lookAtPoint };

        // The path starts at the current value; relative waypoints are offsets from it.
        internal override void Startup(object current)
        {
            var start = (Vector3)current;
            points = new List<Vector3> { start };
            foreach (var p in path) points.Add(isRelative ? start + p : p);
            if (closed) points.Add(start);
            int segments = points.Count - 1, steps = pathType == PathType.Curved ? 16 : 1;
            lengths = new float[segments + 1];
            for (int s = 0; s < segments; s++)
            {
                float len = 0; Vector3 prev = Point(s, 0);
                for (int k = 1; k <= steps; k++) { var q = Point(s, k / (float)steps); len += Vector3.Distance(prev, q); prev = q; }
                lengths[s + 1] = lengths[s] + len;
            }
        }

        Vector3 Ctrl(int i)
        {
            int n = points.Count;
            if (closed && n > 2) return points[((i % (n - 1)) + (n - 1)) % (n - 1)];
            return points[Math.Clamp(i, 0, n - 1)];
        }

        // Catmull-Rom through the waypoints for Curved, straight lines for Linear.
        Vector3 Point(int s, float t)
        {
            Vector3 p1 = Ctrl(s), p2 = Ctrl(s + 1);
            if (pathType == PathType.Linear) return p1 + (p2 - p1) * t;
            Vector3 p0 = Ctrl(s - 1), p3 = Ctrl(s + 2);
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }

        // Constant speed along the path: the eased fraction is taken as a share of the path length.
        internal override object Evaluate(float e)
        {
            int segments = points.Count - 1;
            if (segments <= 0) return points[0];
            float d = Math.Clamp(e, 0f, 1f) * lengths[segments];
            int s = 0;
            while (s < segments - 1 && d > lengths[s + 1]) s++;
            float seg = lengths[s + 1] - lengths[s];
            return Point(s, seg > 0 ? (d - lengths[s]) / seg : 1f);
        }
    }
}

namespace Holoville.HOTween
{
    internal sealed class PropTween
    {
        static readonly Dictionary<(Type, string), MemberInfo> members = new Dictionary<(Type, string), MemberInfo>();
        public readonly string name;
        readonly object value;
        readonly bool relative;
        MemberInfo member;
        Type type;
        object from, to;

        public PropTween(string name, object value, bool relative) { this.name = name; this.value = value; this.relative = relative; }
        public PropTween Copy() => new PropTween(name, value is ABSTweenPlugin p ? p.Copy() : value, relative);

        static MemberInfo Find(Type t, string name)
        {
            if (members.TryGetValue((t, name), out var m)) return m;
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var c = t; c != null && m == null; c = c.BaseType)
            {
                var p = c.GetProperty(name, f);
                m = p != null && p.CanWrite && p.GetIndexParameters().Length == 0 ? p : c.GetField(name, f);
            }
            return members[(t, name)] = m;
        }

        object Get(object target) => member is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)member).GetValue(target);
        void Set(object target, object v) { if (member is PropertyInfo p) p.SetValue(target, v); else ((FieldInfo)member).SetValue(target, v); }

        // Reads the start value; false when the target has no such property or field (the property is then skipped).
        public bool Startup(object target)
        {
            member = Find(target.GetType(), name);
            if (member == null) { Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property or field named \"" + name + "\""); return false; }
            type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
            object cur = Get(target);
            if (value is ABSTweenPlugin plug) { plug.Startup(cur); return true; }
            if (type == typeof(Quaternion)) cur = ((Quaternion)cur).eulerAngles;
            object end = Convert(value);
            if (relative) end = Add(cur, end);
            from = cur;
            to = end;
            return true;
        }

        object Convert(object v)
        {
            if (type == typeof(Quaternion)) return v is Quaternion q ? q.eulerAngles : (Vector3)v;
            if (type == typeof(float)) return System.Convert.ToSingle(v);
            if (type == typeof(double)) return System.Convert.ToDouble(v);
            if (type == typeof(int)) return System.Convert.ToInt32(v);
            if (type == typeof(long)) return System.Convert.ToInt64(v);
            if (type == typeof(Vector2) && v is Vector3 v3) return new Vector2(v3.x, v3.y);
            if (type == typeof(Vector3) && v is Vector2 v2) return new Vector3(v2.x, v2.y, 0f);
            return v;
        }

        static object Add(object a, object b)
        {
            switch (a)
            {
                case float f: return f + (float)b;
                case double d: return d + (double)b;
                case int i: return i + (int)b;
                case long l: return l + (long)b;
                case Vector2 v2: return v2 + (Vector2)b;
                case Vector3 v3: return v3 + (Vector3)b;
                case Color c: return c + (Color)b;
                default: return b;
            }
        }

        static float L(float a, float b, float e) => a + (b - a) * e;

        public void Apply(object target, float e)
        {
            object v;
            if (value is ABSTweenPlugin plug) v = plug.Evaluate(e);
            else switch (from)
            {
                case float a: v = L(a, (float)to, e); break;
                case double a: v = a + ((double)to - a) * e; break;
                case int a: v = (int)Math.Round(a + ((int)to - a) * (double)e); break;
                case long a: v = (long)Math.Round(a + ((long)to - a) * (double)e); break;
                case Vector2 a: { var b = (Vector2)to; v = new Vector2(L(a.x, b.x, e), L(a.y, b.y, e)); break; }
                case Vector3 a: { var b = (Vector3)to; v = new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e)); break; }
                case Vector4 a: { var b = (Vector4)to; v = new Vector4(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e), L(a.w, b.w, e)); break; }
                case Color a: { var b = (Color)to; v = new Color(L(a.r, b.r, e), L(a.g, b.g, e), L(a.b, b.b, e), L(a.a, b.a, e)); break; }
                case Rect a: { var b = (Rect)to; v = new Rect(L(a.x, b.x, e), L(a.y, b.y, e), L(a.width, b.width, e), L(a.height, b.height, e)); break; }
                case string a:
                {
                    // Characters of the end string replace those of the start string from the left.
                    string b = (string)to ?? ""; int n = Math.Clamp((int)Math.Round(b.Length * e), 0, b.Length);
                    v = b.Substring(0, n) + (a.Length > n ? a.Substring(n) : ""); break;
                }
                default: v = e >= 1f ? to : from; break;
            }
            if (type == typeof(Quaternion) && v is Vector3 euler) v = Quaternion.Euler(euler);
            Set(target, v);
        }
    }
}
