/// <summary>
/// Client action that sets one of the player's extra flags (valueA the flag index, valueB 1 or 0);
/// the mario and side-bar menus send the same action as 42.
/// </summary>
public class cs_proto
{
    public class Action
    {
        public const uint SKIP_SPEED_OPTION = 42;
    }
}
