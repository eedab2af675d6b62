/// <summary>
/// The five ratings of a race horse, as asked for by cs_xml_data.GetHorseDataValue.
/// </summary>
public enum EHorseData
{
    speed,
    start_run,
    sprint,
    curve,
    breakout,
}
