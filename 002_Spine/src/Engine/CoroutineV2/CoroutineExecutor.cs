/*
 * Runs BaseEnumerator routines on one GameObject that lives across scene loads, and records which
 * owner started each routine so that all of an owner's routines can be stopped together.
 * StartCoroutineAdv records the owner before handing the routine to Unity and keeps the returned
 * handle. StopCoroutineAdv drops the record and, when forced, stops the engine coroutine.
 * StopCoroutinesBy finds an owner's routines and calls Stop on each.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Engine.CoroutineV2
{
    /// <summary>
    /// Resident object that runs every CoroutineV2 enumerator and remembers which owner started it.
    /// </summary>
    public class CoroutineExecutor : MonoBehaviour
    {
        /// <summary>
        /// Pairs an owner with its Unity handle; the handle stays null if the routine finished
        /// during its first step.
        /// </summary>
        private class Entry
        {
            public object owner;
            public Coroutine coroutine;
        }

        private static CoroutineExecutor _instance;
        /// <summary>
        /// Keyed by the routine object, so starting the same routine again replaces its entry and
        /// its earlier owner.
        /// </summary>
        private Dictionary<BaseEnumerator, Entry> _entries = new Dictionary<BaseEnumerator, Entry>();

        public static CoroutineExecutor instance
        {
            get
            {
                // Unity's overloaded == also treats a destroyed executor as null, so a new one is
                // created after the old one is destroyed.
                if (_instance == null)
                {
                    GameObject go = new GameObject("CoroutineExecutor");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<CoroutineExecutor>();
                }
                return _instance;
            }
        }

        public Coroutine StartCoroutineAdv(BaseEnumerator routine, object owner)
        {
            // A ParallelEnumerator is given the owner before it starts, as well as being recorded
            // here.
            if (routine is ParallelEnumerator)
            {
                ((ParallelEnumerator)routine).SetOwner(owner);
            }
            Entry entry = new Entry();
            entry.owner = owner;
            // The entry must exist before StartCoroutine runs the first step, so a stop from
            // inside that step can find it and remove it.
            _entries[routine] = entry;
            // The first step runs inside StartCoroutine and may already end the routine, which
            // removes the entry again.
            Coroutine coroutine = StartCoroutine(routine);
            Entry current;
            // The handle is kept only if this same entry is still registered, so a routine that
            // ended or was replaced during its first step gets no stale handle.
            if (_entries.TryGetValue(routine, out current) && current == entry)
            {
                entry.coroutine = coroutine;
            }
            return coroutine;
        }

        /// <summary>
        /// Forgets the routine; with force the engine coroutine is stopped at once too.
        /// </summary>
        public void StopCoroutineAdv(BaseEnumerator routine, bool force)
        {
            Entry entry;
            if (_entries.TryGetValue(routine, out entry))
            {
                _entries.Remove(routine);
                // Without force, only the owner record is dropped; the engine coroutine keeps
                // running until it ends on its own.
                if (force && entry.coroutine != null)
                {
                    StopCoroutine(entry.coroutine);
                }
            }
        }

        public void StopCoroutinesBy(object owner, bool force)
        {
            if (owner == null)
            {
                return;
            }
            // The matches are copied into a list first, so _entries is not being enumerated while
            // each Stop runs.
            List<BaseEnumerator> routines = new List<BaseEnumerator>();
            foreach (KeyValuePair<BaseEnumerator, Entry> pair in _entries)
            {
                if (ReferenceEquals(pair.Value.owner, owner))
                {
                    routines.Add(pair.Key);
                }
            }
            foreach (BaseEnumerator routine in routines)
            {
                routine.Stop(force);
            }
        }
    }
}
