using UnityEngine;

/// <summary>
/// One NGUI event on a widget, forwarded by FenmeRel_ForwardEvents to the window that owns it:
/// the widget's GameObject, the kind of event and its argument (bool for press, Vector2 for drag,
/// string for input, null for click and submit).
/// </summary>
public class aNguiEvent
{
    public GameObject fromGameObj;
    public NguiEventType evnetType;
    public object value;

    public aNguiEvent(GameObject fromGameObj, NguiEventType evnetType, object value = null)
    {
        this.fromGameObj = fromGameObj;
        this.evnetType = evnetType;
        this.value = value;
    }
}
