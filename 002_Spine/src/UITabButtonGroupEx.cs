/*
 * Collects the tab buttons under this object on first use and binds each one to the group with its
 * index. Select turns on only the given button. It raises the change event for AddEvent listeners
 * when dispatch is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A row of UITabButtonEx children, numbered in hierarchy order; exactly one is selected.
/// </summary>
public class UITabButtonGroupEx : MonoBehaviour
{
    public class TabChangedEvent : UnityEvent<UITabButtonEx>
    {
    }

    private List<UITabButtonEx> _buttons;
    private TabChangedEvent _onChange = new TabChangedEvent();

    private List<UITabButtonEx> Buttons
    {
        get
        {
            if (_buttons == null)
            {
                // Inactive children are included, so hidden tabs keep their indexes.
                _buttons = new List<UITabButtonEx>(GetComponentsInChildren<UITabButtonEx>(true));
                for (int i = 0; i < _buttons.Count; i++)
                {
                    _buttons[i].Bind(this, i);
                }
            }
            return _buttons;
        }
    }

    void Awake()
    {
        // GetButton is called only to build and bind the button list during Awake.
        GetButton(0);
    }

    public void AddEvent(UnityAction<UITabButtonEx> e)
    {
        _onChange.AddListener(e);
    }

    public UITabButtonEx GetButton(int index)
    {
        List<UITabButtonEx> buttons = Buttons;
        // An index outside 0 to count minus 1 gives null.
        return index >= 0 && index < buttons.Count ? buttons[index] : null;
    }

    internal void Select(UITabButtonEx button, bool dispatch)
    {
        foreach (UITabButtonEx b in Buttons)
        {
            // A button that isn't in the group leaves every tab off.
            b.SetOn(b == button);
        }
        // With dispatch false the tabs change without listeners hearing of it.
        if (dispatch)
        {
            _onChange.Invoke(button);
        }
    }
}
