/// <summary>
/// Inspector references for the money reward panel: confirm button and amount label.
/// </summary>
public class PanelObtainMoney : UIBasePanel
{
    public UIButtonClickEx BtnYes;
    public UILabel LabelMoney;
}
