using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Social layer on the game_social object: the game friend list from the server with each friend's
/// shared profile, online state and rank, recommended players, and the social-network (Facebook)
/// sign-in, friends and sharing. After the roster arrives a state machine checks roster, shares and
/// the social network, syncs network friends and ends in the available state, where the server is
/// told the client is ready.
/// </summary>
public class cs_game_social : MonoBehaviour
{
    private const int SYNC_BATCH = 200;

    private cs_game_social_state_manager _stateManager;
    private List<uint> _friendRoster = new List<uint>();
    private Dictionary<uint, cs_game_social_user_data> _userData = new Dictionary<uint, cs_game_social_user_data>();
    private List<cs_game_social_user_data> _recommendPlayers = new List<cs_game_social_user_data>();
    private HashSet<uint> _pendingShares = new HashSet<uint>();

    /// <summary>
    /// Friends on the social network: all of them, then split into app users and the others.
    /// </summary>
    private List<cs_social_network_user> _snFriends = new List<cs_social_network_user>();
    private List<cs_social_network_user> _snFriendBuffer = new List<cs_social_network_user>();
    private List<string> _appFriendUids = new List<string>();
    private List<string> _nonAppFriendUids = new List<string>();

    private bool _friendRosterReady;
    private bool _snDataReady;
    private bool _svrSyncFriendResponsed;
    private bool _hasPublishPermission;
    private string _stateDisplayStr = string.Empty;
    private string _photoPath = string.Empty;

    public bool isInitSocial { get; set; }

    void Awake()
    {
        _stateManager = new cs_game_social_state_manager(this);
    }

    void Update()
    {
        if (_stateManager != null)
        {
            _stateManager.onUpdate();
        }
    }

    /// <summary>
    /// Forgets everything; called whenever the game data is reset (login, logout).
    /// </summary>
    public void init()
    {
        // A fresh state machine stands idle until initGameSocial starts it.
        _stateManager = new cs_game_social_state_manager(this);
        isInitSocial = false;
        _friendRoster.Clear();
        _userData.Clear();
        _recommendPlayers.Clear();
        _pendingShares.Clear();
        _snFriends.Clear();
        _snFriendBuffer.Clear();
        _appFriendUids.Clear();
        _nonAppFriendUids.Clear();
        _friendRosterReady = false;
        _snDataReady = false;
        _svrSyncFriendResponsed = false;
        _hasPublishPermission = false;
    }

    #region server data

    public void onSvrFriendRoster(uint[] accIDs)
    {
        _friendRoster = new List<uint>(accIDs);
        _friendRosterReady = true;
    }

    /// <summary>
    /// Called once the roster is in: registers the player's own data, asks for the friends'
    /// shared profiles and starts the checks.
    /// </summary>
    public void initGameSocial(cs_player_self_data selfData)
    {
        cs_player_full_show_info info = selfData.full_show_info;
        cs_friend_share_data self = new cs_friend_share_data();
        self.acc_ID = info.accID;
        self.login_web_type = info.login_web_type;
        self.login_web_UID = info.login_web_UID;
        self.nickname = info.nickname;
        self.main_exp = info.main_exp;
        self.money = info.money;
        self.ach_points = info.ach_points;
        self.profileImage = info.profileImage;
        self.AvaterFrameId = info.AvaterFrameId;
        SetShare(self);

        RequestShares(_friendRoster);
        _stateManager.changeState(cs_game_social_state_manager.GS_STATE_CHECK_GAME_FRIEND_ROSTER);
    }

    private void RequestShares(List<uint> accIDs)
    {
        List<uint> ask = new List<uint>();
        foreach (uint id in accIDs)
        {
            if (!_userData.ContainsKey(id) && _pendingShares.Add(id))
            {
                ask.Add(id);
            }
        }
        if (ask.Count > 0)
        {
            cs_net_sender.getInstance.sendGetFriendShareByAccID(ask.ToArray());
        }
    }

    private cs_game_social_user_data SetShare(cs_friend_share_data share)
    {
        cs_game_social_user_data data;
        if (_userData.TryGetValue(share.acc_ID, out data))
        {
            data.setShareData(share);
        }
        else
        {
            data = new cs_game_social_user_data(share);
            _userData.Add(share.acc_ID, data);
        }
        return data;
    }

    public void onSvrFriendShareData(cs_friend_share_data share)
    {
        _pendingShares.Remove(share.acc_ID);
        SetShare(share);
    }

    public void onSvrLoadFriendShareFailed(cs_web_UID_info info)
    {
        _pendingShares.Remove(info.acc_id);
    }

    public void updateFriendOnlineData(bool atTable, cs_friend_online_info info)
    {
        cs_game_social_user_data data;
        if (_userData.TryGetValue(info.acc_id, out data))
        {
            data.setOnlineData(atTable, info);
        }
    }

    /// <summary>
    /// Answer to an add-friend sync: the listed accounts are now friends.
    /// </summary>
    public void onSvrSyncAddFriendResponse(uint operation, uint[] accIDs)
    {
        AddFriends(accIDs);
        _svrSyncFriendResponsed = true;
    }

