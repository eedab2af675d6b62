/*
 * Panel fields for a confirm and cancel message with one content label.
 */
using UnityEngine;

public class PanelMessageYesNo : UIBasePanel
{
    public UIButtonClickEx BtnYes;
    public UIButtonClickEx BtnNo;
    public UILabel LabelContent;
}
