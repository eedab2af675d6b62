using UnityEngine;

/// <summary>
/// Login choice of the old login scene: social network, guest (console) or external account.
/// A choice is kept in current_login_type; cs_login_main starts that login after a short delay
/// counted in login_delay_frame.
/// </summary>
public class cs_ngui_login_menu : cs_ngui_base
{
	/// <summary>-1 while no login is pending; 0 social network, 1 console, 2 external.</summary>
	public int current_login_type = -1;
	public int login_delay_frame = 0;

	GameObject[] _btn_login;

	public cs_ngui_login_menu() : base(false, false)
	{
		_prefabName = "login/PanelLoginMenu";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_login = new[] { bindGameObject("button_facebook"), bindGameObject("button_guest"), bindGameObject("button_external") };
		setOrder(DefNguiOrder.LOGIN_MENU);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick || current_login_type != -1)
			return false;
		int type = System.Array.IndexOf(_btn_login, e.fromGameObj);
		if (type < 0)
			return false;
		current_login_type = type;
		login_delay_frame = 0;
		cs_main.getInstance.getNguiLoadPage.showLoadPage();
		return true;
	}
}
