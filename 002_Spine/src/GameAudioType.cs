/// <summary>
/// Fish hunter 2 sound effects (FH2Tool.PlaySound index).
/// </summary>
public enum GameAudioType
{
	Sound32 = 32,
	FH2DragonDead = 33,
}
