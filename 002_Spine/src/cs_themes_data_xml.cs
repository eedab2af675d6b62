/*
 * Holds one read-only theme row: a name, a file name and an integer version, all fixed by the
 * constructor and returned unchanged by the getters.
 */
using UnityEngine;

public class cs_themes_data_xml {
	private string _name;
	private string _file_name;
	private int _ver;

    public cs_themes_data_xml(string name, string file_name, int ver) {
        _name = name;
        _file_name = file_name;
        _ver = ver;
    }

    public string getName { get { return _name; } }
	public string getFileName { get { return _file_name; } }
	public int getVer { get { return _ver; } }
}
