using System.Collections.Generic;

/// <summary>
/// The movie files of one pachislot machine: the DefPachislotMovie files named after the
/// machine's theme (e.g. "xiyufight_bell_n" for theme "xiyufight").
/// </summary>
public class cs_pachislot_moviename
{
    private List<string> _movies = new List<string>();

    public List<string> MOVIENAME { get { return _movies; } }

    public cs_pachislot_moviename(int slot_id)
    {
        cs_slots_data_xml xml = cs_xml_data.getInstance.getSlotData(slot_id);
        string prefix = (xml != null) ? xml.getThemeName + "_" : string.Empty;
        foreach (string[] files in DefPachislotMovie.ID.Values)
        {
            foreach (string file in files)
            {
                if (file.StartsWith(prefix))
                    _movies.Add(file);
            }
        }
    }
}
