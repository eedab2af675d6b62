/// <summary>
/// One reward step of an investment group (level bank, daily bank, money rebound): the goal to
/// reach and the reward, kept as text because callers parse it themselves.
/// </summary>
public class cs_investment_reward_xml
{
    public cs_investment_reward_xml(int id, int group, int type, int goal, string rewardNumber)
    {
        ID = id;
        GROUP = group;
        TYPE = type;
        GOAL = goal;
        REWARDNUMBER = rewardNumber;
    }

    public int ID { get; private set; }

    public int GROUP { get; private set; }

    public int TYPE { get; private set; }

    public int GOAL { get; private set; }

    public string REWARDNUMBER { get; private set; }
}
