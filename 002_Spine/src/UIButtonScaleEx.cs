/*
 * Shrinks Target to the pressed scale on Pressed and puts it back to unit scale on Normal. Other
 * states leave the scale as it is. Awake sets Target to this object's transform when none is
 * assigned.
 */
using UnityEngine;

/// <summary>
/// 加強版本的按鈕保瞬放大縮小轉換
/// 
/// </summary>
[RequireComponent(typeof(UIButtonBaseEx))]
public class UIButtonScaleEx : MonoBehaviour
{
	public Transform Target;
	public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);

	void Awake()
	{
		if (Target == null) Target = transform;
	}

	public void SetState(UIButtonBaseEx.State state)
	{
		if (Target != null)
		{
			switch (state)
			{
				case UIButtonBaseEx.State.Normal:
					Target.transform.localScale = Vector3.one;
					break;

				case UIButtonBaseEx.State.Pressed:
					Target.transform.localScale = pressed;
					break;
			}
		}
	}
}
