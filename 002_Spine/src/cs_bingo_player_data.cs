/// <summary>
/// Plain holder for a bingo player's account data: an unsigned account ID, a login type that stays
/// -1 until set, a web UID and a nickname that start as empty strings rather than null, and a
/// profile image ID, all behind unchecked get/set properties.
/// </summary>
public class cs_bingo_player_data
{
    private uint _accid = 0;
    private int _loginType = -1;                    // 登入方式
    private string _web_UID = string.Empty;         // 會員登入
    private int _profileImage = 0;                  // 玩家頭像ID
    private string _name = string.Empty;            // 暱稱

    public cs_bingo_player_data()
    {

    }

    public uint Accid
    {
        set{ _accid = value; }
        get{ return _accid; }
    }

    public int LoginType
    {
        set{ _loginType = value; }
        get{ return _loginType; }
    }

    public string WebUID
    {
        set{ _web_UID = value; }
        get{ return _web_UID; }
    }

    public int ProfileImage
    {
        set{ _profileImage = value; }
        get{ return _profileImage; }
    }

    public string Name
    {
        set{ _name = value; }
        get{ return _name; }
    }
}
