// Stand-in of the game server: the shipped settings of the activity windows (part of StandInServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInAccount
{
    /// <summary>The coins in the account's coin bank.</summary>
    public double CoinBank;
    /// <summary>The day the account's free marbles ball was played.</summary>
    public DateTime MarblesPlayed;
}

public sealed partial class StandInServer
{
    private readonly Dictionary<string, List<XElement>> _settings = new Dictionary<string, List<XElement>>();

    /// <summary>The rows named element of a shipped setting file (mlv/common/setting/file), read once.</summary>
    public List<XElement> Setting(string file, string element)
    {
        lock (_settings)
        {
            List<XElement> rows;
            if (!_settings.TryGetValue(file, out rows))
            {
                string path = DataDir == null ? null : Path.Combine(DataDir, "mlv", "common", "setting", file);
                rows = path != null && File.Exists(path) ? XDocument.Load(path).Root.Elements(element).ToList() : new List<XElement>();
                _settings[file] = rows;
            }
            return rows;
        }
    }
}
