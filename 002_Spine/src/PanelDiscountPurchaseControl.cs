/*
 * Shows one discount offer as a popup the caller can wait on. ShowUI creates the panel through the
 * current proc and returns its Waiting coroutine, passing the offer and its store item as
 * parameters. V_PostVisible fills the labels from those parameters. OnInfoTime keeps the countdown
 * and the Buy button current from register ticks. Buy, close and escape clear _isWaiting, which
 * ends the wait so the next offer can be shown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Popup of one discount offer (DiscountPurchaseData with its store item): the player buys it or
/// closes it; ShowUI waits until the popup is closed, so offers are shown one after another.
/// </summary>
public class PanelDiscountPurchaseControl : UIBasePanelControl
{
    PanelDiscountPurchase _uiPanel;
    DiscountPurchaseData _data;
    cs_purchase_data _payItem;

    public PanelDiscountPurchaseControl(object[] param) : base()
    {
    }

    protected override string PrefabName
    {
        get { return "sideBar/PanelDiscountPurchase"; }
    }

    protected override bool IsSupportEscape
    {
        get { return true; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _uiPanel = (PanelDiscountPurchase)_uiObj;
        _uiPanel.ButtonBuy.AddEvent(OnClickBuy);
        _uiPanel.ButtonClose.AddEvent(OnClickClose);
        // DiscountPurchaseRegister sends time ticks for every offer, so OnInfoTime filters them by
        // id.
        _uiObj.AddEvent(DiscountPurchaseRegister.Instance, RegisterType.InfoTime, OnInfoTime);
        _panel.SetOrder(DefNguiOrder.DAILY_PURCHASE);
    }

    /// <summary>param: the offer and its store item.</summary>
    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);
        if (!isVisible)
            return;
        _data = (DiscountPurchaseData)param[0];
        _payItem = (cs_purchase_data)param[1];
        // Opening the offer clears its red point before the labels are filled.
        _data.ClearRedPoint();
        _uiPanel.LabelName.text = _data.Name;
        _uiPanel.LabelCoin.text = ((double)_payItem.nBuyCount).ExFormatNumberWithComma();
        _uiPanel.LabelPrice.text = _payItem.nPrice.ToString();
        _uiPanel.LabelRemainingBuy.text = _data.RemainingBuy.ToString();
        _uiPanel.LabelTime.text = _data.Time.ExFormatTimeHHMMSS();
        // Buy is clickable only while the offer is alive and has purchases left, so 0 remaining
        // disables it.
        _uiPanel.ButtonBuy.Interactable = _data.IsAlive && _data.RemainingBuy > 0;
    }

    private void OnInfoTime(object[] param)
    {
        // param[0] is the offer id and param[1] its remaining seconds. Ticks that arrive before
        // V_PostVisible has set _data are ignored.
        if (_data != null && _data.Id == (int)param[0])
        {
            _uiPanel.LabelTime.text = ((int)param[1]).ExFormatTimeHHMMSS();
            _uiPanel.ButtonBuy.Interactable = _data.IsAlive && _data.RemainingBuy > 0;
        }
    }

    private void OnClickBuy(GameObject button)
    {
        // The purchase is started by the store item id of the offer.
        cs_main.getInstance.getCsIAP.ReadyBuyDiscountPurchase(_data.PayItemId);
        // Clearing _isWaiting right after starting the purchase ends the wait.
        _isWaiting = false;
    }

    private void OnClickClose(GameObject button)
    {
        _isWaiting = false;
    }

    public override void EscapeHandle()
    {
        _isWaiting = false;
    }

    public static IEnumerator ShowUI(DiscountPurchaseData data, cs_purchase_data payItemData)
    {
        PanelDiscountPurchaseControl panel = cs_main.getInstance.getPM.objProcNow.CreatePanel<PanelDiscountPurchaseControl>(null);
        // With no panel there is no Waiting coroutine, so null is returned.
        if (panel == null)
            return null;
        return panel.Waiting(false, new object[] { data, payItemData });
    }
}
