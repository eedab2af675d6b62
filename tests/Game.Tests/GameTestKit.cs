// Shared test code: a clean engine per test, the game started the way the program starts it, frames run
// against a deadline, server packets fed to cs_main the way cs_net_agent hands them on, what the game sends
// captured on a 127.0.0.1 listener the real cs_net_agent connects to, and UI found by name.
// The stand-in server links the game's id tables (RTSFlag, NET_CMD, DefGameID, ...), so its project is referenced
// under the alias "server" and only its own types are named here for every test file.
extern alias server;
global using StandInServer = server::StandInServer;
global using StandInPacket = server::StandInPacket;
global using StandInReply = server::StandInReply;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using TcpNet;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameTestKit
{
    public const float Frame = 1f / 30f;
    public static readonly string DataDir = StandInServer.FindDataDir();
    public static readonly string ResourcesDir = Path.Combine(Path.GetDirectoryName(DataDir), "Resources");
    /// <summary>Errors, exceptions and asserts logged since the last Reset.</summary>
    public static readonly List<string> Errors = new List<string>();
    static string s_Dir;

    static GameTestKit()
    {
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => { if (s_Dir != null) try { Directory.Delete(s_Dir, true); } catch (IOException) { } };
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) lock (Errors) Errors.Add(text);
        };
    }

    static StandInServer s_Server;
    /// <summary>
    /// One stand-in server for the whole run: GameConfig reads its web-service root and game-server port once,
    /// so they are set before the game is first touched.
    /// </summary>
    public static StandInServer Server
    {
        get
        {
            if (s_Server != null) return s_Server;
            var server = new StandInServer(0, 0, DataDir) { Log = line => { } };
            server.Start();
            Environment.SetEnvironmentVariable("GAME_WEB_SERVICE_ROOT", "http://127.0.0.1:" + server.HttpPort + "/");
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.TcpPort.ToString());
            var root = new Uri(GameConfig.LOCAL_WEB_SERVICE_ROOT);
            if (root.Port != server.HttpPort)
            {
                // An earlier test fixed the settings first: serve on the ports they name.
                server.Stop();
                server = new StandInServer(root.Port, GameConfig.LOCAL_GAME_SERVER_PORT, DataDir) { Log = line => { } };
                server.Start();
            }
            // Free spins would hold the other tests' spins at their end: here no machine has a scatter rule unless a test
            // gives it one.
            foreach (System.Xml.Linq.XElement slot in server.Slots) slot.SetAttributeValue("scatter", 0);
            return s_Server = server;
        }
    }

    /// <summary>
    /// A clean engine and a new player: no objects, clock 0, empty saved data in a fresh working folder; with
    /// keepSavedData the program restarts on the same device (the last run's saved data stays).
    /// </summary>
    public static void Reset(bool keepSavedData = false)
    {
        _ = Server;
        PlayerLoopHost.Reset();
        PlayerLoopHost.ResourcesRoot = ResourcesDir;
        if (!keepSavedData || s_Dir == null)
        {
            if (s_Dir != null) try { Directory.Delete(s_Dir, true); } catch (IOException) { }
            s_Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(s_Dir);
            Directory.SetCurrentDirectory(s_Dir);
        }
        PlayerLoopHost.Reset();
        // The device id is read from the saved data again: a new player is a new device (a new guest account).
        SetStatic(typeof(SystemInfo), "s_Id", null);
        // What the game keeps in statics for the life of the process: each test is a fresh start of the program.
        SetStatic(typeof(cs_main), "_proc_manager", new cs_proc_manager());
        SetStatic(typeof(AvaterDatas), "_reqAllFrameData", null);
        SetStatic(typeof(AvaterDatas), "_reqSelectFrame", null);
        // A request left pending by the last run (e.g. a periodic refresh during a long wait) would make the next
        // GetAllData return without asking.
        SetStatic(typeof(BufferDatas), "_reqAllData", null);
        SetStatic(typeof(DiscountPurchaseDatas), "_reqAllData", null);
        SetStatic(typeof(DiscountPurchaseDatas), "_reqTrigger", null);
        // An SDK answer the last run left queued for the next frame (e.g. the store's answer to its last purchase).
        ((System.Collections.Concurrent.ConcurrentQueue<Action>)typeof(cs_main).Assembly.GetType("SdkDispatcher")
            .GetField("queue", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        Type slotIds = typeof(cs_main).Assembly.GetType("DefSlotID");
        foreach (string list in new[] { "SERVER_OPEN_MACHINE", "SERVER_OPEN_VIP_MACHINE" })
            ((System.Collections.IList)slotIds.GetField(list).GetValue(null)).Clear();
        // The observer singletons keep the callbacks the last run's objects attached (the first name attached wins).
        foreach (Observer o in s_Observers.Value) ((System.Collections.IDictionary)s_Callbacks.GetValue(o)).Clear();
        lock (Errors) Errors.Clear();
    }

    static readonly FieldInfo s_Callbacks = typeof(Observer).GetField("_registCB", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly Lazy<Observer[]> s_Observers = new Lazy<Observer[]>(() => typeof(Observer).Assembly.GetTypes()
        .Where(t => typeof(Observer).IsAssignableFrom(t) && !t.IsAbstract)
        .Select(t => t.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) as Observer)
        .Where(o => o != null).ToArray());

    static void SetStatic(Type type, string field, object value) =>
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);

    /// <summary>Starts as the program does: the host's scene table, then the first scene, or only cs_main.Create() when scene is null.</summary>
    public static cs_main Boot(string scene = "_Login", bool keepSavedData = false)
    {
        Reset(keepSavedData);
        GameHost.Setup();
        if (scene != null) GameHost.Start(scene); else cs_main.Create();
        PlayerLoopHost.RunFrame(Frame);
        Assert.NotNull(cs_main.getInstance);
        return cs_main.getInstance;
    }

    public static void Run(int frames = 1) => PlayerLoopHost.RunFrames(frames, Frame);

    /// <summary>Runs frames until done, failing after the deadline (seconds of real time) with the screen as text.</summary>
    public static void RunUntil(Func<bool> done, string what, double seconds = 20)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out waiting for " + what + "\n" + string.Join("\n", GameHost.ScreenLines()));
            PlayerLoopHost.RunFrame(Frame);
            Thread.Sleep(1);
        }
    }

    // ---- UI ----
    public static GameObject Find(string nameOrPath) => GameHost.Find(nameOrPath);
    public static bool Shown(string nameOrPath) { var go = GameHost.Find(nameOrPath); return go != null && GameHost.IsShown(go); }
    public static string Screen => string.Join("\n", GameHost.ScreenLines());
    public static string Label(string nameOrPath) => Find(nameOrPath)?.GetComponent<UILabel>()?.text;

    /// <summary>Waits for the object to show, delivers NGUI's click and runs a frame.</summary>
    public static void Click(string nameOrPath, double seconds = 20)
    {
        RunUntil(() => Shown(nameOrPath), nameOrPath, seconds);
        Assert.True(GameHost.Click(nameOrPath), "click " + nameOrPath);
        PlayerLoopHost.RunFrame(Frame);
    }

    // ---- server -> game ----
    /// <summary>Hands a server packet to cs_main as cs_net_agent does: onSvrNetEvent(prt, response).</summary>
    public static void Feed(Pkt packet)
    {
        FlashResponseBase r = packet.Response();
        cs_main.getInstance.onSvrNetEvent(r.prt, r);
    }

    /// <summary>
    /// A new player through the guest login against the shared stand-in server, into the lobby: the setup
    /// other jobs start from (the login itself is LoginJobTests' job). With device (an earlier run's
    /// SystemInfo.deviceUniqueIdentifier), that device's guest logs in again; with sameDevice, the program starts again
    /// on this device (all its saved data kept) and its guest logs in again.
    /// </summary>
    public static cs_main GuestLoginToLobby(string device = null, bool sameDevice = false)
    {
        if (device != null)
        {
            Reset();
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "device_id.txt"), device);
        }
        Boot("_Login", device != null || sameDevice);
        RunUntil(() => Shown("Anywhere"), "the title screen");
        Run(30);
        PlayerPrefs.SetInt("AgeConfirmed", 1);
        Click("Anywhere");
        Click("Options/Guest");
        Click("PanelMessageYesNo(Clone)/ButtonYes");
        RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 60);
        return cs_main.getInstance;
    }

    /// <summary>
    /// From a game whose side bar opened the daily quest: closes it, goes back to the lobby and opens the quest there from
    /// the side bar again: a new window, not the one gone with the game's scene, and no exception.
    /// </summary>
    public static void OpenTheDailyQuestAgainInTheLobby()
    {
        Click("panel_dailyquest(Clone)/button_x");
        Click("Content/ButtonBacklobby");
        RunUntil(() => cs_lobby_main.IsInstance && Shown("Content/ButtonSetting"), "the lobby", 60);
        Click("Content/ButtonSetting");
        Click("Activity4");
        RunUntil(() => Shown("panel_dailyquest(Clone)/obj_quest_list/obj_scroll_view/grid/Quest_0/obj_info/label_type"), "the lobby's daily quest");
        lock (Errors) Assert.DoesNotContain(Errors, e => e.Contains("Exception"));
    }

    // ---- entering a game table (slot and table game jobs) ----
    /// <summary>
    /// Enters a table as the lobby does, with cap as the game server: entry sends CLIENT_ACTION 15, cap moves the
    /// player there on this same server (MOVETABLE with the game and play area the request packs) and answers the
    /// CS_RE_LOGIN that follows with the SELF and ACHIEVEMENTDATA the loading screen waits for. Returns the request's
    /// packed area ((game &lt;&lt; 16) | (arena &lt;&lt; 12) | (tempo &lt;&lt; 8) | bet) and table.
    /// </summary>
    public static (int Area, int Table) EnterTable(NetCapture cap, Action entry, uint tableId = 7)
    {
        cap.Clear();
        entry();
        StandInPacket ca = cap.WaitForAction(15);
        int area = ca.I32(), table = ca.I32();
        cap.Send(MoveTable(tableId, area >> 16, area & 0xFFFF));
        cap.WaitFor((int)NET_CMD.CS_RE_LOGIN);
        cs_player_self_data me = cs_player_self_data.getInstance;
        uint acc = me.full_show_info.accID;
        cap.Send(NetCapture.Self(acc, 2, acc.ToString(), "Tester", me.full_show_info.money));
        int words = Server.AchievementWords;
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_ACHIEVEMENTDATA).U32(1).U32(acc).U8(0).U16(words).Zero(4 * words));
        return (area, table);
    }

    public static Pkt MoveTable(uint table, int game, int playArea) =>
        new Pkt(RTSFlag.RTS_FC2C_MOVETABLE).U32(table).U8(game).U16(playArea).U16(0).U16(0).U16(0);

    /// <summary>A game's reply under RTS_FC2C_GameCtrlHead: u8 game, i16 control id, then the fields.</summary>
    public static Pkt Ctrl(int game, int ctrl) => new Pkt(RTSFlag.RTS_FC2C_GameCtrlHead).U8(game).U16(ctrl);

    /// <summary>Into the video slot of the lobby's big table card: the first click downloads it, the second enters.</summary>
    public static void EnterBigTableSlot()
    {
        Click("ObjectBigMainTable(Clone)/ButtonIn");
        GameTableData table = DatasManager.Get<GameTableDatas>().GetDataBySlotId(cs_xml_data.getInstance.XmlBigIconMachineList[0]);
        RunUntil(() => table.State == GameTableData.TableState.DownloadComplete, "the machine's download");
        Run(10); // the card takes a click again after its delay (UIButtonBaseEx.DelayTime, 0.3 s)
        Click("ObjectBigMainTable(Clone)/ButtonIn");
        WaitForScene(GameConfig.SCENE_IN_GAME);
    }

    public static void WaitForScene(string scene, double seconds = 20) =>
        RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == scene, "scene " + scene, seconds);
}

