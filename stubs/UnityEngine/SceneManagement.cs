// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes come from a table (scene name -> the one
// MonoBehaviour type its root holds) that the host fills through PlayerLoopHost.RegisterScene.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are names checked against a table; loading only records a pending scene and operation
    /// for PlayerLoopHost.
    /// </summary>
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name ?? ""; }
        public string name => m_Name ?? "";
        public string path => m_Name ?? "";
        public bool IsValid() => m_Name != null && SceneManager.s_Table.ContainsKey(m_Name);
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name.GetHashCode();
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Type> s_Table = new Dictionary<string, Type>();
        internal static Scene s_Active = new Scene("");
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(Scene s) => sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        public static Scene GetActiveScene() => s_Active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored here, unlike Unity, where Additive keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { PlayerLoopHost.s_PendingScene = sceneName; PlayerLoopHost.s_PendingOp = null; }
        public static void LoadScene(int sceneBuildIndex) => LoadScene(new List<string>(s_Table.Keys)[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            PlayerLoopHost.s_PendingScene = sceneName; PlayerLoopHost.s_PendingOp = op;
            return op;
        }
    }
}
