/// <summary>
/// Requests the platebingo bundle with one object per Key name, suffixed with
/// DefMultiLang.GetFileNameTU().
/// </summary>
public class BingoRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        patch_music,
        plate,
        prize,
    }

    public BingoRequest()
        : base("platebingo", System.Enum.GetNames(typeof(Key)), DefMultiLang.GetFileNameTU())
    {
    }
}
