/*
 * Coroutine that calls an Action<object[]> once with the stored parameter array after a delay
 * measured in real time, unaffected by timeScale. While paused it keeps waiting even past the
 * deadline; on the first MoveNext that finds it due, it fires, then unregisters itself from
 * CoroutineExecutor.
 */
using System;
using UnityEngine;

namespace Engine.CoroutineV2
{
    /// <summary>
    /// 延遲執行帶參數Action的Coroutine
    /// </summary>
    public class ActionParamEnumerator : BaseEnumerator
    {
        private Action<object[]> _action;
        private object[] _param;
        private float _executeTime;
        public ActionParamEnumerator(Action<object[]> action, object[] param, float time)
        {
            _action = action;
            _param = param;
            _executeTime = Time.realtimeSinceStartup + time;

            _stopped = action == null;
        }

        public override void Stop(bool force = true)
        {
            if (!_stopped)
            {
                _stopped = true;

                // Only a forced stop removes it from CoroutineExecutor at once; with force false,
                // the next MoveNext sees _stopped, skips the action and unregisters it then.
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

                _action(_param);
            }

            _stopped = true;
            CoroutineExecutor.instance.StopCoroutineAdv(this, false);
            return false;
        }
    }
}
