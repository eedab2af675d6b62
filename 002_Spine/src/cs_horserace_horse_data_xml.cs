/// <summary>
/// One race horse: its five ratings and its name in Chinese and English. Horses are found by
/// their 1-based position in the file.
/// </summary>
public class cs_horserace_horse_data_xml
{
    private int _id;
    private int _group;
    public readonly int speed;
    public readonly int start_run;
    public readonly int sprint;
    public readonly int curve;
    public readonly int breakout;
    public readonly string name_ch;
    public readonly string name_en;

    public cs_horserace_horse_data_xml(int id, int group, int speed, int start_run, int sprint, int curve, int breakout, string name_ch, string name_en)
    {
        _id = id;
        _group = group;
        this.speed = speed;
        this.start_run = start_run;
        this.sprint = sprint;
        this.curve = curve;
        this.breakout = breakout;
        this.name_ch = name_ch;
        this.name_en = name_en;
    }
}
