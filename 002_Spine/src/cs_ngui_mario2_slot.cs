using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The small slot shown under each seat of the second Mario machine. The player's own slot is
/// bound with ui index -1 ("slot_self"); tablemates use "slot_0".. in the order of their machines.
/// </summary>
public class cs_ngui_mario2_slot : cs_ngui_base
{
	Dictionary<int, GameObject> _slots = new Dictionary<int, GameObject>();
	List<GameObject> _others = new List<GameObject>();

	public cs_ngui_mario2_slot() : base(false, false)
	{
		_prefabName = "inGameMario/panel_mario2_slot";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		setOrder(DefNguiOrder.MARIO2_OTHER_MENU);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	/// <summary>Ties a seat to its slot; seats bound again keep their first slot.</summary>
	public void bindFromSeatID(int seat_id, int ui_index)
	{
		if (_slots.ContainsKey(seat_id))
			return;
		GameObject slot = bindGameObject(ui_index < 0 ? "slot_self" : "slot_" + ui_index);
		_slots.Add(seat_id, slot);
		if (ui_index >= 0)
			_others.Add(slot);
	}

	/// <summary>Tablemates' slots follow the tablemates when the main machine is shown alone.</summary>
	public void setOtherVisible(bool show)
	{
		foreach (GameObject slot in _others)
			slot.SetActive(show);
	}
}
