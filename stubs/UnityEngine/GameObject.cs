// Stand-in for the Unity engine (UnityEngine): GameObject with components, tags, layer, active state and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_DontDestroy, m_IsAsset;
        internal int m_Layer;
        internal string m_Tag = "Untagged";
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name ?? "";
            m_Transform = new Transform();
            Attach(m_Transform);
            PlayerLoopHost.Register(this);
        }

        internal void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored, unlike Unity, which rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws when the tag is not defined.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        /// <summary>
        /// Plain string comparison: an undefined tag simply gives false, where Unity reports an
        /// error.
        /// </summary>
        public bool CompareTag(string tag) => m_Tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_IsAsset && !m_Destroyed && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (now && !was) PlayerLoopHost.Activate(this);
            else if (was && !now) PlayerLoopHost.Deactivate(this);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) PlayerLoopHost.ActivateBehaviour(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal static bool Matches(Type t, string typeName)
        {
            for (; t != null; t = t.BaseType) if (t.Name == typeName || t.FullName == typeName) return true;
            return false;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (Matches(c.GetType(), type)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public Component[] GetComponents(Type type) => Collect<Component>(type, false, false, false).ToArray();
        public T[] GetComponents<T>() => Collect<T>(typeof(T), false, false, false).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Collect<T>(typeof(T), false, false, false)); }
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            // An inactive object still gives its own component (the login window reads the panel of an object it has just hidden).
            if (!includeInactive && !activeInHierarchy) return GetComponent(type);
            var l = Collect<Component>(type, true, includeInactive, true);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type type) => Collect<Component>(type, true, false, false).ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Collect<Component>(type, true, includeInactive, false).ToArray();
        public T[] GetComponentsInChildren<T>() => Collect<T>(typeof(T), true, false, false).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(typeof(T), true, includeInactive, false).ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(Collect<T>(typeof(T), true, includeInactive, false)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
                if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (Transform t = transform; t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.m_Components) if (c is T x) l.Add(x);
            return l.ToArray();
        }

        List<T> Collect<T>(Type type, bool children, bool includeInactive, bool first)
        {
            var l = new List<T>();
            CollectInto(this, type, children, includeInactive, first, l);
            return l;
        }
        static void CollectInto<T>(GameObject go, Type type, bool children, bool includeInactive, bool first, List<T> l)
        {
            if (children && !includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_Components)
                if (type.IsInstanceOfType(c)) { l.Add((T)(object)c); if (first) return; }
            if (!children) return;
            foreach (var t in go.transform.m_Children.ToArray())
            {
                CollectInto(t.gameObject, type, true, includeInactive, first, l);
                if (first && l.Count > 0) return;
            }
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!PlayerLoopHost.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform t = transform; t != null; t = t.m_Parent) any |= PlayerLoopHost.SendMessageTo(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            if (!go.activeInHierarchy) return false;
            bool any = PlayerLoopHost.SendMessageTo(go, methodName, parameter);
            foreach (var t in go.transform.m_Children.ToArray()) any |= Broadcast(t.gameObject, methodName, parameter);
            return any;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string rootName = i < 0 ? path : path.Substring(0, i);
                foreach (var go in PlayerLoopHost.SceneObjects())
                    if (go.transform.m_Parent == null && go.m_Name == rootName)
                    {
                        Transform t = i < 0 ? go.transform : go.transform.Find(path.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in PlayerLoopHost.SceneObjects())
                if (go.m_Name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag just returns null here, unlike Unity, which throws for a tag that
            // is not defined.
            foreach (var go in PlayerLoopHost.SceneObjects()) if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
