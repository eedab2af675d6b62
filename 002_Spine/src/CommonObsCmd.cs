/// <summary>
/// CommonSubject codes of the daily rank window.
/// </summary>
public class CommonObsCmd
{
	public const int SHOW_LOADING_SCENE_ANI = 4505;
	public const int ENTERTABLE_SEND = 4506;
}
