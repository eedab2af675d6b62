using UnityEngine;

/// <summary>
/// Put on a widget with a collider: turns the NGUI messages it gets into an aNguiEvent and sends
/// OnFenmeRelForwardMessage to panelGameobj when one is set, otherwise up the hierarchy, where the
/// FenmeRel_UIPanel of the window passes it to its cs_ngui_base.
/// </summary>
[AddComponentMenu("NGUI/FenmeRel/FenmeRel_ForwardEvents")]
public class FenmeRel_ForwardEvents : MonoBehaviour
{
    /// <summary>
    /// Receiver for widgets that do not sit under their window, e.g. items moved into a shared
    /// scroll content.
    /// </summary>
    public GameObject panelGameobj;

    void Forward(NguiEventType type, object value)
    {
        aNguiEvent e = new aNguiEvent(gameObject, type, value);
        if (panelGameobj != null)
            panelGameobj.SendMessage("OnFenmeRelForwardMessage", e, SendMessageOptions.DontRequireReceiver);
        else
            gameObject.SendMessageUpwards("OnFenmeRelForwardMessage", e, SendMessageOptions.DontRequireReceiver);
    }

    void OnClick() { Forward(NguiEventType.onClick, null); }
    void OnPress(bool isPressed) { Forward(NguiEventType.onPress, isPressed); }
    void OnDrag(Vector2 delta) { Forward(NguiEventType.onDrag, delta); }
    void OnInput(string text) { Forward(NguiEventType.onInput, text); }
    void OnSubmit() { Forward(NguiEventType.onSubmit, null); }
}
