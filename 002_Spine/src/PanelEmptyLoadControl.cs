
/// <summary>
/// 給UI抓流程用的loading(不要顯示)
/// </summary>
public class PanelEmptyLoadControl : PanelBaseLoadControl
{
    protected override string PrefabName
    {
        get { return "Loading/PanelEmptyLoad"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        // Puts this panel at the EMPTY_LOAD sorting order once the base creation step has
        // finished.
        _panel.SetOrder(DefNguiOrder.EMPTY_LOAD);
    }
}
