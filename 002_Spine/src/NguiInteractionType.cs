/// <summary>
/// Kinds of NGUI interactive widget, with None at 0 before the widgets.
/// </summary>
public enum NguiInteractionType
{
	None,
	Button,
	Checkbox,
	ImageButton,
	Input,
	PopupList,
	PopupMenu,
	ScrollBar,
	Slider
}
