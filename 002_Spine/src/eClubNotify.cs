/// <summary>
/// Gives ClubSubject's self club info code a name as this enum's only member.
/// </summary>
public enum eClubNotify
{
	CLUB_UPDATE_CLUBINFO_DATA = ClubSubject.NotifyKind_OnGetSelfClubInfo,
}
