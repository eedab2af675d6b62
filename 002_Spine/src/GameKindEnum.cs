/// <summary>
/// Game kinds; the lotto entry reuses DefGameID's lottery id.
/// </summary>
public enum GameKindEnum
{
	LOTTO = DefGameID.LOTTERY,
}
