/// <summary>
/// Keys of the club settings: the numbers the DEFINE names of clubsetting.xml stand for.
/// </summary>
public class ClubSetting
{
    /// <summary>
    /// The number of ranks that get a club reward; clubrankreward.xml must cover exactly that many.
    /// </summary>
    public const int RANK_REWARDED_MAX = 1;
}
