/// <summary>
/// View for the marbles reward popup: one text label and a close button.
/// </summary>
public class PanelMarblesReward : UIBasePanel {
    public UIButtonClickEx ButtonCancel;
    public UILabel Label;
}
