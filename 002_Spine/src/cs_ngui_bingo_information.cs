using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bingo rules, pages turned with back and next. It opens by itself on the player's first bingo
/// (FirstBingo); afterwards it is created hidden with the first game notice and opened from the
/// room page.
/// </summary>
public class cs_ngui_bingo_information : cs_ngui_base
{
	GameObject _btn_close;
	GameObject _btn_back;
	GameObject _btn_next;
	List<GameObject> _pages = new List<GameObject>();
	int _page;

	public cs_ngui_bingo_information() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_information";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_close = bindGameObject("button_close");
		_btn_back = bindGameObject("button_back");
		_btn_next = bindGameObject("button_next");
		for (Transform page; (page = _panelGameObj.transform.Find("page_" + _pages.Count)) != null; )
			_pages.Add(page.gameObject);
		showPage(0);
		setOrder(DefNguiOrder.PAYTABLE);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (isVisible)
			showPage(0);
	}

	/// <summary>No notice is handled: observing only lets the first one create the window.</summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_close))
		{
			PlayerPrefs.SetInt("FirstBingo", 1);
			cs_bingo_main.getInstance.CloseBingoInformationPage();
		}
		else if (e.fromGameObj.Equals(_btn_back))
			showPage((_page + _pages.Count - 1) % _pages.Count);
		else if (e.fromGameObj.Equals(_btn_next))
			showPage((_page + 1) % _pages.Count);
		return true;
	}

	void showPage(int page)
	{
		_page = page;
		for (int i = 0; i < _pages.Count; i++)
			_pages[i].SetActive(i == page);
	}
}
