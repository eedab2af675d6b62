// Stand-in of the game server: one client connection, in the game's own packet format
// (TcpNet.FlashRequestWithStr in, TcpNet.FlashResponseBase out), with the ids of the game's tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using TcpNet;

/// <summary>
/// A received body: u16 cmd | u8 string count | payload | string table (a u16 length+1 per string,
/// then each string in UTF-8 with a NUL); payload strings are u32 indexes into the table.
/// </summary>
public sealed class StandInPacket
{
    private readonly byte[] _b;
    public int Pos;
    public readonly int Cmd, StrCount;

    public StandInPacket(byte[] body)
    {
        _b = body;
        Cmd = U16();
        StrCount = U8();
    }

    public int U8() { return _b[Pos++]; }
    public int U16() { Pos += 2; return BitConverter.ToUInt16(_b, Pos - 2); }
    public int I16() { Pos += 2; return BitConverter.ToInt16(_b, Pos - 2); }
    public int I32() { Pos += 4; return BitConverter.ToInt32(_b, Pos - 4); }
    public long I64() { Pos += 8; return BitConverter.ToInt64(_b, Pos - 8); }

    /// <summary>An inline string: u16 length, then the bytes (writeStringSerial).</summary>
    public string Serial()
    {
        int n = U16();
        Pos += n;
        return Encoding.UTF8.GetString(_b, Pos - n, n);
    }

    /// <summary>The string table; call once every payload field has been read.</summary>
    public string[] Strings()
    {
        int[] len = new int[StrCount];
        for (int i = 0; i < StrCount; i++) len[i] = U16();
        string[] s = new string[StrCount];
        for (int i = 0; i < StrCount; i++)
        {
            s[i] = Encoding.UTF8.GetString(_b, Pos, Math.Max(0, len[i] - 1));
            Pos += len[i];
        }
        return s;
    }
}

/// <summary>A packet to the client: u16 body length | u16 prt | payload, little-endian.</summary>
public sealed class StandInReply
{
    private readonly MemoryStream _ms = new MemoryStream();
    private readonly BinaryWriter _w;

    public StandInReply(RTSFlag prt)
    {
        _w = new BinaryWriter(_ms);
        _w.Write((ushort)0);
        _w.Write((ushort)prt);
    }

    public StandInReply U8(int v) { _w.Write((byte)v); return this; }
    public StandInReply U16(int v) { _w.Write((ushort)v); return this; }
    public StandInReply I32(int v) { _w.Write(v); return this; }
    public StandInReply U32(uint v) { _w.Write(v); return this; }
    public StandInReply U64(ulong v) { _w.Write(v); return this; }
    public StandInReply F64(double v) { _w.Write(v); return this; }
    public StandInReply Bytes(byte[] v) { _w.Write(v); return this; }
    public StandInReply Zero(int count) { _w.Write(new byte[count]); return this; }

    public byte[] Frame()
    {
        byte[] frame = _ms.ToArray();
        BitConverter.GetBytes((ushort)(frame.Length - 2)).CopyTo(frame, 0);
        return frame;
    }
}

/// <summary>
/// One client of the game server: the login, the replies the loading screen and the lobby wait
/// for, the move to a table and the slot join. A request it does not know is logged and left
/// unanswered.
/// </summary>
public sealed partial class StandInSession
{
    // CLIENT_ACTION types: join a game area (cs_net_sender.sendTryJoinGameByArea) and the avatar
    // frames (AvaterDatas.AvaterFrameClientAction, valueA 0 = all frames, 1 = select; StandInSession.Account.cs).
    private const int ActionJoinArea = 15, ActionAvaterFrames = 90;
    // A player's profile (PanelPlayerInfoControl: valueA the account, valueB DATA_TYPE.PROFILE = 0).
    private const int ActionPlayerInfo = 10, PlayerInfoProfile = 0;
    // The return button (eGameAction.ON_CLICK_RETURN_BUTTON) at a table (valueA eGameState.TABLE), or the daily
    // quest's jumps from a game (valueA refu.ClientFun.SUB_FORCE_ANN): back to the lobby.
    private const int ActionReturnButton = 9, ReturnFromTable = 3, ReturnForceAnn = 2;
    // UPDATEDATA types (cs_net_object_data_loader): 1 = money.
    private const int UpdateMoney = 1;
    // The rooms of roulette and blackjack (the room list's four buttons, cs_ngui_select_table2).
    private const int TableGameRooms = 4;

