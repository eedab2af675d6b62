/// <summary>
/// Requests an activity banner at activity_background/{name}.png with InCache true. Lang is not
/// overridden, so the name keeps no language suffix.
/// </summary>
public class PurchaseBannerRequest : WebImageRequest
{
    public PurchaseBannerRequest(string textureName)
        : base(textureName)
    {
    }

    public override string Path
    {
        get
        {
            return string.Format("activity_background/{0}.{1}", _textureName, Extension);
        }
    }

    public override bool InCache
    {
        get
        {
            return true;
        }
    }

}
