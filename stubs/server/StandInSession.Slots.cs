// Stand-in of the game server: the slot games' join, seating and spins (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool SlotRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool SlotAction(StandInPacket p, int type, int a, int b)
    {
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void SlotLogin()
    {
    }

    // Require type of cs_game_control.onSvr_require that seats a player.
    private const int SlotRequireSitDown = 1;
    // Scatter point data follows the join of this slot (cs_game_control.onSvr_joinGameResponse).
    private const int SlotWithScatterPoints = 119;
    // Slot action types (DefSlot.SLOTS_ACT_TYPE_*, APIProtocol.Value): the client asks for the machine's
    // next state when its scene starts, and when its reels stop it asks for a bonus event (no win shown
    // line by line) or reports the result; the answer is the idle machine (this server plays no bonus).
    private const int SlotActionNextState = 9, SlotActionCheckBonus = 10, SlotActionResult = 11;
    // The first symbols of a machine are the wild, the scatter and the bonus (the pay table's special
    // rows); paytableN of slots.xml pays symbol N + 3.
    private const int FirstPayingSymbol = 4;
    // The controls of cs_main.GetGameControl whose join this server answers.
    private static readonly int[] SlotControlGames = { DefGameID.SLOT, DefGameID.MATCH3, DefGameID.PAYLINEMAG, DefGameID.MATCH4, DefGameID.GAMEID_PROB_SLOT, DefGameID.CLUSTER };
    private static readonly int[] NineSquareGames = { DefGameID.NINESQUARE, DefGameID.SHERLOCK };
    private double _pendingWin;

    /// <summary>Game control head: u8 game id, i16 sub-command, then the slot action's i16 type, i32 a, i32 b.</summary>
    private void GameControl(StandInPacket p, int game, int sub)
    {
        if (TableGame(p, game, sub)) return;
        bool slotControl = SlotControlGames.Contains(game), nineSquare = NineSquareGames.Contains(game), classic = game == DefGameID.CLASSIC;
        if (game == DefGameID.SLOT && (sub == (int)slot.protocol.SLOT_SPIN || sub == (int)slot.protocol.SLOT_SPINEX))
        {
            // u8 lines, u32 bet per line, u8 coins, u8 by auto spin, then (SPINEX) u8 fast spin.
            int lines = p.U8(), bet = p.I32(), coins = p.U8();
            p.U8();
            Spin(game, lines, (uint)bet, coins, sub == (int)slot.protocol.SLOT_SPINEX && p.U8() != 0);
            return;
        }
        if (sub != (int)slot.protocol.SLOT_ACTION || !(slotControl || nineSquare || classic))
        {
            Unanswered(p, string.Format("game {0} sub {1}", game, sub));
            return;
        }
        int type = p.I16(), a = p.I32(), b = p.I32();
        if (type == DefProtocol.MgID_SlotsFunc.JOIN)
            Join(game, slotControl, nineSquare);
        else if (type == cs_define_server.REQUEST_TYPE_SITDOWN)
            SitDown(game, a, slotControl ? SlotRequireSitDown : nineSquare ? (int)RequestCode.sitDownFinish : cs_define_server.FUNC_REQUIRE_TYPE_SITDOWN);
        else if (classic && type == cs_define_server.REQUEST_TYPE_GO_HALL)
            MoveTable(0, DefGameID.LOBBY, 0);
        else if (game == DefGameID.SLOT && type == SlotActionNextState && _seat >= 0)
            Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
        else if (game == DefGameID.SLOT && (type == SlotActionCheckBonus || type == SlotActionResult) && _seat >= 0)
        {
            // The spin's win is paid once its reels have stopped; then the machine is idle again.
            if (_pendingWin > 0) { _account.Money += _pendingWin; Send(MoneyUpdate()); }
            _pendingWin = 0;
            Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
        }
        else
            Unanswered(p, string.Format("game {0} action {1} ({2}, {3})", game, type, a, b));
    }

    /// <summary>
    /// The join of a slot table: u8 reels | u8 bet count | u32 x5 seats | u32 bets | u8 machines |
    /// per machine u8 size + symbols | the start win types (or nine-square's fever counts).
    /// </summary>
    private void Join(int game, bool slotControl, bool nineSquare)
    {
        XElement slot = _server.Slots.FirstOrDefault(s => GameOf(s) == game && BetOf(s) == (_playArea & 0xFF));
        int reels = slot == null ? 5 : StandInServer.Int(slot, "reel"), rows = slot == null ? 3 : StandInServer.Int(slot, "row");
        int symbols = slot == null ? 10 : Math.Max(1, StandInServer.Int(slot, "symbol"));
        List<uint> bets = BetsOf(game);
        StandInReply r = CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_JOIN_GAME_RESPONSE).U8(reels).U8(bets.Count);
        foreach (uint seat in _server.SeatsOf(_tableId)) r.U32(seat);
        foreach (uint bet in bets) r.U32(bet);
        r.U8(1).U8(reels * rows);
        for (int i = 0; i < reels * rows; i++) r.U8(1 + _random.Next(symbols)); // symbols count from 1
        if (nineSquare)
            r.U8(0).U8(0); // fever stars and bells
        else
            r.U8(1).U8(0); // no win to show at the start
        if (slotControl && slot != null && StandInServer.Int(slot, "id") == SlotWithScatterPoints)
            r.U8(1).U8(0);
        Send(r);
    }

    private void SitDown(int game, int wanted, int sitDownType)
    {
        uint[] seats;
        int seat = _server.TakeSeat(_tableId, wanted, _netId, out seats);
        if (seat < 0)
        {
            Log("table " + _tableId + " is full");
            return;
        }
        _seat = seat;
        Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_REQUIRE).U16(sitDownType).I32((int)_netId).I32(seat));
    }

    /// <summary>
    /// A video slot's spin: the bet (per line x lines x coins) is taken, the reels stop on random paying
    /// symbols (this stand-in plays no wild, scatter or bonus), and each played row line (line 0 the top
    /// row, 1 the middle, 2 the bottom) pays when the reels from the left show one symbol three or more
    /// times and the machine's pay table lists it: "5,4,3:500,100,20" pays 500, 100 or 20 times the line
    /// bet for 5, 4 or 3. The win is paid when the client reports the reels stopped.
    /// </summary>
    private void Spin(int game, int lines, uint bet, int coins, bool fast)
    {
        XElement machine = _server.Slots.FirstOrDefault(s => GameOf(s) == game && BetOf(s) == (_playArea & 0xFF));
        double lineBet = (double)bet * Math.Max(1, coins), total = lineBet * lines;
        if (machine == null || _seat < 0 || lines < 1 || total > _account.Money)
        {
            // Not seated, no such machine or not enough money: no spin, the machine stays idle.
            Log(string.Format("spin refused: bet {0} x {1} lines x {2}", bet, lines, coins));
            if (_seat >= 0) Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
            return;
        }
        int reels = StandInServer.Int(machine, "reel"), rows = StandInServer.Int(machine, "row"), symbols = StandInServer.Int(machine, "symbol");
        int[] cells = new int[reels * rows]; // plate id = reel * rows + row, as the client lays them out
        for (int i = 0; i < cells.Length; i++) cells[i] = FirstPayingSymbol + _random.Next(Math.Max(1, symbols - FirstPayingSymbol + 1));
        var wins = new List<int[]>(); // line, symbol, plate ids...
        double win = 0;
        for (int row = 0; row < Math.Min(rows, lines); row++)
        {
            int symbol = cells[row], count = 1;
            while (count < reels && cells[count * rows + row] == symbol) count++;
            string table = (string)machine.Attribute("paytable" + (symbol - FirstPayingSymbol + 1));
            if (count < 3 || table == null) continue;
            string[] part = table.Split(':');
            int at = Array.IndexOf(part[0].Split(','), count.ToString());
            if (at < 0) continue;
            win += lineBet * double.Parse(part[1].Split(',')[at], System.Globalization.CultureInfo.InvariantCulture);
            wins.Add(new[] { row, symbol }.Concat(Enumerable.Range(0, count).Select(reel => reel * rows + row)).ToArray());
        }
        _account.Money -= total;
        _pendingWin = win;
        ScoreSpin(machine, total, win);
        Send(MoneyUpdate());
        StandInReply r = CtrlHead(game, fast ? ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN_FAST : ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN)
            .U8(_seat).U32(bet).U8(lines).U8(coins).U8(cells.Length);
        foreach (int c in cells) r.U8(c);
        r.F64(win).U8(0).U8(0).U8(0).U8(wins.Count); // special event, bonus, scatter, win lines
        foreach (int[] w in wins)
        {
            r.U8(w[0]).U8(w[1]).U8(w.Length - 2);
            for (int i = 2; i < w.Length; i++) r.U8(w[i]);
        }
        r.U32(0).U8(0).U8(0); // no VIP show, no multiplied pay, no show types
        Send(r);
        Log(string.Format("spin: bet {0} x {1} lines x {2}, win {3}", bet, lines, coins, win));
    }
}
