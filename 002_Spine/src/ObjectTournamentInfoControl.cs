/*
 * Runs the paged tournament rules popup. V_Create builds an ordered page list: first either the
 * club or the person intro page, chosen by the type of tournament 1, then six shared pages. Back
 * and Next move through this list with wrap-around. RefreshTable then shows only the current page.
 * Closing simply hides the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObjectTournamentInfoControl : UIBaseObjectControl
{
    private ObjectTournamentInfo _panelInfo;

    /// <summary>
    /// The number of shared pages, found as page_0 to page_5 under panel_normal.
    /// </summary>
    private const int PAGE_COUNT_TOURNAMENT_INFO = 6;

    private int _curPageID = 0;
    /// <summary>
    /// The pages in display order. _curPageID indexes this list, so it holds seven entries after
    /// V_Create.
    /// </summary>
    private List<GameObject> _pageData = new List<GameObject>();

    public ObjectTournamentInfoControl(GameObject parnet) : base(parnet)
    {
    }

    /// <summary>
    /// 子类务必实现本方法.<br/>
    /// 自身提供给管理器的资源prefab路径.
    /// </summary>
    protected override string PrefabName { get { return "tournament/ObjectTournamentInfo"; } }


    protected override void V_Create()
    {
        base.V_Create();

        _panelInfo = (ObjectTournamentInfo)_uiObj;
        _panelInfo.ButtonBack.AddEvent(OnClickBack);
        _panelInfo.ButtonNext.AddEvent(OnClickNext);
        _panelInfo.ButtonClose.AddEvent(OnClickClose);

        // Both intro pages start hidden, and only the chosen one joins the list, so the other is
        // never shown.
        _panelInfo.ObjectPageClub.SetActive(false);
        _panelInfo.ObjectPagePerson.SetActive(false);

        // Type 0 selects the club intro page. Any other value selects the person intro page.
        int type = cs_xml_data.getInstance.getTournamentType(1);
        if (type == 0)
        {
            _pageData.Add(_panelInfo.ObjectPageClub);
        }
        else
        {
            _pageData.Add(_panelInfo.ObjectPagePerson);
        }
        for (int i = 0; i < PAGE_COUNT_TOURNAMENT_INFO; i++)
        {
            GameObject pageObj = _panelInfo.BindGameObject(string.Format("panel_normal/page_{0}",i));
            _pageData.Add(pageObj);
        }

        RefreshTable();
    }

    #region 按鈕反址
    void OnBack()
    {
        // Wraps to the last page. Example: with seven pages, going back from page 0 lands on page
        // 6.
        _curPageID--;
        if (_curPageID < 0)
        {
            _curPageID = _pageData.Count - 1;
        }

        RefreshTable();
    }

    void OnNext()
    {
        _curPageID++;
        if (_curPageID >= _pageData.Count)
        {
            _curPageID = 0;
        }

        RefreshTable();
    }

    //刷新表格
    void RefreshTable()
    {
        // Guards the indexing below, since RefreshTable would throw on an empty list.
        if (_pageData.Count <= 0)
        {
            return;
        }
        foreach(GameObject obj in _pageData)
        {
            obj.SetActive(false);
        }
        _pageData[_curPageID].SetActive(true);
    }
    #endregion

    void OnClickNext(GameObject button)
    {
        OnNext();
    }

    void OnClickBack(GameObject button)
    {
        OnBack();
    }

    void OnClickClose(GameObject button)
    {
        // Only hides the popup. There is no close callback.
        Hide();
    }
}
