/// <summary>
/// Table notifications of the nine-square control: another player sat down or stood up.
/// </summary>
public enum EnterGameMainEvent
{
    InGameTable_other_down = InGameTableSubject.NotifyKind_JoinTable,
    InGameTable_other_standup = InGameTableSubject.NotifyKind_LeaveTable,
}
