using UnityEngine;

/// <summary>
/// View of the activity notice hint: its text and the button that goes to the activity.
/// </summary>
public class PanelNoticeHint : UIBaseObject
{
    public UILabel LabelContent;
    public UILabel LabelButton;
    public UIButtonClickEx ButtonGo;
}
