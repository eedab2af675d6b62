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
    /// With timeOutAtStart the first IsTimeOut is already true.
    /// </summary>
    public void Init(float interval, bool timeOutAtStart = false)
    {
        _interval = interval;
        _lastTime = Time.realtimeSinceStartup - (timeOutAtStart ? interval : 0f);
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
