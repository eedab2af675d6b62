/*
 * Checks the wire format and the layers that sit on it: the packet writer and reader, the socket
 * agent against a local NetCapture server, the login web calls, the XML loading at start and the
 * table-join packing. Tests share global state through GameTestKit, PlayerPrefs and the static
 * PlayerLoopHost.UrlFilter hook. Any test that sets UrlFilter clears it in a finally block, so
 * later tests see unchanged URLs. Socket tests build a fresh agent with Agent, which resets the
 * kit first, and read what happened from the Receiver's string log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TcpNet;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the entry jobs rest on: the packet format, the socket client, the account web service, the XML
/// loaders and the table-join packing.
/// </summary>
public class NetAndDataRuleTests
{
    // ---- packet format ----

    [Fact]
    public void RequestFrameHasItsLengthAndAStringTableAfterThePayload()
    {
        // writeString puts the text in a table sent after the payload and writes only its u32
        // index; writeStringSerial writes the text inline as a u16 byte length and the bytes.
        var rq = new FlashRequestWithStr((uint)NET_CMD.CS_STRING_COMMAND_REQUEST);
        rq.writeShort(-2);
        rq.writeString("ab");
        rq.writeInt(7);
        rq.writeString("名字");
        rq.writeStringSerial("xyz");
        rq.writeStringSerial("");
        // Worked size: header 2+2+1, payload 2+4+4+4+(2+3)+2 = 21, table lengths 2+2 and table
        // bytes 3+7 ("名字" is 6 UTF-8 bytes plus its 0), so 40 bytes in all.
        byte[] frame = rq.getPacketData().getSendBytesArray();
        // Asking again appends no second table.
        Assert.Equal(frame, rq.getPacketData().getSendBytesArray());

        var r = new BinaryReader(new MemoryStream(frame));
        // The length field leaves out its own two bytes, so the 40-byte frame carries 38.
        Assert.Equal(frame.Length - 2, r.ReadUInt16());
        Assert.Equal((ushort)NET_CMD.CS_STRING_COMMAND_REQUEST, r.ReadUInt16());
        Assert.Equal(2, r.ReadByte());            // string count, patched in
        Assert.Equal(-2, r.ReadInt16());
        Assert.Equal(0u, r.ReadUInt32());         // index of "ab"
        Assert.Equal(7, r.ReadInt32());
        Assert.Equal(1u, r.ReadUInt32());         // index of "名字"
        Assert.Equal(3, r.ReadUInt16());          // inline string: its byte length, then the bytes
        Assert.Equal("xyz", Encoding.UTF8.GetString(r.ReadBytes(3)));
        Assert.Equal(0, r.ReadUInt16());
        Assert.Equal(3, r.ReadUInt16());          // table: byte length + 1 for each string ...
        Assert.Equal(7, r.ReadUInt16());
        Assert.Equal(Encoding.UTF8.GetBytes("ab\0名字\0"), r.ReadBytes(10)); // ... then each ending in 0
        // Reaching the exact end proves nothing follows the string table.
        Assert.Equal(frame.Length, (int)r.BaseStream.Position);

        // A null string is sent as an empty one (and logged), so the indexes stay in step.
        GameTestKit.Reset();
        // Reset just before this clears the error list, so the single error counted below belongs
        // to the null write.
        var nul = new FlashRequestWithStr((uint)NET_CMD.CS_STRING_COMMAND_REQUEST);
        nul.writeString(null);
        nul.writeString("c");
        byte[] f2 = nul.getPacketData().getSendBytesArray();
        // The last 7 bytes are the table: lengths 1 (empty string plus its 0) and 2 ("c" plus 0)
        // as u16, then the bytes 0, 'c', 0.
        Assert.Equal(new byte[] { 1, 0, 2, 0, 0, (byte)'c', 0 }, f2.Skip(f2.Length - 7).ToArray());
        Assert.Single(GameTestKit.Errors);
    }

    [Fact]
    public void ResponseReadsLittleEndianFieldsAndItsStringForms()
    {
        // "é" takes two UTF-8 bytes, so the u16 prefix is 6, a byte count and not the 5
        // characters.
        byte[] hello = Encoding.UTF8.GetBytes("héllo");
        byte[] body = new Pkt(RTSFlag.RTS_FC2C_SYSTEM_SAY).U16(-2).U32(4000000000).F64(2.5).U16(hello.Length).Bytes(hello)
            .Bytes(Encoding.ASCII.GetBytes("ab\0cd")).U16(0).U8(1).U8(2).I64(-5).Body;
        // The body starts with the packet type, which the constructor reads into prt; the reads
        // below start right after it.
        var prt = new FlashResponseBase(ref body, body.Length);
        Assert.Equal((ushort)RTSFlag.RTS_FC2C_SYSTEM_SAY, prt.prt);
        Assert.Equal(-2, prt.readShort());
        Assert.Equal(4000000000u, prt.readC_DWORD());
        Assert.Equal(2.5, prt.readDouble());
        Assert.Equal("héllo", FlashResponseBase.readString(prt));
        // The next read starts after all 5 bytes, at the U16(0), which gives the empty string.
        Assert.Equal("ab", prt.readUTFBytesCheckZero(5)); // stops at the 0 but uses up all 5 bytes
        Assert.Equal(string.Empty, FlashResponseBase.readString(prt));
        Assert.True(prt.readC_BOOL());
        // U8(2) reads as false: a byte counts as true only when it is 1.
        Assert.False(prt.readC_BOOL());                   // only 1 is true
        Assert.Equal(-5, prt.readC_DWORDLONG());
        // Both read zero bytes; the two forms differ only in giving null or an empty string.
        Assert.Null(prt.readC_String_Null(0));
        Assert.Equal(string.Empty, prt.readC_String_Empty(0));
        // resetReadPos returns to the first field after the type, so -2 reads again.
        prt.resetReadPos();
        Assert.Equal(-2, prt.readShort());
    }

    // ---- the socket client ----

    sealed class Receiver : INetReceiver
    {
        /// <summary>
        /// Events are plain strings so a whole sequence over several connects can be compared at
        /// once.
        /// </summary>
        public readonly List<string> Events = new List<string>();
        public readonly List<FlashResponseBase> Packets = new List<FlashResponseBase>();
        public void onSvrConnectSuccess() => Events.Add("connected");
        public void onSvrConnectClose(bool is_client_drive) => Events.Add("closed " + (is_client_drive ? "by client" : "by server"));
        public void onSvrConnectError(string error_msg) => Events.Add("error");
        // As cs_main's RTS_FC2C_LIFEPACKET handler: the server's answer keeps the connection alive.
        public void onSvrNetEvent(uint recv_type, FlashResponseBase prt)
        {
            // Answering the heartbeat here keeps those packets out of Packets, so counts below
            // hold only test packets.
            if (recv_type == (uint)RTSFlag.RTS_FC2C_LIFEPACKET) cs_net_agent.getInstance.recvLifePacket();
            else Packets.Add(prt);
        }
        public void ShowMessage(string sAddMessage) { }
    }

    /// <summary>
    /// Resets the kit, then builds a fresh agent and hands back its receiver so each test starts
    /// from an empty event log.
    /// </summary>
    static cs_net_agent Agent(out Receiver receiver)
    {
        GameTestKit.Reset();
        var agent = new GameObject("_Net_Agnet").AddComponent<cs_net_agent>();
        agent.setCallbackProcBase(receiver = new Receiver());
        return agent;
    }

    /// <summary>
    /// The login packet carries just the language number; tests pass it to Connect as the first
    /// packet.
    /// </summary>
    static FlashRequestWithStr Login(int lang)
    {
        var rq = new FlashRequestWithStr((uint)NET_CMD.CS_S_LOGIN);
        rq.writeInt(lang);
        return rq;
    }

    [Fact]
    public void AgentSendsTheFirstPacketAtConnectAndReassemblesFrames()
    {
        cs_net_agent agent = Agent(out Receiver receiver);
        using var server = new NetCapture();
        server.Connect(Login(7));
        Assert.Equal(new[] { "connected" }, receiver.Events);
        // The agent reports the connection before the listener has read the first packet: wait for it.
        StandInPacket first = server.WaitFor((int)NET_CMD.CS_S_LOGIN);
        // Only the login has been sent this early; no heartbeat is due yet.
        Assert.Single(server.Received);
        Assert.Equal(7, first.I32());

        // Two frames in one write, then one frame split across two writes.
        byte[] a = new Pkt(RTSFlag.RTS_FC2C_SYSTEM_SAY).I32(1).Frame(), b = new Pkt(RTSFlag.RTS_FC2C_NOTE).I32(2).Frame();
        // The 300 zero bytes make the last frame long enough to be cut in two well before its end.
        byte[] c = new Pkt(RTSFlag.RTS_FC2C_SERVERTIME).I32(3).Zero(300).Frame();
        server.SendBytes(a.Concat(b).ToArray());
        // Only the first five bytes go out, so the agent holds an incomplete frame.
        server.SendBytes(c.Take(5).ToArray());
        // Running frames between the two writes checks that the partial frame is kept and not
        // delivered early.
        GameTestKit.Run(3);
        server.SendBytes(c.Skip(5).ToArray());
        GameTestKit.RunUntil(() => receiver.Packets.Count == 3, "three packets");
        Assert.Equal(new[] { RTSFlag.RTS_FC2C_SYSTEM_SAY, RTSFlag.RTS_FC2C_NOTE, RTSFlag.RTS_FC2C_SERVERTIME }, receiver.Packets.Select(p => (RTSFlag)p.prt));
        Assert.Equal(new[] { 1, 2, 3 }, receiver.Packets.Select(p => p.readInt()));
        // 306 counts the 2-byte type, the 4-byte int and the 300 zeros.
        Assert.Equal(306u, receiver.Packets[2].BufferLength);
    }

    [Fact]
    public void AgentSendsHeartbeatsAndDropsASilentServerAfterThirtySeconds()
    {
        cs_net_agent agent = Agent(out Receiver receiver);
        using (var server = new NetCapture())
        {
            // Answered heartbeats (one each 10 seconds) keep the connection for a minute.
            server.Connect();
            // The short sleep gives the listener thread time to answer each heartbeat between
            // frames.
            for (int i = 0; i < 60; i++) { PlayerLoopHost.RunFrame(1f); Thread.Sleep(3); }
            Assert.True(agent.isConnected());
            // One heartbeat each 10 seconds over 60 seconds gives 5 or 6, depending on whether the
            // one at the edge has gone out.
            Assert.InRange(server.Received.Count(p => p.Cmd == (int)NET_CMD.CS_DUMMY_REQUEST), 5, 6);
        }
        using (var silent = new NetCapture { AnswerHeartbeat = false })
        {
            // A server that never answers is given up 30 seconds after the connect.
            silent.Connect();
            // 29 seconds after the connect the silent server is still kept; two more seconds pass
            // the 30-second limit.
            PlayerLoopHost.RunFrames(29, 1f);
            Assert.True(agent.isConnected());
            PlayerLoopHost.RunFrames(2, 1f);
            Assert.False(agent.isConnected());
            // Connect adds one "connected" for each server; only the silent one's drop is
            // reported.
            Assert.Equal(new[] { "connected", "connected", "closed by client" }, receiver.Events);
        }
    }

    [Fact]
    public void AgentReportsServerCloseConnectErrorAndOnlyAnUnplannedDisconnect()
    {
        cs_net_agent agent = Agent(out Receiver receiver);
        using (var server = new NetCapture())
        {
            server.Connect();
            // The server closing its side reaches the receiver with is_client_drive false.
            server.CloseClient();
            GameTestKit.RunUntil(() => !agent.isConnected(), "the close");
            Assert.Equal(new[] { "connected", "closed by server" }, receiver.Events);
        }

        // Nothing listens on a port just freed: the connect fails.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int freePort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        agent.connect("127.0.0.1", freePort, null);
        // The third event follows "connected" and "closed by server" from the first server.
        GameTestKit.RunUntil(() => receiver.Events.Count == 3, "the connect error");
        Assert.Equal("error", receiver.Events[2]);

        // A send while not connected goes nowhere; a disconnect for a reconnect is quiet, a plain one is reported.
        cs_net_sender.getInstance.sendLifePacket();
        using (var server = new NetCapture())
        {
            server.Connect();
            server.Send(new Pkt(RTSFlag.RTS_FC2C_NOTE).I32(9));
            // disconnect(true) adds no event, so the count stays at 4 after this server's
            // "connected".
            agent.disconnect(true);
            GameTestKit.Run(10);
            Assert.Equal(4, receiver.Events.Count);
            Assert.Empty(receiver.Packets); // a packet of the dropped connection is not delivered
            server.Connect();
            // The close flag given here is false, so the receiver logs "by server" even though the
            // client closed it; the label follows the flag.
            agent.disconnect(false);
            Assert.Equal("closed by server", receiver.Events.Last());
            Assert.Equal(6, receiver.Events.Count);
            Assert.DoesNotContain(server.Received, p => p.Cmd == (int)NET_CMD.CS_DUMMY_REQUEST);
        }
    }

    // ---- the account web service ----

    [Fact]
    public void GuestKeyIsKeptAcrossStartsAndNoTokenIsSavedForIt()
    {
        var urls = new List<string>();
        try
        {
            // Callbacks may come from other threads, hence the lock; URLs are decoded so command
            // numbers and keys can be matched as text.
            PlayerLoopHost.UrlFilter = url => { lock (urls) urls.Add(Uri.UnescapeDataString(url)); return url; };
            GameTestKit.GuestLoginToLobby();
            uint account = cs_player_self_data.getInstance.full_show_info.accID;
            string key = PlayerPrefs.GetString("qpKey");
            Assert.Equal(StandInServer.QuickPlayKey(SystemInfo.deviceUniqueIdentifier), key);
            // A first guest login asks for a key (2) and then logs in with it (4).
            Assert.Equal(new[] { 2, 4 }, AccountCommands(urls));
            // A guest login saves no login type, so the next start shows the choices again.
            Assert.Equal(-1, PlayerPrefs.GetInt("LastLoginType", -1));

            // The program starts again on this device: no saved login, so the choices; the guest logs in with the kept key.
            Application.Quit();
            PlayerLoopHost.RunFrame();
            // keepSavedData keeps PlayerPrefs, so the key from the first start is still there.
            GameTestKit.Boot("_Login", keepSavedData: true);
            // Clearing after boot leaves only the requests of the second login in the list.
            lock (urls) urls.Clear();
            GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
            GameTestKit.Run(30);
            GameTestKit.Click("Anywhere");
            GameTestKit.Click("Options/Guest");
            GameTestKit.Click("PanelMessageYesNo(Clone)/ButtonYes");
            GameTestKit.RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 60);
            // Only command 4: the kept key is reused and no new one is asked for.
            Assert.Equal(new[] { 4 }, AccountCommands(urls));
            Assert.Contains(urls, u => u.Contains("k=4&") && u.Contains(key));
            Assert.Equal(account, cs_player_self_data.getInstance.full_show_info.accID);
        }
        finally { PlayerLoopHost.UrlFilter = null; }
    }

    [Fact]
    public void ASavedTokenTheServiceNoLongerKnowsIsDropped()
    {
        var urls = new List<string>();
        try
        {
            // A device that logged in with Facebook lately and kept its token.
            GameTestKit.Reset();
            // These prefs make the start look like a recent Facebook login with a kept token, so
            // the title click tries that token first.
            PlayerPrefs.SetInt("LastLoginType", 0);
            PlayerPrefs.SetString("LastAuthCode", "stale-token");
            PlayerPrefs.SetInt("AgeConfirmed", 1);
            GMethod.PlayerPrefsSetLong("LastFBSDKLoginTime", DateTime.UtcNow.Ticks);
            PlayerPrefs.Save();
            PlayerLoopHost.UrlFilter = url => { lock (urls) urls.Add(Uri.UnescapeDataString(url)); return url; };
            GameTestKit.Boot("_Login", keepSavedData: true);
            GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
            GameTestKit.Run(30);
            GameTestKit.Click("Anywhere");
            // LastLoginType turning to -1 marks the token as dropped.
            GameTestKit.RunUntil(() => PlayerPrefs.GetInt("LastLoginType", 0) == -1, "the token dropped");
            Assert.Equal(new[] { 24 }, AccountCommands(urls));
            Assert.Contains(urls, u => u.Contains("\"stale-token\""));
            Assert.Equal(-1, PlayerPrefs.GetInt("LastLoginType", 0));
            // The default "x" makes the check prove an empty value was stored, not that the key is
            // missing.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("LastAuthCode", "x"));
        }
        finally { PlayerLoopHost.UrlFilter = null; }
    }

    /// <summary>
    /// Reads the number after "k=" up to the next "&amp;", so "...k=24&amp;..." gives 24; other
    /// commands are filtered out.
    /// </summary>
    static int[] AccountCommands(List<string> urls)
    {
        // The login commands: ask a guest key (2), log in with it (4) or with a saved token (24).
        lock (urls) return urls.Where(u => u.Contains(StandInServer.AccountPath)).Select(u => int.Parse(u.Split("k=")[1].Split('&')[0]))
            .Where(k => k == 2 || k == 4 || k == 24).ToArray();
    }

    /// <summary>An account service on 127.0.0.1 that answers each request with the next canned reply.</summary>
    sealed class CannedService : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose; Root reads the chosen port once the listener has started.
        /// </summary>
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Queue<(int Status, string Body)> _replies;
        public string Root => "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";
        public CannedService(params (int, string)[] replies)
        {
            _replies = new Queue<(int, string)>(replies);
            _listener.Start();
            // A background thread answers one request per connection, taking the next reply in the
            // order given.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = _listener.AcceptTcpClient())
                        {
                            NetworkStream s = c.GetStream();
                            var head = new StringBuilder();
                            while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)s.ReadByte());
                            (int status, string body) = _replies.Dequeue();
                            byte[] b = Encoding.UTF8.GetBytes(body);
                            // Content-Length with Connection: close lets the client read the whole
                            // body and then sees the socket close.
                            byte[] h = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
                            s.Write(h.Concat(b).ToArray());
                        }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }
        public void Dispose() => _listener.Stop();
    }

    [Fact]
    public void AccountServiceFailuresReachTheLoginWindowWithTheirCode()
    {
        using var service = new CannedService((500, "oops"), (200, "{\"replyID\":5,\"result\":0}"), (200, "{\"replyID\":3,\"result\":7}"));
        try
        {
            GameTestKit.Boot("_Login");
            // Requests meant for the local web root are sent to the canned service instead.
            PlayerLoopHost.UrlFilter = url => url.Replace(GameConfig.LOCAL_WEB_SERVICE_ROOT, service.Root);
            var errors = new List<int[]>();
            LoginObs.Instance.AttachOpCb("test", (subject, kind, args) =>
            {
                if (kind == LoginSubject.NotifyKind_LoginError) errors.Add(new[] { (int)args[0], (int)args[1] });
            });
            // Waiting for each error before the next QuickPlay keeps the three replies matched to
            // the three calls in order.
            for (int i = 1; i <= 3; i++)
            {
                cs_main.getInstance.getCsWS.QuickPlay();
                GameTestKit.RunUntil(() => errors.Count == i, "failure " + i);
            }
            // HTTP error and a reply to another command: no reply (-1); a refused reply: its result code.
            Assert.Equal(new[] { "2,-1", "2,-1", "2,7" }, errors.Select(e => e[0] + "," + e[1]));
            // None of the failures stores a guest key or opens a game socket.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("qpKey", string.Empty));
            Assert.False(cs_net_agent.getInstance.isConnected());
        }
        finally { PlayerLoopHost.UrlFilter = null; }
    }

    // ---- the XML loaders ----

    [Fact]
    public void LoadingScreenLoadsEveryShippedXmlFileWithoutAnError()
    {
        var requested = new List<string>();
        var loadErrors = new List<string>();
        // Collects only errors, exceptions and asserts raised by the XML loading, found by the
        // current stack or the message text.
        Application.LogCallback onLog = (text, stack, type) =>
        {
            if (type != LogType.Error && type != LogType.Exception && type != LogType.Assert) return;
            // Environment.StackTrace inside the callback shows the loader frames when the error is
            // logged from within it.
            string where = Environment.StackTrace + text;
            if (where.Contains("LoadXmlDataFromWWW") || where.Contains("cs_xml_data.loadVer") || text.Contains("xml failed"))
                lock (loadErrors) loadErrors.Add(text);
        };
        try
        {
            PlayerLoopHost.UrlFilter = url => { lock (requested) requested.Add(url); return url; };
            Application.logMessageReceived += onLog;
            // The loading screen asks for the avatar frames only once every file has loaded.
            using NetCapture cap = NetCapture.LoginToLobby();
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            PlayerLoopHost.UrlFilter = null;
        }
        string mlv = Path.Combine(GameTestKit.DataDir, "mlv");
        foreach (string file in Directory.GetFiles(mlv, "*.xml", SearchOption.AllDirectories))
        {
            // Builds "/mlv/<relative path>?" with forward slashes; the "?" needs the file name to
            // end where the query starts.
            string path = "/mlv/" + Path.GetRelativePath(mlv, file).Replace('\\', '/') + "?";
            Assert.Contains(requested, u => u.Contains(path));
        }
        Assert.Empty(loadErrors);
    }

    // ---- joining a table ----

    [Fact]
    public void TableJoinPacksGameArenaTempoAndBetAndMapsTheMachineType()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // Both values are part of each packed area id checked below.
        int tempo = cs_player_self_data.getInstance.GetLocaleTempo(), arena = (int)Arena.Normal;
        // Clears the capture, runs the join and returns the first int of action 15; the second int
        // must be 0.
        int Sent(Action join)
        {
            cap.Clear();
            join();
            StandInPacket p = cap.WaitForAction(15);
            int packed = p.I32();
            Assert.Equal(0, p.I32());
            return packed;
        }
        // A video slot (machine type 1) joins as game 3 with its own bet.
        Assert.Equal((3 << 16) | (arena << 12) | (tempo << 8) | 1, Sent(() => GMethod.tryJoinGameArea(1)));
        // Machine type 3 joins as game 7, its bet 200 lower.
        Assert.Equal((7 << 16) | (arena << 12) | (tempo << 8) | 2, Sent(() => GMethod.tryJoinGameArea(202)));
        // Roulette always takes the intermediate room.
        int roulette = Sent(() => cs_main.getInstance.tryJoinGameArea(5, 3));
        // The split helpers undo the packing: the top bits give game 5, then arena, the forced
        // intermediate room and bet 3.
        Assert.Equal((5, (uint)arena, (uint)RoomTag.Intermediate, 3u), (roulette >> 16, cs_main.splitPlayAreaIDToAreaID((uint)roulette),
            cs_main.splitPlayAreaIDToTempoID((uint)roulette), cs_main.splitPlayAreaIDToBetID((uint)roulette)));
        // A bet with no slot, or a zero bet, joins nothing.
        cap.Clear();
        // 250 maps to no slot and bet 0 is refused; neither sends action 15.
        GMethod.tryJoinGameArea(250);
        cs_main.getInstance.tryJoinGameArea(3, 0);
        GameTestKit.Run(10);
        Assert.DoesNotContain(cap.Received, p => p.Cmd == (int)NET_CMD.CS_CLIENT_ACTION && p.I16() == 15);
    }
}
