/*
 * Panel fields for the VIP-up message's icon, lock, close label and button.
 */
using UnityEngine;

public class PanelMessageVipUp : UIBasePanel
{
    public GameObject PointVip;
    public UISprite SpriteLock;

    public UILabel          LabelClose;
    public UIButtonClickEx  BtnYes;
}
