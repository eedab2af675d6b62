/// <summary>
/// Requests the platemjbingo bundle with nine object keys taken from the Key names, most of them
/// prefixed with "panel_".
/// </summary>
public class MJBingoRequest : GameBundleRequest
{
    public enum Key
    {
        panel_background,
        panel_menu,
        panel_plate,
        panel_reward,
        panel_wheel,
        panel_win_txt,
        patch_music,
        plate,
        wheel,
    }

    public MJBingoRequest()
        : base("platemjbingo", System.Enum.GetNames(typeof(Key)))
    {
    }
}
