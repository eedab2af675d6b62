/// <summary>
/// Plain data holder pairing an achievement info object with an is_self_achievement flag.
/// </summary>
public class cs_loader_result_achievement
{
    public bool is_self_achievement;
    public cs_achievement_info achievement_info;
}
