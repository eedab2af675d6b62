/*
 * Shows a player's avatar button with a profile picture and an optional avatar frame. The SetData
 * overloads map many player-data shapes onto one six-value SetData, which stores the values and
 * refreshes the image and frame. A click does what GotoType says. A subscription made in V_Create
 * updates the frame when an event for the same account arrives. ShowUI reuses an avatar already
 * under a parent before building a new one.
 */
using UnityEngine;

public class ObjectFace : UIBaseObject
{
    public UIButtonClickEx ButtonFace;
    public GameObject ObjFace;
    public UISprite SpriteAvaterFrame;
}

/// <summary>
/// 玩家頭像按鈕
/// </summary>
public class ObjectFaceControl : UIBaseObjectControl
{
    /// <summary>
    /// None also makes the button non-interactable in V_Create.
    /// </summary>
    public enum GotoType
    {
        None,
        GoToProfile,
        GoToFacebook
    }

    /////////// 成員變數 //////////

    private GotoType _type;

    private ObjectFace _objectFace;

    // data
    private uint _accId;
    private int _loginWebType;
    private string _loginWebUID;
    private string _nickname;
    private int _profileImage;
    private int _avaterFrameId;

    /////////// function /////////

    public ObjectFaceControl(GameObject parnet, GotoType type = GotoType.None)
        : base(parnet)
    {
        _type = type;
    }

