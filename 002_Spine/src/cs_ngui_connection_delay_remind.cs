/*
 * Shows and hides a connection-delay panel: creation sets its draw order to
 * DefNguiOrder.CONNECTION_DELAY and starts it hidden, and Show and Hide only flip visible, which
 * V_postVisible passes on to the panel's active state.
 */
using UnityEngine;

public sealed class cs_ngui_connection_delay_remind : cs_ngui_base
{
	#region PUBLIC FUNCTION
	public cs_ngui_connection_delay_remind()
        : base(true, false)
    {
        _prefabName = "share/PanelConnectionDelay";

        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        setOrder(DefNguiOrder.CONNECTION_DELAY);
        visible = false;
    }
	
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        return false;
    }
	
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy()
	{
		
	}
	
	public void Show(string lab = "")
	{
        visible = true;
	}
	
	public void Hide()
	{
        visible = false;
	}
	#endregion
}
