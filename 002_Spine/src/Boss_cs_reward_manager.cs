/// <summary>
/// Reward numbers of the boss fight, reported for slot results. A bonus or scatter reward adds
/// the number of its symbols to its base, so the bases lie 100 apart.
/// </summary>
public class Boss_cs_reward_manager
{
    public enum REWARD_ID
    {
        REWARD_PLATE_BONUS = 100,
        REWARD_PLATE_SCATTER = 200,
        REWARD_SLOT_BIGWIN = 300,
        REWARD_BIGWIN_COPPER = 301,
        REWARD_BIGWIN_SILVER = 302,
        REWARD_SLOT_MEGAWIN = 303,
        REWARD_SLOT_JACKPOT = 304,
        REWARD_SLOT_GRANDWIN = 305,
        REWARD_SLOT_MINORWIN = 306,
    }
}
