/// <summary>
/// Requests a discount-purchase background at background_discountpurchase/{name}.{Extension} and
/// reports InCache as true. The name carries the GetFileNameTCU language suffix, and unlike
/// AdRequest the path has no version query.
/// </summary>
public class DiscountPurchaseImageRequest : WebImageRequest
{
    public DiscountPurchaseImageRequest(string textureName)
        : base(textureName)
    {
    }

    public override string Path
    {
        get
        {
            return string.Format("background_discountpurchase/{0}.{1}", _textureName, Extension);
        }
    }

    public override string Lang
    {
        get
        {
            return DefMultiLang.GetFileNameTCU();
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
