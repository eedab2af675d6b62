/// <summary>
/// One club setting: the DEFINE name of the setting and its value.
/// </summary>
public class cs_club_setting_data_xml
{
    public string name;
    public long value;
}
