// Stand-in of the game server: scratch cards, bingo, blackjack and horse betting (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    // Blackjack's stand-up (ActTypeBlackjack try stand-up, a = seat) and its reply (u32 net id, u8 seat).
    private const int BlackjackStandUp = 2, BlackjackStandUpReply = 3;
    // Scratch prize types (DefScratch: first prize 2 .. sixth prize 7, normal prize 8) and what each pays, in bets;
    // a card draws one prize, each with the chance in hundredths after it, or none (ScratchNoPrize).
    private const int ScratchNoPrize = 0;
    private static readonly int[] ScratchPrizeTypes = { 2, 3, 4, 5, 6, 7, 8 };
    private static readonly int[] ScratchPrizeBets = { 1000, 200, 100, 50, 20, 5, 2 };
    private static readonly int[] ScratchPrizeChances = { 1, 1, 2, 3, 5, 13, 25 };
    // Bingo: a card is 5 x 5 cells, column c holding numbers 15c+1 .. 15c+15 and the centre free (0); a game calls
    // this many of the 75 numbers, one every BingoCallMs. Room states (BINGO_INFO): open for cards, or a game on.
    private const int BingoCells = 25, BingoFreeCell = 12, BingoNumbers = 75, BingoCalls = 30, BingoCallMs = 500;
    private const int BingoOpen = 1, BingoPlaying = 2, BingoBought = 0, BingoCancelled = 0;
    // Horse betting: the player takes a seat at the races and leaves them (DefActType try to start / leave the WHR
    // gamble, a = the table type) and bets (eGameAction.REQ_TYPE_HORSE_BET: a = horse 1-6 or a pair as tens and units,
    // b = tickets) and sets the auto bet (ACT_TYPE_AUTO_BET_ENABLE_CHANGE: a = 1 on, b = rounds). A round takes bets
    // for HorseBetSeconds, then the race is run and paid, and the next round opens HorseRaceSeconds later; the client
    // takes a race as HorseLegs legs. The odds are HorseReturn over each target's chance, the finishing order one draw
    // with each horse weighted by its ratings.
    private const int HorseStart = 57, HorseLeave = 58, HorseAuto = 59, HorseBet = 182, Horses = 6, HorseHistory = 7;
    private const int HorseBetSeconds = 15, HorseRaceSeconds = 5, HorseLegs = 20;
    private const double HorseReturn = 0.9, HorseMaxOdds = 655.3;
    // The ratings of horse_data.xml a horse runs on.
    private static readonly string[] HorseRatings = { "start_run", "speed", "curve", "sprint" };

    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool HallRequest(StandInPacket p)
    {
        switch (p.Cmd)
        {
            case ProtocolSend.CMD_GET_BINGO_INFO:
                p.U8();
                BingoInfo(p.U8());
                return true;
            case ProtocolSend.CMD_BINGO_BUY_CARD:
                p.U8(); // the locale's tempo
                BingoBuy(p.U8(), p.U8());
                return true;
            case ProtocolSend.CMD_BINGO_CANCEL_CARD:
                BingoCancel(p.U8());
                return true;
            case (int)NET_CMD.CS_REQUEST_SCRATCH_ALL_INFO:
                ScratchAllInfo();
                return true;
            case (int)NET_CMD.CS_SCRATCH_JOIN:
                ScratchJoin(p.I32());
                return true;
            case (int)NET_CMD.CS_SCRATCH_REQUEST_RESULT:
                ScratchResult(p.I32(), (uint)p.I32());
                return true;
            case (int)NET_CMD.CS_SCRATCH_REQUEST_CLAIM:
                ScratchClaim(p.I32(), (uint)p.I32());
                return true;
        }
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool HallAction(StandInPacket p, int type, int a, int b)
    {
        if (type == HorseStart) HorseJoin();
        else if (type == HorseLeave) HorseEnd();
        else if (type == HorseBet) HorseBetTickets(a, b);
        else if (type == HorseAuto) HorseAutoBet(a, b);
        else return false;
        return true;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void HallLogin()
    {
        // The bingo hall's rooms (BINGO_LOBBYINFO): u8 count, per room u8 id, i32 players, u8 state, u32 seconds to a game.
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_BINGO_LOBBYINFO).U8(_server.BingoRooms.Count);
        foreach (XElement room in _server.BingoRooms)
        {
            int id = StandInServer.Int(room, "bingo_id");
            r.U8(id).I32(_server.BingoPlayers(id, _netId)).U8(BingoOpen).U32((uint)StandInServer.Int(room, "least_sec"));
        }
        Send(r);
    }

    #region scratch cards
    /// <summary>The bets a scratch card is sold at (betsetting.xml, as every table game's).</summary>
    private List<uint> ScratchBets => BetsOf(DefGameID.SCRATCH);

    private int ScratchOwned(int card, uint bet)
    {
        int owned;
        return _account.ScratchOwned.TryGetValue((card, bet), out owned) ? owned : 0;
    }

    /// <summary>The hall's cards (GETALLINFO): i32 count, per card i32 id, i32 owned, f64 top prize, f64 price.</summary>
    private void ScratchAllInfo()
    {
        List<uint> bets = ScratchBets;
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_SCRATCH_GETALLINFO).I32(_server.Scratches.Count);
        foreach (XElement card in _server.Scratches)
        {
            int id = StandInServer.Int(card, "id");
            r.I32(id).I32(bets.Sum(b => ScratchOwned(id, b))).F64((double)bets.Max() * ScratchPrizeBets.Max()).F64(bets.Min());
        }
        Send(r);
    }

    /// <summary>
    /// A card joined (JOIN): i32 id, u8 bet count, per bet u32 bet, i32 owned, i32 bonus progress (none), u8 prize
    /// count and per prize u8 type, f64 prize; an id the hall does not sell is logged and left unanswered.
    /// </summary>
    private void ScratchJoin(int card)
    {
        if (!_server.Scratches.Any(s => StandInServer.Int(s, "id") == card))
        {
            Log("no scratch card " + card);
            return;
        }
        List<uint> bets = ScratchBets;
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_SCRATCH_JOIN).I32(card).U8(bets.Count);
        foreach (uint bet in bets)
        {
            r.U32(bet).I32(ScratchOwned(card, bet)).I32(0).U8(ScratchPrizeTypes.Length);
            for (int i = 0; i < ScratchPrizeTypes.Length; i++) r.U8(ScratchPrizeTypes[i]).F64((double)bet * ScratchPrizeBets[i]);
        }
        Send(r);
    }

    /// <summary>
    /// A card scratched (RESULT): an owned card is used, else the bet is paid; the card draws its prize, kept for the
    /// claim. i32 id, u32 bet, i32 owned, i32 bonus progress, i32 free cards, u8 prize count, the prize types.
    /// </summary>
    private void ScratchResult(int card, uint bet)
    {
        int owned = ScratchOwned(card, bet);
        if (!_server.Scratches.Any(s => StandInServer.Int(s, "id") == card) || !ScratchBets.Contains(bet) || (owned == 0 && _account.Money < bet))
        {
            Log(string.Format("scratch refused: card {0} bet {1}", card, bet));
            return;
        }
        if (owned > 0) _account.ScratchOwned[(card, bet)] = --owned;
        else { _account.Money -= bet; Send(MoneyUpdate()); }
        // The draw: the index of the prize won, or -1 for none.
        int roll = _random.Next(100), prize = -1;
        for (int i = 0, sum = 0; i < ScratchPrizeTypes.Length && prize < 0; i++)
            if (roll < (sum += ScratchPrizeChances[i])) prize = i;
        _account.ScratchUnclaimed[(card, bet)] = prize < 0 ? 0 : (double)bet * ScratchPrizeBets[prize];
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_SCRATCH_RESULT).I32(card).U32(bet).I32(owned).I32(0).I32(0).U8(prize < 0 ? 0 : 1);
        if (prize >= 0) r.U8(ScratchPrizeTypes[prize]);
        Send(r);
        Log(string.Format("scratch card {0} bet {1}: prize type {2}", card, bet, prize < 0 ? ScratchNoPrize : ScratchPrizeTypes[prize]));
    }

    /// <summary>The claim of the last card (CLAIM: f64 the prize paid); the prize is the one this server drew.</summary>
    private void ScratchClaim(int card, uint bet)
    {
        double win;
        if (!_account.ScratchUnclaimed.TryGetValue((card, bet), out win))
        {
            Log(string.Format("scratch claim refused: card {0} bet {1} was not scratched", card, bet));
            return;
        }
        _account.ScratchUnclaimed.Remove((card, bet));
        if (win > 0) { _account.Money += win; Send(MoneyUpdate()); }
        Send(new StandInReply(RTSFlag.RTS_FC2C_SCRATCH_CLAIM).F64(win));
    }
    #endregion

    #region bingo
    // The player's bingo game: its room, cards (cell numbers), the numbers called, when the calls start, and the caller.
    private int _bingoRoom;
    private List<int[]> _bingoCards = new List<int[]>();
    private readonly List<int> _bingoCalled = new List<int>();
    private DateTime _bingoStart;
    private System.Threading.Timer _bingoCaller;
    private bool _bingoDealt;

    private XElement BingoRoom(int id) => _server.BingoRooms.FirstOrDefault(r => StandInServer.Int(r, "bingo_id") == id);

    /// <summary>
    /// A room's state (BINGO_INFO): u8 room, i32 players, u8 state, i32 seconds to the player's game, i32 auto plays,
    /// i32 auto cool-down; a room bingo_info.xml does not open is logged and left unanswered.
    /// </summary>
    private void BingoInfo(int id)
    {
        if (BingoRoom(id) == null)
        {
            Log("no bingo room " + id);
            return;
        }
        bool mine = id == _bingoRoom && _bingoCards.Count > 0;
        int wait = mine ? Math.Max(0, (int)Math.Ceiling((_bingoStart - DateTime.UtcNow).TotalSeconds)) : StandInServer.Int(BingoRoom(id), "least_sec");
        Send(new StandInReply(RTSFlag.RTS_FC2C_BINGO_INFO).U8(id).I32(_server.BingoPlayers(id, _netId)).U8(mine && wait == 0 ? BingoPlaying : BingoOpen)
            .I32(wait).I32(0).I32(0));
    }

    /// <summary>
    /// Cards bought (BINGO_BUY u8 0, then the game): each costs the room's bet. After the room's wait (least_sec) the
    /// cards are dealt and the numbers called; a buy the room, the count (1-4) or the money refuses is logged and left
    /// unanswered.
    /// </summary>
    private void BingoBuy(int count, int id)
    {
        XElement room = BingoRoom(id);
        double price = room == null ? 0 : (double)StandInServer.Int(room, "bet") * count;
        if (room == null || count < 1 || count > 4 || _bingoCards.Count > 0 || price > _account.Money)
        {
            Log(string.Format("bingo buy refused: room {0}, {1} cards", id, count));
            return;
        }
        _account.Money -= price;
        Send(MoneyUpdate());
        _bingoRoom = id;
        _bingoCalled.Clear();
        _bingoCards = Enumerable.Range(0, count).Select(_ => BingoCard()).ToList();
        _bingoStart = DateTime.UtcNow.AddSeconds(StandInServer.Int(room, "least_sec"));
        _server.BingoPlayers(id, _netId, true);
        Send(new StandInReply(RTSFlag.RTS_FC2C_BINGO_BUY).U8(BingoBought));
        _bingoCaller = new System.Threading.Timer(_ => BingoTick(), null, TimeSpan.FromSeconds(StandInServer.Int(room, "least_sec")), TimeSpan.FromMilliseconds(BingoCallMs));
    }

    /// <summary>Cards given back before their game starts (CANCEL_CARD u8 0): the price is paid back.</summary>
    private void BingoCancel(int id)
    {
        lock (_bingoCalled)
        {
            if (id != _bingoRoom || _bingoCards.Count == 0 || _bingoDealt)
            {
                Log("bingo cancel refused: room " + id);
                return;
            }
            BingoEnd();
            _account.Money += (double)StandInServer.Int(BingoRoom(id), "bet") * _bingoCards.Count;
            _bingoCards.Clear();
        }
        Send(MoneyUpdate());
        Send(new StandInReply(RTSFlag.RTS_FC2C_BINGO_CANCEL_CARD).U8(BingoCancelled));
    }

    /// <summary>A card: five different numbers of each column's fifteen, the centre free.</summary>
    private int[] BingoCard()
    {
        int[] cells = new int[BingoCells];
        for (int column = 0; column < 5; column++)
        {
            int[] numbers = Enumerable.Range(column * 15 + 1, 15).OrderBy(_ => _random.Next()).Take(5).ToArray();
            for (int row = 0; row < 5; row++) cells[row * 5 + column] = numbers[row];
        }
        cells[BingoFreeCell] = 0;
        return cells;
    }

    /// <summary>The caller's tick; a connection closed meanwhile ends the game, as the session's reading does.</summary>
    private void BingoTick()
    {
        try { BingoCall(); }
        catch (System.IO.IOException) { BingoEnd(); }
        catch (ObjectDisposedException) { BingoEnd(); }
    }

    /// <summary>
    /// A tick of the caller: first the cards (GET_CARD: i32 cards, u64 balance, i32 game, u8 cards bought, u8 cards, u8
    /// numbers called, u64 jackpot, per card u64 id and 25 cells of u8 number, u8 item), then a number not yet called
    /// (NUMBER_CALL: u8 auto plays, u8 number); after the last call the cards are scored.
    /// </summary>
    private void BingoCall()
    {
        lock (_bingoCalled)
        {
            if (_bingoCaller == null) return;
            if (_bingoCalled.Count == 0 && _bingoCards.Count > 0 && !_bingoDealt)
            {
                _bingoDealt = true;
                StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_BINGO_GET_CARD).I32(_bingoCards.Count).U64((ulong)_account.Money)
                    .I32(_bingoRoom).U8(_bingoCards.Count).U8(_bingoCards.Count).U8(0).U64(0);
                foreach (int[] card in _bingoCards)
                {
                    r.U64((ulong)_server.NewBingoCard());
                    foreach (int number in card) r.U8(number).U8(0);
                }
                Send(r);
                return;
            }
            if (_bingoCalled.Count < BingoCalls)
            {
                int number = Enumerable.Range(1, BingoNumbers).Except(_bingoCalled).OrderBy(_ => _random.Next()).First();
                _bingoCalled.Add(number);
                Send(new StandInReply(RTSFlag.RTS_FC2C_BINGO_NUMBER_CALL).U8(0).U8(number));
                return;
            }
            BingoScore();
        }
    }

    /// <summary>
    /// The game's end: each card pays the room's bet for every line of bingoline.xml whose cells are all free or
    /// called (ROUND_RESULT: u64 balance, u64 prize, i32 rank: 1 with a prize, else 0).
    /// </summary>
    private void BingoScore()
    {
        int bet = StandInServer.Int(BingoRoom(_bingoRoom), "bet"), lines = 0;
        foreach (int[] card in _bingoCards)
            foreach (XElement line in _server.BingoLines)
                if (Enumerable.Range(1, 5).All(i => { int cell = StandInServer.Int(line, "bingo_para" + i); return card[cell] == 0 || _bingoCalled.Contains(card[cell]); }))
                    lines++;
        double prize = (double)bet * lines;
        _account.Money += prize;
        // The game counts in its room's tournament (bingo_info.xml tournament_id): the cards' price and the prize.
        CountTournament(StandInServer.Int(BingoRoom(_bingoRoom), "tournament_id"), (double)bet * _bingoCards.Count, prize);
        BingoEnd();
        _bingoCards.Clear();
        Send(new StandInReply(RTSFlag.RTS_FC2C_BINGO_ROUND_RESULT).U64((ulong)_account.Money).U64((ulong)prize).I32(prize > 0 ? 1 : 0));
        if (prize > 0) Send(MoneyUpdate());
        Log(string.Format("bingo room {0}: {1} lines, prize {2}", _bingoRoom, lines, prize));
    }

    /// <summary>Stops the caller; the player leaves the room's game.</summary>
    private void BingoEnd()
    {
        _bingoCaller?.Dispose();
        _bingoCaller = null;
        _bingoDealt = false;
        _server.BingoPlayers(_bingoRoom, _netId, false);
    }
    #endregion

    #region horse betting
    // The player's races: the six horses on the board (rows of horse_data.xml), the odds and the tickets by target,
    // when the betting closes, whether the round's race is run, the last races (newest first) and the round's timer.
    private XElement[] _horseRunners;
    private Dictionary<int, double> _horseOdds = new Dictionary<int, double>();
    private readonly Dictionary<int, int> _horseTickets = new Dictionary<int, int>();
    private readonly List<ulong> _horseResults = new List<ulong>();
    private DateTime _horseBetEnd;
    private bool _horseRaced;
    // Auto bet: the rounds left in which a new round buys again the tickets of the round before.
    private int _horseAutoRounds;
    private System.Threading.Timer _horseRound;

    /// <summary>The targets in the order of the odds: the horses 1-6, then the pairs 12 .. 56.</summary>
    private static IEnumerable<int> HorseTargets => Enumerable.Range(1, Horses)
        .Concat(Enumerable.Range(1, Horses).SelectMany(i => Enumerable.Range(i + 1, Horses - i).Select(j => i * 10 + j)));

    /// <summary>
    /// The player takes a seat at the races: the money and the last races, if any, are told to the scene's board, and
    /// a round opens at once, unless one is on.
    /// </summary>
    private void HorseJoin()
    {
        Send(MoneyUpdate());
        lock (_horseTickets)
        {
            if (_horseResults.Count > 0) HorseHistorySend();
            if (_horseRound != null) return;
            _horseRound = new System.Threading.Timer(_ => HorseTick(), null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            HorseOpen();
        }
    }

    /// <summary>The round's timer: the race when the betting closes, the next round after it; a connection closed meanwhile ends the races.</summary>
    private void HorseTick()
    {
        try
        {
            lock (_horseTickets)
            {
                if (_horseRound == null) return;
                if (_horseRaced) HorseOpen();
                else HorseRun();
            }
        }
        catch (System.IO.IOException) { HorseEnd(); }
        catch (ObjectDisposedException) { HorseEnd(); }
    }

    /// <summary>
    /// A new round: six horses of horse_data.xml and the odds of each horse and pair from their ratings, told on the
    /// board (GAMBLEHORSEID: u16 each horse's id; GAMBLEODDS: u16 hundredths per target; STARTHORSERACING u8 1;
    /// SHOWGAMBLENOWTIME: u8 seconds to bet, u8 seconds of the round; SETINFOTEXT: u32 the round's number). A horse
    /// wins with its weight's share; a pair comes first and second either way round. With auto bet rounds left, the
    /// tickets of the round before are bought again.
    /// </summary>
    private void HorseOpen()
    {
        _horseRunners = _server.Horses.OrderBy(_ => _random.Next()).Take(Horses).ToArray();
        double total = Enumerable.Range(1, Horses).Sum(HorseWeight);
        Func<int, int, double> firstThen = (a, b) => HorseWeight(a) / total * HorseWeight(b) / (total - HorseWeight(a));
        _horseOdds = HorseTargets.ToDictionary(t => t, t => Math.Min(HorseMaxOdds, Math.Max(1, Math.Round(HorseReturn
            / (t <= Horses ? HorseWeight(t) / total : firstThen(t / 10, t % 10) + firstThen(t % 10, t / 10)), 1))));
        Dictionary<int, int> last = new Dictionary<int, int>(_horseTickets);
        _horseTickets.Clear();
        _horseRaced = false;
        _horseBetEnd = DateTime.UtcNow.AddSeconds(HorseBetSeconds);
        StandInReply horses = new StandInReply(RTSFlag.RTS_FC2C_GAMBLEHORSEID), odds = new StandInReply(RTSFlag.RTS_FC2C_GAMBLEODDS);
        foreach (XElement horse in _horseRunners) horses.U16(StandInServer.Int(horse, "id"));
        foreach (int target in HorseTargets) odds.U16((int)Math.Round(_horseOdds[target] * 100));
        Send(horses);
        Send(odds);
        Send(new StandInReply(RTSFlag.RTS_FC2C_STARTHORSERACING).U8(1));
        Send(new StandInReply(RTSFlag.RTS_FC2C_SHOWGAMBLENOWTIME).U8(HorseBetSeconds).U8(HorseBetSeconds + HorseRaceSeconds));
        Send(new StandInReply(RTSFlag.RTS_FC2C_SETINFOTEXT).U32((uint)_server.NewHorseRound()));
        if (_horseAutoRounds > 0) HorseAutoRound(last);
        _horseRound.Change(HorseBetSeconds * 1000, System.Threading.Timeout.Infinite);
    }

    /// <summary>The weight of the horse with this board number (1-6): the sum of the ratings it runs on.</summary>
    private double HorseWeight(int horse) => HorseRatings.Sum(r => StandInServer.Int(_horseRunners[horse - 1], r));

    /// <summary>
    /// The race when the betting closes: the finishing order, one draw of the board numbers in which each next place
    /// goes to a horse left by its weight (each horse's time an exponential draw at its weight's rate); the places at
    /// the line, in every leg (SHOWHORSERACING: u8 page, ten legs of six places) and at the end (SHOWHORSERACINGFINAL);
    /// the order (GAMBLEJPANDRANK: six board numbers, u8 mode), the winning tickets paid by their odds (WINMONEY: u64
    /// win, u64 jackpot, u64 star prize, i32 jackpot mode), the money, and the last races (HORSERANKHISTORY: seven u64
    /// of winner, second, and their odds in hundredths).
    /// </summary>
    private void HorseRun()
    {
        int[] order = Enumerable.Range(1, Horses).OrderBy(h => -Math.Log(1 - _random.NextDouble()) / HorseWeight(h)).ToArray();
        int[] places = Enumerable.Range(1, Horses).Select(h => Array.IndexOf(order, h) + 1).ToArray();
        for (int page = 1; page <= HorseLegs / 10; page++)
        {
            StandInReply legs = new StandInReply(RTSFlag.RTS_FC2C_SHOWHORSERACING).U8(page);
            for (int leg = 0; leg < 10; leg++)
                foreach (int place in places) legs.U8(place);
            Send(legs);
        }
        StandInReply line = new StandInReply(RTSFlag.RTS_FC2C_SHOWHORSERACINGFINAL), rank = new StandInReply(RTSFlag.RTS_FC2C_GAMBLEJPANDRANK);
        foreach (int place in places) line.U8(place);
        foreach (int horse in order) rank.U8(horse);
        Send(line);
        Send(rank.U8(0));
        int pair = Math.Min(order[0], order[1]) * 10 + Math.Max(order[0], order[1]);
        double price = BetsOf(DefGameID.HORSERACING).Min(), win = 0;
        foreach (KeyValuePair<int, int> ticket in _horseTickets)
            if (ticket.Key == order[0] || ticket.Key == pair) win += Math.Round(price * ticket.Value * _horseOdds[ticket.Key]);
        _account.Money += win;
        Send(new StandInReply(RTSFlag.RTS_FC2C_WINMONEY).U64((ulong)win).U64(0).U64(0).I32(0));
        Send(MoneyUpdate());
        _horseResults.Insert(0, (ulong)order[0] * 10000000000000000UL + (ulong)order[1] * 10000000000UL
            + (ulong)Math.Round(_horseOdds[order[0]] * 100) * 100000UL + (ulong)Math.Round(_horseOdds[pair] * 100));
        if (_horseResults.Count > HorseHistory) _horseResults.RemoveAt(HorseHistory);
        HorseHistorySend();
        _horseRaced = true;
        _horseRound.Change(HorseRaceSeconds * 1000, System.Threading.Timeout.Infinite);
        Log(string.Format("horse race: order {0}, paid {1}", string.Join(" ", order), win));
    }

    /// <summary>The last races (HORSERANKHISTORY: seven u64 of winner, second, and their odds in hundredths).</summary>
    private void HorseHistorySend()
    {
        StandInReply history = new StandInReply(RTSFlag.RTS_FC2C_HORSERANKHISTORY);
        for (int i = 0; i < HorseHistory; i++) history.U64(i < _horseResults.Count ? _horseResults[i] : 0);
        Send(history);
    }

    /// <summary>The player leaves the races, or the connection closed: the rounds stop and the tickets of the round are lost.</summary>
    private void HorseEnd()
    {
        lock (_horseTickets)
        {
            _horseRound?.Dispose();
            _horseRound = null;
            _horseTickets.Clear();
            _horseAutoRounds = 0;
        }
    }

    /// <summary>A horse ticket's price: the lowest bet of betsetting.xml's horse racing rows.</summary>
    private uint HorseTicketPrice { get { return BetsOf(DefGameID.HORSERACING).Min(); } }

    /// <summary>
    /// Tickets bought on a horse or a pair at the ticket's price each while the round takes bets: the
    /// price is taken and the new tickets are told (BETDATA: u8 members, u8 targets, the targets, the tickets of
    /// each); a target that is no horse or pair, tickets the money does not cover, or a bet after the betting closed
    /// are logged and left unanswered.
    /// </summary>
    private void HorseBetTickets(int target, int tickets)
    {
        int first = target > Horses ? target / 10 : target, second = target > Horses ? target % 10 : 0;
        double price = (double)HorseTicketPrice * tickets;
        lock (_horseTickets)
        {
            if (_horseRound == null || _horseRaced || DateTime.UtcNow >= _horseBetEnd || first < 1 || first > Horses
                || (target > Horses && (second <= first || second > Horses)) || tickets < 1 || tickets > 255 || price > _account.Money)
            {
                Log(string.Format("horse bet refused: target {0}, {1} tickets", target, tickets));
                return;
            }
            _account.Money -= price;
            int owned;
            _horseTickets.TryGetValue(target, out owned);
            _horseTickets[target] = owned + tickets;
        }
        Send(MoneyUpdate());
        Send(new StandInReply(RTSFlag.RTS_FC2C_BETDATA).U8(1).U8(1).U8(target).U8(tickets));
    }

    /// <summary>Whether there are tickets and the money covers buying them again.</summary>
    private bool HorseCovers(Dictionary<int, int> tickets) => tickets.Count > 0 && (double)HorseTicketPrice * tickets.Values.Sum() <= _account.Money;

    /// <summary>
    /// The auto bet set (REQUIRE REQ_TYPE_AUTO_BET_ENABLE: i32 1 on, i32 rounds): on for the rounds asked when the
    /// round has tickets to buy again and the money covers them, else off.
    /// </summary>
    private void HorseAutoBet(int on, int rounds)
    {
        lock (_horseTickets)
        {
            _horseAutoRounds = on == 1 && HorseCovers(_horseTickets) ? rounds : 0;
            Send(Require((int)eValueAType.REQ_TYPE_AUTO_BET_ENABLE, _horseAutoRounds > 0 ? 1 : 0, rounds));
        }
    }

    /// <summary>
    /// An auto bet round: the tickets of the round before bought again and a round counted off (REQUIRE
    /// REQ_TYPE_AUTO_BET_ENABLE, off at 0); no tickets, or money short, turns the auto bet off.
    /// </summary>
    private void HorseAutoRound(Dictionary<int, int> last)
    {
        if (!HorseCovers(last)) _horseAutoRounds = 0;
        else
        {
            foreach (KeyValuePair<int, int> ticket in last) HorseBetTickets(ticket.Key, ticket.Value);
            _horseAutoRounds--;
        }
        Send(Require((int)eValueAType.REQ_TYPE_AUTO_BET_ENABLE, _horseAutoRounds > 0 ? 1 : 0, _horseAutoRounds));
    }
    #endregion
}
