// Shared test code: a clean engine per test, the game started the way the program starts it, frames run
// against a deadline, server packets fed to cs_main the way cs_net_agent hands them on, what the game sends
// captured on a 127.0.0.1 listener the real cs_net_agent connects to, and UI found by name.
// Build with your own output: dotnet test tests/Game.Tests/Game.Tests.csproj --artifacts-path /tmp/tb/<name>/art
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
            return s_Server = server;
        }
    }

    /// <summary>A clean engine and a new player: no objects, clock 0, empty saved data in a fresh working folder.</summary>
    public static void Reset()
    {
        _ = Server;
        PlayerLoopHost.Reset();
        PlayerLoopHost.ResourcesRoot = ResourcesDir;
        if (s_Dir != null) try { Directory.Delete(s_Dir, true); } catch (IOException) { }
        s_Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(s_Dir);
        Directory.SetCurrentDirectory(s_Dir);
        PlayerLoopHost.Reset();
        lock (Errors) Errors.Clear();
    }

    /// <summary>Starts as the program does: the host's scene table, then the first scene, or only cs_main.Create() when scene is null.</summary>
    public static cs_main Boot(string scene = "_Login")
    {
        Reset();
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
    /// other jobs start from (the login itself is LoginJobTests' job).
    /// </summary>
    public static cs_main GuestLoginToLobby()
    {
        Boot("_Login");
        RunUntil(() => Shown("Anywhere"), "the title screen");
        Run(30);
        PlayerPrefs.SetInt("AgeConfirmed", 1);
        Click("Anywhere");
        Click("Options/Guest");
        Click("PanelMessageYesNo(Clone)/ButtonYes");
        RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 60);
        return cs_main.getInstance;
    }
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
    public int Port { get; }
    public bool ClientClosed { get; private set; }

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
            NetworkStream s = _client.GetStream();
            byte[] head = new byte[2];
            while (ReadFully(s, head))
            {
                byte[] body = new byte[BitConverter.ToUInt16(head, 0)];
                if (!ReadFully(s, body)) break;
                lock (_bodies) _bodies.Add(body);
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
    public void Send(Pkt packet) { byte[] f = packet.Frame(); _client.GetStream().Write(f, 0, f.Length); }
    public void CloseClient() => _client?.Close();
    public void Dispose() { _client?.Close(); _listener.Stop(); }
}
