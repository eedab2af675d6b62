/// <summary>
/// Amount is InGameTableSubject's join table code, shared with Mj_GameTable_Notify.Player_Enter.
/// </summary>
public class InGameTableEvent
{
	public const int Amount = InGameTableSubject.NotifyKind_JoinTable;
}
