/// <summary>
/// Game ids of the machines with a custom win message skin.
/// </summary>
public enum GameID
{
	Yaya = 105,
	Plus = 106,
}
