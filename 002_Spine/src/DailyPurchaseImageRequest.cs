/// <summary>
/// Requests a daily-purchase background named bg_{backgroundID} plus the GetFileNameTU language
/// suffix, in a folder for each type; e.g. type 2, background 7 and suffix L give
/// background_dailypurchase/Type2/bg_7_L.png, with InCache true.
/// </summary>
public class DailyPurchaseImageRequest : WebImageRequest
{
    private int _type;

    public DailyPurchaseImageRequest(int type, int backgroundID)
        : base(string.Format("bg_{0}", backgroundID))
    {
        _type = type;
    }

    public override string Path
    {
        get
        {
            return string.Format("background_dailypurchase/Type{0}/{1}.{2}", _type, _textureName, Extension);
        }
    }

    public override string Lang
    {
        get
        {
            return DefMultiLang.GetFileNameTU();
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
