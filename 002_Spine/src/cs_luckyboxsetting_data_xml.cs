/// <summary>
/// One lucky box page setting: the string id of its title.
/// </summary>
public class cs_luckyboxsetting_data_xml
{
    public cs_luckyboxsetting_data_xml(int id, int titleId)
    {
        ID = id;
        TITLEID = titleId;
    }

    public int ID { get; private set; }

    public int TITLEID { get; private set; }
}
