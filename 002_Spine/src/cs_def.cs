/// <summary>
/// Reasons sent with the stop-bet client action.
/// </summary>
public class cs_def
{
    public class BET_STOP_TING
    {
        public const int OTHER_REASON = 1;
    }
}
