/// <summary>
/// Slot action types the slot manager sends after a spin.
/// </summary>
public class APIProtocol
{
    public class Value
    {
        public const int SUB_ACTION_CHECK_BONUS_EVENT = 10;
        public const int SUB_ACTION_RESULT = 11;
        public const int SUB_ACTION_CHECK_FREE_SPIN_RESULT = 12;
    }
}
