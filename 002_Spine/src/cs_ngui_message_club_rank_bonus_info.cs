/*
 * Lists every club rank reward tier in a scrolling panel, with one instantiated row per tier
 * filled by cs_rank_def.setClubRankBonusInfo. The panel closes through clearMessage from either
 * the close button or EscapeHandle.
 */
using UnityEngine;

public sealed class cs_ngui_message_club_rank_bonus_info : cs_ngui_base
{
	private GameObject _btn_x;

	public cs_ngui_message_club_rank_bonus_info()
		: base(msg: true, bundle: false)
	{
		base._prefabName = "message/panel_message_rank_bonus_info";
		base._pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_x = bindGameObject("button_x");
		createBonusList();
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick && e.fromGameObj.Equals(_btn_x))
		{
			cs_main.getInstance.getCsMM.clearMessage();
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

	private void createBonusList()
	{
		GameObject parent = bindGameObject("content/scroll_view_rank_bonus_info/content");
		GameObject gameObject = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_info");
		// If the row prefab fails to load, the panel opens with an empty list.
		if (gameObject != null)
		{
			int rewardListCount = cs_rank_def.getRewardListCount();
			for (int i = 0; i < rewardListCount; i++)
			{
				GameObject gameObject2 = Object.Instantiate(gameObject);
				gameObject2.transform.parent = parent.transform;
				gameObject2.transform.localScale = gameObject.transform.localScale;
				// Rows are 50 units apart starting at the top and pushed 5 back on z; even rows
				// hide the light bar, so the visible bars alternate.
				gameObject2.transform.localPosition = new Vector3(0f, -50 * i, -5f);
				gameObject2.transform.localRotation = gameObject.transform.localRotation;
				if (i % 2 == 0)
				{
					gameObject2.transform.Find("sprite(light_bar)").gameObject.SetActive(value: false);
				}
				cs_rank_def.setClubRankBonusInfo(i, gameObject2);
			}
		}
	}

	public override void EscapeHandle()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
