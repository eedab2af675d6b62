/*
 * Paytable window that pages through page panels with wrapping back and next buttons.
 * createPachiSlotContent must run after V_Create to collect the pages, and it hides the window
 * once they are set up. Showing the window always returns to page 0. Returning to page 0 through
 * the buttons fills that page's three target labels from XML pay data, using each label's current
 * text as a format string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paytable view with paging.
/// </summary>
public class cs_ngui_pachislot_description : cs_ngui_base
{
    /// <summary>
    /// Number of panel_page_N objects bound by createPachiSlotContent, which gives the page indices
    /// 0 and 1.
    /// </summary>
    private const int PAGE_COUNT_NO_XIYUFIGHT_PAGE = 2;
    private GameObject _btn_close;
    private GameObject _btn_last;
    private GameObject _btn_next;
    private UILabel _lbl_target6;
    private UILabel _lbl_target7;
    private UILabel _lbl_target8;
    /// <summary>
    /// Index into _page_data; the back and next handlers keep it between 0 and _page_data.Count -
    /// 1.
    /// </summary>
    private int _cur_pageID;
    private TweenPosition[] _tps;

    private List<UnityEngine.GameObject> _page_data = new List<GameObject>();

    public cs_ngui_pachislot_description(String prefab_name) : base(false, false)
    {
        _prefabName = "inGame/paytable/" + prefab_name;
        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        _btn_close = bindGameObject("button_close");
        _btn_last = bindGameObject("button_back");
        _btn_next = bindGameObject("button_next");

        _lbl_target6 = bindLabel("panel_page_0/target_6/Label");
        _lbl_target7 = bindLabel("panel_page_0/target_7/Label");
        _lbl_target8 = bindLabel("panel_page_0/target_8/Label");

        setOrder(DefNguiOrder.PAYTABLE);
    }
 
    protected override Boolean V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_last))
            {
                // Wraps around, so going back from page 0 with two pages lands on page 1.
                --_cur_pageID;
                if (_cur_pageID < 0)
                    _cur_pageID = _page_data.Count - 1;
                refreshTable();
                if(_cur_pageID == 0)
                {
                    setPayTableNumber();
                }
            }
            else if (e.fromGameObj.Equals(_btn_next))
            {
                ++_cur_pageID;
                if (_cur_pageID >= _page_data.Count)
                    _cur_pageID = 0;
                refreshTable();
                if (_cur_pageID == 0)
                {
                    setPayTableNumber();
                }
            }
            else if (e.fromGameObj.Equals(_btn_close))
            {
                visible = false;
            }
            // Every click is reported as handled, including clicks that match none of the three
            // buttons.
            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            // Resets to the first page each time the window is shown; setPayTableNumber is not
            // called here.
            _cur_pageID = 0;
            refreshTable();
        }
        else
        {
           
        }
        
        _panelGameObj.SetActive(isVisible);
    }

    public void setPayTableNumber() {
        // Pay data keys 2, 3 and 4 feed targets 8, 7 and 6, and a missing key throws
        // KeyNotFoundException. With label text "{0}/{1}/{2}" and data {10, 20, 30}, the label
        // becomes "10/20/30".
        Dictionary<int, int[]> tmp = cs_xml_data.getInstance.getAllPachiSlotPayData();
        int[] target8 = tmp[2];
        string target8Str = string.Format(_lbl_target8.text, target8[0], target8[1], target8[2]);
        _lbl_target8.text = target8Str;
        target8 = null;
        target8Str = null;

        int[] target7 = tmp[3];
        string target7Str = string.Format(_lbl_target7.text, target7[0], target7[1], target7[2]);
        _lbl_target7.text = target7Str;
        target7 = null;
        target7Str = null;

        int[] target6 = tmp[4];
        string target6Str = string.Format(_lbl_target6.text, target6[0], target6[1], target6[2]);
        _lbl_target6.text = target6Str;
    }

    public void createPachiSlotContent()
    {
        for (int i = 0; i < PAGE_COUNT_NO_XIYUFIGHT_PAGE; ++i)
        {
            // Each page is activated while it is collected, and refreshTable then hides every page
            // except the current one.
            UnityEngine.GameObject t = bindGameObject(String.Format("panel_page_{0}", i));
            t.SetActive(true);
            _page_data.Add(t);
        }

        refreshTable();

        // Keeps the window hidden until something sets visible to true.
        visible = false;
    }

    private void refreshTable()
    {
        // Returns early before createPachiSlotContent has collected any pages, which avoids
        // indexing an empty list.
        if (_page_data == null || _page_data.Count <= 0)
        {
            return;
        }
        
        foreach (UnityEngine.GameObject ui in _page_data)
        {
            ui.SetActive(false);
        }

        _page_data[_cur_pageID].SetActive(true);
    }
}
