/*
 * Pay table window for five card poker. Its pages are the children panel_page_0, panel_page_1 and
 * so on, collected when the window is created. Back and next step through the pages in a circle,
 * close hides the window, and each time it is shown it starts again at the first page.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pay table and rules of five card poker: pages panel_page_0.. turned with back and next.
/// </summary>
public class cs_ngui_5Poker_description : cs_ngui_base
{
	GameObject _btn_close;
	GameObject _btn_back;
	GameObject _btn_next;
	List<GameObject> _pages = new List<GameObject>();
	int _page;

	public cs_ngui_5Poker_description() : base(false, false)
	{
		_prefabName = "inGame5Poker/panel_5Poker_description";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_close = bindGameObject("button_close");
		_btn_back = bindGameObject("button_back");
		_btn_next = bindGameObject("button_next");
		// The search stops at the first index that is missing, so a gap in the numbering ends the
		// page list at that point.
		for (Transform page; (page = _panelGameObj.transform.Find("panel_page_" + _pages.Count)) != null; )
			_pages.Add(page.gameObject);
		setOrder(DefNguiOrder.PAYTABLE);
		visible = false;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		// Back adds Count before subtracting so the index never goes negative. With 4 pages, back
		// from page 0 gives (0+4-1)%4 = 3, and next from page 3 gives 0.
		if (e.fromGameObj.Equals(_btn_close))
			visible = false;
		else if (e.fromGameObj.Equals(_btn_back))
			showPage((_page + _pages.Count - 1) % _pages.Count);
		else if (e.fromGameObj.Equals(_btn_next))
			showPage((_page + 1) % _pages.Count);
		return true;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (isVisible)
			showPage(0);
	}

	void showPage(int page)
	{
		_page = page;
		for (int i = 0; i < _pages.Count; i++)
			_pages[i].SetActive(i == page);
	}
}
