using UnityEngine;

/// <summary>
/// One tab of a UITabButtonGroupEx. Clicking it selects it in its group and tells the group's
/// listeners; IsOnWithoutDispatchEvent selects it without telling them. A selected tab shows the
/// pressed state.
/// </summary>
public class UITabButtonEx : UIButtonBaseEx
{
    /// <summary>
    /// Position in the group, given by the group.
    /// </summary>
    public int Index;

    private UITabButtonGroupEx _group;
    private bool _isOn;

    public bool IsOn { get { return _isOn; } }

    public bool IsOnWithoutDispatchEvent
    {
        set
        {
            if (value && _group != null)
            {
                _group.Select(this, false);
            }
            else
            {
                SetOn(value);
            }
        }
    }

    internal void Bind(UITabButtonGroupEx group, int index)
    {
        _group = group;
        Index = index;
    }

    internal void SetOn(bool isOn)
    {
        _isOn = isOn;
        gameObject.SendMessage("SetState", isOn ? State.Pressed : State.Normal, SendMessageOptions.DontRequireReceiver);
    }

    protected override void OnPress(bool isPressed)
    {
        // A selected tab keeps its pressed look.
        if (!_isOn)
        {
            base.OnPress(isPressed);
        }
    }

    void OnClick()
    {
        if (_group != null && CheckDelayTime())
        {
            ClearDelayTime();
            _group.Select(this, true);
        }
    }
}
