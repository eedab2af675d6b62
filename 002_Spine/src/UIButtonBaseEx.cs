using UnityEngine;

/// <summary>
/// Base of the extended buttons: keeps the button state (normal, pressed, disabled), tells the
/// sibling UIButtonLabelEx / UIButtonSpriteEx / UIButtonScaleEx through SetState, and spaces out
/// accepted presses by DelayTime seconds so a double tap is not taken twice.
/// </summary>
public class UIButtonBaseEx : MonoBehaviour
{
    public enum State
    {
        Normal,
        Pressed,
        Disabled,
    }

    /// <summary>
    /// Seconds after an accepted press during which further presses are refused.
    /// </summary>
    public float DelayTime = 0.3f;

    private bool _interactable = true;
    private State _state = State.Normal;
    private float _nextTime;

    public bool Interactable
    {
        get { return _interactable; }
        set
        {
            _interactable = value;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            ChangeState(value ? State.Normal : State.Disabled);
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!_interactable)
        {
            return;
        }
        ChangeState(isPressed ? State.Pressed : State.Normal);
    }

    protected bool CheckDelayTime()
    {
        return _interactable && Time.realtimeSinceStartup >= _nextTime;
    }

    protected void ClearDelayTime()
    {
        _nextTime = Time.realtimeSinceStartup + DelayTime;
    }

    private void ChangeState(State state)
    {
        if (_state == state)
        {
            return;
        }
        _state = state;
        gameObject.SendMessage("SetState", state, SendMessageOptions.DontRequireReceiver);
    }
}
