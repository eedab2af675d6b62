/// <summary>
/// Next scene names; LOBBY is DefSceneName's lobby scene, the same as DefScene._LOBBY.
/// </summary>
public class NextSceneName
{
	public const string LOBBY = DefSceneName.LOBBY;
}