/// <summary>A server packet body in the server's layout: u16 prt, then the fields, little-endian.</summary>
public sealed class Pkt
{
    readonly MemoryStream _ms = new MemoryStream();
    readonly BinaryWriter _w;
    public Pkt(RTSFlag prt) : this((ushort)prt) { }
    public Pkt(ushort prt) { _w = new BinaryWriter(_ms); _w.Write(prt); }
    public Pkt U8(int v) { _w.Write((byte)v); return this; }
    public Pkt U16(int v) { _w.Write((ushort)v); return this; }
    public Pkt I32(int v) { _w.Write(v); return this; }
    public Pkt U32(uint v) { _w.Write(v); return this; }
    public Pkt I64(long v) { _w.Write(v); return this; }
    public Pkt F32(float v) { _w.Write(v); return this; }
    public Pkt F64(double v) { _w.Write(v); return this; }
    public Pkt Bytes(byte[] v) { _w.Write(v); return this; }
    public Pkt Zero(int count) { _w.Write(new byte[count]); return this; }
    /// <summary>u16 byte length, then the UTF-8 bytes (FlashResponseBase.readString).</summary>
    public Pkt Str(string s) { byte[] b = Encoding.UTF8.GetBytes(s); return U16(b.Length).Bytes(b); }
    /// <summary>A fixed-size text field: the UTF-8 bytes, zero-padded to size (readUTFBytesCheckZero).</summary>
    public Pkt Fixed(string s, int size) { byte[] b = new byte[size]; Encoding.UTF8.GetBytes(s).CopyTo(b, 0); return Bytes(b); }
    public byte[] Body => _ms.ToArray();
    /// <summary>The frame on the wire: u16 body length, then the body.</summary>
    public byte[] Frame() { byte[] b = Body; return BitConverter.GetBytes((ushort)b.Length).Concat(b).ToArray(); }
    public FlashResponseBase Response() { byte[] b = Body; return new FlashResponseBase(ref b, b.Length); }
}

