// Stand-in of the game server: the running activities and what each account keeps of its login-time bonuses (part of StandInServer).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInServer
{
    /// <summary>The rows of the shipped activity.xml (id 0 rows are ads only, not activities): each runs.</summary>
    private List<XElement> _activities;

    public List<XElement> Activities
    {
        get
        {
            if (_activities == null)
            {
                string file = DataDir == null ? null : Path.Combine(DataDir, "mlv", "common", "setting", "activity.xml");
                _activities = file != null && File.Exists(file)
                    ? XDocument.Load(file).Root.Elements("row").Where(r => Int(r, "id") > 0).ToList()
                    : new List<XElement>();
            }
            return _activities;
        }
    }
}
