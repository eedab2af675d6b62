using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Extended click button: listeners get the button's GameObject on each accepted click.
/// </summary>
public class UIButtonClickEx : UIButtonBaseEx
{
    public class ButtonClickedEvent : UnityEvent<GameObject>
    {
    }

    private ButtonClickedEvent _onClick = new ButtonClickedEvent();

    public void AddEvent(UnityAction<GameObject> e)
    {
        _onClick.AddListener(e);
    }

    void OnClick()
    {
        if (CheckDelayTime())
        {
            ClearDelayTime();
            _onClick.Invoke(gameObject);
        }
    }
}