    // Game ids of the machines' type (slots.xml mac_type), as GMethod.tryJoinGameArea maps them;
    // any other type is a video slot.
    private static readonly Dictionary<int, int> GameOfMachineType = new Dictionary<int, int>
    {
        { 3, DefGameID.SMALLMARIO }, { 4, DefGameID.NINESQUARE }, { 24, DefGameID.NINESQUARE }, { 29, DefGameID.NINESQUARE },
        { 13, DefGameID.NINESQUARE }, { 15, DefGameID.SHERLOCK }, { 16, DefGameID.SHERLOCK }, { 5, DefGameID.MATCH3 },
        { 19, DefGameID.MATCH3 }, { 26, DefGameID.MATCH3 }, { 33, DefGameID.MATCH3 }, { 6, DefGameID.PACHISLOT },
        { 2, DefGameID.CLASSIC }, { 11, DefGameID.CLASSIC }, { 23, DefGameID.CLASSIC }, { 30, DefGameID.CLASSIC },
        { 32, DefGameID.CLASSIC }, { 7, DefGameID.PAYLINEMAG }, { 9, DefGameID.MATCH4 }, { 31, DefGameID.CLUSTER },
        { 34, DefGameID.GAMEID_PROB_SLOT },
    };

    private readonly StandInServer _server;
    private readonly TcpClient _client;
    private readonly NetworkStream _stream;
    private readonly uint _netId;
    private readonly Random _random = new Random();
    private StandInAccount _account;
    private uint _tableId;
    private int _gameId, _playArea, _seat = -1;

    public StandInSession(StandInServer server, TcpClient client, uint netId)
    {
        _server = server;
        _client = client;
        _stream = client.GetStream();
        _netId = netId;
    }

    public void Close() { _client.Close(); }

    private void Log(string line) { _server.Log("net " + _netId + ": " + line); }

