/*
 * Panel fields for a confirm and cancel message whose confirm button reacts to presses.
 */
using UnityEngine;

public class PanelMessageYesNoURL : UIBasePanel
{
    public UIButtonPressEx BtnYes;
    public UIButtonClickEx BtnNo;
    public UILabel LabelContent;
}
