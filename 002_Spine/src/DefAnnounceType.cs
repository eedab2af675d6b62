/// <summary>
/// Announcement types of the server announcement packet.
/// </summary>
public enum DefAnnounceType
{
	eMaintenance = 1,
}
