/// <summary>
/// Inspector references for the item reward panel: its confirm button and icon grid.
/// </summary>
public class PanelObtainItem : UIBasePanel
{
    public UIButtonClickEx BtnYes;
    public UIGrid GridItemContent;
}
