// Stand-in of the game server: what scratch cards, bingo and horse betting keep per account and server-wide and read
// from the shipped data (part of StandInAccount and StandInServer).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInAccount
{
    /// <summary>Scratch cards owned, per card id and bet.</summary>
    public readonly Dictionary<(int Card, uint Bet), int> ScratchOwned = new Dictionary<(int, uint), int>();
    /// <summary>The prize of the last card scratched, per card id and bet, paid once on its claim.</summary>
    public readonly Dictionary<(int Card, uint Bet), double> ScratchUnclaimed = new Dictionary<(int, uint), double>();
}

public sealed partial class StandInServer
{
    private List<XElement> _scratches, _bingoRooms;
    private readonly Dictionary<int, HashSet<uint>> _bingoPlayers = new Dictionary<int, HashSet<uint>>();
    private long _bingoCards;
    private int _horseRounds;

    /// <summary>The scratch cards of the shipped scratch.xml that are on sale (action above 0).</summary>
    public List<XElement> Scratches => _scratches ?? (_scratches = Setting("scratch.xml").Where(r => Int(r, "action") > 0).ToList());

    /// <summary>The open bingo rooms of the shipped bingo_info.xml (bingo_id, bet, least_sec: the wait before a game).</summary>
    public List<XElement> BingoRooms => _bingoRooms ?? (_bingoRooms = Setting("bingo_info.xml").Where(r => Int(r, "open_state") == 1).ToList());

    /// <summary>The lines of a bingo card (bingoline.xml): five cell indexes each.</summary>
    public List<XElement> BingoLines => Setting("bingoline.xml");

    /// <summary>The race horses of the shipped horse_data.xml (id and the ratings speed, start_run, sprint, curve, breakout).</summary>
    public List<XElement> Horses => Setting("horse_data.xml");

    /// <summary>A new horse race's number, counted while the server runs.</summary>
    public int NewHorseRound() { return System.Threading.Interlocked.Increment(ref _horseRounds); }

    /// <summary>A new card id, unique while the server runs.</summary>
    public long NewBingoCard() { return System.Threading.Interlocked.Increment(ref _bingoCards); }

    /// <summary>Puts a player in (or, with join false, out of) a bingo room's game; returns the players of the room.</summary>
    public int BingoPlayers(int room, uint netId, bool? join = null)
    {
        lock (_bingoPlayers)
        {
            HashSet<uint> players;
            if (!_bingoPlayers.TryGetValue(room, out players)) _bingoPlayers[room] = players = new HashSet<uint>();
            if (join == true) players.Add(netId);
            else if (join == false) players.Remove(netId);
            return players.Count;
        }
    }
}