    public void onSvrSyncFriendResponse(uint operation, uint[] accIDs)
    {
        AddFriends(accIDs);
        _svrSyncFriendResponsed = true;
    }

    private void AddFriends(uint[] accIDs)
    {
        List<uint> added = new List<uint>();
        foreach (uint id in accIDs)
        {
            if (!_friendRoster.Contains(id))
            {
                _friendRoster.Add(id);
                added.Add(id);
            }
            removeRecommendPlayers(id);
        }
        RequestShares(added);
    }

    public void removeFriend(uint accID)
    {
        _friendRoster.Remove(accID);
        _userData.Remove(accID);
        _pendingShares.Remove(accID);
        // The friend window redraws its count and list.
        SNSInfoSubject.Instance.SubjectNotify(SNSInfoObs.NOTI_UPDATE_FRIEND_COUNT);
    }

    public void setFriendRank(uint accID, int rank)
    {
        cs_game_social_user_data data;
        if (_userData.TryGetValue(accID, out data))
        {
            data.setRank(rank);
        }
    }

    public void setRecommendPlayers(cs_friend_share_data share)
    {
        removeRecommendPlayers(share.acc_ID);
        if (!_friendRoster.Contains(share.acc_ID))
        {
            _recommendPlayers.Add(new cs_game_social_user_data(share));
        }
    }

    public List<cs_game_social_user_data> getRecommendPlayers()
    {
        return _recommendPlayers;
    }

    public void removeRecommendPlayers(uint accID)
    {
        _recommendPlayers.RemoveAll(x => x.getAccID() == accID);
    }

    #endregion

    #region friends

    public List<uint> getFriendRoster()
    {
        return _friendRoster;
    }

    public int getFriendRosterCount()
    {
        return _friendRoster.Count;
    }

    public int getMaxFrinedCount()
    {
        return DefFriendSystem.MAX_FRIEND_COUNT;
    }

    public int checkCanAddFriendCount()
    {
        return Mathf.Max(0, getMaxFrinedCount() - getFriendRosterCount());
    }

    public bool CheckAlreadyFriend(uint accID)
    {
        return _friendRoster.Contains(accID);
    }

    /// <summary>
    /// Null for an account that is neither a friend nor the player.
    /// </summary>
    public cs_game_social_user_data getGameSocialUserDataByAccID(uint accID)
    {
        cs_game_social_user_data data;
        return _userData.TryGetValue(accID, out data) ? data : null;
    }

    public void sendSearchPlayer(string GID)
    {
        cs_net_sender.getInstance.sendSearchPlayer(GID);
    }

    /// <summary>
    /// The server deletes friends by game id, so the account's id is asked for first.
    /// </summary>
    public void sendDeleteFriend(uint accID)
    {
        cs_net_sender.getInstance.sendGetGID(accID, (acc, gid) => cs_net_sender.getInstance.sendDelFriend(gid));
    }

    public void sendSocialReady()
    {
        cs_net_sender.getInstance.sendSocialReady();
    }

    public bool isAvaliable()
    {
        return _stateManager != null && _stateManager.getCurrentStateType() == cs_game_social_state_manager.GS_STATE_AVALIABLE;
    }

    #endregion

    #region state machine

    public void changeState(int state)
    {
        _stateManager.changeState(state);
    }

    public void setSocialStateDisplayStrID(string msg)
    {
        _stateDisplayStr = msg;
        if (GameConfig.DEBUG)
        {
            Debug.Log("[GameSocial] " + msg);
        }
    }

