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
    // Horse betting's bet (eGameAction.REQ_TYPE_HORSE_BET: a = horse 1-6 or a pair as tens and units, b = tickets).
    private const int HorseBet = 182, Horses = 6;

    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool HallRequest(StandInPacket p)
    {
        switch (p.Cmd)
        {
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
        if (type != HorseBet) return false;
        HorseBetTickets(a, b);
        return true;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void HallLogin()
    {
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

    #region horse betting
    /// <summary>
    /// Tickets bought on a horse or a pair at the lowest bet each (betsetting.xml): the price is taken and the new
    /// tickets are told (BETDATA: u8 members, u8 targets, the targets, the tickets of each); a target that is no
    /// horse or pair, or tickets the money does not cover, are logged and left unanswered.
    /// </summary>
    private void HorseBetTickets(int target, int tickets)
    {
        int first = target > Horses ? target / 10 : target, second = target > Horses ? target % 10 : 0;
        double price = (double)BetsOf(DefGameID.HORSERACING).Min() * tickets;
        if (first < 1 || first > Horses || (target > Horses && (second <= first || second > Horses)) || tickets < 1 || tickets > 255 || price > _account.Money)
        {
            Log(string.Format("horse bet refused: target {0}, {1} tickets", target, tickets));
            return;
        }
        _account.Money -= price;
        Send(MoneyUpdate());
        Send(new StandInReply(RTSFlag.RTS_FC2C_BETDATA).U8(1).U8(1).U8(target).U8(tickets));
    }
    #endregion
}
