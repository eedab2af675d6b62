/*
 * Holds one entry for a player profile log: a rank category (MainType and SubType), this week's
 * rank value, and an arrow that shows how the value moved.
 */
using UnityEngine;

public class PlayerProfileLogData
{
	public enum ArrowType
	{
		None = 0,
		Up,
		Down
	}
	public cs_rank_def.MAIN_TYPE MainType;
	public int SubType;
	public int Num { get; private set; }
	public double RankThisWeek;
	public PlayerProfileLogData.ArrowType Arrow { get; private set; }

	/// <summary>
	/// compareResult picks the arrow: 1 (the default) gives None, 2 gives Up, and any other value
	/// gives Down, so 0 or 3 both show Down.
	/// </summary>
	public PlayerProfileLogData(cs_rank_def.MAIN_TYPE maintype, int subtype, double rankthisweek, int compareResult = 1)
	{
		this.MainType = maintype;
		this.SubType = subtype;
		this.RankThisWeek = rankthisweek;
		if (compareResult == 1)
		{
			this.Arrow = PlayerProfileLogData.ArrowType.None;
		}
		else if (compareResult == 2)
		{
			this.Arrow = PlayerProfileLogData.ArrowType.Up;
		}
		else
		{
			this.Arrow = PlayerProfileLogData.ArrowType.Down;
		}
	}
}
