using UnityEngine;

/// <summary>
/// Base of the FenmeRel buttons: spaces out accepted presses by DelayTime seconds.
/// </summary>
public class FenmeRel_UIButtonBase : MonoBehaviour
{
    public float DelayTime = 0.3f;

    private float _nextTime;

    protected bool CheckDelayTime()
    {
        return Time.realtimeSinceStartup >= _nextTime;
    }

    protected void ClearDelayTime()
    {
        _nextTime = Time.realtimeSinceStartup + DelayTime;
    }
}
