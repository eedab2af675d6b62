using UnityEngine;

/// <summary>
/// While enabled, switches the widget on its object between full and zero alpha every Interval
/// seconds; disabling leaves it lit.
/// </summary>
public class FenmeRel_LightBlinker : MonoBehaviour
{
    public float Interval = 0.25f;

    private UIWidget _widget;
    private float _elapsed;

    void OnEnable()
    {
        _widget = GetComponent<UIWidget>();
        _elapsed = 0f;
    }

    void Update()
    {
        if (_widget == null)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        if (_elapsed >= Interval)
        {
            _elapsed -= Interval;
            _widget.alpha = _widget.alpha > 0.5f ? 0f : 1f;
        }
    }

    void OnDisable()
    {
        if (_widget != null)
        {
            _widget.alpha = 1f;
        }
    }
}
