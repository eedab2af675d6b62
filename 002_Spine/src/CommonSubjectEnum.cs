public class CommonSubjectEnum
{
	public const int SHOW_PLAYER_INFO_CALLBACK = SUBJECT.PLAYER_INFO_CALLBACK;
}
