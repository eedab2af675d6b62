using UnityEngine;

/// <summary>
/// Long press on a button: after LongPressTime seconds of holding, the controller triggers, calls
/// its callback and (when it controls itself) moves its object from the initial to the shown
/// position, e.g. the auto-skip panel sliding in from under the auto-spin button. The click that
/// ends a triggering press is swallowed through CheckDependButtonCanClick.
/// </summary>
public class FenmeRel_LongPressController : MonoBehaviour
{
    public delegate void DelegateMethod();

    public float LongPressTime = 1f;

    private Vector3 _initialPosition;
    private Vector3 _movePosition;
    private bool _controllerSelf = true;
    private bool _counting;
    private float _startTime;
    private bool _isTrigger;
    private bool _triggeredByPress;
    private DelegateMethod _callback;

    void Awake()
    {
        _initialPosition = transform.localPosition;
        _movePosition = _initialPosition;
    }

    public bool IsTrigger { get { return _isTrigger; } }

    public void SetTriggerCallBack(DelegateMethod callback)
    {
        _callback = callback;
    }

    /// <summary>
    /// False: only the state and callback change, the object is not moved.
    /// </summary>
    public void SetControllerSelf(bool controllerSelf)
    {
        _controllerSelf = controllerSelf;
    }

    public void SetMovePosition(Vector3 initialPosition, Vector3 movePosition)
    {
        _initialPosition = initialPosition;
        _movePosition = movePosition;
        if (_controllerSelf)
        {
            transform.localPosition = _isTrigger ? _movePosition : _initialPosition;
        }
    }

    public void StartLongPressCount()
    {
        _counting = true;
        _triggeredByPress = false;
        _startTime = Time.realtimeSinceStartup;
    }

    public void StopLongPressCount()
    {
        _counting = false;
    }

    void Update()
    {
        if (_counting && Time.realtimeSinceStartup - _startTime >= LongPressTime)
        {
            _counting = false;
            _isTrigger = true;
            _triggeredByPress = true;
            if (_controllerSelf)
            {
                transform.localPosition = _movePosition;
            }
            if (_callback != null)
            {
                _callback();
            }
        }
    }

    public void MoveToInitialLocalPosition()
    {
        _isTrigger = false;
        if (_controllerSelf)
        {
            transform.localPosition = _initialPosition;
        }
    }

    public void CanceltTrigger()
    {
        _counting = false;
        MoveToInitialLocalPosition();
    }

    /// <summary>
    /// False once for the click that ends the press which triggered.
    /// </summary>
    public bool CheckDependButtonCanClick()
    {
        if (_triggeredByPress)
        {
            _triggeredByPress = false;
            return false;
        }
        return true;
    }
}
