/*
 * Shows a VIP level-up message for a given VIP level. V_Create builds a large VIP icon under
 * PointVip and sets the message order. When shown, an auto-close countdown fills the close label.
 * After showing, the confirm button is disabled for 0.25 seconds, then re-enabled as the lock
 * sprite opens. Any close that goes through CloseMsg then opens the VIP panel.
 */
using System;

public class PanelMessageVipUpControl : UIBaseMessageControl
{
    PanelMessageVipUp _uiPanel;
    int _vip;

    public PanelMessageVipUpControl(int vip) : base()
    {
        _vip = vip;
    }

    protected override string PrefabName { get { return "message/Vip/PanelMessageVipUp"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelMessageVipUp)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnClick);

        var icon = new ObjectBigVipControl(_uiPanel.PointVip);
        icon.Create().Show();
        // SetData follows Create so that the icon's view exists when the level is applied.
        icon.SetData(_vip);

        _uiPanel.SetOrder(DefNguiOrder.MESSAGE);
    }

    protected override void V_PostVisible(bool isVisible, params object[] param)
    {
        if (isVisible)
        {
            CoroutineV2.Single(DelayCancel((x) => {
                _uiPanel.LabelClose.text = string.Format(cs_xml_data.getInstance.getStr(11231), x);
            })).Start(_uiObj);
        }
    }

    protected override void V_AfterShow()
    {
        CoroutineV2.Serial(
            CoroutineV2.Action(()=> {
                _uiPanel.BtnYes.Interactable = false;
            }),
            CoroutineV2.WaitTime(0.25f),
            CoroutineV2.Action(() => {
                _uiPanel.BtnYes.Interactable = true;
                _uiPanel.SpriteLock.spriteName = "lock_open";
            })
        ).Start();
    }

    protected override void CloseMsg()
    {
        // The VIP panel opens only after this message has closed.
        base.CloseMsg();
        PanelVipControl.ShowUI();
    }

    protected void OnClick(UnityEngine.GameObject button)
    {
        CloseMsg();
    }
}
