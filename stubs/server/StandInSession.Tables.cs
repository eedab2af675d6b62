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
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool TableAction(StandInPacket p, int type, int a, int b)
    {
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void TableLogin()
    {
    }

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
            else if (action != RouletteSitDown)
                Unanswered(p, "game " + game + " action " + action);
        }
        else if (game == DefGameID.BLACKJACK && sub == fish_code.protocol_game.fish_game_type_client_to_gs.BJ_CS_ACTION)
        {
            int action = p.I16();
            if (action == BlackjackInfo)
            {
                // u8 tempo, u8 turn seconds, f64 bet from/to (the table's bets), f64 buy-in from/to (ten bets), 5 seats.
                List<uint> bets = BetsOf(game);
                Send(Seats(CtrlHead(game, TableInfoReply).U8((_playArea >> 8) & 0xF).U8(BlackjackTurnSeconds)
                    .F64(bets.Min()).F64(bets.Max()).F64(10.0 * bets.Min()).F64(10.0 * bets.Max()), _server.SeatsOf(_tableId)));
            }
            else if (action == BlackjackSitDown && (seat = Seat(p.I32(), 5)) >= 0)
                Send(CtrlHead(game, TableSitDownReply).U32(_netId).U8(seat));
            else if (action == BlackjackStandUp && p.I32() == _seat)
            {
                // Only the player's own seat is left; it is free again.
                Send(CtrlHead(game, BlackjackStandUpReply).U32(_netId).U8(_seat));
                _server.LeaveSeats(_tableId, _netId);
                _seat = -1;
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
        else
            return false;
        return true;
    }

    private static StandInReply Seats(StandInReply r, uint[] seats)
    {
        foreach (uint s in seats) r.U32(s);
        return r;
    }

    /// <summary>Takes the wanted seat (or the first free one) of a table of this many seats; -1 (logged) when full.</summary>
    private int Seat(int wanted, int count)
    {
        uint[] seats;
        int seat = _server.TakeSeat(_tableId, wanted, _netId, out seats, count);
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
        XElement slot = _server.Slots.FirstOrDefault(s => GameOf(s) == DefGameID.SMALLMARIO && BetOf(s) == (_playArea & 0xFF));
        List<uint> bets = BetsOf(DefGameID.SMALLMARIO);
        string[] symbols = ((string)slot?.Attribute("symbol_list") ?? "1").Split(',');
        StandInReply r = Seats(CtrlHead(DefGameID.SMALLMARIO, MarioInitReply).U8(bets.Count).U8(slot == null ? 1 : StandInServer.Int(slot, "line")), _server.SeatsOf(_tableId)).Zero(3 * 5);
        for (int i = 0; i < MarioCells; i++) r.U8(int.Parse(symbols[i % symbols.Length]));
        for (int i = 0; i < MarioOdds; i++)
        {
            string[] table = ((string)slot?.Attribute("paytable" + (i + 1)) ?? "3:0").Split(':');
            int at = Array.IndexOf(table[0].Split(','), "3");
            r.U16(at < 0 ? 0 : int.Parse(table[1].Split(',')[at]));
        }
        r.U32(TableBet(DefGameID.SMALLMARIO, bets));
        foreach (uint b in bets) r.U32(b);
        return r;
    }
}
