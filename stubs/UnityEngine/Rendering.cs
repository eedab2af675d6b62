// Stand-in for the Unity engine (UnityEngine): cameras, renderers, materials, shaders, textures, sprites, meshes,
// lights, render settings. State holders that draw nothing; Camera does the real screen/viewport/world math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public enum SpriteTileMode { Continuous = 0, Adaptive = 1 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();
        public Camera() { s_All.Add(this); }
        static IEnumerable<Camera> Live() { s_All.RemoveAll(c => c.m_Destroyed); return s_All; }
        public static Camera main { get { foreach (var c in Live()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c; return null; } }
        /// <summary>
        /// Unity gives the camera that is rendering at that moment, or null outside rendering; this
        /// stub always answers with Camera.main.
        /// </summary>
        public static Camera current => main;

        /// <summary>
        /// A new Unity camera starts as perspective with orthographicSize 5. This stub starts
        /// orthographic with size 1, so code that relies on the defaults sees a different
        /// projection.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;
        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);

        // Viewport (0..1, z = distance along the view) <-> world.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((v.x * 2f - 1f) * h * aspect, (v.y * 2f - 1f) * h, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h == 0f) h = 1e-6f;
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 a = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), b = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        /// <summary>
        /// Unity returns null for a shader name it does not know. This stub makes and caches a
        /// shader for any name, so Find never returns null here.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader { m_Name = name };
            return s;
        }
        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }
        internal static string IdToName(int id) { foreach (var kv in s_Ids) if (kv.Value == id) return kv.Key; return "#" + id; }
        /// <summary>
        /// Fixed at 2000 here, whatever the shader; Unity reports the queue the shader declares.
        /// </summary>
        public int renderQueue => 2000;
    }

    public class Material : Object
    {
        internal Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; m_Name = source.m_Name; renderQueue = source.renderQueue;
            m_Props = new Dictionary<string, object>(source.m_Props);
        }
        internal override Object CloneAsset() => new Material(this) { m_Name = m_Name + "(Clone)" };
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        T Get<T>(string name, T def) => m_Props.TryGetValue(name, out var v) && v is T t ? t : def;
        /// <summary>
        /// Only properties already set on this material count here. Unity answers from the
        /// properties the shader declares, so here a fresh material has none.
        /// </summary>
        public bool HasProperty(string name) => m_Props.ContainsKey(name);
        public bool HasProperty(int id) => HasProperty(Shader.IdToName(id));
        public void SetFloat(string name, float value) => m_Props[name] = value;
        public void SetFloat(int id, float value) => SetFloat(Shader.IdToName(id), value);
        public float GetFloat(string name) => Get(name, 0f);
        public float GetFloat(int id) => GetFloat(Shader.IdToName(id));
        public void SetInt(string name, int value) => m_Props[name] = (float)value;
        public void SetInt(int id, int value) => SetInt(Shader.IdToName(id), value);
        public int GetInt(string name) => (int)Get(name, 0f);
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public void SetColor(int id, Color value) => SetColor(Shader.IdToName(id), value);
        public Color GetColor(string name) => Get(name, Color.white);
        public Color GetColor(int id) => GetColor(Shader.IdToName(id));
        public void SetVector(string name, Vector4 value) => m_Props[name] = value;
        public void SetVector(int id, Vector4 value) => SetVector(Shader.IdToName(id), value);
        public void SetTexture(string name, Texture value) => m_Props[name] = value;
        public void SetTexture(int id, Texture value) => SetTexture(Shader.IdToName(id), value);
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public Texture GetTexture(int id) => GetTexture(Shader.IdToName(id));
        /// <summary>
        /// Always -1 in this stub, as if no pass existed; Unity returns the index of the pass with
        /// that name.
        /// </summary>
        public int FindPass(string passName) => -1;
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public bool isEmpty => m_Props.Count == 0;
        public void Clear() => m_Props.Clear();
        public void SetFloat(string name, float value) => m_Props[name] = value;
        public void SetFloat(int id, float value) => SetFloat(Shader.IdToName(id), value);
        public float GetFloat(string name) => m_Props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public float GetFloat(int id) => GetFloat(Shader.IdToName(id));
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public void SetColor(int id, Color value) => SetColor(Shader.IdToName(id), value);
        public void SetVector(string name, Vector4 value) => m_Props[name] = value;
        public void SetVector(int id, Vector4 value) => SetVector(Shader.IdToName(id), value);
        public void SetTexture(string name, Texture value) => m_Props[name] = value;
        public void SetTexture(int id, Texture value) => SetTexture(Shader.IdToName(id), value);
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        MaterialPropertyBlock m_Block;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's isVisible is true only while some camera sees the renderer. Here it only checks
        /// enabled and active in hierarchy.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Always a zero-size box at the object's position; Unity gives the world bounds of the
        /// drawn geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
        public Material material
        {
            get
            {
                if (!m_Instanced) { Instance(); m_Instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }
        public Material[] materials
        {
            get { if (!m_Instanced) { Instance(); m_Instanced = true; } return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
        }
        void Instance()
        {
            if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) { m_Name = "Default-Material" } };
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = (Material)m_Materials[i].CloneAsset();
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
        public SpriteTileMode tileMode { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public Color startColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh mesh { get => m_Mesh ?? (m_Mesh = new Mesh()); set => m_Mesh = value; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height; format = textureFormat;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }
        static Texture2D Filled(Color c) { var t = new Texture2D(4, 4); for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = c; return t; }
        /// <summary>
        /// Does nothing here; Unity uploads the pixel changes to the graphics card.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        public bool Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; return true; }
        /// <summary>
        /// Unity decodes PNG or JPG data and resizes the texture to match. This stub only returns
        /// true for non-empty data and leaves size and pixels unchanged.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public int depth { get; set; }
        /// <summary>
        /// Each call makes a new texture here; Unity may hand back a pooled one from an earlier
        /// ReleaseTemporary.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height, depthBuffer);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { if ((object)temp != null) temp.m_Destroyed = true; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
    }


    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; }
    }

}
