/// <summary>
/// Read-only record of one player entry: id, login type, web UID, profile image number, avatar
/// frame id, name length and display name. Every value is stored as passed except the name, which
/// first goes through GMethod.HorseFy.
/// </summary>
public class cs_tournament_person_data
{
    private uint _id;
    private int _loginType;
    private string _web_UID;
    private int _profileImage;
    private ushort _name_Len;
    private string _name;

    public cs_tournament_person_data(uint id, int loginType, string web_UID, int profileImage, int avaterFrameId, ushort name_Len, string name)
    {
        _id = id;
        _loginType = loginType;
        _web_UID = web_UID;
        _profileImage = profileImage;
        _name_Len = name_Len;
        // ShowName returns this processed text. ShowNameLen still returns the length passed in,
        // which is not recomputed from it.
        _name = GMethod.HorseFy(name);
        AvaterFrameId = avaterFrameId;
    }

    public uint ShowID
    {
        get
        {
            return _id;
        }
    }

    public int LoginType
    {
        get
        {
            return _loginType;
        }
    }

    public string ShowUID
    {
        get
        {
            return _web_UID;
        }
    }

    public int ShowProfileImage
    {
        get
        {
            return _profileImage;
        }
    }

    public int AvaterFrameId { get; private set; }
    public ushort ShowNameLen
    {
        get
        {
            return _name_Len;
        }
    }

    public string ShowName
    {
        get
        {
            return _name;
        }
    }
}
