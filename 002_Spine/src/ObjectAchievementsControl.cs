/*
 * Builds an achievements panel with a scrollable list of main achievement kinds and, for the
 * selected kind, a grid of icons grouped under sub-type headers. V_Create hooks the kind list's
 * item factory and fills it with names taken in ACHI_UI_DISPLAY_ORDER order. SetData stores the
 * player's achievement info and selects kind 0. Each new selection destroys the previous icon
 * container and rebuilds it in showSubKind, placing headers and icons by hand and marking
 * unfinished achievements. SetData must come after creation, because _objAch is assigned in
 * V_Create.
 */
using HeavyDutyInspector;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 成就詳細介面
/// </summary>
public class ObjectAchievementsControl : UIBaseObjectControl
{
    ////////// 成員變數 //////////

    //物件
    ObjectAchievements _objAch = null;
    /// <summary>
    /// Container cloned from SourceKind under ScrollViewAch. It holds the headers and icons of the
    /// kind now shown, and is null when nothing is built, which is what lets showSubKind create it
    /// again.
    /// </summary>
    GameObject _kind;

    //data
    cs_achievement_info _achInfo;

    //記錄
    int _current_ach_kind = -1;

    /// <summary>
    /// Kind names in list order, so an item index is also an index into ACHI_UI_DISPLAY_ORDER.
    /// </summary>
    List<string> _achKinds = new List<string>();
    /////////// function /////////

    public ObjectAchievementsControl(GameObject parnet)
        : base(parnet)
    {

    }

    protected override string PrefabName
    {
        get { return "share/PlayerInfo/ObjectAchievements"; }
    }

    protected override void V_Create()
    {
        _objAch = _uiObj as ObjectAchievements;

        _objAch.ScrollViewAchKind.onItemCreate = this.CreateAchKind;
        // Both sources are templates that are cloned later, so the originals stay hidden.
        _objAch.SourceKind.SetActive(false);
        _objAch.SourceSubSortBar.SetActive(false);

        SetAchKindDatas();
    }

    public void Reset()
    {
        // -1 matches no list index, so the next selectAchKind(0) rebuilds instead of returning
        // early.
        _current_ach_kind = -1;
    }

    public void SetData(cs_achievement_info achInfo)
    {
        _achInfo = achInfo;
        // If kind 0 is already current, selectAchKind returns without rebuilding, and the new
        // achInfo only shows after Reset has been called.
        selectAchKind(0);
    }

    private void SetAchKindDatas()
    {
        _achKinds.Clear();

        // The count is capped at the display-order length so that ACHI_UI_DISPLAY_ORDER[k] stays
        // in range; with 7 main types and 5 order entries, 5 kinds are listed.
        int count = cs_xml_data.getInstance.getAchMainTypeIDList().Count;
        //不足
        if (count > cs_achievement_def.ACHI_UI_DISPLAY_ORDER.Count)
            count = cs_achievement_def.ACHI_UI_DISPLAY_ORDER.Count;

        for (int k = 0; k < count; k++)
        {
            int mainType = cs_achievement_def.ACHI_UI_DISPLAY_ORDER[k];
            _achKinds.Add(cs_achievement_def.getMainTypeName(mainType));
        }
        _objAch.ScrollViewAchKind.Reposition(null);
        // The list creates its items through CreateAchKind and fills each one through
        // UpdateAchKind.
        _objAch.ScrollViewAchKind.SetContent<ObjectAchKind>(_achKinds.Count, this.UpdateAchKind);
    }

    private Transform CreateAchKind(Transform parent)
    {
        ObjectAchKindControl objAchKindControl = new ObjectAchKindControl(parent.gameObject, OnSelectAchKind);
        objAchKindControl.Create().Show();

        return objAchKindControl.ObjAchKind.transform;
    }

    private void UpdateAchKind(ObjectAchKind obj, int index)
    {
        ObjectAchKindControl objAchKindControl = obj.UIControl as ObjectAchKindControl;
        // The last argument marks the item that matches the current selection as highlighted.
        objAchKindControl.SetData(index, _achKinds[index], _current_ach_kind == index);
    }

    private void OnSelectAchKind(int index)
    {
        selectAchKind(index);
    }

