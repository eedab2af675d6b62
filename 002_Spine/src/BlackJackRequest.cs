/// <summary>
/// Requests the plateblackjack bundle with no language suffix, loading one object per Key name.
/// </summary>
public class BlackJackRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        patch_music,
        plate,
        prize,
    }

    public BlackJackRequest()
        : base("plateblackjack", System.Enum.GetNames(typeof(Key)))
    {
    }
}
