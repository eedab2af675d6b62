/// <summary>
/// One daily ranking board: its title, icon set and up to three arguments kept as text (ARG1 is
/// the number of ranked places).
/// </summary>
public class cs_dailyrank_xml
{
    public cs_dailyrank_xml(int id, int playNowType, int titleId, string iconId, int groupId, string arg1, string arg2, string arg3)
    {
        ID = id;
        _play_now_type = playNowType;
        TITLEID = titleId;
        ICONID = iconId;
        _group_id = groupId;
        ARG1 = arg1;
        _arg2 = arg2;
        _arg3 = arg3;
    }

    private int _play_now_type;
    private int _group_id;
    private string _arg2;
    private string _arg3;

    public int ID { get; private set; }

    public int TITLEID { get; private set; }

    public string ICONID { get; private set; }

    public string ARG1 { get; private set; }
}
