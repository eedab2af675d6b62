/// <summary>
/// Requests the platelot bundle with no language suffix, loading one object per Key name.
/// </summary>
public class LotteryRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        patch_music,
        plate,
        prize,
    }

    public LotteryRequest()
        : base("platelot", System.Enum.GetNames(typeof(Key)))
    {
    }
}
