public class CommonSubjectEnum
{
	// The bag opened from a message (the player's account id); a notice of its own, not the profile reply.
	public const int SHOW_PLAYER_INFO_CALLBACK = 4407;
}
