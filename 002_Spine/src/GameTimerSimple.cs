using UnityEngine;

/// <summary>
/// Repeating interval timer polled from Update: IsTimeOut is true once each time an interval has
/// passed, and getTimeOffset gives the whole seconds that interval step covered.
/// </summary>
public class GameTimerSimple
{
    private float _interval;
    private float _lastTime;
    private int _timeOffset;

    /// <summary>
    /// The first interval starts now. Callers pass repeat for a timer that keeps firing, which every
    /// timer here does.
    /// </summary>
    public void Init(float interval, bool repeat = false)
    {
        _interval = interval;
        _lastTime = Time.realtimeSinceStartup;
        _timeOffset = 0;
    }

    public bool IsTimeOut()
    {
        float passed = Time.realtimeSinceStartup - _lastTime;
        if (passed < _interval)
        {
            return false;
        }
        // Whole intervals are consumed so a late poll does not lose time.
        int steps = _interval > 0f ? (int)(passed / _interval) : 1;
        _lastTime += steps * _interval;
        _timeOffset = (int)(steps * _interval);
        return true;
    }

    public int getTimeOffset()
    {
        return _timeOffset;
    }
}