    public void Run()
    {
        byte[] head = new byte[2];
        try
        {
            while (ReadFully(head))
            {
                byte[] body = new byte[BitConverter.ToUInt16(head, 0)];
                if (!ReadFully(body)) break;
                StandInPacket p = new StandInPacket(body);
                try { Handle(p); }
                catch (ArgumentException) { Log("short packet, cmd " + p.Cmd); }
                catch (IndexOutOfRangeException) { Log("short packet, cmd " + p.Cmd); }
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        finally { LeaveTable(); }
        Log("closed");
    }

    private bool ReadFully(byte[] buf)
    {
        for (int got = 0, n; got < buf.Length; got += n)
            if ((n = _stream.Read(buf, got, buf.Length - got)) <= 0) return false;
        return true;
    }

    private void Send(StandInReply reply)
    {
        byte[] frame = reply.Frame();
        lock (_stream) _stream.Write(frame, 0, frame.Length);
    }

    private void Unanswered(StandInPacket p, string what)
    {
        string name = Enum.IsDefined(typeof(NET_CMD), (ushort)p.Cmd) ? ((NET_CMD)p.Cmd).ToString() : "cmd " + p.Cmd;
        Log("no answer to " + name + (what == null ? "" : " " + what));
    }

    // Each job's requests are answered in its own file (StandInSession.<job>.cs): a request handler answers the
    // commands it knows and returns false for the rest, a client-action handler likewise for CLIENT_ACTION types,
    // and a login step sends what that job's screens wait for after the login packets.
    private Func<StandInPacket, bool>[] JobRequests => new Func<StandInPacket, bool>[]
        { AccountRequest, LobbyRequest, EventRequest, ActivityRequest, SocialRequest, SlotRequest, TableRequest, HallRequest };
    private Func<StandInPacket, int, int, int, bool>[] JobActions => new Func<StandInPacket, int, int, int, bool>[]
        { AccountAction, LobbyAction, EventAction, ActivityAction, SocialAction, SlotAction, TableAction, HallAction };
    private Action[] JobLogins => new Action[] { AccountLogin, LobbyLogin, EventLogin, ActivityLogin, SocialLogin, SlotLogin, TableLogin, HallLogin };

    private bool JobRequest(StandInPacket p)
    {
        int start = p.Pos;
        foreach (Func<StandInPacket, bool> job in JobRequests)
        {
            p.Pos = start;
            if (job(p)) return true;
        }
        p.Pos = start;
        return false;
    }

    private bool JobAction(StandInPacket p, int type, int a, int b)
    {
        foreach (Func<StandInPacket, int, int, int, bool> job in JobActions)
            if (job(p, type, a, b)) return true;
        return false;
    }

    private void Handle(StandInPacket p)
    {
        if (_account == null && p.Cmd != (int)NET_CMD.CS_LOGIN_REQUEST && p.Cmd != (int)NET_CMD.CS_LOGIN_REQUEST_BY_TOKEN && p.Cmd != (int)NET_CMD.CS_DUMMY_REQUEST)
        {
            Unanswered(p, "before login");
            return;
        }
        if (_account != null && JobRequest(p)) return;
        switch (p.Cmd)
        {
            case (int)NET_CMD.CS_LOGIN_REQUEST:
            {
                // i16 web type, str UID, str app version, str auth code, u8 GM flag, u8, i32 x3, i16 device
                int webType = p.I16();
                p.Pos += 12 + 2 + 12 + 2;
                string[] s = p.Strings();
                // A console (developer) login names its account; any other type brings a token.
                Login(webType == DefLoginType.LOGIN_WEB_TYPE_CONSOLE
                    ? _server.AccountFor("uid:" + s[0], webType, s[0], null)
                    : _server.ByToken(s[2]), "web type " + webType + " uid " + s[0]);
                break;
            }
            case (int)NET_CMD.CS_LOGIN_REQUEST_BY_TOKEN:
            {
                string token = p.Serial();
                Login(_server.ByToken(token), "token");
                break;
            }
            case (int)NET_CMD.CS_S_LOGIN:
                // The five packets cs_login_receive_checker waits for, then what each job's screens wait for.
                Send(Self());
                Send(Achievements());
                Send(new StandInReply(RTSFlag.RTS_FC2C_SHOPALLITEM));
                Send(FriendRoster());
                Send(AccountBinding());
                foreach (Action job in JobLogins) job();
                break;
            case (int)NET_CMD.CS_RE_LOGIN:
                Send(Self());
                Send(Achievements());
                break;
            case (int)NET_CMD.CS_DUMMY_REQUEST:
                Send(new StandInReply(RTSFlag.RTS_FC2C_LIFEPACKET));
                break;
            case (int)NET_CMD.CS_CLIENT_ACTION:
                ClientAction(p, p.I16(), p.I32(), p.I32());
                break;
            case (int)NET_CMD.CS_REQUEST_DESK_LIST:
                DeskList(p.U8(), p.U8(), p.U8(), p.U8(), p.U8());
                break;
            case (int)NET_CMD.NET_MACHINE_JACKPOT_INFO:
            {
                int game = p.U8(), theme = p.U8();
                // The lobby reads the theme (slot id) back, then big-win and win counts and the pool (a machine the
                // data does not have takes no bets: 0).
                Send(new StandInReply(RTSFlag.RTS_FC2C_GET_MACHINE_JACKPOT_INFO).U8(theme).U8(0).U8(0).F64(_server.Jackpot(game, theme)));
                break;
            }
            case (int)NET_CMD.NET_MACHINE_FAVAORITE:
                Favourites(p.U8(), p.I64(), p.I32(), p.I32());
                break;
            case ProtocolSend.CMD_ALL_BUFFER_DATA:
                Send(new StandInReply(RTSFlag.RTS_FC2C_BUFFER_DATAS).U16(0));
                break;
            case ProtocolSend.CMD_ALL_DISCOUNT_DATA:
                Send(DiscountOffers(new StandInReply(RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_GETALL), _server.Setting("discount_purchase.xml")));
                break;
            case (int)CMD.CMD_GAME:
                GameControl(p, p.U8(), p.I16());
                break;
            case (int)CMD.CMD_XIANGQIMJ when p.I16() == ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_INFO:
                // Whether xiangqi mahjong is open (cs_xiangqimj_control.OnSvrRecvGameState): i32 count, u16 each open game.
                Send(new StandInReply(RTSFlag.RTS_FC2C_GET_XIANGQIMJ_CONTROL).U16(XiangqiGameState).I32(1).U16(DefGameID.XIANGQIMJ));
                break;
            default:
                Unanswered(p, null);
                break;
        }
    }

    private void Login(StandInAccount account, string who)
    {
        if (account == null)
        {
            Log("login refused (" + who + "): unknown token");
            Close();
            return;
        }
        _account = account;
        Log(string.Format("login {0} account {1} \"{2}\"", who, account.Id, account.Name));
    }

    #region login packets
    private StandInReply Self()
    {
        return ShowInfo(new StandInReply(RTSFlag.RTS_FC2C_SELF).U32(_netId), _account)
            .Zero(2 * 20)                  // doll data
            .U8(_gameId).U16(_playArea).F64(0) // table, total got
            .U8(1).F64(0).U32(0)           // vip level, total paid, item card
            .Bytes(Encoding.UTF8.GetBytes(_account.Uid)).Bytes(Encoding.UTF8.GetBytes(_account.Name));
    }

    /// <summary>A player's show info (cs_net_object_data_loader.readPlayerFullShowInfo), from the state to the avatar frame.</summary>
    private static StandInReply ShowInfo(StandInReply r, StandInAccount a)
    {
        return r.U8(0).U32(a.Id).U16(a.WebType).U16(Encoding.UTF8.GetByteCount(a.Uid)).U16(Encoding.UTF8.GetByteCount(a.Name))
            .I32(0).I32(0)                 // points, bonus points
            .F64(a.Exp).U16(a.Level).U16(0).U32(0) // exp, level, title, flag
            .F64(a.Money).F64(0)           // money, chips
            .U32(0).F64(a.Money).F64(0)    // achievement points, most money held, biggest win
            .Zero(2 * (2 + 5 + 3))         // tournament best, special and recent achievements
            .Zero(8 * 14)                  // wins per game this week
            .U8(0).U8(a.Face).U16(a.AvaterFrame); // fan page, profile image, avatar frame
    }

    /// <summary>
    /// A player's profile (CLIENT_ACTION 10, valueB DATA_TYPE.PROFILE): the show info with UID and name, then the
    /// ranking history (RANK_PLAYERINFO: the account, a count, then per entry u16 main type, u16 sub type, u32 rank
    /// this week, u8): one entry, the global level ranking, unranked (the client adds the biggest win after it).
    /// </summary>
    private void PlayerInfo(StandInAccount a)
    {
        Send(ShowInfo(new StandInReply(RTSFlag.RTS_FC2C_PLAYERINFO), a).Bytes(Encoding.UTF8.GetBytes(a.Uid)).Bytes(Encoding.UTF8.GetBytes(a.Name)));
        Send(new StandInReply(RTSFlag.RTS_FC2C_RANK_PLAYERINFO).U32(a.Id).I32(1).U16(0).U16(0).U32(0).U8(0));
    }

    private StandInReply Achievements()
    {
        // Every achievement id present, none done.
        return new StandInReply(RTSFlag.RTS_FC2C_ACHIEVEMENTDATA).U32(_netId).U32(_account.Id).U8(0)
            .U16(_server.AchievementWords).Zero(4 * _server.AchievementWords);
    }

    private StandInReply AccountBinding()
    {
        // The guest account, then the five bind slots (Facebook, phone, WeChat, QQ, Apple; u16 length, the text):
        // only a phone is ever bound here.
        byte[] phone = Encoding.UTF8.GetBytes(_account.Phone ?? "");
        return new StandInReply(RTSFlag.RTS_FC2C_ACCBINDDATA)
            .U64(_account.WebType == DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC ? _account.Id : 0UL).U16(5)
            .Zero(2).U16(phone.Length).Bytes(phone).Zero(2 * 3);
    }
    #endregion

    #region lobby
    private void ClientAction(StandInPacket p, int type, int a, int b)
    {
        if (type == ActionJoinArea)
        {
            // a = (game << 16) | (arena << 12) | (tempo << 8) | bet; b = a chosen table or 0/-1.
            MoveTable(b > 0 ? (uint)b : (uint)a, a >> 16, a & 0xFFFF);
        }
        else if (type == ActionPlayerInfo && b == PlayerInfoProfile && _server.ById((uint)a) != null)
        {
            PlayerInfo(_server.ById((uint)a));
        }
        else if (type == DefProtocol.CPAT_GAME_2_LOBBY || (type == ActionReturnButton && (a == ReturnFromTable || a == ReturnForceAnn) && _gameId != DefGameID.LOBBY))
        {
            MoveTable(0, DefGameID.LOBBY, 0);
        }
        else if (!JobAction(p, type, a, b))
        {
            Unanswered(p, string.Format("type {0} ({1}, {2})", type, a, b));
        }
    }

    /// <summary>
    /// Moves the player to a table of this same server: an empty server name and port 0 make the
    /// client log in again here (CS_RE_LOGIN) and load the game's scene.
    /// </summary>
    private void MoveTable(uint table, int game, int playArea)
    {
        LeaveTable();
        _tableId = table;
        _gameId = game;
        _playArea = playArea;
        Log(string.Format("to table {0}: game {1}, play area {2:X}", table, game, playArea));
        Send(new StandInReply(RTSFlag.RTS_FC2C_MOVETABLE).U32(table).U8(game).U16(playArea).U16(0).U16(0).U16(0));
    }

    private static int GameOf(XElement slot)
    {
        int game;
        return GameOfMachineType.TryGetValue(StandInServer.Int(slot, "mac_type"), out game) ? game : DefGameID.SLOT;
    }

    /// <summary>The slot row of this game at the player's table (its play area's bet id), or null.</summary>
    private XElement MachineOf(int game)
    {
        return _server.Slots.FirstOrDefault(s => GameOf(s) == game && BetOf(s) == (_playArea & 0xFF));
    }

    /// <summary>The bet (table) id of a slot row as the join packs it; Mario's are 200 lower.</summary>
    private static int BetOf(XElement slot)
    {
        int bet = StandInServer.Int(slot, "bet");
        return GameOf(slot) == DefGameID.SMALLMARIO && bet > 200 ? bet - 200 : bet;
    }

    /// <summary>
    /// The tables of a game (update 1): one per slot machine of that game in slots.xml, one per room of roulette,
    /// blackjack and Monopoly, or one table for the other games. Update 0 means the client leaves the lobby.
    /// </summary>
    private void DeskList(int update, int game, int area, int tempo, int bet)
    {
        if (update == 0) return;
        if (game == DefGameID.SLOT || GameOfMachineType.ContainsValue(game))
        {
            foreach (XElement slot in _server.Slots)
                if (GameOf(slot) == game && (bet == 0 || BetOf(slot) == bet))
                    SendTable(game, area, tempo, BetOf(slot));
        }
        else if ((game == DefGameID.ROULETTE || game == DefGameID.BLACKJACK || game == DefGameID.MONOPOLY) && bet == 0)
        {
            // The room list (cs_ngui_select_table2, Monopoly's cs_ngui_select_table_mnpl) shows each room's limits or
            // buy-in, from its bet id's table.
            for (int room = 1; room <= (game == DefGameID.MONOPOLY ? MonopolyRooms : TableGameRooms); room++) SendTable(game, area, tempo, room);
        }
        else
        {
            SendTable(game, area, tempo, bet == 0 ? 1 : bet);
        }
    }

    private void SendTable(int game, int area, int tempo, int bet)
    {
        int playArea = (area << 12) | (tempo << 8) | (bet & 0xFF);
        // The lowest bet of the table from betsetting.xml, as a mantissa and a power of ten.
        XElement row = BetRow(game, bet);
        int mantissa = row == null ? 100 : Math.Max(1, StandInServer.Int(row, "bet")), power = 0;
        while (mantissa > 255 || (mantissa >= 10 && mantissa % 10 == 0)) { mantissa /= 10; power++; }
        Send(new StandInReply(RTSFlag.RTS_FC2C_UPDATE_GAMETABLE_LIST)
            .U8(1).U8(game).U8(area).U8(tempo).U8(bet).U16(5).U32((uint)((game << 16) | playArea)).U8(0)
            .U8(game).U16(playArea).U8(mantissa).U16(mantissa * 100).U8(power).U8(Math.Min(mantissa * 10, 255)).U16(mantissa * 1000).U8(0));
    }

    /// <summary>
    /// The betsetting.xml row of a game's bet id, else the game's first row; a game without rows of its own takes the
    /// bet id's row of the first game that has one, as BetsOf takes every bet.
    /// </summary>
    private XElement BetRow(int game, int bet)
    {
        return _server.BetSettings.FirstOrDefault(r => StandInServer.Int(r, "gameid") == game && StandInServer.Int(r, "bet_id") == bet)
            ?? _server.BetSettings.FirstOrDefault(r => StandInServer.Int(r, "gameid") == game)
            ?? _server.BetSettings.FirstOrDefault(r => StandInServer.Int(r, "bet_id") == bet);
    }

    /// <summary>Favourite games: 1 asks, 2 adds (game, theme), 3 deletes by serial; the list is sent back.</summary>
    private void Favourites(int op, long serial, int game, int theme)
    {
        List<long[]> list = _account.Favourites;
        lock (list)
        {
            if (op == 2 && !list.Any(f => f[1] == game && f[2] == theme)) list.Add(new long[] { list.Count == 0 ? 1 : list.Max(f => f[0]) + 1, game, theme });
            if (op == 3) list.RemoveAll(f => f[0] == serial);
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GETFAVORITEGAMEINFO).I32(list.Count);
            foreach (long[] f in list) r.U32(_account.Id).U32((uint)f[0]).U32((uint)f[1]).U32((uint)f[2]);
            Send(r);
        }
    }
    #endregion

    #region game control
    private static StandInReply CtrlHead(int game, int ctrl)
    {
        return new StandInReply(RTSFlag.RTS_FC2C_GameCtrlHead).U8(game).U16(ctrl);
    }

    /// <summary>The bets of a game from betsetting.xml; a game without rows there takes every distinct bet.</summary>
    private List<uint> BetsOf(int game)
    {
        List<uint> bets = _server.BetSettings.Where(r => StandInServer.Int(r, "gameid") == game).Select(r => (uint)StandInServer.Int(r, "bet")).ToList();
        return bets.Count > 0 ? bets : _server.BetSettings.Select(r => (uint)StandInServer.Int(r, "bet")).Distinct().OrderBy(v => v).ToList();
    }

    /// <summary>The bet limit of the table: the bet of its bet id (the play area's low byte), else the highest bet.</summary>
    private uint TableBet(int game, List<uint> bets)
    {
        XElement row = _server.BetSettings.FirstOrDefault(r => StandInServer.Int(r, "gameid") == game && StandInServer.Int(r, "bet_id") == (_playArea & 0xFF));
        return row == null ? bets.Max() : (uint)StandInServer.Int(row, "bet");
    }

    private StandInReply MoneyUpdate()
    {
        // u32 net id, u32 account, u16 type, i32, i32, f64 value
        return new StandInReply(RTSFlag.RTS_FC2C_UPDATEDATA).U32(_netId).U32(_account.Id).U16(UpdateMoney).I32(0).I32(0).F64(_account.Money);
    }

    #endregion
}
