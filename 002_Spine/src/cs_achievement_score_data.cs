/// <summary>
/// Holds one achievement's ID, score and reward point. The constructor sets all three values, and
/// three get-only properties read them back.
/// </summary>
public class cs_achievement_score_data
{
    private int _achiID;
    private System.UInt32 _achScore;
    private System.UInt32 _rewardPoint;

    public cs_achievement_score_data(int id, uint score, uint point)
    {
        _achiID = id;
        _achScore = score;
        _rewardPoint = point;
    }

    public int getAchiID
    {
        get { return _achiID; }
    }



    public System.UInt32 getScore
    {
        get { return _achScore; }
    }



    public System.UInt32 getRewardPoint
    {
        get { return _rewardPoint; }
    }
}
