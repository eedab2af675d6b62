/// <summary>
/// Mahjong table enter and leave notices, taken from InGameTableSubject.
/// </summary>
public enum Mj_GameTable_Notify
{
	Player_Enter = InGameTableSubject.NotifyKind_JoinTable,
	Player_Leave = InGameTableSubject.NotifyKind_LeaveTable,
}