    void selectAchKind(int kind)
    {
        // Re-selecting the shown kind is ignored, so clicking the highlighted item does nothing.
        if (kind == _current_ach_kind)
        {
            return;
        }

        _current_ach_kind = kind;

        // Refreshes the list items so the highlight follows the new selection.
        _objAch.ScrollViewAchKind.UpdateContent(null);
        // The old container must be destroyed first, because showSubKind only creates _kind when
        // it is null.
        this.removeKindAllAch();
        this.showSubKind(_current_ach_kind);
    }

    void showSubKind(int mainKind)
    {
        if (_kind == null)
        {
            var parent = _objAch.ScrollViewAch.gameObject;
            _kind = parent.ExAddChild(_objAch.SourceKind);
        }

        // mainKind is a list index and is mapped here to the type id used by the XML data.
        int type = cs_achievement_def.ACHI_UI_DISPLAY_ORDER[mainKind];
        cs_achi_main_type_container achMainTypeContainer = cs_xml_data.getInstance.getAchiMainTypeContainer(type);
        List<List<int>> achievementArray = achMainTypeContainer.getSubTypeAchievements();


        int count = achievementArray.Count;
        int i = 0;
        int j = 0;
        int col = 0;
        int achCount = 0;

        int offsetRow = 0;
        int offsetCol = 0;

        for (i = 0; i < count; ++i)
        {
            achCount = achievementArray[i].Count;
            if (achCount == 0)
                continue;

            col = achCount / 4;
            if (col < 1)
                col = 1;
            int row = 0;

            for (j = 0; j < achCount; ++j)
            {
                cs_achievement_data_xml xmlData = cs_xml_data.getInstance.getAchData(achievementArray[i][j]);
                // Icons go four to a line. At row 0 a sub-type starts: its header is placed and
                // offsetRow grows. Each later multiple of 4 wraps to a new line: offsetCol grows
                // and row resets. For 9 achievements, j=0 places the header, j=4 and j=8 each
                // wrap, giving three lines.
                if ((row % 4) == 0)
                {
                    if (row == 0)
                    {
                        GameObject objSubSort = _kind.ExAddChild(_objAch.SourceSubSortBar);
                        // Headers stack downward: each earlier sub-type adds 295 (its header and
                        // first line) and each wrapped line adds 215. The counters are read before
                        // this sub-type increments them.
                        objSubSort.transform.localPosition = new Vector3(0, -34 - (offsetRow * 295) - (offsetCol * 215));

                        string subtype = achMainTypeContainer.getSubTypeTitle(i);
                        objSubSort.transform.Find("label").GetComponent<UILabel>().text = subtype;

                        ++offsetRow;
                    }
                    else
                    {
                        ++offsetCol;
                        row = 0;
                    }
                }
                if (xmlData != null)
                {
                    var objAchIconControl = new ObjectAchIconControl(_kind, ObjectAchIconControl.Type.Normal);
                    objAchIconControl.Create().Show();
                    objAchIconControl.SetData(xmlData);
                    // Achievements not yet finished by the player get the not-obtained look.
                    if (!_achInfo.isFinishAchievement((uint)xmlData.getID))
                    {
                        objAchIconControl.SetNoGetState();
                    }
                    // x = -285 + 190*row gives columns at -285, -95, 95 and 285. The y uses
                    // offsetRow-1 because offsetRow was already counted for this sub-type's
                    // header. row advances even when xmlData is null, which leaves a gap.
                    objAchIconControl.UIObj.SetPosition(-285 + row * (170 + 20), -164 - offsetCol * 215 - (offsetRow - 1) * 295);
                }
                ++row;
            }
        }

        // The container grows downward from its origin, so its height is the sum of all sections,
        // and the collider is centered half that distance below the origin.
        _kind.GetComponent<UIWidget>().height = offsetCol * 215 + offsetRow * 295;
        _kind.GetComponent<BoxCollider>().size = new Vector3(755, offsetCol * 215 + offsetRow * 295);
        _kind.GetComponent<BoxCollider>().center = new Vector3(0, -(offsetCol * 215 + offsetRow * 295) * 0.5f);
    }
    void removeKindAllAch()
    {
        if (_kind != null)
        {
            GameObject.Destroy(_kind);
            _kind = null;
        }
        // Scrolls the achievement view back to its start for the next content.
        _objAch.ScrollViewAch.ResetPosition();
    }
}
