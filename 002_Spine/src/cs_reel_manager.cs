/// <summary>
/// Reel stop sounds; None stops a reel without its stop sound.
/// </summary>
public class cs_reel_manager
{
    public enum SOUND_TYPE
    {
        None = -1,
    }
}
