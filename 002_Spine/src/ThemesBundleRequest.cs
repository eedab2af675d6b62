/*
 * Loads a theme bundle whose file name and version come from the theme's XML entry, looked up by
 * key on every read, and keeps it cached.
 */
using UnityEngine;

//主題變數
public class ThemesBundleRequest : BundleRequest
{
    private string _themeKey;

    public ThemesBundleRequest(string themeKey) : base(cs_xml_data.getInstance.getThemesData(themeKey).getFileName, string.Empty)
    {
        _themeKey = themeKey;
    }

    public override int Ver
    {
        get { return cs_xml_data.getInstance.getThemesData(_themeKey).getVer; }
    }

    public override bool InCache
    {
        get { return true; }
    }

}
