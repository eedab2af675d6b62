/*
 * Defines the view and control for one entry of a ladder ranking list, showing a player's face,
 * nickname and level and opening that player's profile on click. The entry stays hidden until
 * SetListInfo fills it, and Clear blanks and hides it again.
 */
using System;
using UnityEngine;

public class ObjectLadderRankInfo : UIBaseObject
{
    public FenmeRel_UIButtonClick btn;
    public GameObject face;
    public UILabel id;
    public UILabel level;
}

public class LadderRankInfoControl : UIBaseObjectControl
{
    private ObjectLadderRankInfo _infoObj;
    private int _index;

    public int AccountId { get; private set; }

    public LadderRankInfoControl(GameObject parnet, int index) : base(parnet, false)
    {
        // -1 marks an empty entry; OnClick opens a profile only for a positive id.
        AccountId = -1;

        _index = index;
    }

    protected override string PrefabName
    {
        // Each index loads its own prefab variant, e.g. index 2 loads R2D.ObjectLadderRankInfo +
        // "_2".
        get { return R2D.ObjectLadderRankInfo + "_" + _index; }
    }

    protected override void V_Create()
    {
        _infoObj = (ObjectLadderRankInfo)_uiObj;
        _infoObj.btn.AddEvent(OnClick);

        _infoObj.gameObject.SetActive(false);
    }

    public void SetListInfo(cs_rank_player_info info)
    {
        // Picks the face source: a non-empty web UID whose first character is not '\0' loads a
        // remote image keyed by the face object's name; otherwise a player not named "Guest" gets
        // the local image from _profileImage, and a guest gets local image 98.
        if (0 < info._sWebUID.Length && 0 != info._sWebUID[0])
        {
            _infoObj.face.name = info._sWebUID;
            cs_main.getInstance.getCsWS.showProfileImage(_infoObj.face, 2);
        } 
        else if (0 != info._sNickName.CompareTo("Guest"))
        {
            GMethod.showLocalProfileImage(_infoObj.face, info._profileImage, 2);
        }
        else
        {
            GMethod.showLocalProfileImage(_infoObj.face, 98, 2);
        }

        _infoObj.id.text = info._sNickName;
        _infoObj.level.text = info._nLevel + "";

        AccountId = info._nAccID;

        Show();
    }

    public void Clear()
    {
        _infoObj.gameObject.SetActive(false);
        _infoObj.face.SetActive(false);
        _infoObj.id.text = string.Empty;
        _infoObj.level.text = string.Empty;
        
        Hide();
    }

    private void OnClick()
    {
        if (0 < AccountId)
        {
            PanelPlayerInfoControl.ShowProfile(AccountId);
        }
    }
}
