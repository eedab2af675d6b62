using UnityEngine.Events;

/// <summary>
/// Click button whose listeners take no argument.
/// </summary>
public class FenmeRel_UIButtonClick : FenmeRel_UIButtonBase
{
    UnityEvent _onClick = new UnityEvent();

    public void AddEvent(UnityAction e)
    {
        _onClick.AddListener(e);
    }

    void OnClick()
    {
        if (CheckDelayTime())
        {
            ClearDelayTime();
            _onClick.Invoke();
        }
    }
}
