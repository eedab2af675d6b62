/*
 * Shows a club-unlocked notice whose only action, the OK button, goes through EscapeHandle to
 * clear the message.
 */
using UnityEngine;

public sealed class cs_ngui_message_club_unlock : cs_ngui_base
{
	private GameObject _btn_ok;

	public cs_ngui_message_club_unlock()
		: base(msg: true, bundle: false)
	{
		base._prefabName = "message/panel_message_club_unlock";
		base._pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_ok = bindGameObject("button_ok");
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_ok))
			{
				EscapeHandle();
			}
			// Every click is reported as handled, even one that misses the OK button.
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
	}

	public override void EscapeHandle()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
