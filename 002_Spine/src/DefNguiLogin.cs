/// <summary>
/// Start-up settings of the login screen.
/// </summary>
public class DefNguiLogin
{
	// Whether the login debug panel is shown before the player has switched it (PlayerPrefs ShowLoginDebug).
	public const bool INIT_SHOW_LOGIN_DEBUG_INFO = false;
}
