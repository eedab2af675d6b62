// Stand-in for the Unity engine (UnityEngine): Resources.Load, AssetBundle, Caching. Art is not in the tree: a load
// returns a plain prefab read from a text file, or else a blank placeholder object of the requested type.
//
// Prefab text format: 002_Spine/Resources/<path>.txt for Resources.Load("<path>"). One line per object, parents first:
//   main : cs_main, AudioSource        object path ':' component type names (comma separated; simple or full names)
//   main/Camera/MessageBox_Root        an object with no components (the ':' part may be left out)
//   -main/popup : UIPanel              a leading '-' makes the object start inactive
//     UILabel.text = Hello             an indented line sets a field or property of a component on the object above
//     cs_main.m_box = @main/popup      '@path' is the object at that path, or its component of the member's type
//     cs_main.m_items = @main/a, @main/b   arrays and List<> take comma-separated values
//     cs_x.m_switch.Targets = @main/a      a member of a [Serializable] plain class field (the field's instance is made)
//     UITweener.onFinished = @main/popup : cs_x.Close   '@path : Type.Method' is that method of the component there (for
//                                                    a value type made from a component and a method name, e.g. EventDelegate)
//   Values: text as is, numbers, true/false, enum names, vectors and colours as "1,2,3", a constant as Type.NAME.
//   '#' starts a comment line.
//   The first line's object is the root; a path's missing parents are created. A file with no object line (only
//   comments) makes Resources.Load return null: that asset does not exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_Text; readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = System.Text.Encoding.UTF8.GetBytes(m_Text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; m_Text = System.Text.Encoding.UTF8.GetString(bytes); }
        public string text => m_Text;
        public byte[] bytes => m_Bytes;
        public override string ToString() => m_Text;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public static class Resources
    {
        internal static string s_Root;
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static string Root
        {
            get
            {
                if (s_Root != null) return s_Root;
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "002_Spine", "Resources");
                        if (Directory.Exists(p)) return s_Root = p;
                    }
                return s_Root = Path.Combine(Directory.GetCurrentDirectory(), "002_Spine", "Resources");
            }
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            if (s_Cache.TryGetValue(key, out var o) && o) return o;
            string file = Path.Combine(Root, path.Replace('\\', '/') + ".txt");
            if (File.Exists(file))
                o = systemTypeInstance == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : PrefabText.Read(file, path);
            if (o != null && !systemTypeInstance.IsInstanceOfType(o))
            {
                var go = o as GameObject;
                o = go != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
            }
            // A prefab text that names no object says the asset is absent (code that probes numbered assets stops there).
            if (o == null && !File.Exists(file)) o = Placeholder(systemTypeInstance, path);
            s_Cache[key] = o;
            return o;
        }
        internal static Object Placeholder(Type type, string path)
        {
            string n = Path.GetFileName(path ?? "");
            if (type == typeof(Object) || type == typeof(GameObject)) return PrefabText.Asset(new GameObject(n));
            if (typeof(Component).IsAssignableFrom(type)) return PrefabText.Asset(new GameObject(n)).AddComponent(type);
            if (type.IsAbstract) return null;
            var o = type == typeof(Texture2D) ? new Texture2D(2, 2) : type == typeof(Material) ? new Material((Shader)null) : (Object)Activator.CreateInstance(type, true);
            o.name = n;
            return o;
        }
    }

    static class PrefabText
    {
        static Dictionary<string, Type> s_Types;
        internal static Type FindType(string name)
        {
            if (s_Types == null)
            {
                s_Types = new Dictionary<string, Type>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types)
                        if (typeof(Component).IsAssignableFrom(t))
                        {
                            if (t.FullName != null) s_Types[t.FullName] = t;
                            if (!s_Types.ContainsKey(t.Name) || a == typeof(Object).Assembly) s_Types[t.Name] = t;
                        }
                }
            }
            return s_Types.TryGetValue(name, out var r) ? r : null;
        }

        internal static GameObject Asset(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.m_IsAsset = true;
            return go;
        }

        public static GameObject Read(string file, string resourcePath)
        {
            var objects = new Dictionary<string, GameObject>();
            var sets = new List<(GameObject go, string type, string member, string value)>();
            GameObject root = null, current = null;
            foreach (var raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (char.IsWhiteSpace(raw[0]) && current != null)
                {
                    int eq = line.IndexOf('='), dot = line.IndexOf('.');
                    if (eq > 0 && dot > 0 && dot < eq) sets.Add((current, line.Substring(0, dot).Trim(), line.Substring(dot + 1, eq - dot - 1).Trim(), line.Substring(eq + 1).Trim()));
                    else Debug.LogWarning(file + ": cannot read '" + line + "'");
                    continue;
                }
                bool inactive = line.StartsWith("-");
                if (inactive) line = line.Substring(1).Trim();
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('/');
                current = Get(objects, path, ref root);
                if (current == null) { Debug.LogWarning(file + ": '" + path + "' is not under the root"); continue; }
                if (inactive) current.m_ActiveSelf = false;
                if (colon >= 0)
                    foreach (var tn in line.Substring(colon + 1).Split(','))
                    {
                        string n = tn.Trim();
                        if (n.Length == 0) continue;
                        Type t = FindType(n);
                        if (t == null) { Debug.LogWarning(file + ": unknown component type " + n); continue; }
                        if (current.GetComponent(t) == null) current.AddComponent(t);
                    }
            }
            if (root == null) return null;
            foreach (var s in sets)
            {
                Component c = s.go.GetComponent(s.type);
                if (c == null) { Debug.LogWarning(file + ": no " + s.type + " on " + s.go.name); continue; }
                Assign(c, s.member, s.value, objects, file);
            }
            return root;
        }

        static GameObject Get(Dictionary<string, GameObject> objects, string path, ref GameObject root)
        {
            if (objects.TryGetValue(path, out var go)) return go;
            int i = path.LastIndexOf('/');
            GameObject parent = null;
            if (i >= 0) { parent = Get(objects, path.Substring(0, i), ref root); if (parent == null) return null; }
            else if (root != null) return null;
            go = new GameObject(i < 0 ? path : path.Substring(i + 1));
            go.m_IsAsset = true;
            if (parent != null) { go.transform.m_Parent = parent.transform; parent.transform.m_Children.Add(go.transform); }
            else root = go;
            return objects[path] = go;
        }

        static void Assign(object c, string member, string value, Dictionary<string, GameObject> objects, string file)
        {
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            int nested = member.IndexOf('.');
            if (nested > 0)
            {
                // A member of a serialized plain class field: the field holds an instance, as Unity's serializer makes it.
                FieldInfo nf = c.GetType().GetField(member.Substring(0, nested), F);
                if (nf == null) { Debug.LogWarning(file + ": " + c.GetType().Name + " has no member " + member); return; }
                object inner = nf.GetValue(c) ?? Activator.CreateInstance(nf.FieldType, true);
                Assign(inner, member.Substring(nested + 1), value, objects, file);
                nf.SetValue(c, inner);
                return;
            }
            FieldInfo f = null; PropertyInfo p = null;
            for (Type t = c.GetType(); t != null && f == null && p == null; t = t.BaseType)
            {
                f = t.GetField(member, F | BindingFlags.DeclaredOnly);
                if (f == null) p = t.GetProperty(member, F | BindingFlags.DeclaredOnly);
            }
            Type mt = f?.FieldType ?? p?.PropertyType;
            if (mt == null) { Debug.LogWarning(file + ": " + c.GetType().Name + " has no member " + member); return; }
            try
            {
                object v;
                Type et = mt.IsArray ? mt.GetElementType() : mt.IsGenericType && mt.GetGenericTypeDefinition() == typeof(List<>) ? mt.GetGenericArguments()[0] : null;
                if (et != null)
                {
                    var parts = value.Length == 0 ? new string[0] : value.Split(',').Select(x => x.Trim()).ToArray();
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                    foreach (var part in parts) list.Add(Parse(et, part, objects));
                    if (mt.IsArray) { var a = Array.CreateInstance(et, list.Count); list.CopyTo(a, 0); v = a; } else v = list;
                }
                else v = Parse(mt, value, objects);
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
            }
            catch (Exception e) { Debug.LogWarning(file + ": " + c.GetType().Name + "." + member + " = " + value + ": " + e.Message); }
        }

        static object Parse(Type t, string s, Dictionary<string, GameObject> objects)
        {
            if (s.StartsWith("@"))
            {
                string target = s.Substring(1), method = null;
                int colon = target.IndexOf(':');
                if (colon >= 0) { method = target.Substring(colon + 1).Trim(); target = target.Substring(0, colon); }
                if (!objects.TryGetValue(target.Trim().Trim('/'), out var go)) throw new ArgumentException("no object " + s);
                if (method != null)
                {
                    int dot = method.LastIndexOf('.');
                    Component target2 = dot > 0 ? go.GetComponent(method.Substring(0, dot)) : null;
                    if (target2 == null) throw new ArgumentException("no component for " + s);
                    return Activator.CreateInstance(t, target2, method.Substring(dot + 1));
                }
                if (t.IsAssignableFrom(typeof(GameObject))) return go;
                return go.GetComponent(t) ?? throw new ArgumentException("no " + t.Name + " on " + s);
            }
            var inv = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            float[] n() => s.Split(',').Select(x => float.Parse(x.Trim(), inv)).ToArray();
            if (t == typeof(Vector2)) { var a = n(); return new Vector2(a[0], a[1]); }
            if (t == typeof(Vector3)) { var a = n(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0f); }
            if (t == typeof(Color)) { var a = n(); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1f); }
            int cd = s.LastIndexOf('.');
            if (cd > 0 && char.IsLetter(s[0]))
            {
                Type owner = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(s.Substring(0, cd))).FirstOrDefault(x => x != null);
                FieldInfo c = owner?.GetField(s.Substring(cd + 1), BindingFlags.Public | BindingFlags.Static);
                if (c != null) return Convert.ChangeType(c.GetValue(null), t, inv);
            }
            return Convert.ChangeType(s, t, inv);
        }
    }

    public struct Hash128
    {
        readonly string m_Value;
        public Hash128(string value) { m_Value = value; }
        public bool isValid => !string.IsNullOrEmpty(m_Value);
        /// <summary>
        /// Gives back the string the hash was made from, not the 32 hex digits that Unity prints
        /// for a hash value.
        /// </summary>
        public override string ToString() => m_Value ?? "00000000000000000000000000000000";
        public override int GetHashCode() => ToString().GetHashCode();
        public override bool Equals(object o) => o is Hash128 h && h.ToString() == ToString();
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }


    // A bundle holds no art here: each asset asked for is a blank placeholder (or the prefab text of that name).
    public class AssetBundle : Object
    {
        internal readonly List<string> m_Names = new List<string>();
        public string[] GetAllAssetNames() => m_Names.ToArray();
        /// <summary>
        /// With no names recorded, this answers true for any name; Unity answers true only for
        /// assets the bundle really holds.
        /// </summary>
        public bool Contains(string name) => m_Names.Count == 0 || m_Names.Contains(name);
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        /// <summary>
        /// A manifest request gets a new empty manifest. Any other name goes to Resources.Load with
        /// its extension dropped, so the result is a prefab text, a placeholder or null, never
        /// content from the bundle as in Unity.
        /// </summary>
        public Object LoadAsset(string name, Type type) => type == typeof(AssetBundleManifest) ? new AssetBundleManifest() : Resources.Load(Path.ChangeExtension(name, null), type);
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        /// <summary>
        /// The asset is loaded synchronously before the request is returned; Unity loads it in the
        /// background over later frames.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var r = new AssetBundleRequest { m_Asset = LoadAsset(name, type) };
            r.Complete();
            return r;
        }
        /// <summary>
        /// Only marks the bundle destroyed, whatever the argument; in Unity, true also destroys the
        /// objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => m_Destroyed = true;
    }

    public class AssetBundleManifest : Object
    {
        /// <summary>
        /// Always empty here; Unity lists every bundle named in the manifest.
        /// </summary>
        public string[] GetAllAssetBundles() => new string[0];
        /// <summary>
        /// Builds the hash from the bundle name, so it never changes with content, unlike Unity's
        /// hash of the built bundle.
        /// </summary>
        public Hash128 GetAssetBundleHash(string assetBundleName) => new Hash128(assetBundleName);
    }

    public static class Caching
    {
        static readonly HashSet<string> s_Cached = new HashSet<string>();
        internal static void Add(string url, Hash128 hash) => s_Cached.Add(url + "#" + hash);
        /// <summary>
        /// Always true here; Unity reports whether its cache system has finished starting up.
        /// </summary>
        public static bool ready => true;
        public static bool CleanCache() { s_Cached.Clear(); return true; }
        /// <summary>
        /// Only matches a key added through Add, whose part after '#' is a hash's text, so a
        /// version number matches only when that text equals it; Unity checks its download cache.
        /// </summary>
        public static bool IsVersionCached(string url, int version) => s_Cached.Contains(url + "#" + version);
    }
}
