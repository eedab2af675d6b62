/// <summary>
/// Exposes PlayerDataRegister's avatar frame update event as an integer code.
/// </summary>
public class PlayerDataEvent
{
	public const int UpdateAvaterFrame_Event = (int)PlayerDataRegister.EvType.UpdateAvaterFrame;
}
