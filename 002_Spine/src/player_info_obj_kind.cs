/// <summary>
/// Wraps PlayInfoSubject's main level and money codes as enum members.
/// </summary>
public enum player_info_obj_kind
{
	LEVEL = PlayInfoSubject.NotifyKind_SetMainLevel,
	MONEY = PlayInfoSubject.NotifyKind_SetMoney,
}
