using System.Collections.Generic;

/// <summary>
/// Club rewards for one band of ranks, RankMin to RankMax inclusive, one amount per reward kind.
/// </summary>
public class cs_club_rank_reward_data_xml
{
    public int RankMin { get; set; }

    public int RankMax { get; set; }

    public List<long> RewardVarieties { get; set; }
}
