using System.Collections;
using UnityEngine;

/// <summary>
/// Player menu of the roulette: spin, bet, max and min stake and pay table buttons; the stake
/// areas come with the table background the main adds from the game bundle (initBackground).
/// </summary>
public class cs_ngui_roulette_menu : cs_ngui_base
{
	GameObject _btn_spin;
	GameObject _btn_bet;
	GameObject _btn_stakemax;
	GameObject _btn_stakemin;
	GameObject _btn_paytable;
	GameObject[] _btn_areas = new GameObject[0];

	public cs_ngui_roulette_menu() : base(false, false)
	{
		_prefabName = "inGameRoulette/panel_roulette_menu";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_spin = bindGameObject("menu_button/button_spin");
		_btn_bet = bindGameObject("menu_button/button_bet");
		_btn_stakemax = bindGameObject("menu_button/button_stake_max");
		_btn_stakemin = bindGameObject("menu_button/button_stake_min");
		_btn_paytable = bindGameObject("menu_button/button_paytable");
		setOrder(DefNguiOrder.SLOT_MENU);
	}

	/// <summary>Binds the stake areas of the table background placed under the panel.</summary>
	public void initBackground()
	{
		Transform areas = null;
		foreach (Transform child in _panelGameObj.transform)
			if (child.Find("stake_area") != null)
				areas = child.Find("stake_area");
		_btn_areas = new GameObject[areas != null ? areas.childCount : 0];
		for (int i = 0; i < _btn_areas.Length; i++)
			_btn_areas[i] = areas.GetChild(i).gameObject;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		cs_roulette_main main = cs_roulette_main.getInstance;
		if (e.fromGameObj.Equals(_btn_spin))
			main.onSpin(false);
		else if (e.fromGameObj.Equals(_btn_bet))
			main.upBetNumber();
		else if (e.fromGameObj.Equals(_btn_stakemax))
			main.goMaxStake();
		else if (e.fromGameObj.Equals(_btn_stakemin))
			main.goMinStake();
		else if (e.fromGameObj.Equals(_btn_paytable))
			main.showPaytable();
		else
		{
			int area = System.Array.IndexOf(_btn_areas, e.fromGameObj);
			if (area >= 0)
				main.upStakeNum(area);
		}
		return true;
	}
}
