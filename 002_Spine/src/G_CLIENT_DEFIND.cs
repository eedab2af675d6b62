/// <summary>
/// Client action that sets one of the player's extra flags (valueA the flag, valueB 1 or 0).
/// </summary>
public enum G_CLIENT_DEFIND
{
	CGFU_BIT_FLAGS = (int)cs_proto.Action.SKIP_SPEED_OPTION,
}
