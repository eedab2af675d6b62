/*
 * Lets the player pick a profile face and an avatar frame. V_Create clones one face button per
 * icon index and one FrameControl per frame from AvaterDatas, then clears the new-frame mark.
 * ShowSelected marks the current face and frame each time the panel becomes visible. Choosing a
 * face updates the local and social profile data, sends a client action and refreshes the profile
 * panel. Choosing a live frame waits on AvaterDatas.SelectAvaterFrame before it updates the local
 * data and listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Avatar picker of the player's own profile: a tap on a face makes it the profile picture, a tap
/// on an unlocked frame puts that frame around it.
/// </summary>
public class PanelSelectAvaterControl : UIBasePanelControl
{
    /// <summary>Client action that sets the profile picture (valueA the face).</summary>
    const uint SetProfileImageAction = 43;

    /// <summary>One avatar frame of the picker.</summary>
    class FrameControl : UIBaseObjectControl
    {
        public AvaterFrameData Data;
        public System.Action<FrameControl> OnClick;

        public FrameControl(GameObject parent, AvaterFrameData data) : base(parent)
        {
            Data = data;
        }

        protected override string PrefabName
        {
            get { return "share/PlayerInfo/ObjectAvaterFrame"; }
        }

        protected override void V_Create()
        {
            base.V_Create();
            ObjectAvaterFrame obj = (ObjectAvaterFrame)_uiObj;
            obj.SpriteIcon.spriteName = Data.IconName;
            obj.LabelName.text = Data.Name;
            // The remaining time shows only for a live frame with time left; any other frame gets
            // a blank label.
            obj.LabelSec.text = Data.IsAlive && Data.Time > 0 ? Data.Time.ExFormatTimeHHMMSS() : string.Empty;
            obj.ObjectNew.SetActive(false);
            // A frame that isn't alive shows a lock, and SelectFrame ignores taps on it.
            obj.ObjectLock.SetActive(!Data.IsAlive);
            // OnClick is read when the button fires, so it must be set before a tap; the outer
            // panel sets it before Create.
            obj.Button.AddEvent(x => OnClick(this));
        }

        public void Select(bool select)
        {
            ((ObjectAvaterFrame)_uiObj).ObjectSelectFrame.SetActive(select);
        }
    }

    PanelSelectAvater _uiPanel;
    List<GameObject> _faces = new List<GameObject>();
    List<FrameControl> _frames = new List<FrameControl>();

    public PanelSelectAvaterControl(object[] param) : base()
    {
    }

    protected override string PrefabName
    {
        get { return "share/PlayerInfo/PanelSelectAvater"; }
    }

    protected override bool IsSupportEscape
    {
        get { return true; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _uiPanel = (PanelSelectAvater)_uiObj;
        _uiPanel.ButtonClose.AddEvent(x => Hide(true));
        _uiPanel.FaceTemplate.SetActive(false);
        for (int i = 0; i < cs_rename_data.ICON_COUNT; i++)
        {
            // Copying the loop index gives each click lambda its own face number instead of the
            // last value of i.
            int face = i;
            GameObject obj = _uiPanel.GridFace.gameObject.ExAddChild(_uiPanel.FaceTemplate, true);
            GMethod.showLocalProfileImage(obj, face, 0);
            obj.GetComponent<UIButtonClickEx>().AddEvent(x => SelectFace(face));
            _faces.Add(obj);
        }
        // The grid is laid out once, after all faces have been added.
        _uiPanel.GridFace.Reposition();
        foreach (AvaterFrameData data in DatasManager.Get<AvaterDatas>().GetFrameList())
        {
            FrameControl frame = new FrameControl(_uiPanel.GridFrame.gameObject, data);
            frame.OnClick = SelectFrame;
            frame.Create().Show();
            _frames.Add(frame);
        }
        _uiPanel.GridFrame.Reposition();
        // Opening the picker clears the new-frame mark.
        PlayerPrefs.SetInt("GetNewAvaterFrame", 0);
        // Red-point listeners are told to refresh after the mark has been cleared.
        AvaterDataRegister.Instance.Invoke(RegisterType.ShowRedPoint);
        // The picker sorts one below the player info panel.
        _panel.SetOrder(DefNguiOrder.PLAYER_INFO - 1);
    }

    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);
        if (isVisible)
            ShowSelected();
    }

    void ShowSelected()
    {
        cs_player_full_show_info info = cs_player_self_data.getInstance.full_show_info;
        for (int i = 0; i < _faces.Count; i++)
            _faces[i].transform.Find("select").gameObject.SetActive(i == info.profileImage);
        foreach (FrameControl frame in _frames)
            frame.Select(frame.Data.Id == info.AvaterFrameId);
    }

    void SelectFace(int face)
    {
        cs_player_full_show_info info = cs_player_self_data.getInstance.full_show_info;
        // The local profile and the social entry are changed before the server is told.
        info.profileImage = face;
        cs_game_social_user_data social = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(info.accID);
        if (social != null)
            social.setProfileImage(face);
        // The face is sent as the first value, with 0 as the second.
        cs_net_sender.getInstance.sendClientAction(SetProfileImageAction, face, 0);
        // The profile shows the new face as after a rename, but its Rename button stays as CanRename set it.
        GameObject rename = cs_main.getInstance.getPM.objProcNow.CreatePanel<PanelPlayerInfoControl>()._objectProfile.ObjProfile._btn_rename.gameObject;
        // The Rename button's state is recorded before the FinishRename notification so it can be
        // restored afterwards.
        bool canRename = rename.activeSelf;
        RenameSubject.Instance.SubjectNotify(RenameSubject.NotifyKind_FinishRename, null);
        rename.SetActive(canRename);
        ShowSelected();
    }

    void SelectFrame(FrameControl frame)
    {
        // Taps on locked frames do nothing.
        if (!frame.Data.IsAlive)
            return;
        CoroutineV2.Single(ChangeFrame(frame.Data.Id)).Start(this);
    }

    IEnumerator ChangeFrame(int frameId)
    {
        // The local id changes and listeners hear of it only after the frame selection has
        // finished.
        yield return AvaterDatas.SelectAvaterFrame(frameId);
        cs_player_full_show_info info = cs_player_self_data.getInstance.full_show_info;
        info.AvaterFrameId = frameId;
        // The account id and new frame id are passed to PlayerDataRegister listeners.
        PlayerDataRegister.Instance.Invoke(PlayerDataRegister.UpdateType_AvaterFrame, info.accID, frameId);
        ShowSelected();
    }

    public override void EscapeHandle()
    {
        Hide(true);
    }

    public static void ShowUI()
    {
        // Each call builds a new panel rather than reusing one.
        PanelSelectAvaterControl panel = new PanelSelectAvaterControl(null);
        panel.Create().Show();
    }
}
