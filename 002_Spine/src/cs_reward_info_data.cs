/// <summary>
/// One reward line from the server: its kind (1 coins, 2 crystals, 5 item card, 11 common
/// resource, ...) and the amount or id that goes with it.
/// </summary>
public class cs_reward_info_data
{
    public int rewardType;
    public uint rewardValue;
}
