// Stand-in of the game server: what scratch cards keep per account and read from the shipped data (part of
// StandInAccount and StandInServer).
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
    private List<XElement> _scratches;

    /// <summary>The scratch cards of the shipped scratch.xml that are on sale (action above 0).</summary>
    public List<XElement> Scratches
    {
        get
        {
            if (_scratches != null) return _scratches;
            string file = DataDir == null ? null : Path.Combine(DataDir, "mlv", "common", "setting", "scratch.xml");
            return _scratches = file != null && File.Exists(file)
                ? XDocument.Load(file).Root.Elements("row").Where(r => Int(r, "action") > 0).ToList()
                : new List<XElement>();
        }
    }
}
