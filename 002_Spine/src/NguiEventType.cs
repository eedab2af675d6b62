/// <summary>
/// NGUI input event kinds, with None at 0 before the events.
/// </summary>
public enum NguiEventType
{
	None,
	onHover,
	onPress,
	onClick,
	onDoubleClick,
	onSelect,
	onDrag,
	onDrop,
	onInput,
	onSubmit,
	onTooltip,
	onSelectionChange
}
