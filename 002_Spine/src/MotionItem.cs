/// <summary>
/// GameStateSubject code sent when a nine-square machine has loaded.
/// </summary>
public class MotionItem
{
	public const int GAME_LOAD_COMPLETE = 4439;
}
