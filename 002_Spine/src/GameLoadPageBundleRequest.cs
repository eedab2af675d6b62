/// <summary>
/// Requests a game's loading-page bundle named from a slot id or a theme, so slot 7 gives
/// plate7_loadingpage, and its version is looked up as plate7_loadingpage.asset.
/// </summary>
public class GameLoadPageBundleRequest : LoadPageBundleRequest
{
    public GameLoadPageBundleRequest(int slotId)
        : base(string.Format("plate{0}_loadingpage", slotId))
    {
    }

    public GameLoadPageBundleRequest(string themeName)
        : base(string.Format("plate{0}_loadingpage", themeName))
    {
    }

    public override int Ver
    {
        get
        {
            return cs_xml_data.getInstance.getVer(string.Format("{0}.asset", BundleName));
        }
    }
}
