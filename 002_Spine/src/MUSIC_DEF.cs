/// <summary>
/// Music of the bonus stages.
/// </summary>
public enum MUSIC_DEF
{
	BONUS_1 = 0,
	BONUS_2,
	BONUS_3,
	BONUS_4,
	BONUS_5,
}