/// <summary>
/// A game server on 127.0.0.1 for one client: the real cs_net_agent connects to it; it keeps every framed
/// request the game sends, and can send frames back or close.
/// </summary>
public sealed class NetCapture : IDisposable
{
    readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
    readonly List<byte[]> _bodies = new List<byte[]>();
    TcpClient _client;
    readonly ManualResetEventSlim _accepted = new ManualResetEventSlim();
    public int Port { get; }
    public bool ClientClosed { get; private set; }
    public bool AnswerHeartbeat = true;

    public NetCapture()
    {
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        new Thread(Serve) { IsBackground = true, Name = "test server" }.Start();
    }

    void Serve()
    {
        try
        {
            _client = _listener.AcceptTcpClient();
            _accepted.Set();
            NetworkStream s = _client.GetStream();
            byte[] head = new byte[2];
            while (ReadFully(s, head))
            {
                byte[] body = new byte[BitConverter.ToUInt16(head, 0)];
                if (!ReadFully(s, body)) break;
                lock (_bodies) _bodies.Add(body);
                // A server answers the heartbeat, so the agent's life-packet time-out does not drop the connection.
                if (AnswerHeartbeat && BitConverter.ToUInt16(body, 0) == (ushort)NET_CMD.CS_DUMMY_REQUEST) Send(new Pkt(RTSFlag.RTS_FC2C_LIFEPACKET));
            }
        }
        catch (Exception) { }
        ClientClosed = true;
    }

