// Stand-in of the game server: what the slot games keep per account (experience and level) and the shipped level
// table they level up by (part of StandInAccount and StandInServer).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInAccount
{
    public double Exp;
    public int Level = 1;
}

public sealed partial class StandInServer
{
    /// <summary>
    /// The level of this much experience by level.xml: the highest level whose exp (in hundreds, as
    /// cs_xml_data.getLevelUpExp reads it) has been reached and that has a next row (cs_xml_data.getLevelByExp ends
    /// the walk there: the last row is the top's threshold, no level of its own); level 1 without the table.
    /// </summary>
    public int LevelOf(double exp)
    {
        List<XElement> levels = Setting("level.xml");
        return levels.Where(l => Int(l, "exp") * 100.0 <= exp && levels.Any(n => Int(n, "id") == Int(l, "id") + 1))
            .Select(l => Int(l, "id")).DefaultIfEmpty(1).Max();
    }
}
