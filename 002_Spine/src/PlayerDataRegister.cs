/// <summary>
/// Exposes one lazily created PlayerDataRegister through Instance, built on EventRegister, with
/// avatar-frame update code 0.
/// </summary>
public class PlayerDataRegister : EventRegister
{
    // Event types of the player data.
    public enum EvType
    {
        UpdateAvaterFrame = 0,
    }

    private static PlayerDataRegister _instance = null;

    /// <summary>
    /// Same value as EvType.UpdateAvaterFrame.
    /// </summary>
    public const int UpdateType_AvaterFrame = 0;

    public static PlayerDataRegister Instance
    {
        get
        {
            // Built on first read; later reads return that same object.
            if (_instance == null)
            {
                _instance = new PlayerDataRegister();
            }
            return _instance;
        }
    }
}
