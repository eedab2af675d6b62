// Stand-in of the game server and of the account and patch web service: a plain local server on
// 127.0.0.1 for running and testing the game, not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;

/// <summary>
/// A player account of the stand-in: made on first login from the key or UID the client sends.
/// </summary>
public sealed partial class StandInAccount
{
    public uint Id;
    public int WebType;
    public string Uid;
    public string Name;
    public double Money;
    public readonly List<long[]> Favourites = new List<long[]>(); // serial, game id, theme id
}

/// <summary>
/// The account and patch web service (HTTP) and the game server (TCP, see StandInSession), both
/// on 127.0.0.1. Port 0 picks a free port; HttpPort and TcpPort give the bound ports after Start.
/// </summary>
public sealed partial class StandInServer
{
    public const string AccountPath = "/account_binder_app/entry/version_switch.php";
    public const string Host = "127.0.0.1";
    public const double StartingMoney = 1000000;
    // cs_web_service.RESULT_TOKEN_NOT_FOUND; 20 makes the phone window ask for the number again.
    public const int ResultTokenNotFound = 31, ResultRefused = 1, ResultPhoneRefused = 20;

    public int HttpPort { get; private set; }
    public int TcpPort { get; private set; }
    public string DataDir { get; }
    public string Country = "US";
    public HashSet<int> RunningActivities;   // the activity.xml ids that run (--activities); null: every row
    public Action<string> Log = line => Console.WriteLine("[server] " + line);

    private readonly int _httpPortWanted, _tcpPortWanted;
    private TcpListener _http, _tcp;
    private readonly object _lock = new object();
    private readonly Dictionary<string, StandInAccount> _accounts = new Dictionary<string, StandInAccount>();
    private readonly Dictionary<string, StandInAccount> _tokens = new Dictionary<string, StandInAccount>();
    private readonly Dictionary<uint, uint[]> _seats = new Dictionary<uint, uint[]>();
    private readonly List<StandInSession> _sessions = new List<StandInSession>();
    private uint _nextNetId;

    // Data the game fetches from the patch folder, read here for the tables, bets and achievements.
    public readonly List<XElement> Slots = new List<XElement>();
    public readonly List<XElement> BetSettings = new List<XElement>();
    public int AchievementWords;

    public StandInServer(int httpPort, int tcpPort, string dataDir)
    {
        _httpPortWanted = httpPort;
        _tcpPortWanted = tcpPort;
        DataDir = dataDir;
        if (dataDir == null || !Directory.Exists(dataDir)) return;
        string setting = Path.Combine(dataDir, "mlv", "common", "setting");
        if (File.Exists(Path.Combine(setting, "slots.xml")))
            Slots.AddRange(XDocument.Load(Path.Combine(setting, "slots.xml")).Root.Elements("slots").Where(s => Int(s, "sp_state") != 3));
        if (File.Exists(Path.Combine(setting, "betsetting.xml")))
            BetSettings.AddRange(XDocument.Load(Path.Combine(setting, "betsetting.xml")).Root.Elements("row"));
        // One 32-bit word per 32 achievement ids, enough for the highest id of any language.
        int maxId = -1;
        foreach (string file in Directory.GetFiles(Path.Combine(dataDir, "mlv"), "achievement.xml", SearchOption.AllDirectories))
            foreach (XElement e in XDocument.Load(file).Root.Descendants())
                maxId = Math.Max(maxId, Int(e, "id"));
        AchievementWords = maxId < 0 ? 0 : maxId / 32 + 1;
    }

