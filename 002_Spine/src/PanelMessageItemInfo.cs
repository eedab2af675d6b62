/*
 * Panel fields for an item's name, description and a single button.
 */
using UnityEngine;

public class PanelMessageItemInfo : UIBasePanel
{
    public UIButtonClickEx Button;

    public UILabel LabelName;
    public UILabel LabelDescription;
}
