/// <summary>
/// Event types of TableDataRegister (0 a lobby table changed).
/// </summary>
public enum EventDefine
{
	Lobby = 0,
}
