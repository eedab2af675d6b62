/// <summary>
/// Read-only snapshot of one club's id, banner, pattern, color, name length and name, exactly as
/// passed to the constructor and returned by the Show properties.
/// </summary>
public class cs_tournament_club_data
{
    private uint _club_id;
    private ushort _clud_banner;
    private ushort _club_pattern;
    private ulong _club_color;
    /// <summary>
    /// Stored as passed and never worked out from _club_name, so ShowClubNameLen reports the
    /// caller's number, not the string's length.
    /// </summary>
    private ushort _club_name_Len;
    private string _club_name;

    public cs_tournament_club_data(uint club_id, ushort club_banner, ushort club_pattern, ulong club_color, ushort club_name_len, string club_name)
    {
        _club_id = club_id;
        _clud_banner = club_banner;
        _club_pattern = club_pattern;
        _club_color = club_color;
        _club_name_Len = club_name_len;
        _club_name = club_name;
    }

    public uint ShowClubID
    {
        get
        {
            return _club_id;
        }
    }

    public ushort ShowClubBanner
    {
        get
        {
            return _clud_banner;
        }
    }

    public ushort ShowClubPattern
    {
        get
        {
            return _club_pattern;
        }
    }

    public ulong ShowClubColor
    {
        get
        {
            return _club_color;
        }
    }

    public ushort ShowClubNameLen
    {
        get
        {
            return _club_name_Len;
        }
    }

    public string ShowClubName
    {
        get
        {
            return _club_name;
        }
    }
}
