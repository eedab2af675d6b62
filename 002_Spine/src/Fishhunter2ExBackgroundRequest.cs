/// <summary>
/// Loads the separate platefishhunter2_background bundle. Its single object uses
/// Fishhunter2Request's background key, and its version is looked up as "&lt;name&gt;.asset".
/// </summary>
public class Fishhunter2ExBackgroundRequest : GameExBundleRequest
{
    public Fishhunter2ExBackgroundRequest()
         : base("platefishhunter2_background", new string[] { Fishhunter2Request.Key.background.ToString() })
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
