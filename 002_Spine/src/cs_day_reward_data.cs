/*
 * Plain record of one daily reward breakdown with no behavior. It holds counts of running days and
 * friends, their multipliers and bonus bases, coin totals with and without the fan bonus, and club
 * level and reputation fields.
 */
using UnityEngine;

public class cs_day_reward_data
{
	public int running_days;

	public int friend_num;

	public int active_friend_num;

	public int days_multiply;

	public int friend_multiply;

	public int active_friend_multiply;

	public uint days_bonus_base;

	public uint friend_bonus_base;

	public uint active_friend_bonus_base;

	public bool fan_bonus;

	public double total_coins;

	public double total_coins_with_fan_bonus;

	public int[] extra_multiplications;

	public int cClubLevel;

	public uint dwReputation;

	public int cClubBonusMultiply;

	public uint dwClubLevelReward;

	public uint dwReputaionReward;
}
