/// <summary>
/// Inspector references for the mixed reward panel: confirm button, money label and icon grid.
/// </summary>
public class PanelObtainMixedItem : UIBasePanel
{
    public UIButtonClickEx BtnYes;
    public UILabel LabelMoney;
    public UIGrid GridItemContent;
}
