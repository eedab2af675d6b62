using UnityEngine;

/// <summary>
/// What a cs_TouchBox reports: the touched object and "Down", "Drag" or "Up".
/// </summary>
public class cs_TouchBoxParam
{
    public GameObject _gameObject;
    public string _mouseMode;

    public cs_TouchBoxParam(GameObject gameObject, string mouseMode)
    {
        _gameObject = gameObject;
        _mouseMode = mouseMode;
    }
}

/// <summary>
/// What a trigger box reports: the object and "Enter", "Stay" or "Exit".
/// </summary>
public class cs_TriggerBoxParam
{
    public GameObject _gameObject;
    public string _triggerMode;

    public cs_TriggerBoxParam(GameObject gameObject, string triggerMode)
    {
        _gameObject = gameObject;
        _triggerMode = triggerMode;
    }
}

/// <summary>
/// What a collision box reports: the object and "Enter", "Stay" or "Exit".
/// </summary>
public class cs_CollisionBoxParam
{
    public GameObject _gameObject;
    public string _collisionMode;

    public cs_CollisionBoxParam(GameObject gameObject, string collisionMode)
    {
        _gameObject = gameObject;
        _collisionMode = collisionMode;
    }
}

/// <summary>
/// Put on a bonus-game object with a collider: mouse down, drag and up on it are sent as
/// TouchAction(cs_TouchBoxParam) up to the bonus game that owns it.
/// </summary>
public class cs_TouchBox : MonoBehaviour
{
    private void Send(string mode)
    {
        gameObject.SendMessageUpwards("TouchAction", new cs_TouchBoxParam(gameObject, mode), SendMessageOptions.DontRequireReceiver);
    }

    void OnMouseDown() { Send("Down"); }
    void OnMouseDrag() { Send("Drag"); }
    void OnMouseUp() { Send("Up"); }
}
