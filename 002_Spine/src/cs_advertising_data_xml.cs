/*
 * Keeps a platform, a version and a VIP-to-position map filled one pair at a time, and looks
 * positions up with a fallback.
 */
using System.Collections.Generic;

public class cs_advertising_data_xml
{
    private int _version;
    private int _platform = -1;
    // Vip:Position
    private Dictionary<int, int> _vipAndPosition = new Dictionary<int, int>();

    public cs_advertising_data_xml(int platform, int version)
    {
        _platform = platform;
        _version = version;
    }

    public int Platform { get { return _platform; } }

    public int Version { get { return _version; } }

    public void InitVIPAndPosition(int vip, int Location)
    {
        // Dictionary.Add throws if the same vip is added twice.
        _vipAndPosition.Add(vip, Location);
    }

    /// <summary>
    /// Order of lookup is the exact vip, then the -1 entry, then 99. With only -1→4 stored, vip 7
    /// gives 4; an empty map gives 99.
    /// </summary>
    public int GetVIPToPosition(int vip)
    {
        if (_vipAndPosition.ContainsKey(vip))
        {
            return _vipAndPosition[vip];
        }
        if (_vipAndPosition.ContainsKey(-1))
        {
            return _vipAndPosition[-1];
        }
        return 99;
    }
}
