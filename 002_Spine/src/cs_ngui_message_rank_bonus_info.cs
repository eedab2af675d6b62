/*
 * Shows a rank bonus list that createBonusList builds once in V_Create. It stacks one instantiated
 * row per rank, from 13 down to 1, and cs_rank_def.setRankBonusInfo fills each row. The close
 * button and EscapeHandle both just clear the message.
 */
using UnityEngine;

public sealed class cs_ngui_message_rank_bonus_info : cs_ngui_base {
	GameObject	_btn_x;
	public cs_ngui_message_rank_bonus_info() : base(true, false) {
		_prefabName		= "message/panel_message_rank_bonus_info";
		_pixelPerfect	= false;
    }

	protected override void	V_Create()
	{
		_btn_x	= bindGameObject("button_x");
		createBonusList();
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_x))
			{
				cs_main.getInstance.getCsMM.clearMessage();
				return true;
			}
		}
		
		return false;
	}

	protected override void	V_postVisible(bool isVisible)
	{
		if (!isVisible)
		{
		}
	}
	
	protected override void V_Destroy()
	{
	}

	void createBonusList()
	{
		GameObject content = bindGameObject("content/scroll_view_rank_bonus_info/content");
		
		GameObject obj = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_info");

		UILocalize	label			= bindGameObject("label(content)").GetComponent<UILocalize>();
		// The key and its resolved value are set from the same localize id.
		label.key = "771";
		label.value = GMethod.getLocalizeString("771");

		// If the row prefab fails to load, the list stays empty.
		if(obj != null) 
		{
			int count = 0;
			// Rows sit 50 units apart in descending rank: 13 at y 0, 12 at -50, and 1 at -600.
			for(int i = 13 ; i >= 1 ; i -- )
			{
				GameObject bonus_list_obj = (GameObject)MonoBehaviour.Instantiate(obj);
				bonus_list_obj.transform.parent = content.transform;
				bonus_list_obj.transform.localScale = obj.transform.localScale;
				bonus_list_obj.transform.localPosition = new Vector3(0f, -50 * count, -5f);
				bonus_list_obj.transform.localRotation = obj.transform.localRotation;
				// Even counts hide the light bar, so the bar alternates starting with rank 12 lit.
				if (count % 2 == 0)
					bonus_list_obj.transform.Find ("sprite(light_bar)").gameObject.SetActive (false);

				cs_rank_def.setRankBonusInfo(i, bonus_list_obj);

				count = count + 1;

			}
		}
	}

	public override void EscapeHandle ()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
