/// <summary>
/// Requests the platefivepoker bundle with no language suffix, loading one object per Key name.
/// </summary>
public class FivePokerRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        patch_music,
        plate,
        prize,
    }

    public FivePokerRequest()
        : base("platefivepoker", System.Enum.GetNames(typeof(Key)))
    {
    }
}
