/// <summary>
/// Activity opened from the lobby slot page when its red dot is on.
/// </summary>
public class DefPushLabel
{
	public const int LobbySlot = 1;
}
