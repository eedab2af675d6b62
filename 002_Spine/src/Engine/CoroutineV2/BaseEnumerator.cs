using System;
using System.Collections;
using UnityEngine;

namespace Engine.CoroutineV2
{
    /// <summary>
    /// A coroutine body run by CoroutineExecutor. Start hands it to the executor under an owner, so
    /// CoroutineV2.StopCoroutinesBy can stop everything one object started.
    /// </summary>
    public abstract class BaseEnumerator : IEnumerator
    {
        protected bool _stopped;
        protected bool _paused;

        public virtual object Current { get { return null; } }

        public abstract bool MoveNext();

        public void Reset()
        {
            throw new NotSupportedException();
        }

        internal bool IsStopped { get { return _stopped; } }

        /// <summary>
        /// A forced stop removes the running coroutine at once; otherwise it ends on its next step.
        /// </summary>
        public virtual void Stop(bool force = true)
        {
            if (!_stopped)
            {
                _stopped = true;
                if (force)
                {
                    CoroutineExecutor.instance.StopCoroutineAdv(this, true);
                }
            }
        }

        public Coroutine Start(object owner = null)
        {
            return CoroutineExecutor.instance.StartCoroutineAdv(this, owner);
        }

        /// <summary>
        /// Ends this enumerator: marks it stopped and drops it from the executor's table.
        /// </summary>
        protected bool Finish()
        {
            _stopped = true;
            CoroutineExecutor.instance.StopCoroutineAdv(this, false);
            return false;
        }
    }

    /// <summary>
    /// Runs one ordinary IEnumerator, passing its yields through to the engine.
    /// </summary>
    public class RoutineEnumerator : BaseEnumerator
    {
        private IEnumerator _routine;
        private object _current;

        public RoutineEnumerator(IEnumerator routine)
        {
            _routine = routine;
            _stopped = routine == null;
        }

        public override object Current { get { return _current; } }

        public override bool MoveNext()
        {
            _current = null;
            if (_stopped)
            {
                return Finish();
            }
            if (_paused)
            {
                return true;
            }
            if (_routine.MoveNext())
            {
                _current = _routine.Current;
                return true;
            }
            return Finish();
        }
    }

    /// <summary>
    /// Runs the routines one after another; each starts when the one before it has ended.
    /// </summary>
    public class SerialEnumerator : RoutineEnumerator
    {
        public SerialEnumerator(IEnumerator[] routines) : base(Chain(routines ?? new IEnumerator[0]))
        {
        }

        private static IEnumerator Chain(IEnumerator[] routines)
        {
            foreach (IEnumerator routine in routines)
            {
                while (routine != null && routine.MoveNext())
                {
                    yield return routine.Current;
                }
            }
        }
    }

    /// <summary>
    /// Starts every routine at once under the same owner and ends when all of them have ended.
    /// </summary>
    public class ParallelEnumerator : BaseEnumerator
    {
        private IEnumerator[] _routines;
        private RoutineEnumerator[] _running;
        private object _owner;

        public ParallelEnumerator(IEnumerator[] routines)
        {
            _routines = routines ?? new IEnumerator[0];
        }

        internal void SetOwner(object owner)
        {
            _owner = owner;
        }

        public override bool MoveNext()
        {
            if (_stopped)
            {
                return Finish();
            }
            if (_running == null)
            {
                _running = new RoutineEnumerator[_routines.Length];
                for (int i = 0; i < _routines.Length; i++)
                {
                    _running[i] = new RoutineEnumerator(_routines[i]);
                    CoroutineExecutor.instance.StartCoroutineAdv(_running[i], _owner);
                }
            }
            foreach (RoutineEnumerator routine in _running)
            {
                if (!routine.IsStopped)
                {
                    return true;
                }
            }
            return Finish();
        }

        public override void Stop(bool force = true)
        {
            if (_running != null)
            {
                foreach (RoutineEnumerator routine in _running)
                {
                    routine.Stop(force);
                }
            }
            base.Stop(force);
        }
    }

    /// <summary>
    /// Waits the given real-time seconds, for use inside a serial chain.
    /// </summary>
    public class WaitTimeEnumerator : BaseEnumerator
    {
        private float _endTime = -1f;
        private float _time;

        public WaitTimeEnumerator(float time)
        {
            _time = time;
        }

        public override bool MoveNext()
        {
            if (_stopped)
            {
                return Finish();
            }
            // The clock starts at the first step, so a wait inside a chain counts from its turn.
            if (_endTime < 0f)
            {
                _endTime = Time.realtimeSinceStartup + _time;
            }
            if (_paused || _endTime > Time.realtimeSinceStartup)
            {
                return true;
            }
            return Finish();
        }
    }
}
