/*
 * Passes NGUI press and release events to listeners added through AddEvent, but only when the base
 * class CheckDelayTime allows it. A release goes out only after a press has gone out first.
 */
using UnityEngine;
using UnityEngine.Events;

public class FenmeRel_UIButtonPress : FenmeRel_UIButtonBase
{
    public class ButtonPressedEvent : UnityEvent<bool>
    {
    }

    bool _isPressing = false;

    ButtonPressedEvent _onPress = new ButtonPressedEvent();

    public void AddEvent(UnityAction<bool> e)
    {
        this._onPress.AddListener(e);
    }

    void OnPress ( bool pressed )
    {
        // A release that arrives with no forwarded press before it is dropped, so listeners never
        // get an unmatched false.
        if (!this._isPressing && !pressed)
        {
            return;
        }
        
        if ( this.CheckDelayTime () )
        {
            this._onPress.Invoke(pressed);
           
            if ( pressed )
            {
                this.ClearDelayTime();
                this._isPressing = true;
            }
            else
            {
                this._isPressing = false;
            }
        }
    }
}
