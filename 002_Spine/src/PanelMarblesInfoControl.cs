/*
 * Shows the marbles info panel as a fresh instance for each ShowUI call, above the marbles panel's
 * sort order. The cancel button hides it and then destroys it.
 */
using UnityEngine;

public class PanelMarblesInfoControl : UIBasePanelControl {
    private PanelMarblesInfo _panelMarblesInfo;

    public PanelMarblesInfoControl()
        : base() {
    }

    protected override string PrefabName {
        get {
            return "activity/marbles/PanelMarblesInfo";
        }
    }

    protected override void V_Create() {
        base.V_Create();
        _panelMarblesInfo = _uiObj as PanelMarblesInfo;

        // ButtonSet
        _panelMarblesInfo.ButtonCancel.AddEvent(OnClickCancel);

        // Order
        _panel.SetOrder(DefNguiOrder.MARBLES_INFO);
    }

    private void OnClickCancel(GameObject button) {
        // The panel is destroyed after hiding rather than kept, since each ShowUI builds a new
        // one.
        CoroutineV2.Single(HideThenDestroy()).Start();
    }

    public static void ShowUI() {
        // Nothing holds the instance; the button handler alone ends its life.
        var panel = new PanelMarblesInfoControl();
        panel.Create().Show();
    }
}
