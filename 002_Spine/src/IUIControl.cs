using UnityEngine;

public interface IUIControl
{
	/// <summary>
	/// Returns IUIControl so calls can chain.
	/// </summary>
	IUIControl Create();

	Coroutine Show(object[] param = null);

	/// <summary>
	/// Returns a Coroutine so a caller may yield until hiding finishes.
	/// </summary>
	Coroutine Hide(bool isDestroy = false, object[] param = null);

	void Destroy();
}

/// <summary>
/// Casts a control to its concrete class (throws InvalidCastException on a wrong type).
/// </summary>
public static class IUIControlExtension
{
	public static T To<T>(this IUIControl control) where T : IUIControl { return (T)control; }

	public static T Cast<T>(this IUIControl control) where T : IUIControl { return (T)control; }
}
