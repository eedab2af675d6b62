/*
 * Sets the sprite name on Target from the button state. Normal and Pressed both use NormalSprite,
 * and Disabled uses DisabledSprite.
 */
using UnityEngine;

/// <summary>
/// 擴充 UIButtonEx 的功能, 讓按鈕指向的 UISprite 會發生以下方式改變: 例如切換圖片
/// </summary>
[RequireComponent(typeof(UIButtonBaseEx))]
public class UIButtonSpriteEx : MonoBehaviour
{
	public UISprite Target;
	public string NormalSprite = string.Empty; //預設的圖片
	public string DisabledSprite = string.Empty; //被關閉時的圖片

	public void SetState(UIButtonBaseEx.State state)
	{
		switch (state)
		{
			case UIButtonBaseEx.State.Normal:
			case UIButtonBaseEx.State.Pressed:
				SetSprite(NormalSprite);
				break;

			case UIButtonBaseEx.State.Disabled:
				SetSprite(DisabledSprite);
				break;
		}
	}

	private void SetSprite(string name)
	{
		// Assigns only when the name differs, so repeated calls with the same state leave the
		// sprite untouched.
		if (!Target.spriteName.Equals(name))
		{
			Target.spriteName = name;
		}
	}
}
