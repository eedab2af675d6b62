/// <summary>
/// Counted loading panel for "Loading/PanelDownload", ordered at the download mask depth on
/// creation.
/// </summary>
public class PanelDownloadControl : PanelBaseLoadControl
{
    protected override string PrefabName
    {
        get { return "Loading/PanelDownload"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _panel.SetOrder(DefNguiOrder.DOWNLOAD_MASK);
    }
}
