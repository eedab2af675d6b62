/// <summary>
/// PlayerPrefs keys.
/// </summary>
public class PlayerPrefString
{
	public const string GetNewAvaterFrame = "GetNewAvaterFrame";
}
