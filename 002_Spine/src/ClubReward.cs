/*
 * Names fourteen rank reward levels, from 0 for none up to 13 for first place, with better rank
 * bands getting higher values.
 */
using UnityEngine;

public class ClubReward
{
	public const int RANK_REWARD_LEVEL_NONE = 0;
	public const int RANK_REWARD_LEVEL_5001_TO_10000 = 1;
	public const int RANK_REWARD_LEVEL_2501_TO_5000 = 2;
	public const int RANK_REWARD_LEVEL_1001_TO_2500 = 3;
	public const int RANK_REWARD_LEVEL_501_TO_1000 = 4;
	public const int RANK_REWARD_LEVEL_251_TO_500 = 5;
	public const int RANK_REWARD_LEVEL_101_TO_250 = 6;
	public const int RANK_REWARD_LEVEL_51_TO_100 = 7;
	public const int RANK_REWARD_LEVEL_26_TO_50 = 8;
	public const int RANK_REWARD_LEVEL_11_TO_25 = 9;
	public const int RANK_REWARD_LEVEL_4_TO_10 = 10;
	public const int RANK_REWARD_LEVEL_3_TO_3 = 11;
	public const int RANK_REWARD_LEVEL_2_TO_2 = 12;
	public const int RANK_REWARD_LEVEL_1_TO_1 = 13;
	public const int RANK_REWARD_LEVEL_NUM = 14;

	/// <summary>
	/// Eight angles in 45 degree steps covering a full turn, for indices 0 to 7; this is fewer
	/// entries than RANK_REWARD_LEVEL_NUM.
	/// </summary>
	public static readonly float[] RANK_REWARD_ANGLE = new float[]
	{
		0f,
		45f,
		90f,
		135f,
		180f,
		225f,
		270f,
		315f,
	};
}
