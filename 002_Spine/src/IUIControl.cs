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
