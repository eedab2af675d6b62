/*
 * Shows one reward panel holding a money amount and icons for other items; PanelObtain picks it
 * when both kinds are present. V_Create wires the confirm button, writes the merged money count
 * with comma grouping, fills the grid the same way as PanelObtainItemControl and sets the draw
 * order. Confirming hides the panel and then destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelObtainMixedItemControl : UIBasePanelControl
{
    private MoneyItem _moneyItem;
    private List<IResourceItem> _otherItems;
    private PanelObtainMixedItem _uiPanel;

    public PanelObtainMixedItemControl(MoneyItem moneyItem, List<IResourceItem> otherItems)
        : base()
    {
        _moneyItem = moneyItem;
        _otherItems = otherItems;
    }

    protected override string PrefabName
    {
        get
        {
            return "share/Obtain/PanelObtainMixedItem";
        }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelObtainMixedItem)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnClickYes);

        SetMoney();
        AddItems();

        _uiPanel.SetOrder(DefNguiOrder.OBTAIN);
    }

    private void SetMoney()
    {
        _uiPanel.LabelMoney.text = _moneyItem.Count.ExFormatNumberWithComma();
    }

    private void AddItems()
    {
        foreach (var item in _otherItems)
        {
            var control = item.CreateIconObj(_uiPanel.GridItemContent.gameObject, ResourceItemIconType.Normal);
            control.Create().Show();
            control.SetScale(0.8f, 0.8f);
            control.OffsetDepth(5);
        }

        // Repositioning once, after all icons are added, lays them out together.
        _uiPanel.GridItemContent.Reposition();
    }

    private void OnClickYes(GameObject button)
    {
        CoroutineV2.Single(HideThenDestroy()).Start();
    }
}
