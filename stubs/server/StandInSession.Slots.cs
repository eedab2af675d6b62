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

    // A slot's switch to another machine (ENM_client_action_change_slot: the level-up window's unlocked machine, open
    // while the reels of the spin that levelled up still turn): the player leaves for the lobby, whose loading then
    // joins the machine the client has kept (ChangeSenceMain, type 3).
    private const int ActionChangeSlot = 172;

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool SlotAction(StandInPacket p, int type, int a, int b)
    {
        if (type != ActionChangeSlot || _gameId == DefGameID.LOBBY) return false;
        MoveTable(0, DefGameID.LOBBY, 0);
        return true;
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
    // line by line) or reports the result; the answer is the idle machine, or after a win the gamble's decision
    // (this server plays no bonus). Classic's 9 is its way back to the hall.
    private const int SlotActionNextState = 9, SlotActionCheckBonus = 10, SlotActionResult = 11;
    // A free spin's reels have stopped (APIProtocol SUB_ACTION_CHECK_FREE_SPIN_RESULT), or, once the free spins have
    // ended with no win, the end is over (ActType.ACT_SLOTS_BONUS, the same 12); the free-spin end window has closed
    // (C2SNotifyAction.GAME_STATE_INEVITABLE_CHANGE).
    private const int SlotActionFreeSpinResult = 12, SlotActionEndClosed = 13;
    // The scatter (cs_game_data.symbol_Status.FREE_SPIN, the pay table's second special row) of a video slot whose
    // slots.xml scatter rule is set: three or more anywhere win the free spins the client's pay table gives for the
    // machine's lines (cs_ngui_paytable.setFreespinNum: for 5, 4, 3 scatters). The free spins play the spin that won
    // them at no bet; their reels hold no scatter (no free spins won again).
    private const int ScatterSymbol = 2;
    private static readonly Dictionary<int, int[]> FreeSpinsOfLines = new Dictionary<int, int[]>
    {
        { 9, new[] { 20, 10, 5 } }, { 15, new[] { 18, 12, 6 } }, { 20, new[] { 27, 18, 9 } }, { 25, new[] { 40, 20, 10 } },
        { 30, new[] { 30, 20, 10 } }, { 35, new[] { 45, 20, 10 } }, { 40, new[] { 33, 22, 11 } }, { 45, new[] { 27, 17, 7 } },
        { 50, new[] { 25, 15, 10 } },
    };
    // The slots whose free-spin count the client unpacks (cs_game_control.doMachineFreeSpin): spins played << 16 | left.
    private static readonly int[] PackedFreeSpinSlots = { 79, 82, 104, 111, 119 };
    private int _freeSpinsLeft, _freeSpinsPlayed;
    private double _freeSpinsWin;
    private Action _freeSpin; // the next free spin while free spins are won or under way
    private bool _bigWinWindow; // a paid spin's big win, whose window's close asks for the next state
    // The first symbols of a machine are the wild, the scatter and the bonus (the pay table's special
    // rows); paytableN of slots.xml pays symbol N + 3.
    private const int FirstPayingSymbol = 4;
    // The controls of cs_main.GetGameControl whose join this server answers.
    private static readonly int[] SlotControlGames = { DefGameID.SLOT, DefGameID.MATCH3, DefGameID.PAYLINEMAG, DefGameID.MATCH4, DefGameID.GAMEID_PROB_SLOT, DefGameID.CLUSTER };
    private static readonly int[] NineSquareGames = { DefGameID.NINESQUARE, DefGameID.SHERLOCK };
    // Experience a spin grants: one point for every ten of the bet (level.xml counts it in hundreds).
    private const double BetPerExp = 10;
    // UPDATEDATA type of the experience (cs_net_object_data_loader: 6 = main exp) and the REQUIRE type of a level-up
    // (eValueAType.LEVEL_UP), which the client takes only for a level above the one it holds.
    private const int UpdateExp = 6, RequireLevelUp = 7;
    // The client's own notice of too little money (GMethod.checkMoneyEnoughJoinGame) in its yes/no message window
    // (MessageId.NoCoinsPanel).
    private const int NoticeMoneyShort = 2030, MessageYesNo = 0;
    // The buy-in's open type that opens it (cs_main.onOpenBuyIn).
    private const int OpenBuyIn = 0;
    // The gamble action (Protocol.GAMBLE): a = 0 enters with the win, 1 red, 2 black, 3 collects.
    private const int SlotActionGamble = 16, GambleEnter = 0, GambleCollect = 3;
    private double _pendingWin, _gambleBank;
    // The seats of a slot table.
    private const int SlotSeats = 5;

    /// <summary>Game control head: u8 game id, i16 sub-command, then the slot action's i16 type, i32 a, i32 b.</summary>
    private void GameControl(StandInPacket p, int game, int sub)
    {
        if (TableGame(p, game, sub)) return;
        bool slotControl = SlotControlGames.Contains(game), nineSquare = NineSquareGames.Contains(game), classic = game == DefGameID.CLASSIC;
        if ((slotControl || nineSquare || classic) && (sub == (int)slot.protocol.SLOT_SPIN || sub == (int)slot.protocol.SLOT_SPINEX))
        {
            // u8 lines, u32 bet per line, u8 coins, u8 by auto spin, then (SPINEX) u8 fast spin.
            int lines = p.U8(), bet = p.I32(), coins = p.U8();
            bool auto = p.U8() != 0;
            Spin(game, lines, (uint)bet, coins, sub == (int)slot.protocol.SLOT_SPINEX && p.U8() != 0, auto);
            return;
        }
        if (game == DefGameID.SMALLMARIO && sub == fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SPIN)
        {
            MarioSpin(p);
            return;
        }
        if (game == DefGameID.SMALLMARIO && sub == fish_code.protocol_game.fish_game_type_client_to_gs.MARIO_CS_SPIN_END)
        {
            MarioSpinEnd();
            return;
        }
        if (game == DefGameID.PACHISLOT && PachislotRequest(p, sub)) return;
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
        else if (type == SlotActionNextState && _seat >= 0)
        {
            // During free spins a big win's window has closed (cs_ngui_message_big_win.clearBigWin): the next free spin.
            // After a paid spin's big win its window has closed: the gamble's decision or the idle held till now.
            // Else the scene has started, and its top bar starts at 0.
            if (_freeSpin != null) { FreeSpins(game); return; }
            Send(CtrlHead(game, _bigWinWindow && _gambleBank > 0 ? ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE_DECISION : ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
            if (!_bigWinWindow) Send(PoolUpdate(game));
            _bigWinWindow = false;
        }
        else if ((type == SlotActionFreeSpinResult || type == SlotActionEndClosed) && _freeSpin == null && _seat >= 0)
            Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
        else if ((type == SlotActionCheckBonus || type == SlotActionResult || type == SlotActionFreeSpinResult) && _seat >= 0)
        {
            // The spin's win is paid once its reels have stopped; a win of the slot controls is offered to the
            // gamble (the machine waits for its decision), else the machine is idle again.
            double win = _pendingWin;
            if (win > 0) { _account.Money += win; Send(MoneyUpdate()); }
            _pendingWin = 0;
            // Free spins won or under way: the next (or their end) once the client has shown this spin's win.
            if (_freeSpin != null) { if (type == SlotActionCheckBonus) FreeSpins(game); return; }
            // (A second report of the same spin keeps the offer.)
            _gambleBank = slotControl && game != DefGameID.CLUSTER ? (win > 0 ? win : _gambleBank) : 0;
            // A big win sends no check-bonus: its window opens after the reels' report and its close asks for the
            // next state (9), which the machine waits for (else the menu, and auto spin's next spin, end the window).
            if (type == SlotActionResult && _bigWinWindow) return;
            Send(CtrlHead(game, _gambleBank > 0 ? ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE_DECISION : ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
        }
        else if (type == SlotActionGamble && _seat >= 0 && _gambleBank > 0)
            Gamble(game, a);
        else
            Unanswered(p, string.Format("game {0} action {1} ({2}, {3})", game, type, a, b));
    }

    /// <summary>
    /// The gamble of a paid win (the bank): entering shows the bank (f64); a pick of red or black is a coin toss that
    /// pays the bank again or takes it back (u8 won, u8 may gamble again, f64 the new bank); collecting ends it with
    /// the bank (f64).
    /// </summary>
    private void Gamble(int game, int choice)
    {
        if (choice == GambleEnter)
        {
            Send(CtrlHead(game, ProtocolSlotsRecv.GMAEPRT_SLOTS_MACHINE_ENTER_GAMBLE).U8(_seat).F64(_gambleBank));
            return;
        }
        if (choice == GambleCollect)
        {
            Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COLLECT_GAMBLE_BANK).U8(_seat).F64(_gambleBank));
            _gambleBank = 0;
            return;
        }
        bool won = _random.Next(2) == 0;
        _account.Money += won ? _gambleBank : -_gambleBank;
        _gambleBank = won ? 2 * _gambleBank : 0;
        Send(MoneyUpdate());
        Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE).U8(_seat).U8(won ? 1 : 0).U8(won ? 1 : 0).F64(_gambleBank));
        Log(string.Format("gamble: {0}, bank {1}", won ? "won" : "lost", _gambleBank));
    }

    /// <summary>
    /// The next free spin, or once none is left their end (FREE_SPIN_END: u8 seat, i32 the spins played, f64 their
    /// win; a win opens the client's free-spin end window), which the client answers with 12 or 13 for the idle.
    /// </summary>
    private void FreeSpins(int game)
    {
        if (_freeSpinsLeft > 0)
        {
            _freeSpinsLeft--;
            _freeSpinsPlayed++;
            _freeSpin();
            return;
        }
        Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN_END).U8(_seat).I32(_freeSpinsPlayed).F64(_freeSpinsWin));
        Log(string.Format("free spins: {0} played, win {1}", _freeSpinsPlayed, _freeSpinsWin));
        _freeSpin = null;
        _freeSpinsPlayed = 0;
        _freeSpinsWin = 0;
    }

    /// <summary>
    /// Takes a spin's bet, saves its share in the coin bank, counts the spin in the day's quests and grants its
    /// experience: each level reached by level.xml is announced (REQUIRE LEVEL_UP, a = the level) before the new
    /// experience (UPDATEDATA 6). False, with nothing taken, when the money does not cover the bet.
    /// </summary>
    private bool TakeBet(double total)
    {
        if (total > _account.Money) return false;
        _account.Money -= total;
        _account.Exp += Math.Floor(total / BetPerExp);
        Send(MoneyUpdate());
        CoinBankSave(total);
        QuestSpin();
        int level = _server.LevelOf(_account.Exp);
        for (int l = _account.Level + 1; l <= level; l++)
            Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(RequireLevelUp).I32(l).I32(0));
        _account.Level = Math.Max(_account.Level, level);
        Send(new StandInReply(RTSFlag.RTS_FC2C_UPDATEDATA).U32(_netId).U32(_account.Id).U16(UpdateExp).I32(0).I32(0).F64(_account.Exp));
        return true;
    }

    /// <summary>
    /// The join of a slot table: u8 reels | u8 bet count | u32 x5 seats | u32 bets | u8 machines |
    /// per machine (one a seat) u8 size + symbols | the start win types (or nine-square's fever counts).
    /// </summary>
    private void Join(int game, bool slotControl, bool nineSquare)
    {
        XElement slot = MachineOf(game);
        _freeSpin = null; // free spins left behind with the machine are not played on
        _bigWinWindow = false;
        int reels = slot == null ? 5 : StandInServer.Int(slot, "reel"), rows = slot == null ? 3 : StandInServer.Int(slot, "row");
        int symbols = slot == null ? 10 : Math.Max(1, StandInServer.Int(slot, "symbol"));
        List<uint> bets = BetsOf(game);
        StandInReply r = CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_JOIN_GAME_RESPONSE).U8(reels).U8(bets.Count);
        foreach (uint seat in _server.SeatsOf(_tableId)) r.U32(seat);
        foreach (uint bet in bets) r.U32(bet);
        // One machine per seat (the client indexes them by seat), each with its start layout.
        r.U8(SlotSeats);
        for (int m = 0; m < SlotSeats; m++)
        {
            r.U8(reels * rows);
            for (int i = 0; i < reels * rows; i++) r.U8(1 + _random.Next(symbols)); // symbols count from 1
        }
        if (nineSquare)
            r.Zero(2 * SlotSeats); // fever stars and bells of each machine
        else
            r.U8(SlotSeats).Zero(SlotSeats); // no win to show at the start
        if (slotControl && slot != null && StandInServer.Int(slot, "id") == SlotWithScatterPoints)
            r.U8(SlotSeats).Zero(SlotSeats);
        Send(r);
    }

    /// <summary>
    /// The game's pool as the lobby's CS_JACKPOT_INFO_REQUEST gets it (u8 game, u8 no pool type, f64 its machines'
    /// pools together): inside the slot it is the top bar's pool, sent when the slot's scene starts and after each bet grew it.
    /// </summary>
    private StandInReply PoolUpdate(int game)
    {
        return new StandInReply(RTSFlag.RTS_FC2C_UPDATEJACKPOTCOINS).U8(game).U8(0).F64(_server.Jackpot(game, -1));
    }

    private void SitDown(int game, int wanted, int sitDownType)
    {
        int seat = _server.TakeSeat(_tableId, wanted, _netId, out _);
        if (seat < 0)
        {
            Log("table " + _tableId + " is full");
            return;
        }
        _seat = seat;
        Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_REQUIRE).U16(sitDownType).I32((int)_netId).I32(seat));
    }

    /// <summary>
    /// A slot spin: the bet (per line x lines x coins; candy planet's per spin x coins) is taken, the reels stop on
    /// random paying symbols (and the scatter, see ScatterSymbol; no wild or bonus) and the wins are paid when the client
    /// reports the reels stopped. A line game pays each played row line (line 0 the top row, 1 the middle, 2 the
    /// bottom) when the reels from the left show one symbol three or more times and the machine's pay table lists
    /// it: "5,4,3:500,100,20" pays 500, 100 or 20 times the line bet for 5, 4 or 3. Candy planet pays each cluster
    /// of five or more touching cells of one symbol as that symbol's lowest pay, times the cluster's cells over five.
    /// </summary>
    private void Spin(int game, int lines, uint bet, int coins, bool fast, bool auto, bool free = false)
    {
        XElement machine = MachineOf(game);
        bool cluster = game == DefGameID.CLUSTER;
        double lineBet = (double)bet * Math.Max(1, coins), total = free ? 0 : lineBet * (cluster ? 1 : lines);
        _gambleBank = 0;
        if (machine == null || _seat < 0 || lines < 1 || !(free || TakeBet(total)))
        {
            // Not seated, no such machine or not enough money: no spin. The refusal is the notice the client shows
            // for too little money (MESSAGEBOX: i32 notice, u8 message window, u8 no parameter, i32 x2) and the buy-in
            // (OPENBUYIN: f64 the spin's bet, which the client reads past, u8 open type), whose open type 0 the client
            // reads as too little money (cs_main.onOpenBuyIn): the machine's menu comes back with auto spin off, and
            // the slots' money-short offer (or the shop) opens. A spin the player asked for also leaves the machine
            // idle; an auto spin gets no idle, which would start the next auto spin were auto spin still on.
            Log(string.Format("spin refused: bet {0} x {1} lines x {2}", bet, lines, coins));
            if (_seat < 0) return;
            Send(new StandInReply(RTSFlag.RTS_FC2C_MESSAGEBOX).I32(NoticeMoneyShort).U8(MessageYesNo).U8(0).I32(0).I32(0));
            Send(new StandInReply(RTSFlag.RTS_FC2C_OPENBUYIN).F64(total).U8(OpenBuyIn));
            if (!auto) Send(CtrlHead(game, ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE).U8(_seat));
            return;
        }
        int reels = StandInServer.Int(machine, "reel"), rows = StandInServer.Int(machine, "row"), symbols = StandInServer.Int(machine, "symbol");
        int[] cells = new int[reels * rows]; // plate id = reel * rows + row, as the client lays them out
        bool scatters = !free && game == DefGameID.SLOT && StandInServer.Int(machine, "scatter") > 0 && FreeSpinsOfLines.ContainsKey(StandInServer.Int(machine, "line"));
        int first = scatters ? FirstPayingSymbol - 1 : FirstPayingSymbol; // the scatter is one face more
        for (int i = 0; i < cells.Length; i++)
        {
            int face = first + _random.Next(Math.Max(1, symbols - first + 1));
            cells[i] = face < FirstPayingSymbol ? ScatterSymbol : face;
        }
        var wins = new List<int[]>(); // line, symbol, plate ids...
        var pays = new List<double>();
        if (cluster)
            Clusters(machine, cells, rows, lineBet, wins, pays);
        else
            for (int row = 0; row < Math.Min(rows, lines); row++)
            {
                int symbol = cells[row], count = 1;
                while (count < reels && cells[count * rows + row] == symbol) count++;
                double pay = Pay(machine, symbol, count);
                if (pay <= 0) continue;
                pays.Add(lineBet * pay);
                wins.Add(new[] { row, symbol }.Concat(Enumerable.Range(0, count).Select(reel => reel * rows + row)).ToArray());
            }
        double win = pays.Sum();
        _pendingWin = win;
        int[] scatter = Enumerable.Range(0, cells.Length).Where(i => scatters && cells[i] == ScatterSymbol).ToArray();
        if (free)
            _freeSpinsWin += win;
        else
        {
            // A paid spin starts free spins anew (none left over from a table the player left during them).
            _freeSpinsLeft = scatter.Length >= 3 ? FreeSpinsOfLines[StandInServer.Int(machine, "line")][5 - Math.Min(5, scatter.Length)] : 0;
            _freeSpinsPlayed = 0;
            _freeSpinsWin = 0;
            _freeSpin = _freeSpinsLeft > 0 ? () => Spin(game, lines, bet, coins, fast, false, true) : null;
        }
        if (!free) // a free spin takes no bet, so the pool stays
        {
            _server.AddToJackpot(game, StandInServer.Int(machine, "id"), total);
            Send(PoolUpdate(game));
        }
        ScoreSpin(machine, total, win);
        bool bigWin = BigWin(machine, total, win);
        if (bigWin) BigWinCollectSpin();
        // A spin that wins free spins shows the scatter instead of the window; classic's 9 is its way back to the hall.
        _bigWinWindow = bigWin && _freeSpin == null && game != DefGameID.CLASSIC;
        LuckyBoxSpin(total, bigWin);
        // Match3 and candy planet take the combo spin, the others the plain one (nine-square has no fast one).
        int ctrl = free ? (fast ? ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN_FAST : ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN)
            : game == DefGameID.MATCH3 || cluster
            ? (fast ? ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COMBO_SPIN_FAST : ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COMBO_SPIN)
            : (fast ? ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN_FAST : ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN);
        StandInReply r = CtrlHead(game, ctrl).U8(_seat);
        if (free) // the free spins left after this one (or packed with those played), no free-spin multiplier
            r.I32(PackedFreeSpinSlots.Contains(StandInServer.Int(machine, "id")) ? _freeSpinsPlayed << 16 | _freeSpinsLeft : _freeSpinsLeft).U8(1);
        r.U32(bet).U8(lines).U8(coins).U8(cells.Length);
        foreach (int c in cells) r.U8(c);
        r.F64(win);
        if (cluster) r.F64(win); // the combo's total
        r.U8(0).U8(0).U8(scatter.Length >= 3 ? 1 : 0).U8(wins.Count); // special event, bonus, scatter, win lines
        for (int w = 0; w < wins.Count; w++)
        {
            r.U8(wins[w][0]).U8(wins[w][1]);
            if (cluster) r.U32((uint)pays[w]);
            r.U8(wins[w].Length - 2);
            for (int i = 2; i < wins[w].Length; i++) r.U8(wins[w][i]);
        }
        if (scatter.Length >= 3) // the scatter: how many, and their cells
        {
            r.U8(scatter.Length).U8(scatter.Length);
            foreach (int c in scatter) r.U8(c);
        }
        if (!cluster) r.U32(0).U8(0); // no VIP show, no multiplied pay
        r.U8(0); // no show types
        if (game == DefGameID.PAYLINEMAG)
            r.U64(PaylineRates).I32(0).I32(0).F64(win); // the multiplier walk: every step x1, no steps, the win before it
        else if (game == DefGameID.CLASSIC)
            r.U8(1); // the wild's multiplier
        else if (NineSquareGames.Contains(game))
            r.U8(0).U8(NoRabbit).U8(0).U8(0); // no full-board win, no rabbit, no stars, no bells
        Send(r);
        if (!free) BossHit(machine, total); // a boss fighting on this machine takes the spin's hit
        Log(string.Format("spin: bet {0} x {1} lines x {2}, win {3}", bet, lines, coins, win));
    }

    // Payline mag's walk reads a 4-bit multiplier per step (13 steps fit a double exactly); nine-square's rabbit reel
    // is a signed byte, -1 for none.
    private const ulong PaylineRates = 0x1111111111111;
    private const int NoRabbit = 0xFF;

    /// <summary>The pay (times the line bet) of count of a symbol by the machine's paytableN (symbol N + 3); 0 if unlisted.</summary>
    private static double Pay(XElement machine, int symbol, int count)
    {
        return PayTable(machine, symbol - FirstPayingSymbol + 1, count);
    }

    /// <summary>The pay of count of a kind by the machine's paytableN ("5,4,3:500,100,20"); 0 if unlisted or no machine.</summary>
    private static double PayTable(XElement machine, int n, int count)
    {
        string table = (string)machine?.Attribute("paytable" + n);
        if (table == null) return 0;
        string[] part = table.Split(':');
        int at = Array.IndexOf(part[0].Split(','), count.ToString());
        return at < 0 ? 0 : double.Parse(part[1].Split(',')[at], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Candy planet's clusters: cells joined up, down, left or right; each of 5 or more cells that pays is a win line.</summary>
    private static void Clusters(XElement machine, int[] cells, int rows, double bet, List<int[]> wins, List<double> pays)
    {
        bool[] seen = new bool[cells.Length];
        for (int start = 0; start < cells.Length; start++)
        {
            if (seen[start]) continue;
            var group = new List<int> { start };
            seen[start] = true;
            for (int g = 0; g < group.Count; g++)
            {
                int c = group[g];
                foreach (int n in new[] { c % rows > 0 ? c - 1 : -1, c % rows < rows - 1 ? c + 1 : -1, c - rows, c + rows })
                    if (n >= 0 && n < cells.Length && !seen[n] && cells[n] == cells[start]) { seen[n] = true; group.Add(n); }
            }
            string table = (string)machine.Attribute("paytable" + (cells[start] - FirstPayingSymbol + 1));
            if (group.Count < 5 || table == null) continue;
            double lowest = table.Split(':')[1].Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).Min();
            pays.Add(Math.Floor(bet * lowest * group.Count / 5));
            wins.Add(new[] { wins.Count, cells[start] }.Concat(group.OrderBy(c => c)).ToArray());
        }
    }

    // Little Mario's replies (cs_mario_control): the light's result, the pay and the end of the spin.
    private const int MarioSpinReply = 6, MarioSpinEndReply = 11, MarioMoneyReply = 15;
    // A Mario odds type whose two base-4 digits are both non-zero lights no extra stop; the show seed stays below
    // 10000 (no jackpot stop).
    private const int MarioPlainOdds = 5, MarioSeeds = 10000;
    private double _marioWin;

    /// <summary>
    /// Little Mario's spin (i32 bet unit, 9 x u8 bets on the icons, u8 by auto spin): the bet unit times the bets is taken;
    /// the light lands on a random board cell (the board MarioInit sends) and pays the bet on its icon times that
    /// icon's odds; the reply is u8 the icon, u8 odds type, u16 show seed, 3 x u8 slot icons. The win is paid when
    /// the light has stopped (SPIN_END).
    /// </summary>
    private void MarioSpin(StandInPacket p)
    {
        int unit = p.I32();
        int[] bets = Enumerable.Range(0, 9).Select(i => p.U8()).ToArray();
        bool auto = p.U8() != 0;
        XElement slot = MachineOf(DefGameID.SMALLMARIO);
        if (slot == null || _seat < 0 || bets.Sum() == 0 || !TakeBet((double)unit * bets.Sum()))
        {
            // Refused as the slot spin is: the money notice, and the end of the spin unless auto spin asked.
            Log(string.Format("mario spin refused: unit {0}, bets {1}", unit, bets.Sum()));
            if (_seat < 0) return;
            Send(new StandInReply(RTSFlag.RTS_FC2C_MESSAGEBOX).I32(NoticeMoneyShort).U8(MessageYesNo).U8(0).I32(0).I32(0));
            if (!auto) Send(CtrlHead(DefGameID.SMALLMARIO, MarioSpinEndReply).U8(0).U8(0));
            return;
        }
        string[] board = ((string)slot.Attribute("symbol_list") ?? "1").Split(',');
        int icon = int.Parse(board[_random.Next(MarioCells) % board.Length]);
        _marioWin = icon <= bets.Length ? (double)unit * bets[icon - 1] * PayTable(slot, icon, 3) : 0;
        Send(CtrlHead(DefGameID.SMALLMARIO, MarioSpinReply).U8(icon).U8(MarioPlainOdds).U16(_random.Next(MarioSeeds))
            .U8(int.Parse(board[_random.Next(board.Length)])).U8(int.Parse(board[_random.Next(board.Length)])).U8(int.Parse(board[_random.Next(board.Length)])));
        Log(string.Format("mario spin: unit {0} x {1}, icon {2}, win {3}", unit, bets.Sum(), icon, _marioWin));
    }

    /// <summary>The light has stopped: the win is paid (f64 credit, u8 no fireworks), then the spin ends (u8 no gamble, u8 income).</summary>
    private void MarioSpinEnd()
    {
        if (_marioWin > 0)
        {
            _account.Money += _marioWin;
            Send(MoneyUpdate());
            Send(CtrlHead(DefGameID.SMALLMARIO, MarioMoneyReply).F64(_marioWin).U8(0));
        }
        Send(CtrlHead(DefGameID.SMALLMARIO, MarioSpinEndReply).U8(0).U8(_marioWin > 0 ? 1 : 0));
        _marioWin = 0;
    }

    // Pachislot's requests (u8 game, i16 sub): the action (i16 type, i32 a, i32 b: JOIN, or PA_ACTION_SITDOWN with the
    // seat) and the spin (u32 bet, u8 auto); the replies of cs_pachiSlot_control: join (5 seats), own seat, spin.
    private const int PachislotAction = 25, PachislotSpin = 27, PachislotJoin = 1, PachislotSitDown = 2;
    private const int PachislotJoinReply = 1, PachislotSitDownReply = 2, PachislotSpinReply = 6;

    private bool PachislotRequest(StandInPacket p, int sub)
    {
        int seat;
        if (sub == PachislotAction)
        {
            int type = p.I16(), a = p.I32();
            if (type == PachislotJoin)
                Send(Seats(CtrlHead(DefGameID.PACHISLOT, PachislotJoinReply), _server.SeatsOf(_tableId)));
            else if (type == PachislotSitDown && (seat = Seat(a, 5)) >= 0)
                Send(CtrlHead(DefGameID.PACHISLOT, PachislotSitDownReply).U8(seat));
            else if (type != PachislotSitDown)
                return false;
            return true;
        }
        if (sub != PachislotSpin) return false;
        PachislotSpinOf(p.I32());
        return true;
    }

    /// <summary>
    /// A pachislot spin (refused with the money notice when the money does not cover it): the bet is taken and the
    /// reels stop on a random reward row of pachislot_reward.xml for the table's machine, or on none (three mixed
    /// symbols); a reward pays the bet times its normal_mul. The reply is u8 reward no, 3 x u8 symbols, f64 win,
    /// u8 big-win type (none), u8 billing icon (none).
    /// </summary>
    private void PachislotSpinOf(int bet)
    {
        XElement machine = MachineOf(DefGameID.PACHISLOT);
        if (machine == null || _seat < 0 || bet <= 0 || !TakeBet(bet))
        {
            Log("pachislot spin refused: bet " + bet);
            if (_seat >= 0) Send(new StandInReply(RTSFlag.RTS_FC2C_MESSAGEBOX).I32(NoticeMoneyShort).U8(MessageYesNo).U8(0).I32(0).I32(0));
            return;
        }
        XElement[] rows = _server.Setting("pachislot_reward.xml").Where(r => StandInServer.Int(r, "theme_id") == StandInServer.Int(machine, "id")).ToArray();
        int pick = _random.Next(rows.Length + 1); // rows.Length: no reward
        XElement row = pick < rows.Length ? rows[pick] : null;
        int[] symbols = row == null ? new[] { 1, 2, 3 } : new[] { StandInServer.Int(row, "symbol_1"), StandInServer.Int(row, "symbol_2"), StandInServer.Int(row, "symbol_3") };
        double win = row == null ? 0 : (double)bet * StandInServer.Int(row, "normal_mul");
        if (win > 0) { _account.Money += win; Send(MoneyUpdate()); }
        StandInReply r = CtrlHead(DefGameID.PACHISLOT, PachislotSpinReply).U8(row == null ? 0 : StandInServer.Int(row, "reward_no"));
        foreach (int sym in symbols) r.U8(sym);
        Send(r.F64(win).U8(0).U8(0));
        Log(string.Format("pachislot spin: bet {0}, win {1}", bet, win));
    }
}
