/*
 * Holds a scene's lightmap mode, fog settings and a list of lightmap texture pairs as serialized
 * Inspector data for other code to read. The component applies none of these values itself. The
 * lightmap mode and the textures are read-only through their properties, while each fog value can
 * also be overwritten at runtime.
 */
using UnityEngine;

namespace Game.Core.Scene
{
    public sealed class SceneRenderSettingConfig : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private UnityEngine.LightmapsMode _mode;
        [UnityEngine.SerializeField]
        private bool _fog;
        [UnityEngine.SerializeField]
        private UnityEngine.Color _fogColor;
        [UnityEngine.SerializeField]
        private UnityEngine.FogMode _fogMode;
        [UnityEngine.SerializeField]
        private float _fogDensity;
        [UnityEngine.SerializeField]
        private float _fogStartDistance;
        [UnityEngine.SerializeField]
        private float _fogEndDistance;

        /// <summary>
        /// Starts as an empty array rather than null, so Textures can be iterated even when nothing
        /// has been assigned.
        /// </summary>
        [UnityEngine.SerializeField]
        private LightmapTexture[] _textures = new LightmapTexture[0];

        public UnityEngine.LightmapsMode Mode
        {
            get { return _mode; }
        }

        public LightmapTexture[] Textures
        {
            get { return _textures; }
        }

        public bool Fog
        {
            get { return _fog; }
            set { _fog = value; }
        }

        public Color FogColor
        {
            get { return _fogColor; }
            set { _fogColor = value; }
        }

        public FogMode FogMode
        {
            get { return _fogMode; }
            set { _fogMode = value; }
        }

        public float FogDensity
        {
            get { return _fogDensity; }
            set { _fogDensity = value; }
        }

        public float FogStartDistance
        {
            get { return _fogStartDistance; }
            set { _fogStartDistance = value; }
        }

        public float FogEndDistance
        {
            get { return _fogEndDistance; }
            set { _fogEndDistance = value; }
        }
    }

    /// <summary>
    /// Plain serializable class, so Unity stores each far/near pair inline in the owning
    /// component's array rather than as a separate asset; both textures are read-only in code.
    /// </summary>
    [System.Serializable]
    public sealed class LightmapTexture
    {
        [UnityEngine.SerializeField]
        private UnityEngine.Texture2D _far;
        [UnityEngine.SerializeField]
        private UnityEngine.Texture2D _near;

        public UnityEngine.Texture2D Far
        {
            get { return _far; }
        }

        public UnityEngine.Texture2D Near 
        {
            get { return _near; }
        }
    }
}
