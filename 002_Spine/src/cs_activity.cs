/// <summary>
/// Activity numbers the events look themselves up by (the ActivityDef ids).
/// </summary>
public class cs_activity
{
    public class ActivityID
    {
        public const int MARBLES = ActivityDef.ACT_MARBLES;
    }
}