    protected override string PrefabName
    {
        get { return "share/PlayerInfo/ObjectFace"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        // The handler is registered for every instance and filters the events by _accId.
        _uiObj.AddEvent(PlayerDataRegister.Instance, (int)PlayerDataRegister.EvType.UpdateAvaterFrame, OnUpdateAvaterFrame);

        _objectFace = _uiObj as ObjectFace;

        _objectFace.ButtonFace.AddEvent(OnClickFace);
        _objectFace.ButtonFace.Interactable = _type == GotoType.None ? false : true;

        // The name "Null" is a marker for "no web UID"; OnClickFace treats any other name as the
        // UID.
        _objectFace.ObjFace.name = "Null";
        _objectFace.ObjFace.SetActive(false);
    }

    public void SetData(cs_player_full_show_info data)
    {
        this.SetData(data.accID, data.login_web_type, data.login_web_UID, data.nickname, data.profileImage, data.AvaterFrameId);
    }

    public void SetData(cs_rank_player_info data)
    {
        this.SetData((uint)data._nAccID, data._nLoginType, data._sWebUID, data._sNickName, data._profileImage, data.AvaterFrameId);
    }

    public void SetData(cs_dailyRank_model data)
    {
        // Image-less guests get the nickname "Guest" so UpdateProfileImage picks the fixed guest
        // image. Others get an empty name, which falls to the local profile image.
        var nickName = data.IsNoImageGuest ? "Guest" : string.Empty;
        this.SetData(data.AccId, data.LoginType, data.WEB_UID, nickName, data.ProfileImage, data.AvaterFrameId);
    }

    public void SetData(cs_tournament_person_data data)
    {
        this.SetData(data.ShowID, data.LoginType, data.ShowUID, data.ShowName, data.ShowProfileImage, data.AvaterFrameId);
    }

    public void SetData(FriendRequestItemUIData data)
    {
        this.SetData(data.GetAccID(), data.GetSenderLoginWebType(), data.GetSenderUID(), data.GetSenderName(),
            data.GetProfileImage(), data.GetAvaterFrameId());
    }

    public void SetData(cs_game_social_user_data data)
    {
        this.SetData(data.getAccID(), data.getLoginWebType(), data.getUid(), data.getName(), data.getProfileImage(), data.getAvaterFrameId());
    }

    public void SetData(cs_friend_share_data data)
    {
        this.SetData(data.acc_ID, data.login_web_type, data.login_web_UID, data.nickname, data.profileImage, data.AvaterFrameId);
    }

    public void SetData(ReceiveGiftItemUIData data)
    {
        this.SetData(data.GetSenderAccID(), data.GetSenderLoginWebType(), data.GetSenderUID(), data.GetSenderName(),
            data.GetSenderProfileImage(), data.GetSenderAvaterFrame());
    }

    public void SetData(ClubMember data)
    {
        this.SetData(data.acc_id, data.web_type, data.web_uid, data.nick_name, data.profile_image, data.AvaterFrameId);
    }

    public void SetData(uint accId, int loginWebType, string loginWebUID, string nickname, int profileImage, int avaterFrameId)
    {
        _accId = accId;
        _loginWebType = loginWebType;
        _loginWebUID = loginWebUID;
        _nickname = nickname;
        _profileImage = profileImage;
        _avaterFrameId = avaterFrameId;

        UpdateProfileImage();
        UpdateAvaterFrame();
    }

    private void UpdateProfileImage()
    {
        _objectFace.ObjFace.name = "Null";
        // Login type 0 with a UID loads the web picture and stores the UID in the object's name.
        // Otherwise, a nickname other than "Guest" (after trimming trailing NULs) uses the local
        // image id, and "Guest" uses image 98.
        if (_loginWebType == 0 && !_loginWebUID.Equals(string.Empty))
        {
            _objectFace.ObjFace.name = _loginWebUID;
            cs_main.getInstance.getCsWS.showProfileImage(_objectFace.ObjFace, 0);
        }
        else if (_nickname.Trim('\0').CompareTo("Guest") != 0)
        {
            GMethod.showLocalProfileImage(_objectFace.ObjFace, _profileImage, 0);
        }
        else
        {
            GMethod.showLocalProfileImage(_objectFace.ObjFace, 98, 0);
        }
    }

    private void UpdateAvaterFrame()
    {
        // An id with no frame data hides the frame sprite instead of showing a stale one.
        var frameData = DatasManager.Get<AvaterDatas>().GetFrameData(_avaterFrameId);
        if (frameData != null)
        {
            _objectFace.SpriteAvaterFrame.spriteName = frameData.IconName;
            _objectFace.SpriteAvaterFrame.gameObject.SetActive(true);
        }
        else
        {
            _objectFace.SpriteAvaterFrame.gameObject.SetActive(false);
        }
    }

    private void OnUpdateAvaterFrame(object[] param)
    {
        // param[0] must be a boxed uint account id and param[1] a boxed int frame id, or the
        // unboxing throws.
        var accId = (uint)param[0];
        if (_accId == accId)
        {
            _avaterFrameId = (int)param[1];
            UpdateAvaterFrame();
        }
    }

    private void OnClickFace(GameObject button)
    {
        switch (_type)
        {
            case GotoType.None: break;
            case GotoType.GoToProfile:
                {
                    // Account id 0 opens no profile.
                    if (_accId > 0) PanelPlayerInfoControl.ShowProfile((int)_accId);
                }
                break;
            case GotoType.GoToFacebook:
                {
                    string name = _objectFace.ObjFace.name;
                    // Opens the Facebook mobile profile page for the UID stored as the object's
                    // name; nothing opens while the name is the marker.
                    if (!name.Equals("Null")) GMethod.OpenUrl(string.Format("https://m.facebook.com/profile.php?id={0}", name));
                }
                break;
        }
    }

    static public ObjectFaceControl ShowUI(GameObject parent, int offsetOrder)
    {
        // The search includes inactive children. An existing avatar is returned as is, and
        // offsetOrder only applies to a newly created one.
        var ui = parent.GetComponentInChildren<ObjectFace>(true);
        if (ui == null)
        {
            ObjectFaceControl control = new ObjectFaceControl(parent, GotoType.None);
            control.Create().Show();
            control.OffsetDepth(offsetOrder);
            return control;
        }
        else
        {
            return ui.UIControl as ObjectFaceControl;
        }
    }
}
