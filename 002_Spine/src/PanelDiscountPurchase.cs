using UnityEngine;

/// <summary>
/// View of the discount offer popup: name, coins and price of the offer, purchases left, time
/// left, and the buy and close buttons.
/// </summary>
public class PanelDiscountPurchase : UIBasePanel
{
    public UILabel LabelName;
    public UILabel LabelCoin;
    public UILabel LabelPrice;
    public UILabel LabelRemainingBuy;
    public UILabel LabelTime;
    public UIButtonClickEx ButtonBuy;
    public UIButtonClickEx ButtonClose;
}
