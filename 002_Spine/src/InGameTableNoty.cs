/// <summary>
/// InGameTableSubject codes under the names of the nine-square seats.
/// </summary>
public class InGameTableNoty
{
	public const int INIT_PLAYER_INFO = InGameTableSubject.NotifyKind_JoinTable;
	public const int REMOVE_PLAYER = InGameTableSubject.NotifyKind_LeaveTable;
}
