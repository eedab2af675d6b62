/*
 * Shows a reward panel with only a money amount; PanelObtain uses it when every item is money.
 * V_Create wires the confirm button and writes the count with comma grouping, and confirming hides
 * the panel and then destroys it.
 */
using UnityEngine;

public class PanelObtainMoneyControl : UIBasePanelControl
{
    private MoneyItem _moneyItem;
    private PanelObtainMoney _uiPanel;

    public PanelObtainMoneyControl(MoneyItem moneyItem)
        : base()
    {
        _moneyItem = moneyItem;
    }

    protected override string PrefabName
    {
        get
        {
            return "share/Obtain/PanelObtainMoney";
        }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelObtainMoney)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnClickYes);

        SetMoney();

        _uiPanel.SetOrder(DefNguiOrder.OBTAIN);
    }

    private void SetMoney()
    {
        _uiPanel.LabelMoney.text = _moneyItem.Count.ExFormatNumberWithComma();
    }

    private void OnClickYes(GameObject button)
    {
        CoroutineV2.Single(HideThenDestroy()).Start();
    }
}
