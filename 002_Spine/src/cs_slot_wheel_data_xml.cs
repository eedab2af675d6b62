/*
 * Has the same layout as the icon odds row, but with ten reel strings in place of the pay strings.
 * An id, the owning machine and a type come first. Values are stored as given and exposed through
 * read-write properties, with no parsing or checks.
 */
using UnityEngine;

public class cs_slot_wheel_data_xml
{
    private int _id;
    private int _slots_id; // 對應哪台機器
    private int _type;
    /// <summary>
    /// Each reel is kept as one raw string; splitting it into symbols is left to callers.
    /// </summary>
    private string _reel_1;
    private string _reel_2;
    private string _reel_3;
    private string _reel_4;
    private string _reel_5;
    private string _reel_6;
    private string _reel_7;
    private string _reel_8;
    private string _reel_9;
    private string _reel_10;

    /// <summary>
    /// Only the first three arguments are required. Any reel not passed becomes an empty string, so
    /// a five-reel row leaves REEL_6 through REEL_10 empty instead of null.
    /// </summary>
    public cs_slot_wheel_data_xml(
        int id,
        int slotsid,
        int type,
        string reel_1 = "",
        string reel_2 = "",
        string reel_3 = "",
        string reel_4 = "",
        string reel_5 = "",
        string reel_6 = "",
        string reel_7 = "",
        string reel_8 = "",
        string reel_9 = "",
        string reel_10 = ""
    )
    {
        this._id = id;
        this._slots_id = slotsid;
        this._type = type;
        this._reel_1 = reel_1;
        this._reel_2 = reel_2;
        this._reel_3 = reel_3;
        this._reel_4 = reel_4;
        this._reel_5 = reel_5;
        this._reel_6 = reel_6;
        this._reel_7 = reel_7;
        this._reel_8 = reel_8;
        this._reel_9 = reel_9;
        this._reel_10 = reel_10;
    }

    /// <summary>
    /// The setters are public, so a row can be changed after loading without any check.
    /// </summary>
    public int ID { get { return _id; } set { _id = value; } }
    public int SLOTS_ID { get { return _slots_id; } set { _slots_id = value; } }
    public int TYPE { get { return _type; } set { _type = value; } }
    public string REEL_1 { get { return _reel_1; } set { _reel_1 = value; } }
    public string REEL_2 { get { return _reel_2; } set { _reel_2 = value; } }
    public string REEL_3 { get { return _reel_3; } set { _reel_3 = value; } }
    public string REEL_4 { get { return _reel_4; } set { _reel_4 = value; } }
    public string REEL_5 { get { return _reel_5; } set { _reel_5 = value; } }
    public string REEL_6 { get { return _reel_6; } set { _reel_6 = value; } }
    public string REEL_7 { get { return _reel_7; } set { _reel_7 = value; } }
    public string REEL_8 { get { return _reel_8; } set { _reel_8 = value; } }
    public string REEL_9 { get { return _reel_9; } set { _reel_9 = value; } }
    public string REEL_10 { get { return _reel_10; } set { _reel_10 = value; } }
}
