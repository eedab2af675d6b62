/// <summary>
/// View for the marbles info panel, exposing only its close button.
/// </summary>
public class PanelMarblesInfo : UIBasePanel {
    public UIButtonClickEx ButtonCancel;
}
