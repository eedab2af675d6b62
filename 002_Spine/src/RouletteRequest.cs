/// <summary>
/// Requests the plateroulette bundle with an explicit empty language, loading one object per Key
/// name.
/// </summary>
public class RouletteRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        patch_music,
        plate,
        prize,
    }

    public RouletteRequest()
        : base("plateroulette", System.Enum.GetNames(typeof(Key)),string.Empty)
    {
    }
}
