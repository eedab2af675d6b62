/*
 * Example panel control that loads "share/Panel_Example" under the UILayer anchor and attaches to
 * the shared observer. After creation, it wires one button to a click log and the other to a
 * press-state log.
 */
using UnityEngine;
using UnityEngine.Events;

// UI範例
public class PanelExampleControl : UIBasePanelControl
{
    private PanelExampleObj _uiPanel;
    public PanelExampleControl()
        : base()    // 選項1(預設): 顯示在UILayer, Panel類別
    {
        _uiPanel = (PanelExampleObj)_uiObj;
        AttachObesrvCb(CommonObs.Instance);
    }
    protected override string PrefabName
    {
        get { return "share/Panel_Example"; }
    }

    protected override void V_Create()
    {
        _uiPanel = (PanelExampleObj)_uiObj;
        _uiPanel.Btn1.AddEvent(Method);
        _uiPanel.Btn2.AddEvent(Method2);
    }

    private void Method()
    {
        Debug.Log("On Click");
    }

    private void Method2(bool pressed)
    {
        Debug.Log("On Press " + pressed);
    }
}
