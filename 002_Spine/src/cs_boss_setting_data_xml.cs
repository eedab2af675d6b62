/// <summary>
/// One boss session: which boss appears on which slot, its prize and hearts, and when in the week
/// it starts. Rows are keyed by the session id (the row id).
/// </summary>
public class cs_boss_setting_data_xml
{
    private int _session_id;
    private int _boss_id;
    private int _boss_name_id;      // string id of the boss name
    private int _slots_id;
    private long _prize;
    private int _total_prize;
    private int _total_heart;
    private int _start_week_day;    // 0 to 6; 0 may also be written as 7 by the schedule code
    private int _start_time_hour;
    private int _start_time_min;
    private int _time_alive_min;

    public cs_boss_setting_data_xml(int id, int boss_id, int boss_name_id, int slots_id, long prize, int total_prize,
        int total_heart, int start_week_day, int start_time_hour, int start_time_min, int time_alive_min)
    {
        _session_id = id;
        _boss_id = boss_id;
        _boss_name_id = boss_name_id;
        _slots_id = slots_id;
        _prize = prize;
        _total_prize = total_prize;
        _total_heart = total_heart;
        _start_week_day = start_week_day;
        _start_time_hour = start_time_hour;
        _start_time_min = start_time_min;
        _time_alive_min = time_alive_min;
    }

    public int getSessionId { get { return _session_id; } }
    public int getBossId { get { return _boss_id; } }
    /// <summary>
    /// The boss name from the string table.
    /// </summary>
    public string getName { get { return cs_xml_data.getInstance.getStr(_boss_name_id); } }
    public int getSlotId { get { return _slots_id; } }
    public long getPrize { get { return _prize; } }
    public int getTotalPrize { get { return _total_prize; } }
    public int getTotalHeart { get { return _total_heart; } }
    public int getStartWeekDay { get { return _start_week_day; } }
    public int getStartTimeHour { get { return _start_time_hour; } }
    public int getStartTimeMin { get { return _start_time_min; } }
}
