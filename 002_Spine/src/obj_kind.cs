/// <summary>
/// Names InGameTableSubject's join and leave codes, equal to cs_subject_notify_msg.NTY_OHTEA_SIT
/// and NTY_OTHER_STANDUP.
/// </summary>
public enum obj_kind
{
	PLAYER_JOIN = InGameTableSubject.NotifyKind_JoinTable,
	PLAYER_LEAVE = InGameTableSubject.NotifyKind_LeaveTable,
}
