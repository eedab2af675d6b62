/// <summary>
/// Holds one read-only lobby row fixed at construction. isBig is turned into a bool, so any value
/// above zero means true, and zero or negative values mean false.
/// </summary>
public class cs_othergame_lobby_xml
{
    public cs_othergame_lobby_xml(int id, string theme, int order, int topLabel, int isBig)
    {
        Id = id;
        Theme = theme;
        Order = order;
        TopLabel = topLabel;
        IsBig = isBig > 0;
    }
    public int Id { get; private set; }
    public string Theme { get; private set; }
    public int Order { get; private set; }
    public int TopLabel { get; private set; }
    public bool IsBig { get; private set; }
}
