/// <summary>
/// Game ids of the machines whose spin packets carry extra fields (jockey stars, fruit room mode,
/// zombie free spins). None of the games this client joins uses these ids.
/// </summary>
public enum This_Game
{
	JOCKEY = 101,
	FRUITS = 102,
	ZOMBIE_MANIA = 103,
}
