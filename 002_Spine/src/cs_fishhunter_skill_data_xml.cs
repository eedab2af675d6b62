/// <summary>
/// One fish hunter skill: the level and VIP that unlock it, its cool down and how long it lasts.
/// </summary>
public class cs_fishhunter_skill_data_xml
{
    private int _id;
    private int _level;
    private int _vip;
    private int _cd_time;
    private int _skill_time;

    public cs_fishhunter_skill_data_xml(int id, int level, int vip, int cd_time, int skill_time)
    {
        _id = id;
        _level = level;
        _vip = vip;
        _cd_time = cd_time;
        _skill_time = skill_time;
    }

    public int getId { get { return _id; } }
    public int getLevel { get { return _level; } }
    public int getVIP { get { return _vip; } }
    public int getCDTime { get { return _cd_time; } }
    public int getSkillTime { get { return _skill_time; } }
}
