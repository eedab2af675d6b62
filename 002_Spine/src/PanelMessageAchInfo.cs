/*
 * Panel fields for an achievement detail message: close button, icon anchor, and reward, title and
 * description labels.
 */
using UnityEngine;

public class PanelMessageAchInfo : UIBasePanel
{
    public UIButtonClickEx BtnX;

    public GameObject       ContentAchIcon;
    public UILabel          LabelCoin;
    public UILabel          LabelExp;
    public UILabel          LabelAchievements;
    public UILabel          LabelTitle;
    public UILabel          LabelInfo;
}
