/// <summary>
/// Panel component for the download prefab, adding nothing to UIBasePanel.
/// </summary>
public class PanelDownload : UIBasePanel
{

}
