// Stand-in of the game server: the running activities and what each account keeps of its login-time bonuses (part of StandInServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public sealed partial class StandInAccount
{
    public DateTime NextCollect;      // when the collect bonus is ready again (ready at first)
    public DateTime LastDayReward;    // the day (UTC date) the day reward was last taken
    public int DayRewardDays;         // the days in a row it has been taken
    // Per login bonus type: the days logged in and the days received, and the last day (UTC date) counted.
    public readonly Dictionary<int, int[]> LoginBonusDays = new Dictionary<int, int[]>();
    public readonly Dictionary<int, DateTime> LoginBonusLastDay = new Dictionary<int, DateTime>();
    // Per daily login wheel: the day (UTC date) of its last spin and that day's index in the wheel's week.
    public readonly Dictionary<int, DateTime> WheelLastSpin = new Dictionary<int, DateTime>();
    public readonly Dictionary<int, int> WheelDay = new Dictionary<int, int>();
}

public sealed partial class StandInServer
{
    private readonly Dictionary<string, List<XElement>> _settings = new Dictionary<string, List<XElement>>();

    /// <summary>
    /// The rows of a file of the shipped data, without its ALIAS rows: a setting file the client loads too
    /// (mlv/common/setting), or a table of the game server's own (server/: the login bonus days, the wheels' slots).
    /// </summary>
    public List<XElement> Setting(string file)
    {
        lock (_settings)
        {
            List<XElement> rows;
            if (!_settings.TryGetValue(file, out rows))
            {
                string path = DataDir == null ? null : Path.Combine(DataDir, file.StartsWith("server/") ? "" : "mlv/common/setting", file);
                rows = path != null && File.Exists(path)
                    ? XDocument.Load(path).Root.Elements().Where(e => e.Name != "ALIAS").ToList()
                    : new List<XElement>();
                _settings[file] = rows;
            }
            return rows;
        }
    }

    /// <summary>The running activities: the rows of activity.xml that RunningActivities names, else each row (id 0 rows are ads only, not activities).</summary>
    public List<XElement> Activities
    {
        get { return Setting("activity.xml").Where(r => Int(r, "id") > 0 && (RunningActivities == null || RunningActivities.Contains(Int(r, "id")))).ToList(); }
    }

    /// <summary>A row of a setting file by its id, or null.</summary>
    public XElement SettingRow(string file, int id)
    {
        return Setting(file).FirstOrDefault(r => Int(r, "id") == id);
    }
}
