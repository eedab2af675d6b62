// Stand-in of the game server: the table games' shared data (part of StandInServer).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInServer
{
    private List<XElement> _fishBulletBets, _lotteryInfo;

    /// <summary>The bullet bets of fish hunter 2 (fish2_bullet_bet.xml), in file order.</summary>
    public List<XElement> FishBulletBets => _fishBulletBets ??= Rows("fish2_bullet_bet.xml");

    /// <summary>The lottery's draw settings (lotteryinfo.xml).</summary>
    public List<XElement> LotteryInfo => _lotteryInfo ??= Rows("lotteryinfo.xml");

    private List<XElement> Rows(string file)
    {
        string path = DataDir == null ? null : Path.Combine(DataDir, "mlv", "common", "setting", file);
        return path != null && File.Exists(path) ? XDocument.Load(path).Root.Elements("row").ToList() : new List<XElement>();
    }
}
