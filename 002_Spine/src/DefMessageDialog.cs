/// <summary>
/// First entry of a confirm message (cs_ngui_message_0): 1 takes the next entry as a string table id.
/// </summary>
public class DefMessageDialog
{
	public const int MD_CONFIRM_TEXT = 1;
}
