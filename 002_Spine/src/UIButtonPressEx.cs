/*
 * Passes each accepted press and release to listeners added through AddEvent, with the GameObject
 * and the pressed flag. A press goes through only when CheckDelayTime allows it, and a release
 * goes through only after such a press.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 擴充按鈕的按壓功能(加強版),
/// </summary>
public class UIButtonPressEx : UIButtonBaseEx
{
	/// <summary>
	/// 是否已經在按著了(有正確觸發到OnPress的第一次判斷)
	/// </summary>
	private bool _isPressing ;
	/// <summary>
	/// 按下事件(參數:是按下或是放開)
	/// </summary>
	private ButtonPressedEvent _onPress = new ButtonPressedEvent();

	/// <summary>
	/// 按下或是放開的事件
	/// </summary>
	public class ButtonPressedEvent : UnityEvent<GameObject, bool>
	{
	}

	public void AddEvent(UnityAction<GameObject, bool> e)
	{
		_onPress.AddListener(e);
	}

	protected override void OnPress(bool isPressed)
	{
		base.OnPress(isPressed);

        if (!_isPressing && !isPressed) return; //沒有按著,且現在又是放開那麼就不處理
        
        if (CheckDelayTime())
		{
			_onPress.Invoke(gameObject, isPressed);

			if (isPressed)
			{
				ClearDelayTime();
				// Set only after a press has passed CheckDelayTime, so the release that matches it
				// is not dropped by the guard above.
				_isPressing = true;
			}
			else
			{
				_isPressing = false;
			}
		}
	}
}
