/// <summary>
/// Loads the design_monopoly bundle, whose one object is keyed by its asset path, monopoly.asset.
/// </summary>
public class MonopolyExDesignRequest : GameExBundleRequest
{
    public MonopolyExDesignRequest()
        : base("design_monopoly", new string[] { "assets/design/data/monopoly.asset" })
    {
    }

    protected override string SubPath
    {
        get
        {
            // Places the bundle in the _design folder, so with no language Path becomes
            // "/_design/design_monopoly.asset".
            return "_design";
        }
    }

    public override int Ver
    {
        get
        {
            return cs_xml_data.getInstance.getVer(string.Format("{0}.asset", BundleName));
        }
    }
}
