/*
 * Shakes the object from Update. Restart records the rest pose and enables the component. Each
 * frame then replaces the previous offset with a new random one, until count periods of time
 * seconds have passed.
 */
using UnityEngine;

/// <summary>
/// Shakes its object: Restart runs count shakes of "time" seconds each, offsetting the local
/// position and rotation randomly within the given forces, then puts the object back and disables
/// itself.
/// </summary>
public class ShakeTool : MonoBehaviour
{
    private Vector3 _positionForce;
    private Vector3 _rotationForce;
    /// <summary>
    /// Without SetShakeData, Restart gives a single shake of 0.1 s with zero forces.
    /// </summary>
    private float _time = 0.1f;
    private int _count = 1;

    private Vector3 _originPosition;
    private Quaternion _originRotation;
    private bool _shaking;
    private float _elapsed;
    private int _done;

    public void SetShakeData(Vector3 positionForce, Vector3 rotationForce, float time, int count)
    {
        _positionForce = positionForce;
        _rotationForce = rotationForce;
        _time = time;
        _count = count;
    }

    public void Restart()
    {
        // A restart during a shake first restores the old rest pose, so the shaken pose is not
        // taken as the new origin.
        if (_shaking)
        {
            transform.localPosition = _originPosition;
            transform.localRotation = _originRotation;
        }
        _originPosition = transform.localPosition;
        _originRotation = transform.localRotation;
        _elapsed = 0f;
        _done = 0;
        _shaking = true;
        enabled = true;
    }

    void Update()
    {
        if (!_shaking)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        // At most one period is counted per frame, and the remainder carries over in _elapsed.
        if (_elapsed >= _time)
        {
            _elapsed -= _time;
            _done++;
        }
        // With a count of 0 or less, the shake ends on the first frame.
        if (_done >= _count)
        {
            _shaking = false;
            transform.localPosition = _originPosition;
            transform.localRotation = _originRotation;
            enabled = false;
            return;
        }
        transform.localPosition = _originPosition + RandomIn(_positionForce);
        // The rotation offset is applied after the rest rotation, so it turns around the object's
        // local axes.
        transform.localRotation = _originRotation * Quaternion.Euler(RandomIn(_rotationForce));
    }

    private static Vector3 RandomIn(Vector3 force)
    {
        // Each axis is uniform between minus and plus its force, and a zero force gives no offset
        // on that axis.
        return new Vector3(Random.Range(-force.x, force.x), Random.Range(-force.y, force.y), Random.Range(-force.z, force.z));
    }
}
