/// <summary>
/// Scene change kinds of cs_main (DefChangeSceneType).
/// </summary>
public class HallRoomControl
{
	public const int CHANGE_SCENE_NONE = DefChangeSceneType.CST_NONE;
}
