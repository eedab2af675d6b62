/// <summary>
/// Ids of the paytable the nine-square machines show.
/// </summary>
public class EnumDef
{
    public enum ShowPaytableID
    {
        NineSqure = 1,
    }
}
