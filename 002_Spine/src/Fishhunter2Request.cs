/// <summary>
/// Requests platefishhunter2 with eight keys; the background object can also come from an extra
/// bundle through InsertExBundle.
/// </summary>
public class Fishhunter2Request : GameBundleRequest
{
    public enum Key
    {
        background,
        effect,
        net,
        fish,
        bullet,
        panelFH2Menu,
        fort,
        patchMusic,
    }

    public Fishhunter2Request()
        : base("platefishhunter2", System.Enum.GetNames(typeof(Key)))
    {
    }

    public override void InsertExBundle(GameExBundleRequest req)
    {
        string key = Key.background.ToString();
        // An existing background object is kept, and the extra bundle's main object fills the slot
        // only when it is absent, so a repeated call does not throw.
        if (false == Objects.ContainsKey(key))
        {
            Objects.Add(key, req.GetMainObject());
        }
    }
}
