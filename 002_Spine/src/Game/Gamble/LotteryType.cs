/*
 * Lottery result kinds: None at 0, then four bingo results numbered 1 to 4.
 */
namespace Game.Gamble
{
	public enum LotteryType
	{
		None,
		Bingo_None,
		Bingo_JP,
		Bingo_five,
		Bingo_Three
	}
}
