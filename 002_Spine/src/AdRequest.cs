/// <summary>
/// Requests a promotion background at promotion_background/NewUI/{name}.{Extension}?v={Ver}. The
/// name carries the GetFileNameTCU language suffix, and Ver is the activity.xml version, so a new
/// version changes the Path.
/// </summary>
public class AdRequest : WebImageRequest
{
    public AdRequest(string textureName)
        : base(textureName)
    {
    }

    public override string Path
    {
        get
        {
            return string.Format("promotion_background/NewUI/{0}.{1}?v={2}", _textureName, Extension, Ver);
        }
    }

    public override int Ver
    {
        get
        {
            return cs_xml_data.getInstance.getVer("activity.xml");
        }
    }

    public override string Lang
    {
        get
        {
            return DefMultiLang.GetFileNameTCU();
        }
    }
}
