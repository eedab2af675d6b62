using UnityEngine;

/// <summary>
/// Draggable content: a press starts or ends a drag, each drag step moves the content by the touch
/// movement along the allowed axes, and the wheel scrolls it vertically.
/// </summary>
public class FenmeRel_ScrollPanel : MonoBehaviour
{
    public Vector2 Scale = new Vector2(0f, 1f);
    public float ScrollWheelFactor = 50f;

    private bool _pressed;
    private Vector2 _lastPos;

    public void Push(bool pressed)
    {
        _pressed = pressed;
        if (pressed && UICamera.currentTouch != null)
        {
            _lastPos = UICamera.currentTouch.pos;
        }
    }

    public void Tow()
    {
        if (!_pressed || UICamera.currentTouch == null)
        {
            return;
        }
        Vector2 pos = UICamera.currentTouch.pos;
        Vector2 delta = pos - _lastPos;
        _lastPos = pos;
        Move(new Vector3(delta.x * Scale.x, delta.y * Scale.y, 0f));
    }

    public void Scroll(float delta)
    {
        Move(new Vector3(0f, -delta * ScrollWheelFactor, 0f));
    }

    private void Move(Vector3 offset)
    {
        transform.localPosition += offset;
    }
}
