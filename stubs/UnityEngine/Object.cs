// Stand-in for the Unity engine (UnityEngine): Object with the destroyed-object null test, Instantiate (deep copy
// of the object tree, serialized fields copied, inner references remapped), Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Identity is a per-object counter id, and equality, == and the bool conversion treat a
    /// destroyed object as equal to null. Instantiate hands everything to Cloner. Cloner maps each
    /// source object to its copy, so that copying fields can redirect references into the new tree
    /// before the clone is activated.
    /// </summary>
    public class Object
    {
        static int s_nextId;
        internal static int NextId() => ++s_nextId;
        internal int m_InstanceID = NextId();
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";
        public int GetInstanceID() => m_InstanceID;
        internal virtual Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceID = NextId();
            copy.m_Name = m_Name + "(Clone)";
            return copy;
        }
        public override int GetHashCode() => m_InstanceID;
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Compare(this, other as Object);
        }
        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;
        static bool Compare(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
            if (a.m_Destroyed && b.m_Destroyed) return true;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) => Compare(a, b);
        public static bool operator !=(Object a, Object b) => !Compare(a, b);
        public static implicit operator bool(Object o) => Alive(o);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            PlayerLoopHost.QueueDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) => PlayerLoopHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The flag is set on the root of the object's tree, whereas Unity accepts only a root
            // object and leaves a child unmarked with a warning.
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in PlayerLoopHost.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.m_Components)
                        if (c is T t) return t;
            return null;
        }
    }

    public class ScriptableObject : Object { }

    // Instantiate: copies the GameObject tree; a component gets its serialized fields (public or [SerializeField],
    // not [NonSerialized]) copied, engine stand-in types all their fields; references into the copied tree are
    // remapped to the copies; [Serializable] plain classes, arrays and List<> are copied deeply.
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An object outside a GameObject tree, such as a ScriptableObject, becomes a shallow
            // memberwise copy that shares its reference fields with the original, whereas Unity
            // copies its serialized data.
            if (srcGo == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, map);
            root.m_Name = srcGo.m_Name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            Transform t = root.transform, st = srcGo.transform;
            if (parent != null)
            {
                if (position.HasValue) { t.SetParent(parent, false); t.position = position.Value; t.rotation = rotation.Value; }
                else if (worldSpace) { t.SetParent(parent, false); t.position = st.position; t.rotation = st.rotation; }
                else t.SetParent(parent, false);
            }
            else if (position.HasValue) { t.localPosition = position.Value; t.localRotation = rotation.Value; }
            PlayerLoopHost.Activate(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_Name);
            go.m_ActiveSelf = src.m_ActiveSelf; go.m_Layer = src.m_Layer; go.m_Tag = src.m_Tag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.m_Children)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cg.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type type)
        {
            if (s_fields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && (f.IsInitOnly || f.IsNotSerialized)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            s_fields[type] = list;
            return list;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalRotation = st.m_LocalRotation; dt.m_LocalScale = st.m_LocalScale;
                return;
            }
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            foreach (var f in Fields(src.GetType()))
            {
                var v = CopyValue(f.GetValue(src), map, 0);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static readonly object Skip = new object();
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return v;
            if (depth > 8) return Skip;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) na.SetValue(e, i); }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { var c = CopyValue(e, map, depth + 1); nl.Add(c == Skip ? null : c); }
                return nl;
            }
            // Only [Serializable] classes from the stub's own assembly are deep-copied here. Such
            // classes from any other assembly come back as Skip, which leaves the clone's field at
            // its constructor value, whereas Unity copies serializable classes from any assembly.
            if (t.IsSerializable && t.Assembly == typeof(Object).Assembly && !(v is Delegate) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var n = Activator.CreateInstance(t, true);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly) { var c = CopyValue(f.GetValue(v), map, depth + 1); if (c != Skip) f.SetValue(n, c); }
                return n;
            }
            return Skip;
        }
    }
}