    /// <summary>The folder 002_Spine/Data in or above the working directory, else in or above the program's (a test's) folder.</summary>
    public static string FindDataDir()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "002_Spine", "Data")))
                    return Path.Combine(d.FullName, "002_Spine", "Data");
        return null;
    }

    public static int Int(XElement e, string name)
    {
        int v;
        return int.TryParse((string)e.Attribute(name), out v) ? v : -1;
    }

    public string PatchUrl { get { return "http://" + Host + ":" + HttpPort + "/"; } }

    public void Start()
    {
        _http = new TcpListener(IPAddress.Loopback, _httpPortWanted);
        _tcp = new TcpListener(IPAddress.Loopback, _tcpPortWanted);
        _http.Start();
        _tcp.Start();
        HttpPort = ((IPEndPoint)_http.LocalEndpoint).Port;
        TcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;
        Run(() => Accept(_http, ServeHttp), "http");
        Run(() => Accept(_tcp, client =>
        {
            StandInSession session;
            lock (_lock) { session = new StandInSession(this, client, ++_nextNetId); _sessions.Add(session); }
            session.Run();
            lock (_lock) _sessions.Remove(session);
        }), "tcp");
        Log(string.Format("web service http://{0}:{1}/, game server {0}:{2}, data {3}", Host, HttpPort, TcpPort, DataDir ?? "(none)"));
    }

    public void Stop()
    {
        _http?.Stop();
        _tcp?.Stop();
        StandInSession[] open;
        lock (_lock) open = _sessions.ToArray();
        foreach (StandInSession s in open) s.Close();
    }

    private static void Run(ThreadStart body, string name)
    {
        new Thread(body) { IsBackground = true, Name = "stand-in " + name }.Start();
    }

    private void Accept(TcpListener listener, Action<TcpClient> serve)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; } // stopped
            Run(() =>
            {
                try { serve(client); }
                catch (Exception e) { Log("connection ended: " + e.Message); }
                finally { client.Close(); }
            }, "client");
        }
    }

    #region accounts, tokens, tables
    private static uint Hash(string s)
    {
        uint h = 2166136261;
        foreach (byte b in Encoding.UTF8.GetBytes(s)) h = (h ^ b) * 16777619;
        return h;
    }

    /// <summary>The device's guest key: a digest of its device id.</summary>
    public static string QuickPlayKey(string deviceId)
    {
        return "qp" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(deviceId))).Substring(0, 24).ToLowerInvariant();
    }

    /// <summary>The account of a key (made on first use); its id is derived from the key.</summary>
    public StandInAccount AccountFor(string key, int webType, string uid, string namePrefix)
    {
        lock (_lock)
        {
            StandInAccount a;
            if (!_accounts.TryGetValue(key, out a))
            {
                uint id = 100000 + Hash(key) % 900000;
                a = new StandInAccount { Id = id, WebType = webType, Uid = uid ?? id.ToString(), Money = StartingMoney };
                a.Name = namePrefix == null ? a.Uid : namePrefix + id;
                _accounts[key] = a;
            }
            return a;
        }
    }

    public string NewToken(StandInAccount a)
    {
        string token = Guid.NewGuid().ToString("N");
        lock (_lock) _tokens[token] = a;
        return token;
    }

    public StandInAccount ByToken(string token)
    {
        StandInAccount a;
        lock (_lock) return token != null && _tokens.TryGetValue(token, out a) ? a : null;
    }

    public StandInAccount ById(uint id)
    {
        lock (_lock) return _accounts.Values.FirstOrDefault(a => a.Id == id);
    }

    private bool DropToken(string token)
    {
        lock (_lock) return token != null && _tokens.Remove(token);
    }

    /// <summary>
    /// Seats a player at a table of this many seats, one seat a player: the seat the player holds, else the wanted
    /// seat if free, else the first free one; -1 when full.
    /// </summary>
    public int TakeSeat(uint table, int wanted, uint netId, out uint[] seats, int count = 5)
    {
        lock (_lock)
        {
            if (!_seats.TryGetValue(table, out seats)) _seats[table] = seats = new uint[count];
            int held = Array.IndexOf(seats, netId);
            if (held >= 0) return held;
            if (wanted >= 0 && wanted < seats.Length && seats[wanted] == 0) { seats[wanted] = netId; return wanted; }
            int free = Array.IndexOf(seats, 0u);
            if (free >= 0) seats[free] = netId;
            return free;
        }
    }

    public uint[] SeatsOf(uint table, int count = 5)
    {
        uint[] seats;
        lock (_lock) return _seats.TryGetValue(table, out seats) ? (uint[])seats.Clone() : new uint[count];
    }

    public void LeaveSeats(uint table, uint netId)
    {
        uint[] seats;
        lock (_lock) if (_seats.TryGetValue(table, out seats)) for (int i = 0; i < seats.Length; i++) if (seats[i] == netId) seats[i] = 0;
    }

    // The jackpot pools by game and machine (slot id). No shipped table names a share of the bet or a start, so a
    // pool starts at 0 and each bet placed on its machine adds to it whole.
    private readonly Dictionary<(int Game, int Machine), double> _pools = new Dictionary<(int Game, int Machine), double>();

    public void AddToJackpot(int game, int machine, double bet)
    {
        lock (_lock)
        {
            _pools.TryGetValue((game, machine), out double pool);
            _pools[(game, machine)] = pool + bet;
        }
    }

    /// <summary>The pool of a machine of this game; a game's own pool (machine -1) is its machines' together.</summary>
    public double Jackpot(int game, int machine)
    {
        lock (_lock) return _pools.Where(p => p.Key.Game == game && (machine < 0 || p.Key.Machine == machine)).Sum(p => p.Value);
    }
    #endregion

    #region http
    private void ServeHttp(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        StringBuilder head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            int b = stream.ReadByte();
            if (b < 0 || head.Length > 65536) return;
            head.Append((char)b);
        }
        string[] request = head.ToString().Split("\r\n")[0].Split(' ');
        string target = request.Length > 1 ? request[1] : "/";
        int q = target.IndexOf('?');
        string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
        Dictionary<string, string> query = new Dictionary<string, string>();
        if (q >= 0)
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }

        int status = 200;
        string type = "application/json; charset=utf-8";
        byte[] body = null;
        if (path == AccountPath)
        {
            body = Encoding.UTF8.GetBytes(AccountReply(query));
        }
        else if (path.StartsWith("/mlv/") && DataDir != null)
        {
            string root = Path.GetFullPath(DataDir) + Path.DirectorySeparatorChar;
            string file = Path.GetFullPath(Path.Combine(DataDir, path.Substring(1)));
            if (file.StartsWith(root) && File.Exists(file))
            {
                body = File.ReadAllBytes(file);
                type = file.EndsWith(".xml") ? "text/xml; charset=utf-8" : "application/octet-stream";
            }
            else if (path.EndsWith(".asset") || path.EndsWith(".ogv"))
            {
                // Asset bundles and pachislot movies hold art that is not in the tree: each is served blank (a movie
                // as one zero byte, since the client takes an empty movie download as failed).
                body = new byte[path.EndsWith(".ogv") ? 1 : 0];
                type = "application/octet-stream";
            }
        }
        if (body == null)
        {
            status = 404;
            type = "text/plain";
            body = Encoding.UTF8.GetBytes("not found");
            Log("http 404 " + path);
        }
        byte[] header = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
            status, status == 200 ? "OK" : "Not Found", type, body.Length));
        stream.Write(header, 0, header.Length);
        stream.Write(body, 0, body.Length);
    }

    private static string Get(JsonElement p, string name)
    {
        JsonElement v;
        if (p.ValueKind != JsonValueKind.Object || !p.TryGetProperty(name, out v)) return string.Empty;
        return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
    }

    /// <summary>
    /// Account command k with JSON parameters p; the reply carries replyID k + 1 and result 0 on
    /// success, otherwise an error code.
    /// </summary>
    public string AccountReply(Dictionary<string, string> query)
    {
        int k;
        string text;
        int.TryParse(query.TryGetValue("k", out text) ? text : null, out k);
        JsonElement p;
        try { p = JsonDocument.Parse(query.TryGetValue("p", out text) && text.Length > 0 ? text : "{}").RootElement; }
        catch (JsonException) { p = default(JsonElement); }
        Dictionary<string, object> r = new Dictionary<string, object> { ["replyID"] = k + 1, ["result"] = 0 };
        switch (k)
        {
            case DefLoginProtocolSend.AskDeviceTryPlayKey:
                if (Get(p, "device_id").Length == 0) r["result"] = ResultRefused;
                else r["qp_key"] = QuickPlayKey(Get(p, "device_id"));
                break;
            case DefLoginProtocolSend.LoginUseDeviceTryPlayKey:
                // The key must be the one this device was given.
                string key = Get(p, "qp_key");
                if (key.Length == 0 || key != QuickPlayKey(Get(p, "device_id"))) r["result"] = ResultRefused;
                else Login(r, AccountFor("qp:" + key, DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC, null, "Guest"));
                break;
            case DefLoginProtocolSend.LoginUsePELMEVOToken:
                StandInAccount a = ByToken(Get(p, "token"));
                if (a == null) r["result"] = ResultTokenNotFound;
                else Login(r, a);
                break;
            case DefLoginProtocolSend.LogoutPELMEVOToken:
                if (!DropToken(Get(p, "token"))) r["result"] = ResultTokenNotFound;
                break;
            case DefLoginProtocolSend.GetMyCountry:
                r["country"] = Country;
                break;
            case DefLoginProtocolSend.GetRemoteConfig:
                // Phone login with an SMS code (the code is printed in this server's log).
                r["sms_login"] = true;
                r["wechat_login"] = false;
                r["china_mode"] = false;
                break;
            case DefLoginProtocolSend.GetResourcesBundleURL:
                r["resources_bundle_url"] = PatchUrl + "mlv/webgl56/_Resources/_ResourcesBundle/";
                r["resources_version"] = "0";
                r["is_auto_login"] = "0";
                break;
            case DefLoginProtocolSend.IsPhoneNumberExist:
                r["exist"] = HasAccount("phone:" + Get(p, "phone"));
                break;
            case DefLoginProtocolSend.IsSocialIDExist:
                r["exist"] = false;
                break;
            case DefLoginProtocolSend.ResetSMSCount:
                break;
            case DefLoginProtocolSend.AskSMSByPhoneNumber:
                if (!SendSmsCode(Get(p, "phone"))) r["result"] = ResultPhoneRefused;
                break;
            case DefLoginProtocolSend.LoginUsePhoneNumber:
                // Only the code last sent to the number logs in, to that number's account.
                string phone = Get(p, "phone");
                if (!TakeSmsCode(phone, Get(p, "sms_code"))) r["result"] = ResultPhoneRefused;
                else Login(r, AccountFor("phone:" + phone, DefLoginType.LOGIN_WEB_TYPE_PHONE_NUMBER, null, "Player"));
                break;
            case DefLoginProtocolSend.BindPhoneFromAnyLogin:
            case DefLoginProtocolSend.BindPhoneFromFBLogin:
                // The account that asked for the bind token takes the number, with the code last sent to it.
                string bindPhone = Get(p, "phone");
                StandInAccount binder = ByBindToken(Get(p, "bind_token"));
                if (binder == null || !TakeSmsCode(bindPhone, Get(p, "sms_code")) || !BindPhone(bindPhone, binder)) r["result"] = ResultPhoneRefused;
                break;
            default:
                // Social sign-in and binding: no social account is ever signed in here.
                r["result"] = ResultRefused;
                break;
        }
        Log(string.Format("account k={0} -> result {1}", k, r["result"]));
        return JsonSerializer.Serialize(r);
    }

    private void Login(Dictionary<string, object> r, StandInAccount a)
    {
        r["host"] = Host;
        r["port"] = TcpPort;
        r["web_type"] = a.WebType;
        r["uid"] = a.Uid;
        r["token"] = NewToken(a);
        r["patch_url"] = PatchUrl;
    }
    #endregion
}
