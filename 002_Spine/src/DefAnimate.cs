/// <summary>
/// First entry of a login message (cs_ngui_message_0): 1 takes the next entry as a string table id.
/// </summary>
public class DefAnimate
{
	public const int TYPE_SMALL = 1;
}
