// Stand-in for the Unity engine (UnityEngine): Android Java bridge objects. There is no Android here: they are
// inert, calls do nothing and return default values.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        internal string className { get; }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

// Imported by game files but no type of them is used.
namespace UnityEngine.UI { internal static class ImportedNamespace { } }
namespace UnityEngine.SocialPlatforms { internal static class ImportedNamespace { } }
