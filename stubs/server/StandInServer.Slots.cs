// Stand-in of the game server: what the slot games keep per account (experience and level) and the shipped level
// table they level up by (part of StandInAccount and StandInServer).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInAccount
{
    public double Exp;
    public int Level = 1;
}

public sealed partial class StandInServer
{
    private List<XElement> _levels;

    /// <summary>
    /// The level of this much experience by level.xml: the highest level whose exp (in hundreds, as
    /// cs_xml_data.getLevelUpExp reads it) has been reached; level 1 without the table.
    /// </summary>
    public int LevelOf(double exp)
    {
        if (_levels == null)
        {
            string file = DataDir == null ? null : Path.Combine(DataDir, "mlv", "common", "setting", "level.xml");
            _levels = file != null && File.Exists(file) ? XDocument.Load(file).Root.Elements("level").ToList() : new List<XElement>();
        }
        return _levels.Where(l => Int(l, "exp") * 100.0 <= exp).Select(l => Int(l, "id")).DefaultIfEmpty(1).Max();
    }
}
