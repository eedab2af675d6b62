/*
 * Shows a reward panel with one icon per non-money item. V_Create wires the confirm button, adds
 * every icon to the grid at 0.8 scale with its depth raised by 5, and then sets the panel's draw
 * order. Confirming hides the panel and then destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelObtainItemControl : UIBasePanelControl
{
    private List<IResourceItem> _otherItems;
    private PanelObtainItem _uiPanel;

    public PanelObtainItemControl(List<IResourceItem> otherItems)
        : base()
    {
        _otherItems = otherItems;
    }

    protected override string PrefabName
    {
        get
        {
            return "share/Obtain/PanelObtainItem";
        }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelObtainItem)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnClickYes);

        AddItems();

        _uiPanel.SetOrder(DefNguiOrder.OBTAIN);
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

        // Called once after all icons exist, so the grid lays them out together.
        _uiPanel.GridItemContent.Reposition();
    }

    private void OnClickYes(GameObject button)
    {
        CoroutineV2.Single(HideThenDestroy()).Start();
    }
}
