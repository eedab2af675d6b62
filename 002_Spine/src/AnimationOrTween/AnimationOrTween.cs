/*
 * Enums for playing an animation or tween: direction, whether to disable or enable the object
 * around playback, and the input trigger that starts it.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// Reverse is -1, Toggle 0 and Forward 1.
		/// </summary>
		Reverse = -1,
		Toggle,
		Forward
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
