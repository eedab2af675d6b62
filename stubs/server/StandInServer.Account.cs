// Stand-in of the account web service and game server: what each account keeps of its profile, the SMS codes the
// web service has sent, and the avatar frame and item card tables of the shipped data (part of StandInServer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInAccount
{
    /// <summary>Set once the account has logged in to the game server (a new account's first login creates its character).</summary>
    public bool Entered;
    /// <summary>The name may be changed once.</summary>
    public bool Renamed;
    public int Face, AvaterFrame = DefaultAvaterFrame;
    /// <summary>The avatar frames the player has; the default frame is everyone's.</summary>
    public readonly HashSet<int> AvaterFrames = new HashSet<int> { DefaultAvaterFrame };
    public ulong BindToken;
    /// <summary>The phone number bound to the account, or null.</summary>
    public string Phone;
    /// <summary>Item cards in the bag: card id, itemcard.xml id, count.</summary>
    public readonly List<int[]> ItemCards = new List<int[]>();

    // AvaterDatas.DefaultFrameID
    public const int DefaultAvaterFrame = 1;

    /// <summary>
    /// The id other players search for (CS_SEARCH_PLAYER) and the profile shows: ten digits made from the account id,
    /// as the friend search takes only more than eight digits.
    /// </summary>
    public const uint GidBase = 1000000000;
    public string Gid { get { return (GidBase + Id).ToString(); } }
}

public sealed partial class StandInServer
{
    private readonly Dictionary<string, string> _smsCodes = new Dictionary<string, string>();
    private readonly Random _smsRandom = new Random();

    /// <summary>The rows of the shipped avater_frame.xml.</summary>
    public List<XElement> AvaterFrames { get { return Setting("avater_frame.xml"); } }

    /// <summary>The rows of the shipped itemcard.xml.</summary>
    public List<XElement> ItemCards { get { return Setting("itemcard.xml"); } }

    /// <summary>Makes a six-digit code for a phone number (a mobile number, as the phone window checks) and prints it in the log.</summary>
    private bool SendSmsCode(string phone)
    {
        if (!System.Text.RegularExpressions.Regex.IsMatch(phone, "^(9|09)\\d{8}$")) return false;
        string code;
        lock (_lock) _smsCodes[phone] = code = _smsRandom.Next(1000000).ToString("D6");
        Log("SMS code for " + phone + ": " + code);
        return true;
    }

    /// <summary>Whether the code is the one last sent to the number; a code is good for one login.</summary>
    private bool TakeSmsCode(string phone, string code)
    {
        string sent;
        lock (_lock) return _smsCodes.TryGetValue(phone, out sent) && sent == code && _smsCodes.Remove(phone);
    }

    private bool HasAccount(string key)
    {
        lock (_lock) return _accounts.ContainsKey(key);
    }

    /// <summary>The account the game server last gave this bind token (sent back as a signed number), or null.</summary>
    private StandInAccount ByBindToken(string token)
    {
        long t;
        lock (_lock) return long.TryParse(token, out t) && t != 0 ? _accounts.Values.FirstOrDefault(a => (long)a.BindToken == t) : null;
    }

    /// <summary>
    /// Binds a number no other account has to the account: a phone login with it reaches the account, and the
    /// account's open sessions get its bind data again.
    /// </summary>
    private bool BindPhone(string phone, StandInAccount a)
    {
        lock (_lock)
        {
            StandInAccount owner;
            if (_accounts.TryGetValue("phone:" + phone, out owner) && owner != a) return false;
            _accounts["phone:" + phone] = a;
            a.Phone = phone;
        }
        foreach (StandInSession s in Online()) s.BindDataChanged(a);
        return true;
    }
}
