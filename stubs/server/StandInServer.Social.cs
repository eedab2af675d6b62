// Stand-in of the game server: what the social jobs keep: friends, gifts, clubs, chat channels, tournament
// scores, and the VIP tiers and gift items of the shipped data (part of StandInServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

/// <summary>A gift waiting in its receiver's box (cs_gift_recv_data): reason 1 a friend's gift, 4 a friend's ask, 7 a friend invite.</summary>
public sealed class StandInGift
{
    public double Id;
    public uint Sender;
    public int Reason, Shop, Proto, Count;
}

public sealed partial class StandInAccount
{
    public readonly List<uint> Friends = new List<uint>();
    public readonly List<StandInGift> Gifts = new List<StandInGift>();
    public readonly List<uint> SentToday = new List<uint>(); // friends given a gift on SentDay
    public DateTime SentDay;
    public readonly Dictionary<int, StandInTournamentPlay> Tournaments = new Dictionary<int, StandInTournamentPlay>(); // by tournament type
    public readonly byte[] ExFlags = new byte[15]; // the player's extra flags (3 chat off, 4-6 the slots' auto-skips)
    public readonly Dictionary<int, double> SlotWins = new Dictionary<int, double>(); // the day's slot wins by machine
    public DateTime SlotWinsDay;
}

/// <summary>A player's play in one round of a tournament: the round, the score (the wins), the spins and their bets.</summary>
public sealed class StandInTournamentPlay
{
    public long Round;
    public double Score, Bets;
    public int Spins;
}

/// <summary>A club (ClubInfo) as its president created it: id, title, purpose, announcement, flag, apply setting, and
/// its members, the first being the president; its level and the funds its members gave.</summary>
public sealed class StandInClub
{
    public uint Id;
    public int Level = 1;
    public double Funds;
    public string Title, Purpose, Announcement;
    public int FlagStyle, FlagPattern, Apply;
    public uint FlagColour;
    public readonly List<uint> Members = new List<uint>();
}

public sealed partial class StandInServer
{
    // The item a friend invite carries (cs_gift_system.sendInvite): a gift, but not one the shop offers.
    public const int InviteItem = 598;

    public readonly List<StandInClub> Clubs = new List<StandInClub>();
    private double _lastGiftId;
    private List<XElement> _giftItems;

    /// <summary>The tiers of vipfactor.xml.</summary>
    public List<XElement> VipTiers { get { return Setting("vipfactor.xml"); } }

    /// <summary>The items that can be given (item.xml types 300 and 301 but the invite), as the shop's gift tab lists them.</summary>
    public List<XElement> GiftItems
    {
        get { return _giftItems ?? (_giftItems = Rows("us", "item.xml", "item").Where(i => (Int(i, "type") == 300 || Int(i, "type") == 301) && Int(i, "id") != InviteItem).ToList()); }
    }

    /// <summary>The open tournaments of tournamentdata.xml, by type (tournament_id).</summary>
    public List<XElement> Tournaments
    {
        get { return Setting("tournamentdata.xml").Where(t => Int(t, "is_open") == 1).ToList(); }
    }

    /// <summary>The unions battle's machines (slots.xml unions_battle_ui 1).</summary>
    public HashSet<int> UnionsBattleMachines
    {
        get { return new HashSet<int>(Slots.Where(s => Int(s, "unions_battle_ui") == 1).Select(s => Int(s, "id"))); }
    }

    /// <summary>The daily boards of dailyboard.xml and their games and machines (dailyboardicon.xml).</summary>
    public List<XElement> DailyBoards { get { return Setting("dailyboard.xml"); } }
    public List<XElement> DailyBoardGames { get { return Setting("dailyboardicon.xml"); } }

    /// <summary>
    /// A tournament's round now: rounds of running_sec then cool_down_sec follow each other from the epoch; left is
    /// the round's seconds still to run, 0 while it cools down.
    /// </summary>
    public static long TournamentRound(XElement t, out int left)
    {
        long running = Int(t, "running_sec"), cycle = running + Math.Max(0, Int(t, "cool_down_sec"));
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), at = now % cycle;
        left = at < running ? (int)(running - at) : 0;
        return now / cycle;
    }

    private List<XElement> Rows(string folder, string file, string row)
    {
        string path = DataDir == null ? null : Path.Combine(DataDir, "mlv", folder, "setting", file);
        return path != null && File.Exists(path) ? XDocument.Load(path).Root.Elements(row).ToList() : new List<XElement>();
    }

    public double NewGiftId()
    {
        lock (_lock) return ++_lastGiftId;
    }

    /// <summary>The sessions of the players now logged in.</summary>
    public StandInSession[] Online()
    {
        lock (_lock) return _sessions.ToArray();
    }

    /// <summary>Every account this server knows.</summary>
    public StandInAccount[] Known()
    {
        lock (_lock) return _accounts.Values.Distinct().ToArray();
    }
}
