/*
 * Sound ids starting at 1, so Score is 1 and Victory is 5.
 */
namespace EvlaTra
{
	public enum MusicDef
	{
		Score = 1,
		Jump,
		Crack,
		Freeze,
		Victory
	}
}
