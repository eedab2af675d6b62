using UnityEngine;

/// <summary>
/// Enabling it shakes its object for Duration seconds by up to Magnitude, then restores the
/// position and disables itself.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float Duration = 0.5f;
    public float Magnitude = 10f;

    private Vector3 _originPosition;
    private float _elapsed;
    private bool _running;

    void OnEnable()
    {
        _originPosition = transform.localPosition;
        _elapsed = 0f;
        _running = true;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= Duration)
        {
            enabled = false;
            return;
        }
        // The shake fades out over the duration.
        float m = Magnitude * (1f - _elapsed / Duration);
        transform.localPosition = _originPosition + new Vector3(Random.Range(-m, m), Random.Range(-m, m), 0f);
    }

    void OnDisable()
    {
        if (_running)
        {
            _running = false;
            transform.localPosition = _originPosition;
        }
    }
}