    static bool ReadFully(NetworkStream s, byte[] buf)
    {
        for (int got = 0, n; got < buf.Length; got += n)
            if ((n = s.Read(buf, got, buf.Length - got)) <= 0) return false;
        return true;
    }

    /// <summary>Connects the game's agent (with an optional first packet) and waits for its connect event.</summary>
    public void Connect(FlashRequestWithStr first = null)
    {
        cs_net_agent.getInstance.connect("127.0.0.1", Port, first);
        GameTestKit.RunUntil(() => cs_net_agent.getInstance.isConnected(), "the connection", 10);
    }

    /// <summary>Every request received so far, each parsed from its start.</summary>
    public List<StandInPacket> Received { get { lock (_bodies) return _bodies.Select(b => new StandInPacket(b)).ToList(); } }

    /// <summary>Runs frames until a request with this command (and matching, if given) arrives; returns it read from its start.</summary>
    public StandInPacket WaitFor(int cmd, Func<StandInPacket, bool> match = null, double seconds = 10)
    {
        byte[] found = null;
        Func<bool> seen = () =>
        {
            lock (_bodies) found = _bodies.FirstOrDefault(b => { var p = new StandInPacket(b); return p.Cmd == cmd && (match == null || match(p)); });
            return found != null;
        };
        GameTestKit.RunUntil(seen, "request " + cmd, seconds);
        return new StandInPacket(found);
    }

    /// <summary>A CS_CLIENT_ACTION of this type (i16 type, i32 A, i32 B); the packet is positioned after the type.</summary>
    public StandInPacket WaitForAction(int type, double seconds = 10)
    {
        StandInPacket p = WaitFor((int)NET_CMD.CS_CLIENT_ACTION, q => q.I16() == type, seconds);
        p.I16();
        return p;
    }

    public void Clear() { lock (_bodies) _bodies.Clear(); }

