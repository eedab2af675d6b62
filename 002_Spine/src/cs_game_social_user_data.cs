/// <summary>
/// What the game knows about one friend (or the player): the shared profile from the server, the
/// friend-ranking position and where the friend is playing now.
/// </summary>
public class cs_game_social_user_data
{
    private cs_friend_share_data _share;
    private int _rank;
    private bool _online;
    private int _onlineGameID;
    private int _onlineBetID;

    public cs_game_social_user_data(cs_friend_share_data share)
    {
        _share = share;
    }

    public void setShareData(cs_friend_share_data share)
    {
        _share = share;
    }

    public uint getAccID() { return _share.acc_ID; }
    public int getLoginWebType() { return _share.login_web_type; }
    public string getUid() { return _share.login_web_UID; }
    public string getName() { return _share.nickname; }
    public int getProfileImage() { return _share.profileImage; }
    public int getAvaterFrameId() { return _share.AvaterFrameId; }
    public double getLogoutTime() { return _share.logout_time; }
    public double getMainExp() { return _share.main_exp; }
    public double getMoney() { return _share.money; }
    public int getRank() { return _rank; }
    public bool isOnline() { return _online; }
    public int getOnlineGameID() { return _onlineGameID; }
    public int getOnlineBetID() { return _onlineBetID; }

    public void setName(string name) { _share.nickname = name; }
    public void setProfileImage(int profileImage) { _share.profileImage = profileImage; }
    public void setRank(int rank) { _rank = rank; }

    /// <summary>
    /// Seated at a table: its game and bet; otherwise both 0.
    /// </summary>
    public void setOnlineData(bool atTable, cs_friend_online_info info)
    {
        _online = atTable;
        _onlineGameID = atTable ? info.game_id : 0;
        _onlineBetID = atTable ? info.bet : 0;
    }
}
