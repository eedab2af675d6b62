/// <summary>
/// Localized text ids of announcement dialogs.
/// </summary>
public enum DIALOG_ID
{
	MAIN_COMMON_TEXT = 10001,
}
