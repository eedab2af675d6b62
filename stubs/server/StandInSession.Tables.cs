// Stand-in of the game server: the table games' join and seating (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool TableRequest(StandInPacket p)
    {
        if (p.Cmd == ProtocolSend.CMD_MJBINGO_CTRL && p.I16() == fish_code.protocol_game_mjbingo.fish_game_type_client_to_gs.MSG_MJBINGO_OPEN)
        {
            // Whether mahjong bingo is open (cs_mjbingo_control.onSvrGameState): i32 count, u16 each open game.
            Send(new StandInReply(RTSFlag.RTS_FC2C_GET_MJBINGO_CONTROL).U16(MJBingoGameState).I32(1).U16(DefGameID.MJBINGO));
            return true;
        }
        // Back at a fish hunter 2 table the loading screen waits for the seat (counted from 1, 0 = refused); the
        // login itself is answered as at any table.
        if (p.Cmd == (int)NET_CMD.CS_RE_LOGIN && _gameId == DefGameID.FISHHUNTER2)
            Send(CtrlHead(_gameId, FishHunter2SitResult).U8(Seat(-1, FishHunter2Seats) + 1));
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool TableAction(StandInPacket p, int type, int a, int b)
    {
        if (type == ActionHorseHall)
        {
            // Sent as the lobby starts: the horse racing hall's tables, and the lottery round with them (the lobby's
            // tables exist by then; the round opens the lottery table), and the price of a horse ticket (REQUIRE
            // REQ_TYPE_BET_STATE, valueA), the stake the betting board shows.
            DeskList(1, DefGameID.HORSERACING, 1, 0, 0);
            LotteryRound();
            Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16((int)eValueAType.REQ_TYPE_BET_STATE).I32((int)HorseTicketPrice).I32(0));
        }
        else if (type == ActionMonopolySettings)
        {
            // u8 rooms, u8 the room of the player's running game (none), then per room the rule flags, the free plays
            // and the item chance (this server keeps no Monopoly game, free play or item).
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_MONOPOLYSETTINGS).U8(MonopolyRooms).U8(0);
            Send(r.Zero(3 * 4 * MonopolyRooms));
        }
        else if (type == ActionFishHunter2Settings)
        {
            // u8 rooms; per room u8 state (1 = open), u8 bet count, the bets (1-based rows of fish2_bullet_bet.xml,
            // by bet): every room is open with every bullet bet.
            int bets = _server.Setting("fish2_bullet_bet.xml").Count;
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_FISH_SETTING).U8(FishHunter2Rooms);
            for (int room = 0; room < FishHunter2Rooms; room++)
            {
                r.U8(1).U8(bets);
                for (int i = 1; i <= bets; i++) r.U8(i);
            }
            Send(r);
        }
        else
            return false;
        return true;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void TableLogin()
    {
    }

    private void LotteryRound()
    {
        // The lottery round (cs_main.onLotteryInfo): u8 state (2 = tickets on sale, 4 = waiting for the draw, the
        // last cool-down seconds before it), i32 seconds to the next draw of lotteryinfo.xml (week day, hour,
        // minute, UTC), i64 the pool, i64 its limit (none).
        XElement draw = _server.Setting("lotteryinfo.xml").FirstOrDefault();
        if (draw == null) return;
        DateTime now = DateTime.UtcNow, next = now.Date.AddDays((StandInServer.Int(draw, "draw_time_week_day") - (int)now.DayOfWeek + 7) % 7)
            .AddHours(StandInServer.Int(draw, "draw_time_hour")).AddMinutes(StandInServer.Int(draw, "draw_time_min"));
        if (next <= now) next = next.AddDays(7);
        int left = (int)(next - now).TotalSeconds;
        Send(new StandInReply(RTSFlag.RTS_FC2C_LOTTERYINFO).U8(left > StandInServer.Int(draw, "cool_down_sec") ? LotteryOnSale : LotteryWaiting)
            .I32(left).U64((ulong)_server.Jackpot(DefGameID.LOTTERY, -1)).U64(0));
    }

    // CLIENT_ACTION types: the horse racing hall's tables (cs_lobby_main), Monopoly's rooms
    // (cs_net_sender.SendMonopolySettings) and fish hunter 2's rooms (SendFH2GetLobbySetting).
    private const int ActionHorseHall = 60, ActionMonopolySettings = 69, ActionFishHunter2Settings = 94;
    private const int MonopolyRooms = 4, FishHunter2Rooms = 3, FishHunter2Seats = 4, LotteryOnSale = 2, LotteryWaiting = 4;
    // Fish hunter 2 (FH2Services): the seat and the game start; the client's game-ready request (GAMECMD_FISH2_READY).
    private const int FishHunter2SitResult = 1, FishHunter2GameStart = 2, FishHunter2Ready = 100;
    // The open-state reply of mahjong bingo's control.
    private const int MJBingoGameState = 7;

    // Table games' requests (u8 game, i16 sub, then i16 action, i32 a, i32 b): blackjack (BJ_CS_ACTION) asks for the
    // table (ActTypeBlackjack info) and sits (try sit-down, a = seat); roulette (FISH_CS_ACTION) joins
    // (MgID_RT_Action.REQ_JOIN_GAME) and sits; fish hunter (GAMECMD_FISHHUNTER_ACTION) joins and sits. Five-card
    // poker asks for the table with sub 1 and sits with sub 2 (u8 seat).
    private const int BlackjackInfo = 6, BlackjackSitDown = 1, RouletteSitDown = 7, FishHunterAction = 1, FishHunterJoin = 7, FishHunterSit = 3;
    private const int PokerInit = 1, PokerSitDown = 2;
    // Replies of those controls (cs_blackjack_control / cs_roulette_control / cs_5Poker_control / Cs_fishhunter_control
    // / cs_mario_control): table info or join, and the own seat.
    private const int TableInfoReply = 1, TableSitDownReply = 2, FishHunterJoinReply = 7, FishHunterRequireReply = 8, MarioInitReply = 1, MarioSitDownReply = 4;
    // Seats: roulette 6, fish hunter 4, the others 5; a blackjack turn lasts this many seconds.
    private const int RouletteSeats = 6, FishHunterSeats = 4, BlackjackTurnSeconds = 15;
    // Little Mario's board: 24 cells, 11 odds (one per icon order; paytableN of slots.xml is order N - 1).
    private const int MarioCells = 24, MarioOdds = 11;
    // Five-card poker: no hand (DefFivePokerReward.None), and the bonus game's 6 bytes.
    private const int PokerNoHand = 13, PokerBonusBytes = 6;
    // Roulette's result reply (cs_roulette_control RESULT), and the stakes placed this round by area.
    private const int RouletteResult = 6;
    private readonly Dictionary<int, uint> _rouletteBets = new Dictionary<int, uint>();
    // The game-state reply of xiangqi mahjong's control.
    private const int XiangqiGameState = 7;

    /// <summary>
    /// The join and sit-down of Mario, five-card poker, roulette, blackjack and the fish hunter; false for any
    /// other request.
    /// </summary>
    private bool TableGame(StandInPacket p, int game, int sub)
    {
        int seat;
        if (game == DefGameID.SMALLMARIO && sub == fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_INIT)
            Send(MarioInit());
        else if (game == DefGameID.SMALLMARIO && sub == fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SIT_DOWN)
        {
            if ((seat = Seat(p.U8(), 5)) >= 0) Send(CtrlHead(game, MarioSitDownReply).U8(seat));
        }
        else if (game == DefGameID.FIVEPOKER && sub == PokerInit)
        {
            // u8 bet count, 5 seats, u32 limit, the bets, per seat u8 shown cards, u8 hand, 5 cards; u8 in bonus, the bonus bytes.
            List<uint> bets = BetsOf(game);
            StandInReply r = CtrlHead(game, TableInfoReply).U8(bets.Count);
            foreach (uint s in _server.SeatsOf(_tableId)) r.U32(s);
            r.U32(TableBet(game, bets));
            foreach (uint b in bets) r.U32(b);
            for (int i = 0; i < 5; i++) r.U8(0).U8(PokerNoHand).Zero(5);
            Send(r.U8(0).Zero(PokerBonusBytes));
        }
        else if (game == DefGameID.FIVEPOKER && sub == PokerSitDown)
        {
            if ((seat = Seat(p.U8(), 5)) >= 0) Send(CtrlHead(game, TableSitDownReply).U8(seat));
        }
        else if (game == DefGameID.ROULETTE && sub == fish_code.protocol_game.fish_game_type_client_to_gs.FISH_CS_ACTION)
        {
            int action = p.I16();
            if (action == DefProtocol.MgID_RT_Action.REQ_JOIN_GAME)
                Send(Seats(CtrlHead(game, TableInfoReply), _server.SeatsOf(_tableId, RouletteSeats)));
            else if (action == RouletteSitDown && (seat = Seat(p.I32(), RouletteSeats)) >= 0)
                Send(CtrlHead(game, TableSitDownReply).U8(seat));
            else if (action == DefRoulette.RT_ACT_TYPE_FINISH_BET && _seat >= 0)
                RouletteSpin();
            else if (action != RouletteSitDown)
                Unanswered(p, "game " + game + " action " + action);
        }
        else if (game == DefGameID.ROULETTE && sub == fish_code.protocol_game.fish_game_type_client_to_gs.FISH_CS_BET && _seat >= 0)
        {
            // u8 area, u32 value: the stake leaves the money at once; an area this server cannot score, or a stake
            // above the money, is refused.
            int area = p.U8();
            uint value = (uint)p.I32();
            if (RouletteNumbers(area).Length == 0 || value > _account.Money)
                Log("roulette bet refused: area " + area + ", " + value);
            else
            {
                _rouletteBets[area] = (_rouletteBets.TryGetValue(area, out uint placed) ? placed : 0) + value;
                _account.Money -= value;
                Send(MoneyUpdate());
            }
        }
        else if (game == DefGameID.BLACKJACK && sub == fish_code.protocol_game.fish_game_type_client_to_gs.BJ_CS_ACTION)
        {
            int action = p.I16();
            if (action == BlackjackInfo)
            {
                // u8 tempo, u8 turn seconds, f64 bet from/to, f64 buy-in from/to, 5 seats: the room's limits as its room
                // list shows them (SendTable): its bet id's bet B of betsetting.xml, bets B to 100 B, a buy-in of 10 B to 1,000 B.
                double bet = StandInServer.Int(BetRow(game, _playArea & 0xFF), "bet");
                Send(Seats(CtrlHead(game, TableInfoReply).U8((_playArea >> 8) & 0xF).U8(BlackjackTurnSeconds)
                    .F64(bet).F64(100 * bet).F64(10 * bet).F64(1000 * bet), _server.SeatsOf(_tableId)));
            }
            else if (action == BlackjackSitDown && (seat = Seat(p.I32(), 5)) >= 0)
                SendToTable(CtrlHead(game, TableSitDownReply).U32(_netId).U8(seat));
            else if (action == BlackjackStandUp && p.I32() == _seat)
            {
                // Only the player's own seat is left; it is free again, and the others at the table see it.
                Send(CtrlHead(game, BlackjackStandUpReply).U32(_netId).U8(_seat));
                LeaveTable();
            }
            else if (action == BlackjackStandUp)
                Log("blackjack stand-up refused: not the player's seat");
            else if (action != BlackjackSitDown)
                Unanswered(p, "game " + game + " action " + action);
        }
        else if (game == DefGameID.FISHHUNTER && sub == FishHunterAction)
        {
            int action = p.I16();
            if (action == FishHunterJoin)
                Send(Seats(CtrlHead(game, FishHunterJoinReply), _server.SeatsOf(_tableId, FishHunterSeats)));
            else if (action == FishHunterSit && (seat = Seat(p.I32(), FishHunterSeats)) >= 0)
                Send(CtrlHead(game, FishHunterRequireReply).I32(SlotRequireSitDown).I32((int)_netId).I32(seat));
            else if (action != FishHunterSit)
                Unanswered(p, "game " + game + " action " + action);
        }
        else if (game == DefGameID.FISHHUNTER2 && sub == FishHunter2Ready && _seat >= 0)
        {
            // i64 the server's clock (ms), u8 new game, i64 the player's money, u16 scene, u16 scene state, the four
            // seats, their skins (u16) and pearls (i32), i32 fish already swimming (none).
            StandInReply r = CtrlHead(game, FishHunter2GameStart).U64((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()).U8(1)
                .U64((ulong)_account.Money).U16(0).U16(0);
            Send(Seats(r, _server.SeatsOf(_tableId, FishHunter2Seats)).Zero((2 + 4) * FishHunter2Seats).I32(0));
        }
        else
            return false;
        return true;
    }

    /// <summary>
    /// The bets are closed: the wheel draws a number (0-36, 37 = 00); each bet covering it pays 36 / (numbers it
    /// covers) times its stake. The result (RESULT: u8 number, f64 win, u8 big win type, none here) and the money.
    /// </summary>
    private void RouletteSpin()
    {
        int number = _random.Next(DefRoulette.RT_RESULT_NUM);
        double win = 0;
        foreach (KeyValuePair<int, uint> bet in _rouletteBets)
        {
            int[] covered = RouletteNumbers(bet.Key);
            if (Array.IndexOf(covered, number) >= 0) win += bet.Value * 36.0 / covered.Length;
        }
        _rouletteBets.Clear();
        _account.Money += win;
        Log("roulette: " + number + ", won " + win);
        Send(CtrlHead(DefGameID.ROULETTE, RouletteResult).U8(number).F64(win).U8(0));
        Send(MoneyUpdate());
    }

    /// <summary>
    /// The numbers a bet area (DefRouletteArea) covers: the straight-up numbers, columns, dozens and the even-money
    /// bets; none for the split, street, corner, basket and line areas, which this server does not score.
    /// </summary>
    private static int[] RouletteNumbers(int area)
    {
        IEnumerable<int> all = Enumerable.Range(1, 36);
        int type = DefRoulette.RT_AREATYPE(area), param = DefRoulette.RT_AREAPARAM((uint)area);
        switch ((uint)type)
        {
            case DefRoulette.BET_TYPE_STRAIGHT_UP_0: return new[] { DefRoulette.RT_RESULT_0 };
            case DefRoulette.BET_TYPE_STRAIGHT_UP_00: return new[] { DefRoulette.RT_RESULT_00 };
            case DefRoulette.BET_TYPE_STRAIGHT_UP: return new[] { param + 1 };
            case DefRoulette.BET_TYPE_COLUMN: return all.Where(n => (n - 1) % 3 == param).ToArray();
            case DefRoulette.BET_TYPE_DOZEN: return all.Where(n => (n - 1) / 12 == param).ToArray();
            case DefRoulette.BET_TYPE_ODD: return all.Where(n => n % 2 == 1).ToArray();
            case DefRoulette.BET_TYPE_EVEN: return all.Where(n => n % 2 == 0).ToArray();
            case DefRoulette.BET_TYPE_RED: return DefRouletteArea.RT_RED_ARRAY.ToArray();
            case DefRoulette.BET_TYPE_BLACK: return all.Except(DefRouletteArea.RT_RED_ARRAY).ToArray();
            case DefRoulette.BET_TYPE_1_TO_18: return all.Where(n => n <= 18).ToArray();
            case DefRoulette.BET_TYPE_19_TO_36: return all.Where(n => n > 18).ToArray();
            default: return new int[0];
        }
    }

    /// <summary>Sends to every player at the player's table, the player too unless left out (a seat taken or left shows to all).</summary>
    private void SendToTable(StandInReply reply, StandInSession except = null)
    {
        foreach (StandInSession s in _server.Online())
            if (s != except && s._tableId == _tableId && s._gameId == _gameId) s.Send(reply);
    }

    /// <summary>
    /// Frees the player's seats at the table they leave; the others at a blackjack table see the seat left. A slot spin
    /// left before its reels stopped (back to the lobby, the level-up's machine, the connection closed) keeps its win.
    /// </summary>
    private void LeaveTable()
    {
        _account.Money += _pendingWin;
        _pendingWin = 0;
        if (_gameId == DefGameID.BLACKJACK && _seat >= 0)
            SendToTable(CtrlHead(_gameId, BlackjackStandUpReply).U32(_netId).U8(_seat), this);
        _server.LeaveSeats(_tableId, _netId);
        _seat = -1;
    }

    private static StandInReply Seats(StandInReply r, uint[] seats)
    {
        foreach (uint s in seats) r.U32(s);
        return r;
    }

    /// <summary>Takes the wanted seat (or the first free one) of a table of this many seats; -1 (logged) when full.</summary>
    private int Seat(int wanted, int count)
    {
        int seat = _server.TakeSeat(_tableId, wanted, _netId, out _, count);
        if (seat < 0) Log("table " + _tableId + " is full");
        else _seat = seat;
        return seat;
    }

    /// <summary>
    /// Little Mario's table (cs_mario_control.OnInfoInit): u8 bet count, u8 layout (slots.xml line), 5 seats, 5 lights
    /// (fault, pay, times: none lit), the 24 board cells (the machine's symbol list in turn), 11 odds (the pay for three
    /// of paytableN, 0 where the machine lists none), u32 the table's bet limit, the bets.
    /// </summary>
    private StandInReply MarioInit()
    {
        XElement slot = MachineOf(DefGameID.SMALLMARIO);
        List<uint> bets = BetsOf(DefGameID.SMALLMARIO);
        string[] symbols = ((string)slot?.Attribute("symbol_list") ?? "1").Split(',');
        StandInReply r = Seats(CtrlHead(DefGameID.SMALLMARIO, MarioInitReply).U8(bets.Count).U8(slot == null ? 1 : StandInServer.Int(slot, "line")), _server.SeatsOf(_tableId)).Zero(3 * 5);
        for (int i = 0; i < MarioCells; i++) r.U8(int.Parse(symbols[i % symbols.Length]));
        for (int i = 0; i < MarioOdds; i++) r.U16((int)PayTable(slot, i + 1, 3));
        r.U32(TableBet(DefGameID.SMALLMARIO, bets));
        foreach (uint b in bets) r.U32(b);
        return r;
    }
}
