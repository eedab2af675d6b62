/*
 * Drives one tournament area slot on the map. On creation it wires the click, builds a face widget
 * and picks the map icon from the area's index. Afterwards a caller shows one of three visuals: a
 * local profile image, a player face or a club flag. Each Show method first calls HideAll, so only
 * one visual is visible at a time. A click reports the slot's index back through the callback
 * given to the constructor.
 */
using UnityEngine;
using System;

public class ObjectTournamentAreaControl : UIBaseObjectControl
{
    private ObjectTournamentArea _areaObj;
    private ObjectFaceControl _face;
    private cs_tournament_rank_data _data;
    /// <summary>
    /// Receives _index when the slot is clicked, so one handler can serve several slots.
    /// </summary>
    private Action<int> _callback;
    private int _index;

    public ObjectTournamentAreaControl(GameObject parnet, int index, Action<int> callback) : base(parnet)
    {
        _index = index;
        _callback = callback;
    }

    /// <summary>
    /// 子类务必实现本方法.<br/>
    /// 自身提供给管理器的资源prefab路径.
    /// </summary>
    protected override string PrefabName { get { return "tournament/ObjectTournamentArea"; } }



    protected override void V_Create()
    {
        base.V_Create();
        _areaObj = (ObjectTournamentArea)_uiObj;
        _areaObj.Button.AddEvent(OnClick);

        _face = new ObjectFaceControl(_areaObj.PointFace, ObjectFaceControl.GotoType.None);
        _face.Create();

        // The XML lookup takes a 1-based area number and returns a 1-based map number, hence the
        // +1 and -1. Example: _index 0 asks for area 1, and a result of 3 selects AreaString[2].
        int mapIndex = cs_xml_data.getInstance.getTournamentMap(_index + 1);
        _areaObj.SpriteMap.spriteName = "icon_" + PanelTournamentMenuControl.AreaString[mapIndex-1];
        _areaObj.SpriteMap.MakePixelPerfect();
    }

    public void ShowDefaultFace(int profileImage)
    {
        // The Show methods call HideAll first, which uses _face, so they need V_Create to have
        // run.
        HideAll();
        _areaObj.ObjectDefaultFace.SetActive(true);
        GMethod.showLocalProfileImage(_areaObj.ObjectDefaultFace, profileImage);
    }

    public void ShowFace(cs_tournament_person_data data)
    {
        HideAll();
        
        _face.Show();
        _face.SetData(data);
    }

    public void ShowClubFlag(int style, int pattern, uint color)
    {
        HideAll();
        _areaObj.ObjectClubFlag.SetActive(true);
        GMethod.showClubFlag(_areaObj.ObjectClubFlag, style, pattern, color);
    }

    void HideAll()
    {
        _areaObj.ObjectDefaultFace.SetActive(false);
        _areaObj.ObjectClubFlag.SetActive(false);
        _face.Hide();
    }

    void OnClick(GameObject button)
    {
        // With no callback, clicks are ignored.
        if (_callback != null)
        {
            _callback(_index);
        }
    }
}