    /// <summary>
    /// A new player into the lobby with this capture as the game server: the game connects here the way
    /// cs_web_service does after the account login (token login; patch URL = the stand-in's data), and gets the
    /// login packets and the replies the loading screen waits for. Every request it sends is kept here.
    /// </summary>
    public static NetCapture LoginToLobby(uint accId = 123456, string nick = "Tester", double money = 1000000, Pkt avaterFrames = null)
    {
        GameTestKit.Boot("_Login");
        var cap = new NetCapture();
        int webType = 2; // DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC (guest)
        cs_player_self_data.getInstance.PatchURL = GameTestKit.Server.PatchUrl;
        cs_main.getInstance.getCsAM.setPatchUrl(GameTestKit.Server.PatchUrl);
        cs_player_self_data.getInstance.WebType = webType;
        cs_net_sender.getInstance.connectToServerByPELMEVOToken("127.0.0.1", cap.Port, "test-token", webType);
        cap.WaitFor((int)NET_CMD.CS_S_LOGIN);
        cap.Send(Self(accId, webType, accId.ToString(), nick, money));
        int words = GameTestKit.Server.AchievementWords;
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_ACHIEVEMENTDATA).U32(1).U32(accId).U8(0).U16(words).Zero(4 * words));
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_SHOPALLITEM));
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_FRIEND_ROSTER).U32(0));
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_ACCBINDDATA).I64(accId).U16(5).Zero(2 * 5));
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_GETACTIVITYINFO).I32(0));
        cap.WaitFor((int)NET_CMD.CS_CLIENT_ACTION, p => p.I16() == 90, 30);
        cap.Send(avaterFrames ?? new Pkt(RTSFlag.RTS_FC2C_AVATER_FRAME_DATAS).U16(0).U8(0));
        cap.WaitFor(ProtocolSend.CMD_ALL_BUFFER_DATA);
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_BUFFER_DATAS).U16(0));
        cap.WaitFor(ProtocolSend.CMD_ALL_DISCOUNT_DATA);
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_GETALL).U16(0));
        GameTestKit.RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 30);
        return cap;
    }

    /// <summary>RTS_FC2C_SELF of a player at level 1 in the lobby.</summary>
    public static Pkt Self(uint accId, int webType, string uid, string nick, double money)
    {
        byte[] u = Encoding.UTF8.GetBytes(uid), n = Encoding.UTF8.GetBytes(nick);
        return new Pkt(RTSFlag.RTS_FC2C_SELF).U32(1).U8(0).U32(accId).U16(webType).U16(u.Length).U16(n.Length)
            .I32(0).I32(0).F64(0).U16(1).U16(0).U32(0)  // points, bonus points, exp, level, title, flag
            .F64(money).F64(0).U32(0).F64(money).F64(0) // money, chips, achievement points, most held, biggest win
            .Zero(2 * 10).Zero(8 * 14)                  // best and recent achievements, week wins
            .U8(0).U8(0).U16(0).Zero(2 * 20)            // fan page, profile image, avatar frame, doll
            .U8(0).U16(0).F64(0).U8(1).F64(0).U32(0)    // game, play area, total got, vip, total paid, item card
            .Bytes(u).Bytes(n);
    }
    public void Send(Pkt packet) => SendBytes(packet.Frame());
    /// <summary>Sends once the game's agent has been accepted (it may connect a moment after the request is sent).</summary>
    public void SendBytes(byte[] bytes)
    {
        Assert.True(_accepted.Wait(TimeSpan.FromSeconds(10)), "the game never connected");
        lock (_listener) _client.GetStream().Write(bytes, 0, bytes.Length);
    }
    public void CloseClient() => _client?.Close();
    public void Dispose() { _client?.Close(); _listener.Stop(); }
}

/// <summary>
/// The notifications a game observer (a Subject's Obs, e.g. CommonObs.Instance) receives while this is attached:
/// what a window would be told, for jobs whose window has no prefab here. Dispose detaches.
/// </summary>
public sealed class Heard : IDisposable
{
    readonly Observer _obs;
    readonly string _name = "test-" + Guid.NewGuid().ToString("N");
    public readonly List<(int Kind, System.Collections.ArrayList Args)> Notes = new List<(int, System.Collections.ArrayList)>();
    public Heard(Observer obs) { _obs = obs; obs.AttachOpCb(_name, (s, kind, args) => Notes.Add((kind, args))); }
    public bool Has(int kind) => Notes.Exists(n => n.Kind == kind);
    /// <summary>The arguments of the last notification of this kind (fails if there was none).</summary>
    public System.Collections.ArrayList Of(int kind) { Assert.True(Has(kind), "no notification " + kind); return Notes.FindLast(n => n.Kind == kind).Args; }
    public void Dispose() => _obs.DetachOpCb(_name);
}
