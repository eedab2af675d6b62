/// <summary>
/// Sprites of the login screen's logout button, as the phone login's verify button uses them.
/// </summary>
public class DefLogin
{
    public const string FOCUSED_BUTTON_LEFT = "btn_bg_green_Fillet";
    public const string DISABLED_BUTTON_LEFT = "btn_bg_black_Fillet";
}
