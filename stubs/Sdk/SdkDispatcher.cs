// Stand-in helper shared by the SDK stand-ins (Firebase, Facebook, Prime31): answers are delivered on the main thread
// in the next frame, the way the native SDKs call back into the engine.
using System;
using System.Collections.Concurrent;
using UnityEngine;

internal class SdkDispatcher : MonoBehaviour
{
    static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
    static SdkDispatcher instance;

    // Called on the main thread (the runner object is created there); the action may be queued from any thread.
    internal static void Ensure()
    {
        if (instance != null) return;
        var go = new GameObject("SdkDispatcher");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<SdkDispatcher>();
    }

    internal static void Post(Action action) { Ensure(); queue.Enqueue(action); }
    internal static void PostFromAnyThread(Action action) => queue.Enqueue(action);

    void Update()
    {
        int n = queue.Count;
        while (n-- > 0 && queue.TryDequeue(out var a))
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
