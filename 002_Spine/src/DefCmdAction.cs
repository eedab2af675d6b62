/// <summary>
/// Client action of the scratch card activity.
/// </summary>
public enum DefCmdAction
{
    CLIENT_ACTION_SCRATCH_ACTIVITY_WEEKLY_CARD = 162,
}