    public void addStateCompleteLog(bool success, int nextState, int reason, int frames)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("[GameSocial] {0} -> state {1}, reason {2}, frames {3}", _stateDisplayStr, nextState, reason, frames));
        }
    }

    public bool isFriendRosterAvaliable()
    {
        return _friendRosterReady;
    }

    public bool isFriendSharedAvaliable()
    {
        return _friendRosterReady && _pendingShares.Count == 0;
    }

    public bool isSocialNetworkDataAvaliable()
    {
        return isFacebookLogin() && _snDataReady;
    }

    public bool isSvrSyncFriendResponsed()
    {
        return _svrSyncFriendResponsed;
    }

    public void addSnFriendDataInBuffer()
    {
        _snFriendBuffer.Clear();
        _snFriendBuffer.AddRange(_snFriends);
    }

    /// <summary>
    /// Sends the network friends who play the game to the server in batches; with none to send
    /// there is nothing to wait for.
    /// </summary>
    public void syncFriendAfterGameDbFriendShareReady()
    {
        List<string> uids = new List<string>();
        foreach (cs_social_network_user user in _snFriendBuffer)
        {
            if (user.isAppUser)
            {
                uids.Add(user.getUID);
            }
        }
        if (uids.Count == 0)
        {
            _svrSyncFriendResponsed = true;
            return;
        }
        _svrSyncFriendResponsed = false;
        for (int i = 0; i < uids.Count; i += SYNC_BATCH)
        {
            int count = Math.Min(SYNC_BATCH, uids.Count - i);
            cs_net_sender.getInstance.sendSyncAddFriend(i + count >= uids.Count, (int)eLoginWebType.FB_TYPE, uids.GetRange(i, count).ToArray());
        }
    }

    public void initAppAndNonAppFriends()
    {
        _appFriendUids.Clear();
        _nonAppFriendUids.Clear();
        foreach (cs_social_network_user user in _snFriendBuffer)
        {
            (user.isAppUser ? _appFriendUids : _nonAppFriendUids).Add(user.getUID);
        }
    }

    public List<string> getNonAppFriendUidList()
    {
        return _nonAppFriendUids;
    }

    #endregion

    #region social network

    public bool isFacebookLogin()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Signs in to the network (pos 0 to log in with it, 1 to bind it to the current account).
    /// On success the token goes to the account service; a cancelled or failed sign-in hides the
    /// loading page so the player stays on the login screen.
    /// </summary>
    public void loginFromSocialNetwork(int type = 0, int pos = 0)
    {
        if (type != (int)LoginType.Facebook)
        {
            // Only Facebook sign-in is offered by this client.
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
            return;
        }
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
        {
            if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("[GameSocial] social login not completed");
                }
                cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                return;
            }
            GMethod.PlayerPrefsSetLong("LastFBSDKLoginTime", DateTime.UtcNow.Ticks);
            PlayerPrefs.Save();
            if (pos == 1)
            {
                cs_main.getInstance.getCsWS.readyRequestFacebookBind();
            }
            else
            {
                cs_main.getInstance.getCsWS.StartLoginWithFacebook();
            }
            RequestSnFriends();
        });
    }

    public void logoutFromSocialNetwork(int type = 0)
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        _snFriends.Clear();
        _snDataReady = false;
        _hasPublishPermission = false;
    }

    private void RequestSnFriends()
    {
        FB.API("me/friends?fields=id,name,installed", HttpMethod.GET, result =>
        {
            _snFriends.Clear();
            if (result != null && string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.RawResult))
            {
                LitJson.JsonData json = LitJson.JsonMapper.ToObject(result.RawResult);
                if (json.Keys.Contains("data"))
                {
                    LitJson.JsonData list = json["data"];
                    for (int i = 0; i < list.Count; i++)
                    {
                        LitJson.JsonData f = list[i];
                        bool installed = f.Keys.Contains("installed") && f["installed"].IsBoolean && (bool)f["installed"];
                        _snFriends.Add(new cs_social_network_user(f["id"].ToString(), f["name"].ToString(), installed));
                    }
                }
            }
            _snDataReady = true;
        });
    }

    public bool checkPublishPermissions()
    {
        return isFacebookLogin() && _hasPublishPermission;
    }

    /// <summary>
    /// Asks for the right to post; the player taps share again once it is granted.
    /// </summary>
    public void LogInWithPublishPermissions()
    {
        FB.LogInWithPublishPermissions(new List<string> { "publish_actions" }, result =>
        {
            _hasPublishPermission = result != null && !result.Cancelled && string.IsNullOrEmpty(result.Error) && FB.IsLoggedIn;
        });
    }

    /// <summary>
    /// Sets, after delay seconds and at the end of that frame, where the picture to share is
    /// kept; postImageToSN attaches that file when it exists.
    /// </summary>
    public void screenPostImage(float delay = 0f)
    {
        StartCoroutine(CaptureScreen(delay));
    }

    private IEnumerator CaptureScreen(float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        yield return new WaitForEndOfFrame();
        _photoPath = Application.persistentDataPath + "/share_photo.png";
    }

    /// <summary>
    /// Shares the picture taken last with the game's link.
    /// </summary>
    public void postImageToSN()
    {
        if (!checkPublishPermissions())
        {
            return;
        }
        Uri photo = !string.IsNullOrEmpty(_photoPath) && System.IO.File.Exists(_photoPath) ? new Uri(_photoPath) : null;
        FB.ShareLink(new Uri(cs_player_self_data.getInstance.AppUrl), string.Empty, string.Empty, photo, null);
    }

    public void postFeedToSN(string link, string name, string picture, string description, string actions)
    {
        if (!isFacebookLogin())
        {
            return;
        }
        FB.ShareLink(new Uri(link), name, description, string.IsNullOrEmpty(picture) ? null : new Uri(picture), null);
    }

    /// <summary>
    /// Posts to the player's feed without a dialog; keys: link, name, picture, caption.
    /// </summary>
    public void createFeedNoDialog(Dictionary<string, string> feed)
    {
        if (!checkPublishPermissions())
        {
            return;
        }
        List<string> fields = new List<string>();
        foreach (KeyValuePair<string, string> pair in feed)
        {
            fields.Add(pair.Key + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty));
        }
        FB.API("me/feed?" + string.Join("&", fields.ToArray()), HttpMethod.POST, null);
    }

    #endregion
}
