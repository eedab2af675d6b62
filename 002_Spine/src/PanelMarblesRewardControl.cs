/*
 * Shows the reward popup for paid money rewards, filling a localized template with the base
 * amount, VIP bonus and total. ShowUI hands back a waiting routine from the base class.
 * PanelMarblesControl yields on it, so its success sequence pauses until the close button clears
 * the waiting flag.
 */
using System.Collections;
using UnityEngine;

public class PanelMarblesRewardControl : UIBasePanelControl {
    private PanelMarblesReward _panelMarblesReward;

    public PanelMarblesRewardControl()
        : base() {
    }

    protected override string PrefabName {
        get {
            return "activity/marbles/PanelMarblesReward";
        }
    }

    protected override void V_Create() {
        base.V_Create();
        _panelMarblesReward = _uiObj as PanelMarblesReward;

        // ButtonSet
        _panelMarblesReward.ButtonCancel.AddEvent(OnClickCancel);

        // Order
        _panel.SetOrder(DefNguiOrder.MARBLES_REWARD);
    }

    protected override void V_PostVisible(bool isVisible, object[] param) {
        base.V_PostVisible(isVisible, param);
        if (isVisible) {
            // The parameters must be boxed doubles in the order money, bonus, total, as ShowUI
            // passes them; any other type makes these casts throw.
            var money = ((double)param[0]).ExFormatNumberWithComma();
            var bonus = ((double)param[1]).ExFormatNumberWithComma();
            var count = ((double)param[2]).ExFormatNumberWithComma();
            _panelMarblesReward.Label.text = string.Format(cs_xml_data.getInstance.GetStrV2(15018), money, bonus, count);
        }
    }

    private void OnClickCancel(GameObject button) {
        // Clearing the inherited flag ends the wait that ShowUI returned, and the marbles sequence
        // then continues.
        _isWaiting = false;
    }

    public static IEnumerator ShowUI(double money, double vipBonus, double totalMoney) {
        var panel = new PanelMarblesRewardControl();
        if (panel != null) {
            panel.Create();
            // The amounts travel as show parameters and are read back in V_PostVisible.
            return panel.Waiting(true, new object[] { money, vipBonus, totalMoney }, null);
        }
        return null;
    }
}
