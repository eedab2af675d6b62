/*
 * Coroutine that runs one Action after a delay measured on Time.realtimeSinceStartup, so timeScale
 * does not affect it. MoveNext keeps it alive while it is paused or early, then invokes the action
 * once and asks CoroutineExecutor to remove it.
 */
using System;
using UnityEngine;

namespace Engine.CoroutineV2
{
    /// <summary>
    /// 延遲執行Action的Coroutine
    /// </summary>
    public class ActionEnumerator : BaseEnumerator
    {
        private Action _action;
        private float _executeTime;

        public ActionEnumerator(Action action, float time)
        {
            _action = action;
            _executeTime = Time.realtimeSinceStartup + time;

            // A null action starts out stopped, so the first MoveNext skips the call and ends the
            // coroutine.
            _stopped = action == null;
        }

        public override void Stop(bool force = true)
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

        public override bool MoveNext()
        {
            if (!_stopped)
            {
                if (_paused || _executeTime > Time.realtimeSinceStartup)
                {
                    return true;
                }

                _action();
            }

            _stopped = true;
            CoroutineExecutor.instance.StopCoroutineAdv(this, false);
            return false;
        }
    }
}
